/*
 * Decides whether this craft is unlocked and shows or hides its zamek object to match. The listed
 * system languages and platforms unlock it outright. Otherwise NastavTlacitkoZiskani looks it up
 * in EncryptedPlayerPrefs under the GameObject's name.
 */
using UnityEngine;

public class LitatkoKoupeni : MonoBehaviour
{
	public bool ziskano;
	public GameObject zamek;

	[HideInInspector]
	public string klicLitatka;


	void Awake ()
	{
		bool zamkaniLitatkaNeni = false;

		//STAHLY NEJAKE JAZYKY
		if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || 
		    Application.systemLanguage == SystemLanguage.ChineseTraditional ||
		    KonfigurujJoystickyNastaveni._androidTV || VR_System.MamVR () || Application.platform == RuntimePlatform.WebGLPlayer ||
		    Application.platform == RuntimePlatform.OSXWebPlayer ||	Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			zamkaniLitatkaNeni = true;
		}
		if (zamkaniLitatkaNeni == true)
		{
			ziskano = true;
			zamek.SetActive (false);
		}
		else
		{
			NastavTlacitkoZiskani ();
		}
	}
	
	public void NastavTlacitkoZiskani ()
	{
		klicLitatka = this.gameObject.name;
		// A stored 1 sets ziskano. Any other value leaves the Inspector value, so an item already
		// marked ziskano stays unlocked.
		if (EncryptedPlayerPrefs.GetInt (klicLitatka) == 1)
		{
			ziskano = true;
		}
		if (ziskano)
		{
			zamek.SetActive (false);
		}
		else
		{
			zamek.SetActive (true);
		}
	}
}
