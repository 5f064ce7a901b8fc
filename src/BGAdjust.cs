/*
 * Stretches this object's RectTransform to fill the whole screen once, at Start.
 */
using UnityEngine;
using UnityFramework.Tools;

public class BGAdjust : MonoBehaviour
{
    void Start()
    {
        UITools.StretchToFullScreen(GetComponent<RectTransform>());
    }

    void Update()
    {
    }
}
