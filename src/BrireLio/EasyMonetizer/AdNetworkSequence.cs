/*
 * Enumerates the advert kinds that the network wrappers check for and show, and holds a primary
 * and a secondary choice among them.
 */
namespace BrireLio.EasyMonetizer
{
    [System.Serializable]
    public class AdNetworkSequence
    {
        public enum AdvertType
        {
            NONE,
            ADMOBINTERSTITIAL,
            ADMOBREWARDEDINTERSTITIAL,
            ADCOLONYINTERSTITIAL,
            UNITYINTERSTITIAL,
            UNITYREWARDEDVIDEO,
            VUNGLEAD
        }

        public AdvertType PrimaryAdNetwork;
        public AdvertType SecondaryAdNetwork;
    }
}
