/*
 * Places the camera every frame, either at a cockpit point on the chosen plane or in a trailing
 * view behind it. Engine.NastavPohledKamery sets kameraKabina, litatkoObjekt and offsetUvnitr when
 * a game starts. The VR branch and the cockpit branch both read litatkoObjekt, so they must not
 * run with the game started before that call.
 */
using UnityEngine;

public class ChovaniKamery : MonoBehaviour
{

	/// <summary>
	/// Static, so Engine and Enemy read it without a reference. OnLevelWasLoaded resets it, so
	/// every reloaded scene starts in the trailing view.
	/// </summary>
	public static bool kameraKabina = false;
	public Vector3 offsetZezadu = new Vector3 (0f, 4.52f, -5.6f);
	public Vector3 offsetZezaduVR;

	[HideInInspector]
	public Transform litatkoObjekt;
	[HideInInspector]
	public Vector3 offsetUvnitr;

	Transform tr;
	Transform engineTr;
	Engine engine;

	void Start ()
	{
		tr = transform;
		engineTr = GameObject.FindWithTag ("Engine").transform;
		engine = engineTr.gameObject.GetComponent<Engine>();
	}

	void OnLevelWasLoaded ()
	{
		kameraKabina = false;
	}

	void Update ()
	{
		if (kameraKabina && engine.startHry) {
			// v kokpitu
			tr.position = new Vector3 (
				litatkoObjekt.position.x + offsetUvnitr.x,
				litatkoObjekt.position.y + offsetUvnitr.y,
				litatkoObjekt.position.z + offsetUvnitr.z);
			
			// The cockpit view adds offsetUvnitr to the plane's position without rotating it and
			// keeps a fixed, level rotation.
			tr.rotation = Quaternion.Euler (0, 0, 0);
		} else {
			// zezadu
			if (VR_System.MamVR ()) {
				if (engine.startHry && !engine.konecHry) {
					tr.position = new Vector3 (litatkoObjekt.position.x + offsetZezaduVR.x,
					                           litatkoObjekt.position.y + offsetZezaduVR.y,
					                           litatkoObjekt.position.z + offsetZezaduVR.z);
				} else {
					// Before a game starts or after it ends, VR follows the engine transform,
					// which KonecHry moves to the origin.
					tr.position = new Vector3 (engineTr.position.x + offsetZezaduVR.x,
					                           engineTr.position.y + offsetZezaduVR.y,
					                           engineTr.position.z + offsetZezaduVR.z);
				}
					
			} else {
				// Only x and y are scaled toward the origin, so the camera moves less than the
				// engine. For example, engine x = 10 gives camera x = 8, and engine y = 10 gives
				// (10 + 4.52) * 0.7 ≈ 10.16.
				tr.position = new Vector3 (
					(engineTr.position.x + offsetZezadu.x) * 0.8f,		// aby letadlo nebylo uplne na kraji
					(engineTr.position.y + offsetZezadu.y) * 0.7f,
					    engineTr.position.z + offsetZezadu.z);
			}						
			
			tr.rotation = Quaternion.Euler (22, 0, 0);
		}
	}
}
