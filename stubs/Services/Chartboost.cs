// Stand-in for the Chartboost ads SDK (namespace ChartboostSDK): caches and shows interstitials
// and rewarded videos, with no network. Caching an interstitial always succeeds; a shown
// impression counts as visible until it closes by itself after impressionSeconds of unscaled
// time. A rewarded video unlocks an aircraft or a level, so it never completes here: it fails to
// load unless a test sets rewardDostupny. Every call and callback is written to `events`.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    /// <summary>
    /// Named place in the game where an ad is shown.
    /// </summary>
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation MainMenu = new CBLocation("MainMenu");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum CBImpressionError
    {
        Internal,
        NoAdFound,
        NoConnection
    }

    public static class Chartboost
    {
        /// <summary>
        /// Only tests set this: while true a rewarded video is available and is watched to the end.
        /// </summary>
        public static bool rewardDostupny = false;

        /// <summary>
        /// How long a shown interstitial or rewarded video stays visible, in unscaled seconds.
        /// </summary>
        public static float impressionSeconds = 2f;

        /// <summary>
        /// Record of calls and callbacks, e.g. "cacheInterstitial Default", "didCacheInterstitial Default",
        /// "showInterstitial Default", "didDismissInterstitial Default", "didFailToLoadRewardedVideo MainMenu NoAdFound".
        /// </summary>
        public static readonly List<string> events = new List<string>();

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;

        private static readonly HashSet<CBLocation> cachedInterstitials = new HashSet<CBLocation>();
        private static CBLocation visibleLocation;
        private static bool visibleIsReward;
        private static float closeTime;
        private static ChartboostRunner runner;

        public static void cacheInterstitial(CBLocation location)
        {
            Record("cacheInterstitial " + location);
            cachedInterstitials.Add(location);
            Record("didCacheInterstitial " + location);
            if (didCacheInterstitial != null) didCacheInterstitial(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cachedInterstitials.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            Record("showInterstitial " + location);
            if (isImpressionVisible())
            {
                Record("didFailToLoadInterstitial " + location + " " + CBImpressionError.Internal);
                if (didFailToLoadInterstitial != null) didFailToLoadInterstitial(location, CBImpressionError.Internal);
                return;
            }
            cachedInterstitials.Remove(location);
            Open(location, false);
            Record("didDisplayInterstitial " + location);
            if (didDisplayInterstitial != null) didDisplayInterstitial(location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Record("showRewardedVideo " + location);
            if (!rewardDostupny || isImpressionVisible())
            {
                Record("didFailToLoadRewardedVideo " + location + " " + CBImpressionError.NoAdFound);
                if (didFailToLoadRewardedVideo != null) didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
                return;
            }
            Open(location, true);
            Record("didDisplayRewardedVideo " + location);
            if (didDisplayRewardedVideo != null) didDisplayRewardedVideo(location);
        }

        public static bool isImpressionVisible()
        {
            return visibleLocation != null;
        }

        /// <summary>
        /// Closes the visible impression (a rewarded video counts as watched).
        /// </summary>
        static void closeImpression()
        {
            if (visibleLocation == null) return;
            CBLocation location = visibleLocation;
            bool isReward = visibleIsReward;
            visibleLocation = null;
            if (isReward)
            {
                Record("didCompleteRewardedVideo " + location);
                if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 1);
                Record("didDismissRewardedVideo " + location);
                if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
            }
            else
            {
                Record("didDismissInterstitial " + location);
                if (didDismissInterstitial != null) didDismissInterstitial(location);
            }
        }

        private static void Open(CBLocation location, bool isReward)
        {
            visibleLocation = location;
            visibleIsReward = isReward;
            closeTime = Time.unscaledTime + impressionSeconds;
            if (runner == null)
            {
                GameObject go = new GameObject("Chartboost (stand-in)");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<ChartboostRunner>();
            }
        }

        internal static void Tick()
        {
            if (visibleLocation != null && Time.unscaledTime >= closeTime)
            {
                closeImpression();
            }
        }

        private static void Record(string e)
        {
            events.Add(e);
            Debug.Log("Chartboost: " + e);
        }
    }

    /// <summary>
    /// Object kept across scenes that closes a visible impression once its time is up.
    /// </summary>
    internal class ChartboostRunner : MonoBehaviour
    {
        void Update()
        {
            Chartboost.Tick();
        }
    }
}
