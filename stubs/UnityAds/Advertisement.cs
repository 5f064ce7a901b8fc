/*
 * Stand-in for Unity Ads' static Advertisement class. No ads are fetched: once initialized every
 * placement the game asks for is ready (a null id is the default placement), and showing one
 * prints it, is marked as showing while it runs, and reports Finished to the result callback.
 */
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static string gameId;

        public static bool isSupported
        {
            get
            {
                return true;
            }
        }

        public static bool isInitialized { get; private set; }

        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            isInitialized = true;
            Debug.Log("[UnityAds] initialized for game " + gameId + (testMode ? " in test mode" : ""));
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && !isShowing;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ShowResult.Failed;
            if (IsReady(placementId))
            {
                isShowing = true;
                Debug.Log("[UnityAds] showing " + (placementId ?? "the default placement") + " of game " + gameId);
                isShowing = false;
                result = ShowResult.Finished;
            }
            else
            {
                Debug.Log("[UnityAds] cannot show " + (placementId ?? "the default placement") + ": not ready");
            }
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
