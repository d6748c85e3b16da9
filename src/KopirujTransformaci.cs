/*
 * While aktivni is set, makes a driven object follow a driving transform's position and rotation
 * in LateUpdate. At start it can find the driver by tag. The motion is written to an offset
 * transform, which defaults to the driven object itself. On each activation, NastavOffsetPivotu
 * first snaps the offset onto the driver and then restores the driven object's saved world
 * position and rotation, before the per-frame copying begins.
 */
using UnityEngine;

public class KopirujTransformaci : MonoBehaviour 
{
	[Header("Aktivace")]
	public bool aktivni;
	[Header("Ridici objekt")]
	[Tooltip("Nekdy ho potrebuju teprve najit")]
	public bool najdiRidiciObjekt;
	public Transform ridiciObjekt;
	[Tooltip("Kdyz nenastavim pouzije se soucasny")]
	[Header("Rizeny objekt")]
	public Transform rizenyObjekt;
	[Tooltip("Nepovinne, ale skoci to pri zapinani")]
	public Transform rizenyObjektOffset;
	private bool provedeno;
	[Space(10)]
	public bool pozice = true;
	public bool rotace = true;
	public string ridiciObjektTag = "Player";

	void Start()
	{
		if (najdiRidiciObjekt == true)
		{
			// An object tagged with ridiciObjektTag, which defaults to Player, has to exist when
			// Start runs, because .transform is read straight from the result.
			ridiciObjekt = GameObject.FindWithTag (ridiciObjektTag).transform;
		}
		if (rizenyObjekt == null)
		{
			rizenyObjekt = transform;
		}
		if (rizenyObjektOffset == null) 
		{
			rizenyObjektOffset = rizenyObjekt;
		}
	}


	void NastavOffsetPivotu()
	{
		Vector3 zalohaPozice = rizenyObjekt.position;
		Quaternion zalohaRotace = rizenyObjekt.rotation;
		rizenyObjektOffset.position = ridiciObjekt.position;
		rizenyObjektOffset.rotation = ridiciObjekt.rotation;
		rizenyObjekt.position = zalohaPozice;
		rizenyObjekt.rotation = zalohaRotace;
	}

	void LateUpdate()
	{
		if (aktivni == true)
		{
			if (!provedeno) 
			{
				NastavOffsetPivotu ();
				provedeno = true;
			}
			if (pozice == true) 
			{
					rizenyObjektOffset.position = ridiciObjekt.position;
			}
			if (rotace == true) 
			{
				rizenyObjektOffset.rotation = ridiciObjekt.rotation;
			}
		} else 
		{
			// Clearing provedeno makes the next activation run the pivot setup again.
			provedeno = false;
		}
	}
}
