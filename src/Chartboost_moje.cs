using UnityEngine;
using ChartboostSDK;

//--------------------------------------------------------------------------------------
// Napojeni Chartboostu na ReklamaManager
//--------------------------------------------------------------------------------------
public class Chartboost_moje : MonoBehaviour 
{
    private ReklamaManager reklamaManager;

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

    /// <summary>
    /// ReklamaManager keeps itself across scenes, so it is looked up again only when missing.
    /// </summary>
    ReklamaManager VratReklamaManager()
    {
        if (reklamaManager == null)
        {
            reklamaManager = FindObjectOfType<ReklamaManager>();
        }
        return reklamaManager;
    }

    #region Inter
    public void CacheReklamy()
    {
        print("CB: Cachuji INTER");
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public void ZobrazReklamu()
    {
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

    void didCacheInterstitial(CBLocation location)
    {
        VratReklamaManager().NastavDostupnostInter(ReklamaManager.InterReklama.Chartboost, ReklamaManager.ReklamaInter.DostupnostReklamy.Dostupna);
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        print("CB: INTER se nenacetla: " + error);
        VratReklamaManager().NastavDostupnostInter(ReklamaManager.InterReklama.Chartboost, ReklamaManager.ReklamaInter.DostupnostReklamy.Nedostupna);
    }

    void didDisplayInterstitial(CBLocation location)
    {
        VratReklamaManager().NastavZobrazeniInter();
    }
    #endregion

    #region Reward
    // The rewarded video is started by ReklamaManager itself through Chartboost.showRewardedVideo;
    // only its results come here.
    void didDisplayRewardedVideo(CBLocation location)
    {
        VratReklamaManager().PredRewardem();
    }

    void didCompleteRewardedVideo(CBLocation location, int odmena)
    {
        print("CB: Reward dokoukan");
        VratReklamaManager().ProvedReward();
    }

    void didDismissRewardedVideo(CBLocation location)
    {
        VratReklamaManager().PoRewardu();
    }

    /// <summary>
    /// No video: asks ReklamaManager again, so it tries the next network or shows its dialog.
    /// </summary>
    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        print("CB: Reward neni dostupny: " + error);
        VratReklamaManager().ZobrazRewardReklamu();
    }
    #endregion
}
