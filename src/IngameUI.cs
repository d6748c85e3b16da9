/*
 * Holds two parallel sets of in-game UI references, one under the Zarizeni header and one under
 * Desktop. In Awake it copies one set into the hidden fields without a suffix, and other code
 * reads those fields. Only KonfigurujJoystickyNastaveni.MamDesktop() decides which set is copied.
 * The copy happens in Awake, so code in another object's Awake may run first and find those fields
 * still null. Reading them from Start or later avoids this.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameUI : MonoBehaviour {

	/// <summary>
	/// Used when MamDesktop() is false; each field has a matching field of the same name ending in
	/// Desktop.
	/// </summary>
	[Header ("Zarizeni")]
	public PanelManager panelManagerZarizeni;
	public Text textVzdalenostZarizeni;
	public Animator animatorMenuZarizeni;
	public Animator animatorTmaveKrajeZarizeni;
	public GameObject ingamePanelZarizeni;
	public GameObject konecPanelZarizeni;
	public GameObject vyberLitatkaJoystickPanelZarizeni;
	public GUIJoystickHighlight guiJoystickPlayZarizeni;
	public GUIAnimace[] animacePadlRekordZarizeni;

	[Header ("Desktop")]
	public PanelManager panelManagerDesktop;
	public Text textVzdalenostDesktop;
	public Animator animatorMenuDesktop;
	public Animator animatorTmaveKrajeDesktop;
	public GameObject ingamePanelDesktop;
	public GameObject konecPanelDesktop;
	public GameObject vyberLitatkaJoystickPanelDesktop;
	public GUIJoystickHighlight guiJoystickPlayDesktop;
	public GUIAnimace[] animacePadlRekordDesktop;
	
	[Header ("VR")]
	public GameObject gradientSpodeni;
	
	/// <summary>
	/// Hidden in the Inspector because Awake overwrites every one of these fields, whatever is set
	/// there.
	/// </summary>
	[HideInInspector]
	public PanelManager panelManager;
	[HideInInspector]
	public Text textVzdalenost;
	[HideInInspector]
	public Animator animatorMenu;
	[HideInInspector]
	public Animator animatorTmaveKraje;
	[HideInInspector]
	public GameObject ingamePanel;
	[HideInInspector]
	public GameObject konecPanel;
	[HideInInspector]
	public GameObject vyberLitatkaJoystickPanel;
	[HideInInspector]
	public GUIJoystickHighlight guiJoystickPlay;
	[HideInInspector]
	public GUIAnimace[] animacePadlRekord;
	
	
	void Awake ()
	{
		// Both branches assign every selected field. A new field pair needs a line in each branch,
		// or the field stays unset on one platform.
		if (KonfigurujJoystickyNastaveni.MamDesktop() == true)
		{
			panelManager = panelManagerDesktop;
			textVzdalenost = textVzdalenostDesktop;
			animatorMenu = animatorMenuDesktop;
			animatorTmaveKraje = animatorTmaveKrajeDesktop;
			ingamePanel = ingamePanelDesktop;
			konecPanel = konecPanelDesktop;
			vyberLitatkaJoystickPanel = vyberLitatkaJoystickPanelDesktop;
			guiJoystickPlay = guiJoystickPlayDesktop;
			animacePadlRekord = animacePadlRekordDesktop;
		}
		else
		{
			panelManager = panelManagerZarizeni;
			textVzdalenost = textVzdalenostZarizeni;
			animatorMenu = animatorMenuZarizeni;
			animatorTmaveKraje = animatorTmaveKrajeZarizeni;
			ingamePanel = ingamePanelZarizeni;
			konecPanel = konecPanelZarizeni;
			vyberLitatkaJoystickPanel = vyberLitatkaJoystickPanelZarizeni;
			guiJoystickPlay = guiJoystickPlayZarizeni;
			animacePadlRekord = animacePadlRekordZarizeni;
		}
	}

}
