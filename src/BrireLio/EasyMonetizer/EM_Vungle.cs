using UnityEngine;
using VungleSDK;

namespace BrireLio.EasyMonetizer
{
    public class EM_Vungle : MonoBehaviour
    {
        public void InitializeVungle(string appID)
        {
            Vungle.init(appID);
        }

        public bool ShowAd()
        {
            return Vungle.playAd();
        }

        /// <summary>
        /// Vungle serves one kind of advert, so the type is not looked at.
        /// </summary>
        public bool CheckVungleAdAvailability(AdNetworkSequence.AdvertType type)
        {
            return Vungle.isAdvertAvailable();
        }
    }
}
