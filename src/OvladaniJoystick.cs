/*
 * Each frame sums the outputs of whichever touch, keyboard and mouse sources are assigned and
 * clamps each axis to [-1, 1]. The deaktivuj flags and both speeds here are read by those source
 * components.
 */
using UnityEngine;


public class OvladaniJoystick : MonoBehaviour
{	

	//kontrolers
	[Header("Vysledek")]
	public bool deaktivujX;
	public bool deaktivujY;

	[Space(10)]
	public Vector2 vysledekJoysticku;
	[Header("Komponenty")]
	public OvladaniJoystickTouch ovladaniJoystickTouch;
	public OvladaniJoystickKlavesy ovladaniJoystickKlavesy;
	public OvladaniJoystickMys ovladaniJoystickMys;

	[Space(10), Range(0, 30)]
	public float vysledekJoystickuRychlost = 16;
	[Range(0, 30)]
	public float vysledekJoystickuRychlostVraceni = 5;

	void Update()
	{	
		
		vysledekJoysticku = Vector2.zero;


		if(ovladaniJoystickTouch != null)
		vysledekJoysticku += ovladaniJoystickTouch.vysledekJoysticku;

		if(ovladaniJoystickKlavesy != null)
		vysledekJoysticku += ovladaniJoystickKlavesy.vysledekJoysticku;

		if(ovladaniJoystickMys != null)
		vysledekJoysticku += ovladaniJoystickMys.vysledekJoysticku;


		// Clamping per axis lets a diagonal reach (1, 1), length about 1.41.
		vysledekJoysticku = new Vector2(Mathf.Clamp(vysledekJoysticku.x,-1,1), 
										Mathf.Clamp(vysledekJoysticku.y,-1,1));
			
	}
}
