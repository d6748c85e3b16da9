// The host's part: the game's two scenes, "Init" and "Hra", built in code with the plainest objects
// and inspector values that the scripts need, as the Unity scenes would hold them. Art, sound and
// fonts are blank placeholders.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Sceny
{
	/// <summary>
	/// Order matters: the carousel loop in PostavHru places entry i at x = 2 * i, so these sit at x
	/// 0, 2 and 4.
	/// </summary>
	public static readonly string[] nazvyLitatek = { "Litatko Stihacka", "Litatko Quadroptera", "Litatko Rogalo" };
	/// <summary>
	/// This is the one machine that starts with LitatkoKoupeni.ziskano false; the other two start
	/// true.
	/// </summary>
	public const string zamceneLitatko = "Litatko Rogalo";

	/// <summary>
	/// Pairs each scene name with the method that builds it; the names have to match the strings
	/// the scripts use, such as "Hra" in the Init loader below.
	/// </summary>
	public static void Registruj ()
	{
		EngineHost.RegisterScene ("Init", PostavInit);
		EngineHost.RegisterScene ("Hra", PostavHru);
	}

	// ---------------------------------------------------------------- pomocne
	static GameObject Objekt (string jmeno, Transform rodic = null, Vector3 pozice = default(Vector3), string tag = null)
	{
		// Parenting with worldPositionStays false and then setting localPosition makes pozice
		// relative to the parent, or to the world origin when there is none; the default puts the
		// object at the parent's origin.
		GameObject g = new GameObject (jmeno);
		if (rodic != null)
			g.transform.SetParent (rodic, false);
		g.transform.localPosition = pozice;
		// The tag is set only when one is given, so other objects keep the default tag.
		if (tag != null)
			g.tag = tag;
		return g;
	}

	static GameObject Ui (string jmeno, Transform rodic)
	{
		// The RectTransform is created up front so the object is a UI element, and parenting with
		// false keeps its layout local to the canvas or panel above it.
		GameObject g = new GameObject (jmeno, typeof(RectTransform));
		g.transform.SetParent (rodic, false);
		return g;
	}

	static Text Napis (string jmeno, Transform rodic, string text = "")
	{
		Text t = Ui (jmeno, rodic).AddComponent<Text> ();
		t.text = text;
		// Every label shares the one placeholder font.
		t.font = font;
		return t;
	}

	static Button Tlacitko (string jmeno, Transform rodic, UnityAction akce)
	{
		Button b = Ui (jmeno, rodic).AddComponent<Button> ();
		// A null action leaves the button with no listener.
		if (akce != null)
			b.onClick.AddListener (akce);
		return b;
	}

	static Toggle Prepinac (string jmeno, Transform rodic)
	{
		return Ui (jmeno, rodic).AddComponent<Toggle> ();
	}

	static BoxCollider Kolider (GameObject g, Vector3 velikost, bool trigger)
	{
		BoxCollider c = g.AddComponent<BoxCollider> ();
		// Size is in the object's local units; a trigger collider reports overlaps without
		// blocking movement.
		c.size = velikost;
		c.isTrigger = trigger;
		return c;
	}

	static Rigidbody Teleso (GameObject g, bool kinematicke)
	{
		Rigidbody rb = g.AddComponent<Rigidbody> ();
		rb.isKinematic = kinematicke;
		// Gravity is off for every body made here; the cars turn it back on afterwards.
		rb.useGravity = false;
		return rb;
	}

	static AudioClip Zvuk (string jmeno, float delka)
	{
		// The length in samples is seconds times 44100 on one channel, so 95 s gives 4,189,500
		// samples; no sample data is written here.
		AudioClip c = AudioClip.Create (jmeno, (int)(delka * 44100), 1, 44100, false);
		return c;
	}

	static Font font = new Font ("Placeholder");

	// ---------------------------------------------------------------- Init
	static void PostavInit ()
	{
		// The joystick configuration object and the quality object also get a DontDestroy
		// component; the VR, music and ad objects here do not.
		GameObject konfigurace = Objekt ("KonfigurujJoystickyNastaveni");
		konfigurace.AddComponent<KonfigurujJoystickyNastaveni> ();
		konfigurace.AddComponent<DontDestroy> ();

		Objekt ("VR_System").AddComponent<VR_System> ();

		GameObject kvalita = Objekt ("KvalitaSystem");
		kvalita.AddComponent<KvalitaSystem> ();
		kvalita.AddComponent<DontDestroy> ();

		GameObject hudba = Objekt ("HudbaManager");
		HudbaManager hm = hudba.AddComponent<HudbaManager> ();
		hm.audioSource = hudba.AddComponent<AudioSource> ();
		// Three placeholder tracks of 95, 120 and 140 seconds give the music manager a list to
		// choose from.
		hm.seznamSkladeb = new[] { Zvuk ("Skladba 1", 95), Zvuk ("Skladba 2", 120), Zvuk ("Skladba 3", 140) };

		GameObject reklamy = Objekt ("ReklamaManager");
		ReklamaManager rm = reklamy.AddComponent<ReklamaManager> ();
		// Android and iPhone share the same array instance, so a change to one order shows up in
		// the other.
		rm.interReklamaAndroid = new[] { ReklamaManager.InterReklama.Chartboost, ReklamaManager.InterReklama.UnityAds };
		rm.interReklamaIphone = rm.interReklamaAndroid;
		rm.rewardReklama = new[] { ReklamaManager.RewardReklama.Chartboost, ReklamaManager.RewardReklama.UnityAds };
		rm.jakCastoZobrazovat = 1;
		// Both ad provider scripts sit on the manager's own object, matching the two providers
		// named in its lists.
		reklamy.AddComponent<Chartboost_moje> ();
		reklamy.AddComponent<UnityAds_moje> ();

		SkoreManager sm = Objekt ("SkoreManager").AddComponent<SkoreManager> ();
		// There is one leaderboard, with the same id on both platforms, and the score manager's
		// autoPoslaniScena lists only "Hra".
		sm.nejlepsiSkore = new[] { new SkoreManager.NejlepsiSkore { popisTabulky = "Best score", idTabulkyAndroid = "tabulka_nejlepsi_skore", idTabulkyIphone = "tabulka_nejlepsi_skore" } };
		sm.autoPoslaniScena = new[] { "Hra" };

		AchievementyManager am = Objekt ("AchievementyManager").AddComponent<AchievementyManager> ();
		// Fourteen names. Each becomes a nazev, and its ids come from lowercasing it and replacing
		// spaces, so "Reach the rain" gets the id "ach_reach_the_rain" on both platforms, while
		// AchievementyManager keeps its state under the prefs key "ach_Reach the rain".
		string[] achievementy = { "Reach the rain", "No move", "Get one trap", "Collect 5 traps", "100 points", "200 points", "300 points",
			"400 points", "500 points", "1000 points", "Earn 500 with quadcopter", "Earn 1000 with hang-glider", "Get 5 planes", "Get all planes" };
		am.achievementy = Array.ConvertAll (achievementy, a => new AchievementyManager.Achievement {
			nazev = a, idAndroid = "ach_" + a.ToLowerInvariant ().Replace (' ', '_'), idIphone = "ach_" + a.ToLowerInvariant ().Replace (' ', '_') });

		GameObject nacitani = Objekt ("NactiScenu");
		// The loader's hledanyObjekt is "Engine", the name and tag PostavHru gives its main
		// object, and its scene is "Hra". Its own autoProvadeni is off; it is run through the
		// NactiScenuManager below, set to Start.
		NactiScenu ns = nacitani.AddComponent<NactiScenu> ();
		ns.autoProvadeni = NactiScenu.AutoProvadeni.Vypnuto;
		ns.provedPouzeJednou = true;
		ns.provedPouzeKdyzChybi = true;
		ns.hledanyObjekt = "Engine";
		ns.scenaNactena = new[] { "Hra" };
		NactiScenuManager nsm = nacitani.AddComponent<NactiScenuManager> ();
		nsm.autoProvadeni = NactiScenuManager.AutoProvadeni.Start;
		nsm.nactiScenu = new[] { ns };
	}

	// ---------------------------------------------------------------- Hra: prefaby
	static Material material = new Material ("Placeholder");

	/// <summary>
	/// kvalitaMaterial chooses between two variants: a KvalitaMaterial with typPorovnani nizsi,
	/// stupenGrafiky 2 and a cheap replacement material, or a BlokNahodneBarvy with three colour
	/// materials.
	/// </summary>
	static Transform PrefabKusBloku (string jmeno, Vector3 velikost, bool kvalitaMaterial)
	{
		GameObject kus = EngineHost.Prefab (jmeno);
		// Every piece starts with the shared placeholder material and a solid, non-trigger
		// collider.
		kus.AddComponent<MeshRenderer> ().sharedMaterial = material;
		Kolider (kus, velikost, false);
		if (!kvalitaMaterial) {
			BlokNahodneBarvy barvy = kus.AddComponent<BlokNahodneBarvy> ();
			barvy.render = kus.GetComponent<MeshRenderer> ();
			barvy.material = new[] { new Material ("Seda"), new Material ("Modra"), new Material ("Cervena") };
		} else {
			KvalitaMaterial km = kus.AddComponent<KvalitaMaterial> ();
			km.typPorovnani = KvalitaMaterial.TypPorovnani.nizsi;
			km.stupenGrafiky = 2;
			km.novyMaterial = new Material ("Levny");
			km.meshRenderer = kus.GetComponent<MeshRenderer> ();
		}
		return kus.transform;
	}

	static Transform PrefabBlok ()
	{
		GameObject blok = EngineHost.Prefab ("Blok");
		// The block is turned -90 degrees about x, and each position marker copies that rotation.
		blok.transform.rotation = Quaternion.Euler (-90f, 0, 0);
		Blok b = blok.AddComponent<Blok> ();
		b.dest = Objekt ("Dest", blok.transform);
		// Rada makes two markers per side. Their positions are set in world space after parenting,
		// at z = 10 + 20 * i, so 10 and 30.
		Transform[] Rada (string jmeno, float x, float y)
		{
			Transform[] pozice = new Transform[2];
			for (int i = 0; i < 2; i++) {
				pozice [i] = Objekt (jmeno + i, blok.transform).transform;
				pozice [i].position = new Vector3 (x, y, 10 + 20 * i);
				pozice [i].rotation = blok.transform.rotation;
			}
			return pozice;
		}
		// Top and bottom markers sit 16 above and below the centre line; left and right sit 16 to
		// either side.
		b.blokyPoziceVrchni = Rada ("Vrchni", 0, 16);
		b.blokyPoziceSpodni = Rada ("Spodni", 0, -16);
		b.blokyPoziceLeve = Rada ("Leva", -16, 0);
		b.blokyPozicePrave = Rada ("Prava", 16, 0);
		// Only Kostka gets the quality-dependent material; Valec, the road and the building pieces
		// use random colours.
		b.blokyPrefab = new[] { PrefabKusBloku ("Kostka", new Vector3 (10, 10, 10), true), PrefabKusBloku ("Valec", new Vector3 (10, 10, 10), false) };
		b.blokySpodniPrefab = new[] { PrefabKusBloku ("Silnice", new Vector3 (10, 10, 10), false) };
		b.blokyNaStranachPrefab = new[] { PrefabKusBloku ("Budova", new Vector3 (10, 10, 10), false) };
		return blok.transform;
	}

	static Transform PrefabAuto (string jmeno)
	{
		GameObject auto = EngineHost.Prefab (jmeno);
		// Both car variants share the "Enemy" tag, while the bonuses get "Past" or "Body".
		auto.tag = "Enemy";
		Enemy e = auto.AddComponent<Enemy> ();
		// The body is kinematic, but gravity is turned back on after Teleso cleared it; the
		// collider is a 0.8 x 0.6 x 2 trigger.
		e.rb = Teleso (auto, true);
		e.rb.useGravity = true;
		e.col = Kolider (auto, new Vector3 (0.8f, 0.6f, 2f), true);
		e.meshRenderer = auto.AddComponent<MeshRenderer> ();
		e.meshRenderer.sharedMaterial = material;
		// pruhlednyEnemy is a separate transparent material, kept beside the shared one on the
		// renderer.
		e.pruhlednyEnemy = new Material ("Pruhledny");
		e.svetla = Objekt ("Svetla", auto.transform);
		e.zvukPadu = auto.AddComponent<PrehrejNahodnyZvuk> ();
		e.zvukPadu.audioSource = auto.GetComponent<AudioSource> ();
		// The crash sound has a single clip and is set to play as a one-shot.
		e.zvukPadu.playOneShot = true;
		e.zvukPadu.zvuk = new[] { Zvuk ("Naraz", 1) };
		return auto.transform;
	}

	static Transform PrefabBonus (string jmeno, string tag)
	{
		GameObject bonus = EngineHost.Prefab (jmeno);
		// The tag tells traps from points; each bonus has its own audio source, one pickup clip
		// and a 1.5 unit trigger cube.
		bonus.tag = tag;
		Bonus b = bonus.AddComponent<Bonus> ();
		b.audioSource = bonus.AddComponent<AudioSource> ();
		b.zvuk = Zvuk ("Sebrani", 1);
		Kolider (bonus, new Vector3 (1.5f, 1.5f, 1.5f), true);
		return bonus.transform;
	}

	/// <summary>
	/// Both the plain dialog and the OK dialog come from here: ok sets okDialog and whether the OK
	/// button is active, and that button calls SchovejOkno on its own dialog.
	/// </summary>
	public static DialogOkno PrefabDialog (string jmeno, bool ok)
	{
		GameObject g = EngineHost.Prefab (jmeno, typeof(RectTransform));
		DialogOkno d = g.AddComponent<DialogOkno> ();
		d.okDialog = ok;
		d.animator = g.AddComponent<Animator> ();
		d.dialogText = Napis ("DialogText", g.transform);
		Button okTlacitko = Tlacitko ("DialogOK", g.transform, d.SchovejOkno);
		d.dialogOKButton = okTlacitko.gameObject;
		d.dialogOKText = Napis ("DialogOKText", okTlacitko.transform, "OK");
		okTlacitko.gameObject.SetActive (ok);
		return d;
	}

	static Transform PrefabSelfPromoIkonka ()
	{
		GameObject g = EngineHost.Prefab ("SelfPromoIkonka", typeof(RectTransform));
		SelfPromoIkonka ikonka = g.AddComponent<SelfPromoIkonka> ();
		ikonka.ikonka = Ui ("Ikonka", g.transform).AddComponent<RawImage> ();
		ikonka.text = Napis ("Text", g.transform);
		ikonka.animator = g.AddComponent<Animator> ();
		// A click on the icon calls OtevriWeb; the raw image, the label and the animator are
		// handed to the icon script.
		g.AddComponent<Button> ().onClick.AddListener (ikonka.OtevriWeb);
		return g.transform;
	}

	// ---------------------------------------------------------------- Hra
	static void PostavHru ()
	{
		// svetla a kamera
		Light svetlo1 = Objekt ("Svetlo1", null, new Vector3 (0, 20, 0)).AddComponent<Light> ();
		// The two lights sit 20 up, at z 0 and z 50, and are given to ZmenaProstredi below.
		Light svetlo2 = Objekt ("Svetlo2", null, new Vector3 (0, 20, 50)).AddComponent<Light> ();

		// The "MainCamera" tag makes this the camera that Camera.main returns, which the screen
		// command reads for the field of view.
		GameObject kameraObjekt = Objekt ("Main Camera", null, new Vector3 (0, 3.2f, -5.6f), "MainCamera");
		Camera kamera = kameraObjekt.AddComponent<Camera> ();
		ChovaniKamery chovaniKamery = kameraObjekt.AddComponent<ChovaniKamery> ();
		CubeMapCamera cubeMap = kameraObjekt.AddComponent<CubeMapCamera> ();
		cubeMap.cubemap = new Cubemap { name = "Odrazy" };
		// A 3 x 6 x 3 trigger tagged "KameraChovani" rides along as a child of the camera.
		Kolider (Objekt ("KameraZona", kameraObjekt.transform, Vector3.zero, "KameraChovani"), new Vector3 (3, 6, 3), true);

		// engine
		GameObject engineObjekt = Objekt ("Engine", null, Vector3.zero, "Engine");
		// The main object sits at the origin, is named and tagged "Engine", and carries most of
		// the gameplay scripts.
		Engine engine = engineObjekt.AddComponent<Engine> ();
		// Unlike the other bodies here, the engine's body is not kinematic; it still has no
		// gravity.
		Teleso (engineObjekt, false);
		IngameUI ingameUI = engineObjekt.AddComponent<IngameUI> ();
		NejlepsiSkoreManager nsm = engineObjekt.AddComponent<NejlepsiSkoreManager> ();
		Pasti pasti = engineObjekt.AddComponent<Pasti> ();
		ZmenaProstredi prostredi = engineObjekt.AddComponent<ZmenaProstredi> ();
		OvladaniJoystick joystick = engineObjekt.AddComponent<OvladaniJoystick> ();
		// The joystick script gets its touch, key and mouse sources as sibling components on the
		// same object.
		joystick.ovladaniJoystickTouch = engineObjekt.AddComponent<OvladaniJoystickTouch> ();
		joystick.ovladaniJoystickKlavesy = engineObjekt.AddComponent<OvladaniJoystickKlavesy> ();
		joystick.ovladaniJoystickMys = engineObjekt.AddComponent<OvladaniJoystickMys> ();
		OvladaniAkcelerometr akcelerometr = engineObjekt.AddComponent<OvladaniAkcelerometr> ();
		// The tilt control gets nactiAktivaci and a zero offset; the settings toggle below points
		// at this same component.
		akcelerometr.nactiAktivaci = true;
		akcelerometr.offset = Vector3.zero;
		EngineAchievementy engineAchievementy = engineObjekt.AddComponent<EngineAchievementy> ();
		engineAchievementy.engine = engine;
		VR_Ovladani ovladaniVR = engineObjekt.AddComponent<VR_Ovladani> ();
		// Engine and EngineAchievementy reference each other, and Pasti is given the same
		// achievement component.
		engine.engineAchievementy = engineAchievementy;
		engine.ovladaniVR = ovladaniVR;
		engine.chovaniKamery = chovaniKamery;
		engine.blok = PrefabBlok ();
		pasti.engineAchievementy = engineAchievementy;
		prostredi.svetlo1 = svetlo1;
		prostredi.svetlo2 = svetlo2;
		prostredi.kamera = kamera;
		prostredi.rychlostZmeny = 0.05f;

		// The main spawner is a child of the engine, 60 ahead. Traps and points each have a 0.5
		// chance value, and pastOdSkore is 20.
		EnemyVytvor vytvor = Objekt ("EnemyVytvor", engineObjekt.transform, new Vector3 (0, 0, 60)).AddComponent<EnemyVytvor> ();
		vytvor.enemy = new[] { PrefabAuto ("Auto"), PrefabAuto ("Dodavka") };
		vytvor.past = PrefabBonus ("Past", "Past");
		vytvor.body = PrefabBonus ("Body", "Body");
		vytvor.bodySance = 0.5f;
		vytvor.pastSance = 0.5f;
		vytvor.pastOdSkore = 20;
		// The side spawners sit at x -30 on the left and 30 on the right, 6 down and 40 ahead, and
		// reuse the main spawner's car array.
		foreach (float x in new[] { -30f, 30f })
			Objekt (x < 0 ? "BocniVlevo" : "BocniVpravo", engineObjekt.transform, new Vector3 (x, -6, 40)).AddComponent<EnemyVytvorBocniho> ().enemy = vytvor.enemy;
		// A 200 x 200 x 2 trigger sits 15 behind the engine with a kinematic body; Unity reports
		// trigger contacts only when one side has a Rigidbody.
		GameObject mazani = Objekt ("Mazani", engineObjekt.transform, new Vector3 (0, 0, -15));
		mazani.AddComponent<Mazani> ();
		Kolider (mazani, new Vector3 (200, 200, 2), true);
		Teleso (mazani, true);

		// litatka v karuselu
		for (int i = 0; i < nazvyLitatek.Length; i++) {
			GameObject l = Objekt (nazvyLitatek [i], engineObjekt.transform, new Vector3 (2 * i, 0, 0), "Player");
			Litatko litatko = l.AddComponent<Litatko> ();
			litatko.engine = engine;
			// KameraPozice sits 0.6 up and 0.2 ahead inside each machine.
			litatko.kameraPozice = Objekt ("KameraPozice", l.transform, new Vector3 (0, 0.6f, 0.2f)).transform;
			Objekt ("Model", l.transform).AddComponent<Animator> ();
			Teleso (l, true);
			// Each machine has a kinematic body and a 1 x 0.4 x 1 trigger, so contacts arrive as
			// trigger events.
			Kolider (l, new Vector3 (1f, 0.4f, 1f), true);
			l.AddComponent<AudioSource> ();
			LitatkoKoupeni koupeni = l.AddComponent<LitatkoKoupeni> ();
			koupeni.zamek = Objekt ("Zamek", l.transform);
			// Only the zamceneLitatko name starts with ziskano false; every machine gets a Zamek
			// child for the purchase script.
			koupeni.ziskano = nazvyLitatek [i] != zamceneLitatko;
		}

		// UI
		GameObject eventSystem = Objekt ("EventSystem");
		eventSystem.AddComponent<EventSystem> ();
		// The standalone input module is kept so it can be handed to KonfigurujJoysticky below.
		StandaloneInputModule inputModul = eventSystem.AddComponent<StandaloneInputModule> ();

		// The canvas is a root object with no parent; all the UI below hangs under it.
		GameObject canvasObjekt = new GameObject ("Canvas", typeof(RectTransform));
		Canvas canvas = canvasObjekt.AddComponent<Canvas> ();
		CanvasScaler scaler = canvasObjekt.AddComponent<CanvasScaler> ();
		// The UI is scaled against a 1920 x 1080 reference, and GUIZmenaOrientace gets a portrait
		// field of view of 75.
		scaler.referenceResolution = new Vector2 (1920, 1080);
		canvasObjekt.AddComponent<GUIZmenaOrientace> ().portraitFOV = 75;
		KonfigurujJoysticky konfigJoy = canvasObjekt.AddComponent<KonfigurujJoysticky> ();
		konfigJoy.inputModul = inputModul;
		konfigJoy.najdiSelectable = true;
		Transform ui = canvasObjekt.transform;

		// The five panels are children of the PanelManager and are registered with it near the end
		// of this method.
		GameObject panelManagerObjekt = Ui ("PanelManager", ui);
		PanelManager pm = panelManagerObjekt.AddComponent<PanelManager> ();
		pm.animovanyPrechod = true;
		Transform panely = panelManagerObjekt.transform;
		GameObject menu = Ui ("Menu", panely);
		GameObject nastaveni = Ui ("Nastaveni", panely);
		GameObject ingame = Ui ("Ingame", panely);
		GameObject konec = Ui ("Konec", panely);
		GameObject vrPanel = Ui ("VRPanel", panely);

		// menu
		Animator animatorMenu = menu.AddComponent<Animator> ();
		Button play = Tlacitko ("Play", menu.transform, engine.Play);
		GUIJoystickHighlight highlightPlay = play.gameObject.AddComponent<GUIJoystickHighlight> ();
		Tlacitko ("Predchozi", menu.transform, engine.GamepadPosunPravy);
		Tlacitko ("Dalsi", menu.transform, engine.GamepadPosunLevy);
		// The settings button shows the nastaveni panel through the manager, the same way the back
		// buttons return to menu.
		Tlacitko ("NastaveniTlacitko", menu.transform, () => pm.ZobrazPanel (nastaveni));
		nsm.textNejlepsiSkoreInGame = Napis ("NejlepsiSkore", menu.transform);
		GameObject karusel = Ui ("Karusel", menu.transform);
		// Dragging the carousel drives GUIDrag; an EventTrigger on the same object calls
		// ZmenaLitatka at the end of a drag and PlayNaZmeneLitatka on a click.
		engine.GUIDragVyberLitatka = karusel.AddComponent<GUIDrag> ();
		EventTrigger trigger = karusel.AddComponent<EventTrigger> ();
		EventTrigger.Entry konecTahu = new EventTrigger.Entry { eventID = EventTriggerType.EndDrag };
		konecTahu.callback.AddListener (data => engine.ZmenaLitatka ());
		EventTrigger.Entry klik = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
		klik.callback.AddListener (data => engine.PlayNaZmeneLitatka ());
		trigger.triggers.Add (konecTahu);
		trigger.triggers.Add (klik);
		GameObject vyberJoystickem = Ui ("VyberLitatkaJoystick", menu.transform);
		// The gamepad hint carries a GUISchovejKdyz set to act at Start with nemamGamepad.
		GUISchovejKdyz schovejBezGamepadu = vyberJoystickem.AddComponent<GUISchovejKdyz> ();
		schovejBezGamepadu.autoProvadeni = GUISchovejKdyz.AutoProvadeni.Start;
		schovejBezGamepadu.nemamGamepad = true;
		Napis ("Napoveda", vyberJoystickem.transform, "USE THE GAMEPAD TO CHOOSE");

		// self promo
		GameObject selfPromoObjekt = Ui ("SelfPromo", ui);
		SelfPromoManager spm = selfPromoObjekt.AddComponent<SelfPromoManager> ();
		spm.chovaniMobilni = SelfPromoManager.ChovaniProvedeni.SeznamHer;
		spm.chovaniDesktop = SelfPromoManager.ChovaniProvedeni.ZobrazWeb;
		spm.scaler = scaler;
		spm.font = font;
		spm.selfPromoIkonkaPrefab = PrefabSelfPromoIkonka ();
		spm.scrollRect = selfPromoObjekt.AddComponent<ScrollRect> ();
		spm.textLoading = Napis ("Nacitani", ui);
		// dataUrl is a file URI built from the program's own directory and selfpromo.txt.
		spm.dataUrl = selfPromoAdresa;
		GameObject oznameni = Ui ("NovaHra", menu.transform);
		oznameni.AddComponent<SelfPromoOznameni> ().text = Napis ("NovaHraText", oznameni.transform, "NEW GAME!");
		spm.oznameni = oznameni;
		// The new-game notice starts inactive and is also listed in the engine's schovejPriStartu.
		oznameni.SetActive (false);
		engine.schovejPriStartu = new[] { oznameni };
		Tlacitko ("SelfPromoTlacitko", menu.transform, spm.ProvedButton);

		// VR
		VR_Menu vrMenu = Ui ("VRMenu", ui).AddComponent<VR_Menu> ();
		vrMenu.VR = VR_System.VR.Cardboard;
		Button vrTlacitko = Tlacitko ("VRTlacitko", menu.transform, vrMenu.ProvedVRPanel);
		vrMenu.VRMenuTlacitko = vrTlacitko.gameObject;
		vrMenu.VRIkonka = Ui ("VRIkonka", vrTlacitko.transform).AddComponent<RawImage> ();
		vrMenu.VRPanel = vrPanel;
		Tlacitko ("Cardboard", vrPanel.transform, vrMenu.ProvedCardboardVR);
		Tlacitko ("MergeVR", vrPanel.transform, vrMenu.ProvedMergeVR);
		Button vrZpet = Tlacitko ("VRZpet", vrPanel.transform, () => pm.ZobrazPanel (menu));

		VR_Nastaveni nastaveniVR = Objekt ("VR_Nastaveni").AddComponent<VR_Nastaveni> ();
		nastaveniVR.canvas = canvas;
		nastaveniVR.eventSystem = eventSystem;
		nastaveniVR.kamera = kameraObjekt;
		// Two GUI placements: "Menu" with default values, and "Gameplay" at (0, 1, 3) parented to
		// the gyro object.
		nastaveniVR.GUITransformace = new[] {
			new VR_Nastaveni.GUITransformaceTyp { nazevGUIPozice = "Menu" },
			new VR_Nastaveni.GUITransformaceTyp { nazevGUIPozice = "Gameplay", position = new Vector3 (0, 1, 3), parentJeGyroObjekt = true }
		};
		// One rig per VR type, each built inactive by VRKomponenty.
		nastaveniVR.VRKomponenty = new[] { VRKomponenty ("Cardboard", VR_System.VR.Cardboard), VRKomponenty ("MergeVR", VR_System.VR.MergeVR) };
		engine.nastaveniVR = nastaveniVR;

		// nastaveni
		HudbaOvladani hudbaTlacitka = Ui ("HudbaTlacitka", nastaveni.transform).AddComponent<HudbaOvladani> ();
		// Music and quality each get a group of buttons and a toggle, and quality also gets a
		// slider; every control has its own script instance with one mode flag set.
		hudbaTlacitka.tlacitkoveNastaveni = true;
		hudbaTlacitka.textHlasitost = Napis ("HudbaHlasitost", nastaveni.transform);
		Tlacitko ("HudbaNahoru", nastaveni.transform, hudbaTlacitka.ProvedTlacitkoNahoru);
		Tlacitko ("HudbaDolu", nastaveni.transform, hudbaTlacitka.ProvedTlacitkoDolu);
		Toggle hudbaToggle = Prepinac ("Hudba", nastaveni.transform);
		HudbaOvladani hudbaPrepinac = hudbaToggle.gameObject.AddComponent<HudbaOvladani> ();
		hudbaPrepinac.toggleNastaveni = true;
		hudbaPrepinac.hudbaToggle = hudbaToggle;
		// The listener drops the new value; the script reads the toggle it was given instead.
		hudbaToggle.onValueChanged.AddListener (on => hudbaPrepinac.ProvedToggle ());

		KvalitaOvladani kvalitaTlacitka = Ui ("KvalitaTlacitka", nastaveni.transform).AddComponent<KvalitaOvladani> ();
		kvalitaTlacitka.tlacitkoveNastaveni = true;
		kvalitaTlacitka.textHodnoty = Napis ("Kvalita", nastaveni.transform);
		Tlacitko ("KvalitaNahoru", nastaveni.transform, kvalitaTlacitka.ProvedTlacitkoNahoru);
		Tlacitko ("KvalitaDolu", nastaveni.transform, kvalitaTlacitka.ProvedTlacitkoDolu);
		Toggle kvalitaToggle = Prepinac ("KvalitaVysoka", nastaveni.transform);
		KvalitaOvladani kvalitaPrepinac = kvalitaToggle.gameObject.AddComponent<KvalitaOvladani> ();
		kvalitaPrepinac.toggleNastaveni = true;
		kvalitaPrepinac.kvalitaToggle = kvalitaToggle;
		kvalitaToggle.onValueChanged.AddListener (on => kvalitaPrepinac.ProvedToggle ());
		Slider kvalitaSlider = Ui ("KvalitaSlider", nastaveni.transform).AddComponent<Slider> ();
		KvalitaOvladani kvalitaPosuvnik = kvalitaSlider.gameObject.AddComponent<KvalitaOvladani> ();
		kvalitaPosuvnik.sliderNastaveni = true;
		kvalitaPosuvnik.kvalitaSlider = kvalitaSlider;
		// As with the toggles, the slider's value is not passed on; the script holds kvalitaSlider
		// itself.
		kvalitaSlider.onValueChanged.AddListener (v => kvalitaPosuvnik.ProvedSlider ());

		Toggle naklon = Prepinac ("Naklon", nastaveni.transform);
		OvladaniAkcelerometrToggle naklonSkript = naklon.gameObject.AddComponent<OvladaniAkcelerometrToggle> ();
		naklonSkript.toggle = naklon;
		naklonSkript.ovladaniAkcelerometr = akcelerometr;
		// The tilt toggle drives the same OvladaniAkcelerometr that sits on the engine.
		naklon.onValueChanged.AddListener (on => naklonSkript.Proved ());

		Toggle kabina = Prepinac ("Kabina", nastaveni.transform);
		GUIToggleNastaveni kabinaSkript = kabina.gameObject.AddComponent<GUIToggleNastaveni> ();
		kabinaSkript.toggle = kabina;
		// The cockpit toggle's playerPrefsKey is "kameraKabina", and the engine also holds this
		// script.
		kabinaSkript.playerPrefsKey = "kameraKabina";
		kabina.onValueChanged.AddListener (on => kabinaSkript.Proved ());
		engine.guiToggleKabina = kabinaSkript;
		Button nastaveniZpet = Tlacitko ("Zpet", nastaveni.transform, () => pm.ZobrazPanel (menu));

		// ingame
		ingameUI.textVzdalenostZarizeni = Napis ("Vzdalenost", ingame.transform, "0");
		// The trap icon, its backing and the skull go on the ingame panel; the skull starts
		// inactive.
		pasti.pastIkonkaPodkladZarizeni = Ui ("PastPodklad", ingame.transform).AddComponent<RawImage> ();
		pasti.pastIkonkaZarizeni = Ui ("PastIkonka", ingame.transform).AddComponent<Image> ();
		pasti.pastLebkaZarizeni = Ui ("Lebka", ingame.transform);
		pasti.pastLebkaZarizeni.SetActive (false);
		GameObject dotykovyPanel = Ui ("DotykovyJoystick", ingame.transform);
		// The touch joystick area is shared with KonfigurujJoysticky.
		konfigJoy.dotykovyPanel = dotykovyPanel;
		OvladaniJoystickTouch touch = joystick.ovladaniJoystickTouch;
		// Three rects for the touch stick: only the start point and the knob get a RawImage and a
		// CanvasRenderer, and the static base gets no image.
		touch.joystickStatickyPodklad = (RectTransform)Ui ("JoystickPodklad", dotykovyPanel.transform).transform;
		touch.joystickDynamickyZacatek = (RectTransform)Ui ("JoystickZacatek", dotykovyPanel.transform).transform;
		touch.joystickPacka = (RectTransform)Ui ("JoystickPacka", dotykovyPanel.transform).transform;
		foreach (RectTransform rt in new[] { touch.joystickDynamickyZacatek, touch.joystickPacka }) {
			rt.gameObject.AddComponent<RawImage> ();
			rt.gameObject.AddComponent<CanvasRenderer> ();
		}
		GameObject navod = Ui ("Navod", ingame.transform);
		// The steering hint uses GUIZobrazJednou with automatickySchovej on.
		navod.AddComponent<GUIZobrazJednou> ().automatickySchovej = true;
		Napis ("NavodText", navod.transform, "STEER WITH THE KEYS, THE MOUSE, A TOUCH OR TILT");

		// konec
		nsm.textSoucasneSkore = Napis ("Skore", konec.transform);
		nsm.textNejlepsiSkore = Napis ("Nejlepsi", konec.transform);
		// HratZnovu calls PlayAgain and DoMenu calls Play; the "Obrazovka" button forwards to
		// HratZnovu through GUIVolejOnClickTlacitka.
		Button hratZnovu = Tlacitko ("HratZnovu", konec.transform, engine.PlayAgain);
		Button doMenu = Tlacitko ("DoMenu", konec.transform, engine.Play);
		GUIVolejOnClickTlacitka volej = konec.AddComponent<GUIVolejOnClickTlacitka> ();
		Tlacitko ("Obrazovka", konec.transform, () => volej.Proved (hratZnovu));

		GameObject tmaveKraje = Ui ("TmaveKraje", ui);
		ingameUI.panelManagerZarizeni = pm;
		ingameUI.animatorMenuZarizeni = animatorMenu;
		// IngameUI gets the panel manager, the menu animator, an animator on the dark edges, both
		// game panels, the gamepad hint and the Play highlight.
		ingameUI.animatorTmaveKrajeZarizeni = tmaveKraje.AddComponent<Animator> ();
		ingameUI.ingamePanelZarizeni = ingame;
		ingameUI.konecPanelZarizeni = konec;
		ingameUI.vyberLitatkaJoystickPanelZarizeni = vyberJoystickem;
		ingameUI.guiJoystickPlayZarizeni = highlightPlay;
		// Both score texts get a GUIAnimace, and the two are collected for IngameUI.
		ingameUI.animacePadlRekordZarizeni = new[] { nsm.textSoucasneSkore.gameObject.AddComponent<GUIAnimace> (), nsm.textNejlepsiSkore.gameObject.AddComponent<GUIAnimace> () };
		ingameUI.gradientSpodeni = Ui ("GradientSpodeni", ui);

		pm.prvniPanel = menu;
		// Menu is the first panel. Each entry pairs a panel with an optional highlight and
		// escapeButton: menu highlights Play, settings and VR use their back buttons, and the end
		// panel highlights HratZnovu with DoMenu as its escape button.
		pm.panely = new[] {
			new PanelManager.Panely { panel = menu, highlight = play.gameObject },
			new PanelManager.Panely { panel = nastaveni, escapeButton = nastaveniZpet },
			new PanelManager.Panely { panel = ingame },
			new PanelManager.Panely { panel = konec, highlight = hratZnovu.gameObject, escapeButton = doMenu },
			new PanelManager.Panely { panel = vrPanel, escapeButton = vrZpet }
		};

		// dialogy, vypnuti, sluzby
		DialogManager dm = Ui ("DialogManager", ui).AddComponent<DialogManager> ();
		// Both dialog prefabs come from the same builder, one without an OK button and one with
		// it.
		dm.dialogPrefab = PrefabDialog ("Dialog", false);
		dm.okDialogPrefab = PrefabDialog ("OkDialog", true);

		VypnutiManager vm = Ui ("VypnutiManager", ui).AddComponent<VypnutiManager> ();
		vm.font = font;
		vm.dialog = Ui ("VypnoutDialog", vm.transform);
		Button zrusit = Tlacitko ("Zrusit", vm.dialog.transform, vm.ZrusVypnuti);
		Button vypnout = Tlacitko ("Vypnout", vm.dialog.transform, vm.Vypnuti);
		vm.buttonZrusit = zrusit.gameObject;
		// buttonky lists NO before YES, and texty holds the question followed by the two button
		// labels.
		vm.buttonky = new Selectable[] { zrusit, vypnout };
		vm.texty = new[] { Napis ("Otazka", vm.dialog.transform, "DO YOU WANT TO QUIT?"), Napis ("ZrusitText", zrusit.transform, "NO"), Napis ("VypnoutText", vypnout.transform, "YES") };

		GameObject sluzby = Objekt ("Sluzby");
		// The IdNet, Everyplay and analytics scripts share one plain object.
		sluzby.AddComponent<IdNet_moje> ();
		sluzby.AddComponent<EveryplayManager> ();
		sluzby.AddComponent<UnityAnalytics_moje> ();

		KvalitaManager km = Objekt ("KvalitaManager").AddComponent<KvalitaManager> ();
		// Six quality levels, 0 to 5. The cubemap camera is an active effect from level 3 up, and
		// antialiasing is x0 for levels 0 and 1, x2 for 2 and 3, and x4 for 4 and 5; level 3, for
		// example, gets the cubemap and x2.
		km.stupne = new KvalitaManager.Stupne[6];
		for (int i = 0; i < km.stupne.Length; i++) {
			km.stupne [i] = new KvalitaManager.Stupne {
				aktivniEfekty = i >= 3 ? new MonoBehaviour[] { cubeMap } : new MonoBehaviour[0],
				aktivniEfektyDesktop = new MonoBehaviour[0],
				antialiasingOverride = i < 2 ? KvalitaManager.Stupne.AntialiasingOverride.x0 : i < 4 ? KvalitaManager.Stupne.AntialiasingOverride.x2 : KvalitaManager.Stupne.AntialiasingOverride.x4
			};
		}
	}

	static VR_Nastaveni.VRKomponentyTyp VRKomponenty (string jmeno, VR_System.VR typ)
	{
		// Builds one VR rig: a root system with a Hlava head that holds the canvas event camera, a
		// cursor and left and right cameras, plus a separate event system.
		GameObject system = Objekt ("VR " + jmeno);
		GameObject hlava = Objekt ("Hlava", system.transform);
		VR_Nastaveni.VRKomponentyTyp k = new VR_Nastaveni.VRKomponentyTyp {
			popis = jmeno,
			typVR = typ,
			gyroObjekt = hlava.transform,
			kameraSystem = system,
			eventSystem = Objekt ("VR EventSystem " + jmeno),
			kameraCanvasEvent = hlava.AddComponent<Camera> (),
			kameraCursor = Objekt ("Kurzor", hlava.transform),
			kameraLeva = Objekt ("KameraLeva", hlava.transform).AddComponent<Camera> (),
			kameraPrava = Objekt ("KameraPrava", hlava.transform).AddComponent<Camera> ()
		};
		k.eventSystem.AddComponent<EventSystem> ();
		// Both the rig's event system and its root start inactive.
		k.eventSystem.SetActive (false);
		system.SetActive (false);
		return k;
	}

	/// <summary>The self-promo list shipped beside the program.</summary>
	public static string selfPromoAdresa = new Uri (Path.Combine (AppContext.BaseDirectory, "selfpromo.txt")).AbsoluteUri;
}
