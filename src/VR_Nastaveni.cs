/*
 * On Start, switches one scene between VR and normal display using VR_System's static state. In VR
 * it first finds the active VRKomponenty entry. It then enables that entry's camera rig, picks the
 * cursor or the joystick event system, and places the canvas in world space from a GUITransformace
 * preset. Finally it locks orientation and keeps the screen awake. Otherwise it restores the plain
 * camera, a screen-overlay canvas, and the orientation captured in static fields by the first
 * instance after launch.
 */
using UnityEngine;
using UnityEngine.UI;

public class VR_Nastaveni : MonoBehaviour
{
	/// <summary>
	/// A named canvas placement; NastavVRGui applies its size, position, rotation and scale to the
	/// canvas RectTransform.
	/// </summary>
	[System.Serializable]
	public class GUITransformaceTyp
	{
		[Space(10)]
		public string nazevGUIPozice;
		/// <summary>
		/// If parentJeGyroObjekt is true, parent is overwritten with the active entry's gyroObjekt
		/// each time this preset is applied.
		/// </summary>
		[Header ("Parent")]
		[Tooltip ("Pripne se na VR kameru, GUI se bude otacet s kamerou")]
		public bool parentJeGyroObjekt;
		[Tooltip ("Kam presunu VR GUI, nepovinne")]
		public Transform parent;
		public Vector3 rotation;
		[Header ("Transformace")]
		public Vector2 widthHeight = new Vector2 (600, 500);
		[Space (10)]
		public Vector3 position = new Vector3 (0, 3.15f, -3);
		public float scale = 0.003f;
	}
	/// <summary>
	/// Objects for one VR type. Init uses the first entry whose typVR is active, so order matters
	/// if two entries could match.
	/// </summary>
	[System.Serializable]
	public class VRKomponentyTyp
	{
		[Space(10)]
		public string popis;
		[Header ("Nastaveni")]
		public VR_System.VR typVR;
		[Tooltip ("Preda objekt do VR Ovladani jako gyro ridici objekt (obvykle kamera co se rozhlizi)")]
		public Transform gyroObjekt;

		[Header ("Systemy")]
		[Tooltip ("Nejvyssi objekt s kamerou, pro schovavani")]
		public GameObject kameraSystem;
		public GameObject eventSystem;
		[Tooltip ("Kamera ktera se da na Canvas pro 3D GUI")]
		public Camera kameraCanvasEvent;
		public GameObject kameraCursor;
		[Header ("Kamery barvy pozadi")]
		public Camera kameraLeva;
		public Camera kameraPrava;
	}

	/// <summary>
	/// Index of the preset applied when VR starts; Range only limits the Inspector slider, not the
	/// array length.
	/// </summary>
	[Tooltip ("Prvni index (0) byva zakladni")]
	[Range (0, 5)]
	[Header ("GUI Pozice")]
	public int indexDefaultniGuiPozice;
	public GUITransformaceTyp[] GUITransformace;
	public VRKomponentyTyp[] VRKomponenty;

	[Header ("Komponenty")]
	public Canvas canvas;
	[Space (10)]
	public GameObject eventSystem;
	public GameObject kamera;

	[Space(10)]
	[Tooltip ("Barva kamery se bude nacitat v Updatu")]
	public bool aktualizujBarvyKamery;


	/// <summary>
	/// Static, so the orientation captured on the first Start survives scene reloads and later
	/// instances only restore it.
	/// </summary>
	public static bool init = false;
	public static ScreenOrientation puvodniOrientace;
	public static bool[] puvodniAutoOrientace = new bool[4];
	//Ma Unity nastavenou automatickou orientaci?
	[Tooltip ("Ma Unity nastavenou automatickou orientaci?")]
	public bool autoOrientace;

	//Moje promenne
	//--------------
	private GUIZmenaOrientace guizmenaOrientace;
	private Camera kameraKomponenta;
	//Index aktivniho VRKomponenty
	private int indexAktivniVR;


	public void NastavVRGui (string nazevPozice)
	{
		// Finds the preset by nazevGUIPozice; an unknown name leaves the canvas unchanged, and
		// among duplicate names the first one wins.
		if (GUITransformace.Length == 0)
		{ 
			return;
		}

		for (int i = 0; i < GUITransformace.Length; i++)
		{
			if (GUITransformace [i].nazevGUIPozice == nazevPozice)
			{
				NastavVRGui (i);
				break;
			}
		}
	}


	void Start ()
	{
		// Must run before Init, because the non-VR branch restores the values captured here.
		ZjistiPuvodniOrientaci ();
		guizmenaOrientace = FindObjectOfType<GUIZmenaOrientace> ();
		kameraKomponenta = kamera.GetComponent<Camera> ();
		Init ();
	}

	void Update ()
	{
		if (VR_System.MamVR () == true && aktualizujBarvyKamery == true)
		{
			AktualizaceBarvyKamery ();
		}
	}

	private void Init ()
	{
		if (VR_System.MamVR () == true)
		{
			//ZJISTUJI AKTIVNI VR
			indexAktivniVR = 0;
			// Counts entries until one matches; e.g. if the second entry's typVR is the active
			// one, the loop stops with the index at 1.
			foreach (VRKomponentyTyp VRK in VRKomponenty)
			{
				if (VR_System.MamVR (VRK.typVR) == true)
				{
					break;
				}
				indexAktivniVR++;
			}

			//ZAPNU KOMPONENTY PRO VR
			kamera.SetActive (false);
			VRKomponenty [indexAktivniVR].kameraSystem.SetActive (true);

			//KONTROLA JOYSTICKU PRED DETEKCI GUI
			KonfigurujJoystickyNastaveni.NajdiJoysticky ();

			//DETEKUI VR GUI
			if (KonfigurujJoystickyNastaveni.MamOvladac () == true)
			{
				// With a controller, the rig's cursor and event system go off and the scene-level
				// eventSystem handles input; without one, the reverse.
				VRKomponenty [indexAktivniVR].kameraCursor.SetActive (false);
				VRKomponenty [indexAktivniVR].eventSystem.SetActive (false);
				eventSystem.SetActive (true);
			}
			else
			{
				VRKomponenty [indexAktivniVR].kameraCursor.SetActive (true);
				eventSystem.SetActive (false);
				VRKomponenty [indexAktivniVR].eventSystem.SetActive (true);
			}
			// Must follow the choice of indexAktivniVR, which supplies the canvas event camera and
			// gyroObjekt.
			NastavVRGui (indexDefaultniGuiPozice);


			//NASTAVUJI ORIENTACI PRO VR ZARIZENI NA JEDNU SILIS DLE SENZORU
			if (VR_System.MamNormalniVR () == true)
			{
				// Only a user-chosen VR locks orientation; forced VR alone leaves orientation as
				// it is.
				NastavOrientaci (true);
			}

			if (guizmenaOrientace != null)
			{
				guizmenaOrientace.detekujOrientaci = false;
				guizmenaOrientace.GetComponent<CanvasScaler>().matchWidthOrHeight = guizmenaOrientace.landscapeMatch;
			}

			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			// VR_Ovladani computes angles only while its gyroObjekt is non-null, so this starts
			// its Update work.
			FindObjectOfType<VR_Ovladani> ().gyroObjekt = VRKomponenty [indexAktivniVR].gyroObjekt;
		}
		else
		{
			//ZAPNU KOMPONENTY PRO NORMALNI KAMERU
			VRKomponenty [indexAktivniVR].kameraSystem.SetActive (false);
			kamera.SetActive (true);
			VRKomponenty [indexAktivniVR].eventSystem.SetActive (false);
			eventSystem.SetActive (true);

			// Returns the canvas to screen-space overlay and detaches it from any parent
			// NastavVRGui gave it.
			NastavNormalniGui ();
			//ZMENA ORIENTACE
			//Vracim puvodni orientaci z nastaveni Unity OrientaceZarizeni
			NastavOrientaci (false);
			if (guizmenaOrientace != null)
			{
				guizmenaOrientace.detekujOrientaci = true;
			}

			// Restores the device's own sleep setting, which the VR branch had replaced with
			// NeverSleep.
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	private void NastavVRGui (int indexRozlozeni)
	{
		//!Pokud spoustim v Unity editor
		if (GUITransformace.Length == 0)
		{ 
			return;
		}

		canvas.renderMode = RenderMode.WorldSpace;
		canvas.worldCamera = VRKomponenty [indexAktivniVR].kameraCanvasEvent;

		RectTransform rt = canvas.GetComponent<RectTransform> ();

		//NASTAVUJI RODICE PRO CANVAS
		if (GUITransformace [indexRozlozeni].parentJeGyroObjekt == true)
		{
			GUITransformace [indexRozlozeni].parent = VRKomponenty [indexAktivniVR].gyroObjekt; 
		}
		// With no parent, the canvas stays under its current parent and the position below is
		// relative to it.
		if (GUITransformace [indexRozlozeni].parent != null)
		{
			rt.SetParent (GUITransformace [indexRozlozeni].parent);
		}
		
		rt.sizeDelta = GUITransformace [indexRozlozeni].widthHeight;
		rt.anchoredPosition3D = GUITransformace [indexRozlozeni].position;
		// Rotation is set in world space; size, position and scale are relative to the parent.
		rt.rotation = Quaternion.Euler (GUITransformace [indexRozlozeni].rotation);
		// e.g. under an unscaled parent, scale 0.003 makes a 600 × 500 canvas 1.8 × 1.5 world
		// units.
		rt.localScale = Vector3.one * GUITransformace [indexRozlozeni].scale;
	}

	private void ZjistiPuvodniOrientaci ()
	{
		// Captures either the four auto-rotate flags or the fixed orientation, depending on
		// autoOrientace at that moment, never both.
		if (init == false)
		{
			init = true;
			
			if (autoOrientace)
			{
				puvodniAutoOrientace [0] = Screen.autorotateToLandscapeLeft;
				puvodniAutoOrientace [1] = Screen.autorotateToLandscapeRight;
				puvodniAutoOrientace [2] = Screen.autorotateToPortrait;
				puvodniAutoOrientace [3] = Screen.autorotateToPortraitUpsideDown;
			}
			else
			{
				puvodniOrientace = Screen.orientation;
			}
		}
	}

	private void NastavOrientaci (bool stav)
	{
		if (stav == true)
		{
			//### ORIENTACE PORTRAIT V AUTO MODU NEFUGUJE
			if (autoOrientace)
			{
				// All four auto-rotate directions are disabled so the forced LandscapeLeft below
				// holds.
				Screen.autorotateToLandscapeLeft = false;
				Screen.autorotateToLandscapeRight = false;
				Screen.autorotateToPortrait = false;
				Screen.autorotateToPortraitUpsideDown = false;
			}
		
			if (Screen.orientation != UnityEngine.ScreenOrientation.LandscapeLeft)
			{
				Screen.orientation = UnityEngine.ScreenOrientation.LandscapeLeft;
			}
		}
		else
		{
			if (autoOrientace)
			{
				// AutoRotation goes first, then the saved flags restore which directions the
				// sensor may use.
				Screen.orientation = UnityEngine.ScreenOrientation.AutoRotation;
				Screen.autorotateToLandscapeLeft = puvodniAutoOrientace [0];
				Screen.autorotateToLandscapeRight = puvodniAutoOrientace [1];
				Screen.autorotateToPortrait = puvodniAutoOrientace [2];
				Screen.autorotateToPortraitUpsideDown = puvodniAutoOrientace [3];
			}
			else
			{
				Screen.orientation = puvodniOrientace;
			}
		}
	}

	private void AktualizaceBarvyKamery ()
	{
		// Runs each frame, so background color changes on the plain camera also appear in both eye
		// cameras.
		VRKomponenty [indexAktivniVR].kameraLeva.backgroundColor = kameraKomponenta.backgroundColor;
		VRKomponenty [indexAktivniVR].kameraPrava.backgroundColor = kameraKomponenta.backgroundColor;
	}

	private void NastavNormalniGui ()
	{
		canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		RectTransform rt = canvas.GetComponent<RectTransform> ();
		rt.SetParent (null);
	}
}
