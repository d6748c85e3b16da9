/*
 * Turns the orientation of gyroObjekt into three smoothed values, each within -1..1, exposed as
 * vysledekEuler. Each frame while VR is on, it measures yaw, pitch and roll against world axes and
 * gives each a sign in NastavStranu. It then adds offsetEuler, clamps to ±rozsahEuler, lerps, and
 * divides by rozsahEuler.
 */
using UnityEngine;

public class VR_Ovladani : MonoBehaviour {

	private enum DetekceOsy {X, Y, Z};

	[Header ("Komponenty")]
	[Tooltip ("Kamera nebo objekt, ktery meni rotaci podle gyroskopu")]
	public Transform gyroObjekt;
	public Vector3 offsetEuler;
	[Tooltip ("Potrebuji Vysledek Objekt pro spravny Euler")]
	public Vector3 vysledekEuler;
	
	[Header ("Vysledek")]
	[Range (0, 100)]
	public float rychlostLerpu = 20;
	[Space (10f)]
	[Range (0, 40)]
	public float rozsahEuler = 20;
	private Vector3 uhelLerp;
	private Vector3 uhel;

	
	void Update ()
	{
		if (VR_System.MamVR () == true && gyroObjekt != null)
		{
			// Vector3.Angle is unsigned; e.g. facing 30° left gives 30. That becomes -30, clamps
			// to -20, and once the lerp settles gives -20 / 20 = -1.
			float uhelX = Vector3.Angle (Vector3.forward, new Vector3 (gyroObjekt.forward.x, 0, gyroObjekt.forward.z));
			uhelX = NastavStranu (uhelX, DetekceOsy.X);
			uhelX = Mathf.Clamp (uhelX + offsetEuler.x, -rozsahEuler, rozsahEuler);

			float uhelY = Vector3.Angle (Vector3.forward, new Vector3 (0, gyroObjekt.forward.y, gyroObjekt.forward.z));
			uhelY = NastavStranu (uhelY, DetekceOsy.Y);
			uhelY = Mathf.Clamp (uhelY + offsetEuler.y, -rozsahEuler, rozsahEuler);

			float uhelZ = Vector3.Angle (Vector3.right, new Vector3 (gyroObjekt.right.x, gyroObjekt.right.y, 0));
			uhelZ = NastavStranu (uhelZ, DetekceOsy.Z);
			uhelZ = Mathf.Clamp (uhelZ + offsetEuler.z, -rozsahEuler, rozsahEuler);

			//LERPUJI UHEL
			uhelLerp = new Vector3 (uhelX, uhelY, uhelZ);
			// Covers rychlostLerpu × deltaTime of the gap each frame, e.g. 20 × 1/60 ≈ 0.33 at 60
			// fps.
			uhel = Vector3.Lerp (uhel, uhelLerp, rychlostLerpu * Time.deltaTime);

			//VYSLEDEK
			vysledekEuler = uhel / rozsahEuler;
		}
	}

	private float NastavStranu (float uhel, DetekceOsy osa)
	{
		Vector3 cross;

		switch (osa)
		{
		case DetekceOsy.X:
			// For a forward vector (x, 0, z), cross.y equals x, so turning toward -x makes the
			// angle negative.
			cross = Vector3.Cross (Vector3.forward, gyroObjekt.forward);
			if (cross.y < 0)
			{
				uhel = -uhel;
			}
			break;

		case DetekceOsy.Y:
			cross = Vector3.Cross (Vector3.forward, gyroObjekt.forward);
			if (cross.x > 0)
			{
				uhel = -uhel;
			}
			break;

		case DetekceOsy.Z:
			cross = Vector3.Cross (Vector3.right, gyroObjekt.right);
			if (cross.z > 0)
			{
				uhel = -uhel;
			}
			break;
		}
		return uhel;
	}
}
