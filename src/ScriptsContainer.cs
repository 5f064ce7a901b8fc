/*
 * Keeps the first started instance's GameObject alive across scene loads; later instances stay
 * scene-bound.
 */
using UnityEngine;

public class ScriptsContainer : MonoBehaviour
{
    static bool setDontDestroy = false;

    void Start()
    {
        if (!setDontDestroy)
        {
            DontDestroyOnLoad(gameObject);
            setDontDestroy = true;
        }
    }
}
