// Settings, controllers, VR, panels, dialogs, conditional UI, quit, ads and self-promo.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using R = ReklamaManager.InterReklama;
using S = GUISchovejKdyz;

/// <summary>
/// Tests drive the game only through simulated clicks, key presses, touches, axis input and frame
/// steps on EngineHost, then check PlayerPrefs, component state, the engine log and the event lists
/// kept by the Chartboost and Advertisement classes. Helpers such as SpustHru, Klik, Snimky, Najdi,
/// Objekt, Text and Scena come from Zaklad, so each test's starting state is whatever those helpers
/// set up.
/// </summary>
public class NastaveniTest : Zaklad
{
	/// <summary>
	/// The 60-frame wait lets the panel transition finish.
	/// PanelySePrepinajiPrechodemAEscapeMackaZpet shows that text is still partly transparent after
	/// 30 frames and fully opaque by 60, so reading values any sooner could catch a half-built
	/// panel.
	/// </summary>
	static void OtevriNastaveni ()
	{
		Klik ("NastaveniTlacitko");
		Snimky (60);
	}

	/// <summary>
	/// The closed panel is removed from the scene, so reopening builds it again. Values shown
	/// afterwards must therefore come from stored settings rather than from leftover UI state.
	/// </summary>
	static void ZavriAOtevriNastaveni ()
	{
		Klik ("Zpet");
		Snimky (60);
		OtevriNastaveni ();
	}

	static AudioSource Hudba ()
	{
		return Najdi<HudbaManager> ().audioSource;
	}

	/// <summary>
	/// Counts exact matches only. Tests take a count before an action and compare it afterwards, so
	/// entries from earlier in the run cancel out.
	/// </summary>
	static int Pocet (string zaznam)
	{
		return EngineHost.Log.Count (l => l == zaznam);
	}

	/// <summary>
	/// One frame is enough for the quit dialog to react. Panel and scene changes pass 60 so their
	/// transition can finish.
	/// </summary>
	static void Esc (int snimky = 1)
	{
		EngineHost.PressKey (KeyCode.Escape);
		Snimky (snimky);
	}

	/// <summary>
	/// Two "Dalsi" clicks with waits. The reward tests rely on this leaving the play button on an
	/// item that is unlocked only by a rewarded ad, whose flag is Sceny.zamceneLitatko.
	/// </summary>
	static void VyberZamceneLitatko ()
	{
		Klik ("Dalsi");
		Snimky (30);
		Klik ("Dalsi");
		Snimky (60);
	}

	// ------------------------------------------------------------ 10. hudba
	[Fact]
	public void HudbaTlacitkaMeniHlasitostAPrepinacJiVypinaAZapina ()
	{
		SpustHru ();
		Assert.True (Hudba ().isPlaying);
		OtevriNastaveni ();
		// Volume moves in tenths. The label shows whole steps from 0 to 10, while the pref and the
		// audio source hold step divided by ten: one step down from full gives label "9" and value
		// 0.9.
		Klik ("HudbaDolu");
		Assert.Equal ("9", Text ("HudbaHlasitost"));
		Assert.Equal (0.9f, PlayerPrefs.GetFloat ("hudbaHlasitost"), 4);
		Assert.Equal (0.9f, Hudba ().volume, 4);
		// Switching off stops playback and stores 0. Switching back on restores full volume 1, not
		// the previous 0.9.
		ZavriAOtevriNastaveni ();
		Klik ("Hudba");
		Assert.False (Hudba ().isPlaying);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("hudbaHlasitost"));
		Klik ("Hudba");
		Assert.True (Hudba ().isPlaying);
		Assert.Equal (1f, Hudba ().volume);
	}

	[Fact]
	public void HudbaHlasitostMeziNulouAJednickouNulaZastaviIFrontuSkladeb ()
	{
		SpustHru ();
		OtevriNastaveni ();
		// One step up from full volume leaves the stored value at 1, so the upper end is clamped.
		Klik ("HudbaNahoru");
		Assert.Equal (1f, PlayerPrefs.GetFloat ("hudbaHlasitost"));
		// Eleven steps down from 10 reach 0, and the extra click is clamped there rather than
		// going negative.
		for (int i = 0; i < 11; i++)
			Klik ("HudbaDolu");
		Assert.Equal (0f, PlayerPrefs.GetFloat ("hudbaHlasitost"));
		int spusteni = Pocet ("Spoustim novou hudbu");
		// Advancing 150 steps of one second each is long enough for a track to end. The log count
		// must not change, which shows that no follow-up track was queued while the volume was
		// zero.
		EngineHost.Step (150, 1f);
		Assert.False (Hudba ().isPlaying);
		Assert.Equal (spusteni, Pocet ("Spoustim novou hudbu"));
		// One step up from zero resumes playback at 0.1 without reopening the panel.
		Klik ("HudbaNahoru");
		Assert.True (Hudba ().isPlaying);
		Assert.Equal (0.1f, Hudba ().volume, 4);
	}

	[Fact]
	public void HudbaTextUkazujeKazdyKrokHlasitosti ()
	{
		SpustHru ();
		OtevriNastaveni ();
		// Starting from 10, each click down must show i: 9, 8 and so on down to 0. The second loop
		// then climbs back through 1 to 10 one label at a time.
		for (int i = 9; i >= 0; i--) {
			Klik ("HudbaDolu");
			Assert.Equal (i.ToString (), Text ("HudbaHlasitost"));
		}
		for (int i = 1; i <= 10; i++) {
			Klik ("HudbaNahoru");
			Assert.Equal (i.ToString (), Text ("HudbaHlasitost"));
		}
	}

	[Fact]
	public void HudbaPoSkladbeHrajeDalsiAPokracujePresNovouScenu ()
	{
		SpustHru ();
		int spusteni = Pocet ("Spoustim novou hudbu");
		// After 150 seconds the first track has ended, and exactly one new track has started.
		EngineHost.Step (150, 1f);
		Assert.Equal (spusteni + 1, Pocet ("Spoustim novou hudbu"));
		Klik ("Play");
		Snimky (30);
		// Escape during play ends the game, which brings up the "HratZnovu" button used next.
		Esc (60);
		Klik ("HratZnovu");
		Snimky (10);
		Assert.True (Hudba ().isPlaying);
		// Reloading the game scene keeps the current track playing. No extra start is logged, so
		// the count stays at spusteni + 1.
		Assert.Equal (spusteni + 1, Pocet ("Spoustim novou hudbu"));
	}

	[Fact]
	public void HudbaNovaSkladbaNahradiFrontuPredchozi ()
	{
		SpustHru ();
		// Stops one second before the clip ends, then starts a new track by hand. The next two
		// seconds pass the old clip's end, and the count taken after the manual start must not
		// change, so the old clip's pending follow-up was dropped.
		EngineHost.Step ((int)Hudba ().clip.length - 1, 1f);
		Najdi<HudbaManager> ().SpustHudbuNovou ();
		int spusteni = Pocet ("Spoustim novou hudbu");
		EngineHost.Step (2, 1f);
		Assert.Equal (spusteni, Pocet ("Spoustim novou hudbu"));
	}

	[Fact]
	public void HudbaUlozenaNulaPriStartuNehrajeANeniPrepsana ()
	{
		// With hudbaNastavena set, the saved zero counts as a user choice. At start the game must
		// stay silent and keep 0 rather than write a default.
		PlayerPrefs.SetInt ("hudbaNastavena", 1);
		PlayerPrefs.SetFloat ("hudbaHlasitost", 0f);
		SpustHru ();
		Assert.False (Hudba ().isPlaying);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("hudbaHlasitost"));
	}

	// ------------------------------------------------------------ 11. kvalita
	[Fact]
	public void KvalitaPrvniSpusteniATlacitkaNastaviStupenEfektyAAntialiasing ()
	{
		// On first start the level defaults to 4, with antialiasing 4 and the cube map camera on.
		// Two steps down give level 2, antialiasing 2 and the cube map camera off.
		SpustHru ();
		Assert.Equal (4, PlayerPrefs.GetInt ("grafika"));
		Assert.Equal (4, QualitySettings.antiAliasing);
		Assert.True (Najdi<CubeMapCamera> ().enabled);
		OtevriNastaveni ();
		Klik ("KvalitaDolu");
		Klik ("KvalitaDolu");
		Assert.Equal ("2", Text ("Kvalita"));
		Assert.Equal (2, PlayerPrefs.GetInt ("grafika"));
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Assert.Equal (2, QualitySettings.antiAliasing);
		Assert.False (Najdi<CubeMapCamera> ().enabled);
	}

	[Fact]
	public void KvalitaTlacitkaKonciNaNuleANejvyssimStupni ()
	{
		SpustHru ();
		OtevriNastaveni ();
		// Three steps up from 4 stop at 5. Seven steps down from 5 stop at 0, where antialiasing
		// is 0.
		for (int i = 0; i < 3; i++)
			Klik ("KvalitaNahoru");
		Assert.Equal ("5", Text ("Kvalita"));
		Assert.Equal (5, PlayerPrefs.GetInt ("grafika"));
		for (int i = 0; i < 7; i++)
			Klik ("KvalitaDolu");
		Assert.Equal ("0", Text ("Kvalita"));
		Assert.Equal (0, QualitySettings.antiAliasing);
	}

	[Fact]
	public void KvalitaPosuvnikAPrepinacUkladajiStupenAUkazujiUlozeny ()
	{
		SpustHru ();
		OtevriNastaveni ();
		// The slider starts at the stored level 4. Setting its value in code still stores the new
		// level: 1 leaves antialiasing at 0.
		Slider s = Objekt ("KvalitaSlider").GetComponent<Slider> ();
		Assert.Equal (4f, s.value);
		s.value = 1;
		Assert.Equal (1, PlayerPrefs.GetInt ("grafika"));
		Assert.Equal (0, QualitySettings.antiAliasing);
		// After two clicks on the toggle the stored level is 5. The rebuilt panel then shows 5 on
		// the slider with the toggle on, and one further click stores 0.
		Klik ("KvalitaVysoka");
		Klik ("KvalitaVysoka");
		Assert.Equal (5, PlayerPrefs.GetInt ("grafika"));
		ZavriAOtevriNastaveni ();
		Assert.Equal (5f, s.value);
		Assert.True (Objekt ("KvalitaVysoka").GetComponent<Toggle> ().isOn);
		Klik ("KvalitaVysoka");
		Assert.Equal (0, PlayerPrefs.GetInt ("grafika"));
	}

	[Theory]
	[InlineData (1, true)]
	[InlineData (3, false)]
	public void KvalitaUlozenyStupenPlatiAMaterialSeMeniPodStupnem (int stupen, bool levny)
	{
		// Setting the first-run flag stops the stored level from being replaced by the default of
		// 4. The two frames let the KvalitaMaterial components apply it. At level 1 every renderer
		// must use the material named "Levny", and at level 3 none may.
		PlayerPrefs.SetInt ("prvniSpusteni_grafika", 1);
		PlayerPrefs.SetInt ("grafika", stupen);
		SpustHru ();
		Snimky (2);
		Assert.Equal (stupen, PlayerPrefs.GetInt ("grafika"));
		KvalitaMaterial[] km = UnityEngine.Object.FindObjectsOfType<KvalitaMaterial> ();
		Assert.NotEmpty (km);
		Assert.Equal (levny ? km.Length : 0, km.Count (k => k.meshRenderer.sharedMaterial.name == "Levny"));
	}

	// ------------------------------------------------------------ 12. naklon
	[Fact]
	public void NaklonAKabinaPrepinaceUkladajiNastaveni ()
	{
		SpustHru ();
		OtevriNastaveni ();
		// Each toggle stores 1 under its own key, and the tilt toggle also activates
		// OvladaniAkcelerometr at once.
		Klik ("Naklon");
		Klik ("Kabina");
		Assert.Equal (1, PlayerPrefs.GetInt ("ovladaniakcelerometr"));
		Assert.True (Najdi<OvladaniAkcelerometr> ().aktivni);
		Assert.Equal (1, PlayerPrefs.GetInt ("kameraKabina"));
	}

	[Fact]
	public void NaklonUlozenyPlatiPriStartuAVypnutiJejVypne ()
	{
		// A stored 1 activates the controller at start and shows the toggle on. Clicking it
		// deactivates the controller and stores 0.
		PlayerPrefs.SetInt ("ovladaniakcelerometr", 1);
		SpustHru ();
		Assert.True (Najdi<OvladaniAkcelerometr> ().aktivni);
		OtevriNastaveni ();
		Assert.True (Objekt ("Naklon").GetComponent<Toggle> ().isOn);
		Assert.Equal (1, PlayerPrefs.GetInt ("ovladaniakcelerometr"));
		Klik ("Naklon");
		Assert.False (Najdi<OvladaniAkcelerometr> ().aktivni);
		Assert.Equal (0, PlayerPrefs.GetInt ("ovladaniakcelerometr"));
	}

	// ------------------------------------------------------------ 13. ovladace
	[Fact]
	public void ShieldZapneKlavesovyRezimADotykHoPrepneNaDotykovy ()
	{
		// With this joystick name the shield flag is set but not the gamepad flag. Quality is
		// forced to 5, the VR button is absent, and the input module is forced active with the
		// touch panel hidden.
		EngineHost.SetJoystickNames ("NVIDIA Shield");
		SpustHru ();
		Assert.True (KonfigurujJoystickyNastaveni.shield);
		Assert.False (KonfigurujJoystickyNastaveni.gamepad);
		Assert.Equal (5, PlayerPrefs.GetInt ("grafika"));
		Assert.Null (Objekt ("VRTlacitko"));
		KonfigurujJoysticky kj = Najdi<KonfigurujJoysticky> ();
		Assert.True (kj.inputModul.forceModuleActive);
		Assert.False (kj.dotykovyPanel.activeSelf);
		// A touch switches to touch mode: panel shown, module no longer forced. Any axis input
		// switches back and hides the panel again.
		EngineHost.Touch (new Vector2 (900, 500));
		Snimky (2);
		EngineHost.Untouch ();
		Assert.True (kj.dotykovyPanel.activeSelf);
		Assert.False (kj.inputModul.forceModuleActive);
		EngineHost.SetAxis ("Vertical", 1);
		Snimky (2);
		Assert.False (kj.dotykovyPanel.activeSelf);
	}

	[Fact]
	public void GamepadNechaZvyrazneniAUkazeVyberJoystickem ()
	{
		// An empty first name is skipped and a later non-empty name still counts as a gamepad.
		// With a gamepad, buttons keep a distinct highlight colour, and clicking Play leaves
		// nothing selected.
		EngineHost.SetJoystickNames ("", "Xbox Controller");
		SpustHru ();
		Assert.True (KonfigurujJoystickyNastaveni.gamepad);
		Assert.False (KonfigurujJoystickyNastaveni.shield);
		Assert.NotNull (Objekt ("VyberLitatkaJoystick"));
		Assert.NotNull (Objekt ("VRTlacitko"));
		ColorBlock c = Objekt ("Play").GetComponent<Button> ().colors;
		Assert.NotEqual (c.normalColor, c.highlightedColor);
		Klik ("Play");
		Assert.Null (EventSystem.current.currentSelectedGameObject);
	}

	[Fact]
	public void BezOvladaceDotykovyRezimBezZvyrazneniAKlavesaPrepneNaKlavesy ()
	{
		EngineHost.SetJoystickNames ("");
		SpustHru ();
		// A single empty joystick name counts as no controller at all.
		Assert.False (KonfigurujJoystickyNastaveni.MamOvladac ());
		Assert.Null (Objekt ("VyberLitatkaJoystick"));
		// Without a controller the highlight colour equals the normal colour on the Play button
		// and on the first quit-dialog button, so touch users see no highlight.
		foreach (Selectable s in new Selectable[] { Objekt ("Play").GetComponent<Button> (), Najdi<VypnutiManager> ().buttonky [0] })
			Assert.Equal (s.colors.normalColor, s.colors.highlightedColor);
		KonfigurujJoysticky kj = Najdi<KonfigurujJoysticky> ();
		Assert.True (kj.dotykovyPanel.activeSelf);
		EngineHost.SetAxis ("Horizontal", 1);
		Snimky (2);
		Assert.False (kj.dotykovyPanel.activeSelf);
		Assert.True (kj.inputModul.forceModuleActive);
	}

	// ------------------------------------------------------------ 14. VR
	[Fact]
	public void VRZMenuNactiScenuSVRKamerouAGUIVeSveteAVypnutiVrati ()
	{
		// The orientation is set before start so the test can check it is restored. Entering VR
		// forces LandscapeLeft and NeverSleep, switches the canvas to world space with the "Hlava"
		// camera, and stores the chosen system.
		Screen.orientation = ScreenOrientation.LandscapeRight;
		SpustHru ();
		Klik ("VRTlacitko");
		Snimky (60);
		Klik ("Cardboard");
		Snimky (3);
		Assert.Equal ((int)VR_System.VR.Cardboard, PlayerPrefs.GetInt ("VRSystem"));
		Assert.NotNull (Objekt ("VR Cardboard"));
		Assert.Null (Objekt ("Main Camera"));
		Canvas canvas = Najdi<Canvas> ();
		Assert.Equal (RenderMode.WorldSpace, canvas.renderMode);
		Assert.Same (Objekt ("Hlava").GetComponent<Camera> (), canvas.worldCamera);
		Assert.Equal (ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// A second click on the VR button leaves VR. It restores LandscapeRight and the system
		// sleep setting, stores 0 and brings back "Main Camera" with a screen-space canvas.
		Klik ("VRTlacitko");
		Snimky (3);
		Assert.Equal (ScreenOrientation.LandscapeRight, Screen.orientation);
		Assert.Equal (SleepTimeout.SystemSetting, Screen.sleepTimeout);
		Assert.Equal (0, PlayerPrefs.GetInt ("VRSystem"));
		Assert.NotNull (Objekt ("Main Camera"));
		Assert.Null (Objekt ("VR Cardboard"));
		Assert.Equal (RenderMode.ScreenSpaceOverlay, Najdi<Canvas> ().renderMode);
	}

	[Fact]
	public void VRMergeSGamepademHlavaRidiAGUIJedeSHlavou ()
	{
		// With a gamepad in this VR mode, the head sits under the rig, no cursor object is made
		// and the event system stays.
		EngineHost.SetJoystickNames ("Gamepad");
		SpustHru ();
		Klik ("VRTlacitko");
		Snimky (60);
		Klik ("MergeVR");
		Snimky (3);
		GameObject hlava = Objekt ("Hlava");
		Assert.Same (Objekt ("VR MergeVR").transform, hlava.transform.parent);
		Assert.Null (Objekt ("Kurzor"));
		Assert.NotNull (Objekt ("EventSystem"));
		// A 10 degree yaw held for 60 frames must yield 0.5 in vysledekEuler.x, compared to one
		// decimal place.
		hlava.transform.rotation = Quaternion.Euler (0, 10, 0);
		Snimky (60);
		Assert.Equal (0.5f, Najdi<VR_Ovladani> ().vysledekEuler.x, 1);
		// Once a game starts, the canvas is parented to the head so the menu moves with it.
		Klik ("Play");
		Snimky (10);
		Assert.Same (hlava.transform, Najdi<Canvas> ().transform.parent);
	}

	[Fact]
	public void PanelySePrepinajiPrechodemAEscapeMackaZpet ()
	{
		SpustHru ();
		// The 30-frame wait catches the switch mid-transition: the old panel is already gone, but
		// the new text's alpha is strictly between 0.01 and 0.99. After 30 more frames it is fully
		// opaque, and Escape then acts as the back button.
		Klik ("NastaveniTlacitko");
		Snimky (30);
		Assert.Null (Objekt ("Menu"));
		Assert.InRange (Objekt ("HudbaHlasitost").GetComponent<Text> ().color.a, 0.01f, 0.99f);
		Snimky (30);
		Assert.Equal (1f, Objekt ("HudbaHlasitost").GetComponent<Text> ().color.a);
		Esc (60);
		Assert.NotNull (Objekt ("Menu"));
		Assert.Null (Objekt ("Nastaveni"));
	}

	[Fact]
	public void PanelyEscapeNicNedelaDokudJeDialog ()
	{
		SpustHru ();
		OtevriNastaveni ();
		// While a dialog is open, Escape is ignored and the settings panel stays. After 120 frames
		// the dialog has hidden itself, and Escape goes back to the menu again.
		Najdi<DialogManager> ().ZobrazDialog ("ZPRAVA");
		Esc (60);
		Assert.NotNull (Objekt ("Nastaveni"));
		Snimky (120);
		Assert.Null (Najdi<DialogOkno> ());
		Esc (60);
		Assert.NotNull (Objekt ("Menu"));
	}

	// ------------------------------------------------------------ 16. dialogy
	static DialogManager ScenaDialogu ()
	{
		// The scene holds only what the dialogs need: an event system, a canvas whose
		// KonfigurujJoysticky uses the scene's StandaloneInputModule, and a DialogManager with
		// both prefabs; the second argument is true only for the OK variant. dm is assigned inside
		// the callback, so it is set only once Scena has run it, and the extra frame lets start-up
		// code run.
		DialogManager dm = null;
		Scena (() => {
			GameObject es = new GameObject ("EventSystem");
			es.AddComponent<EventSystem> ();
			GameObject canvas = new GameObject ("Canvas", typeof(RectTransform));
			canvas.AddComponent<Canvas> ();
			canvas.AddComponent<KonfigurujJoysticky> ().inputModul = es.AddComponent<StandaloneInputModule> ();
			GameObject g = new GameObject ("DialogManager", typeof(RectTransform));
			g.transform.SetParent (canvas.transform, false);
			dm = g.AddComponent<DialogManager> ();
			dm.dialogPrefab = Sceny.PrefabDialog ("Dialog", false);
			dm.okDialogPrefab = Sceny.PrefabDialog ("OkDialog", true);
		});
		Snimky (1);
		return dm;
	}

	[Fact]
	public void DialogOkCekaNaHraceAZavreniZavolaMetodu ()
	{
		DialogManager dm = ScenaDialogu ();
		int zavolano = 0;
		// Holding a touch for 300 frames neither closes the OK dialog nor runs the callback. Only
		// the OK button runs it, exactly once, and the window is gone 130 frames later.
		dm.ZobrazOkDialog ("VITEJ", () => zavolano++);
		EngineHost.Touch (Vector2.zero);
		Snimky (300);
		EngineHost.Untouch ();
		Assert.Equal ("VITEJ", Text ("DialogText"));
		Assert.Equal (0, zavolano);
		Klik ("DialogOK");
		Assert.Equal (1, zavolano);
		Snimky (130);
		Assert.Null (Najdi<DialogOkno> ());
	}

	[Fact]
	public void DialogSamSeSchovaPoCaseADotykemAzPoPrvniSekunde ()
	{
		DialogManager dm = ScenaDialogu ();
		// A plain dialog has no OK button and removes itself within 300 frames.
		dm.ZobrazDialog ("ZPRAVA");
		Snimky (2);
		Assert.Equal ("ZPRAVA", Text ("DialogText"));
		Assert.Null (Objekt ("DialogOK"));
		Snimky (300);
		Assert.Null (Najdi<DialogOkno> ());
		dm.ZobrazDialog ("DRUHA");
		// A touch during the first 30 frames only shows the dialog and must not hide it. By 70
		// frames the hide trigger has fired.
		EngineHost.Touch (Vector2.zero);
		Snimky (30);
		Assert.Contains ("Zobraz", Najdi<DialogOkno> ().animator.triggers);
		Assert.DoesNotContain ("Schovej", Najdi<DialogOkno> ().animator.triggers);
		Snimky (40);
		Assert.Contains ("Schovej", Najdi<DialogOkno> ().animator.triggers);
	}

	// ------------------------------------------------------------ 17. podminene a jednorazove GUI
	[Fact]
	public void NavodJenPrvniHruObrazovkaKonceHrajeZnovuAOrientaceMeniScaler ()
	{
		SpustHru ();
		// The "Navod" object appears on the first game only; after ending the game and starting
		// again through "Obrazovka" it is absent.
		Klik ("Play");
		Snimky (60);
		Assert.NotNull (Objekt ("Navod"));
		Esc (60);
		Klik ("Obrazovka");
		Snimky (60);
		Assert.NotNull (Objekt ("Ingame"));
		Assert.Null (Objekt ("Navod"));
		// Switching to portrait must set the scaler's match to 0 within 70 frames.
		Screen.orientation = ScreenOrientation.Portrait;
		Snimky (70);
		Assert.Equal (0f, Najdi<CanvasScaler> ().matchWidthOrHeight);
	}

	/// <summary>
	/// Builds one object with a GUISchovejKdyz that runs in Awake, with the given combination, the
	/// no-gamepad condition on and "tutorial" as the pref key. The callback changes the remaining
	/// fields before the object is returned.
	/// </summary>
	static GameObject Podminka (string jmeno, S.Kombinace k, Action<S> nastav)
	{
		GameObject g = new GameObject (jmeno, typeof(RectTransform));
		S s = g.AddComponent<S> ();
		s.autoProvadeni = S.AutoProvadeni.Awake;
		s.kombinace = k;
		s.nemamGamepad = true;
		s.testovanyKlic = "tutorial";
		nastav (s);
		return g;
	}

	[Fact]
	public void SchovejKdyzKombinujePodminkyAOmezeniJeVylucuji ()
	{
		// With "tutorial" = 1 and no controller, the expected active flags are false, false, true,
		// true, true, false. OR with the no-gamepad condition hides. AND hides only when the value
		// 1 matches and there is no gamepad. A mismatched value or a gamepad-only condition leaves
		// AND visible. A VR-only limit keeps the object visible outside VR, while the two ignore
		// limits still let OR hide it.
		PlayerPrefs.SetInt ("tutorial", 1);
		GameObject[] g = null;
		Scena (() => g = new[] {
			Podminka ("Or", S.Kombinace.OR, s => { s.testujPlayerPrefs = true; s.testovanaHodnota = 5; }),
			Podminka ("AndObe", S.Kombinace.AND, s => { s.testujPlayerPrefs = true; s.testovanaHodnota = 1; }),
			Podminka ("AndJenPrvni", S.Kombinace.AND, s => { s.testujPlayerPrefs = true; s.testovanaHodnota = 5; }),
			Podminka ("AndJenDruha", S.Kombinace.AND, s => { s.nemamGamepad = false; s.mamGamepad = true; s.testujPlayerPrefs = true; s.testovanaHodnota = 1; }),
			Podminka ("VRPouze", S.Kombinace.OR, s => s.omezeni = new[] { S.Omezeni.VRPouze }),
			Podminka ("VRIgnoruj", S.Kombinace.OR, s => s.omezeni = new[] { S.Omezeni.VRIgnoruj, S.Omezeni.MergeVRIgnoruj })
		});
		Snimky (1);
		Assert.Equal (new[] { false, false, true, true, true, false }, g.Select (o => o.activeSelf));
	}

	[Fact]
	public void SchovejKdyzPoPoctuNacteniAZobrazeniJednou ()
	{
		GameObject pocet = null, tip = null;
		Scena (() => {
			// With a load count of 2, the object is visible on the first load and hidden after the
			// next one. The "Tip" object shown with provedJednou is hidden again on the next load.
			pocet = Podminka ("Pocet", S.Kombinace.AND, s => { s.testujPocetNacteni = true; s.pocetNacteni = 2; });
			tip = new GameObject ("Tip");
			Podminka ("Rada", S.Kombinace.OR, s => s.zobrazGameObject = new[] { new S.ZobrazGameObject { guiPrvek = tip, provedJednou = true } });
		});
		Snimky (1);
		Assert.True (pocet.activeSelf);
		Assert.True (tip.activeSelf);
		Application.LoadLevel ("Test");
		Snimky (2);
		Assert.False (pocet.activeSelf);
		Assert.False (tip.activeSelf);
	}

	[Fact]
	public void ZobrazJednouPauzujeMeniPomocneObjektyADotykemSkonci ()
	{
		GameObject navod = null, hud = null;
		// On show, the tutorial pauses time to 0 and hides "Hud". A touch ends it, restores time
		// to 1 and shows "Hud". After a reload it stays hidden and time is not paused again.
		Scena (() => {
			hud = new GameObject ("Hud");
			navod = new GameObject ("Tutorial");
			GUIZobrazJednou z = navod.AddComponent<GUIZobrazJednou> ();
			z.zapauzuj = true;
			z.pomocneObjekty = new[] { new GUIZobrazJednou.PomocneObjekty {
				priZobrazeni = GUIZobrazJednou.PomocneObjekty.Zobrazeni.Schovej,
				priSchovani = GUIZobrazJednou.PomocneObjekty.Zobrazeni.Zobraz, objekty = { hud } } };
		});
		Snimky (2);
		Assert.True (navod.activeSelf);
		Assert.False (hud.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		EngineHost.Touch (Vector2.zero);
		Snimky (1);
		EngineHost.Untouch ();
		Assert.False (navod.activeSelf);
		Assert.True (hud.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Application.LoadLevel ("Test");
		Snimky (2);
		Assert.False (navod.activeSelf);
		Assert.Equal (1f, Time.timeScale);
	}

	// ------------------------------------------------------------ 18. vypnuti
	[Fact]
	public void EscapeOtevreDotazZrusitHoZavreAPotvrzeniUkonciHru ()
	{
		SpustHru ();
		// In the menu a single Escape opens the quit dialog. "Zrusit" closes it, and "Vypnout"
		// requests quit from the host.
		Esc ();
		Assert.NotNull (Objekt ("VypnoutDialog"));
		Klik ("Zrusit");
		Assert.Null (Objekt ("VypnoutDialog"));
		Esc ();
		Klik ("Vypnout");
		Assert.True (EngineHost.QuitRequested);
	}

	[Fact]
	public void VypnutiDruhyEscapeZavreAVraciVyberTlacitka ()
	{
		// With a gamepad, opening the dialog moves the selection to "Zrusit". A second Escape
		// closes it, gives the selection back to Play and does not quit.
		EngineHost.SetJoystickNames ("Gamepad");
		SpustHru ();
		GameObject play = Objekt ("Play");
		Assert.Same (play, EventSystem.current.currentSelectedGameObject);
		Esc ();
		Assert.Same (Objekt ("Zrusit"), EventSystem.current.currentSelectedGameObject);
		Esc ();
		Assert.Null (Objekt ("VypnoutDialog"));
		Assert.Same (play, EventSystem.current.currentSelectedGameObject);
		Assert.False (EngineHost.QuitRequested);
	}

	// ------------------------------------------------------------ 19. reklamy
	[Fact]
	public void ReklamaPoKonciHryZobraziInterAStridaSite ()
	{
		// An interstitial is cached at start and shown when the first game ends. The 150 frames
		// let it close. The second game end shows a video from the other network, and the
		// interstitial count stays at one, so the networks alternate.
		SpustHru ();
		Assert.Contains ("didCacheInterstitial Default", Chartboost.events);
		Klik ("Play");
		Snimky (30);
		Esc (60);
		Assert.Contains ("showInterstitial Default", Chartboost.events);
		Snimky (150);
		Klik ("HratZnovu");
		Snimky (30);
		Esc (60);
		Assert.Contains ("Show video", Advertisement.events);
		Assert.Equal (1, Chartboost.events.Count (e => e == "showInterstitial Default"));
	}

	[Fact]
	public void RewardBezDostupneSiteUkazeDialogNedostupnosti ()
	{
		// When the Chartboost reward fails and no other ad is ready, a dialog reports it and the
		// item's flag stays 0.
		SpustHru ();
		VyberZamceneLitatko ();
		Klik ("Play");
		Snimky (2);
		Assert.Contains ("didFailToLoadRewardedVideo MainMenu NoAdFound", Chartboost.events);
		Assert.Equal ("REWARD IS NOT AVAILABLE NOW, TRY IT LATER", Text ("DialogText"));
		Assert.Equal (0, EncryptedPlayerPrefs.GetInt (Sceny.zamceneLitatko));
	}

	[Fact]
	public void RewardPoSelhaniChartboostuZkusiUnityAdsAOdemkneLitatko ()
	{
		// When testRewardReady is set, the failed Chartboost request falls through to
		// Advertisement. Music pauses during the ad; after it the item is unlocked, its lock icon
		// is removed, a dialog confirms it and the music resumes.
		Advertisement.testRewardReady = true;
		SpustHru ();
		VyberZamceneLitatko ();
		Klik ("Play");
		Assert.Contains ("didFailToLoadRewardedVideo MainMenu NoAdFound", Chartboost.events);
		Assert.False (Hudba ().isPlaying);
		Snimky (150);
		Assert.Equal (1, EncryptedPlayerPrefs.GetInt (Sceny.zamceneLitatko));
		Assert.Null (Objekt ("Zamek"));
		Assert.Equal ("YOU HAVE A NEW MACHINE NOW!", Text ("DialogText"));
		Assert.True (Hudba ().isPlaying);
	}

	/// <summary>
	/// Builds a scene with only the ad manager, its network order, its show frequency and both
	/// network components. An empty "Dalsi" scene is registered so loads can move between scenes.
	/// </summary>
	static ReklamaManager ScenaReklam (int jakCasto, params R[] inter)
	{
		ReklamaManager rm = null;
		Scena (() => {
			GameObject g = new GameObject ("ReklamaManager");
			rm = g.AddComponent<ReklamaManager> ();
			rm.interReklamaAndroid = inter;
			rm.jakCastoZobrazovat = jakCasto;
			g.AddComponent<Chartboost_moje> ();
			g.AddComponent<UnityAds_moje> ();
		});
		EngineHost.RegisterScene ("Dalsi", () => { });
		Snimky (1);
		return rm;
	}

	/// <summary>
	/// One frame after loading lets scene-load handlers run before the test checks counters and
	/// events.
	/// </summary>
	static void Nacti (string scena)
	{
		Application.LoadLevel (scena);
		Snimky (1);
	}

	[Fact]
	public void ReklamaCachujeKazdeNteSpusteniMimoScenyBezReklamy ()
	{
		// With frequency 2, each load of "Dalsi" raises the counter, but loading "Menu" does not.
		// Caching happens only when the counter reaches 2.
		ScenaReklam (2, R.Chartboost);
		EngineHost.RegisterScene ("Menu", () => { });
		Nacti ("Dalsi");
		Assert.Equal (1, PlayerPrefs.GetInt ("reklamaPocetSpusteni"));
		Assert.DoesNotContain ("cacheInterstitial Default", Chartboost.events);
		Nacti ("Menu");
		Assert.Equal (1, PlayerPrefs.GetInt ("reklamaPocetSpusteni"));
		Nacti ("Dalsi");
		Assert.Equal (2, PlayerPrefs.GetInt ("reklamaPocetSpusteni"));
		Assert.Contains ("cacheInterstitial Default", Chartboost.events);
	}

	[Theory]
	[InlineData (R.UnityAds)]
	[InlineData (R.Ogury)]
	public void ReklamaPreskociNedostupnouSitAPoLimituNecachuje (R prvni)
	{
		// The first network in the list is unavailable here, because the Advertisement placement
		// is pointed at the rewarded one, so Chartboost is shown instead and no Show event
		// appears. With the show limit at 1, the next load does not cache again: exactly one cache
		// event overall.
		ReklamaManager rm = ScenaReklam (1, prvni, R.Chartboost);
		rm.kolikratZobrazitReklamu = 1;
		Najdi<UnityAds_moje> ().placementInter = Advertisement.rewardedPlacement;
		Nacti ("Dalsi");
		rm.ZobrazReklamu ();
		Assert.Contains ("showInterstitial Default", Chartboost.events);
		Assert.DoesNotContain (Advertisement.events, e => e.StartsWith ("Show"));
		Snimky (150);
		Nacti ("Dalsi");
		Assert.Equal (1, Chartboost.events.Count (e => e == "cacheInterstitial Default"));
	}

	[Fact]
	public void ReklamaOdhlaseniPlatiHnedIPoDalsimSpusteni ()
	{
		// A unique temporary prefs file lets the setting survive EngineHost.Reset. Opting out
		// stops caching straight away. After saving, resetting and reading the same file,
		// deaktivuj is already true and caching stays off. The finally block deletes the file
		// whether or not the asserts pass.
		string soubor = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".json");
		try {
			EngineHost.PlayerPrefsFile = soubor;
			ScenaReklam (1, R.Chartboost).NastavDeaktivaci ();
			Nacti ("Dalsi");
			Assert.DoesNotContain ("cacheInterstitial Default", Chartboost.events);
			PlayerPrefs.Save ();
			Assert.Empty (EngineHost.Chyby);
			EngineHost.Reset ();
			EngineHost.PlayerPrefsFile = soubor;
			Assert.True (ScenaReklam (1, R.Chartboost).deaktivuj);
			Nacti ("Dalsi");
			Assert.DoesNotContain ("cacheInterstitial Default", Chartboost.events);
		} finally {
			File.Delete (soubor);
		}
	}

	// ------------------------------------------------------------ 20. self promo
	[Fact]
	public void SelfPromoUkazeHryZeSouboruAKlikOtevreObchod ()
	{
		SpustHru ();
		Snimky (10);
		// With no stored item count, the "new game" notice is not shown.
		Assert.Null (Objekt ("NovaHra"));
		SelfPromoManager spm = Najdi<SelfPromoManager> ();
		// Opening and closing again before the list appears, twice over, must not duplicate
		// entries. The third open shows three icons, clicking the second opens its store address,
		// and reopening still shows three.
		Klik ("SelfPromoTlacitko");
		spm.SchovejSeznamherButton ();
		Snimky (60);
		Klik ("SelfPromoTlacitko");
		spm.SchovejSeznamherButton ();
		Klik ("SelfPromoTlacitko");
		Snimky (60);
		SelfPromoIkonka[] ikonky = UnityEngine.Object.FindObjectsOfType<SelfPromoIkonka> ();
		Assert.Equal (3, ikonky.Length);
		Assert.Contains ("Tunnel Run", ikonky [1].text.text);
		Assert.Contains ("Dodge the traffic underground", ikonky [1].text.text);
		EngineHost.Click (ikonky [1].gameObject);
		Assert.Equal ("http://store.example/tunnelrun", Application.otevrene.Last ());
		Klik ("SelfPromoTlacitko");
		Snimky (60);
		Assert.Equal (3, UnityEngine.Object.FindObjectsOfType<SelfPromoIkonka> ().Length);
	}

	[Fact]
	public void SelfPromoOznameniNoveHryKdyzSeznamPribylAOtevrenimZmizi ()
	{
		// A stored count of 2, lower than the list length, shows the "new game" notice. Opening
		// the list removes it and stores 0 under selfPromoZobrazNovaHra.
		PlayerPrefs.SetInt ("selfPromoPocetPolozek", 2);
		SpustHru ();
		Snimky (10);
		Assert.NotNull (Objekt ("NovaHra"));
		Klik ("SelfPromoTlacitko");
		Assert.Null (Objekt ("NovaHra"));
		Assert.Equal (0, PlayerPrefs.GetInt ("selfPromoZobrazNovaHra"));
	}

	[Fact]
	public void SelfPromoOtevrenyPredStazenimPockaNaSeznam ()
	{
		// Port 0 lets the system pick a free local port, and the list address is pointed at it.
		// The previous address is put back in finally.
		TcpListener server = new TcpListener (IPAddress.Loopback, 0);
		server.Start ();
		string adresa = Sceny.selfPromoAdresa;
		try {
			Sceny.selfPromoAdresa = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/selfpromo.txt";
			SpustHru ();
			// The panel is opened before any reply is sent, so it must wait for the list. Request
			// headers are read up to the blank line, then the bundled file is sent with a
			// Content-Length header and the connection is closed.
			Klik ("SelfPromoTlacitko");
			Snimky (60);
			using (TcpClient klient = server.AcceptTcpClient ()) {
				StreamReader pozadavek = new StreamReader (klient.GetStream ());
				while (pozadavek.ReadLine () != "") { }
				byte[] data = File.ReadAllBytes (Path.Combine (AppContext.BaseDirectory, "selfpromo.txt"));
				byte[] hlavicka = System.Text.Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
				klient.GetStream ().Write (hlavicka.Concat (data).ToArray ());
			}
			// Polls up to 500 times with 10 ms sleeps until dataNactena is set, stepping one frame
			// each time so the download can complete.
			for (int i = 0; i < 500 && !SelfPromoManager.dataNactena; i++) {
				Thread.Sleep (10);
				Snimky (1);
			}
			Snimky (60);
			Assert.Equal (3, UnityEngine.Object.FindObjectsOfType<SelfPromoIkonka> ().Length);
		} finally {
			Sceny.selfPromoAdresa = adresa;
			server.Stop ();
		}
	}

	[Fact]
	public void SelfPromoBezInternetuHlasiChybu ()
	{
		// When the network is reported unreachable, the loading label shows the error text and no
		// icons are created.
		EngineHost.SetInternet (NetworkReachability.NotReachable);
		SpustHru ();
		Klik ("SelfPromoTlacitko");
		Snimky (60);
		Assert.Equal ("NO INTERNET CONNECTION", Text ("Nacitani"));
		Assert.Empty (UnityEngine.Object.FindObjectsOfType<SelfPromoIkonka> ());
	}
}
