// Stand-in for the Vungle SDK: started with a non-empty app ID its advert is ready, and a played
// one runs to its end at once, printing what happens.
using UnityEngine;

namespace VungleSDK
{
    public static class Vungle
    {
        private static bool Ready;

        public static void init(string appId)
        {
            Ready = !string.IsNullOrEmpty(appId);
            Debug.Log("Vungle: started with app ID '" + appId + "', " + (Ready ? "advert loaded" : "nothing loaded"));
        }

        public static bool isAdvertAvailable()
        {
            return Ready;
        }

        /// <summary>
        /// Returns whether the advert played to its end.
        /// </summary>
        public static bool playAd()
        {
            Debug.Log(Ready ? "Vungle: advert played to its end" : "Vungle: no advert to play");
            return Ready;
        }
    }
}
