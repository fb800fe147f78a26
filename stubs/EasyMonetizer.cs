// Stand-in for the EasyMonetizer ad SDK (BrireLio.EasyMonetizer): no ad network is reached and no ad is shown;
// each call prints one line naming it and its argument. The public fields say which ads are ready.
using System;
using UnityEngine;

namespace BrireLio.EasyMonetizer
{
    public class EasyMonetizer : MonoBehaviour
    {
        public static EasyMonetizer Instance;
        public static event Action OnRewardedVideoCompleted;
        public bool HeyzapInterstitialReady;
        public bool RavenInterstitialReady;
        public bool RewardedVideoReady = true;

        void Awake() { Instance = this; }
        static void Print(string call, object argument = null) { Console.WriteLine("EasyMonetizer." + call + "(" + argument + ")"); }

        public void ShowInterstitialAd(int sequenceID) { Print("ShowInterstitialAd", sequenceID); }
        public bool ShowHeyzapInterstitialAd() { Print("ShowHeyzapInterstitialAd"); return HeyzapInterstitialReady; }
        public bool ShowRavenInterstitialAd() { Print("ShowRavenInterstitialAd"); return RavenInterstitialReady; }
        public void ShowRavenIconAd() { Print("ShowRavenIconAd"); }
        public void HideRavenIconAd() { Print("HideRavenIconAd"); }
        public void ShowRavenNativeAd() { Print("ShowRavenNativeAd"); }
        public void HideRavenNativeAd() { Print("HideRavenNativeAd"); }
        public void ShowBannerAd(int index) { Print("ShowBannerAd", index); }
        public void HideBannerAd() { Print("HideBannerAd"); }
        public void ShowNativeAd(int index) { Print("ShowNativeAd", index); }
        public void HideNativeAd() { Print("HideNativeAd"); }
        public void SceneLoadedEvent(string scene) { Print("SceneLoadedEvent", scene); }
        public void SceneLoadedEvent(string scene, int levelIndex) { Print("SceneLoadedEvent", scene + ", " + levelIndex); }
        public void LevelCompletedEvent(int levelIndex) { Print("LevelCompletedEvent", levelIndex); }
        public void LevelFailedEvent(int levelIndex) { Print("LevelFailedEvent", levelIndex); }
        public bool IsRewardedVideoAvailable() { Print("IsRewardedVideoAvailable"); return RewardedVideoReady; }

        // A ready video is watched to its end
        public void ShowRewardedVideoAd()
        {
            Print("ShowRewardedVideoAd");
            if (RewardedVideoReady && OnRewardedVideoCompleted != null) OnRewardedVideoCompleted();
        }
    }
}
