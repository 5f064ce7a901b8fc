/*
 * Stand-in for the AdMob plug-in's Admob class. No ads are fetched: loading makes the interstitial
 * ready, showing prints it and raises its opened and closed events, and a banner is kept by name
 * and reported loaded. Every event goes through the two handlers, as the plug-in's callbacks do.
 */
using System.Collections.Generic;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class Admob
    {
        private static Admob instance;

        public event AdmobEventHandler interstitialEventHandler;
        public event AdmobEventHandler bannerEventHandler;

        private string bannerId;
        private string interstitialId;
        private bool interstitialReady;
        private readonly Dictionary<string, string> banners = new Dictionary<string, string>();

        private Admob()
        {
        }

        public static Admob Instance()
        {
            if (instance == null)
            {
                instance = new Admob();
            }
            return instance;
        }

        public void initAdmob(string bannerId, string interId)
        {
            this.bannerId = bannerId;
            interstitialId = interId;
            UnityEngine.Debug.Log("[Admob] init, banner id " + bannerId + ", interstitial id " + interId);
        }

        public void loadInterstitial()
        {
            if (string.IsNullOrEmpty(interstitialId))
            {
                RaiseInterstitial(AdmobEvent.onAdFailedToLoad, "initAdmob was not called");
                return;
            }
            // The interstitial becomes ready, and onAdLoaded is raised, inside this call before it
            // returns. The plug-in loads over the network and reports the load later through the
            // same handler, so code that works here can still depend on timing.
            interstitialReady = true;
            UnityEngine.Debug.Log("[Admob] interstitial " + interstitialId + " loaded");
            RaiseInterstitial(AdmobEvent.onAdLoaded, "");
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void showInterstitial()
        {
            if (!interstitialReady)
            {
                RaiseInterstitial(AdmobEvent.onAdFailedToLoad, "no interstitial is loaded");
                return;
            }
            interstitialReady = false;
            UnityEngine.Debug.Log("[Admob] showing interstitial " + interstitialId);
            RaiseInterstitial(AdmobEvent.onAdOpened, "");
            RaiseInterstitial(AdmobEvent.onAdClosed, "");
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string name)
        {
            string banner = "size " + size + ", position " + position + ", margin " + marginY + ", id " + bannerId;
            banners[name] = banner;
            UnityEngine.Debug.Log("[Admob] showing banner " + name + ": " + banner);
            if (bannerEventHandler != null)
            {
                bannerEventHandler(AdmobEvent.onAdLoaded, "");
            }
        }

        public void removeBanner(string name)
        {
            if (banners.Remove(name))
            {
                UnityEngine.Debug.Log("[Admob] removed banner " + name);
            }
            else
            {
                UnityEngine.Debug.Log("[Admob] no banner named " + name + " to remove");
            }
        }

        private void RaiseInterstitial(string eventName, string msg)
        {
            if (interstitialEventHandler != null)
            {
                interstitialEventHandler(eventName, msg);
            }
        }
    }
}
