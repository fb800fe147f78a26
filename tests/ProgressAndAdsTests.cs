/*
 * Checks that progress survives a save and load through the save file, and how AdsManager routes
 * ads by settings, ad type, readiness flags and counters. The ad tests judge each call by what it
 * prints, captured with Play.Capture. Xunit builds a new AdsManagerTests for every test, so each
 * one gets a fresh EasyMonetizer object, blank SaveData and the same GDKSettings flags from the
 * constructor.
 */
using System.IO;
using BrireLio.EasyMonetizer;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void ProgressSavedLoadsBackAndNoFileKeepsTheDefaults()
    {
        SaveData.Instance = new SaveData { Coins = 75, CurrentTop = 2, RemoveAds = true };
        SaveData.Instance.isTopUnlocked.Add(true);
        GDK_SaveLoad.SaveProgress();
        // A blank instance here means every value asserted below must come from the file.
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        Assert.Equal(75, SaveData.Instance.Coins);
        Assert.Equal(2, SaveData.Instance.CurrentTop);
        Assert.True(SaveData.Instance.RemoveAds);
        Assert.Equal(new[] { true }, SaveData.Instance.isTopUnlocked);

        // With no file, LoadProgress keeps the current instance, so the defaults stay as
        // constructed.
        File.Delete(GDK_SaveLoad.SavePath);
        SaveData defaults = new SaveData();
        SaveData.Instance = defaults;
        GDK_SaveLoad.LoadProgress();
        Assert.Same(defaults, SaveData.Instance);
        Assert.True(defaults.Vibration);
        Assert.Equal(1, defaults.RavenAdsConditionalCounter);
    }
}

public class AdsManagerTests
{
    /// <summary>
    /// Made per test, so the test that destroys it leaves the others unaffected.
    /// </summary>
    private readonly EasyMonetizer ads = new GameObject("EasyMonetizer", typeof(EasyMonetizer)).GetComponent<EasyMonetizer>();

    public AdsManagerTests()
    {
        SaveData.Instance = new SaveData();
        GDKSettings.AdvertisementsEnabled = true;
        GDKSettings.AmazonDevice = false;
        GDKSettings.CrossPromoEnabled = true;
    }

    [Fact]
    public void ShowAdsFollowsTheSettingsAndTheAdType()
    {
        GDKSettings.AdvertisementsEnabled = false;
        Assert.Equal("", Play.Capture(() => AdsManager.ShowAds(1, true, AdTypes.NetworkAd, Scenes.GamePlay)));
        GDKSettings.AdvertisementsEnabled = true;
        Assert.Contains("ShowInterstitialAd(3)", Play.Capture(() => AdsManager.ShowAds(3, true, AdTypes.NetworkAd, Scenes.GamePlay)));
        Assert.Contains("ShowHeyzapInterstitialAd", Play.Capture(() => AdsManager.ShowAds(3, true, AdTypes.CrossPromo, Scenes.GamePlay)));
        // With the second argument false, the call moves RavenAdsConditionalCounter from its
        // default 1 to 2.
        AdsManager.ShowAds(3, false, AdTypes.NetworkAd, Scenes.GamePlay);
        Assert.Equal(2, SaveData.Instance.RavenAdsConditionalCounter);
        // On an Amazon device, a CrossPromo request prints a network interstitial instead of
        // Heyzap.
        GDKSettings.AmazonDevice = true;
        Assert.Contains("ShowInterstitialAd(4)", Play.Capture(() => AdsManager.ShowAds(4, false, AdTypes.CrossPromo, Scenes.GamePlay)));
    }

    [Fact]
    public void RemovedAdsSilenceAdsButNotTheIconAndAMissingSdkIsReported()
    {
        // Removing ads silences ShowAdvertisement, but the icon ad still shows.
        AdsManager.PermenantRemoveAds();
        Assert.Equal("", Play.Capture(() => AdsManager.ShowAdvertisement(1, "GamePlay")));
        Assert.Contains("ShowRavenIconAd", Play.Capture(AdsManager.ShowIcon));
        // Once the object is gone, AdsManager finds no EasyMonetizer and prints a warning instead.
        Object.DestroyImmediate(ads.gameObject);
        Assert.Contains("Warning: EasyAds Instance Not Found !", Play.Capture(AdsManager.HideBanner));
    }

    [Fact]
    public void HouseAdFallsBackFromHeyzapToRavenToNetwork()
    {
        // Readiness is checked in order: Heyzap, then Raven, then a network interstitial.
        ads.HeyzapInterstitialReady = true;
        string heyzap = Play.Capture(() => AdsManager.ShowHouseAdvertisement(1, "GamePlay"));
        Assert.Contains("(Heyzap)", heyzap);
        Assert.Contains("HideBannerAd", heyzap);
        ads.HeyzapInterstitialReady = false;
        ads.RavenInterstitialReady = true;
        Assert.Contains("(Raven)", Play.Capture(() => AdsManager.ShowHouseAdvertisement(1, "GamePlay")));
        ads.RavenInterstitialReady = false;
        Assert.Contains("ShowInterstitialAd(1)", Play.Capture(() => AdsManager.ShowHouseAdvertisement(1, "GamePlay")));
        // With cross promo off, nothing is shown, not even the network fallback.
        GDKSettings.CrossPromoEnabled = false;
        Assert.Equal("", Play.Capture(() => AdsManager.ShowHouseAdvertisement(1, "GamePlay")));
    }

    [Fact]
    public void BothAdvertisementsGiveNetworkHouseNetworkThenStartAgain()
    {
        // Heyzap is ready, yet the first call still shows a network ad. Only the second call shows
        // the house ad, and the third shows a network ad again.
        ads.HeyzapInterstitialReady = true;
        Assert.DoesNotContain("Heyzap", Play.Capture(() => AdsManager.ShowBothAdvertisements(1, "GamePlay")));
        Assert.Contains("ShowHeyzapInterstitialAd", Play.Capture(() => AdsManager.ShowBothAdvertisements(1, "GamePlay")));
        Assert.Contains("ShowInterstitialAd(1)", Play.Capture(() => AdsManager.ShowBothAdvertisements(1, "GamePlay")));
        Assert.Equal(1, SaveData.Instance.RavenAdsCounter);
        // The counter is also written to the save file as JSON.
        Assert.Contains("\"RavenAdsCounter\":1", File.ReadAllText(GDK_SaveLoad.SavePath));
    }

    [Fact]
    public void ConditionalHouseAdTriesOnItsFifthCallOnItsOwnCounter()
    {
        ads.HeyzapInterstitialReady = true;
        // Of six calls, only the fifth shows Heyzap. RavenAdsConditionalCounter ends back at 1,
        // and RavenAdsCounter at 1.
        for (int call = 1; call <= 6; call++)
        {
            string printed = Play.Capture(() => AdsManager.ShowHouseAdvertisementConditional(1, "GamePlay"));
            Assert.Equal(call == 5, printed.Contains("ShowHeyzapInterstitialAd"));
        }
        Assert.Equal(1, SaveData.Instance.RavenAdsConditionalCounter);
        Assert.Equal(1, SaveData.Instance.RavenAdsCounter);
    }
}
