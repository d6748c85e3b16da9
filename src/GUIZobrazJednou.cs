/*
 * Shows a GUI object only the first time it loads. In Start it checks a PlayerPrefs flag keyed by
 * "guiZobrazJednou" plus the object's name: if the flag is already 1 the object deactivates
 * itself. Otherwise it can store the flag, pause the game and apply each helper's on-show state.
 * It hides itself after casSchovani unscaled seconds when automatickySchovej is set, or on a key
 * press or touch. Hiding restores timeScale and applies each helper's on-hide state.
 */
using UnityEngine;  
using System.Collections.Generic;

public class GUIZobrazJednou : MonoBehaviour {

	[Header("Automaticke schovani")]
	public bool automatickySchovej;
	[Header("Pomocne objekty")]
	public PomocneObjekty[] pomocneObjekty;
	[System.Serializable]
	public class PomocneObjekty
	{
		public string popis;
		
		[Header("Zobrazeni chovani")]
		public Zobrazeni priZobrazeni;
		public Zobrazeni priSchovani;
		public enum Zobrazeni
		{
			Zobraz,
			Schovej,
		}

		[Header("Objekty")]
		public bool hledejPodleTagu;
		public string hledanyTag = "Player";

		[Space(10)]
		public List<GameObject> objekty = new List<GameObject>();

		public void PriZobrazeni()
		{
			if(hledejPodleTagu)
			{
				HledejPodleTagu();
			}
			NastavZobrazeni(priZobrazeni);
		}

		public void PriSchovani()
		{			
			NastavZobrazeni(priSchovani);
		}

		private void NastavZobrazeni(Zobrazeni zobrazeni)
		{
			foreach(GameObject go in objekty)
			{
				if(zobrazeni == Zobrazeni.Zobraz)
				{
					go.SetActive(true);
				}
				else if(zobrazeni == Zobrazeni.Schovej)
				{
					go.SetActive(false);
				}
			}
		}

		private void HledejPodleTagu()
		{
			// Refills the list on every show, replacing any objects assigned in the inspector with
			// the current tagged objects.
			objekty.Clear();
			objekty.AddRange(GameObject.FindGameObjectsWithTag(hledanyTag));
		}
	}

	public bool zapauzuj;
	[Header("Nastaveni")]
	public bool automatickyNastavByloZobrazeno = true;
	public float casSchovani = 3f;

	private GameObject go;
	private float pocitadlo;
	private string jmenoPlayerPrefs;

	private KonfigurujJoysticky konfigJoy;

	/// <summary>
	/// Relies on Start having built jmenoPlayerPrefs, so call it only after Start; use it when
	/// automatickyNastavByloZobrazeno is off.
	/// </summary>
	public void NastavByloZobrazeno()
	{
		PlayerPrefs.SetInt(jmenoPlayerPrefs, 1);
	}

	private void Start()
	{
		go = gameObject;
		jmenoPlayerPrefs = "guiZobrazJednou" + gameObject.name;

		//Konfigurace joysticku
		if(zapauzuj)
		{
			konfigJoy = FindObjectOfType<KonfigurujJoysticky>();
		}

		if(PlayerPrefs.GetInt(jmenoPlayerPrefs) == 1)
		{
			// Deactivating here also stops Update, so helpers and timeScale stay untouched for
			// objects already shown.
			gameObject.SetActive(false);
		}
		else
		{
			if(automatickyNastavByloZobrazeno)
			{
				NastavByloZobrazeno();
			}

			if(zapauzuj)
			{
				Time.timeScale = 0f;
			}

			foreach(PomocneObjekty pomocnyObjekt in pomocneObjekty)
			{
				pomocnyObjekt.PriZobrazeni();
			}
		}
	}

	private void Update()
	{
		if(automatickySchovej)
		{
			// Unscaled time keeps the timer running while timeScale is 0. Example: with
			// casSchovani 3, the object hides after about 3 real seconds.
			pocitadlo += Time.unscaledDeltaTime;
			if(pocitadlo >= casSchovani)
			{
				Schovej();
			}
		}

		// konfigJoy is looked up only when zapauzuj is set, so without pausing only a touch hides
		// the object early.
		if((konfigJoy != null && konfigJoy.TestStiskuKlavesy()) || Input.touchCount > 0)
		{
			Schovej();
		}
	}

	private void Schovej()
	{
		if(zapauzuj)
		{
			Time.timeScale = 1f;
		}
		
		foreach(PomocneObjekty pomocnyObjekt in pomocneObjekty)
		{
			pomocnyObjekt.PriSchovani();
		}
		
		// Deactivation stops Update, so Schovej runs at most once per activation.
		go.SetActive(false);
		print("Schovavam: " + go.name);
	}
}
