/*
 * Stand-in for the Umeng analytics plug-in's Analytics class: nothing is sent, each call prints
 * its name and arguments.
 */
namespace Umeng
{
    public static class Analytics
    {
        /// <summary>
        /// The plug-in starts its session with these values; this stub only prints them, and no
        /// later call depends on it.
        /// </summary>
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            UnityEngine.Debug.Log("[Umeng] StartWithAppKeyAndChannelId(" + appKey + ", " + channelId + ")");
        }

        public static void PageBegin(string pageName)
        {
            UnityEngine.Debug.Log("[Umeng] PageBegin(" + pageName + ")");
        }

        public static void PageEnd(string pageName)
        {
            UnityEngine.Debug.Log("[Umeng] PageEnd(" + pageName + ")");
        }

        public static void Event(string eventId)
        {
            UnityEngine.Debug.Log("[Umeng] Event(" + eventId + ")");
        }

        public static void Event(string eventId, string label)
        {
            UnityEngine.Debug.Log("[Umeng] Event(" + eventId + ", " + label + ")");
        }
    }
}
