/*
 * Loads Unity scenes when called or automatically in Awake or Start, but only in the chosen build
 * type, at most once per key if asked, and optionally only when a named object is absent.
 * Placeholders are resolved first: "<automatic>" becomes a key built from the scene lists, the
 * searched name, this object's name and the active scene, and "<current>" entries become the
 * active scene name. The static dictionary shares used keys across all instances. Loading goes in
 * this order: next scene, then single loads, then additive loads.
 */
using UnityEngine;

public class NactiScenu : MonoBehaviour
{
	[Space(10)]
	public string popis;
	[Header("Nastaveni")]
	public AutoProvadeni autoProvadeni;
	public Provadeni provadeni;
	[Header("Provedeni jednou")]
	public bool provedPouzeJednou; //execute only once
	public string klicProvedeniJednou = "<automatic>"; //key
	[Header("Provedeni kdyz chybi")]
	public bool provedPouzeKdyzChybi; //execute if game object with this name is missing
	public string hledanyObjekt = string.Empty;

	public enum AutoProvadeni
	{
		Vypnuto,
		Awake,
		Start
	}


	public enum Provadeni
	{
		GameplayAUnityEditor,
		Gameplay,
		UnityEditor	
	}

	/// <summary>
	/// Keys are only added, never removed, so a used key blocks later calls until the app restarts;
	/// only key presence is checked and the bool is not read.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string, bool> provedPouzeJednouProvedeno = new System.Collections.Generic.Dictionary<string, bool>();

	[Header("Sceny")]
	[Tooltip("Pro prechod do dalsiho levelu, smaz pole scen pro pouziti")]
	public bool nactiDalsiScenu;
	public string posledniScena = "Menu";
	[Space(10)]
	public string[] scenaNactena = new string[]{"InitMenu", "InitLevel","<current>"};
	public string[] scenaPridana ;




	
	public void Proved()
	{

		// A manager may call this before this object's own Awake has replaced the placeholders.
		NahradAutomatic();
		NahradCurrent(scenaNactena);
		NahradCurrent(scenaPridana);
		if(provedPouzeJednou)
		{
			bool hodnota;
			if(provedPouzeJednouProvedeno.TryGetValue(klicProvedeniJednou, out hodnota ))
			return;

			// The key is stored before the missing-object check and the build-type switch, so a
			// call skipped by those still uses up the key.
			provedPouzeJednouProvedeno[klicProvedeniJednou] = true;
		}

		if(provedPouzeKdyzChybi && GameObject.Find(hledanyObjekt)!= null)
		return;

		switch(provadeni)
		{

			
			case Provadeni.GameplayAUnityEditor:
			Nacti();
			break;

			case Provadeni.Gameplay:
			if(Application.isEditor)
			return;
			Nacti();
			break;

			case Provadeni.UnityEditor:
			if(!Application.isEditor)
			return;
			Nacti();
			break;
		}
		
	}

	void Awake()
	{
		// Order matters: the automatic key is built from the list entries while they still read
		// "<current>", before they are replaced below. Proved does the same, and a second pass
		// changes nothing.
		NahradAutomatic();
		NahradCurrent(scenaNactena);
		NahradCurrent(scenaPridana);
		if(autoProvadeni == AutoProvadeni.Awake)
		Proved();
		
	}

	void Start()
	{
		if(autoProvadeni == AutoProvadeni.Start)
		Proved();
		
	}

	void NahradAutomatic()
	{

		if(!provedPouzeJednou)
		{
			return;
		}

		if(klicProvedeniJednou != "<automatic>")
		return;

		klicProvedeniJednou = string.Empty;

		// Example: lists {"InitMenu","InitLevel","<current>"} and {}, empty hledanyObjekt, object
		// "Loader" in scene "Level1" give "InitMenu_InitLevel_<current>_Loader_Level1".
		foreach(var scena in scenaNactena)
		{
			klicProvedeniJednou += scena + "_";
		}
		foreach(var scena in scenaPridana)
		{
			klicProvedeniJednou += scena + "_";
		}
		klicProvedeniJednou += hledanyObjekt.Replace(" ", "_");

		klicProvedeniJednou += 	gameObject.name + "_" + 
								Application.loadedLevelName; 
		
	}


	void NahradCurrent(string[] seznamScen)
	{
		for(int i = 0; i < seznamScen.Length; i++)
		{
			if(seznamScen[i] == "<current>")
			seznamScen[i] = Application.loadedLevelName;
		}

	}



	void Nacti()
	{
		if(nactiDalsiScenu)
		{
			// On the last scene in the build list it loads posledniScena by name rather than an
			// index past the end.
			if(Application.loadedLevel == Application.levelCount - 1)
			Application.LoadLevel(posledniScena);
			else
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		if(scenaNactena.Length > 0)
		{
			foreach(var scena in scenaNactena)
			{
				Application.LoadLevel(scena);
				print("Nacitam scenu: " + scena);
				

			}
		}
		if(scenaPridana.Length > 0)
		{
			foreach(var scena in scenaPridana)
			{
				// Additive loads keep the scenes already loaded, unlike the single loads above.
				Application.LoadLevelAdditive(scena);
				print("Pridavam scenu: " + scena);	
			}
		}
	}
}
