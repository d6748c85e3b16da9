/*
 * Moves one obstacle vehicle and reacts to what it meets. Start picks a speed and two probe
 * segments by smer. Every 0.2 s TestNecoJeVCeste casts those probes, and Update moves the object
 * along local -Y, or slowly along local +Z while the way is blocked. Touching the player or
 * another Enemy stops the scripted motion and hands the body to physics. Touching the camera
 * volume in the trailing view fades the vehicle out.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public enum Smer
	{
		Zepredu,
		Zleva,
		Zprava
	}

	public Smer smer;
	public Rigidbody rb;
	public Collider col;
	public GameObject svetla;
	public Material pruhlednyEnemy;
	public MeshRenderer meshRenderer;

	[HideInInspector]
	public float rychlost;

	RaycastHit hitInfo;
	bool necoJeVceste;
	bool rychlostPrevzata;
	Transform tr;
	Vector3 testLevyStart;
	Vector3 testLevyEnd;
	Vector3 testPravyStart;
	Vector3 testPravyEnd;
	bool animujPruhlednost;

	public PrehrejNahodnyZvuk zvukPadu;

	/// <summary>
	/// Cleared by NarazEnemaka; while false, Update no longer translates the object.
	/// </summary>
	bool let = true;
	float alfa = 1f;

	void Start ()
	{
		if (ZmenaProstredi.svetlaAut) {
			svetla.SetActive (true);
		} else {
			svetla.SetActive (false);
		}

		tr = transform;

		// The probe offsets are added to the world position without rotation. Each pair is two
		// parallel segments 0.8 apart, running from 1.5 to 3 units out and rising 1.2. They lie
		// along -Z for Zepredu, +X for Zleva and -X for Zprava.
		switch (smer) {
		case Smer.Zepredu:
			rychlost = Random.Range (8f, 22f);
			testLevyStart = new Vector3 (-0.4f, 0, -1.5f);
			testLevyEnd = new Vector3 (-0.4f, 1.2f, -3f);
			testPravyStart = new Vector3 (0.4f, 0, -1.5f);
			testPravyEnd = new Vector3 (0.4f, 1.2f, -3f);
			break;
		case Smer.Zleva:
			rychlost = Random.Range (6f, 8f);
			testLevyStart = new Vector3 (1.5f, 0, -0.4f);
			testLevyEnd = new Vector3 (3f, 1.2f, -0.4f);
			testPravyStart = new Vector3 (1.5f, 0, 0.4f);
			testPravyEnd = new Vector3 (3f, 1.2f, 0.4f);
			break;
		case Smer.Zprava:
			rychlost = Random.Range (6f, 8f);
			testLevyStart = new Vector3 (-1.5f, 0, -0.4f);
			testLevyEnd = new Vector3 (-3f, 1.2f, -0.4f);
			testPravyStart = new Vector3 (-1.5f, 0, 0.4f);
			testPravyEnd = new Vector3 (-3f, 1.2f, 0.4f);
			break;
		}

		// Probes run five times a second rather than every frame. The 20 s Destroy removes every
		// vehicle whether or not it ever hits something.
		InvokeRepeating ("TestNecoJeVCeste", 0, 0.2f);
		Destroy (gameObject, 20);
	}

	void TestNecoJeVCeste ()
	{
		necoJeVceste = Physics.Linecast (tr.position + testLevyStart, tr.position + testLevyEnd, out hitInfo);

		if (!necoJeVceste) {
			necoJeVceste = Physics.Linecast (tr.position + testPravyStart, tr.position + testPravyEnd, out hitInfo);
		}

		if (necoJeVceste) {
			Transform objektVceste = hitInfo.transform;

			// Only the first Enemy found in the way sets the speed, to 80% of that Enemy's speed;
			// a blocker at 15 gives 12. Later blockers leave it unchanged.
			if (!rychlostPrevzata) {
				if (objektVceste.tag == "Enemy") {
					rychlost = objektVceste.GetComponent<Enemy> ().rychlost * 0.8f;
					rychlostPrevzata = true;
				}
			}

			// Player and camera-volume hits are cleared here, so they never slow the vehicle.
			if (objektVceste.tag == "Player" || objektVceste.tag == "KameraChovani") {
				necoJeVceste = false;
			}
		}
	}

	void Update ()
	{
		if (let) {
			switch (smer) {
			case Smer.Zepredu:
				if (necoJeVceste) {
					// All three cases of the switch behave the same way. A blocked vehicle moves
					// along local +Z at 20% of its speed instead of along local -Y.
					tr.Translate (0, 0, rychlost * Time.deltaTime * 0.2f);
				} else {
					tr.Translate (0, -rychlost * Time.deltaTime, 0);
				}			
				break;
			case Smer.Zleva:
				if (necoJeVceste) {
					tr.Translate (0, 0, rychlost * Time.deltaTime * 0.2f);
				} else {
					tr.Translate (0, -rychlost * Time.deltaTime, 0);
				}			
				break;
			case Smer.Zprava:
				if (necoJeVceste) {
					tr.Translate (0, 0, rychlost * Time.deltaTime * 0.2f);
				} else {
					tr.Translate (0, -rychlost * Time.deltaTime, 0);
				}			
				break;
			}
		}

		if (animujPruhlednost) {
			// Alpha falls by 3 per second, so it goes from 1 to 0 in about a third of a second.
			alfa -= Time.deltaTime * 3;
			meshRenderer.material.color = new Color (1, 1, 1, alfa);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {

			NarazEnemaka ();
			// NarazEnemaka has just made the body non-kinematic, so the explosion force centred on
			// the player, with radius 2, can push it.
			rb.AddExplosionForce (100f, GameObject.FindWithTag ("Player").transform.position, 2);

		} else if (other.tag == "Enemy") {

			NarazEnemaka ();

		} else if (!ChovaniKamery.kameraKabina && other.tag == "KameraChovani") {

			// This runs only outside the cockpit view. It swaps in the transparent material and
			// starts the fade in Update.
			meshRenderer.material = pruhlednyEnemy;
			animujPruhlednost = true;

		}
	}

	void NarazEnemaka ()
	{
		// Stops the scripted motion and probing, and turns the trigger into a solid non-kinematic
		// body so physics takes over. The fall sound plays on each call.
		let = false;
		rb.isKinematic = false;
		col.isTrigger = false;
		zvukPadu.Proved ();
		CancelInvoke ("TestNecoJeVCeste");
	}
}
