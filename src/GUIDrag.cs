using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Touch area of the aircraft carousel. It only records the result of the gesture; the scene's
/// EventTrigger on the same object then calls Engine.ZmenaLitatka (drag end) or
/// Engine.PlayNaZmeneLitatka (click), which read vyslednaStrana and reset it.
/// </summary>
public class GUIDrag : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler {

	public enum VyslednaStrana
	{
		Nic,
		Leva,
		Prava,
		Tap,
	}

	[HideInInspector]
	public VyslednaStrana vyslednaStrana = VyslednaStrana.Nic;

	/// <summary>
	/// Horizontal distance in pixels a drag has to cover to count as a swipe.
	/// </summary>
	public float minimalniVzdalenost = 50f;

	public void ResetVysledku()
	{
		vyslednaStrana = VyslednaStrana.Nic;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		vyslednaStrana = VyslednaStrana.Nic;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// Only the horizontal part counts. Moving the finger left brings the next aircraft in.
		float posun = eventData.position.x - eventData.pressPosition.x;

		if(posun <= -minimalniVzdalenost)
		{
			vyslednaStrana = VyslednaStrana.Leva;
		}
		else if(posun >= minimalniVzdalenost)
		{
			vyslednaStrana = VyslednaStrana.Prava;
		}
		else
		{
			vyslednaStrana = VyslednaStrana.Nic;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		vyslednaStrana = VyslednaStrana.Tap;
	}
}
