using UnityEngine;
using Sirenix.OdinInspector;
using BrireLio.EasyMonetizer;

// This class is the implementation of EasyAds Class
public class AdsManager
{
    /// <summary>
    /// Show the type of Ad specified in the respective AdFunction
    /// </summary>
    public static void ShowAds(int id, bool enableAd, AdTypes adType, Scenes currentScene)
    {
        // Nothing is shown unless advertisements are enabled in GDKSettings. Every branch below
        // passes the scene name as text.
        if (GDKSettings.IsAdvertisementsEnabled())
        {
            if (!GDKSettings.IsAmazonDevice())
            {
                // When enableAd is false, adType is ignored and the counted cross-promo path is
                // used instead.
                if (enableAd)
                {
                    switch (adType)
                    {
                        case AdTypes.NetworkAd: ShowAdvertisement(id, currentScene.ToString()); break;
                        case AdTypes.CrossPromo: ShowHouseAdvertisement(id, currentScene.ToString()); break;
                        case AdTypes.Both: ShowBothAdvertisements(id, currentScene.ToString()); break;
                    }
                }
                else
                    ShowHouseAdvertisementConditional(id, currentScene.ToString());
            }
            else
            {
                // On Amazon devices enableAd and adType are ignored, and a network interstitial is
                // always requested.
                ShowAdvertisement(id, currentScene.ToString());
            }
        }
    }

    // Normal Interstitial
    /// <summary>
    /// Will show an interstitial on Network providers
    /// </summary>
    public static void ShowAdvertisement(int sequenceID, string SceneName)
    {
        if (EasyMonetizer.Instance != null)
        {
            // A purchased ad removal suppresses the interstitial silently. The warning is logged
            // only when the EasyMonetizer instance is missing.
            if (!SaveData.Instance.RemoveAds)
            {
                Debug.Log("Show Advertisement Called ----------> Sequence ID : " + sequenceID + " | Scene : " + SceneName);
                EasyMonetizer.Instance.ShowInterstitialAd(sequenceID);
            }
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    // Heyzap Advertisement
    /// <summary>
    /// Will show Heyzap interstitial if available, then the Raven interstitial,
    /// and the Network provider if neither is available
    /// </summary>
    public static void ShowHouseAdvertisement(int sequenceID, string SceneName)
    {
        // With ads removed or cross promo disabled this does nothing, and it does not fall back to
        // a network ad either.
        if (!SaveData.Instance.RemoveAds && GDKSettings.IsCrossPromoEnabled())
        {
            // The order is Heyzap, then Raven, then network. The banner is hidden only when a
            // house ad call returns true.
            if (EasyMonetizer.Instance != null && EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
            {
                HideBanner();
                Debug.Log("Show House Advertisement (Heyzap) Called ----------> Scene : " + SceneName);
            }
            else if (EasyMonetizer.Instance != null && EasyMonetizer.Instance.ShowRavenInterstitialAd())
            {
                HideBanner();
                Debug.Log("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
            }
            else if (EasyMonetizer.Instance != null)
                ShowAdvertisement(sequenceID, SceneName);
            else
                Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    // Heyzap Advertisement
    /// <summary>
    /// Will show Heyzap interstitial (or Raven interstitial) when the conditional counter is a multiple of 5
    /// </summary>
    public static void ShowHouseAdvertisementConditional(int sequenceID, string SceneName)
    {
        if (!SaveData.Instance.RemoveAds && GDKSettings.IsCrossPromoEnabled())
        {
            if (EasyMonetizer.Instance != null)
            {
                // A house ad is tried only when RavenAdsConditionalCounter is a multiple of 5, and
                // 0 counts as one. No network ad is requested if neither house ad shows.
                if (SaveData.Instance.RavenAdsConditionalCounter % 5 == 0)
                {
                    if (EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
                    {
                        HideBanner();
                        Debug.Log("Show House Advertisement (Heyzap) Called ----------> Scene : " + SceneName);
                    }
                    else if (EasyMonetizer.Instance.ShowRavenInterstitialAd())
                    {
                        HideBanner();
                        Debug.Log("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
                    }
                }

                // Post-increment compares the old value. From 1, calls with 1 to 5 just raise it,
                // and the call that sees 6 leaves it at 7, which is then reset to 1. Progress is
                // saved only on that reset.
                if (SaveData.Instance.RavenAdsConditionalCounter++ > 5)
                {
                    SaveData.Instance.RavenAdsConditionalCounter = 1;
                    GDK_SaveLoad.SaveProgress();
                }
            }
            else
                Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    // Cross Promo (Heyzap) and Network Ad both in one
    /// <summary>
    /// Will show a house ad (Heyzap, then Raven) on even counter values when cross promo is enabled,
    /// otherwise (or if no house ad is available) a network ad
    /// </summary>
    public static void ShowBothAdvertisements(int sequenceID, string SceneName)
    {
        if (!SaveData.Instance.RemoveAds)
        {
            if (EasyMonetizer.Instance != null)
            {
                // A house ad is tried on even counter values only. When cross promo is off, or no
                // house ad shows, a network ad is requested.
                if (SaveData.Instance.RavenAdsCounter % 2 == 0 && GDKSettings.IsCrossPromoEnabled())
                {
                    if (EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
                    {
                        HideBanner();
                        Debug.Log("Show House Advertisement Called ----------> Scene : " + SceneName);
                    }
                    else if (EasyMonetizer.Instance.ShowRavenInterstitialAd())
                    {
                        HideBanner();
                        Debug.Log("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
                    }
                    else
                        ShowAdvertisement(sequenceID, SceneName);
                }
                else
                    ShowAdvertisement(sequenceID, SceneName);


                // From 1 the pattern is: 1 gives network, 2 gives house, 3 gives network and resets
                // to 1, so two of every three calls are network.
                if (SaveData.Instance.RavenAdsCounter++ > 2)
                {
                    SaveData.Instance.RavenAdsCounter = 1;
                    GDK_SaveLoad.SaveProgress();
                }
            }
            else
                Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    // Show the Small Crosspromo Icon !
    /// <summary>
    /// Will Show house Ad Icon
    /// </summary>
    public static void ShowIcon()
    {
        // The icon is gated only by cross promo. RemoveAds is not checked here.
        if (EasyMonetizer.Instance != null)
        {
            if (GDKSettings.IsCrossPromoEnabled())
            {
                Debug.Log("Show Banner Called ---------->");
                EasyMonetizer.Instance.ShowRavenIconAd();
            }
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    // Destroy the icon banner advertisement
    /// <summary>
    /// Destroys the Raven Icon Ad
    /// </summary>
    public static void DestroyIcon()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy Icon Called ---------->");
            EasyMonetizer.Instance.HideRavenIconAd();
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    /// <summary>
    /// Show's the Raven Native Ad
    /// </summary>
    public static void ShowRavenNativeAd()
    {
        // RemoveAds is checked before the instance, so with ads removed nothing is logged.
        if (!SaveData.Instance.RemoveAds)
        {
            if (EasyMonetizer.Instance != null)
            {
                if (GDKSettings.IsCrossPromoEnabled())
                {
                    Debug.Log("Show Native Called ---------->");
                    EasyMonetizer.Instance.ShowRavenNativeAd();
                }
            }
            else
                Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Hides the Raven Native Ad
    /// </summary>
    public static void HideRavenNativeAd()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Hide Native Called ---------->");
            EasyMonetizer.Instance.HideRavenNativeAd();
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    // Ad Banner Functions
    /// <summary>
    /// Shows Network Banner that the player sets up in EasyAds Scene (Generally Admob)
    /// </summary>
    public static void ShowBanner(int index)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (!SaveData.Instance.RemoveAds)
            {
                Debug.Log("Show Banner Called ---------->");
                EasyMonetizer.Instance.ShowBannerAd(index);
            }
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    /// <summary>
    /// Hides Network Banner
    /// </summary>
    public static void HideBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Hide Banner Called ---------->");
            EasyMonetizer.Instance.HideBannerAd();
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    /// <summary>
    /// Destroy Network Banner
    /// </summary>
    public static void DestroyBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy Banner Called ---------->");
            // This makes the same EasyMonetizer call as HideBanner.
            EasyMonetizer.Instance.HideBannerAd();
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    // Native Ad Functions
    /// <summary>
    /// Shows Network Native Ad (generally Facebook)
    /// </summary>
    public static void ShowNativeAd(int index)
    {
        // The network native ad is not gated by RemoveAds or cross promo.
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Show NativeAd Called ---------->");
            EasyMonetizer.Instance.ShowNativeAd(index);
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    /// <summary>
    /// Hides Native Ad from Network
    /// </summary>
    public static void HideNativeAd()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy NativeAd Called ---------->");
            EasyMonetizer.Instance.HideNativeAd();
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    /// <summary>
    /// Scene Load Event forwarded to EasyMonetizer
    /// </summary>
    public static void SceneLoadEvent(string CurrentScene)
    {
        if (EasyMonetizer.Instance != null)
        {
            EasyMonetizer.Instance.SceneLoadedEvent(CurrentScene);
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    /// <summary>
    /// This overload also forwards the level index.
    /// </summary>
    public static void SceneLoadEvent(string CurrentScene, int LevelIndex)
    {
        if (EasyMonetizer.Instance != null)
        {
            EasyMonetizer.Instance.SceneLoadedEvent(CurrentScene, LevelIndex);
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    public static void LevelCompletedEvent(int levelIndex)
    {
        if (EasyMonetizer.Instance != null)
        {
            EasyMonetizer.Instance.LevelCompletedEvent(levelIndex);
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    public static void LevelFailedEvent(int levelIndex)
    {
        if (EasyMonetizer.Instance != null)
        {
            EasyMonetizer.Instance.LevelFailedEvent(levelIndex);
        }
        else
            Debug.LogWarning("EasyAds Instance Not Found !");
    }

    /// <summary>
    /// The banner is taken down first. The flag is then saved so that every RemoveAds check above
    /// holds after a restart.
    /// </summary>
    public static void PermenantRemoveAds()
    {
        DestroyBanner();

        SaveData.Instance.RemoveAds = true;
        GDK_SaveLoad.SaveProgress();
    }
}

/// <summary>
/// Serializable so the sequence can be edited in the inspector.
/// </summary>
[System.Serializable]
public class SelectiveAdSequence
{
    public int useIt;
    public string sceneName;
    public AdTypes adType;
}
