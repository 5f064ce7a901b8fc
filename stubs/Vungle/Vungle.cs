/*
 * Stand-in for the Vungle plug-in's static Vungle class. No ads are fetched: loading a placement
 * given to init makes it available and reports it playable; playing an available placement uses
 * it up and reports it started, then, on the next frame (a real ad ends after the call that plays
 * it), finished with a completed view. A load that is asked for
 * again from inside its own playable event is skipped, so handlers that load cannot loop.
 */
using System;
using System.Collections.Generic;

public static class Vungle
{
    public static event Action<string> onAdStartedEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<string, bool> adPlayableEvent;

    private static readonly HashSet<string> placements = new HashSet<string>();
    private static readonly HashSet<string> available = new HashSet<string>();
    private static readonly HashSet<string> loading = new HashSet<string>();

    public static void init(string appId, string[] placementIds)
    {
        placements.Clear();
        placements.UnionWith(placementIds);
        UnityEngine.Debug.Log("[Vungle] init " + appId + " with placements " + string.Join(", ", placementIds));
    }

    public static void loadAd(string placementId)
    {
        if (!placements.Contains(placementId))
        {
            UnityEngine.Debug.Log("[Vungle] cannot load " + placementId + ": not a placement given to init");
            return;
        }
        if (!loading.Add(placementId))
        {
            return;
        }
        available.Add(placementId);
        UnityEngine.Debug.Log("[Vungle] loaded " + placementId);
        try
        {
            if (adPlayableEvent != null)
            {
                adPlayableEvent(placementId, true);
            }
        }
        finally
        {
            loading.Remove(placementId);
        }
    }

    public static bool isAdvertAvailable(string placementId)
    {
        return available.Contains(placementId);
    }

    public static void playAd(string placementId)
    {
        playAd(null, placementId);
    }

    public static void playAd(Dictionary<string, object> options, string placementId)
    {
        if (!available.Remove(placementId))
        {
            UnityEngine.Debug.Log("[Vungle] cannot play " + placementId + ": not available");
            return;
        }
        string shown = "[Vungle] playing " + placementId;
        if (options != null)
        {
            foreach (KeyValuePair<string, object> option in options)
            {
                shown += ", " + option.Key + " = " + option.Value;
            }
        }
        UnityEngine.Debug.Log(shown);
        if (onAdStartedEvent != null)
        {
            onAdStartedEvent(placementId);
        }
        new UnityEngine.GameObject("VunglePlayback").AddComponent<Playback>().placementId = placementId;
    }

    class Playback : UnityEngine.MonoBehaviour
    {
        public string placementId;

        void Update()
        {
            Destroy(gameObject);
            if (onAdFinishedEvent != null)
            {
                onAdFinishedEvent(placementId, new AdFinishedEventArgs { IsCompletedView = true });
            }
        }
    }
}
