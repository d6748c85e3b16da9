/*
 * Connects Chartboost's static SDK events to the scene's ReklamaManager. Interstitials are cached
 * and shown only on request, and every callback reports availability, display or rewarded-video
 * progress back to the manager. Handlers are added in OnEnable and removed in OnDisable. Each
 * handler looks up ReklamaManager with FindObjectOfType when it fires, so one must exist in the
 * scene by then. A callback can arrive inside the SDK call that caused it, for example
 * didCacheInterstitial within cacheInterstitial.
 */
using UnityEngine;
using ChartboostSDK;

//--------------------------------------------------------------------------------------
// Napojeni Chartboostu na ReklamaManager
//--------------------------------------------------------------------------------------
public class Chartboost_moje : MonoBehaviour 
{
    void OnEnable()
    {
        // The SDK events are static, so they are dropped again in OnDisable to not call a destroyed
        // wrapper.
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
    }

    void OnDisable()
    {
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
    }

    #region Inter
    public void CacheReklamy()
    {
        print("CB: Cachuji INTER");
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public void ZobrazReklamu()
    {
        // Showing an interstitial removes it from the cache for that location. After each display,
        // CacheReklamy has to run again before the next one can be shown.
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            print("CB: Zobrazuji INTER");
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else
        {
            print("CB: INTER neni nacachovana");
        }
    }

    /// <summary>
    /// Marks Chartboost as available. The location is ignored because this wrapper only caches
    /// CBLocation.Default.
    /// </summary>
    void didCacheInterstitial(CBLocation location)
    {
        FindObjectOfType<ReklamaManager>().NastavDostupnostInter(ReklamaManager.InterReklama.Chartboost, ReklamaManager.ReklamaInter.DostupnostReklamy.Dostupna);
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        print("CB: INTER se nenacetla: " + error);
        FindObjectOfType<ReklamaManager>().NastavDostupnostInter(ReklamaManager.InterReklama.Chartboost, ReklamaManager.ReklamaInter.DostupnostReklamy.Nedostupna);
    }

    void didDisplayInterstitial(CBLocation location)
    {
        FindObjectOfType<ReklamaManager>().NastavZobrazeniInter();
    }
    #endregion

    #region Reward
    // The rewarded video is started by ReklamaManager itself through Chartboost.showRewardedVideo;
    // only its results come here.
    void didDisplayRewardedVideo(CBLocation location)
    {
        FindObjectOfType<ReklamaManager>().PredRewardem();
    }

    /// <summary>
    /// The reward amount odmena is ignored, and ProvedReward runs once per completed video.
    /// Completion is reported before didDismissRewardedVideo, so the reward is given before
    /// PoRewardu runs.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int odmena)
    {
        print("CB: Reward dokoukan");
        FindObjectOfType<ReklamaManager>().ProvedReward();
    }

    void didDismissRewardedVideo(CBLocation location)
    {
        FindObjectOfType<ReklamaManager>().PoRewardu();
    }

    /// <summary>
    /// No video: asks ReklamaManager again, so it tries the next network or shows its dialog.
    /// </summary>
    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        print("CB: Reward neni dostupny: " + error);
        FindObjectOfType<ReklamaManager>().ZobrazRewardReklamu();
    }
    #endregion
}
