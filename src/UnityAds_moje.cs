/*
 * Adapts Unity Ads to the same ReklamaManager calls as the Chartboost wrapper, using one placement
 * id for interstitials and one for rewarded videos. Results come through a callback set in
 * ShowOptions rather than through events. For that reason, this class itself makes the manager's
 * calls before and after a reward.
 */
using UnityEngine;
using UnityEngine.Advertisements;

//--------------------------------------------------------------------------------------
// Napojeni Unity Ads na ReklamaManager
//--------------------------------------------------------------------------------------
public class UnityAds_moje : MonoBehaviour 
{
    public string placementInter = "video";
    public string placementReward = "rewardedVideo";

    #region Inter
    /// <summary>
    /// Unity Ads loads placements by itself, so caching only asks whether the placement is ready.
    /// </summary>
    public void CacheReklamy()
    {
        if (Advertisement.IsReady(placementInter))
        {
            FindObjectOfType<ReklamaManager>().NastavDostupnostInter(ReklamaManager.InterReklama.UnityAds, ReklamaManager.ReklamaInter.DostupnostReklamy.Dostupna);
        }
        else
        {
            FindObjectOfType<ReklamaManager>().NastavDostupnostInter(ReklamaManager.InterReklama.UnityAds, ReklamaManager.ReklamaInter.DostupnostReklamy.Nedostupna);
        }
    }

    public void ZobrazReklamu()
    {
        if (Advertisement.IsReady(placementInter))
        {
            print("UA: Zobrazuji INTER");
            ShowOptions moznosti = new ShowOptions();
            moznosti.resultCallback = VysledekInter;
            Advertisement.Show(placementInter, moznosti);
            // Display is reported only if Show actually opened the ad. When another ad is already
            // showing, Show fails and only the Failed callback is invoked.
            if (Advertisement.isShowing)
            {
                FindObjectOfType<ReklamaManager>().NastavZobrazeniInter();
            }
        }
        else
        {
            print("UA: INTER neni pripravena");
        }
    }

    /// <summary>
    /// The interstitial result is only logged, and availability is not changed here.
    /// </summary>
    void VysledekInter(ShowResult vysledek)
    {
        print("UA: INTER skoncila: " + vysledek);
    }
    #endregion

    #region Reward
    /// <summary>
    /// When no video is ready, ReklamaManager is asked again, so it tries the next network or shows
    /// its dialog.
    /// </summary>
    public void ZobrazRewardReklamu()
    {
        if (Advertisement.IsReady(placementReward))
        {
            print("UA: Zobrazuji reward");
            // This call comes before Show because a Failed result can be delivered inside Show
            // itself. That way, the PoRewardu in VysledekRewardu always follows its PredRewardem.
            FindObjectOfType<ReklamaManager>().PredRewardem();
            ShowOptions moznosti = new ShowOptions();
            moznosti.resultCallback = VysledekRewardu;
            Advertisement.Show(placementReward, moznosti);
        }
        else
        {
            print("UA: Reward neni dostupny");
            FindObjectOfType<ReklamaManager>().ZobrazRewardReklamu();
        }
    }

    void VysledekRewardu(ShowResult vysledek)
    {
        // Every branch ends the reward with PoRewardu. Finished grants the reward first, and
        // Failed then asks the manager to try again after closing.
        switch (vysledek)
        {
            case ShowResult.Finished:
                print("UA: Reward dokoukan");
                FindObjectOfType<ReklamaManager>().ProvedReward();
                FindObjectOfType<ReklamaManager>().PoRewardu();
                break;
            case ShowResult.Skipped:
                print("UA: Reward preskocen");
                FindObjectOfType<ReklamaManager>().PoRewardu();
                break;
            case ShowResult.Failed:
                print("UA: Reward selhal");
                FindObjectOfType<ReklamaManager>().PoRewardu();
                FindObjectOfType<ReklamaManager>().ZobrazRewardReklamu();
                break;
        }
    }
    #endregion
}
