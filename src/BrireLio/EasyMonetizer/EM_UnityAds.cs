/*
 * Wraps Unity Ads' two placements: "video" for interstitials and "rewardedVideo" for rewards. Each
 * show returns false, showing nothing, when its placement isn't ready. Only a rewarded video gets
 * a result callback, and that callback tells EasyMonetizer.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace BrireLio.EasyMonetizer
{
    public class EM_UnityAds : MonoBehaviour
    {
        public void InitializeUnityAds(string id, bool testMode)
        {
            Advertisement.Initialize(id, testMode);
        }

        public bool ShowUnityInterstitial()
        {
            if (!Advertisement.IsReady("video"))
            {
                return false;
            }
            Advertisement.Show("video", new ShowOptions());
            return true;
        }

        public bool ShowUnityRewardedVideo()
        {
            if (!Advertisement.IsReady("rewardedVideo"))
            {
                return false;
            }
            ShowOptions options = new ShowOptions();
            options.resultCallback = RewardedVideoResult;
            Advertisement.Show("rewardedVideo", options);
            return true;
        }

        private void RewardedVideoResult(ShowResult result)
        {
            // Skipped or failed videos give no reward; only a video watched to the end does.
            if (result == ShowResult.Finished)
            {
                EasyMonetizer.Instance.RewardedVideoCompleteCallBack("UnityAds");
            }
        }

        public bool CheckUnityAdAvailability(AdNetworkSequence.AdvertType type)
        {
            switch (type)
            {
                case AdNetworkSequence.AdvertType.UNITYREWARDEDVIDEO:
                    return Advertisement.IsReady("rewardedVideo");
                default:
                    return Advertisement.IsReady("video");
            }
        }
    }
}
