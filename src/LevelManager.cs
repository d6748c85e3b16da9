/*
 * Builds the level select menu. It names each LevelSpousteni button in order, lets each button
 * read its saved state, and totals the scores and completed levels. Progress lives in
 * EncryptedPlayerPrefs under keys such as "Level1", where 1 means completed, 0 locked and -1
 * unlocked but not yet completed. The total score is stored only when every level is completed.
 * SkoreManager.AutomatickePrihlaseni is called afterwards if a SkoreManager exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

	// typ levelu nastaveneho v Inspectoru
	public enum TypPromenne
	{
		Int = 0,
		Float = 1	
	}

    [Header("Debug")]
    public bool debugVseSplneno;

	[Tooltip("Musi byt postupne!")]
	public LevelSpousteni[] levelSpousteni;
	
	[Header("Nastaveni Skore")]
	public TypPromenne typPromenne;
    [Tooltip("Pro loading napriklad")]
    [Header("GUI pri startu levelu")]
    public GameObject zobrazGUI;
    public GameObject[] schovejGUI;

	[Header("Text v menu")]
	public Text textCelkoveSkore;

	[Header("Giftiz")]
    [Tooltip("Zkontroluj si odkomentovani ve skriptu")]
	public bool giftizKampan;

	[Tooltip("At si to muzu od jinud cist, ale stejne si to tady upravim")]
	[Header("Vystup (pouze pro cteni)")]
	public bool vseSplneno;
	public float celkoveSkore;
	public int pocetSplnenychLevelu;
	/// <summary>
	/// Holds the state returned by the previous button. It is -2 before the first button, which
	/// never equals 1, so the first level's state comes only from its stored value.
	/// </summary>
	int predchoziStav = -2;

	/// <summary>
	/// Holds the button whose unlock through a reward ad is pending; LevelSpousteni.Proved sets it
	/// before showing the ad.
	/// </summary>
	public static LevelSpousteni jakyLevelSpoustimRewardemSkript;
	float soucetCasuLevelu;

	[Header("Nastaveni Obecne")]
	public string jmenaScenPrefix = "Level";
    [Multiline]
    public string vseMusiBytDohranoDialog = "YOU HAVE TO COMPLETE\nALL LEVELS";
    [Multiline]
    public string rewardOdemknutiDialog = "LEVEL IS\nUNLOCKED NOW";
	public string jmenaSkorePostfix = "_skore";
	[Tooltip("Stejny pak posilam pres Skore Manager")]
	public string encryptedPlayerPrefsSkore = "celkovyCas";
	
	public string barvaPrePostFixu = "#AAAAAA";
	public string napisPrefix = "TOTAL TIME IS";
	public string napisPostfix = "SECONDS";
	public string barvaSkore = "#FFFFFF";
	[Tooltip("Kolik levelu musim splnit, aby byl uspech")]
	public int giftizKolikLevelu = 3;

	public void ZobrazSkore(int indexTabulky)
	{
		
		if(vseSplneno)
		{
			FindObjectOfType<SkoreManager>().ZobrazSkore(indexTabulky);
		}else
		{
			FindObjectOfType<DialogManager>().ZobrazDialog(vseMusiBytDohranoDialog);
		}
	}
	
    // inicializuj levely
	void Start()
	{
		vseSplneno = true;
		celkoveSkore = 0;
		pocetSplnenychLevelu = 0;

        // prvni level odemknut, ostatni se nastavi podle predchoziho
		if(PlayerPrefs.GetInt("prvniLevelOdemknut") != 1)
		{
			EncryptedPlayerPrefs.SetInt(jmenaScenPrefix + 1, -1);
			PlayerPrefs.SetInt("prvniLevelOdemknut", 1);
			print("LM: Odemykam prvni level");
		}

		// Buttons are numbered from 1 in array order, so the third entry loads "Level3". The array
		// must follow level order because each button's unlock depends on the state of the one
		// before it.
		int i = 0;
		foreach(LevelSpousteni level in levelSpousteni)
		{
			i++;

			level.jmenoLevelu = jmenaScenPrefix + i;
			level.lm = this;

			predchoziStav = level.NastavStavTlacitka(predchoziStav);

			if(!level.levelSplnen)
			{
				vseSplneno = false;
			}else
			{
				pocetSplnenychLevelu++;
			}

			celkoveSkore += level.skore;

		}

        
		if(vseSplneno)
		{
			if(textCelkoveSkore != null)
			{
                // The total is cut to an int for display, so 125.8 seconds shows as 125, wrapped
                // in rich-text color tags.
                textCelkoveSkore.text = "<color=" + barvaPrePostFixu + ">" + napisPrefix + "</color> <color=" + barvaSkore + ">" + ((int)celkoveSkore) + "</color> <color=" + barvaPrePostFixu + ">" + napisPostfix + "</color>";
            }

            if (typPromenne == TypPromenne.Float)
			{
				EncryptedPlayerPrefs.SetFloat(encryptedPlayerPrefsSkore, celkoveSkore);
			}else if(typPromenne == TypPromenne.Int)
			{
				EncryptedPlayerPrefs.SetInt(encryptedPlayerPrefsSkore, (int) celkoveSkore);
			}
			print("LM: Vsechny levely dohrany");
		}else
		{
			if(textCelkoveSkore != null)
			{
				textCelkoveSkore.text = string.Empty;
			}

			// Deleting the total whenever any level is unfinished keeps a partial sum from being
			// stored as the result.
			EncryptedPlayerPrefs.DeleteKey(encryptedPlayerPrefsSkore);

			print("LM: Vsechny levely nejsou dohrany mazu soucet");
		}
		

		EncryptedPlayerPrefs.SetInt("pocetSplnenychLevelu", pocetSplnenychLevelu);

		

        SkoreManager skoreMan = FindObjectOfType<SkoreManager>();
		if(skoreMan != null)
		{
			skoreMan.AutomatickePrihlaseni();
		}
	}
}
