/*
 * Hides this object by scaling it to zero on iPhone X devices.
 */
using UnityEngine;

public class BGTelevision : MonoBehaviour
{
    void Awake()
    {
        if (UFUnityTools.GetDeviceType() == IPhoneDeviceType.IPhoneX)
        {
            transform.localScale = Vector3.zero;
        }
    }
}
