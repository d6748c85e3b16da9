/*
 * Makes the new-game notice sway sideways, while SelfPromoManager sets its font and size.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelfPromoOznameni : MonoBehaviour {
	public Text text;
	private RectTransform rt;
	public float rychlostAnimace = 6;
	public float rozsahAnimace = 1;

	void Start(){
		rt = GetComponent<RectTransform>();
	}

	void Update(){
		float synus = Mathf.Sin(Time.time * rychlostAnimace) * rozsahAnimace;
		// Adds the sine to the current x each frame, so the offset builds up from frame to frame
		// instead of being set from a fixed base.
		rt.localPosition = new Vector3(rt.localPosition.x + synus, rt.localPosition.y, rt.localPosition.z);
	}
	
}
