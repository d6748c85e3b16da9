using UnityEngine;

/// <summary>
/// Creates popups from the prefabs under its own transform: a plain one that hides itself after
/// delkaTrvaniZobrazeni seconds and an OK one that waits for the player and then calls its metoda.
/// </summary>
public class DialogManager : MonoBehaviour {

	/// <summary>
	/// Called by DialogOkno.SchovejOkno when the popup closes.
	/// </summary>
	public delegate void Metoda();

	[Header("Prefaby")]
	public DialogOkno dialogPrefab;
	public DialogOkno okDialogPrefab;

	[Header("Nastaveni")]
	public float delkaTrvaniZobrazeni = 3f;

	/// <summary>
	/// Popup without an OK button; a touch, a mapped key or the delay closes it.
	/// </summary>
	public void ZobrazDialog(string text)
	{
		DialogOkno okno = VytvorOkno(dialogPrefab);
		okno.okDialog = false;
		okno.autoSchovej = true;
		okno.delkaTrvaniZobrazeni = delkaTrvaniZobrazeni;
		okno.metoda = null;
		okno.Zobraz(text);
	}

	public void ZobrazOkDialog(string text)
	{
		ZobrazOkDialog(text, null);
	}

	/// <summary>
	/// Popup with an OK button that stays until the player closes it; metoda (may be null) runs
	/// when it closes.
	/// </summary>
	public void ZobrazOkDialog(string text, Metoda metoda)
	{
		DialogOkno okno = VytvorOkno(okDialogPrefab);
		okno.okDialog = true;
		okno.autoSchovej = false;
		okno.metoda = metoda;
		okno.Zobraz(text);
	}

	DialogOkno VytvorOkno(DialogOkno prefab)
	{
		DialogOkno okno = Instantiate(prefab);
		// false keeps the prefab's local layout, so the popup sits in the manager's canvas as designed.
		okno.transform.SetParent(transform, false);
		return okno;
	}
}
