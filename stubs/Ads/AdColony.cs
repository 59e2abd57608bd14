// Stand-in for the AdColony SDK: configured with a non-empty app ID and zone ID its interstitial
// is ready, and a shown one plays to its end at once, printing what happens.
using UnityEngine;

namespace AdColony
{
    public static class Ads
    {
        private static bool Ready;

        public static void Configure(string appId, string zoneId)
        {
            Ready = !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(zoneId);
            Debug.Log("AdColony: configured app '" + appId + "', zone '" + zoneId + "', " + (Ready ? "interstitial loaded" : "nothing loaded"));
        }

        public static bool IsReady()
        {
            return Ready;
        }

        /// <summary>
        /// Returns whether the interstitial played to its end.
        /// </summary>
        public static bool ShowAd()
        {
            Debug.Log(Ready ? "AdColony: interstitial played to its end" : "AdColony: no interstitial to show");
            return Ready;
        }
    }
}
