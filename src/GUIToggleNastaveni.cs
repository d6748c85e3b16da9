/*
 * Keeps a UI Toggle and an int PlayerPrefs entry (1 on, 0 off) in step. OnEnable and NastavStav
 * push the stored value into the toggle, and Proved writes the toggle's state back.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIToggleNastaveni : MonoBehaviour {

	[Header("Komponenty")]
	public Toggle toggle;
	/// <summary>
	/// Setting isOn raises the toggle's onValueChanged, so this stays false while the toggle is
	/// updated from code, and Proved ignores those events; it is also false until the first update.
	/// </summary>
	private bool muzuToggle;

	[Header("Nastaveni")]
	public bool nactiStavTogglu = true;
	public string playerPrefsKey = "keyPlayerPrefs";

	public void Proved()
	{
		if(muzuToggle)
		{
			//Aktualizuj player prefs
			if(toggle.isOn)
			{
				PlayerPrefs.SetInt(playerPrefsKey, 1);
				print("GUI: Zapinam toggle: " + playerPrefsKey);
			}
			else
			{
				PlayerPrefs.SetInt(playerPrefsKey, 0);
				print("GUI: Vypinam toggle: " + playerPrefsKey);
			}
		}
	}

	public void NastavStav(bool stav)
	{
		if(stav)
		{
			PlayerPrefs.SetInt(playerPrefsKey, 1);
		}
		else
		{
			PlayerPrefs.SetInt(playerPrefsKey, 0);
		}
		AktualizujStavTogglu();
	}

	/// <summary>
	/// A missing key reads as 0, so this returns false until something stores 1.
	/// </summary>
	public bool VratToggleNastaveni()
	{
		if(PlayerPrefs.GetInt(playerPrefsKey) == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void AktualizujStavTogglu()
	{
		muzuToggle = false;
		//Nastav stav Togglu podle hodnoty
		if(nactiStavTogglu)
		{
			// With nactiStavTogglu off, the toggle keeps whatever state it had, but Proved is
			// still enabled afterwards.
			if(PlayerPrefs.GetInt(playerPrefsKey) == 1)
			{
				toggle.isOn = true;
			}
			else
			{
				toggle.isOn = false;
			}
		}
		muzuToggle = true;
	}

	private void OnEnable()
	{
		AktualizujStavTogglu();
	}
		
}
