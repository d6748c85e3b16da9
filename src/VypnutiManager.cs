/*
 * Shows a quit-confirmation dialog that Escape toggles, moves selection to the cancel button while
 * it is open and restores the earlier selection when it closes. Start styles the three texts and
 * may remove button highlighting for non-controller input.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VypnutiManager : MonoBehaviour {
	public Font font;
	[Header("Fonty")]
	[Range(20,100)]
	public int velikostFontConfirm = 50;
	[Range(20,100)]
	public int velikostFontTlacitka = 40;

	[Header("Komponenty")]
	public GameObject dialog;
	public GameObject buttonZrusit;
	public Selectable[] buttonky;
	public Text[] texty;
	[Header("Nastaveni")]
	public bool aktivni = true;

   GameObject guiVybranePredtim;

	void Start(){
		dialog.SetActive(false);
		// texty needs at least three entries: index 0 holds the question, and 1 and 2 hold the
		// button labels.
		texty[0].font = font;
		texty[1].font = font;
		texty[2].font = font;
		texty[0].fontSize = velikostFontConfirm;
		texty[1].fontSize = velikostFontTlacitka;
		texty[2].fontSize = velikostFontTlacitka;
		// Highlighting is removed unless the shield or gamepad flag is set, and always when the
		// desktop flag asks for it.
		if ((!KonfigurujJoystickyNastaveni.shield && !KonfigurujJoystickyNastaveni.gamepad) || KonfigurujJoystickyNastaveni._vypniHighlightProDesktop) {
			VypniHighlight();
		}
	}

	void Update(){
	   if (aktivni && Input.GetKeyDown(KeyCode.Escape)) {
		   dialog.SetActive(!dialog.activeSelf);
		   if (dialog.activeSelf) {
			   // The prior selection is saved so closing can restore it and controller navigation
			   // continues from there.
			   guiVybranePredtim = EventSystem.current.currentSelectedGameObject;
			   EventSystem.current.SetSelectedGameObject(buttonZrusit);
		   } else {
			   EventSystem.current.SetSelectedGameObject(guiVybranePredtim);
		   }
		}
	}

	private void VypniHighlight(){
		foreach (var button in buttonky) {
			SpriteState spriteState = button.spriteState;
			spriteState.highlightedSprite = null;
			button.spriteState = spriteState;

			var colorBlock = button.colors;
			// Highlighting is hidden by reusing the normal colour, and each struct is read,
			// changed and assigned back because the properties return copies.
			colorBlock.highlightedColor = colorBlock.normalColor;
			button.colors = colorBlock;
		}
	}

	/// <summary>
	/// Restores the selection before hiding, the same way the Escape close path does.
	/// </summary>
	public void ZrusVypnuti(){
		EventSystem.current.SetSelectedGameObject(guiVybranePredtim);
		dialog.SetActive(false);
	}

	public void Vypnuti(){
		Application.Quit();
		print("Vypinam hru");
	}
}
