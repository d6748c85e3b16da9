/*
 * Drives the game scene through the Zaklad helpers and then checks the results. Those helpers
 * start the game, click objects by name, advance by a count of Snimky, find objects and read label
 * texts. Each test then inspects game objects, PlayerPrefs, EncryptedPlayerPrefs and the records
 * kept by the Chartboost, Everyplay, IdNet, Analytics and PlayGamesPlatform classes in use here.
 * Prefs that the start-up reads are set before SpustHru. Hraj, PredHracem, KonecEscape and
 * NastavNahodu are the shared steps: start a run, put a prefab in the player's path, end a run,
 * and fix the next random trap.
 */
using System.Linq;
using ChartboostSDK;
using GooglePlayGames;
using IdNetService;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

public class HraTest : Zaklad
{
	static void Hraj ()
	{
		SpustHru ();
		Klik ("Play");
		// Leaves the test in a running game with whatever aircraft the carousel holds, ready for
		// PredHracem or KonecEscape.
		Snimky (60);
	}

	static Transform PredHracem (Transform prefab, float z)
	{
		// If no object carries the Player tag, FindWithTag gives null and reading transform
		// throws, so a run must be under way.
		Transform hrac = GameObject.FindWithTag ("Player").transform;
		// The prefab goes z units ahead along world z at the player's x and y. The rotation (-90,
		// 180, 0) is the same one the traffic tests use for cars.
		return Object.Instantiate (prefab, hrac.position + new Vector3 (0, 0, z), Quaternion.Euler (-90f, 180, 0));
	}

	static void KonecEscape ()
	{
		EngineHost.PressKey (KeyCode.Escape);
		// The 60 Snimky are what the end-of-run tests wait before reading the end screen.
		Snimky (60);
	}

	static void NastavNahodu (int past)
	{
		// Tries seeds 1, 2, 3 and so on until the first Random.Range (0, 6) after seeding equals
		// past. Say seed 3 is the first to draw it: the loop stops with s = 3.
		int s = 0;
		do
			Random.InitState (++s);
		while (Random.Range (0, 6) != past);
		// Re-seeding is needed because the search used up that draw. The next Range (0, 6) gives
		// past again; 0 to 5 are the six traps of PastMaSvujEfekt.
		Random.InitState (s);
	}

	// 1. Start-up
	[Fact]
	public void StartProbudiManageryANactiHru ()
	{
		SpustHru ();
		Assert.Equal ("Hra", Application.loadedLevelName);
		// The loader must be gone once it has moved on to Hra, while each manager in the list
		// outlives that scene change.
		Assert.Null (Objekt ("NactiScenu"));
		foreach (string m in new[] { "KonfigurujJoystickyNastaveni", "VR_System", "KvalitaSystem", "HudbaManager", "ReklamaManager", "SkoreManager", "AchievementyManager" })
			Assert.True (Objekt (m) != null, m + " not kept");
		// The defaults must be written to prefs on first start: quality level 4 and music volume
		// 1, with music already playing.
		Assert.Equal (4, PlayerPrefs.GetInt ("grafika"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("hudbaHlasitost"));
		Assert.True (Objekt ("HudbaManager").GetComponent<AudioSource> ().isPlaying);
		Assert.True (SkoreManager.prihlasen);
		Assert.Contains ("cacheInterstitial Default", Chartboost.events);
	}

	[Fact]
	public void NactiScenuJenJednou ()
	{
		SpustHru ();
		Application.LoadLevel ("Init");
		// If the loader moved on to Hra again, the level name would no longer be Init, so the
		// loader must not repeat after the first start.
		Snimky (3);
		Assert.Equal ("Init", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (true, "Test")]
	[InlineData (false, "Cil")]
	public void NactiScenuJenKdyzObjektChybi (bool objektExistuje, string scena)
	{
		Scena (() => {
			EngineHost.RegisterScene ("Cil", () => new GameObject ("Cil"));
			// Only the name Engine matters: with such an object present the loader does nothing
			// and the level stays Test, the scene that Scena builds. Without it the loader goes to
			// Cil.
			if (objektExistuje)
				new GameObject ("Engine");
			NactiScenu ns = new GameObject ("Nacitani").AddComponent<NactiScenu> ();
			ns.autoProvadeni = NactiScenu.AutoProvadeni.Start;
			ns.provedPouzeKdyzChybi = true;
			ns.hledanyObjekt = "Engine";
			ns.scenaNactena = new[] { "Cil" };
		});
		Snimky (2);
		Assert.Equal (scena, Application.loadedLevelName);
	}

	[Fact]
	public void NactiScenuZManageruVAwakeNahradiZastupce ()
	{
		Scena (() => {
			NactiScenuManager m = new GameObject ("Manager").AddComponent<NactiScenuManager> ();
			m.autoProvadeni = NactiScenuManager.AutoProvadeni.Awake;
			NactiScenu ns = new GameObject ("Nacitani").AddComponent<NactiScenu> ();
			ns.provedPouzeJednou = true;
			ns.scenaNactena = new[] { "<current>" };
			// The manager runs the loader at Awake, and the loader targets <current>, which
			// resolves to Test.
			m.nactiScenu = new[] { ns };
		});
		Snimky (2);
		// Exactly one load line proves that provedPouzeJednou blocked a repeat. The recorded key
		// joins target, loader object name and scene.
		Assert.Equal (1, EngineHost.Log.Count (l => l == "Nacitam scenu: Test"));
		Assert.Equal ("<current>_Nacitani_Test", NactiScenu.provedPouzeJednouProvedeno.Keys.Single ());
	}

	// 2. Choosing an aircraft
	[Fact]
	public void SwipeVybereLitadloATapHraje ()
	{
		SpustHru ();
		// A drag of -200 steps the carousel one place, from index 0 to 1, which centres Litatko
		// Quadroptera at x 0.
		EngineHost.Drag (Objekt ("Karusel"), -200);
		Snimky (60);
		Assert.Equal (1, PlayerPrefs.GetInt ("posunuto"));
		Assert.Equal (0f, Objekt ("Litatko Quadroptera").transform.position.x, 1);
		Klik ("Karusel");
		Snimky (60);
		Litatko q = Objekt ("Litatko Quadroptera").GetComponent<Litatko> ();
		Assert.True (q.aktivni);
		// Only the active aircraft takes the Player tag; the others go back to Untagged.
		Assert.Equal ("Player", q.tag);
		Assert.Equal ("Untagged", Objekt ("Litatko Stihacka").tag);
		Assert.True (Najdi<Engine> ().startHry);
	}

	[Fact]
	public void KaruselDrziMezeAVolbaPretrvaReload ()
	{
		SpustHru ();
		// At index 0 a rightward drag cannot go lower, and a 30-unit drag is too short to step, so
		// both leave posunuto at 0.
		EngineHost.Drag (Objekt ("Karusel"), 200);
		EngineHost.Drag (Objekt ("Karusel"), -30);
		Assert.Equal (0, PlayerPrefs.GetInt ("posunuto"));
		for (int i = 0; i < 4; i++)
			Klik ("Dalsi");
		// Four Dalsi clicks stop at 2, the last index.
		Assert.Equal (2, PlayerPrefs.GetInt ("posunuto"));
		Klik ("Predchozi");
		Assert.Equal (1, PlayerPrefs.GetInt ("posunuto"));
		Application.LoadLevel ("Hra");
		Snimky (2);
		// After the reload the saved index 1 puts Quadroptera at x 0 and Stihacka, index 0, at -2,
		// so aircraft are spaced 2 apart along x.
		Assert.Equal (0f, Objekt ("Litatko Quadroptera").transform.position.x, 2);
		Assert.Equal (-2f, Objekt ("Litatko Stihacka").transform.position.x, 2);
	}

	// 3. Starting a run
	[Fact]
	public void PlaySchovaMenuASpustiBeh ()
	{
		SpustHru ();
		Snimky (30);
		// No oncoming (Zepredu) cars may exist before Play, while the menu is still shown.
		Assert.DoesNotContain (Object.FindObjectsOfType<Enemy> (), e => e.smer == Enemy.Smer.Zepredu);
		Klik ("Play");
		Snimky (60);
		Assert.Null (Objekt ("Menu"));
		Assert.Null (Objekt ("Karusel"));
		Assert.NotNull (Objekt ("Ingame"));
		// With no swipe the choice is index 0, so Stihacka becomes the player.
		Assert.Equal ("Player", Objekt ("Litatko Stihacka").tag);
		Assert.Equal ("Untagged", Objekt ("Litatko Quadroptera").tag);
		Assert.Contains (Object.FindObjectsOfType<Enemy> (), e => e.smer == Enemy.Smer.Zepredu);
		Assert.True (Najdi<ZmenaProstredi> ().menProstredi);
		Assert.Equal (new[] { "StartRecording" }, Everyplay.events);
	}

	[Theory]
	[InlineData (false, false)]
	[InlineData (true, false)]
	[InlineData (false, true)]
	public void ZamceneLitadloChceReklamu (bool chartboost, bool unityAds)
	{
		SpustHru ();
		// Two Dalsi clicks reach index 2, the locked Litatko Rogalo, so Play asks for a rewarded
		// ad instead of starting.
		Klik ("Dalsi");
		Klik ("Dalsi");
		Snimky (60);
		Assert.NotNull (Objekt ("Zamek"));
		Chartboost.rewardDostupny = chartboost;
		Advertisement.testRewardReady = unityAds;
		Klik ("Play");
		Snimky (150);
		bool odmena = chartboost || unityAds;
		Assert.False (Najdi<Engine> ().startHry);
		Assert.NotNull (Objekt ("Menu"));
		// A reward from either ad source unlocks the aircraft: the encrypted pref Litatko Rogalo
		// becomes 1 and the lock object goes. With no reward the refusal text shows and the lock
		// stays.
		Assert.Equal (odmena ? "YOU HAVE A NEW MACHINE NOW!" : "REWARD IS NOT AVAILABLE NOW, TRY IT LATER", Text ("DialogText"));
		Assert.Equal (odmena ? 1 : 0, EncryptedPlayerPrefs.GetInt ("Litatko Rogalo"));
		Assert.Equal (!odmena, Objekt ("Zamek") != null);
		if (odmena) {
			Klik ("DialogOK");
			Klik ("Play");
			Snimky (60);
			Assert.True (Objekt ("Litatko Rogalo").GetComponent<Litatko> ().aktivni);
		} else {
			Assert.True (Objekt ("Karusel") != null, "the carousel is hidden after a refused unlock");
			// From index 2 a rightward drag steps back to 1, proving the carousel still takes
			// input after a refusal.
			EngineHost.Drag (Objekt ("Karusel"), 200);
			Assert.Equal (1, PlayerPrefs.GetInt ("posunuto"));
		}
	}

	// 4. Flying
	[Fact]
	public void LetVpredPocitaSkoreAStaviSilnici ()
	{
		Hraj ();
		Transform engine = Objekt ("Engine").transform;
		float z = engine.position.z;
		Snimky (60);
		// 60 more Snimky must carry the Engine 5.5 to 6.5 units along z.
		Assert.InRange (engine.position.z - z, 5.5f, 6.5f);
		Assert.Equal (Najdi<Engine> ().skore.ToString (), Text ("Vzdalenost"));
		// Score follows the whole z distance and may trail it by one, so z 57.8 allows 56 or 57.
		Assert.InRange (Najdi<Engine> ().skore, (int)engine.position.z - 1, (int)engine.position.z);
		// A 100-unit jump checks that the road builder catches up within 5 Snimky: some Blok must
		// lie more than 50 ahead of the Engine.
		engine.position += new Vector3 (0, 0, 100);
		Snimky (5);
		Assert.True (Object.FindObjectsOfType<Blok> ().Max (b => b.transform.position.z) > engine.position.z + 50);
	}

	[Theory]
	[InlineData ("klavesy")]
	[InlineData ("mys")]
	[InlineData ("naklon")]
	[InlineData ("dotyk")]
	public void RizeniPosouvaLetadlo (string vstup)
	{
		if (vstup == "naklon")
			PlayerPrefs.SetInt ("ovladaniakcelerometr", 1);
		SpustHru ();
		Klik ("Play");
		Snimky (10);
		switch (vstup) {
		case "klavesy":
			EngineHost.SetAxis ("Horizontal", 1);
			break;
		case "mys":
			// Mouse and touch each need a first position and one frame before the move, so the
			// move is measured from 960 or 900 to the right.
			EngineHost.SetMousePosition (new Vector3 (960, 540));
			Snimky (1);
			EngineHost.SetMousePosition (new Vector3 (1500, 540));
			break;
		case "naklon":
			EngineHost.SetAcceleration (new Vector3 (0.3f, 0, -1));
			break;
		case "dotyk":
			EngineHost.Touch (new Vector2 (900, 500));
			Snimky (1);
			EngineHost.Touch (new Vector2 (1000, 500));
			break;
		}
		Snimky (30);
		Vector3 pozice = Objekt ("Engine").transform.position;
		// Every input must push the Engine past x 0.3 to the right within 30 Snimky, and none may
		// move it more than 0.3 up or down.
		Assert.True (pozice.x > 0.3f, vstup + " did not steer");
		Assert.True (Mathf.Abs (pozice.y) < 0.3f, vstup + " steers up or down");
	}

	[Fact]
	public void DotykovyJoystickOmezenRozsahem ()
	{
		SpustHru ();
		OvladaniJoystickTouch t = Najdi<OvladaniJoystickTouch> ();
		EngineHost.Touch (new Vector2 (900, 500));
		Snimky (1);
		EngineHost.Touch (new Vector2 (1200, 800));
		Snimky (60);
		// The drag from (900, 500) to (1200, 800) is offset (300, 300). Normalised, that gives
		// 0.707 on each axis.
		Assert.Equal (0.707f, t.vysledekJoysticku.x, 2);
		Assert.Equal (0.707f, t.vysledekJoysticku.y, 2);
		// The knob stops at 900 + 100 × 0.707 = 970.7, so the joystick's reach is 100 pixels.
		Assert.Equal (970.7f, t.joystickPacka.position.x, 0);
		EngineHost.Touch (new Vector2 (950, 500));
		Snimky (60);
		// An offset of 50 is inside the reach, so it gives 50 / 100 = 0.5 on x and 0 on y.
		// Releasing the touch returns the result to zero.
		Assert.Equal (0.5f, t.vysledekJoysticku.x, 2);
		Assert.Equal (0f, t.vysledekJoysticku.y, 2);
		EngineHost.Untouch ();
		Snimky (120);
		Assert.Equal (Vector2.zero, t.vysledekJoysticku);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void KameraZezaduNeboZKabiny (bool kabina)
	{
		SpustHru ();
		if (kabina) {
			Klik ("NastaveniTlacitko");
			Snimky (30);
			Klik ("Kabina");
			Klik ("Zpet");
			Snimky (30);
			// Cockpit view is chosen in settings and saved as kameraKabina 1 before Play.
			Assert.Equal (1, PlayerPrefs.GetInt ("kameraKabina"));
		}
		Klik ("Play");
		Snimky (30);
		Transform kamera = Camera.main.transform;
		Transform hrac = Objekt ("Litatko Stihacka").transform;
		// The cockpit camera sits 0.6 above and 0.2 ahead of the player with no pitch. The chase
		// camera sits at x 0, height 3.164 and 5.6 behind the Engine, pitched 22 degrees.
		Vector3 ocekavano = kabina ? hrac.position + new Vector3 (0, 0.6f, 0.2f) : new Vector3 (0, 3.164f, Objekt ("Engine").transform.position.z - 5.6f);
		Assert.InRange ((kamera.position - ocekavano).magnitude, 0, 0.1f);
		Assert.Equal (kabina ? 0f : 22f, kamera.rotation.eulerAngles.x, 1);
	}

	// 5. Traffic
	[Fact]
	public void AutoPoNarazuPadaAMazaniUklizi ()
	{
		Hraj ();
		Transform auto = Najdi<EnemyVytvor> ().enemy [0];
		Enemy a = Object.Instantiate (auto, new Vector3 (0, 30, 100), Quaternion.Euler (-90f, 180, 0)).GetComponent<Enemy> ();
		Enemy b = Object.Instantiate (auto, new Vector3 (0, 30, 101), Quaternion.Euler (-90f, 180, 0)).GetComponent<Enemy> ();
		// Two cars spawned 1 unit apart at height 30 must each become a falling physics body
		// within 30 Snimky: non-kinematic, with a solid collider and below 29.5.
		Snimky (30);
		foreach (Enemy e in new[] { a, b }) {
			Assert.False (e.rb.isKinematic);
			Assert.False (e.col.isTrigger);
			Assert.True (e.transform.position.y < 29.5f, "a crashed car does not fall");
		}
		Transform engine = Objekt ("Engine").transform;
		// A car placed 15 behind and 5 to the side of the Engine must be removed within 2 Snimky.
		Enemy c = Object.Instantiate (auto, engine.position + new Vector3 (5, 0, -15), Quaternion.identity).GetComponent<Enemy> ();
		Snimky (2);
		Assert.True (c == null);
	}

	[Fact]
	public void AutaJenDoVolnychPruhuAPastiAzOdSkore ()
	{
		SpustHru ();
		EnemyVytvor vytvor = Najdi<EnemyVytvor> ();
		// pastSance 1 and bodySance 0 make every pickup a trap, so the later Past check depends
		// only on score.
		vytvor.pastSance = 1;
		vytvor.bodySance = 0;
		GameObject prekazka = new GameObject ("Prekazka");
		prekazka.transform.position = new Vector3 (0, 0, 30);
		// The box at (0, 0, 30) blocks the centre lane, so no oncoming car may appear within 1 of
		// x 0 and y 0.
		prekazka.AddComponent<BoxCollider> ();
		Klik ("Play");
		Snimky (30);
		Enemy[] auta = Object.FindObjectsOfType<Enemy> ().Where (e => e.smer == Enemy.Smer.Zepredu).ToArray ();
		Assert.NotEmpty (auta);
		Assert.DoesNotContain (auta, e => Mathf.Abs (e.transform.position.x) < 1 && Mathf.Abs (e.transform.position.y) < 1);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Past"));
		// Traps tagged Past must stay away until bonus points raise the score, here by 1000.
		Najdi<Engine> ().bonusoveBody = 1000;
		Snimky (20);
		Assert.NotEmpty (GameObject.FindGameObjectsWithTag ("Past"));
	}

	[Fact]
	public void AutoZpomaliZaJinymAUKameryZpruhledni ()
	{
		Hraj ();
		Transform auto = Najdi<EnemyVytvor> ().enemy [0];
		Quaternion r = Quaternion.Euler (-90f, 180, 0);
		Enemy a = Object.Instantiate (auto, new Vector3 (0, 30, 97.4f), r).GetComponent<Enemy> ();
		Enemy b = Object.Instantiate (auto, new Vector3 (0, 30, 100), r).GetComponent<Enemy> ();
		Enemy c = Object.Instantiate (auto, Camera.main.transform.position, r).GetComponent<Enemy> ();
		Snimky (3);
		// b, 2.6 units from a, must drop to 0.8 of a's speed within 3 Snimky.
		Assert.Equal (a.rychlost * 0.8f, b.rychlost, 3);
		// c, placed at the camera, must switch to a Pruhledny material with alpha below 1, while b
		// keeps its Placeholder one.
		Assert.StartsWith ("Pruhledny", c.meshRenderer.material.name);
		Assert.True (c.meshRenderer.material.color.a < 1);
		Assert.StartsWith ("Placeholder", b.meshRenderer.material.name);
	}

	// 6. Pickups
	[Fact]
	public void BodyPridajiStoAPastSpustiEfekt ()
	{
		Hraj ();
		EnemyVytvor vytvor = Najdi<EnemyVytvor> ();
		PredHracem (vytvor.body, 2);
		PredHracem (vytvor.past, 4);
		// Points 2 ahead and a trap 4 ahead are both flown through within 60 Snimky.
		Snimky (60);
		Engine engine = Najdi<Engine> ();
		Pasti p = Najdi<Pasti> ();
		Assert.Equal (100, engine.bonusoveBody);
		// The 100 bonus shows in the Vzdalenost text as z plus 99 to 100. The trap counter reaches
		// 1, and a fill of 0.7 to 0.9 shows part of the trap time gone.
		Assert.InRange (int.Parse (Text ("Vzdalenost")) - (int)engine.transform.position.z, 99, 100);
		Assert.True (p.pretocJoystickHorizontalne || p.pretocJoystickVertikalne || p.zoom || p.lebka || p.rychlyLet);
		Assert.Equal (1, engine.engineAchievementy.pocetPasti);
		Assert.InRange (p.pastIkonka.fillAmount, 0.7f, 0.9f);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	[InlineData (5)]
	public void PastMaSvujEfekt (int past)
	{
		Hraj ();
		Transform engine = Objekt ("Engine").transform;
		Vector3 pred = engine.position;
		NastavNahodu (past);
		Najdi<Pasti> ().AktivujNahodnouPast ();
		EngineHost.SetAxis ("Horizontal", 1);
		EngineHost.SetAxis ("Vertical", 1);
		Snimky (30);
		Vector3 posun = engine.position - pred;
		// With both axes at +1, traps 0 and 3 flip x, and traps 1 and 3 flip y.
		Assert.Equal (past == 0 || past == 3, posun.x < 0);
		Assert.Equal (past == 1 || past == 3, posun.y < 0);
		// Trap 5 is the fast flight, more than 4.5 in z over 30 Snimky. Trap 2 narrows the field
		// of view from 60 to 42, and trap 4 shows the Lebka object.
		Assert.Equal (past == 5, posun.z > 4.5f);
		Assert.Equal (past == 2 ? 42f : 60f, Camera.main.fieldOfView, 1);
		Assert.Equal (past == 4, Objekt ("Lebka") != null);
	}

	[Fact]
	public void PastiSdilejiPetSekund ()
	{
		SpustHru ();
		Pasti p = Najdi<Pasti> ();
		NastavNahodu (4);
		p.AktivujNahodnouPast ();
		Snimky (180);
		NastavNahodu (5);
		p.AktivujNahodnouPast ();
		// Trap 5 starts 180 Snimky after trap 4, yet 240 later both are still on, so the second
		// restarts one shared timer.
		Snimky (240);
		Assert.True (p.lebka && p.rychlyLet);
		Assert.True (p.pastLebka.activeSelf);
		// A fill near 0.2 at 240 Snimky means a timer of about 300 Snimky, so at 310 every effect,
		// the skull object and the fill are gone.
		Assert.InRange (p.pastIkonka.fillAmount, 0.15f, 0.25f);
		Snimky (70);
		Assert.False (p.lebka || p.rychlyLet || p.zoom || p.pretocJoystickHorizontalne || p.pretocJoystickVertikalne);
		Assert.False (p.pastLebka.activeSelf);
		Assert.Equal (0f, p.pastIkonka.fillAmount);
	}

	// 7. Environment
	[Fact]
	public void ProstrediStmivaASvetlaSeVraci ()
	{
		SpustHru ();
		ZmenaProstredi p = Najdi<ZmenaProstredi> ();
		// rychlostZmeny 1 speeds the cycle so the checkpoints are reached quickly. Counted from
		// Play, they fall at 6, 18, 30, 38 and 62 Snimky.
		p.rychlostZmeny = 1;
		Snimky (30);
		Klik ("Play");
		Snimky (6);
		Assert.False (ZmenaProstredi.svetlaAut);
		Snimky (12);
		Assert.True (ZmenaProstredi.svetlaAut);
		Assert.False (ZmenaProstredi.dest);
		Snimky (12);
		Assert.True (ZmenaProstredi.dest);
		// By 30 the rain is on and at least one oncoming car has its lights shown.
		Assert.Contains (Object.FindObjectsOfType<Enemy> (), e => e.smer == Enemy.Smer.Zepredu && e.svetla.activeSelf);
		Snimky (8);
		Assert.False (ZmenaProstredi.dest || ZmenaProstredi.svetlaAut);
		// By 38 rain and car lights are off and the scene is darkest: light 2 is below 0.45 and
		// fog red below 0.65. By 62 both lights and the fog recover above 0.7.
		Assert.True (p.svetlo2.intensity < 0.45f && RenderSettings.fogColor.r < 0.65f);
		Snimky (24);
		Assert.True (p.svetlo1.intensity > 0.7f && p.svetlo2.intensity > 0.7f);
		Assert.True (RenderSettings.fogColor.r > 0.7f);
	}

	// 8. End of a run
	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void KonecBehuUkazeSkoreAOznamiHo (bool naraz)
	{
		Hraj ();
		Engine engine = Najdi<Engine> ();
		engine.bonusoveBody = 100;
		Snimky (2);
		// A crash into a car 3 ahead and a press of Escape must end the run the same way.
		if (naraz)
			PredHracem (Najdi<EnemyVytvor> ().enemy [0], 3);
		else
			EngineHost.PressKey (KeyCode.Escape);
		Snimky (60);
		int skore = engine.skore;
		Assert.True (engine.konecHry && !engine.startHry);
		// The score exceeds 100 because the 100 bonus is added to the distance flown.
		Assert.True (skore > 100);
		Assert.NotNull (Objekt ("Konec"));
		Assert.Equal ("YOUR SCORE\n" + skore, Text ("Skore"));
		// This is the first run, with no stored best, so neither a best line nor a score animation
		// appears.
		Assert.Equal ("", Text ("Nejlepsi"));
		Assert.False (Objekt ("Skore").GetComponent<GUIAnimace> ().animuj);
		Assert.Equal (skore, EncryptedPlayerPrefs.GetInt ("nejlepsiSkore"));
		// IdNet gets this score in Best score and shows that table. Analytics gets one Konec hry
		// event carrying the aircraft and the score.
		Assert.Equal (new[] { skore }, IdNet.tables ["Best score"]);
		Assert.Equal ("Best score", IdNet.shownTable);
		CustomEventRecord udalost = Analytics.events.Single ();
		Assert.Equal ("Konec hry", udalost.name);
		Assert.Equal ("Stihacka", udalost.data ["Litatko"]);
		Assert.Equal (skore, udalost.data ["Skore"]);
		Assert.Equal (new[] { "StartRecording", "StopRecording" }, Everyplay.events);
		// The 100-point achievement is stored as pref value 2 and reported to Play Games as 100
		// percent. The aircraft joins the predchoziLitatka list with a trailing semicolon.
		Assert.Equal (2, PlayerPrefs.GetInt ("ach_100 points"));
		Assert.Equal (100.0, PlayGamesPlatform.Instance.achievements ["ach_100_points"]);
		Assert.Equal ("Litatko Stihacka;", PlayerPrefs.GetString ("predchoziLitatka"));
		Assert.Contains ("showInterstitial Default", Chartboost.events);
	}

	[Theory]
	[InlineData (false, 1, true)]
	[InlineData (false, 1000, false)]
	[InlineData (true, 1000, true)]
	[InlineData (true, 1, false)]
	public void NejlepsiSkoreAnimaceRekordu (bool mensiJeLepsi, int predchozi, bool rekord)
	{
		// The stored best is set before start-up so that the menu shows it.
		EncryptedPlayerPrefs.SetInt ("nejlepsiSkore", predchozi);
		SpustHru ();
		Assert.Equal ("YOUR BEST\n" + predchozi, Text ("NejlepsiSkore"));
		if (mensiJeLepsi)
			Najdi<NejlepsiSkoreManager> ().nejlepsiSkoreTyp = NejlepsiSkoreManager.NejlepsiSkoreTyp.MensiJeLepsi;
		Klik ("Play");
		Snimky (60);
		KonecEscape ();
		int skore = Najdi<Engine> ().skore;
		// The short run's score lies between 1 and 1000: larger-is-better beats 1 but not 1000,
		// and MensiJeLepsi reverses both cases.
		Assert.Equal (rekord ? skore : predchozi, EncryptedPlayerPrefs.GetInt ("nejlepsiSkore"));
		Assert.Equal (rekord ? "NEW BEST SCORE\n" : "BEST\n" + predchozi, Text ("Nejlepsi"));
		Assert.Equal (rekord, Objekt ("Skore").GetComponent<GUIAnimace> ().animuj);
		Assert.Equal (rekord, Objekt ("Nejlepsi").GetComponent<GUIAnimace> ().animuj);
		// A new best is saved, animates both labels and sets nejlepsiSkore_odesli 1 to mark it for
		// sending.
		Assert.Equal (rekord ? 1 : 0, PlayerPrefs.GetInt ("nejlepsiSkore_odesli"));
	}

	[Theory]
	[InlineData ("HratZnovu", true)]
	[InlineData ("DoMenu", false)]
	public void PoKonciHratZnovuNeboDoMenu (string tlacitko, bool hraje)
	{
		SpustHru ();
		// Quadroptera is chosen first, so both outcomes can check that the choice survives the end
		// of a run.
		EngineHost.Drag (Objekt ("Karusel"), -200);
		Snimky (60);
		Klik ("Play");
		Snimky (60);
		KonecEscape ();
		Klik (tlacitko);
		Snimky (60);
		Engine engine = Najdi<Engine> ();
		Assert.Equal (hraje, engine.startHry);
		Assert.False (engine.konecHry);
		Assert.False (Engine.playAgain);
		Assert.Equal (hraje, Objekt ("Ingame") != null);
		Assert.Equal (!hraje, Objekt ("Menu") != null);
		Assert.Equal (hraje, Objekt ("Litatko Quadroptera").GetComponent<Litatko> ().aktivni);
		Assert.Equal (0f, Objekt ("Litatko Quadroptera").transform.position.x, 2);
		// HratZnovu must start a second run and a second recording. DoMenu goes back to the menu.
		// Either way playAgain is cleared and Quadroptera stays at x 0.
		Assert.Equal (hraje ? 2 : 1, Everyplay.events.Count (e => e == "StartRecording"));
	}

	// 9. Leaderboards
	[Theory]
	[InlineData (RuntimePlatform.Android, "tabulka_nejlepsi_skore")]
	[InlineData (RuntimePlatform.IPhonePlayer, "tabulka_iphone")]
	public void RekordSePosleDoTabulkyAZobrazi (RuntimePlatform platforma, string tabulka)
	{
		EngineHost.SetPlatform (platforma);
		Hraj ();
		// The iPhone table id is set after start-up, so the platform decides the table only when
		// the score is sent.
		Najdi<SkoreManager> ().nejlepsiSkore [0].idTabulkyIphone = "tabulka_iphone";
		KonecEscape ();
		int skore = Najdi<Engine> ().skore;
		Klik ("DoMenu");
		Snimky (10);
		// Going to the menu sends the best score to the platform's table and clears the pending
		// mark.
		Assert.Equal (skore, PlayGamesPlatform.Instance.scores [tabulka]);
		Assert.Equal (0, PlayerPrefs.GetInt ("nejlepsiSkore_odesli"));
		int hlaseni = PlayGamesPlatform.Instance.events.Count;
		Application.LoadLevel ("Hra");
		Snimky (10);
		// Reloading Hra must send nothing more, so the event count stays the same.
		Assert.Equal (hlaseni, PlayGamesPlatform.Instance.events.Count);
		Najdi<SkoreManager> ().ZobrazSkore (0);
		Snimky (2);
		// ZobrazSkore (0) must log the table with this score in first place.
		Assert.True (Zalogovano ("PlayGames:   1. Player " + skore));
	}

	[Theory]
	[InlineData (0, 0, true, true)]
	[InlineData (0, 1, true, false)]
	[InlineData (1, 1, true, true)]
	[InlineData (1, 1, false, false)]
	public void PrihlaseniPodlePravidel (int autologin, int prvni, bool internet, bool prihlasen)
	{
		PlayerPrefs.SetInt ("autologinGPlus", autologin);
		PlayerPrefs.SetInt ("prvniloginGPlus", prvni);
		if (!internet)
			EngineHost.SetInternet (NetworkReachability.NotReachable);
		SpustHru ();
		// autologin 0 with first login 0 signs in and turns autologin on, while autologin 0 after
		// the first login stays out. autologin 1 signs in only with internet, and the first-login
		// flag always ends at 1.
		Assert.Equal (prihlasen, SkoreManager.prihlasen);
		Assert.Equal (prihlasen ? 1 : autologin, PlayerPrefs.GetInt ("autologinGPlus"));
		Assert.Equal (1, PlayerPrefs.GetInt ("prvniloginGPlus"));
	}
}
