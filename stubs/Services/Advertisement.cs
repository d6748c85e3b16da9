// Stand-in for the Unity Ads SDK (namespace UnityEngine.Advertisements): placements that are
// ready or not and are shown with a result callback, with no network. The interstitial
// placement ("video", or any other id) is always ready; a shown ad counts as showing until it
// closes by itself after showSeconds of unscaled time and then reports Finished. The rewarded
// placement (rewardedPlacement) unlocks an aircraft or a level, so it is never ready unless a
// test sets testRewardReady. Every call and result is written to `events`.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// Placement id that stands for the rewarded video.
        /// </summary>
        public static string rewardedPlacement = "rewardedVideo";

        /// <summary>
        /// Only tests set this: while true the rewarded placement is ready and is watched to the end.
        /// </summary>
        public static bool testRewardReady = false;

        /// <summary>
        /// How long a shown ad stays on screen, in unscaled seconds.
        /// </summary>
        public static float showSeconds = 2f;

        /// <summary>
        /// Record of calls and results, e.g. "Show video", "Result video Finished", "Result rewardedVideo Failed".
        /// </summary>
        public static readonly List<string> events = new List<string>();

        private static string showingPlacement;
        private static Action<ShowResult> showingCallback;
        private static float closeTime;
        private static AdvertisementRunner runner;

        public static bool isShowing
        {
            get { return showingPlacement != null; }
        }

        public static bool IsReady(string placementId)
        {
            if (placementId == rewardedPlacement)
            {
                return testRewardReady;
            }
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            string placement = placementId ?? "video";
            Action<ShowResult> callback = showOptions != null ? showOptions.resultCallback : null;
            Record("Show " + placement);
            if (isShowing || !IsReady(placementId))
            {
                Record("Result " + placement + " " + ShowResult.Failed);
                if (callback != null) callback(ShowResult.Failed);
                return;
            }
            showingPlacement = placement;
            showingCallback = callback;
            closeTime = Time.unscaledTime + showSeconds;
            if (runner == null)
            {
                GameObject go = new GameObject("UnityAds (stand-in)");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<AdvertisementRunner>();
            }
        }

        /// <summary>
        /// Closes the showing ad; it reports Finished.
        /// </summary>
        static void closeAd()
        {
            if (showingPlacement == null) return;
            string placement = showingPlacement;
            Action<ShowResult> callback = showingCallback;
            showingPlacement = null;
            showingCallback = null;
            Record("Result " + placement + " " + ShowResult.Finished);
            if (callback != null) callback(ShowResult.Finished);
        }

        internal static void Tick()
        {
            if (showingPlacement != null && Time.unscaledTime >= closeTime)
            {
                closeAd();
            }
        }

        private static void Record(string e)
        {
            events.Add(e);
            Debug.Log("UnityAds: " + e);
        }
    }

    /// <summary>
    /// Object kept across scenes that closes a showing ad once its time is up.
    /// </summary>
    internal class AdvertisementRunner : MonoBehaviour
    {
        void Update()
        {
            Advertisement.Tick();
        }
    }
}
