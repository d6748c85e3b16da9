/*
 * Switches a UI canvas between keyboard or gamepad control and touch control, and can strip
 * highlighting from UI elements. Start picks the first mode from the static flags in
 * KonfigurujJoystickyNastaveni, so that component's Awake must already have run. Update then
 * watches input and changes mode whenever the other kind of input appears. Each change writes the
 * shared static flags, sets forceModuleActive on the input module and swaps which of the two
 * optional panels is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class KonfigurujJoysticky : MonoBehaviour {

    /*
	 * 1) Pouziti 
	 * pridej na Canvas vznacit to je obtiz v Inspectoru

	 * 2) Nastaveni
	 * Projdi si Edit -> Project settings -> Input inspektor, musi tam byt Submit, Jump, ... (byl tam u me)
	 * */

    [Header("Selectable prvky")]
    public bool najdiSelectable;

    [Header("Panely")]
    public GameObject dotykovyPanel;
    public GameObject klavesovyPanel;

    [ContextMenuItem("Pridej input modul", "NajdiInputModule")]
    public StandaloneInputModule inputModul;

    bool debugDotykoveOvladani;

    [Header("Spoustece klavesoveho ovladani")]
    public string spoustecHorizontal = "Horizontal";
    public string spoustecVertical = "Vertical";
    public string[] spoustecKlavesovehoOvladani = {"Submit", "Jump"};
    
    [ContextMenuItem("Pridej ze sceny", "NajdiSelectable")]
    [Tooltip("Kliknutim pravym je mozno pridat vse ze sceny")]
    public List<Selectable> schovaneSelectable = new List<Selectable>();

    /// <summary>
    /// Returns true when either navigation axis passes a 0.1 dead zone or any listed button is
    /// held. For example, a raw horizontal value of -1 gives 1, which is above 0.1, so it returns
    /// true at once. With an empty button array only the axes count.
    /// </summary>
    public bool TestStiskuKlavesy()
    {
        if (Mathf.Abs(Input.GetAxisRaw(spoustecHorizontal)) > 0.1f || Mathf.Abs(Input.GetAxisRaw(spoustecVertical)) > 0.1f)
        {
            return true;
        }
        else
        {
            foreach(string klavesa in spoustecKlavesovehoOvladani)
            {
                if (Input.GetButton(klavesa))
                {
                    return true;
                }
            }
            return false;
        }
    }

    void Start()
    {
        // pokud nemam gamepad
        if (!KonfigurujJoystickyNastaveni.MamOvladac())
        {
            VypniHighlight();
        }

        // pro desktop
        if (KonfigurujJoystickyNastaveni._vypniHighlightProDesktop)
        {
            VypniHighlight();
        }

        // MamDesktop returns false, so this choice rests on klavesoveOvladani, which
        // NajdiJoysticky sets when it found a controller.
        if (KonfigurujJoystickyNastaveni.MamKlavesoveOvladani() || KonfigurujJoystickyNastaveni.MamDesktop())
        {
            inputModul.forceModuleActive = true;
            if(dotykovyPanel != null)
                dotykovyPanel.SetActive(false);
            if (klavesovyPanel != null)
                klavesovyPanel.SetActive(true);
            print("Zapinam klavesove ovladani");
        }
        else
        {
            // Touch mode is written to the shared flag here so that the next Update can switch to
            // keyboard mode on the first key or axis input.
            KonfigurujJoystickyNastaveni.dotykoveOvladani = true;
            inputModul.forceModuleActive = false;
            if (dotykovyPanel != null)
                dotykovyPanel.SetActive(true);
            if (klavesovyPanel != null)
                klavesovyPanel.SetActive(false);
            print("Zapinam dotykove ovladani");
        }
    }

    void Update()
    {
        KlavesoveDotykoveOvladani();
    }

    /// <summary>
    /// The branches exclude each other within a frame: touch mode switches to keyboard on key or
    /// axis input, and keyboard mode switches to touch on any touch. Each switch sets one flag and
    /// clears the other.
    /// </summary>
    void KlavesoveDotykoveOvladani()
    {
        if (KonfigurujJoystickyNastaveni.MamDotykoveOvladani() && TestStiskuKlavesy())
        {
            KonfigurujJoystickyNastaveni.klavesoveOvladani = true;
            inputModul.forceModuleActive = true;
            KonfigurujJoystickyNastaveni.dotykoveOvladani = false;
            if (dotykovyPanel != null)
                dotykovyPanel.SetActive(false);
            if (klavesovyPanel != null)
                klavesovyPanel.SetActive(true);
            print("Prepinam na klavesove ovladani");
        }else if (KonfigurujJoystickyNastaveni.MamKlavesoveOvladani())
        {
            if (Input.touchCount > 0 || debugDotykoveOvladani)
            {
                KonfigurujJoystickyNastaveni.dotykoveOvladani = true;
                inputModul.forceModuleActive = false;
                KonfigurujJoystickyNastaveni.klavesoveOvladani = false;
                if (dotykovyPanel != null)
                    dotykovyPanel.SetActive(true);
                if (klavesovyPanel != null)
                    klavesovyPanel.SetActive(false);
                print("Prepinam na dotykove ovladani");
            }
        }
    }

    /// <summary>
    /// Gathers targets from a scene-wide search when najdiSelectable is set and from the
    /// hand-filled list. An element found both ways is processed twice with the same result, and
    /// null entries, such as destroyed objects, are skipped.
    /// </summary>
    public void VypniHighlight()
    {
        List<Selectable> vseSelectables = new List<Selectable>();
        vseSelectables.Clear();

        if (najdiSelectable)
        {
            vseSelectables.AddRange(FindObjectsOfType<Selectable>());
        }

        if (schovaneSelectable.Count > 0)
        {
            vseSelectables.AddRange(schovaneSelectable);
        }

        foreach(Selectable prvek in vseSelectables)
        {
            if (prvek == null)
                continue;

            // SpriteState and ColorBlock are structs, so each is copied, changed and assigned
            // back; changing only the copy would not reach the element.
            SpriteState spriteState = prvek.spriteState;
            spriteState.highlightedSprite = null;
            prvek.spriteState = spriteState;

            ColorBlock colorBlock = prvek.colors;
            // Giving the highlighted state the normal color makes it look the same as the normal
            // state.
            colorBlock.highlightedColor = colorBlock.normalColor;
            prvek.colors = colorBlock;
        }
        print("Vypinam highlight");
    }
}
