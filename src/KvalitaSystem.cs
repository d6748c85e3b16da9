/*
 * Writes a default graphics level to PlayerPrefs on the first run and triggers the first apply
 * through KvalitaManager.
 */
using UnityEngine;

// ostatni skripty budou cist data z PlayerPrefs

public class KvalitaSystem : MonoBehaviour {

	[Header("Nastaveni")]
	[Tooltip("Jaka bude grafika pri prvnim spusteni, Shield je na maximum")]
	[Range(0 , 5)]
	public int mobilniGrafika = 4;
    [Range(0, 5)]
    public int dektopGrafika = 5;
    [Range(0 , 5)]
    [Tooltip("0 je prvni stupen")]
    [Space(10)]
	public int pocetStupnuGrafiky = 5;
    [Tooltip("Bude pouzivat Quality Settings od Unity")]
    [Space(10)]
	public bool unityQualitySettings = true;

    public static bool _unityQualitySettings = false;
    public static bool _init = false;

    /// <summary>
    /// The static copy of unityQualitySettings must be set before NastavGrafiku, which reads it.
    /// _init is set last so that KvalitaManager reacts to scene loads only after this first apply.
    /// </summary>
    void Start()
	{
        PrvniSpusteni();
        _unityQualitySettings = unityQualitySettings;
        KvalitaManager kvalitaManager = FindObjectOfType<KvalitaManager>();
		if(kvalitaManager != null)
		{
			kvalitaManager.NastavGrafiku();
		}
        _init = true;
    }

	void PrvniSpusteni()
	{
        // The "prvniSpusteni_grafika" key marks that defaults were written, so later runs keep the
        // player's choice. A Shield gets the top level.
        if (PlayerPrefs.GetInt("prvniSpusteni_grafika") != 1)
        {
            // Shield => max
            if (KonfigurujJoystickyNastaveni.shield)
            {
                PlayerPrefs.SetInt("grafika", pocetStupnuGrafiky);
            }else if (KonfigurujJoystickyNastaveni.MamDesktop())
            {
                PlayerPrefs.SetInt("grafika", dektopGrafika);
            }else
            {
                PlayerPrefs.SetInt("grafika", mobilniGrafika);
            }

            PlayerPrefs.SetInt("prvniSpusteni_grafika", 1);

            print("Kvalita: Nastavuji defaultni grafiku");
        }
    }

    

}
