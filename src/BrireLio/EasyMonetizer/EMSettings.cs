/*
 * Keeps the ad-network settings in one ScriptableObject. These are per-network on/off flags, a
 * test-mode flag, the AdMob banner size and position indexes with their label arrays, one
 * NetworkIDs set for each of the Google Play, Amazon and Apple stores, and the list of
 * primary/secondary ad sequences. Every static accessor goes through the private lazy Instance
 * property, which loads the asset from Resources on first use and otherwise falls back to an
 * in-memory object with default values. Most setters compare before writing and call DirtyEditor
 * only on a real change; getters return the stored field. EasyMonetizer reads the IDs and flags
 * when it starts, and reads the sequences each time an ad is asked for or checked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

namespace BrireLio.EasyMonetizer
{
    //==============================================================
    // 			Network IDs
    //==============================================================
    [Serializable]
	public class NetworkIDs
	{
		/// <summary>
		/// Each field holds one identifier string for one network. EMSettings keeps three separate
		/// instances of this class, one per store, with the same field names, so every field has
		/// three setter/getter pairs below.
		/// </summary>
		public string AdMobBanner;
		public string AdMobInterstitial;
        public string AdMobRewardedInterstitial;
		/// <summary>
		/// AdColony needs two values per store, an app ID and a zone ID, and EasyMonetizer passes
		/// both to InitializeAdColony.
		/// </summary>
		public string AdColonyAppID;
		public string AdColonyZoneID;
		public string AppLovinSDKKey;
		public string ChartboostAppID;
		/// <summary>
		/// The Chartboost signature is a separate field from the Chartboost app ID, with its own
		/// setters, so each store's pair is filled in independently.
		/// </summary>
		public string ChartboostSignature;
		public string HeyZapPublisherID;
		public string RevmobAppID;
		/// <summary>
		/// Unity Ads uses a single ID per store, passed at startup together with the test-mode
		/// flag.
		/// </summary>
		public string UnityAdsID;
		public string VungleAppid;
	}

    //==============================================================
    // 			EMSettings class
    //==============================================================
    public class EMSettings : ScriptableObject 
    {

        /// <summary>
        /// Instance loads "BrireLio/EasyMonetizer/EMSettings" through Resources, so the asset must
        /// sit under a Resources folder at that subpath with this name. Resources.Load takes the
        /// path without the extension.
        /// </summary>
        private const string EMSettingsAssetName = "EMSettings";
        private const string EMSettingsPath = "Resources/BrireLio/EasyMonetizer";
        private const string EMSettingsAssetExtension = ".asset";

        /// <summary>
        /// Cached object that Instance fills on first access. It is static, so every static
        /// accessor shares this one object.
        /// </summary>
        private static EMSettings instance;
      
        // Bool toggles for the networks
        public bool GoogleAdmob = false;
        /// <summary>
        /// Per-network enable flags. At startup EasyMonetizer adds and initializes a component only
        /// for AdMob, AdColony, Unity Ads and Vungle, and only when the matching flag here is true.
        /// </summary>
        public bool Adcolony = false;
        public bool AppLovin = false;
        public bool Chartboost = false;
		public bool HeyZap = false;
        public bool Revmob = false;
        public bool UnityAds = false;
        public bool Vungle = false;
        /// <summary>
        /// Passed to the AdMob and Unity Ads components at startup; Vungle and AdColony
        /// initialization do not receive it.
        /// </summary>
        public bool Testmode = false;

		// AdMob
		public bool AdMobBanner = false; // toggle for banner in admob adsequence
		/// <summary>
		/// Index into AdMobBannerSizes, so the default 0 selects "Banner". The index, not the label
		/// text, is what EasyMonetizer passes to the AdMob component, so reordering the label array
		/// changes which label a stored index shows.
		/// </summary>
		public int	selectedAdMobBannerSize = 0; // index value for the selecteds admob banner size.
		/// <summary>
		/// Index into AdMobBannerPositions. Seven labels give valid indexes 0 to 6; for example 1
		/// is "Bottom" and 6 is "Center".
		/// </summary>
		public int	selectedAdMobBannerPosition = 0; // index value for the selecteds admob banner position on the screen (top/bottom etc)
	    // AdMob label arrays for editor GUI
		public string[] AdMobBannerSizes = new string[] { "Banner", "Medium Rectangle", "IAB Banner", "Leaderboard", "Smart Banner" };
		public string[] AdMobBannerPositions = new string[] { "Top", "Bottom", "Top Left", "Top Right", "Bottom Left", "Bottom Right", "Center" };

        // Store IDs here
        public NetworkIDs GooglePlayStoreIds;
        /// <summary>
        /// The getters and setters for each network come in three groups, each reading and writing
        /// one of these three store sets.
        /// </summary>
        public NetworkIDs AmazonStoreIds;
        public NetworkIDs AppleStoreIds;

        /// <summary>
        /// Each entry pairs a primary and a secondary AdvertType. Its position in this list is the
        /// index callers pass to ShowAdvertisement and IsAdvertAvaible.
        /// </summary>
        public List<AdNetworkSequence> AdSequences = new List<AdNetworkSequence>();
        
        // ===============================
        
        private static EMSettings Instance
        {
            // Lazy: the load happens on the first static call that needs the settings, and every
            // later call returns the cached object.
            get
            {
                if (instance == null)
                {
                    // The path is relative to a Resources folder and has no extension. The as-cast
                    // yields null when no asset is found at that path or when it is not an
                    // EMSettings.
                    instance = Resources.Load("BrireLio/EasyMonetizer/" + EMSettingsAssetName) as EMSettings;
                    if (instance == null)
                    {
                        // Fallback so callers never get null. They see default values, with every
                        // network flag and Testmode false. This object exists only in memory and
                        // is not loaded from the asset.
                        instance = ScriptableObject.CreateInstance<EMSettings>();
                    }

                }

                return instance;
            }
        }

        /// <summary>
        /// Unlike the network toggles, this writes and calls DirtyEditor even when the value is
        /// unchanged.
        /// </summary>
        public static void enableTestMode(bool enabled)
        {
            Instance.Testmode = enabled;
            // DirtyEditor is the single hook that every setter calls after writing, so anything
            // added there applies to every setting at once.
            DirtyEditor();
        }
        public static bool TestMode()
        {
            return Instance.Testmode;
        }
        /// <summary>
        /// EasyMonetizer checks that this is above zero before reading a sequence. The index it
        /// then uses is not compared against this count.
        /// </summary>
        public static int GetAdsequencesLength()
        {
            return Instance.AdSequences.Count;
        }
        /// <summary>
        /// The list indexer throws ArgumentOutOfRangeException when index is negative or not below
        /// GetAdsequencesLength.
        /// </summary>
        public static AdNetworkSequence.AdvertType GetPrimaryAdSequence(int index)
        {
            return Instance.AdSequences[index].PrimaryAdNetwork;
        }
        /// <summary>
        /// Same indexing rule as the primary. EasyMonetizer reads this only after the primary
        /// network fails to show or is unavailable.
        /// </summary>
        public static AdNetworkSequence.AdvertType GetSecondaryAdSequence(int index)
        {
            return Instance.AdSequences[index].SecondaryAdNetwork;
        }
        public static void enableAdmob(bool enabled)
        {
            // Writes and marks dirty only when the value differs, so repeated calls with the same
            // value do nothing.
            if (Instance.GoogleAdmob != enabled)
            {
                Instance.GoogleAdmob = enabled;
                DirtyEditor();
            }
        }
        /// <summary>
        /// EasyMonetizer reads this at startup to decide whether to add and initialize the AdMob
        /// component.
        /// </summary>
        public static bool AdMob()
        {
            return Instance.GoogleAdmob;
        }
        public static void enableAdmobBanner(bool enabled) // turns on/off the banner graph in the sequences
        {
            // There is no change check, so every call writes and marks dirty.
            Instance.AdMobBanner = enabled;
            DirtyEditor();
        }
		// check if AdMob banner graph is enabled
		public static bool AdMobbanner()
		{
			return Instance.AdMobBanner;
		}
        // sets the index for the banner size value in the banner graph
		public void SetBannerSize(int index)
		{
			// Instance method: it changes this object's field, while GetBannerSizeIndex reads the
			// field on Instance. The two agree only when this object is the one Instance loaded.
			if (selectedAdMobBannerSize != index)
			{
                selectedAdMobBannerSize = index;
				DirtyEditor();
			}
		}
        // sets the index for the banner position value in the banner graph
		public void SetBannerPosition(int index)
		{
			if (selectedAdMobBannerPosition != index)
			{
                // Same rule as SetBannerSize: this writes this object's field, not the field on
                // Instance.
                selectedAdMobBannerPosition = index;
				DirtyEditor();
			}
		}
        // returns the selected index of the banner size value in the banner graph
        public int BannerSizeIndex
        {
			// Reads this object's field; GetBannerSizeIndex reads the same field on the shared
			// Instance.
			get { return selectedAdMobBannerSize; }   
		}
		// (static) returns the selected index of the banner size value in the banner graph
		public static int GetBannerSizeIndex()
		{
			// Passed to the AdMob component at startup along with the position index and the three
			// AdMob IDs.
			return Instance.selectedAdMobBannerSize;
		}
        
        // returns the selected index of the banner position value in the banner graph
		public static int GetBannerPositionIndex()
		{
			return Instance.selectedAdMobBannerPosition;
		}
	    // returns the selected index of the banner position value in the banner graph
        public int BannerPositionIndex
        {
			get { return selectedAdMobBannerPosition; }
		}

		public string[] BannerSizeLabels
		{
			// Returns the stored array itself, so editing its elements changes the labels without
			// going through the setter or DirtyEditor.
			get { return AdMobBannerSizes; }
			set
			{
				// Array Equals is reference equality, so a new array holding the same labels still
				// counts as a change and is assigned. A null value is stored too, because
				// Equals(null) returns false.
				if (!AdMobBannerSizes.Equals(value))
				{
					AdMobBannerSizes = value;
					DirtyEditor();
				}
			}
		}

		public string[] BannerPositionLabels
        {
			get { return AdMobBannerPositions; }
			set
			{
				// Same reference comparison as BannerSizeLabels, so only assigning the very same
				// array object is skipped.
				if (!AdMobBannerPositions.Equals(value))
				{
					AdMobBannerPositions = value;
					DirtyEditor();
				}
			}
		}

        //         ========================= ADMOB IDS =========================
        // ==============GOOGLE PLAY STORE IDS ================================
		public void SetAdMobAndroidBannerID(string BannerID)
		{
            // String Equals is ordinal and case-sensitive, so "abc" and "ABC" count as different
            // IDs. The stored value is the receiver of Equals, so it must be non-null. Although
            // this is an instance method, it writes to Instance's Google Play set, not to this
            // object.
            if (Instance.GooglePlayStoreIds.AdMobBanner.Equals(BannerID) == false)
			{
                Instance.GooglePlayStoreIds.AdMobBanner = BannerID;
				DirtyEditor();
			}
		}

        public static string GetAdMobAndroidBannerID()
        {
            // EasyMonetizer uses this whenever the device model contains neither "Amazon" nor
            // "amazon", so every other device gets the Google Play IDs.
            return Instance.GooglePlayStoreIds.AdMobBanner;
        }

        public void SetAdMobAndroidInterstitialID(string InterstitialID)
        {
            if (Instance.GooglePlayStoreIds.AdMobInterstitial.Equals(InterstitialID) == false)
            {
                Instance.GooglePlayStoreIds.AdMobInterstitial = InterstitialID;
                DirtyEditor();
            }
        }

        public static string GetAdMobAndroidInterstitialID()
        {
            return Instance.GooglePlayStoreIds.AdMobInterstitial;
        }

        public void SetAdMobAndroidRewardedInterstitialID(string RewardedInterstitialID)
        {
            // The rewarded ID follows the same compare-then-write rule. It is the third AdMob ID
            // passed to the AdMob component at startup.
            if (Instance.GooglePlayStoreIds.AdMobRewardedInterstitial.Equals(RewardedInterstitialID) == false)
            {
                Instance.GooglePlayStoreIds.AdMobRewardedInterstitial = RewardedInterstitialID;
                DirtyEditor();
            }
        }

        public static string GetAdMobAndroidRewardedInterstitialID()
        {
            return Instance.GooglePlayStoreIds.AdMobRewardedInterstitial;
        }

        //==========================AMAZON STORE IDS ====================
        public void SetAdMobAmazonBannerID(string BannerID)
        {
            // The Amazon group mirrors the Google Play group field for field but writes
            // AmazonStoreIds. EasyMonetizer picks these values when the device model contains
            // "Amazon" or "amazon".
            if (Instance.AmazonStoreIds.AdMobBanner.Equals(BannerID) == false)
            {
                Instance.AmazonStoreIds.AdMobBanner = BannerID;
                DirtyEditor();
            }
        }

        public static string GetAdMobAmazonBannerID()
        {
            return Instance.AmazonStoreIds.AdMobBanner;
        }

        public void SetAdMobAmazonInterstitialID(string InterstitialID)
        {
            // As with every ID setter, an identical value returns without writing or marking
            // dirty.
            if (Instance.AmazonStoreIds.AdMobInterstitial.Equals(InterstitialID) == false)
            {
                Instance.AmazonStoreIds.AdMobInterstitial = InterstitialID;
                DirtyEditor();
            }
        }

        public static string GetAdMobAmazonInterstitialID()
        {
            return Instance.AmazonStoreIds.AdMobInterstitial;
        }

        public void SetAdMobAmazonRewardedInterstitialID(string RewardedInterstitialID)
        {
            if (Instance.AmazonStoreIds.AdMobRewardedInterstitial.Equals(RewardedInterstitialID) == false)
            {
                Instance.AmazonStoreIds.AdMobRewardedInterstitial = RewardedInterstitialID;
                DirtyEditor();
            }
        }

        public static string GetAdMobAmazonRewardedInterstitialID()
        {
            return Instance.AmazonStoreIds.AdMobRewardedInterstitial;
        }
        //==========================  STORE IDS ====================
        public void SetAdMobAppleBannerID(string BannerID)
        {
            // The Apple group writes AppleStoreIds. EasyMonetizer's startup chooses only between
            // the Google Play and Amazon sets.
            if (Instance.AppleStoreIds.AdMobBanner.Equals(BannerID) == false)
            {
                Instance.AppleStoreIds.AdMobBanner = BannerID;
                DirtyEditor();
            }
        }

        public static string GetAdMobAppleBannerID()
        {
            return Instance.AppleStoreIds.AdMobBanner;
        }

        public void SetAdMobAppleInterstitialID(string InterstitialID)
        {
            // The same rules apply as in the other stores: a case-sensitive comparison against the
            // stored Apple ID, and a write only on difference.
            if (Instance.AppleStoreIds.AdMobInterstitial.Equals(InterstitialID) == false)
            {
                Instance.AppleStoreIds.AdMobInterstitial = InterstitialID;
                DirtyEditor();
            }
        }

        public static string GetAdMobAppleInterstitialID()
        {
            return Instance.AppleStoreIds.AdMobInterstitial;
        }

        public void SetAdMobAppleRewardedInterstitialID(string RewardedInterstitialID)
        {
            if (Instance.AppleStoreIds.AdMobRewardedInterstitial.Equals(RewardedInterstitialID) == false)
            {
                Instance.AppleStoreIds.AdMobRewardedInterstitial = RewardedInterstitialID;
                DirtyEditor();
            }
        }

        public static string GetAdMobAppleRewardedInterstitialID()
        {
            return Instance.AppleStoreIds.AdMobRewardedInterstitial;
        }
        //     ==================AdColony ====================
        //     ==================GooglePlay  ====================
        public static void enableAdcolony(bool enabled)
        {
            // When this is true at startup, EasyMonetizer passes the chosen store's app ID and
            // zone ID to the AdColony component.
            if (Instance.Adcolony != enabled)
            {
                Instance.Adcolony = enabled;
                DirtyEditor();
            }
        }
        public static bool AdColony()
        {
            return Instance.Adcolony;
        }
		public void SetAdcolonyAndroidAppID(string Appid)
		{
            // App ID and zone ID are set independently. Both are read together at startup, so
            // whatever each holds at that time goes to InitializeAdColony.
            if (Instance.GooglePlayStoreIds.AdColonyAppID.Equals(Appid) == false)
			{
                Instance.GooglePlayStoreIds.AdColonyAppID = Appid;
				DirtyEditor();
			}
		}
        public static string GetAdColonyAndroidAppID()
        {
            return Instance.GooglePlayStoreIds.AdColonyAppID;
        }

		public void SetAdColonyAndroidZoneID(string Zoneid)
		{
            // Zone ID changes go through the same compare-then-write path as the app ID.
            if (Instance.GooglePlayStoreIds.AdColonyZoneID.Equals(Zoneid) == false)
			{
                Instance.GooglePlayStoreIds.AdColonyZoneID = Zoneid;

				DirtyEditor();
			}
		}
        public static string GetAdColonyAndroidZoneID()
        {
            return Instance.GooglePlayStoreIds.AdColonyZoneID;
        }

         //     ==================AMAZON  ====================

		public void SetAdcolonyAmazonAppID(string Appid)
		{
            if (Instance.AmazonStoreIds.AdColonyAppID.Equals(Appid) == false)
			{
                Instance.AmazonStoreIds.AdColonyAppID = Appid;
				DirtyEditor();
			}
		}
        public static string GetAdColonyAmazonAppID()
        {
            return Instance.AmazonStoreIds.AdColonyAppID;
        }

		public void SetAdColonyAmazonZoneID(string Zoneid)
		{
            // The Amazon zone ID is used in place of the Google Play one on devices whose model
            // contains "Amazon" or "amazon".
            if (Instance.AmazonStoreIds.AdColonyZoneID.Equals(Zoneid) == false)
			{
                Instance.AmazonStoreIds.AdColonyZoneID = Zoneid;

				DirtyEditor();
			}
		}
        public static string GetAdColonyAmazonZoneID()
        {
            return Instance.AmazonStoreIds.AdColonyZoneID;
        }
        //     ==================STORE     ====================

        public void SetAdcolonyAppleAppID(string Appid)
        {
            if (Instance.AppleStoreIds.AdColonyAppID.Equals(Appid) == false)
            {
                Instance.AppleStoreIds.AdColonyAppID = Appid;
                DirtyEditor();
            }
        }
        public static string GetAdColonyAppleAppID()
        {
            return Instance.AppleStoreIds.AdColonyAppID;
        }

        public void SetAdColonyAppleZoneID(string Zoneid)
        {
            if (Instance.AppleStoreIds.AdColonyZoneID.Equals(Zoneid) == false)
            {
                Instance.AppleStoreIds.AdColonyZoneID = Zoneid;

                DirtyEditor();
            }
        }
        public static string GetAdColonyAppleZoneID()
        {
            return Instance.AppleStoreIds.AdColonyZoneID;
        }
        //     ==================AppLovin ====================
        //     ==================GooglePlay  ====================
        public static void enableApplovin(bool enabled)
		{
            // AppLovin's flag and keys are stored here, but EasyMonetizer's startup creates
            // components only for AdMob, AdColony, Unity Ads and Vungle.
            if (Instance.AppLovin != enabled)
			{
                Instance.AppLovin = enabled;
				DirtyEditor();
			}
		}
        public static bool Applovin()
		{
            return Instance.AppLovin;
		}
        public void SetAppLovinSDKKeyAndroid(string Key)
		{
            // One SDK key per store is kept in that store's NetworkIDs set.
            if (Instance.GooglePlayStoreIds.AppLovinSDKKey.Equals(Key) == false)
			{
                Instance.GooglePlayStoreIds.AppLovinSDKKey = Key;
				DirtyEditor();
			}
		}
        public static string GetAppLovinDSKKeyAndroid()
        {
            return Instance.GooglePlayStoreIds.AppLovinSDKKey;
        }

         //     ==================Amazon ====================

        public void SetAppLovinSDKKeyAmazon(string Key)
        {
            if (Instance.AmazonStoreIds.AppLovinSDKKey.Equals(Key) == false)
            {
                Instance.AmazonStoreIds.AppLovinSDKKey = Key;
                DirtyEditor();
            }
        }
        public static string GetAppLovinDSKKeyAmazon()
        {
            return Instance.AmazonStoreIds.AppLovinSDKKey;
        }

        //     ==================  Store ====================

        public void SetAppLovinSDKKeyApple(string Key)
        {
            // Writes the Apple set's key only when it differs from the stored one.
            if (Instance.AppleStoreIds.AppLovinSDKKey.Equals(Key) == false)
            {
                Instance.AppleStoreIds.AppLovinSDKKey = Key;
                DirtyEditor();
            }
        }
        public static string GetAppLovinDSKKeyApple()
        {
            return Instance.AppleStoreIds.AppLovinSDKKey;
        }

       
     //     ================== Chartboost ====================
     //     ==================  Android  ====================
     
         public static void enableChartboost(bool enabled)
		{
            // Like AppLovin, Chartboost is kept as a flag and IDs; EasyMonetizer's startup adds no
            // Chartboost component.
            if (Instance.Chartboost != enabled)
			{
                Instance.Chartboost = enabled;
				DirtyEditor();
			}
		}

        public static bool chartboost()
        {
           return Instance.Chartboost;
        }
		public void SetChartboostAndroidAppID(string Appid)
		{
            if (Instance.GooglePlayStoreIds.ChartboostAppID.Equals(Appid) == false)
			{
               Instance.GooglePlayStoreIds.ChartboostAppID = Appid;
	           DirtyEditor();
			}
		}
        public static string GetChartboostAndroidAppID()
        {
            return Instance.GooglePlayStoreIds.ChartboostAppID;
        }
		public void SetChartboostAndroidAppSignature(string Appsignature)
		{
            // Each store needs both its app ID and its signature set, through separate calls.
            if (Instance.GooglePlayStoreIds.ChartboostSignature.Equals(Appsignature) == false)
			{
                Instance.GooglePlayStoreIds.ChartboostSignature = Appsignature;
				DirtyEditor();
			}
		}
        public static string GetChartboostAndroidAppSignature()
        {
            return Instance.GooglePlayStoreIds.ChartboostSignature;
        }

        //     ==================Amazon  ====================

        public void SetChartboostAmazonAppID(string Appid)
        {
            if (Instance.AmazonStoreIds.ChartboostAppID.Equals(Appid) == false)
            {
                Instance.AmazonStoreIds.ChartboostAppID = Appid;
                DirtyEditor();
            }
        }
        public static string GetChartboostAmazonAppID()
        {
            return Instance.AmazonStoreIds.ChartboostAppID;
        }
        public void SetChartboostAmazonAppSignature(string Appsignature)
        {
            if (Instance.AmazonStoreIds.ChartboostSignature.Equals(Appsignature) == false)
            {
                Instance.AmazonStoreIds.ChartboostSignature = Appsignature;
                DirtyEditor();
            }
        }
        public static string GetChartboostAmazonAppSignature()
        {
            return Instance.AmazonStoreIds.ChartboostSignature;
        }

        //     ==================STORE  ====================

        public void SetChartboostAppleAppID(string Appid)
        {
            // The Apple Chartboost app ID is compared case-sensitively before being written.
            if (Instance.AppleStoreIds.ChartboostAppID.Equals(Appid) == false)
            {
                Instance.AppleStoreIds.ChartboostAppID = Appid;
                DirtyEditor();
            }
        }
        public static string GetChartboostAppleAppID()
        {
            return Instance.AppleStoreIds.ChartboostAppID;
        }
        public void SetChartboostAppleAppSignature(string Appsignature)
        {
            if (Instance.AppleStoreIds.ChartboostSignature.Equals(Appsignature) == false)
            {
                Instance.AppleStoreIds.ChartboostSignature = Appsignature;
                DirtyEditor();
            }
        }
        public static string GetChartboostAppleAppSignature()
        {
            return Instance.AppleStoreIds.ChartboostSignature;
        }
        //     ================== HEYZAP ====================
        //     ==================GooglePlay  ====================

        public static void enableHeyzap(bool enabled)
		{
            // HeyZap, like AppLovin and Chartboost, is only a flag and IDs as far as
            // EasyMonetizer's startup goes.
            if (Instance.HeyZap != enabled)
			{
                Instance.HeyZap = enabled;
				DirtyEditor();
			}
		}
      public static bool heyzap()
      {

         return Instance.HeyZap;
      }

		public void SetHeyZapAndroidPublisherID(string Appid)
		{
            // The parameter is named Appid, but the value is stored in HeyZapPublisherID.
            if (Instance.GooglePlayStoreIds.HeyZapPublisherID.Equals(Appid) == false)
			{
                Instance.GooglePlayStoreIds.HeyZapPublisherID = Appid;
				DirtyEditor();
			}
		}
        public static string GetHeyZapAndroidPublisherID()
        {
            return Instance.GooglePlayStoreIds.HeyZapPublisherID;
        }

         //     ==================Amazon  ====================

        public void SetHeyZapAmazonPublisherID(string Appid)
        {
            if (Instance.AmazonStoreIds.HeyZapPublisherID.Equals(Appid) == false)
            {
                Instance.AmazonStoreIds.HeyZapPublisherID = Appid;
                DirtyEditor();
            }
        }
        public static string GetHeyZapAmazonPublisherID()
        {
            return Instance.AmazonStoreIds.HeyZapPublisherID;
        }

        //     ==================STORE ====================

        public void SetHeyZapApplePublisherID(string Appid)
        {
            if (Instance.AppleStoreIds.HeyZapPublisherID.Equals(Appid) == false)
            {
                Instance.AppleStoreIds.HeyZapPublisherID = Appid;
                DirtyEditor();
            }
        }
        public static string GetHeyZapApplePublisherID()
        {
            return Instance.AppleStoreIds.HeyZapPublisherID;
        }
         //     ================== Revmob ====================
         //     ==================GooglePlay  ====================

            public static void enableRevmob(bool enabled)
			{
                // Revmob is a flag and one app ID per store, and EasyMonetizer's startup does not
                // initialize it.
                if (Instance.Revmob != enabled)
				{
                    Instance.Revmob = enabled;
					DirtyEditor();
				}
			}
        public static bool revmob()
        {
           return Instance.Revmob;
        }
		public void SetRevmobAndroidAppID(string Appid)
		{
            // Compare-then-write on the Google Play set, as with every other ID setter.
            if (Instance.GooglePlayStoreIds.RevmobAppID.Equals(Appid) == false)
			{
                Instance.GooglePlayStoreIds.RevmobAppID = Appid;
				DirtyEditor();
			}
		}
        public static string GetRevmobAndroidAppID()
        {
            return Instance.GooglePlayStoreIds.RevmobAppID;
        }

         //     ==================Amazon  ====================

        public void SetRevmobAmazonAppID(string Appid)
        {
            if (Instance.AmazonStoreIds.RevmobAppID.Equals(Appid) == false)
            {
                Instance.AmazonStoreIds.RevmobAppID = Appid;
                DirtyEditor();
            }
        }
        public static string GetRevmobAmazonAppID()
        {
            return Instance.AmazonStoreIds.RevmobAppID;
        }

            //     ==================STORE  ====================

        public void SetRevmobAppleAppID(string Appid)
        {
            if (Instance.AppleStoreIds.RevmobAppID.Equals(Appid) == false)
            {
                Instance.AppleStoreIds.RevmobAppID = Appid;
                DirtyEditor();
            }
        }
        public static string GetRevmobAppleAppID()
        {
            return Instance.AppleStoreIds.RevmobAppID;
        }
         //     ================== Unity Ads ====================
         //     ==================Google Play  ====================

            public static void enableUnityads(bool enabled)
			{
                // When this is true at startup, EasyMonetizer initializes Unity Ads with the
                // chosen store's ID and the Testmode flag.
                if (Instance.UnityAds != enabled)
				{
                    Instance.UnityAds = enabled;
					DirtyEditor();
				}
			}
        public static bool Unityads()
        {
           return Instance.UnityAds;
        }
		public void SetUnityAdsAndroidID(string id)
		{
            // The Google Play Unity Ads ID is used on every device whose model does not contain
            // "Amazon" or "amazon".
            if (Instance.GooglePlayStoreIds.UnityAdsID.Equals(id) == false)
			{
                Instance.GooglePlayStoreIds.UnityAdsID = id;
				DirtyEditor();
			}
		}
        public static string GetUnityAdsAndroidID()
        {
            return Instance.GooglePlayStoreIds.UnityAdsID;
        }

         //     ==================Amazon  ====================

        public void SetUnityAdsAmazonID(string id)
        {
            // The Amazon Unity Ads ID takes the place of the Google Play one on Amazon devices.
            if (Instance.AmazonStoreIds.UnityAdsID.Equals(id) == false)
            {
                Instance.AmazonStoreIds.UnityAdsID = id;
                DirtyEditor();
            }
        }
        public static string GetUnityAdsAmazonID()
        {
            return Instance.AmazonStoreIds.UnityAdsID;
        }

             //     ==================STORE ====================

        public void SetUnityAdsAppleID(string id)
        {
            if (Instance.AppleStoreIds.UnityAdsID.Equals(id) == false)
            {
                Instance.AppleStoreIds.UnityAdsID = id;
                DirtyEditor();
            }
        }
        public static string GetUnityAdsAppleID()
        {
            return Instance.AppleStoreIds.UnityAdsID;
        }
         //     ================== Vungle ====================
         //     ==================GooglePlay  ====================

            public static void enableVungle(bool enabled)
			{
                // When this is true at startup, the Vungle component receives only the chosen
                // store's app ID, with no test-mode flag.
                if (Instance.Vungle != enabled)
				{
                    Instance.Vungle = enabled;
					DirtyEditor();
				}
			}

        public static bool VungleAds()
        {
           return Instance.Vungle;
        }
		public void SetVungleAndroidID(string id)
		{
            if (Instance.GooglePlayStoreIds.VungleAppid.Equals(id) == false)
			{
                // The stored field is VungleAppid, shared in name across all three store sets.
                Instance.GooglePlayStoreIds.VungleAppid = id;
				DirtyEditor();
			}
		}
        public static string GetVungleAdsAndroidID()
        {
            return Instance.GooglePlayStoreIds.VungleAppid;
        }
         //     ==================Amazon  ====================

        public void SetVungleAmazonID(string id)
        {
            if (Instance.AmazonStoreIds.VungleAppid.Equals(id) == false)
            {
                Instance.AmazonStoreIds.VungleAppid = id;
                DirtyEditor();
            }
        }
        public static string GetVungleAdsAmazonID()
        {
            return Instance.AmazonStoreIds.VungleAppid;
        }

       //     ==================STORE ====================

        public void SetVungleAppleID(string id)
        {
            // The last ID setter, with the same case-sensitive compare-then-write rule as all the
            // others.
            if (Instance.AppleStoreIds.VungleAppid.Equals(id) == false)
            {
                Instance.AppleStoreIds.VungleAppid = id;
                DirtyEditor();
            }
        }
        public static string GetVungleAppleID()
        {
            return Instance.AppleStoreIds.VungleAppid;
        }
        // ========================================================================================
        // ======================================= Utility Method =================================
     
         static void DirtyEditor()
		{
			// Unity editor now automatically tries to save the changed object
		}
    }
}
