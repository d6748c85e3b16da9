/*
 * Applies the saved graphics level, the "grafika" PlayerPrefs value, to the scene. It can set the
 * matching Unity quality level, then switches on the effect components and sets the antialiasing
 * listed for that level in stupne. NastavGrafiku runs when KvalitaSystem starts and when the
 * settings UI changes the level. It also runs after each scene load, but only once KvalitaSystem
 * has finished its Start.
 */
using UnityEngine;

public class KvalitaManager : MonoBehaviour {

	[System.Serializable]
	public class Stupne
	{
		[Header("Mobilni")]
		public MonoBehaviour[] aktivniEfekty;
        public AntialiasingOverride antialiasingOverride;

		[Header("Desktop")]
		[Tooltip("Standalone a WebGL")]
		public MonoBehaviour[] aktivniEfektyDesktop;
        public AntialiasingOverride antialiasingOverrideDesktop;

        public enum AntialiasingOverride
        {
            Vypnuto = 0,
            x0 = 1,
            x2 = 2,
            x4 = 3,
            x8 = 4
        }

	}

	[Header("Stupne grafiky")]
	public Stupne[] stupne;

	public void NastavGrafiku()
	{
        int grafika = PlayerPrefs.GetInt("grafika");

        if (KvalitaSystem._unityQualitySettings)
        {
            QualitySettings.SetQualityLevel(grafika, false); // nevypinaj si Vertical sync a Anti alias
        }

		// Every effect of every level, mobile and desktop, is switched off first; then only the
		// mobile list of the chosen level is switched on. With grafika 2, only
		// stupne[2].aktivniEfekty end up enabled. The saved value indexes stupne directly, so it
		// must stay below stupne.Length.
		if(stupne.Length > 0)
		{
            foreach (Stupne stupen in stupne)
            {
                foreach (MonoBehaviour efekt in stupen.aktivniEfektyDesktop)
                {
                    if(efekt != null)
                        efekt.enabled = false;
                }
                foreach (MonoBehaviour efekt in stupen.aktivniEfekty)
                {
                    if (efekt != null)
                        efekt.enabled = false;
                }

            }

			foreach(MonoBehaviour efekt in stupne[grafika].aktivniEfekty)
			{
                if (efekt != null)
                    efekt.enabled = true;
			}

            NastavAA(stupne[grafika].antialiasingOverride);
        }
    }

	void OnLevelWasLoaded()
	{
        if (KvalitaSystem._init)
        {
            NastavGrafiku();
        }
	}

    /// <summary>
    /// Vypnuto has no case, so that choice leaves QualitySettings.antiAliasing as it was.
    /// </summary>
    void NastavAA(Stupne.AntialiasingOverride AA)
    {
       switch(AA)
        {
            case Stupne.AntialiasingOverride.x0:
                QualitySettings.antiAliasing = 0;
                print("KVALITA: AA 0");
                break;
            case Stupne.AntialiasingOverride.x2:
                QualitySettings.antiAliasing = 2;
                print("KVALITA: AA 2");
                break;
            case Stupne.AntialiasingOverride.x4:
                QualitySettings.antiAliasing = 4;
                print("KVALITA: AA 4");
                break;
            case Stupne.AntialiasingOverride.x8:
                QualitySettings.antiAliasing = 8;
                print("KVALITA: AA 8");
                break;
        }
    }

}
