/*
 * Spawns obstacles in front of the player every 0.26 s, between the VytvarejEnemy and
 * VytvarejEnemyKonec calls that Engine makes at game start and game over. Each spawn searches for
 * a point whose lane toward the player is free of colliders. It then may add a trap, once the
 * score passes a threshold, and the body prefab by chance.
 */
using UnityEngine;

public class EnemyVytvor : MonoBehaviour
{
	[Header ("Enemaci")]
	public Transform[] enemy;

	public Transform past;
	[Header ("Pasti")]
	public int pastOdSkore = 300;
	public float pastSance = 0.08f;

	public Transform body;
	[Header ("Body")]
	public float bodySance = 0.02f;

	Transform tr;
	Transform player;
	/// <summary>
	/// This is a field, so a blocked result carries into the next Vytvarej call and makes that call
	/// start with a random position.
	/// </summary>
	bool necoJeVceste;
	Engine engine;

	void Start ()
	{
		tr = transform;
		engine = GameObject.FindWithTag ("Engine").GetComponent<Engine> ();
	}

	public void VytvarejEnemy ()
	{
		// The player is looked up when spawning starts, after Engine.Play has tagged the chosen
		// plane Player. Vytvarej reads its position.
		player = GameObject.FindWithTag ("Player").transform;
		InvokeRepeating ("Vytvarej", 0, 0.26f);
	}

	public void VytvarejEnemyKonec ()
	{
		CancelInvoke ("Vytvarej");
	}

	void Vytvarej ()
	{
		Transform vytvorit = enemy [Random.Range (0, enemy.Length)];
		Vector3 pozice = Vector3.zero;
		int limit = 0;
		float dalkaBoku = 1;
		float dalkaDopredu = 58;

		// When not blocked, a try uses the player's x and y at the spawner's z. After a block, it
		// tries the spawner position shifted by whole units from -5 to 4. Five parallel 58-unit
		// lines toward -Z (centre, x ± 1, y + 0.5, y + 1) must all be clear. Any hit retries, up
		// to 500 attempts.
		do {
			limit++;

			if (limit > 500) {
				break;
			}

			if (!necoJeVceste) {
				pozice = new Vector3 (player.position.x, player.position.y, tr.position.z);
			} else {
				pozice = tr.position + new Vector3 (Random.Range (-5, 5), Random.Range (-5, 5), 0);
			}

			// kontroluju v kousku blizko mozny vytvareni enemaka
			necoJeVceste = false;
			necoJeVceste = Physics.Linecast (pozice, pozice - new Vector3 (0f, 0f, dalkaDopredu));

			if (necoJeVceste) {
				continue;
			}

			necoJeVceste = Physics.Linecast (pozice + new Vector3 (-dalkaBoku, 0, 0), pozice - new Vector3 (0f, 0f, dalkaDopredu) + new Vector3 (-dalkaBoku, 0, 0));

			if (necoJeVceste) {
				continue;
			}

			necoJeVceste = Physics.Linecast (pozice + new Vector3 (dalkaBoku, 0, 0), pozice - new Vector3 (0f, 0f, dalkaDopredu) + new Vector3 (dalkaBoku, 0, 0));

			if (necoJeVceste) {
				continue;
			}

			necoJeVceste = Physics.Linecast (pozice + new Vector3 (0, dalkaBoku * 0.5f, 0), pozice - new Vector3 (0f, 0f, dalkaDopredu) + new Vector3 (0, dalkaBoku * 0.5f, 0));

			if (necoJeVceste) {
				continue;
			}

			necoJeVceste = Physics.Linecast (pozice + new Vector3 (0, dalkaBoku, 0), pozice - new Vector3 (0f, 0f, dalkaDopredu) + new Vector3 (0, dalkaBoku, 0));

			if (necoJeVceste) {
				continue;
			}

			break;

		} while (necoJeVceste);

		// If all 500 attempts were blocked, nothing spawns this tick. Otherwise every object is
		// placed 1 unit nearer, in -Z.
		if (!necoJeVceste) {
			// vytvoreni enemaka
			Instantiate (vytvorit, pozice + new Vector3 (0, 0, -1), Quaternion.Euler (-90f, 180, 0));
					
			// With the defaults, a trap needs a score above 300 and then appears on 8% of spawns.
			// The body appears on 2% of spawns, independently of the trap.
			if (engine.skore > pastOdSkore) {
				if (Random.value < pastSance) {
					Instantiate (past, pozice + new Vector3 (0, 0, -1), Quaternion.Euler (-90f, 180, 0));
				}
			}

			if (Random.value < bodySance) {
				Instantiate (body, pozice + new Vector3 (0, 0, -1), Quaternion.Euler (-90f, 180, 0));
			}
		}
	}
		
}
