/*
 * Runs the flying game. It spawns level blocks ahead, turns joystick, accelerometer or VR input
 * into Rigidbody velocity, computes the score, and switches between menu, play and game over.
 * Before start, the player picks a plane by shifting every Litatko sideways, and the number of
 * shifts is kept in PlayerPrefs "posunuto". In Play, the plane left at x = 0 becomes the player.
 * The static playAgain flag survives a scene reload so that Start can call Play straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public class Engine : MonoBehaviour
{
	/// <summary>
	/// Static; Play stores in it the key of the unowned plane whose reward ad it requests.
	/// </summary>
	public static string klicZiskavanehoLitatka = null;

	[Header ("Debug")]
	public bool debugAutoStart;
	public bool debugNesmrtelnost;

	[Header ("Komponenty")]
	public Transform blok;
	[HideInInspector]
	public int skore;
	[HideInInspector]
	public int bonusoveBody = 0;
	public GUIDrag GUIDragVyberLitatka;
	public GUIToggleNastaveni guiToggleKabina;
	public ChovaniKamery chovaniKamery;
	public GameObject[] schovejPriStartu;
	public EngineAchievementy engineAchievementy;
	[Header ("VR")]
	public VR_Nastaveni nastaveniVR;
	public VR_Ovladani ovladaniVR;
    /// <summary>
    /// Set by PlayAgain before the reload and cleared in Start after Play has used it.
    /// </summary>
    public static bool playAgain;

	[HideInInspector]
	public bool startHry;
	[HideInInspector]
	public bool konecHry;
	[HideInInspector]
	public float animaceX;
	[HideInInspector]
	public float animaceY;

	/// <summary>
	/// The sideways spacing, in units, that each selection step passes to PosunLitatko.
	/// </summary>
	int rozestupLitatek = 2;
	float x;
	float y;
	float rychlostLetu;
	Litatko[] litatka;
	float rychlostZataceni;
	EnemyVytvor enemyVytvor;
	NejlepsiSkoreManager nejlepsiSkoreManager;
	IngameUI ingameUI;
	Transform posledniBlok;
	Transform tr;
	Rigidbody rb;
	OvladaniJoystick ovladaniJoystick;
	EveryplayManager everyplayManager;
	OvladaniAkcelerometr ovladaniAkcelerometr;
	ReklamaManager reklamaManager;
	Pasti pasti;
	UnityAnalytics_moje ua;
	IdNet_moje idNet_moje;

	void Awake ()
	{
		ovladaniJoystick = GetComponent <OvladaniJoystick> ();
		ovladaniAkcelerometr = GetComponent <OvladaniAkcelerometr> ();
	}

    void Start ()
	{
		rb = GetComponent<Rigidbody> ();
		tr = transform;
		ingameUI = GetComponent<IngameUI> ();
		// The first block keeps the prefab's own placement and is flagged prvniBlok. Update chains
		// the later blocks 40 units apart from it.
		posledniBlok = Instantiate (blok);
		posledniBlok.GetComponent<Blok> ().prvniBlok = true;
		enemyVytvor = GetComponentInChildren<EnemyVytvor> ();
		nejlepsiSkoreManager = GetComponent<NejlepsiSkoreManager> ();
		litatka = FindObjectsOfType<Litatko> ();
		idNet_moje = FindObjectOfType<IdNet_moje> ();
		everyplayManager = FindObjectOfType <EveryplayManager> ();
		pasti = GetComponent<Pasti> ();
		reklamaManager = FindObjectOfType <ReklamaManager> ();
		ua = FindObjectOfType <UnityAnalytics_moje> ();

		// Replays the saved selection. With posunuto = 3, every plane is shifted three times by 2,
		// passing false, so the remembered plane returns to where the shifts left it.
		foreach (Litatko l in litatka) {
			for (int i = 0; i < PlayerPrefs.GetInt ("posunuto"); i++) {
				l.PosunLitatko (rozestupLitatek, false);
			}
		}

		// Nastaveni pro VR
		if (VR_System.MamVR ()) {
			ingameUI.animatorTmaveKraje.enabled = false;
			ingameUI.gradientSpodeni.SetActive (false);

			// Only on the first VR run is the cockpit toggle switched on. The vrNastavJednou key
			// keeps later runs from overriding the player's choice.
			if (PlayerPrefs.GetInt ("vrNastavJednou") != 1) {
				guiToggleKabina.NastavStav (true);
				PlayerPrefs.SetInt ("vrNastavJednou", 1);
			}
		}

        // Play runs while playAgain is still true, so it skips the menu button animation; the flag
        // is cleared only afterwards.
        if (playAgain)
        {
            ingameUI.panelManager.ZobrazPanel("Ingame");
            Play();
            playAgain = false;
        }
	}
	
	void Update ()
	{
		// When the player comes within 50 units of the newest block's z, one more block is placed
		// 40 units further on. At most one block is added per frame.
		if (tr.position.z > posledniBlok.position.z - 50) {
			posledniBlok = Instantiate (blok, posledniBlok.position + new Vector3 (0f, 0f, 40f), Quaternion.Euler (-90f, 0, 0));
		}

		// Trap state picks the forward speed for FixedUpdate. After the 0.2 scaling it becomes 12
		// or 6.
		if (pasti.rychlyLet) {
			rychlostLetu = 60f;
		} else {
			rychlostLetu = 30f;
		}
	}

	void FixedUpdate ()
	{
		if (startHry) {

			// zjisteni vysledku akcelerometru ci joysticku
			if (VR_System.MamVR ()) {
				// In VR, head pitch and roll together with the joystick steer horizontally, and
				// head yaw with the joystick steers vertically.
				x = ovladaniVR.vysledekEuler.x + ovladaniVR.vysledekEuler.z + ovladaniJoystick.vysledekJoysticku.x;
				y = ovladaniVR.vysledekEuler.y + ovladaniJoystick.vysledekJoysticku.y;
			} else if (ovladaniAkcelerometr.aktivni) {
				x = ovladaniAkcelerometr.vysledek.x;
				y = ovladaniAkcelerometr.vysledek.z;
			} else {
				x = ovladaniJoystick.vysledekJoysticku.x;
				y = ovladaniJoystick.vysledekJoysticku.y;
			}

			// chova se animace sam, potreba pokaždý snížit na 'normal'
			animaceX = x;
			animaceY = y;

			// zataceni
			x *= rychlostZataceni;
			y *= rychlostZataceni;
			
			// Adds the input to the old velocity and scales everything by 0.2, so sideways speed
			// settles instead of growing. With a constant x of 1, vx settles at 0.25, since v =
			// 0.2(v + 1).
			rb.velocity = new Vector3 (rb.velocity.x + x, rb.velocity.y + y, rychlostLetu) * 0.2f;

			// pretoceni pritoku v reversu
			if (pasti.pretocJoystickHorizontalne) {
				// The flip is applied after damping on every step. With a constant x of 1, vx
				// settles at about -0.17, since v = -0.2(v + 1).
				rb.velocity = new Vector3 (rb.velocity.x * -1f, rb.velocity.y, rb.velocity.z);
			}
			
			if (pasti.pretocJoystickVertikalne) {
				rb.velocity = new Vector3 (rb.velocity.x, rb.velocity.y * -1f, rb.velocity.z);
			}

			// vzdalenost na GUI
			skore = (int)tr.position.z + bonusoveBody;
			// The score is the z distance truncated to a whole number plus bonusoveBody. For
			// example, z = 123.9 with a bonus of 10 gives 133.
			ingameUI.textVzdalenost.text = skore.ToString ();

			// omezeni sveraani obrazovky
			tr.position = new Vector3 (tr.position.x, Mathf.Clamp (tr.position.y, -10f, 10f), tr.position.z);
		}
	}

	void NastavPohledKamery (Litatko litatko)
	{
		// The camera mode comes from the toggle. The cockpit offset is the local position of the
		// plane's kameraPozice, which ChovaniKamery adds without rotating it.
		if (guiToggleKabina.VratToggleNastaveni ()) {
			ChovaniKamery.kameraKabina = true;
		} else {
			ChovaniKamery.kameraKabina = false;
		}

		chovaniKamery.litatkoObjekt = litatko.transform;
		chovaniKamery.offsetUvnitr = litatko.kameraPozice.localPosition;
	}

    public void PlayAgain()
    {
        // The static flag outlives this Engine; Start in the reloaded scene reads it.
        Application.LoadLevel(Application.loadedLevel);
        playAgain = true;
        print("Poustim znova");
    }

	public void Play ()
	{
        idNet_moje.SchovejGUI();

		if (!startHry) {

			// After a game over, Play reloads the scene instead of starting a new run.
			if (konecHry) {
				Application.LoadLevel (Application.loadedLevel);
				print ("Restart hry");
			} else {
				
				foreach (GameObject g in schovejPriStartu) {
					g.SetActive (false);
				}
				
				// pokus o odemceni
				foreach (Litatko l in litatka) {
					// The selected plane is the one whose x truncates to 0, meaning any x in (-1,
					// 1). If that plane is not owned, Play requests a reward ad and returns with
					// schovejPriStartu already hidden and startHry still false.
					if ((int)l.tr.position.x == 0) {
						LitatkoKoupeni lk = l.GetComponent <LitatkoKoupeni> ();
						
						if (!lk.ziskano) {
							klicZiskavanehoLitatka = lk.klicLitatka;
							reklamaManager.ZobrazRewardReklamu ();

							return;
						}

						break;
					}
				}

				// With a controller or desktop input, the selection panel is hidden and its
				// highlight is cleared right away.
				if (KonfigurujJoystickyNastaveni.MamOvladac () || KonfigurujJoystickyNastaveni.MamDesktop ()) {
					ingameUI.vyberLitatkaJoystickPanel.SetActive (false);
					ingameUI.guiJoystickPlay.ZrusHighlightOkamzite ();
				}
				
				foreach (Litatko l in litatka) {
					// The same x test picks the player. That plane gets the Player tag, is snapped
					// to x = 0, and supplies the turn rate and camera setup. The other planes lose
					// the tag and are unparented. Enemy and EnemyVytvor find the player by this
					// tag.
					if ((int)l.tr.position.x == 0) {
						l.tag = "Player";
						l.aktivni = true;
						l.tr.position = new Vector3 (0, l.tr.position.y, l.tr.position.z);
						rychlostZataceni = l.rychlostZataceni;
						NastavPohledKamery (l);
					} else {
						l.tag = "Untagged";
						l.aktivni = false;
						l.tr.parent = null;
					}
				}
				
				startHry = true;
				konecHry = false;

				// The button animation plays only for touch input on a first start.
				if (!KonfigurujJoystickyNastaveni.MamOvladac () &&
				    !KonfigurujJoystickyNastaveni.MamDesktop () &&
                    !playAgain) {
					ingameUI.animatorMenu.SetTrigger ("OdjezdTlacitek");
				}
				if (VR_System.MamVR ()) {
					nastaveniVR.NastavVRGui ("Gameplay");
					ingameUI.animatorTmaveKraje.gameObject.SetActive (false);
					ingameUI.panelManager.ZobrazPanel (ingameUI.ingamePanel);
				} else {
					ingameUI.animatorTmaveKraje.SetTrigger ("ZmizeniKraju");
					ingameUI.panelManager.ZobrazPanel (ingameUI.ingamePanel, 0.8f);
				}
				
				// Spawning starts only here, after the tagging loop, because VytvarejEnemy looks
				// up the Player tag.
				enemyVytvor.VytvarejEnemy ();
				GetComponent<ZmenaProstredi> ().menProstredi = true;
				ovladaniAkcelerometr.ZastavAutoOffset ();
				everyplayManager.Nahravej ();
				engineAchievementy.odstartovano = true;
				
				print ("Nova hra");
			}
		}
	}

	public void KonecHry ()
	{
		// Stops motion and clears startHry, so FixedUpdate no longer steers or scores.
		rb.velocity = Vector3.zero;
		startHry = false;
		konecHry = true;

		// The record animations run only when PorovnejNejlepsiSkore reports a new best.
		if (nejlepsiSkoreManager.PorovnejNejlepsiSkore (skore)) {
			foreach (GUIAnimace ga in ingameUI.animacePadlRekord) {
				ga.animuj = true;
			}
		}
		ingameUI.panelManager.ZobrazPanel (ingameUI.konecPanel);
		idNet_moje.PosliSkoreZobrazTabulku (skore, true, "Best score");
		engineAchievementy.AchKonecLevelu ();
		enemyVytvor.VytvarejEnemyKonec ();
		// The side spawners are found at game over, and each one is stopped.
		EnemyVytvorBocniho[] ebocni = FindObjectsOfType <EnemyVytvorBocniho> ();

		foreach (EnemyVytvorBocniho e in ebocni) {
			e.VytvarejBocnihoKonec ();
		}

		everyplayManager.Stop ();
		reklamaManager.ZobrazReklamu (0.7f);

		// VR returns to its menu by hiding every mesh and skinned mesh renderer and moving the
		// camera and this object to the origin.
		if (VR_System.MamVR ()) {
			ChovaniKamery.kameraKabina = false;

			// skryti prostedi
			MeshRenderer[] m = FindObjectsOfType <MeshRenderer> ();
			foreach (MeshRenderer mr in m) {
				mr.enabled = false;
			}
			
			SkinnedMeshRenderer[] sm = FindObjectsOfType <SkinnedMeshRenderer> ();
			foreach (SkinnedMeshRenderer smr in sm) {
				smr.enabled = false;
			}

			chovaniKamery.transform.position = Vector3.zero;
			chovaniKamery.transform.rotation = Quaternion.Euler (0, 0, 0);

			tr.position = Vector3.zero;
			nastaveniVR.NastavVRGui ("Menu");
		}

		// The plane name sent to analytics is the Player-tagged object's name with the "Litatko "
		// prefix removed.
		ua.Udalost ("Konec hry", "Litatko", GameObject.FindWithTag ("Player").name.Replace ("Litatko ", string.Empty), "Skore", skore);
		print ("Konec hry");
	}

	public void ZmenaLitatka ()
	{
		if (!startHry) {

			// Runs only before start, and only when a drag ended on a side or a gamepad flag is
			// set.
			if (GUIDragVyberLitatka.vyslednaStrana != GUIDrag.VyslednaStrana.Nic ||
                gamepadPosunLevy ||
                gamepadPosunPravy) {

				bool muzuPosunLevy = false;
				bool muzuPosunPravy = false;

				// These checks keep posunuto within 0 to litatka.Length - 1. With 6 planes, a left
				// shift is allowed while posunuto is at most 4.
				if (PlayerPrefs.GetInt ("posunuto") < litatka.Length - 1) {
					muzuPosunLevy = true;
				}
			
				if (PlayerPrefs.GetInt ("posunuto") > 0) {
					muzuPosunPravy = true;
				}

				if (muzuPosunLevy) {
					if (GUIDragVyberLitatka.vyslednaStrana == GUIDrag.VyslednaStrana.Leva ||
                        gamepadPosunLevy) {
				
						PlayerPrefs.SetInt ("posunuto", PlayerPrefs.GetInt ("posunuto") + 1);
				
						foreach (Litatko l in litatka) {
							l.PosunLitatko (rozestupLitatek, true);
						}
						
					}
				}

				if (muzuPosunPravy) {
					if (GUIDragVyberLitatka.vyslednaStrana == GUIDrag.VyslednaStrana.Prava ||
                        gamepadPosunPravy) {						

						PlayerPrefs.SetInt ("posunuto", PlayerPrefs.GetInt ("posunuto") - 1);
				
						foreach (Litatko l in litatka) {
							l.PosunLitatko (-rozestupLitatek, true);
						}
					}
				}

				// Clears the drag result so the same gesture is not applied again.
				GUIDragVyberLitatka.ResetVysledku ();

			}

		}
	}

    bool gamepadPosunLevy;
    bool gamepadPosunPravy;

    /// <summary>
    /// The flag is held only for this one ZmenaLitatka call, so it acts like a single left drag.
    /// </summary>
    public void GamepadPosunLevy()
    {
        gamepadPosunLevy = true;
        ZmenaLitatka();
        gamepadPosunLevy = false;
    }

    public void GamepadPosunPravy()
    {
        gamepadPosunPravy = true;
        ZmenaLitatka();
        gamepadPosunPravy = false;
    }

	public void PlayNaZmeneLitatka ()
	{
		// Only a tap result starts the game. The result is reset first so it is not read again.
		if (GUIDragVyberLitatka.vyslednaStrana == GUIDrag.VyslednaStrana.Tap) {
			GUIDragVyberLitatka.ResetVysledku ();
			Play ();
		}
	}

}
