/*
 * Hides chosen GUI objects and shows others when configured conditions hold: platform, VR mode,
 * Shield or gamepad presence, internet reachability, Everyplay support, a stored PlayerPrefs value
 * or how many times it has run. Init runs in Awake. It applies the restriction filter, defaults
 * the hide list to this object and deactivates the shown elements. It also moves automatic
 * execution from Awake to Start when gamepad, Shield, Android TV or VR checks are configured.
 * Proved tests each enabled condition in turn and sends matches to ZobrazSchovej, where kombinace
 * decides whether a match acts at once or must be paired with a later one. Showing an element can
 * set timeScale to 0, and Update restores it on a key press or touch.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISchovejKdyz : MonoBehaviour {

	[Space(10)]
	public string poznamka;

	[Header("Nastaveni")]
	public AutoProvadeni autoProvadeni;
	/// <summary>
	/// Picks which lifecycle callback calls Proved; Vypnuto leaves it to outside calls.
	/// </summary>
	public enum AutoProvadeni
	{
		Vypnuto,
		Awake,
		Start,
		OnEnable
	}

	[Tooltip("Hodi se pro Pocet nacteni sceny, Player Prefs nebo Gamepady pro VR")]
	public Omezeni[] omezeni;
	/// <summary>
	/// Each entry is a filter; Ignoruj skips everything when that setup is present, Pouze skips
	/// when it is absent, and one matching entry is enough to skip.
	/// </summary>
	public enum Omezeni
	{
		DesktopIgnoruj,
		DesktopPouze,
		VRIgnoruj,
		VRPouze,
		CardboardIgnoruj,
		CardboardPouze,
		MergeVRIgnoruj,
		MergeVRPouze,
	}

	[Space(10)]
	public List<GameObject> schovejGameObject = new List<GameObject>();

	[Tooltip("Automaticky schova na zacatku, abych mohl mit vse zaple v GUI")]
	public ZobrazGameObject[] zobrazGameObject;
	/// <summary>
	/// Each guiPrvek is activated on a match; with provedJednou the once-only flag lives in
	/// PlayerPrefs under "guiSchovejKdyz_" plus the element's name, so elements sharing a name
	/// share the flag.
	/// </summary>
	[System.Serializable]
	public struct ZobrazGameObject
	{
		[Tooltip("Pouze popisek pro snadnou orientaci")]
		public string popis;
		[Space(10)]
		public GameObject guiPrvek;
		[Tooltip("Provede se pouze jednou, napriklad pro zobrazeni tutorialu")]
		public bool provedJednou;
		[Tooltip("Pri provedeni zapauzuje hru, odpauzuje se dotykem nebo klavesou")]
		public bool zapauzuj;
	}

	[Header("Internet")]
	[Space(10)]
	public bool neniInternet;
	/// <summary>
	/// Makes every object in schovejGameObject non-interactable, so each one must carry a
	/// Selectable component.
	/// </summary>
	public bool deaktivujKdyzNeniInternet;

	[Header("Platformy")]
	public bool jeToMobil;
	public bool jeToIphone;
	public bool jeToAndroid;
	public bool jeToWindowsStoreApps;
	public bool jeToWebGL;
	public bool jeToWebPlayer;
	public bool jeToAndroidTV;

	[Header("VR")]
	public bool jeToVR;
	public bool neniToVR;
	[Space(10)]
	public bool jeToNormalniVRJakakoliv;
	/// <summary>
	/// Compared against VR_System._normalniVR; the Jakakoliv flags above instead ask whether any
	/// such VR is active.
	/// </summary>
	public VR_System.VR[] jeToNormalniVR;
	public bool neniToNormalniVRJakakoliv;
	public VR_System.VR[] neniToNormalniVR;
	[Space(10)]
	public bool jeToVynucenaVRJakakoliv;
	public VR_System.VR[] jeToVynucenaVR;
	public bool neniToVynucenaVRJakakoliv;
	public VR_System.VR[] neniToVynucenaVR;

	[Header("Shield")]
	[Tooltip("Shield detekuje pouze pritomnost Shield ovladace, ale muze to byt i tablet")]
	public bool mamShield;
	public bool nemamShield;

	[Header("Gamepad")]
	public bool mamGamepad;
	public bool nemamGamepad;

	[Header("Everyplay")]
	public bool kdyzNeniPodporaEveryplay;
	public bool deaktivujKdyzNeniPodporaEveryplay;

	[Space(20)]
	public Kombinace kombinace;
	public enum Kombinace
	{
		OR,
		AND
	}

	[Header("Player Prefs")]
	[Space(10)]
	public bool testujPlayerPrefs;
	/// <summary>
	/// Chooses EncryptedPlayerPrefs instead of PlayerPrefs when reading testovanyKlic.
	/// </summary>
	public bool encrypted;
	public TypPromenne typPromenne;
	public enum TypPromenne
	{ 
		Int,
		Float
	}
	[Space(10)]
	public string testovanyKlic;
	public MoznostiPlayerPrefs moznostiPlayerPrefs;
	public enum MoznostiPlayerPrefs
	{
		Rovno,
		NeniRovno,
		Vetsi,
		Mensi
	}
	public int testovanaHodnota;

	[Header("Pocet nacteni sceny")]
	public bool testujPocetNacteni;
	/// <summary>
	/// Threshold for the run counter: the run that brings the stored count to this value, and every
	/// later one, count as a match.
	/// </summary>
	public int pocetNacteni = 5;
	private string klicPocetNacteni = "guiSchovejKdyzPocetNacteni";

	[HideInInspector]
	public bool provedeneno;

	/// <summary>
	/// True while this component holds the game paused through timeScale 0.
	/// </summary>
	private bool zapauzovano;
	private KonfigurujJoysticky konfigJoy;

	/// <summary>
	/// Init must come first: it may change autoProvadeni from Awake to Start, and the check below
	/// then reads the new value and skips.
	/// </summary>
	private void Awake()
	{
		Init();
		if(autoProvadeni == AutoProvadeni.Awake)
		{
			Proved();
		}
	}

	private void Start () 
	{
		if(autoProvadeni == AutoProvadeni.Start)
		{
			Proved();
		}
	}
	
	private void OnEnable()
	{
		if(autoProvadeni == AutoProvadeni.OnEnable)
		{
			Proved();
		}
	}

	/// <summary>
	/// Update still runs while timeScale is 0. konfigJoy is looked up in the same step that sets
	/// zapauzovano, so a KonfigurujJoysticky must exist in the scene whenever an element pauses.
	/// </summary>
	private void Update()
	{
		//Odpauzuj
		if(zapauzovano)
		{
			if(konfigJoy.TestStiskuKlavesy() || Input.touchCount > 0)
			{
				Time.timeScale = 1f;
				zapauzovano = false;
			}
		}
	}

	/// <summary>
	/// When a restriction matches, Init returns early, so the self-hide default, the hiding of the
	/// shown elements and the Awake demotion are skipped as well.
	/// </summary>
	private void Init()
	{
		//Omezeni
		if(ChovaniOmezeni())
			return;

		//Automaticky schova svoje
		if(schovejGameObject.Count + zobrazGameObject.Length == 0)
		{
			schovejGameObject.Add(gameObject);
		}

		//Zobrazovane schova na zacatku
		foreach(ZobrazGameObject go in zobrazGameObject)
		{
			// Runs in Awake, so every shown element is inactive before any Start or OnEnable
			// evaluation.
			go.guiPrvek.SetActive(false);
		}

		//Nemuzu pohyb, shield, gamepady v awaku
		bool ano = false;
		// ano records whether any VR condition, flag or list, is configured.
		if(jeToVR || neniToVR || jeToNormalniVR.Length > 0 || jeToVynucenaVR.Length > 0 || neniToNormalniVR.Length > 0 || neniToVynucenaVR.Length > 0)
		{
			ano = true;
		}
		
		if(mamGamepad || nemamGamepad || jeToAndroidTV || mamShield || nemamShield || ano)
		{
			// Only an Awake setting is changed; Start and OnEnable are kept as configured.
			if(autoProvadeni == AutoProvadeni.Awake)
			{
				autoProvadeni = AutoProvadeni.Start;
				Debug.Log("<color=yellow>Autoprovadeni \"" + gameObject.name + "\" nemuze byt v Awaku!</color>");
			}
		}
	}

	/// <summary>
	/// Conditions are independent, and several can match in one call. Example: with OR and both
	/// jeToVR and neniToNormalniVRJakakoliv matching, ZobrazSchovej runs twice.
	/// </summary>
	public void Proved()
	{
		//Omezeni
		if(ChovaniOmezeni())
			return;


		//Internet
		if(neniInternet && Application.internetReachability == NetworkReachability.NotReachable)
		{
			ZobrazSchovej(true);
		}

		if(deaktivujKdyzNeniInternet && Application.internetReachability == NetworkReachability.NotReachable)
		{ 
			foreach(GameObject go in schovejGameObject)
			{
				go.GetComponent<UnityEngine.UI.Selectable>().interactable = false; 
			} 
		} 



		//Platformy
		if(jeToMobil)
		{
			ZobrazSchovej(true);
		}
		
		if(jeToIphone) 
		{
		}
		
		if(jeToAndroid) 
		{
			ZobrazSchovej(true);
		}
		
		if(jeToWindowsStoreApps) 
		{
		}
		
		if(jeToWebGL) 
		{
		}
		
		if(jeToWebPlayer) 
		{
		}
		
		// Needs both the flag and Android TV detection in KonfigurujJoystickyNastaveni.
		if(jeToAndroidTV && KonfigurujJoystickyNastaveni._androidTV) 
		{
			ZobrazSchovej(true);
		}



		//VR
		if(jeToVR && VR_System.MamVR())
		{
			ZobrazSchovej(true);
		}

		if(neniToVR && !VR_System.MamVR())
		{
			ZobrazSchovej(true);
		}

		//Normalni VR
		if(jeToNormalniVRJakakoliv && VR_System.MamNormalniVR())
		{
			ZobrazSchovej(true);
		}

		if(neniToNormalniVRJakakoliv && !VR_System.MamNormalniVR())
		{
			ZobrazSchovej(true);
		}

		// Any listed entry equal to the current normal VR triggers once; the break stops repeat
		// triggers from duplicates.
		if(jeToNormalniVR.Length > 0)
		{
			foreach(VR_System.VR normalniVR in jeToNormalniVR)
			{
				if(normalniVR == VR_System._normalniVR)
				{
					ZobrazSchovej(true);
					break;
				}
			}
		}

		// Triggers only when the current normal VR is absent from the list. Example: list
		// {Cardboard} with current MergeVR matches, while current Cardboard does not.
		if(neniToNormalniVR.Length > 0)
		{
			bool prosel = false;
			foreach(VR_System.VR normalniVR in neniToNormalniVR)
			{
				if(normalniVR == VR_System._normalniVR)
				{
					prosel = true;
					break;
				}
			}

			//Pokud je "nemam", tak jsem prosel
			if(!prosel)
			{ 
				ZobrazSchovej(true);
			}		
		}

		//Vynucena VR
		if(jeToVynucenaVRJakakoliv && VR_System.MamVynucenouVR())
		{
			ZobrazSchovej(true);
		}
		
		if(neniToVynucenaVRJakakoliv && !VR_System.MamVynucenouVR())
		{
			ZobrazSchovej(true);
		}
		
		if(jeToVynucenaVR.Length > 0)
		{
			foreach(VR_System.VR vynucenaVR in jeToVynucenaVR)
			{
				if(vynucenaVR == VR_System._vynucenaVR)
				{
					ZobrazSchovej(true);
					break;
				}
			}
		}
		
		if(neniToVynucenaVR.Length > 0)
		{
			bool prosel = false;
			foreach(VR_System.VR vynucenaVR in neniToVynucenaVR)
			{
				if(vynucenaVR == VR_System._vynucenaVR)
				{
					prosel = true;
					break;
				}
			}
			
			//Pokud je "nemam", tak jsem prosel
			if(!prosel)
			{ 
				ZobrazSchovej(true);
			}		
		}

		//Shield
		if(mamShield && KonfigurujJoystickyNastaveni.shield)
		{
			ZobrazSchovej(true);
		}

		if(nemamShield && !KonfigurujJoystickyNastaveni.shield)
		{
			ZobrazSchovej(true);
		}



		//Gamepady
		if(mamGamepad && KonfigurujJoystickyNastaveni.gamepad)
		{
			ZobrazSchovej(true);
		}

		if(nemamGamepad && !KonfigurujJoystickyNastaveni.gamepad)
		{
			ZobrazSchovej(true);
		}
	


		//Everyplay support check
		if(kdyzNeniPodporaEveryplay && !Application.isEditor && !Everyplay.IsSupported() && zobrazGameObject.Length == 0)
		{
			gameObject.SetActive(false);
		}
		
		// Also evaluated in the editor, and needs a Selectable on this GameObject.
		if(deaktivujKdyzNeniPodporaEveryplay && !Everyplay.IsSupported() && zobrazGameObject.Length == 0)
		{
			GetComponent<UnityEngine.UI.Selectable>().interactable = false; 
		}



		//Player Prefs
		if(testujPlayerPrefs && VratVysledekPlayerPrefs(testovanyKlic))
		{
			ZobrazSchovej(false); 
		}



		//Pocet nacteni sceny
		if(testujPocetNacteni)
		{
			// The key joins this object's name with the first hidden and first shown names.
			// Example: "Menu", "Btn" and "GiveUp" give "Menu_Btn_GiveUp", and objects with the
			// same names share a counter.
			klicPocetNacteni = gameObject.name;
			if(schovejGameObject.Count > 0)
			{
				klicPocetNacteni += "_" + schovejGameObject[0].name;
			}
			if(zobrazGameObject.Length > 0)
			{
				klicPocetNacteni += "_" + zobrazGameObject[0].guiPrvek.name;
			}
			
			// A missing key reads as 0, and every Proved call increments it. With OnEnable
			// auto-execution, each enable counts. Example: with pocetNacteni 5, the fifth call and
			// every later one match.
			PlayerPrefs.SetInt(klicPocetNacteni, PlayerPrefs.GetInt(klicPocetNacteni) + 1);
			if(PlayerPrefs.GetInt(klicPocetNacteni) >= pocetNacteni)
			{
				//Dosahl jsem max poctu zobrazeni, zobrazim give up prvek!
				ZobrazSchovej(false); 
			}
		}

		provedeneno = true;
	}
	/// <summary>
	/// Persists across Proved calls; the first secondary match that finds it set consumes it.
	/// </summary>
	private bool primarniPodminkaSplnena; 
	/// <summary>
	/// Under AND, a primary match sets the flag and returns. A secondary match returns unless the
	/// flag is set, then clears it and continues. Example: a VR match followed by a PlayerPrefs
	/// match gives exactly one hide/show.
	/// </summary>
	private void ZobrazSchovej(bool primarniPodminka = true)
	{
		//Pri kombinaci AND se splnena primarni podminka ulozi a zobrazi/schova se az pri nasledne sekundarni podmince

		if(kombinace == Kombinace.AND)
		{
			if(primarniPodminka)
			{
				primarniPodminkaSplnena = true;
				return;
			}
			else
			{
				if(!primarniPodminkaSplnena)
				{
					return;
				}
				else
				{
					primarniPodminkaSplnena = false;
				}
			}			
		}

		//Schova lib. GameObject
		foreach(GameObject go in schovejGameObject)
		{
			go.SetActive(false);
		}

		//Zobrazuj
		foreach(ZobrazGameObject go in zobrazGameObject)
		{	
			// Activated only the first time ever, across sessions, through the PlayerPrefs flag.
			if(go.provedJednou)
			{ 
				string playerPrefsKlic = "guiSchovejKdyz_" + go.guiPrvek.name;
				ProvedJednou(playerPrefsKlic, go.guiPrvek);
			}
			else
			{ 
				go.guiPrvek.SetActive(true);
			}

			if(go.zapauzuj)
			{
				Time.timeScale = 0f;

				// Looked up lazily and cached for the unpause test in Update.
				if(konfigJoy == null)
				{ 
					konfigJoy = FindObjectOfType<KonfigurujJoysticky>();
				}
				zapauzovano = true;
			}
		}
	} 

	/// <summary>
	/// Returns true on the first matching restriction; an empty array returns false. Example:
	/// {VRPouze} on a setup without VR returns true, and nothing is hidden or shown.
	/// </summary>
	private bool ChovaniOmezeni()
	{
		foreach(Omezeni polozkaOmezeni in omezeni) 
		{
			if(polozkaOmezeni == Omezeni.DesktopIgnoruj && KonfigurujJoystickyNastaveni.MamDesktop()) 
			{
				return true; 
			}
			if(polozkaOmezeni == Omezeni.DesktopPouze && !KonfigurujJoystickyNastaveni.MamDesktop()) 
			{
				return true; 
			}
			if(polozkaOmezeni == Omezeni.VRIgnoruj && VR_System.MamVR()) 
			{
				return true; 
			}
			if(polozkaOmezeni == Omezeni.VRPouze && !VR_System.MamVR()) 
			{
				return true; 
			}
			if(polozkaOmezeni == Omezeni.CardboardIgnoruj && VR_System.MamVR(VR_System.VR.Cardboard)) 
			{
				return true; 
			}
			if(polozkaOmezeni == Omezeni.CardboardPouze && !VR_System.MamVR(VR_System.VR.Cardboard)) 
			{
				return true; 
			}
			if(polozkaOmezeni == Omezeni.MergeVRIgnoruj && VR_System.MamVR(VR_System.VR.MergeVR)) 
			{
				return true; 
			}
			if(polozkaOmezeni == Omezeni.MergeVRPouze && !VR_System.MamVR(VR_System.VR.MergeVR)) 
			{
				return true; 
			}
		}
		return false;
	}

	/// <summary>
	/// A missing key reads as 0, so the first call stores 1 and activates the object; later calls
	/// leave it as it is.
	/// </summary>
	private void ProvedJednou(string playerPrefs, GameObject g)
	{
		if(PlayerPrefs.GetInt(playerPrefs) != 1)
		{
			PlayerPrefs.SetInt(playerPrefs, 1);
			g.SetActive(true);
		}
	}

	/// <summary>
	/// Returns true only when the comparison selected by moznostiPlayerPrefs holds. Float values
	/// are cast to int, truncating toward zero. Example: a stored 2.9 with Vetsi and
	/// testovanaHodnota 2 compares 2 &gt; 2, which is false. For unencrypted PlayerPrefs, a missing
	/// key reads as 0.
	/// </summary>
	private bool VratVysledekPlayerPrefs(string playerPrefsKlic)
	{ 
		//Rozliseni jestli je encrypted
		if(encrypted)
		{ 
			if(typPromenne == TypPromenne.Int) 
			{ 
				switch(moznostiPlayerPrefs)
				{
				case MoznostiPlayerPrefs.Rovno:
					if(EncryptedPlayerPrefs.GetInt(playerPrefsKlic) == testovanaHodnota)
					{
						return true;
					}
					break;
				case MoznostiPlayerPrefs.NeniRovno:
					if(EncryptedPlayerPrefs.GetInt(playerPrefsKlic) != testovanaHodnota)
					{
						return true;
					}
					break;
				case MoznostiPlayerPrefs.Vetsi:
					if(EncryptedPlayerPrefs.GetInt(playerPrefsKlic) > testovanaHodnota)
					{
						return true;
					}
					break;
				case MoznostiPlayerPrefs.Mensi:
					if(EncryptedPlayerPrefs.GetInt(playerPrefsKlic) < testovanaHodnota)
					{
						return true;
					}
					break;
				}
			}

			if(typPromenne == TypPromenne.Float) 
			{ 
				switch(moznostiPlayerPrefs)
				{
				case MoznostiPlayerPrefs.Rovno:
					if((int)EncryptedPlayerPrefs.GetFloat(playerPrefsKlic) == testovanaHodnota) 
					{ 
						return true;
					}
					break;
				case MoznostiPlayerPrefs.NeniRovno:
					if((int)EncryptedPlayerPrefs.GetFloat(playerPrefsKlic) != testovanaHodnota)
					{
						return true; 
					}
					break;
				case MoznostiPlayerPrefs.Vetsi:
					if((int)EncryptedPlayerPrefs.GetFloat(playerPrefsKlic) > testovanaHodnota) 
					{
						return true; 
					}
					break;
				case MoznostiPlayerPrefs.Mensi:
					if((int)EncryptedPlayerPrefs.GetFloat(playerPrefsKlic) < testovanaHodnota) 
					{ 
						return true;
					}
					break;
				}
			}
		}
		else
		{		
			if(typPromenne == TypPromenne.Int) 
			{ 
				switch(moznostiPlayerPrefs)
				{
				case MoznostiPlayerPrefs.Rovno:
					if(PlayerPrefs.GetInt(playerPrefsKlic) == testovanaHodnota)
					{
						return true;
					}
					break;
				case MoznostiPlayerPrefs.NeniRovno:
					if(PlayerPrefs.GetInt(playerPrefsKlic) != testovanaHodnota)
					{
						return true;
					}
					break;
				case MoznostiPlayerPrefs.Vetsi:
					if(PlayerPrefs.GetInt(playerPrefsKlic) > testovanaHodnota)
					{
						return true;
					}
					break;
				case MoznostiPlayerPrefs.Mensi:
					if(PlayerPrefs.GetInt(playerPrefsKlic) < testovanaHodnota)
					{
						return true;
					}
					break;
				}
			}
			
			if(typPromenne == TypPromenne.Float) 
			{ 
				switch(moznostiPlayerPrefs)
				{
				case MoznostiPlayerPrefs.Rovno:
					if((int)PlayerPrefs.GetFloat(playerPrefsKlic) == testovanaHodnota) 
					{ 
						return true;
					}
					break;
				case MoznostiPlayerPrefs.NeniRovno:
					if((int)PlayerPrefs.GetFloat(playerPrefsKlic) != testovanaHodnota)
					{
						return true; 
					}
					break;
				case MoznostiPlayerPrefs.Vetsi:
					if((int)PlayerPrefs.GetFloat(playerPrefsKlic) > testovanaHodnota) 
					{
						return true; 
					}
					break;
				case MoznostiPlayerPrefs.Mensi:
					if((int)PlayerPrefs.GetFloat(playerPrefsKlic) < testovanaHodnota) 
					{ 
						return true;
					}
					break;
				}
			}
		} 
		return false; 
	}
}
