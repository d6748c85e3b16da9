/*
 * Tests the level menu, level exits, several scene components and EncryptedPlayerPrefs by building
 * scenes in code, seeding prefs, stepping frames at 1/60 s and clicking objects by name. Each test
 * first calls Levely or Scena to register scenes, then optionally Ulozeno, then Spust or a load,
 * and finally Klik and Nacteno to follow the scene flow. The base constructor resets static
 * fields, prefs and the engine before each test. Dispose fails any test that leaves errors in
 * EngineHost.Chyby.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class KomponentyTest : Zaklad
{
	/// <summary>
	/// These 1x1 textures serve only as identity markers: Assert.Same and the texture arrays check
	/// which one LevelSpousteni puts on its status image.
	/// </summary>
	readonly Texture zamek = new Texture2D (1, 1), splnen = new Texture2D (1, 1);
	/// <summary>
	/// Both fields are assigned inside the Menu scene builder, so they stay null until Spust loads
	/// Menu.
	/// </summary>
	LevelManager lm;
	LevelSpousteni[] tl;

	// ---------------------------------------------------------------- sceny
	static Text Napis (string jmeno, Transform rodic)
	{
		// The RectTransform is needed for UI elements. The name given here is what Klik, Text and
		// Objekt later search for.
		GameObject g = new GameObject (jmeno, typeof(RectTransform));
		g.transform.SetParent (rodic, false);
		return g.AddComponent<Text> ();
	}

	/// <summary>What every scene with levels holds for the dialogs: event system, joysticks, DialogManager.</summary>
	static Transform Ui ()
	{
		// The DialogManager's prefabs create the "DialogText" and "DialogOK" objects that the
		// reward tests read and click.
		GameObject es = new GameObject ("EventSystem");
		es.AddComponent<EventSystem> ();
		Transform canvas = new GameObject ("Canvas", typeof(RectTransform)).transform;
		canvas.gameObject.AddComponent<KonfigurujJoysticky> ().inputModul = es.AddComponent<StandaloneInputModule> ();
		DialogManager dm = Napis ("DialogManager", canvas).gameObject.AddComponent<DialogManager> ();
		dm.dialogPrefab = Sceny.PrefabDialog ("Dialog", false);
		dm.okDialogPrefab = Sceny.PrefabDialog ("OkDialog", true);
		return canvas;
	}

	/// <summary>"Menu" with the kept services and the level buttons Tlacitko1.., then "Level_1" and "Level_2" with their exit.</summary>
	void Levely (int pocet)
	{
		// Menu is registered before the levels because Spust loads the first registered scene and
		// the tests expect Menu there.
		EngineHost.RegisterScene ("Menu", () => {
			GameObject sluzby = new GameObject ("Sluzby");
			ReklamaManager rm = sluzby.AddComponent<ReklamaManager> ();
			rm.rewardReklama = new[] { ReklamaManager.RewardReklama.Chartboost };
			// With this set, a Chartboost reward unlocks a level; the reward tests turn it on with
			// Chartboost.rewardDostupny.
			rm.rewardOdemykaLevel = true;
			sluzby.AddComponent<Chartboost_moje> ();
			sluzby.AddComponent<UnityAds_moje> ();
			HudbaManager hm = sluzby.AddComponent<HudbaManager> ();
			hm.audioSource = sluzby.AddComponent<AudioSource> ();
			// 44100 samples at 44100 Hz on one channel make a one-second clip.
			hm.seznamSkladeb = new[] { AudioClip.Create ("Skladba", 44100, 1, 44100, false) };
			Transform canvas = Ui ();
			lm = new GameObject ("LevelManager").AddComponent<LevelManager> ();
			// Button i starts "Level_" + (i + 1), which matches the prefs keys that Ulozeno
			// writes.
			lm.jmenaScenPrefix = "Level_";
			lm.textCelkoveSkore = Napis ("Celkem", canvas);
			lm.zobrazGUI = new GameObject ("Nacitani");
			// The object starts inactive, so the first test can see it switch on when a level
			// starts loading.
			lm.zobrazGUI.SetActive (false);
			tl = new LevelSpousteni[pocet];
			for (int i = 0; i < pocet; i++) {
				Text cislo = Napis ("Tlacitko" + (i + 1), canvas);
				LevelSpousteni l = tl [i] = cislo.gameObject.AddComponent<LevelSpousteni> ();
				l.zamek = zamek;
				l.splnen = splnen;
				l.cisloLevelu = cislo;
				l.skoreText = Napis ("Skore", cislo.transform);
				l.statusImage = Napis ("Status", cislo.transform).gameObject.AddComponent<RawImage> ();
				cislo.gameObject.AddComponent<Button> ().onClick.AddListener (l.Proved);
			}
			lm.levelSpousteni = tl;
		});
		// Only two levels exist however many buttons are made, so with Levely(3) Level_3 can never
		// load, and the exit of Level_2 returns to Menu.
		foreach (string level in new[] { "Level_1", "Level_2" })
			EngineHost.RegisterScene (level, () => {
				Ui ();
				// An offset of 1 sends the exit to the next level number.
				new GameObject ("Exit").AddComponent<LevelOdemknutiIngame> ().offsetLevelIndex = 1;
			});
	}

	/// <summary>Prefs of a player who has played before: level states (0 = no record) and scores.</summary>
	static void Ulozeno (int[] stavy, float[] skore)
	{
		// This flag is plain, not encrypted. With it set, the first-run path that writes -1 for
		// Level_1 does not run.
		PlayerPrefs.SetInt ("prvniLevelOdemknut", 1);
		for (int i = 0; i < stavy.Length; i++) {
			// A zero state is skipped so the key stays absent rather than being stored as 0.
			if (stavy [i] != 0)
				EncryptedPlayerPrefs.SetInt ("Level_" + (i + 1), stavy [i]);
			if (skore [i] > 0)
				EncryptedPlayerPrefs.SetFloat ("Level_" + (i + 1) + "_skore", skore [i]);
		}
	}

	static void Spust ()
	{
		EngineHost.LoadFirstScene ();
		// One frame is stepped so the assertions see the scene after its components have run.
		Snimky (1);
	}

	static void Nacteno (string scena)
	{
		// The level change happens within this frame, so the name is checked right after it.
		Snimky (1);
		Assert.Equal (scena, Application.loadedLevelName);
	}

	// ---------------------------------------------------------------- 21 levely
	[Fact]
	public void LevelyPrvniSpusteniOdemkneJenPrvniAProvedHoNacte ()
	{
		Levely (2);
		Spust ();
		// On a first run with empty prefs, Level_1 is stored as -1 and shows no status texture,
		// while Level_2 shows the lock.
		Assert.Equal (-1, EncryptedPlayerPrefs.GetInt ("Level_1"));
		Assert.Null (tl [0].statusImage.texture);
		Assert.Same (zamek, tl [1].statusImage.texture);
		Assert.Equal ("2", tl [1].cisloLevelu.text);
		Klik ("Tlacitko1");
		Assert.True (lm.zobrazGUI.activeSelf);
		Nacteno ("Level_1");
	}

	[Fact]
	public void LevelPoSplnenemJeHratelnyPoOdemcenemZamcenySeSkore ()
	{
		Levely (3);
		// Level_1 is completed with score 12.37. Levels 2 and 3 have no record, yet level 2 is
		// playable because it follows a completed level, and level 3 is locked.
		Ulozeno (new[] { 1, 0, 0 }, new[] { 12.37f, 0, 0 });
		Spust ();
		Assert.Equal (new[] { true, false, false }, tl.Select (l => l.levelSplnen));
		Assert.Equal (new[] { splnen, null, zamek }, tl.Select (l => l.statusImage.texture));
		// 12.37 is shown as "12.3", so the score is cut to one decimal rather than rounded, which
		// would give "12.4".
		Assert.Equal (new[] { "12.3", "", "" }, tl.Select (l => l.skoreText.text));
		Klik ("Tlacitko2");
		Nacteno ("Level_2");
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void CelkoveSkoreJenKdyzJsouSplnenyVsechnyLevely (bool vse)
	{
		Levely (2);
		// When all levels are complete, 12.37 + 20.5 = 32.87 is shown and stored as 32,
		// overwriting the seeded 99. Otherwise the text is empty and the total is reset to 0.
		Ulozeno (new[] { 1, vse ? 1 : -1 }, new[] { 12.37f, vse ? 20.5f : 0 });
		EncryptedPlayerPrefs.SetInt ("celkovyCas", 99);
		Spust ();
		if (vse) {
			Assert.Contains ("TOTAL TIME IS", Text ("Celkem"));
			Assert.Contains (">32<", Text ("Celkem"));
		} else
			Assert.Equal ("", Text ("Celkem"));
		Assert.Equal (vse ? 32 : 0, EncryptedPlayerPrefs.GetInt ("celkovyCas"));
	}

	[Fact]
	public void ZamcenyLevelOdemkneRewardSOkDialogem ()
	{
		Levely (2);
		// This static flag is restored by the base constructor, so it does not carry over to other
		// tests.
		Chartboost.rewardDostupny = true;
		Spust ();
		Klik ("Tlacitko2");
		Nacteno ("Menu");
		// 150 frames are 2.5 s of game time, enough for the reward and its dialog to complete.
		Snimky (150);
		Assert.Equal (-1, EncryptedPlayerPrefs.GetInt ("Level_2"));
		Assert.Null (tl [1].statusImage.texture);
		// After the reward, Level_2 is stored as -1 and loses its lock texture, and the dialog
		// shows the manager's own message.
		Assert.Equal (lm.rewardOdemknutiDialog, Text ("DialogText"));
		Klik ("DialogOK");
		Klik ("Tlacitko2");
		Nacteno ("Level_2");
	}

	[Theory]
	[InlineData (-1)]
	[InlineData (0)]
	public void VychodZLeveluNactiDalsiAZPoslednihoMenu (int dalsi)
	{
		Levely (2);
		Ulozeno (new[] { 1, dalsi }, new[] { 0f, 0 });
		Spust ();
		Klik ("Tlacitko1");
		Nacteno ("Level_1");
		// Najdi returns the exit of whichever level is loaded at the moment.
		Najdi<LevelOdemknutiIngame> ().Proved ();
		Nacteno ("Level_2");
		Najdi<LevelOdemknutiIngame> ().Proved ();
		Nacteno ("Menu");
	}

	[Fact]
	public void RewardVLeveluOdemkneDalsiAOkHoNacte ()
	{
		Levely (2);
		Chartboost.rewardDostupny = true;
		// With no prefs, Level_2 is locked, so the exit stays in Level_1 until the reward stores
		// -1 and OK is clicked.
		Spust ();
		Klik ("Tlacitko1");
		Nacteno ("Level_1");
		Najdi<LevelOdemknutiIngame> ().Proved ();
		Snimky (150);
		Assert.Equal ("Level_1", Application.loadedLevelName);
		Assert.Equal (-1, EncryptedPlayerPrefs.GetInt ("Level_2"));
		Assert.Equal ("LEVEL IS\nUNLOCKED NOW", Text ("DialogText"));
		Klik ("DialogOK");
		Nacteno ("Level_2");
	}

	// ---------------------------------------------------------------- 22 komponenty
	static void Blizko (Vector3 cekano, Vector3 skutecne)
	{
		// A distance tolerance of 0.001 absorbs float error from rotation.
		Assert.True (Vector3.Distance (cekano, skutecne) < 1e-3f, "expected " + cekano + ", got " + skutecne);
	}

	[Fact]
	public void KopirujTransformaciSledujeSPocatecnimOdstupemJenKdyzAktivni ()
	{
		Transform ridici = null, kamera = null;
		KopirujTransformaci k = null;
		Scena (() => {
			ridici = new GameObject ("Ridici").transform;
			ridici.position = new Vector3 (5, 0, 0);
			Transform pivot = new GameObject ("Pivot").transform;
			kamera = new GameObject ("Kamera").transform;
			kamera.SetParent (pivot);
			kamera.position = new Vector3 (0, 2, -5);
			k = pivot.gameObject.AddComponent<KopirujTransformaci> ();
			k.aktivni = true;
			k.ridiciObjekt = ridici;
			k.rizenyObjekt = kamera;
			k.rizenyObjektOffset = pivot;
		});
		Snimky (1);
		// After one frame the camera is unmoved, so the follower keeps its starting offset of (-5,
		// 2, -5) from the driver.
		Blizko (new Vector3 (0, 2, -5), kamera.position);
		ridici.position = new Vector3 (15, 0, 0);
		ridici.rotation = Quaternion.Euler (0, 90, 0);
		Snimky (1);
		// Rotating (-5, 2, -5) by 90° about Y gives (-5, 2, 5). Adding the driver at (15, 0, 0)
		// gives (10, 2, 5).
		Blizko (new Vector3 (10, 2, 5), kamera.position);
		k.aktivni = false;
		ridici.position = new Vector3 (30, 0, 0);
		Snimky (1);
		// With aktivni off the camera stays at (10, 2, 5) even though the driver moves.
		Blizko (new Vector3 (10, 2, 5), kamera.position);
	}

	[Fact]
	public void NahodnaBarvaDavaRendereromVlastniMaterialASdilenyMeniJenSeZmenMaterial ()
	{
		Material spolecny = new Material ("Spolecny"), sdileny = new Material ("Sdileny");
		Color[] barvy = { Color.red, Color.green };
		MeshRenderer a = null, b = null;
		Scena (() => {
			a = new GameObject ("A").AddComponent<MeshRenderer> ();
			b = new GameObject ("B").AddComponent<MeshRenderer> ();
			a.sharedMaterial = b.sharedMaterial = spolecny;
			new GameObject ("Barvy").AddComponent<NahodnaBarva> ().materialBarva = new[] {
				new NahodnaBarva.MaterialBarva { meshRenderer = new[] { a, b }, barva = barvy },
				new NahodnaBarva.MaterialBarva { zmenMeshRenderer = false, zmenMaterial = true, material = new[] { sdileny }, barva = new[] { Color.blue } }
			};
		});
		// No frame is stepped here, so the copies and colours must already exist once loading
		// ends.
		Assert.NotSame (spolecny, a.sharedMaterial);
		Assert.NotSame (a.sharedMaterial, b.sharedMaterial);
		Assert.Equal (Color.white, spolecny.color);
		Assert.Contains (a.sharedMaterial.color, barvy);
		// Both renderers of one entry get the same colour picked from that entry's list, while the
		// shared original stays white.
		Assert.Equal (a.sharedMaterial.color, b.sharedMaterial.color);
		// The second entry changes the listed material itself instead of giving renderers copies.
		Assert.Equal (Color.blue, sdileny.color);
	}

	[Fact]
	public void DontDestroyPrezijeNacteniSceny ()
	{
		Scena (() => {
			new GameObject ("Trvaly").AddComponent<DontDestroy> ();
			new GameObject ("Docasny");
		});
		EngineHost.RegisterScene ("Dalsi", () => { });
		Application.LoadLevel ("Dalsi");
		Nacteno ("Dalsi");
		Assert.NotNull (Objekt ("Trvaly"));
		Assert.Null (Objekt ("Docasny"));
	}

	[Fact]
	public void CubeMapCameraKlavesaRVykresliCubemapu ()
	{
		Cubemap cubemap = new Cubemap ();
		Scena (() => {
			GameObject g = new GameObject ("Kamera");
			g.AddComponent<Camera> ();
			g.AddComponent<CubeMapCamera> ().cubemap = cubemap;
		});
		Snimky (2);
		// Two frames without a key give no render, and one press of R then gives exactly one.
		Assert.Equal (0, cubemap.renderCount);
		EngineHost.PressKey (KeyCode.R);
		Snimky (3);
		Assert.Equal (1, cubemap.renderCount);
	}

	// ---------------------------------------------------------------- 23 EncryptedPlayerPrefs
	[Fact]
	public void EncryptedPlayerPrefsVraciZapsaneHodnoty ()
	{
		EncryptedPlayerPrefs.SetInt ("zivoty", -42);
		EncryptedPlayerPrefs.SetFloat ("cas", 12.37f);
		Assert.Equal (-42, EncryptedPlayerPrefs.GetInt ("zivoty"));
		Assert.Equal (12.37f, EncryptedPlayerPrefs.GetFloat ("cas"));
		// A key written with SetFloat reads as 0 through GetInt.
		Assert.Equal (0, EncryptedPlayerPrefs.GetInt ("cas"));
		EncryptedPlayerPrefs.DeleteKey ("zivoty");
		Assert.Equal (0, EncryptedPlayerPrefs.GetInt ("zivoty"));
	}

	static void SeSouborem (Action<string> test)
	{
		// A unique temp file per test keeps tests apart, and finally deletes it even when an
		// assertion fails.
		string soubor = Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".json");
		try {
			EngineHost.PlayerPrefsFile = soubor;
			test (soubor);
		} finally {
			File.Delete (soubor);
		}
	}

	[Fact]
	public void EncryptedPlayerPrefsNecitelneVUlozenychPrefs ()
	{
		SeSouborem (soubor => {
			EncryptedPlayerPrefs.SetInt ("nejlepsiSkore", 987654);
			PlayerPrefs.Save ();
			string obsah = File.ReadAllText (soubor);
			Assert.DoesNotContain ("nejlepsiSkore", obsah);
			Assert.DoesNotContain ("987654", obsah);
			// The file is assigned again before reading, and the value still comes back as 987654.
			EngineHost.PlayerPrefsFile = soubor;
			Assert.Equal (987654, EncryptedPlayerPrefs.GetInt ("nejlepsiSkore"));
		});
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void EncryptedPlayerPrefsRucneZmenenyZaznamChybi (bool bitovaZmena)
	{
		SeSouborem (soubor => {
			EncryptedPlayerPrefs.SetInt ("mince", 10);
			PlayerPrefs.Save ();
			// The file is a JSON object of string arrays. Single requires exactly one entry, the
			// one for "mince".
			Dictionary<string, string[]> data = JsonSerializer.Deserialize<Dictionary<string, string[]>> (File.ReadAllText (soubor));
			string[] zaznam = data.Values.Single ();
			if (bitovaZmena) {
				// the stored value is XOR-ed, so flipping its last bit makes the plain "i10" read "i11"
				int i = zaznam [1].IndexOf (':');
				byte[] b = Convert.FromBase64String (zaznam [1].Substring (0, i));
				b [b.Length - 1] ^= 1;
				zaznam [1] = Convert.ToBase64String (b) + zaznam [1].Substring (i);
			} else
				zaznam [1] = "11";
			File.WriteAllText (soubor, JsonSerializer.Serialize (data));
			EngineHost.PlayerPrefsFile = soubor;
			// Both edits make the entry read as missing, so the result is 0 rather than 10 or 11.
			Assert.Equal (0, EncryptedPlayerPrefs.GetInt ("mince"));
		});
	}
}
