/*
 * Fits the UI canvas and camera to screen orientation by setting the CanvasScaler's width/height
 * match and the main camera's field of view. On mobile and in the editor it polls the orientation
 * once a second from Start. On other platforms it applies the landscape values once. soucasneFOV
 * mirrors the last FOV applied, so other scripts can read it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIZmenaOrientace : MonoBehaviour {
		
	[Header("Aktivace")]
	public bool detekujOrientaci = true;

	[Header("Nastaveni")]
	[Range(0f, 1f)]
	public float portraitMatch; 
	/// <summary>
	/// Feeds CanvasScaler.matchWidthOrHeight, where 0 scales by width and 1 by height.
	/// </summary>
	[Range(0f, 1f)]
	public float landscapeMatch = 1f;
	[Space(10)]
	public int portraitFOV = 60;
	public int landscapeFOV = 60;

	[Header("FOV")]
	[Tooltip("Urceno pro cteni jinych skriptu")]
	public int soucasneFOV;

	private CanvasScaler canvasScaler;
	private Camera kamera;

	private void Start()
	{
		// Expects a CanvasScaler on this GameObject and a camera tagged MainCamera.
		canvasScaler = GetComponent<CanvasScaler>();
        kamera = Camera.main;

		//Kvuli editoru na mobilu spustim kazdych x sekund - Nespusti se hned primo, proto je to v Start metode
		if(Application.isMobilePlatform || Application.isEditor)
		{
			// The repeat interval of 1 second means an orientation change is picked up within
			// about a second.
			InvokeRepeating("NastavScalerPodleOrientace", 0f, 1f);
		}
		else
		{
			canvasScaler.matchWidthOrHeight = landscapeMatch;
			kamera.fieldOfView = landscapeFOV;
			soucasneFOV = landscapeFOV;
		}
	}

	private void NastavScalerPodleOrientace()
	{
		// Turning detection off skips the update but leaves the repeating invoke running, so
		// turning it back on resumes the updates.
		if(!detekujOrientaci)
			return;

		// Other orientations, such as AutoRotation or Unknown, fall through both branches and keep
		// the previous settings.
		ScreenOrientation orientation = Screen.orientation;
		
		//Portrait 
		if(orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown)
		{
			canvasScaler.matchWidthOrHeight = portraitMatch;
            kamera.fieldOfView = portraitFOV;
            soucasneFOV = portraitFOV;
		}
		//Landscape
		else if(orientation == ScreenOrientation.Landscape || orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight)
		{
			canvasScaler.matchWidthOrHeight = landscapeMatch;
			kamera.fieldOfView = landscapeFOV;
            soucasneFOV = landscapeFOV;
		}
	}
}
