/*
 * Provides UI controls for music volume. Buttons change it in steps of 0.1 and show it as a
 * number. A toggle switches between the manager's default volume and 0. Each change goes both into
 * PlayerPrefs and into the HudbaManager's AudioSource, and the music starts or stops to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudbaOvladani:MonoBehaviour
{
    [Header("Tlacitkove nastaveni")]
    public bool tlacitkoveNastaveni;
    public Text textHlasitost;
    [Header("Toggle nastaveni")]
    public bool toggleNastaveni;
    public Toggle hudbaToggle;
    [Tooltip("Pouze pro zobrazeni v grafice")]public int nasobicHlasitosti = 10;

    bool toggleMuzuNastavit;//zabrani volani onvalchanged

    HudbaManager hudbaManager;

    public void ProvedTlacitkoNahoru()
    {
        ProvedTlacitko(0.1f);
    }

    public void ProvedTlacitkoDolu()
    {
        ProvedTlacitko(-0.1f);
    }

    public void ProvedToggle()
    {
        if (toggleMuzuNastavit)
        {
            // isOn already holds the new state here, so true means the user has just turned music
            // on.
            if (hudbaToggle.isOn)//puvodne off
            {
                PlayerPrefs.SetFloat("hudbaHlasitost", hudbaManager.defaultniHlasitost);
                hudbaManager.audioSource.volume = hudbaManager.defaultniHlasitost;

                // SpustHudbuNovou always picks a fresh random clip, so turning the toggle on
                // starts a new track.
                hudbaManager.SpustHudbuNovou();
            }
            else
            {
                PlayerPrefs.SetFloat("hudbaHlasitost", 0f);
                hudbaManager.audioSource.volume = 0;

                hudbaManager.ZastavHudbu();
            }
        }
    }

    void Awake()
    {
        // The manager persists through DontDestroyOnLoad, so it can be found from any scene that
        // contains these controls.
        hudbaManager = FindObjectOfType<HudbaManager>();
    }

    void OnEnable()
    {
        if (tlacitkoveNastaveni)
        {
            NastavHlasitostText();
        }

        if (toggleNastaveni)
        {
            // Setting isOn below would reach ProvedToggle; with the flag false, that call changes
            // nothing.
            toggleMuzuNastavit = false;

            // Any saved volume above 0 shows the switch on, as the music plays then; 0 shows it off.
            if (PlayerPrefs.GetFloat("hudbaHlasitost") > 0f)
            {
                hudbaToggle.isOn = true;
            }
            else
            {
                hudbaToggle.isOn = false;
            }

            toggleMuzuNastavit = true;
        }
    }

    void NastavHlasitostText()
    {
        if (textHlasitost != null)
        {
            // Display only: volume 0.7 with multiplier 10 shows "7"; rounded, since the saved steps
            // of 0.1 are not exact (0.8 is stored as 0.79999995).
            textHlasitost.text = Mathf.RoundToInt(PlayerPrefs.GetFloat("hudbaHlasitost") * nasobicHlasitosti).ToString();
        }
    }

    void ProvedTlacitko(float zmena)
    {
        float hl = PlayerPrefs.GetFloat("hudbaHlasitost");
        hl += zmena;

        // Keeps the volume within 0..1. For example, 0.95+0.1 gives 1.05, which becomes 1;
        // 0.05-0.1 gives -0.05, which becomes 0 and stops the music.
        hl = Mathf.Clamp01(hl);

        PlayerPrefs.SetFloat("hudbaHlasitost", hl);
        hudbaManager.audioSource.volume = hl;

        NastavHlasitostText();

        if (hl == 0f)
        {
            hudbaManager.ZastavHudbu();
        }
        else
        {
            // Raising the volume while music plays doesn't restart the track; it only starts music
            // after it was stopped at 0.
            hudbaManager.SpustHudbuPokudNehraje();
        }
    }



}
