/*
 * Connects settings controls (plus and minus buttons, a toggle or a slider) to the saved graphics
 * level. Each control writes "grafika" to PlayerPrefs and asks KvalitaManager, if one exists, to
 * apply it at once. OnEnable brings the controls in line with the stored value. The muzuNastavit
 * flag keeps that update from being saved back as a change made by the user.
 */
using UnityEngine;
using UnityEngine.UI;

// vyuziva KvalitaManager a KvalitaSystem
public class KvalitaOvladani : MonoBehaviour {

	[Header("Tlacitkove nastaveni")]
	public bool tlacitkoveNastaveni;
	public Text textHodnoty;
	
	[Header("Toggle nastaveni")]
	public bool toggleNastaveni;
	public Toggle kvalitaToggle;

	[Header("Slider nastaveni")]
	public bool sliderNastaveni;
	public Slider kvalitaSlider;

	/// <summary>
	/// Starts false, so the toggle and slider handlers do nothing until OnEnable has set the
	/// controls.
	/// </summary>
	bool muzuNastavit;

	KvalitaSystem kvalitaSystem;
	KvalitaManager kvalitaManager;

	public void ProvedTlacitkoNahoru()
	{
		ProvedTlacitko(1);
	}

	public void ProvedTlacitkoDolu()
	{
		ProvedTlacitko(-1);
	}

	public void ProvedToggle()
	{
		if(muzuNastavit)
		{
			if(kvalitaToggle.isOn)
			{
				PlayerPrefs.SetInt("grafika", kvalitaSystem.pocetStupnuGrafiky);
			}else
			{
				PlayerPrefs.SetInt("grafika", 0);
			}
			
			if(kvalitaManager != null)
			{
				kvalitaManager.NastavGrafiku();
			}
		}
	}

	public void ProvedSlider()
	{
		if(muzuNastavit)
		{
			PlayerPrefs.SetInt("grafika", (int) kvalitaSlider.value);
		
			if(kvalitaManager != null)
			{
				kvalitaManager.NastavGrafiku();
			}
		}
	}

	void ProvedTlacitko(int zmena)
	{	
		int soucasnaHodnota = PlayerPrefs.GetInt("grafika");
		// Clamping to 0..pocetStupnuGrafiky keeps the level valid: with 5 levels and the value at
		// 5, pressing up gives Clamp(6, 0, 5) = 5.
		soucasnaHodnota = Mathf.Clamp(soucasnaHodnota + zmena, 0, kvalitaSystem.pocetStupnuGrafiky);
		
		PlayerPrefs.SetInt("grafika", soucasnaHodnota);

		NastavGrafikuText();

		if(kvalitaManager != null)
		{
			kvalitaManager.NastavGrafiku();
		}
	}

	void NastavGrafikuText()
	{
		if(textHodnoty != null)
			textHodnoty.text = "" + PlayerPrefs.GetInt("grafika");
	}

	void Awake()
	{
		kvalitaSystem = FindObjectOfType<KvalitaSystem>();
		kvalitaManager = FindObjectOfType<KvalitaManager>();
	}

	void OnEnable()
	{
		if(tlacitkoveNastaveni)
		{
			NastavGrafikuText();
		}

		if(toggleNastaveni)
		{
			muzuNastavit = false;

			// Any level above 0 shows the toggle on; switching it on saves the top level, off saves 0.
			if(PlayerPrefs.GetInt("grafika") > 0)
			{
				kvalitaToggle.isOn = true;
			}else
			{
				kvalitaToggle.isOn = false;
			}

			muzuNastavit = true;
		}
		

		if(sliderNastaveni && kvalitaSystem != null)
		{
			kvalitaSlider.maxValue = kvalitaSystem.pocetStupnuGrafiky;
			kvalitaSlider.wholeNumbers = true;

			// Setting the value in code can raise the slider's change event; while the flag is
			// off, ProvedSlider ignores such a call instead of saving it.
			muzuNastavit = false;

			kvalitaSlider.value = PlayerPrefs.GetInt("grafika");

			muzuNastavit = true;
		}
	}

}
