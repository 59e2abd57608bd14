/*
 * Checks the advert layer end to end by changing EMSettings or the device model before
 * Scenes.Start, then driving EasyMonetizer and matching the lines each network prints. Settings()
 * reaches the settings asset by its resources path, and every setter is called before the start so
 * the networks are set up with the new values. Rewarded coins are checked in three places at once:
 * SaveData in memory, the Coins label and the JSON file on disk.
 */
using System.IO;
using BrireLio.EasyMonetizer;
using BrireLio.GameDevKit;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Returned fresh on each call, so the tests don't keep a reference; the setters called on it
    /// must come before Scenes.Start to be seen by the networks.
    /// </summary>
    static EMSettings Settings()
    {
        return Resources.Load<EMSettings>("BrireLio/EasyMonetizer/EMSettings");
    }

    [Fact]
    public void RewardedVideoGivesCoinsAfterTwoSeconds()
    {
        // StartGame has already waited 3 seconds; after entering level 1 and 1.8 more seconds the
        // rewarded video is not ready, and the 0.2 seconds that follow reach the two-second mark.
        StartGame("play 1 1", "wait 1.8");
        Assert.False(Clickable("Watch"));
        Play("wait 0.2");
        Assert.True(Clickable("Watch"));
        Assert.Contains("Rewarded Video Ad Available", Printed);
        // One watch on a new save gives 250 coins, plays the Coins sound effect, and turns Watch
        // off again until another video is ready.
        Play("click Watch ShowRewardedVideo");
        Assert.Contains("Unity Ads: rewardedVideo Finished", Printed);
        Assert.Equal((250, "250"), (SaveData.Instance.Coins, Text("Coins")));
        Assert.Contains("\"Coins\":250,", File.ReadAllText(SavePath));
        Assert.Contains("[audio] SFX plays Coins", Printed);
        Assert.False(Clickable("Watch"));
    }

    [Fact]
    public void AdvertFallsBackToSecondaryAndBannerShowsHidesAndGoes()
    {
        // With the AdMob interstitial ID empty, sequence 0 prints that nothing was shown and the
        // fallback warning, then Unity Ads plays as the secondary network.
        Settings().SetAdMobAndroidInterstitialID("");
        Settings().SetVungleAndroidID("");
        Scenes.Start();
        EasyMonetizer.Instance.ShowAdvertisement(0);
        Assert.Contains("AdMob: InterstitialAd not loaded, nothing shown\nWarning: Failed to load primary network. Displaying secondary ad network.\nUnity Ads: video Finished", Printed);
        EasyMonetizer.Instance.ShowAdvertisement(1);
        Assert.Contains("AdColony: interstitial played to its end", Printed);
        Assert.DoesNotContain("Vungle: no advert to play", Printed);
        // Sequence 0 still reports available with its primary ID empty, while sequence 2 reports
        // unavailable here.
        Assert.True(EasyMonetizer.Instance.IsAdvertAvaible(0));
        Assert.False(EasyMonetizer.Instance.IsAdvertAvaible(2));
        EasyMonetizer.Instance.ShowBannerAd();
        EasyMonetizer.Instance.HideBannerAd();
        EasyMonetizer.Instance.DestroyBannerAd();
        // The second ShowBannerAd after DestroyBannerAd finds no banner, so destroying differs
        // from hiding.
        EasyMonetizer.Instance.ShowBannerAd();
        Assert.Contains("AdMob: banner SmartBanner at Bottom shown\nAdMob: banner hidden\nAdMob: banner destroyed\nAdMob: no banner to show", Printed);
    }

    [Fact]
    public void AmazonDeviceStartsNetworksWithAmazonIds()
    {
        // GameTest resets the model to "PC" for every test; with this model all four networks
        // print their Amazon IDs at start.
        SystemInfo.deviceModel = "Amazon Fire";
        Scenes.Start();
        Assert.Contains("AdMob: banner 'amz-admob-banner' loaded", Printed);
        Assert.Contains("AdMob: RewardedInterstitialAd 'amz-admob-rewarded' loaded", Printed);
        Assert.Contains("AdColony: configured app 'amz-adcolony-app', zone 'amz-adcolony-zone'", Printed);
        Assert.Contains("Unity Ads: initialized with game ID 'amz-unityads-game'", Printed);
        Assert.Contains("Vungle: started with app ID 'amz-vungle-app'", Printed);
    }

    [Fact]
    public void EMSettingsSettersReachTheNetworks()
    {
        // The static switches take effect on the start below; with AdColony off no AdColony line
        // is printed at all.
        EMSettings.enableTestMode(false);
        EMSettings.enableAdcolony(false);
        // Size 3 and position 6 are indexes that come out as Leaderboard at Center in the banner
        // line below.
        Settings().SetBannerSize(3);
        Settings().SetBannerPosition(6);
        Settings().SetUnityAdsAndroidID("gp-new");
        Settings().SetAdMobAppleBannerID("apple-banner");
        Scenes.Start();
        EasyMonetizer.Instance.ShowBannerAd();
        Assert.Contains("Unity Ads: initialized with game ID 'gp-new', test mode False", Printed);
        Assert.DoesNotContain("AdColony", Printed);
        Assert.Contains("AdMob: banner Leaderboard at Center shown", Printed);
        Assert.Equal("apple-banner", EMSettings.GetAdMobAppleBannerID());
        // The sequence table has five entries; entry 4 pairs Unity rewarded video as primary with
        // AdMob rewarded interstitial as secondary.
        Assert.Equal((5, AdNetworkSequence.AdvertType.UNITYREWARDEDVIDEO, AdNetworkSequence.AdvertType.ADMOBREWARDEDINTERSTITIAL),
            (EMSettings.GetAdsequencesLength(), EMSettings.GetPrimaryAdSequence(4), EMSettings.GetSecondaryAdSequence(4)));
    }

    [Fact]
    public void DisabledNetworkInSequenceWarnsAndFallsBack()
    {
        // Vungle is disabled yet still named in sequence 2: IsAdvertAvaible(2) stays true, Vungle
        // is never started, and showing sequence 2 prints the error, the fallback warning and then
        // AdMob's interstitial.
        EMSettings.enableVungle(false);
        Scenes.Start();
        Assert.True(EasyMonetizer.Instance.IsAdvertAvaible(2));
        EasyMonetizer.Instance.ShowAdvertisement(0);
        EasyMonetizer.Instance.ShowAdvertisement(2);
        Assert.DoesNotContain("Vungle: started", Printed);
        Assert.Contains("Error: Please enable Vungle in EMSettings before using this network in a sequence.\nWarning: Failed to load primary network. Displaying secondary ad network.\nAdMob: InterstitialAd played to its end", Printed);
    }
}
