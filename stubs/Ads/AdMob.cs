// Stand-in for the Google Mobile Ads (AdMob) SDK: an ad unit loads when its ID is not empty, a
// loaded advert plays to its end at once when shown, and each step is printed.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize
    {
        Banner,
        MediumRectangle,
        IABBanner,
        Leaderboard,
        SmartBanner
    }

    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    public class BannerView
    {
        private string AdUnitId;
        private string Layout;
        private bool Loaded;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            AdUnitId = adUnitId;
            Layout = size + " at " + position;
        }

        public void LoadAd(bool testMode)
        {
            Loaded = !string.IsNullOrEmpty(AdUnitId);
            Debug.Log("AdMob: banner '" + AdUnitId + "' " + (Loaded ? "loaded" : "not loaded") + ", test mode " + testMode);
        }

        public void Show()
        {
            Debug.Log(Loaded ? "AdMob: banner " + Layout + " shown" : "AdMob: no banner to show");
        }

        public void Hide()
        {
            Debug.Log(Loaded ? "AdMob: banner hidden" : "AdMob: no banner to hide");
        }

        public void Destroy()
        {
            Debug.Log(Loaded ? "AdMob: banner destroyed" : "AdMob: no banner to destroy");
            Loaded = false;
        }
    }

    public class InterstitialAd
    {
        private string AdUnitId;
        private bool Loaded;

        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        /// <summary>
        /// Unlike the Google Mobile Ads SDK, which finishes loading later and reports it through an
        /// event, this load completes within the call.
        /// </summary>
        public void LoadAd(bool testMode)
        {
            Loaded = !string.IsNullOrEmpty(AdUnitId);
            Debug.Log("AdMob: " + GetType().Name + " '" + AdUnitId + "' " + (Loaded ? "loaded" : "not loaded") + ", test mode " + testMode);
        }

        public bool IsLoaded()
        {
            return Loaded;
        }

        /// <summary>
        /// Returns whether the advert played to its end.
        /// </summary>
        public bool Show()
        {
            // The SDK's Show returns nothing and reports the advert's close later through an
            // event.
            Debug.Log("AdMob: " + GetType().Name + (Loaded ? " played to its end" : " not loaded, nothing shown"));
            return Loaded;
        }
    }

    public class RewardedInterstitialAd : InterstitialAd
    {
        public RewardedInterstitialAd(string adUnitId) : base(adUnitId)
        {
        }
    }
}
