/*
 * Stand-in for Unity Ads' ShowResult: how a show ended.
 */
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
