using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Posila vlastni udalosti do Unity Analytics.
/// </summary>
public class UnityAnalytics_moje : MonoBehaviour
{
	/// <summary>
	/// One event with two values, for example the aircraft name and the score at the end of a run.
	/// </summary>
	public void Udalost (string nazev, string klic1, object hodnota1, string klic2, object hodnota2)
	{
		Dictionary<string, object> data = new Dictionary<string, object> ();
		data [klic1] = hodnota1;
		data [klic2] = hodnota2;

		Analytics.CustomEvent (nazev, data);
		print ("Analytics: Udalost " + nazev);
	}
}
