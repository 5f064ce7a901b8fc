/*
 * Form animation styles None, Popup, Slide and Fade; SettingForm selects Popup.
 */
namespace UnityFramework.UI
{
    public enum UIFormAnimationType
    {
        None,
        Popup,
        Slide,
        Fade
    }
}
