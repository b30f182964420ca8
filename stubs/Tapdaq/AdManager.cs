// Stand-in for the Tapdaq ad SDK: a plain ad network with no servers. Each callback comes on a
// later frame. Loads fill unless the environment variable TAPDAQ_NO_FILL is 1 at the load.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
    public enum TDNativeAdType
    {
        MenuTile,
        LargeImage
    }

    public class TDAdEvent
    {
        public string adType;
        public string tag;

        public TDAdEvent(string adType, string tag)
        {
            this.adType = adType;
            this.tag = tag;
        }
    }

    public class TDVideoReward
    {
        public string Tag;
    }

    public class TDNativeAd
    {
        public string appName;
        public string description;
        public Texture2D texture;

        public void LoadTexture(Action<TDNativeAd> callback)
        {
            Engine.NextFrame(() => callback(this));
        }
    }

    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;
        public static event Action<TDAdEvent> AdAvailable;
        public static event Action<TDAdEvent> AdNotAvailable;
        public static event Action<TDAdEvent> AdWillDisplay;
        public static event Action<TDAdEvent> AdDidDisplay;
        public static event Action<TDAdEvent> AdClosed;
        public static event Action<TDAdEvent> AdError;
        public static event Action<TDVideoReward> RewardVideoValidated;

        internal static void ConfigLoaded()
        {
            TapdaqConfigLoaded?.Invoke();
        }

        internal static void Loaded(TDAdEvent e, bool fill)
        {
            (fill ? AdAvailable : AdNotAvailable)?.Invoke(e);
        }

        internal static void Shown(TDAdEvent e, bool rewarded)
        {
            AdWillDisplay?.Invoke(e);
            AdDidDisplay?.Invoke(e);
            if (rewarded)
                RewardVideoValidated?.Invoke(new TDVideoReward { Tag = e.tag });
            AdClosed?.Invoke(e);
        }

        internal static void Error(TDAdEvent e)
        {
            AdError?.Invoke(e);
        }
    }

    public static class AdManager
    {
        static readonly HashSet<string> loaded = new HashSet<string>();

        public static void Init()
        {
            Engine.NextFrame(TDCallbacks.ConfigLoaded);
        }

        static void Load(string adType, string tag)
        {
            bool fill = Environment.GetEnvironmentVariable("TAPDAQ_NO_FILL") != "1";
            Engine.NextFrame(() =>
            {
                if (fill)
                    loaded.Add(adType + tag);
                TDCallbacks.Loaded(new TDAdEvent(adType, tag), fill);
            });
        }

        static void Show(string adType, string tag)
        {
            TDAdEvent e = new TDAdEvent(adType, tag);
            if (!loaded.Remove(adType + tag))
            {
                Engine.NextFrame(() => TDCallbacks.Error(e));
                return;
            }
            Engine.Print("Tapdaq: showing " + adType + " " + tag);
            Engine.NextFrame(() => TDCallbacks.Shown(e, adType == "REWARD_AD"));
        }

        public static void LoadInterstitial(string tag) { Load("INTERSTITIAL", tag); }
        public static void LoadVideoWithTag(string tag) { Load("VIDEO", tag); }
        public static void LoadRewardedVideoWithTag(string tag) { Load("REWARD_AD", tag); }
        public static void ShowInterstitial(string tag) { Show("INTERSTITIAL", tag); }
        public static void ShowVideo(string tag) { Show("VIDEO", tag); }
        public static void ShowRewardVideo(string tag) { Show("REWARD_AD", tag); }

        public static void LoadNativeAdvertForTag(string tag, TDNativeAdType type)
        {
            Load("NATIVE_AD", tag);
        }

        public static TDNativeAd GetNativeAd(TDNativeAdType type, string tag)
        {
            return new TDNativeAd { appName = "Sample " + type + " app", description = "Placeholder " + tag + " advert", texture = new Texture2D(64, 64) };
        }

        public static void SendNativeClick(TDNativeAd ad)
        {
            Engine.Print("Tapdaq: native ad click " + (ad != null ? ad.appName : "(none)"));
        }
    }
}
