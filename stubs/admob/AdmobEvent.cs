/*
 * Stand-in for the AdMob plug-in's AdmobEvent: the event names that the Admob stand-in raises
 * through its handlers.
 */
namespace admob
{
    public class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
        public const string onAdFailedToLoad = "onAdFailedToLoad";
        public const string onAdOpened = "onAdOpened";
        public const string onAdClosed = "onAdClosed";
    }
}
