// Stand-in for the Tapdaq ad network's plug-in: an ad is ready once loaded and stays ready; each ad
// shown or hidden prints one line instead of showing anything.
using System;
using System.Collections.Generic;

namespace Tapdaq
{
    public enum TDMBannerSize
    {
        STANDARD,
    }

    public enum TDBannerPosition
    {
        TOP,
    }

    public class TDAdEvent
    {
    }

    public class TDVideoReward
    {
    }

    public static class TDCallbacks
    {
        public static Action<TDAdEvent> AdAvailable, AdClosed;
        public static Action TapdaqConfigLoaded;
        public static Action<TDVideoReward> RewardVideoValidated;
    }

    public static class AdManager
    {
        static bool initialised;
        static HashSet<string> loaded = new HashSet<string>();

        public static void Init()
        {
            initialised = true;
            loaded.Clear();
            if (TDCallbacks.TapdaqConfigLoaded != null)
                TDCallbacks.TapdaqConfigLoaded();
        }

        public static bool IsInitialised()
        {
            return initialised;
        }

        public static void RequestBanner(TDMBannerSize size)
        {
            loaded.Add("banner");
        }

        public static bool IsBannerReady()
        {
            return loaded.Contains("banner");
        }

        public static void ShowBanner(TDBannerPosition position)
        {
            Console.WriteLine("[Tapdaq] banner shown at the " + position);
        }

        public static void HideBanner()
        {
            Console.WriteLine("[Tapdaq] banner hidden");
        }

        public static void LoadVideo(string tag)
        {
            loaded.Add("video " + tag);
        }

        public static bool IsVideoReady(string tag)
        {
            return loaded.Contains("video " + tag);
        }

        public static void ShowVideo(string tag)
        {
            Console.WriteLine("[Tapdaq] interstitial video shown: " + tag);
        }

        public static void LoadRewardedVideo(string tag)
        {
            loaded.Add("rewarded " + tag);
        }

        public static bool IsRewardedVideoReady(string tag)
        {
            return loaded.Contains("rewarded " + tag);
        }

        public static void ShowRewardVideo(string tag)
        {
            Console.WriteLine("[Tapdaq] rewarded video shown: " + tag);
            if (TDCallbacks.RewardVideoValidated != null)
                TDCallbacks.RewardVideoValidated(new TDVideoReward());
            if (TDCallbacks.AdClosed != null)
                TDCallbacks.AdClosed(new TDAdEvent());
        }
    }
}
