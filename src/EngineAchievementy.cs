/*
 * Tracks achievement conditions during a run and reports them when Engine.KonecHry calls
 * AchKonecLevelu. Once Engine.Play sets odstartovano, Update watches for rain and for the engine
 * staying still. At the end it checks trap count, score thresholds and which planes have been
 * played, stores the trap count and plane names in PlayerPrefs, and sends the results to the
 * server.
 */
using UnityEngine;

public class EngineAchievementy : MonoBehaviour
{
	public Engine engine;

	float noMovePocitadlo;
	bool noMoveSplnen;
	bool destSplnen;
	Vector2 predchoziPozice;
	AchievementyManager am;
	Transform engineTr;
	int celkovyPocetLitatek;

	[HideInInspector]
	public int pocetPasti;
	[HideInInspector]
	public bool odstartovano;

	public void AchKonecLevelu ()
	{
		if (destSplnen) {
			am.AchievementSplnen ("Reach the rain");
		}
		
		if (noMoveSplnen) {
			am.AchievementSplnen ("No move");
		}

		PocetPastiAchievement ();
		ZiskaneBodyAchievement ();
		PocetLitatekAchievement ();

		am.PosliAchievementyNaServer ();
	}

	void Start ()
	{
		am = FindObjectOfType<AchievementyManager> ();
		engineTr = engine.transform;
		// Counted in Start, so it has to run while every plane still has the Player tag, before
		// Engine.Play untags the others.
		celkovyPocetLitatek = GameObject.FindGameObjectsWithTag ("Player").Length;
		pocetPasti = PlayerPrefs.GetInt ("pocetPasti");
		odstartovano = false;
	}

	void Update ()
	{
		if (odstartovano) {
			DestKontrola ();
			NoMoveKontrola ();
		}
	}

	void DestKontrola ()
	{
		if (ZmenaProstredi.dest) {
			destSplnen = true;
		}
	}

	void NoMoveKontrola ()
	{
		// Compares x and y exactly, so any change resets the timer. Five seconds of no movement in
		// total sets the flag for the rest of the run.
		if (predchoziPozice == new Vector2 (engineTr.position.x, engineTr.position.y)) {
			noMovePocitadlo += Time.deltaTime;

			if (noMovePocitadlo >= 5f) {
				noMoveSplnen = true;
			}
		} else {
			noMovePocitadlo = 0;
		}

		predchoziPozice = new Vector2 (engineTr.position.x, engineTr.position.y);
	}

	void PocetPastiAchievement ()
	{
		// The trap count is saved first, so it persists across runs even when no threshold is
		// reached.
		PlayerPrefs.SetInt ("pocetPasti", pocetPasti);

		if (pocetPasti >= 1) {
			am.AchievementSplnen ("Get one trap");
		}

		if (pocetPasti >= 5) {
			am.AchievementSplnen ("Collect 5 traps");
		}
	}

	void ZiskaneBodyAchievement ()
	{
		if (engine.skore >= 100) {
			am.AchievementSplnen ("100 points");
		}
		
		if (engine.skore >= 200) {
			am.AchievementSplnen ("200 points");
		}
		
		if (engine.skore >= 300) {
			am.AchievementSplnen ("300 points");
		}
		
		if (engine.skore >= 400) {
			am.AchievementSplnen ("400 points");
		}
		
		if (engine.skore >= 500) {
			am.AchievementSplnen ("500 points");
		}

		if (engine.skore >= 1000) {
			am.AchievementSplnen ("1000 points");
		}

		// These plane checks compare the full object name exactly.
		if (engine.skore >= 500 && GameObject.FindWithTag ("Player").name == "Litatko Quadroptera") {
			am.AchievementSplnen ("Earn 500 with quadcopter");
		}

		if (engine.skore >= 1000 && GameObject.FindWithTag ("Player").name == "Litatko Rogalo") {
			am.AchievementSplnen ("Earn 1000 with hang-glider");
		}

	}

	void PocetLitatekAchievement ()
	{
		string litatko = GameObject.FindWithTag ("Player").name;
		string predchoziLitatka = PlayerPrefs.GetString ("predchoziLitatka");

		// Names are stored as "A;B;". Split leaves an empty last entry, which is why 1 is
		// subtracted: "A;B;" gives 3 parts and 2 planes. Contains is a substring test.
		if (!predchoziLitatka.Contains (litatko)) {
			predchoziLitatka += litatko + ";";
			string[] pole = predchoziLitatka.Split (";"[0]);
			int pocetLitatek = pole.Length - 1;

			if (pocetLitatek >= 5) {
				am.AchievementSplnen ("Get 5 planes");
			}

			// Both plane counts are checked only on a run that adds a plane not seen before.
			if (pocetLitatek >= celkovyPocetLitatek) {
				am.AchievementSplnen ("Get all planes");
			}

			PlayerPrefs.SetString ("predchoziLitatka", predchoziLitatka);
		}
	}

}
