/*
 * Turns the named input axes into a smoothed joystick vector that OvladaniJoystick adds to its
 * total. Each frame it reads a target, zeroing axes disabled on the sibling OvladaniJoystick, then
 * eases toward it, or back to zero when input is idle.
 */
using UnityEngine;

[RequireComponent(typeof(OvladaniJoystick))]
public class OvladaniJoystickKlavesy : MonoBehaviour
{	
	[Header("Vysledek")]
	[Tooltip("Nacitam pak od jinud [-1..1], pouze pro cteni")]
	public Vector2 vysledekJoysticku;

	Vector2 hledanyVysledekJoysticku;

	bool nastavJoystick;
	bool vratJoystick;

	OvladaniJoystick ovladaniJoystick;

	[Header("Nastaveni")]
	public string horizontal = "Horizontal";
	public string vertical = "Vertical";

	void Start()
	{
		ovladaniJoystick = GetComponent<OvladaniJoystick>();
	}

	void Update()
	{
		KlavesoveOvladani();
		NastaveniHodnotJoysticku();				
	}

	void KlavesoveOvladani()
	{
		hledanyVysledekJoysticku = new Vector2(	Input.GetAxis(horizontal), 
												Input.GetAxis(vertical));
		

		if(ovladaniJoystick.deaktivujX)
		hledanyVysledekJoysticku.x = 0;
		if(ovladaniJoystick.deaktivujY)
		hledanyVysledekJoysticku.y = 0;

		if(hledanyVysledekJoysticku.magnitude > 0)
		{
		nastavJoystick = true;
		vratJoystick = false;
		}
		else
		{
		nastavJoystick = false;
		vratJoystick = true;
		}


	}


	void NastaveniHodnotJoysticku()
	{

		if(nastavJoystick)
		{
		// Lerp by deltaTime times speed closes a fixed share of the gap each frame: speed 16 at 60
		// fps covers about 27%; a factor above 1 is clamped to 1.
		vysledekJoysticku = Vector2.Lerp(vysledekJoysticku, hledanyVysledekJoysticku, 
											Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlost);
		}
		else 
		if(vratJoystick)
		{
		vysledekJoysticku = Vector2.Lerp(vysledekJoysticku, 
										Vector2.zero, 
										Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlostVraceni);

			// Snapping below 0.001 ends the return with exactly zero instead of shrinking forever.
			if(vysledekJoysticku.magnitude < 0.001f)
			{
			vratJoystick = false;
			vysledekJoysticku = Vector2.zero;
			}
		}
	}
}
