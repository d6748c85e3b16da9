/*
 * Drives interstitial and rewarded ads from one object that survives scene loads. Interstitials
 * work in two phases. CachujReklamu walks the network list by jakaInterReklamaCache until
 * NastavDostupnostInter marks an entry Dostupna and sets reklamaCachovana. ZobrazReklamu then
 * walks the list by jakaInterReklama, shows the first Dostupna entry and clears that flag, so each
 * show needs a fresh cache. Every level load clears the shown flag, may reset both indices and,
 * outside excluded scenes, counts a launch and caches again. Rewarded ads rotate through
 * rewardReklama separately.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine.Advertisements;


//--------------------------------------------------------------------------------------
// Hlavni skript reklam
//--------------------------------------------------------------------------------------
[RequireComponent(typeof(ReklamaReward))]
public class ReklamaManager : MonoBehaviour 
{	
    #region Redukce zatez
    [Header("Inter nastaveni")]
        public bool deaktivuj = false; // Deaktivuje INTERy
        /// <summary>
        /// With a limit of 3, caching stops once kolikratBylaZobrazena reaches 3. That count is a
        /// plain field that is never saved, so it starts at 0 on every launch.
        /// </summary>
        [Tooltip("0 znamena bez limitu")][Space(10)] public int kolikratZobrazitReklamu = 0; // Kolikrat maximalne se smi zobrazit reklama
        private int kolikratBylaZobrazena = 0; // Kolikrat se jiz reklama zobrazila
        /// <summary>
        /// Awake loads only one of these lists into reklamaInter, chosen by platform. The order of
        /// entries is the order the networks are tried in.
        /// </summary>
        [Space(10)] public InterReklama[] interReklamaAndroid;
        public   InterReklama[] interReklamaIphone;
        /// <summary>
        /// These fields are static, so their state is shared by all instances. This one stays true
        /// from a successful cache until the next ZobrazReklamu attempt.
        /// </summary>
        public static bool reklamaCachovana = false; // Zabranuje mutlicachovani - pokud je neco cachovane pouziva se to
        public static bool reklamaBylaZobrazena = false; // Zabranuje mutlizobrazeni - pokud byla uz jedna zobrazena, nebude se zobrazovat dalsi
        /// <summary>
        /// Read only when the cache index runs past the end of the list. It is cleared there before
        /// the restart, so each pass restarts at most once.
        /// </summary>
        public static bool nejakaInterBylaZobrazena = false; // Kdyz nejake INTER selzou, tak pouze pokud je jedna zobrazena, nesnazi se ostatni INTER zobrazit, misto nej zacne cachovaci cyklus od znovu
        /// <summary>
        /// -1 means before the first entry. Both indices are incremented before use, so the first
        /// entry tried is index 0.
        /// </summary>
        public static int jakaInterReklamaCache = -1; // Zabrani tomu, aby se pri cachovani pouzivala stejna reklama
        public static int jakaInterReklama = -1; // Zabrani tomu, aby se pri zobrazeni pouzila stejna reklama
        [Header("Reward nastaveni")]
        public RewardReklama[] rewardReklama;
    #endregion

    #region Popisy reklam
    public enum InterReklama{AdBuddiz, AppLovin, Chartboost, Ogury, UnityAds}
    
    /// <summary>
    /// Pairs a network with its last reported availability. Every entry starts as Nedostupna.
    /// </summary>
    public class ReklamaInter
    {
        public enum DostupnostReklamy{Nezjisteno, Nedostupna, Dostupna}
        public InterReklama interReklama;
        public DostupnostReklamy dostupnostReklamy;
        
        public ReklamaInter(InterReklama i, DostupnostReklamy d)
        {
            interReklama = i;
            dostupnostReklamy = d;
        }
    }

    /// <summary>
    /// Built in the same order as the platform list, and indexed by both the cache index and the
    /// show index.
    /// </summary>
    private List<ReklamaInter> reklamaInter = new List<ReklamaInter>();

    public enum RewardReklama{AdColony, Applovin, Chartboost, UnityAds, Vungle}
    #endregion
    /// <summary>
    /// Reset to -1 on each level load, so rewards in every level start again from the first
    /// network.
    /// </summary>
    private int jakaRewardReklama = -1; // Zabrani tomu, aby se pri zobrazeni pouzila stejna reklama
    /// <summary>
    /// Set by ProvedReward and checked when the reward index passes the end of rewardReklama.
    /// </summary>
    private bool rewardZobrazen = false; // Pokud byl nejaky reward zobrazen, pokusi se o dalsi

    /// <summary>
    /// Compared with Application.loadedLevelName on each load. In these scenes no launch is counted
    /// and no cache is started.
    /// </summary>
    [Space(10)] public string[] nazvyScenBezReklamy = new string[] {"InitMenu", "Menu", "Init"};

    [Tooltip("Pri dalsim volani, pokracuje v dalsi reklame")] public bool pokracujDalsiReklamou = true;
    /// <summary>
    /// Used as a modulus on the saved launch count. With 4, caching is attempted only when the
    /// count is 4, 8, 12 and so on.
    /// </summary>
    [Tooltip("1 znamena pokazde")] public int jakCastoZobrazovat = 4;
    
    public string dialogNedostupnost = "REWARD IS NOT AVAILABLE NOW, TRY IT LATER";

        public bool rewardOdemykaLevel;
        private ReklamaReward reklamaReward; // Skript dodavajici reward
    [Header("Debug")]
        [Range(0, 100)][Tooltip("Nastavuje dostupnost Inter i Reward")]public float dostupnost = 50;


    void Awake()
    {
        DontDestroyOnLoad(gameObject); // Po nahrani scen objekt zustane aktivni
        reklamaReward = GetComponent<ReklamaReward>();
        // Builds the network list in Awake, so it exists before Start and before any level-load
        // callback tries to cache.
        InitInterNedostupnost();
    }

    void Start()
    {
        // Runs after Awake has built the list, and may switch interstitials off for the rest of
        // this run.
        DeaktivaceReklamy();
    }

    /// <summary>
    /// Unity's level-load callback. Nothing happens here while deaktivuj is set.
    /// </summary>
    void OnLevelWasLoaded()
    {
        if (!deaktivuj)
        {
            reklamaBylaZobrazena = false; // Je mozno zobrazit dalsi reklamu
            if (pokracujDalsiReklamou)
            {
                // With three networks and jakaInterReklamaCache at 2, the test 2 + 1 >= 3 resets
                // both indices, so caching restarts at the first network. Otherwise the next level
                // carries on after the last network tried.
                if(jakaInterReklamaCache + 1 >= reklamaInter.Count) // Pokud jsem na konci, zacnu od zacatku
                {
                    jakaInterReklamaCache = -1;
                    jakaInterReklama = -1;
                }
            }
            else
            {
                // Without continuation, every level starts from the first network.
                jakaInterReklamaCache = -1;
                jakaInterReklama = -1;
            }
            jakaRewardReklama = -1;

            bool nechceCachovat = false;
            foreach (string pokusReklama in nazvyScenBezReklamy) // Nezobrazuju reklamu v nekterych scenach
            {
                if (Application.loadedLevelName == pokusReklama)
                {
                    nechceCachovat = true;
                }
            }
            if (!nechceCachovat)
            {
                // PlayerPrefs.GetInt returns 0 for a missing key, so the first counted load stores
                // 1. This saved count feeds the jakCastoZobrazovat check.
                PlayerPrefs.SetInt("reklamaPocetSpusteni", PlayerPrefs.GetInt("reklamaPocetSpusteni") + 1);
                CachujReklamu();
            }
        }
    }

    /// <summary>
    /// Saves the switch-off in EncryptedPlayerPrefs. It takes effect at once, and DeaktivaceReklamy
    /// reads it back on later launches.
    /// </summary>
    public void NastavDeaktivaci()
    {
        deaktivuj = true;
        EncryptedPlayerPrefs.SetInt("reklamaManagerInterDeaktivace", 1);
        print("INTER: Bude do priste deaktivovana");
    }

    void DeaktivaceReklamy()
    {
        if (EncryptedPlayerPrefs.GetInt("reklamaManagerInterDeaktivace") == 1)
        {
            print("INTER: Deaktivovana");
            deaktivuj = true;
        }
        if(KonfigurujJoystickyNastaveni._androidTV)
        {
            deaktivuj = true;
        }
        if(VR_System.MamVR())
        {
            deaktivuj = true;
        }
    }

    /// <summary>
    /// The editor uses the Android list. Any other platform leaves reklamaInter empty, so a cache
    /// pass finds no network and ends at once.
    /// </summary>
    void InitInterNedostupnost()
    {
        if (Application.isEditor || Application.platform == RuntimePlatform.Android)
        {
            foreach (InterReklama pokusInterReklama in interReklamaAndroid)
            {
                ReklamaInter pridavanaInter = new ReklamaInter(pokusInterReklama, ReklamaInter.DostupnostReklamy.Nedostupna);
                reklamaInter.Add(pridavanaInter);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            foreach (InterReklama pokusInterReklama in interReklamaIphone)
            {
                ReklamaInter pridavanaInter = new ReklamaInter(pokusInterReklama, ReklamaInter.DostupnostReklamy.Nedostupna);
                reklamaInter.Add(pridavanaInter);
            }
        }
    }

    /// <summary>
    /// Updates every entry for the given network, so a network listed twice has both entries
    /// changed. Dostupna ends the cache pass by setting reklamaCachovana. Nedostupna or Nezjisteno
    /// calls CachujReklamu again, which moves on to the next network.
    /// </summary>
    public void NastavDostupnostInter(InterReklama hledanaInter, ReklamaInter.DostupnostReklamy dostupnost)
    {
        foreach (ReklamaInter pokusReklama in reklamaInter)
        {
            if (pokusReklama.interReklama == hledanaInter)
            {
                pokusReklama.dostupnostReklamy = dostupnost;
                switch (dostupnost)
                {
                    case ReklamaInter.DostupnostReklamy.Dostupna:
                        print ("CACHE RESULT: " + pokusReklama.interReklama.ToString() + " :-)");
                        reklamaCachovana = true;
                        break;
                    case ReklamaInter.DostupnostReklamy.Nedostupna:
                        print ("CACHE RESULT: " + pokusReklama.interReklama.ToString() + " :-(");
                        CachujReklamu();
                        break;
                    case ReklamaInter.DostupnostReklamy.Nezjisteno:
                        print ("CACHE RESULT: " + pokusReklama.interReklama.ToString() + " :-|");
                        CachujReklamu();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Records a shown interstitial. It blocks further shows until the next level load, counts
    /// toward kolikratZobrazitReklamu, and lets a cache pass that reaches the end restart.
    /// </summary>
    public void NastavZobrazeniInter()
    {
        nejakaInterBylaZobrazena = true;
        reklamaBylaZobrazena = true;
        kolikratBylaZobrazena++;
    }

    #region Cachovani
    /// <summary>
    /// The checks run in this order: deaktivuj, a cache already pending, keyboard control, the show
    /// limit, the launch modulus. Keyboard control returns silently. Only when every check passes
    /// does the method advance jakaInterReklamaCache by one and ask that network.
    /// </summary>
    public void CachujReklamu()
    {
        if (!deaktivuj)
        {
            if(!reklamaCachovana) 
            {
                if (!KonfigurujJoystickyNastaveni.MamKlavesoveOvladani())
                {
                    if (kolikratZobrazitReklamu == 0 || kolikratZobrazitReklamu > kolikratBylaZobrazena)
                    {
                        // The launch count rises only on level loads, so every cache attempt
                        // within one level sees the same result here.
                        if (PlayerPrefs.GetInt("reklamaPocetSpusteni") % jakCastoZobrazovat == 0)
                        {
                            jakaInterReklamaCache++;
                            if (jakaInterReklamaCache < reklamaInter.Count)
                            {
                                switch (reklamaInter[jakaInterReklamaCache].interReklama)
                                {
                                    case InterReklama.AdBuddiz:
                                        print("CACHE: AdBuddiz");
                                        // AdBuddiz and Ogury are marked Nezjisteno at once, which
                                        // recurses through NastavDostupnostInter into the next
                                        // network.
                                        NastavDostupnostInter(InterReklama.AdBuddiz, ReklamaInter.DostupnostReklamy.Nezjisteno);
                                        break;
                                    case InterReklama.AppLovin:
                                        print("CACHE: AppLovin");
                                        break;
                                    case InterReklama.Chartboost:
                                        print("CACHE: Chartboost");
                                        if(Application.isEditor)
                                        {
                                            // In the editor the network's answer is simulated with
                                            // dostupnost, and failure reports Nedostupna.
                                            DebugCachujReklamu(InterReklama.Chartboost, ReklamaInter.DostupnostReklamy.Nedostupna);
                                        } else
                                        FindObjectOfType<Chartboost_moje>().CacheReklamy();
                                    
                                        break;
                                    case InterReklama.Ogury:
                                        print("CACHE: Ogury");
                                        NastavDostupnostInter(InterReklama.Ogury, ReklamaInter.DostupnostReklamy.Nezjisteno);
                                        break;
                                    case InterReklama.UnityAds:
                                        print("CACHE: UnityAds");
                                        if (Application.isEditor)
                                        {
                                            DebugCachujReklamu(InterReklama.UnityAds, ReklamaInter.DostupnostReklamy.Nedostupna);
                                        } else
                                        FindObjectOfType<UnityAds_moje>().CacheReklamy();
                                        break;
                                }
                            } 
                            else  // Pokud byla probehla nejaka zobrazeni, zacito cachovani od zacatku (aby plnil seznam s moznymi reklamami dostupnymi)
                                if (nejakaInterBylaZobrazena)
                                {
                                    // Cleared before recursing, so a second pass that reaches the
                                    // end without any show stops in the branch below instead of
                                    // looping.
                                    print("CACHE: Predchozi cache probehl uspesne, zkousim znova");
                                    nejakaInterBylaZobrazena = false;
                                    jakaInterReklamaCache = -1;
                                    jakaInterReklama = -1;
                                    CachujReklamu();
                                } else
                                {
                                    // Resets only the cache index, so the next call starts again
                                    // from the first network.
                                    jakaInterReklamaCache = -1;
                                    print("CACHE: Neni dalsi sluzba pro cachovani");
                                }
                        }
                        else
                        {
                            print("CACHE: Ted se cachovat nebude");
                        }
                    }
                    else
                    {
                        print("CACHE: Dosazen maximalni pocet zobrazeni, necachuju");
                    }
                }
            }
            else
            {
                print("CACHE: Jiz byla volana");
            }
        }
    }

    /// <summary>
    /// Random.value * 100 lies between 0 and 100, so dostupnost 50 succeeds about half the time and
    /// 100 almost always.
    /// </summary>
    void DebugCachujReklamu(InterReklama interReklama, ReklamaInter.DostupnostReklamy negativniStav)
    {
        if(UnityEngine.Random.value*100f < dostupnost)
        {
            NastavDostupnostInter(interReklama, ReklamaInter.DostupnostReklamy.Dostupna);
        } else
        {
            NastavDostupnostInter(interReklama, negativniStav);
        }
    }

    #endregion
    #region Zobrazovani
    /// <summary>
    /// Skips networks not marked Dostupna by recursing one index further; the end of the list
    /// resets the index to -1.
    /// </summary>
    public void ZobrazReklamu()
    {
        // JeReklamaZobrazena blocks a show while a Chartboost or Unity Ads ad is already on
        // screen.
        if (!deaktivuj && !JeReklamaZobrazena())
        {
            if(!reklamaBylaZobrazena) 
            {
                if(reklamaCachovana) 
                {
                    // The show index runs separately from the cache index and starts after the
                    // last entry tried. Example: with [Chartboost Nedostupna, UnityAds Dostupna]
                    // and the index at -1, entry 0 is skipped and entry 1 is shown.
                    jakaInterReklama++;
                    if (jakaInterReklama < reklamaInter.Count)
                    {
                
                        // Nezjisteno (a network only skipped while caching) is skipped like Nedostupna.
                        if(reklamaInter[jakaInterReklama].dostupnostReklamy != ReklamaInter.DostupnostReklamy.Dostupna) 
                        {
                            print ("INTER NEDOSTUPNA: " + reklamaInter[jakaInterReklama].interReklama);
                            ZobrazReklamu();
                        } else
                        {
                            switch(reklamaInter[jakaInterReklama].interReklama)
                            {
                                case InterReklama.AdBuddiz:
                                    print("INTER: AdBuddiz");
                                    break;
                                case InterReklama.AppLovin:
                                    print("INTER: AppLovin");
                                    break;
                                case InterReklama.Chartboost:
                                    print("INTER: Chartboost");
                                    if (Application.isEditor)
                                    {
                                        // In the editor no SDK is called; the show is only
                                        // recorded.
                                        NastavZobrazeniInter();
                                    } else
                                    FindObjectOfType<Chartboost_moje>().ZobrazReklamu();
                                    break;
                                case InterReklama.Ogury:
                                    print("INTER: Ogury");
                                    break;
                                case InterReklama.UnityAds:
                                    print("INTER: UnityAds");
                                    if (Application.isEditor)
                                    {
                                        NastavZobrazeniInter();
                                    } else
                                        FindObjectOfType<UnityAds_moje>().ZobrazReklamu();
                                    break;
                            }
                        } 
                    }
                    else
                    {
                        jakaInterReklama = -1; // Reset, je mozne znova zobrazovat hned prvni
                        print ("INTER: Dalsi neni k dispozici, jsem na konci");
                    }
                    // Cleared after every attempt, shown or not, so the next show needs a new
                    // cache. Each recursive call for a skipped entry also clears it on its way
                    // out.
                    reklamaCachovana = false;
                } 
                else
                {
                    print("INTER: Neprobehl cache");
                }
            }
            else
            {
                print("INTER: Jiz byla zobrazena");
            }
        }
    }

    /// <summary>
    /// The deaktivuj and shown checks run after the delay, not at the time of this call.
    /// </summary>
    public void ZobrazReklamu(float spozdeni)
    {
        StartCoroutine(ZobrazReklamaSpozdeni(spozdeni));
    }

    IEnumerator ZobrazReklamaSpozdeni(float spozdeni)
    {
        yield return new WaitForSeconds(spozdeni);
        print("INTER: Reklama se spozdenim");
        ZobrazReklamu();
    }
    #endregion

    #region Reward
    /// <summary>
    /// Gated only by an ad already on screen, not by deaktivuj or the interstitial limits.
    /// </summary>
    public void ZobrazRewardReklamu()
    {
        if (!JeReklamaZobrazena())
        {
            if (Application.isEditor)
            {
                // With dostupnost at 30, roughly three calls in ten grant the reward and the rest
                // show the unavailable dialog.
                if(UnityEngine.Random.value*100f < dostupnost)
                {
                    ProvedReward();
                } else
                {
                    RewardNeniDostupny();
                }
            }
            else
            {
                // Each call tries the next network in rewardReklama.
                jakaRewardReklama++;
                if (jakaRewardReklama < rewardReklama.Length)
                {
                    switch (rewardReklama[jakaRewardReklama])
                    {
                        case RewardReklama.AdColony:
                            print("REWARD: AdColony");
                            break;
                        case RewardReklama.Applovin:
                            print("REWARD: AppLovin");
                            break;
                        case RewardReklama.Chartboost:
                            print("REWARD: Chartboost");
                            ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.MainMenu);
                            break;
                        case RewardReklama.UnityAds:
                            print("REWARD: UnityAds");
                            GameObject.FindObjectOfType<UnityAds_moje>().ZobrazRewardReklamu();
                            break;
                        case RewardReklama.Vungle:
                            print("REWARD: Vungle");
                            break;
                    }
                }
                else
                {
                    // Past the end, if a reward was granted since the last wrap, the method starts
                    // over once. rewardZobrazen is cleared first, so a full pass with no reward
                    // ends in the dialog.
                    jakaRewardReklama = -1;
                    if(rewardZobrazen == true)
                    {
                        rewardZobrazen = false;
                        ZobrazRewardReklamu();
                        print("Nejaky reward byl zobrazen, zkousim znova");
                    } else
                    {
                        RewardNeniDostupny();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Stops the music before a rewarded ad; PoRewardu starts it again afterwards.
    /// </summary>
    public void PredRewardem()
    {
        FindObjectOfType<HudbaManager>().ZastavHudbu();
    }
    /// <summary>
    /// Toto vola specificka reward reklama
    /// </summary>
    public void ProvedReward()
    {
        // Marks that a reward went through, for the wrap check in ZobrazRewardReklamu.
        rewardZobrazen = true;
        if(rewardOdemykaLevel == true)
        {
            // No LevelManager in the scene is taken to mean a level is being played. In the menu,
            // the level to unlock comes from the static
            // LevelManager.jakyLevelSpoustimRewardemSkript.
            if(FindObjectOfType<LevelManager>() == null) // Pokud je hrajici level
            {
                print("RM: Odemykam v levelu");
                FindObjectOfType<LevelOdemknutiIngame>().RewardOdemknutiLevelu();
            }
            else
            {
                print("RM: Odemykam v menu");
                LevelManager.jakyLevelSpoustimRewardemSkript.RewardOdemknutiLevelu();
            }
        }
        else
        {
            // The class attribute requires ReklamaReward on this object, and Awake fetches it.
            reklamaReward.Odmena();
            print("RM: Nastaveny reward");
        }
    }

    public void PoRewardu()
    {
        FindObjectOfType<HudbaManager>().SpustHudbuNovou();
    }

    /// <summary>
    /// Shows dialogNedostupnost through the scene's DialogManager.
    /// </summary>
    void RewardNeniDostupny()
    {
        FindObjectOfType<DialogManager>().ZobrazDialog(dialogNedostupnost);
        print("Zadna reward reklama neni dostupna");
    }
#endregion

    #region Pomocne
    /// <summary>
    /// Both the interstitial path and the reward path call this to avoid opening an ad over a
    /// visible one.
    /// </summary>
    public bool JeReklamaZobrazena()
    {
        if ( Chartboost.isImpressionVisible() || Advertisement.isShowing)
        {
            print("RM: Je zobrazena reklama, tlacitko nefunguje");
            return true;
        }
        else return false;
    }
#endregion
}
