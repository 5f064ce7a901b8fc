/*
 * Returns the cached component. Failing that, it finds one in the loaded scene, or else creates a
 * new GameObject named after the type and adds the component; that object is not kept across scene
 * loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _Instance;

    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(T)) as T;
                if (_Instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).ToString());

                    _Instance = obj.AddComponent<T>();

                    Debug.Log("自动创建新物体:" + Instance.GetType().ToString());

                }
            }
            return _Instance;
        }
    }

}
