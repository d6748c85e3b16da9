/*
 * Calls Proved on each listed NactiScenu in array order, when called or automatically in Awake or
 * Start, and only in the chosen build type. Each listed script still applies its own once-only,
 * missing-object and build-type checks.
 */
using UnityEngine;

public class NactiScenuManager : MonoBehaviour
{


	public enum AutoProvadeni
	{
		Vypnuto,
		Awake,
		Start
	}

	[Header("Nastaveni")]
	public AutoProvadeni autoProvadeni;
	
	public enum Provadeni
	{
		GameplayAUnityEditor,
		Gameplay,
		UnityEditor	
	}
	public Provadeni provadeni;

	[Header("Nacti scenu skripty")]
	public NactiScenu[] nactiScenu;

	void Awake()
	{
		if(autoProvadeni == AutoProvadeni.Awake)
		Proved();
		
	}

	void Start()
	{
		if(autoProvadeni == AutoProvadeni.Start)
		Proved();
		
	}
	

	
	public void Proved()
	{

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

	public void Nacti()
	{

		foreach(var nacitej in nactiScenu)
		{
			nacitej.Proved();
		}


	}
}
