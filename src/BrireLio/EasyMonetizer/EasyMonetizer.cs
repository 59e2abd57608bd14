/*
 * Runs as a persistent singleton component. On Awake it reads its settings from EMSettings once,
 * choosing the Amazon or Google Play IDs from the device model, then adds and initializes a
 * component for each of AdMob, AdColony, Unity Ads and Vungle whose flag is on. Ad requests go by
 * sequence index: ShowAdvertisement tries that sequence's primary network and falls back to the
 * secondary when the primary returns false, and IsAdvertAvaible checks availability in the same
 * order. Banner calls go only to AdMob, and rewarded completion is forwarded to subscribers of a
 * static event.
 */
using UnityEngine;

namespace BrireLio.EasyMonetizer
{
    public class EasyMonetizer : MonoBehaviour
    {

        #region Singleton
        /// <summary>
        /// Set by the first Awake to run. Later copies destroy themselves and leave it unchanged.
        /// </summary>
        public static EasyMonetizer Instance { get; private set; }
        #endregion


        #region network ID variables
        /// <summary>
        /// Copied from EMSettings once in CacheNetworkIDs, so later edits to EMSettings do not
        /// reach networks that are already initialized.
        /// </summary>
        private bool testMode;
        private string AdMobBannerID;
        private string AdMobInterstitialID;
        private string AdMobRewardedInterstitialID;
        private string AdcolonyAppID;
        private string AdcolonyZoneID;
        private string UnityAdsID;
        private string VungleAppID;
        #endregion
        #region Network variables


        /// <summary>
        /// Shared results for DisplayAdNetwork and CheckAdAvailability. Each method resets its
        /// field to false before the switch, so any case that does not assign it yields false.
        /// </summary>
        private bool networkstate = false;
        private bool availablestate = false;
        #endregion
        #region Network components
        /// <summary>
        /// Null until InitializeNetworks sets it for an enabled network. A null component is what
        /// makes the show and check methods log the enable error and report false.
        /// </summary>
        private EM_AdMob _Admob;
        private EM_AdColony _AdColony;
        private EM_UnityAds _UnityAds;
        private EM_Vungle _Vungle;
        #endregion

        public delegate void OnRewardedVideoComplete();
        /// <summary>
        /// Static, so listeners subscribe without a reference to the instance and stay attached
        /// until they unsubscribe.
        /// </summary>
        public static event OnRewardedVideoComplete OnRewardedVideoCompleted;

        void Awake()
        {
            // A second EasyMonetizer is destroyed at once, so the networks are set up only once
            // even if its scene loads again.
            if (Instance != null)
            {
                DestroyImmediate(gameObject);
                return;
            }
            Instance = this;
            // Keeps this object, and the network components added to it, alive across scene loads.
            DontDestroyOnLoad(gameObject);
            // IDs must be cached first, because InitializeNetworks passes these fields to each
            // network.
            CacheNetworkIDs();
            InitializeNetworks();
        }

        /// <summary>
        /// True when SystemInfo.deviceModel contains "Amazon" or "amazon"; any other model string
        /// gets the Google Play IDs.
        /// </summary>
        bool IsAmazonDevice()
        {
            // this is an awful way of checking this as it is specific on generation of tablets.
            if (SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
            {
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Each network's block calls IsAmazonDevice again. The device model does not change during
        /// a run, so every block picks the same store.
        /// </summary>
        void CacheNetworkIDs()
        {

            this.testMode = EMSettings.TestMode();

            // admob
            if(IsAmazonDevice() == false) {
                // android code here
                AdMobBannerID = EMSettings.GetAdMobAndroidBannerID();
                AdMobInterstitialID = EMSettings.GetAdMobAndroidInterstitialID();
                AdMobRewardedInterstitialID = EMSettings.GetAdMobAndroidRewardedInterstitialID();        
            }
            else {
                // amazon code here
            AdMobBannerID = EMSettings.GetAdMobAmazonBannerID();
            AdMobInterstitialID = EMSettings.GetAdMobAmazonInterstitialID();
            AdMobRewardedInterstitialID = EMSettings.GetAdMobAmazonRewardedInterstitialID(); 
            }
            if(IsAmazonDevice() == false) {
                AdcolonyAppID = EMSettings.GetAdColonyAndroidAppID();
                AdcolonyZoneID = EMSettings.GetAdColonyAndroidZoneID();
            }
            else {
                AdcolonyAppID = EMSettings.GetAdColonyAmazonAppID();
                AdcolonyZoneID = EMSettings.GetAdColonyAmazonZoneID();
            }
          
            if (IsAmazonDevice() == false)
            {
                UnityAdsID = EMSettings.GetUnityAdsAndroidID();
            }
            else
            {
                UnityAdsID = EMSettings.GetUnityAdsAmazonID();
            }
            if (IsAmazonDevice() == false)
            {
                VungleAppID = EMSettings.GetVungleAdsAndroidID();
            }
            else
            {
                VungleAppID = EMSettings.GetVungleAdsAmazonID();
            }
        }
        void InitializeNetworks()
        {

            // A component already on the GameObject is reused; otherwise one is added. Either way
            // it is then fetched, so the field always holds a reference before initialization.
            if (EMSettings.AdMob())
            {
                // check whether the network component is already added or not.
                if (!gameObject.GetComponent<EM_AdMob>())
                {
                    gameObject.AddComponent<EM_AdMob>();
                }
                _Admob = GetComponent<EM_AdMob>();
                // Banner size and position are passed as indexes into the EMSettings label arrays,
                // and testMode is the same flag later given to Unity Ads.
                _Admob.InitializeAdMob(AdMobBannerID, AdMobInterstitialID, AdMobRewardedInterstitialID, EMSettings.GetBannerSizeIndex(), EMSettings.GetBannerPositionIndex(), testMode);
            }

            if (EMSettings.AdColony())
            {
                if (!gameObject.GetComponent<EM_AdColony>())
                {
                    gameObject.AddComponent<EM_AdColony>();
                }
                _AdColony = GetComponent<EM_AdColony>();
                // Both AdColony values are passed even if one of them is empty.
                _AdColony.InitializeAdColony(AdcolonyAppID, AdcolonyZoneID);
            }

            if (EMSettings.Unityads())
            {
                if (!gameObject.GetComponent<EM_UnityAds>())
                {
                    gameObject.AddComponent<EM_UnityAds>();
                }
                _UnityAds = GetComponent<EM_UnityAds>();
                // Unity Ads receives the cached ID and the test-mode flag.
                _UnityAds.InitializeUnityAds(UnityAdsID, testMode);
            }
            if (EMSettings.VungleAds())
            {
                if (!gameObject.GetComponent<EM_Vungle>())
                {
                    gameObject.AddComponent<EM_Vungle>();

                }
                _Vungle = GetComponent<EM_Vungle>();
                // Vungle receives only its app ID.
                _Vungle.InitializeVungle(VungleAppID);
            }

        }
        /// <summary>
        /// Returns the network's own show result. It returns false for NONE, for a network whose
        /// component was never set up (after logging an error), and for any AdvertType without a
        /// case here.
        /// </summary>
        bool DisplayAdNetwork(AdNetworkSequence.AdvertType network)
        {
            networkstate = false;
            switch (network)
            {
                case AdNetworkSequence.AdvertType.NONE:
                    networkstate = false;
                    break;
                case AdNetworkSequence.AdvertType.ADMOBINTERSTITIAL:
                    if (_Admob != null)
                    {
                        networkstate = _Admob.ShowAdMobInterstitial();
                    }
                    else
                    {
                        DisplayWarning("AdMob");
                    }
                    break;
                case AdNetworkSequence.AdvertType.ADMOBREWARDEDINTERSTITIAL:
                    if (_Admob != null)
                    {
                        networkstate = _Admob.ShowShowAdMobRewardedInterstitial();
                    }
                    else
                    {
                        DisplayWarning("AdMob");
                    }
                    break;
                case AdNetworkSequence.AdvertType.ADCOLONYINTERSTITIAL:
                    if (_AdColony != null)
                    {
                        networkstate = _AdColony.ShowAdColonyInterstitial();
                    }
                    else
                    {
                        DisplayWarning("AdColony");
                    }
                    break;
                case AdNetworkSequence.AdvertType.UNITYINTERSTITIAL:
                    if (_UnityAds != null)
                    {
                        networkstate = _UnityAds.ShowUnityInterstitial();
                    }
                    else
                    {
                        DisplayWarning("UnityAds");
                    }
                    break;
                case AdNetworkSequence.AdvertType.UNITYREWARDEDVIDEO:
                    if (_UnityAds != null)
                    {
                        networkstate = _UnityAds.ShowUnityRewardedVideo();
                    }
                    else
                    {
                        DisplayWarning("UnityAds");
                    }
                    break;
                case AdNetworkSequence.AdvertType.VUNGLEAD:
                if (_Vungle != null)
                    {
                        networkstate = _Vungle.ShowAd();
                    }
                    else
                    {
                        DisplayWarning("Vungle");
                    }
                    break;
            }
            return networkstate;
        }

        /// <summary>
        /// Rewarded and plain variants of one network share a branch and pass the AdvertType on, so
        /// the network component tells the two apart.
        /// </summary>
        bool CheckAdAvailability(AdNetworkSequence.AdvertType network)
        {
            availablestate = false;
            switch (network)
            {
                case AdNetworkSequence.AdvertType.NONE:
                    availablestate = false;
                    break;
                case AdNetworkSequence.AdvertType.ADMOBINTERSTITIAL:
                case AdNetworkSequence.AdvertType.ADMOBREWARDEDINTERSTITIAL:
                    if (_Admob != null)
                    {
                        availablestate = _Admob.CheckAdmobAdAvailability(network);
                    }
                    else
                    {
                        DisplayWarning("Admob");
                    }
                    break;
                case AdNetworkSequence.AdvertType.ADCOLONYINTERSTITIAL:
                    if (_AdColony != null)
                    {
                        availablestate = _AdColony.CheckAdColonyAdAvailability(network);
                    }
                    else
                    {
                        DisplayWarning("AdColony");
                    }
                    break;
                case AdNetworkSequence.AdvertType.UNITYINTERSTITIAL:
                case AdNetworkSequence.AdvertType.UNITYREWARDEDVIDEO:
                    if (_UnityAds != null)
                    {
                        availablestate = _UnityAds.CheckUnityAdAvailability(network);
                    }
                    else
                    {
                        DisplayWarning("UnityAds");
                    }
                    break;
                case AdNetworkSequence.AdvertType.VUNGLEAD:
                    if (_Vungle != null)
                    {
                        availablestate = _Vungle.CheckVungleAdAvailability(network);
                    }
                    else
                    {
                        DisplayWarning("Vungle");
                    }
                    break;
            }
            return availablestate;
        }


        public void ShowAdvertisement(int index)
        {
            // This guards only against an empty list. An index at or past the end still throws
            // from EMSettings' list access.
            if (EMSettings.GetAdsequencesLength() > 0)
            {

                // A false from the primary, including NONE or a disabled network, leads to the
                // secondary. For example, a primary of ADCOLONYINTERSTITIAL with AdColony disabled
                // logs the enable error and then the fallback warning, and then tries the
                // secondary. The secondary's result is not checked.
                if (DisplayAdNetwork(EMSettings.GetPrimaryAdSequence(index)) == false)
                {
                    Debug.LogWarning("Failed to load primary network. Displaying secondary ad network.");
                    DisplayAdNetwork(EMSettings.GetSecondaryAdSequence(index));
                }
            }
        }

        public bool IsAdvertAvaible(int index)
        {
            if (EMSettings.GetAdsequencesLength() > 0)
            {
                // Primary first; the secondary is checked only when the primary reports no ad, and
                // the result is true if either has one.
                if (CheckAdAvailability(EMSettings.GetPrimaryAdSequence(index)) == true)
                {
                    availablestate = true;
                }
                else
                { // because primary network is not available at current time.
                    if (CheckAdAvailability(EMSettings.GetSecondaryAdSequence(index)) == true)
                    { // eg network is not available because no connection or has no ads loaded.
                        availablestate = true;
                    }
                    else
                    {
                        availablestate = false;
                    }
                }
            }
            return availablestate;
        }
        public void ShowBannerAd()
        {
           
                    // When AdMob is disabled _Admob is null, so banner calls do nothing and log no
                    // error, unlike sequence requests.
                    if (_Admob != null)
                    {
                        _Admob.ShowBanner();
                    }       
        }
        public void HideBannerAd()
        {

            if (_Admob != null)
            {
                _Admob.HideBanner();
            }
        }
        public void DestroyBannerAd()
        {

            if (_Admob != null)
            {
                _Admob.DestroyBanner();
            }
        }
        /// <summary>
        /// Raises OnRewardedVideoCompleted for every subscriber. The null check skips raising it
        /// when nobody has subscribed.
        /// </summary>
        public void RewardedVideoCompleteCallBack(string adNetwork)
        {
            if (OnRewardedVideoCompleted != null)
            {
                OnRewardedVideoCompleted();
            }
        }
        /// <summary>
        /// Logged as an error, not a warning, each time a sequence names a network whose component
        /// is null.
        /// </summary>
        void DisplayWarning(string network)
        {
            Debug.LogError("Please enable "+ network +" in EMSettings before using this network in a sequence.");
        }
    }
}
