using UnityEngine;
using AdColony;

namespace BrireLio.EasyMonetizer
{
    public class EM_AdColony : MonoBehaviour
    {
        public void InitializeAdColony(string appID, string zoneID)
        {
            Ads.Configure(appID, zoneID);
        }

        public bool ShowAdColonyInterstitial()
        {
            return Ads.ShowAd();
        }

        /// <summary>
        /// AdColony serves only interstitials, so the type is not looked at.
        /// </summary>
        public bool CheckAdColonyAdAvailability(AdNetworkSequence.AdvertType type)
        {
            return Ads.IsReady();
        }
    }
}
