/*
 * Wraps AdMob's banner, interstitial and rewarded interstitial. InitializeAdMob creates and loads
 * all three, and every other method uses those objects, so it has to run first. A rewarded
 * interstitial reports its reward to EasyMonetizer as soon as Show succeeds. The availability
 * check looks at the rewarded interstitial only for that type; any other type falls through to the
 * plain interstitial.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace BrireLio.EasyMonetizer
{
    public class EM_AdMob : MonoBehaviour
    {
        private BannerView Banner;
        private InterstitialAd Interstitial;
        private RewardedInterstitialAd RewardedInterstitial;

        /// <summary>
        /// The size and position indices follow EMSettings' AdMobBannerSizes and AdMobBannerPositions.
        /// </summary>
        public void InitializeAdMob(string bannerID, string interstitialID, string rewardedInterstitialID, int bannerSize, int bannerPosition, bool testMode)
        {
            // The ints are cast straight to the enums, so index n picks the AdSize or AdPosition
            // whose value is n.
            Banner = new BannerView(bannerID, (AdSize)bannerSize, (AdPosition)bannerPosition);
            Banner.LoadAd(testMode);
            Interstitial = new InterstitialAd(interstitialID);
            Interstitial.LoadAd(testMode);
            RewardedInterstitial = new RewardedInterstitialAd(rewardedInterstitialID);
            RewardedInterstitial.LoadAd(testMode);
        }

        //-----Interstitials-----
        public bool ShowAdMobInterstitial()
        {
            return Interstitial.Show();
        }

        public bool ShowShowAdMobRewardedInterstitial()
        {
            if (RewardedInterstitial.Show())
            {
                EasyMonetizer.Instance.RewardedVideoCompleteCallBack("AdMob");
                return true;
            }
            return false;
        }

        public bool CheckAdmobAdAvailability(AdNetworkSequence.AdvertType type)
        {
            switch (type)
            {
                case AdNetworkSequence.AdvertType.ADMOBREWARDEDINTERSTITIAL:
                    return RewardedInterstitial.IsLoaded();
                default:
                    return Interstitial.IsLoaded();
            }
        }

        //-----Banner-----
        public void ShowBanner()
        {
            Banner.Show();
        }

        public void HideBanner()
        {
            Banner.Hide();
        }

        public void DestroyBanner()
        {
            Banner.Destroy();
        }
    }
}
