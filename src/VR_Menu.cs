/*
 * Button handlers that change the VR mode: each path turns VR off or selects a type, then NastavVR
 * saves it and reloads the current scene. Start hides the menu button when VR is forced or on the
 * listed devices, and colors the icon red while VR is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class VR_Menu : MonoBehaviour
{
	[Header ("Defaultni VR")]
	[Tooltip ("Nastavuji kdyz mam pouze jednu VR")]
	public VR_System.VR VR;

	[Header ("Komponenty")]
	public GameObject VRMenuTlacitko;
	public GameObject VRPanel;
	public RawImage VRIkonka;


	public void ProvedVRPanel ()
	{
		// Works as a toggle: with VR on it turns VR off, otherwise it opens the panel instead of
		// picking a type.
		if (VR_System._normalniVR != VR_System.VR.Vypnuto)
		{
			NastavVypnutiVR ();
		}
		else
		{
			FindObjectOfType<PanelManager>().ZobrazPanel (VRPanel);
		}
	}

	public void ProvedVR ()
	{
		//Vypinam normalni VR
		if (VR_System._normalniVR != VR_System.VR.Vypnuto)
		{
			NastavVypnutiVR ();
		}
		//Zapinam danou VR
		else
		{
			NastavVR (VR);
		}
	}

	public void ProvedCardboardVR ()
	{
		NastavVR (VR_System.VR.Cardboard);
	}

	public void ProvedMergeVR ()
	{
		NastavVR (VR_System.VR.MergeVR);
	}


	void Start ()
	{
		//!Zakazu zapinani VR v menu, az v aplikaci
		if (VR_System.MamVynucenouVR () == true || KonfigurujJoystickyNastaveni.shield == true || 
		    KonfigurujJoystickyNastaveni._androidTV == true)
		{
			VRMenuTlacitko.SetActive (false);
		}
		
		if (VR_System.MamVR () == true)
		{
			VRIkonka.color = Color.red;
		}
		else
		{
			VRIkonka.color = Color.white;
		}
	}

	private void NastavVypnutiVR ()
	{
		NastavVR (VR_System.VR.Vypnuto);
	}

	private void NastavVR (VR_System.VR typVR)
	{
		// Writes the choice both to the static field that VR_System's queries read and to
		// PlayerPrefs "VRSystem", then reloads so the scene's setup code runs again with it.
		VR_System._normalniVR = typVR;
		PlayerPrefs.SetInt ("VRSystem", (int)typVR);
		Application.LoadLevel (Application.loadedLevel);
	}
}
