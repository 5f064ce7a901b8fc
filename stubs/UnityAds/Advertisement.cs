/*
 * Stand-in for Unity Ads' static Advertisement class. No ads are fetched: once initialized every
 * placement the game asks for is ready (a null id is the default placement), and showing one
 * prints it, is marked as showing while it plays (until the next frame, as a real ad ends after
 * the call that shows it), and then reports Finished to the result callback.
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
            if (IsReady(placementId))
            {
                isShowing = true;
                Debug.Log("[UnityAds] showing " + (placementId ?? "the default placement") + " of game " + gameId);
                new GameObject("UnityAdsPlayback").AddComponent<Playback>().options = options;
            }
            else
            {
                Debug.Log("[UnityAds] cannot show " + (placementId ?? "the default placement") + ": not ready");
                Answer(options, ShowResult.Failed);
            }
        }

        static void Answer(ShowOptions options, ShowResult result)
        {
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }

        class Playback : MonoBehaviour
        {
            public ShowOptions options;

            void Update()
            {
                Destroy(gameObject);
                isShowing = false;
                Answer(options, ShowResult.Finished);
            }

            // An ad torn down with the scene ends too.
            void OnDestroy()
            {
                isShowing = false;
            }
        }
    }
}
