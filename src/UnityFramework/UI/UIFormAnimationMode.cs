/*
 * Form animation modes Intact, OpenOnly and CloseOnly; SettingForm picks Intact.
 */
namespace UnityFramework.UI
{ 
    public enum UIFormAnimationMode
    { 
        Intact,
        OpenOnly,
        CloseOnly
    }
}
