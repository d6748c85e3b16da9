/*
 * Drives the player craft. While the game runs, the transform bobs with sine levitation. Before
 * aktivni is set, its x position eases toward a target that PosunLitatko shifts. Once aktivni is
 * true, it does four things: smooths the animator parameters toward engine.animaceX and
 * engine.animaceY, ties audio pitch to those inputs, ends the game on Escape, and ends it on
 * entering any trigger not tagged Past, Body or KameraChovani. Ending the game hands the Rigidbody
 * to gravity, pushes it with an explosion force and calls engine.KonecHry, all guarded by
 * engine.konecHry.
 */
using UnityEngine;

public class Litatko : MonoBehaviour {

	[Header ("Aktivace")]
	public bool aktivni;

	[Header ("Animace")]
	public float rychlostZataceni = 40f;
	public float rychlostNabehuAnimace = 2f;

	[Header ("Levitace")]
	public bool levitaceVyskova = true;
	public float levitaceAmplituda = 1;
	public float levitaceRychlost = 4f;
	[Space (10)]
	public bool levitaceDopredna;
	public float levitaceAmplitudaDopredna = 1;
	public float levitaceRychlostDopredna = 4f;
	[Space (10)]
	public Engine engine;
	public Transform kameraPozice;


	//Moje promenny
	private float animaceStrana;
	private float animaceVyska;
	private Pasti pasti;
	private Rigidbody rb;
	private AudioSource au;
	private Animator animator;
	[HideInInspector]
	public Transform tr;
	private float kamPosunout;
	private float animovanyPosun;

	void Awake ()
	{
		rb = GetComponent<Rigidbody> ();
		au = GetComponent <AudioSource> ();
		tr = transform;
		kamPosunout = tr.position.x;
		animovanyPosun = kamPosunout;
		animator = GetComponentInChildren<Animator> ();
		pasti = engine.GetComponent<Pasti> ();
	}

	void Update ()
	{
		if (!engine.konecHry)
		{
			if (levitaceVyskova)
			{
				// Multiplying by Time.deltaTime makes the sine a per-frame speed, so the offset
				// swings around the start height instead of drifting away.
				tr.Translate (0f, Mathf.Sin(Time.time * levitaceRychlost) * levitaceAmplituda * Time.deltaTime, 0f);
			}
			if (levitaceDopredna)
			{
				tr.Translate (0, 0, Mathf.Sin(Time.time * levitaceRychlostDopredna) * levitaceAmplitudaDopredna * Time.deltaTime);
			}
		}

		//POSOUVANI LITATKA NA ZACATKU ANIMACE
		if (!aktivni)
		{
			// Exponential ease: each frame covers 4 × deltaTime of the remaining gap, e.g. about
			// 0.067 of it at 60 fps.
			animovanyPosun = Mathf.Lerp (animovanyPosun, kamPosunout, Time.deltaTime * 4);
			tr.position = new Vector3 (animovanyPosun, transform.position.y, transform.position.z);
		}
		else
		{
			//ANIMACE NAKLANENI NA MOBILECH
			animaceStrana = Mathf.MoveTowards (animaceStrana, engine.animaceX, rychlostNabehuAnimace * Time.deltaTime);
			// MoveTowards caps the change at rychlostNabehuAnimace per second; with the default 2,
			// going from 0 to 1 takes 0.5 s.
			animaceVyska = Mathf.MoveTowards (animaceVyska, engine.animaceY, rychlostNabehuAnimace * Time.deltaTime);

			// When the pasti flag is set, only the value sent to the animator is negated; the
			// smoothed value keeps its sign.
			if (pasti.pretocJoystickHorizontalne)
			{
				animator.SetFloat ("Strana", (animaceStrana * -1f));
			}
			else
			{
				animator.SetFloat ("Strana", animaceStrana);
			}

			if (pasti.pretocJoystickVertikalne)
			{
				animator.SetFloat ("Vyska", (animaceVyska * -1f));
			}
			else
			{
				animator.SetFloat ("Vyska", animaceVyska);
			}
			
			//POD ZVUK
			au.pitch = 0.8f + ((Mathf.Abs(engine.animaceX) + Mathf.Abs(engine.animaceY)) * 0.8f);

			//ESC
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				UkonciHru ();
				print ("Koncim hru ESC");
			}
		}
	}

	private void UkonciHru ()
	{
		if (!engine.konecHry)
		{
			rb.isKinematic = false;
			rb.useGravity = true;
			// The explosion center lies 2 units along world forward with radius 2, which pushes
			// the craft toward world -z once gravity is on.
			rb.AddExplosionForce (400, transform.position + Vector3.forward * 2f, 2f);

			//KONEC HRY
			engine.KonecHry ();
			// A trigger collider takes part in no physical collisions, so this lets the falling
			// craft hit things instead of only firing OnTriggerEnter.
			GetComponent<Collider> ().isTrigger = false;
		}
	}

	public void PosunLitatko (int posun, bool animace)
	{
		// kamPosunout is the eased target. With animace false, the displayed position also jumps
		// by posun at once and skips the Lerp.
		kamPosunout -= posun;
		if (!animace)
		{
			animovanyPosun -= posun;
			tr.position = new Vector3 (animovanyPosun, transform.position.y, transform.position.z);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (aktivni)
		{
			if (other.tag == "Past")
			{
				Bonus bonus = other.GetComponent<Bonus>();
				// Setting bonusSebran makes repeated contacts with the same object count only
				// once.
				if (!bonus.bonusSebran)
				{
					bonus.bonusSebran = true;
					pasti.AktivujNahodnouPast ();
				}
			}
			else if (other.tag == "Body")
			{
				Bonus bonus = other.GetComponent<Bonus>();
				if (!bonus.bonusSebran)
				{
					bonus.bonusSebran = true;
					engine.bonusoveBody += 100;
				}
			}
			else if (other.tag != "KameraChovani")
			{
				UkonciHru ();
			}
		}
	}
}
