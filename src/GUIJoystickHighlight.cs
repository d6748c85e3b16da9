/*
 * Moves the EventSystem's current selection so a joystick can drive UI navigation, either at once
 * or after a delay run as a coroutine. When highlightSoucasnemuObjektu is set, OnEnable selects
 * this component's own GameObject and picks the delayed path whenever cekani is above zero. With
 * provedJednou, only the first selection change made by this instance takes effect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

////////// Script slouzi pro highlightovani objektu v GUI pomoci Joysticku //////////

public class GUIJoystickHighlight : MonoBehaviour {

	[Space(10)]
	public string popis;

	[Header("Nastaveni")]
	[Tooltip("Provede jenom jednou, dokud znova nenactu scenu")]
	public bool provedJednou;
	[Tooltip("Vybere soucasny objekt")]
	public bool highlightSoucasnemuObjektu;
	[Range(0f, 10f)]
	public float cekani;

	/// <summary>
	/// Set by every applied selection change and never reset, so with provedJednou it blocks all
	/// later changes for the life of this instance.
	/// </summary>
	private bool provedeno;

	////////// PUBLIC //////////

	public void ZrusHighlightOkamzite()
	{
		if(!provedJednou || !provedeno)
		{ 
			// Passing null clears the selection, leaving no UI element highlighted.
			EventSystem.current.SetSelectedGameObject(null);
			provedeno = true; 
		}
	}

	public void ZmenHighlightOkamzite(GameObject objekt)
	{
		if(!provedJednou || !provedeno)
		{ 
			EventSystem.current.SetSelectedGameObject(objekt);
			provedeno = true;
		}
	}

	/// <summary>
	/// provedeno is checked only after the wait, so several pending calls can be started; with
	/// provedJednou only the first to finish applies.
	/// </summary>
	public void ZmenHighlightCekej(GameObject objekt)
	{
		StartCoroutine(ZmenHighlightCoroutine(objekt));
	}

	////////// PRIVATE //////////
	private void OnEnable()
	{
		if(highlightSoucasnemuObjektu)
		{
			GameObject go = gameObject;
			if(cekani > 0f)
			{
				ZmenHighlightCekej(go);
			}
			else
			{
				ZmenHighlightOkamzite(go);
			}
		}
	}

	private IEnumerator ZmenHighlightCoroutine(GameObject objekt)
	{
		yield return new WaitForSeconds(cekani);

		if(!provedJednou || !provedeno)
		{ 
			EventSystem.current.SetSelectedGameObject(objekt);
			provedeno = true;
		}
	}
}
