/*
 * Runs a given Button's onClick listeners from code, as if it were clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIVolejOnClickTlacitka : MonoBehaviour {

	public void Proved(Button tlacitko)
	{
		tlacitko.onClick.Invoke();
	}
}
