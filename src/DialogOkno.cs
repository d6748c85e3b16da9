/*
 * Shows a message dialog: Zobraz sets the text, plays the show animation and, for OK dialogs,
 * moves UI focus to the OK button. Update then closes it on timeout, a key or touch, or Escape.
 * SchovejOkno restores the earlier focus, runs the optional callback and destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DialogOkno:MonoBehaviour
{
    public bool okDialog;
    public Text dialogText;
    public Text dialogOKText;
    public GameObject dialogOKButton;
    public Animator animator;

    [HideInInspector] public bool autoSchovej;
    [HideInInspector] public float delkaTrvaniZobrazeni;

    [HideInInspector] public DialogManager.Metoda metoda;

    bool zobrazeno;
    float pocitadlo;

    KonfigurujJoysticky konfigJoy;




    /// <summary>
    /// Remembered in Zobraz so that closing the dialog can return focus to whatever was selected
    /// before it opened.
    /// </summary>
    GameObject guiVybranePredtim;

    public void Zobraz(string text)
    {
        guiVybranePredtim = EventSystem.current.currentSelectedGameObject;

        dialogText.text = text;

        animator.SetTrigger("Zobraz");
        zobrazeno = true;

        if (okDialog)
        {
            EventSystem.current.SetSelectedGameObject(dialogOKButton);
        }
    }

    void Start()
    {
        konfigJoy = FindObjectOfType<KonfigurujJoysticky>();
    }

    // Update is called once per frame
    void Update()
    {
        if (zobrazeno)
        {
            pocitadlo += Time.unscaledDeltaTime;

            if (pocitadlo >= 1f)
            {
                // Since && binds tighter than ||, this reads as (autoSchovej and time over the
                // limit) or a joystick key press or (a touch on a non-OK dialog). It is only
                // checked after the first second, so the press that opened the dialog can't close
                // it at once.
                if (autoSchovej && pocitadlo > delkaTrvaniZobrazeni ||
                    (konfigJoy.TestStiskuKlavesy() || !okDialog && Input.touchCount > 0))
                {
                    SchovejOkno();
                }
            }
            // Escape is checked outside the one-second wait, so it closes the dialog at any time.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SchovejOkno();
            }
        }
    }

    public void SchovejOkno()
    {
        EventSystem.current.SetSelectedGameObject(guiVybranePredtim);

        if (metoda != null)
        {
            metoda();
        }

        animator.SetTrigger("Schovej");
        // Clearing this stops Update from calling SchovejOkno again while the object waits out its
        // 2-second destroy delay.
        zobrazeno = false;

        Destroy(gameObject, 2f);
    }

    void OnLevelWasLoaded()
    {
        Destroy(gameObject);
    }
}
