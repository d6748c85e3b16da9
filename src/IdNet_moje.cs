using UnityEngine;
using IdNetService;

/// <summary>
/// Napojeni id.net tabulek: posila skore a zobrazuje nebo schovava tabulku.
/// </summary>
public class IdNet_moje : MonoBehaviour
{
	public void SchovejGUI ()
	{
		IdNet.HideLeaderboard ();
	}

	/// <summary>
	/// The score always goes into the table; the table is shown only when zobraz is set.
	/// </summary>
	public void PosliSkoreZobrazTabulku (int skore, bool zobraz, string tabulka)
	{
		print ("IdNet: Posilam skore " + skore + " do " + tabulka);
		IdNet.SubmitScore (tabulka, skore);

		if (zobraz) {
			IdNet.ShowLeaderboard (tabulka);
		}
	}
}
