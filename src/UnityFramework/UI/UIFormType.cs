/*
 * Form categories Normal, Fixed, Popup and Toast; SettingForm registers itself as Popup.
 */
namespace UnityFramework.UI
{ 
    public enum UIFormType
    {
        Normal,
        Fixed,
        Popup,
        Toast
    }
}
