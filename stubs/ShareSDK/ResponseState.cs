/*
 * Stand-in for the ShareSDK plug-in's ResponseState: how a request to a platform ended.
 */
namespace cn.sharesdk.unity3d
{
    public enum ResponseState
    {
        Begin,
        Success,
        Fail,
        Cancel
    }
}
