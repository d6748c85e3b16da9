/*
 * Holds the process-wide VR mode in two static fields. One is a forced type set in the Inspector;
 * the other is a user choice, read from PlayerPrefs "VRSystem" only when nothing is forced. The
 * object persists across scene loads. The queries count VR as on when either field differs from
 * Vypnuto.
 */
using UnityEngine;

public class VR_System : MonoBehaviour {

	public enum VR {Vypnuto, Cardboard, MergeVR, MVRVxMask};

	[Header ("Nastaveni")]
	public VR vynucenaVR = VR.Vypnuto;
	public static VR _vynucenaVR;
	public static VR _normalniVR;


	public static bool MamVR ()
	{
		if (_normalniVR != VR.Vypnuto || _vynucenaVR != VR.Vypnuto)
		{
			return true;
		}
		return false;
	}

	public static bool MamVR (VR typVR)
	{
		if (_normalniVR == typVR || _vynucenaVR == typVR)
		{
			return true;
		}
		return false;
	}

	public static bool MamNormalniVR ()
	{
		if (_normalniVR == VR.Vypnuto)
		{
			return false;
		}
		return true;
	}

	public static bool MamVynucenouVR ()
	{
		if (_vynucenaVR == VR.Vypnuto)
		{
			return false;
		}
		return true;
	}


	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		Init ();
	}

	private void Init ()
	{
		_vynucenaVR = vynucenaVR;

		//NORMALNI VR, NELZE PREPINAT NA ZACATKU MENU, JE JI NUTNE VYPRAZDNIT
		if (_vynucenaVR == VR.Vypnuto)
		{
			// With the key absent, GetInt returns 0, which casts to Vypnuto, the first enum
			// member.
			_normalniVR = (VR) PlayerPrefs.GetInt ("VRSystem");
		}
		//VYNUTIL JSEM VR (DEFAULT PRESET PRO ZARIZENI)
		else
		{
			Debug.Log ("<color=green>" + _vynucenaVR.ToString () + " vynucen</color>");
		}
	}
}
