/*
 * Keeps a best score in EncryptedPlayerPrefs and shows it in UI texts. Start can build the prefs
 * key from the scene name plus a postfix, then shows the stored best in game. After a game,
 * PorovnejNejlepsiSkore shows the current score, compares it with the stored best in the chosen
 * direction, stores a record and sets a plain PlayerPrefs flag. The decimal-places setting picks
 * int or float storage and the format of every shown value.
 */
using UnityEngine;

public class NejlepsiSkoreManager : MonoBehaviour
{

	[Header("Nastaveni")]
	public NejlepsiSkoreTyp nejlepsiSkoreTyp;
		
	public enum NejlepsiSkoreTyp
	{
		VetsiJeLepsi,
		MensiJeLepsi
	}

	[Tooltip("0 je int")]
	[Range(0,4)]
	public int pocetDesetinnychMist; 

	[Tooltip("Jmeno player prefs klice bude generovano automaticky")]
	[Space(10)]
	public bool automatickyPlayerPrefs;
	[Header("Komponenta ingame")]
	public UnityEngine.UI.Text textNejlepsiSkoreInGame;
	[Header("Komponenty po hre")]
	public UnityEngine.UI.Text textSoucasneSkore;
	public UnityEngine.UI.Text textNejlepsiSkore;

	[Header("Player prefs klic")]
	public string encryptedPlayerPrefsSkore = "nejlepsiSkore";
	public bool nazevLevelu = true;
	public string postfix = "_skore";

	[Header("Spoustec poslani na server")]
	[Tooltip("Pouziva Skore Manager, at vi jestli padl rekord a posle na server")]
	public bool pouzijSpoustec = true;
	/// <summary>
	/// Key of the flag set to 1 whenever a score is saved; this class never clears it.
	/// </summary>
	private string spoustecPoslani = "nejlepsiSkore_odesli";


	[Header("Texty ingame")]
	public string napisNejlepsiSkoreInGame = "YOUR BEST<br>";

	[Header("Texty po hre")]	
	public string napisSoucasneSkore = "YOUR SCORE<br>";
	public string napisNejlepsiSkore = "BEST<br>";
	public string napisPadloNejlepsiSkore = "NEW BEST SCORE<br>";

	
	public bool PorovnejNejlepsiSkore(int skore)
	{
		return PorovnaniSkore(skore);
	}

	public bool PorovnejNejlepsiSkore(float skore)
	{
		return PorovnaniSkore(skore);
	}


	public float VratNejlepsiSkore()
	{	
		// Reads must match how NastavNejlepsiSkore wrote the value: int with zero places, float
		// otherwise.
		if(pocetDesetinnychMist == 0)
		return EncryptedPlayerPrefs.GetInt(encryptedPlayerPrefsSkore);

		return Zaokrouhli(EncryptedPlayerPrefs.GetFloat(encryptedPlayerPrefsSkore), 
							pocetDesetinnychMist);
	}

void Start()
{
	if(automatickyPlayerPrefs)
	{
		encryptedPlayerPrefsSkore = string.Empty;
		if(nazevLevelu)
		{
		encryptedPlayerPrefsSkore = Application.loadedLevelName;
		}
		encryptedPlayerPrefsSkore += postfix;
	}

	if(textNejlepsiSkoreInGame != null)
	{
		float skore = VratNejlepsiSkore();
		// A best of 0 or less is treated as no record, so the label is cleared instead of showing
		// 0.
		if(skore > 0)
		textNejlepsiSkoreInGame.text = napisNejlepsiSkoreInGame.Replace("<br>","\n") + skore.ToString("F" + pocetDesetinnychMist);
		else
		textNejlepsiSkoreInGame.text = string.Empty;

	}
}

	bool PorovnaniSkore(float skore)
	{
		if(textSoucasneSkore != null)
		{
		textSoucasneSkore.text = napisSoucasneSkore.Replace("<br>","\n") + 
						Zaokrouhli(skore, pocetDesetinnychMist).ToString("F" + pocetDesetinnychMist);
		}

		float nejlepsiSkore = VratNejlepsiSkore();
		bool padlJeRekord = false;

		if(nejlepsiSkoreTyp == NejlepsiSkoreTyp.VetsiJeLepsi)
		{
			if(skore > nejlepsiSkore)
			padlJeRekord = true;
		}

		else if(nejlepsiSkoreTyp == NejlepsiSkoreTyp.MensiJeLepsi)
		{
			if(skore < nejlepsiSkore)		
			padlJeRekord = true;
		}

		// A best of exactly 0 counts as no record: the score is stored whatever its value but
		// false is returned. With MensiJeLepsi this is what admits a first positive score, since
		// 12.5 < 0 is false.
		if(nejlepsiSkore == 0)
		{
		if(textNejlepsiSkore != null)
		textNejlepsiSkore.text = string.Empty;
		NastavNejlepsiSkore(skore);
		print("NSM: zadny predchozi rekord");
		}
		else
		{
			if(padlJeRekord)
			{	
				if(textNejlepsiSkore != null)
				textNejlepsiSkore.text = napisPadloNejlepsiSkore.Replace("<br>","\n"); 

				NastavNejlepsiSkore(skore);	
				
				print("NSM: padl novy rekord");
				return true;
			}
			else
			{
				if(textNejlepsiSkore != null)
				textNejlepsiSkore.text = napisNejlepsiSkore.Replace("<br>","\n") + nejlepsiSkore.ToString("F" + pocetDesetinnychMist);
			}


		}
	return false;
	}
	

	void NastavNejlepsiSkore(float skore)
	{		
		if(pouzijSpoustec)
		PlayerPrefs.SetInt(spoustecPoslani, 1);
		
		if(pocetDesetinnychMist == 0)
		EncryptedPlayerPrefs.SetInt(encryptedPlayerPrefsSkore, (int) skore);
		else
		EncryptedPlayerPrefs.SetFloat(encryptedPlayerPrefsSkore, skore);
	}

	float Zaokrouhli(float hodnota, int pocetMist)
	{				
		// Math.Round rounds midpoints to even by default, so 2.5 at 0 places gives 2.
		return (float) System.Math.Round(hodnota, pocetMist);
	}
}
