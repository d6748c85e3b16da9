/*
 * Runs timed handicaps. AktivujNahodnouPast picks one of six effects at random, sets the matching
 * flags and a 5-second timer, and adds one to the achievement counter. Update counts that single
 * timer down. While any flag is set, it animates the HUD icon; it applies the zoom and skull
 * effects itself, and it clears each flag and hides the icon when the timer reaches zero. Awake
 * picks the desktop or device set of HUD widgets, and Start then resets the icon, so that order is
 * required.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pasti : MonoBehaviour 
{
	[Space(10)]
	public bool pretocJoystickHorizontalne;
	public bool pretocJoystickVertikalne;
	public bool zoom;
	public bool lebka;
	public bool rychlyLet;
	public EngineAchievementy engineAchievementy;
	[Header("Komponenty Zarizeni")]
	public RawImage pastIkonkaPodkladZarizeni; // Cara okolo
	public Image pastIkonkaZarizeni; // Rustici cara
	public GameObject pastLebkaZarizeni;
	[Header("Komponenty Desktop")]
	public RawImage pastIkonkaPodkladDesktop; // Cara okolo
	public Image pastIkonkaDesktop; // Rustici cara
	public GameObject pastLebkaDesktop;
	[HideInInspector] public RawImage pastIkonkaPodklad; // Cara okolo
	[HideInInspector] public Image pastIkonka; // Rustici cara
	[HideInInspector] public GameObject pastLebka;
	private float pastCas;
	private float pastCasPocatecni;
	private GUIZmenaOrientace zmenaOrientace;
	private Camera kamera;
	[Tooltip("-1 deaktivuje vynuceni, funguje jenom v editoru")]
	[Header("Pasti")]
	public int debugVynutPast = -1;


	public void AktivujNahodnouPast()
	{
		// The int overload excludes 6, so cases 0 to 5 each have a one-in-six chance. Case 3 sets
		// both joystick flips.
		int nahodnaPast = Random.Range (0, 6);
		switch (nahodnaPast) 
		{
			case 0:
				pretocJoystickHorizontalne = true;
				break;
			case 1:
				pretocJoystickVertikalne = true;
				break;
			case 2:
				zoom = true;
				break;
			case 3:
				pretocJoystickVertikalne = true;
				pretocJoystickHorizontalne = true;
				break;
			case 4:
				lebka = true;
				break;
			case 5:
				rychlyLet = true;
				break;
		}
		// All flags share one timer. A new trap during an active one resets the timer to 5, and
		// both traps then end together.
		pastCas = 5;
		pastCasPocatecni = pastCas;
		engineAchievementy.pocetPasti++;
	}

	void Awake()
	{
		if (KonfigurujJoystickyNastaveni.MamDesktop ()) 
		{
			pastIkonkaPodklad = pastIkonkaPodkladDesktop;
			pastIkonka = pastIkonkaDesktop;
			pastLebka = pastLebkaDesktop;
		} else 
		{
			pastIkonkaPodklad = pastIkonkaPodkladZarizeni;
			pastIkonka = pastIkonkaZarizeni;
			pastLebka = pastLebkaZarizeni;
		}
	}

	void Start()
	{
		zmenaOrientace = FindObjectOfType<GUIZmenaOrientace> ();
		kamera = Camera.main;
		AnimaceKonec ();
	}

	void Update()
	{
		pastCas -= Time.deltaTime;
		// Clamped so the timer stays at 0 while no trap is running instead of going further
		// negative.
		pastCas = Mathf.Clamp (pastCas, 0, 100);
		if (pretocJoystickHorizontalne) 
		{
			AnimaceIkonky ();
			if (pastCas <= 0) 
			{
				pretocJoystickHorizontalne = false;
				AnimaceKonec ();
			}
		}
		if (pretocJoystickVertikalne) 
		{
			AnimaceIkonky ();
			if (pastCas <= 0) 
			{
				pretocJoystickVertikalne = false;
				AnimaceKonec ();
			}
		}
		if (zoom) 
		{
			AnimaceIkonky ();
			zmenaOrientace.detekujOrientaci = false;
			// The FOV is set every frame to 70% of the orientation script's current value, with
			// orientation detection switched off so it does not overwrite it. For example, 60
			// becomes 42.
			kamera.fieldOfView = zmenaOrientace.soucasneFOV * 0.7f;
			if (pastCas <= 0) 
			{
				zoom = false;
				zmenaOrientace.detekujOrientaci = true;
				AnimaceKonec ();
			}
		}
		if (lebka) 
		{
			AnimaceIkonky ();
			pastLebka.SetActive (true);
			if (pastCas <= 0) 
			{
				lebka = false;
				pastLebka.SetActive (false);
				AnimaceKonec ();
			}
		}
		if (rychlyLet) 
		{
			AnimaceIkonky ();
			if (pastCas <= 0) 
			{
				rychlyLet = false;
				AnimaceKonec ();
			}
		}
	}

	void AnimaceIkonky()
	{
		// The fill runs from 1 down to 0 as the timer drains; 2.5 s left of 5 gives 0.5.
		pastIkonka.fillAmount = pastCas / pastCasPocatecni;
		// PingPong of time times 2 over 1 makes the outline's alpha rise and fall once per second.
		pastIkonkaPodklad.color = new Color(pastIkonkaPodklad.color.r, pastIkonkaPodklad.color.g, pastIkonkaPodklad.color.b, Mathf.PingPong(Time.time*2f, 1f));
	}

	void AnimaceKonec()
	{
		pastIkonka.fillAmount = 0;
		pastIkonkaPodklad.color = new Color(pastIkonkaPodklad.color.r, pastIkonkaPodklad.color.g, pastIkonkaPodklad.color.b, 0);
	}
}
