/*
 * Makes the mouse act as a joystick: the cursor offset from screen center maps to [-1, 1] per
 * axis. Mouse control switches on when the pointer moves faster than aktivacniPosun and off after
 * casDeaktivace seconds without such movement or on any key press; the value then eases back to
 * zero. Easing uses the sibling OvladaniJoystick speeds.
 */
using UnityEngine;

[RequireComponent(typeof(OvladaniJoystick))]
public class OvladaniJoystickMys : MonoBehaviour
{	

	[Header("Vysledek")]
	[Tooltip("Nacitam pak od jinud [-1..1], pouze pro cteni")]
	public Vector2 vysledekJoysticku;

	Vector2 hledanyVysledekJoysticku;

	float pocitadloPosunuMysi;
	float posunMysi;


	bool mysOvladani;
	bool nastavJoystick;
	bool vratJoystick;

	int sirkaObrazu;
	int vyskaObrazu;

	float x;
	float y;


	

	[Header("Nastaveni")]
	[Tooltip("O kolik musim posunout mys, aby se aktivovalo"), Range(0f,5f)]
	public float aktivacniPosun = 0.1f;


	[Tooltip("Jak dlouho se nesmi hybat mysi, aby se deaktivovala"),Range(0f,5f)]
	public float casDeaktivace = 2;

	OvladaniJoystick ovladaniJoystick;
	void Start()
	{
		ovladaniJoystick = GetComponent<OvladaniJoystick>();
		sirkaObrazu = Screen.width;
		vyskaObrazu = Screen.height;
	}

	void Update()
	{
		MysOvladani();
		NastaveniHodnotJoysticku();
	}


	void MysOvladani()
	{
		// Per-frame movement is the axis delta times deltaTime, scaled by 100 before the threshold
		// test.
		posunMysi = new Vector2(Input.GetAxis("Mouse X") * Time.deltaTime,
								Input.GetAxis("Mouse Y") * Time.deltaTime).magnitude * 100;

		if(posunMysi > aktivacniPosun)
		{
			mysOvladani = true;
			pocitadloPosunuMysi = casDeaktivace;

			nastavJoystick = true;
			vratJoystick = false;
		}
		else
		{
			pocitadloPosunuMysi -= Time.deltaTime;

			if(pocitadloPosunuMysi <= 0 || Input.anyKeyDown)
			if(mysOvladani)
			{
			mysOvladani = false;
			nastavJoystick = false;
			vratJoystick = true;
			}
		}


		if(mysOvladani)
		{
		if(ovladaniJoystick.deaktivujX)
		x = 0;
		else
		x = ((Input.mousePosition.x / sirkaObrazu) - 0.5f) * 2;

		if(ovladaniJoystick.deaktivujY)
		y = 0;
		else
		y = ((Input.mousePosition.y / vyskaObrazu) - 0.5f) * 2;


		// While mouse control is off the old target stays but is not used, since nastavJoystick is
		// false.
		hledanyVysledekJoysticku = new Vector2 (x,y);
		}
	}

	void NastaveniHodnotJoysticku()
	{

		if(nastavJoystick)
		{
		vysledekJoysticku = Vector2.Lerp(vysledekJoysticku, hledanyVysledekJoysticku, 
											Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlost);
		}
		else 
		if(vratJoystick)
		{
		vysledekJoysticku = Vector2.Lerp(vysledekJoysticku, 
										Vector2.zero, 
										Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlostVraceni);

			if(vysledekJoysticku.magnitude < 0.001f)
			{
			vratJoystick = false;
			vysledekJoysticku = Vector2.zero;
			}
		}
	}
}
