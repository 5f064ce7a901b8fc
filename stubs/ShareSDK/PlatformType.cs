/*
 * Stand-in for the ShareSDK plug-in's PlatformType: the platforms the game names.
 */
namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        QQ,
        Facebook,
        TencentWeibo,
        WeChat
    }
}
