/*
 * Drives one level button in the menu: it shows the level number, status icon and best score, and
 * either loads the level or asks ReklamaManager for a reward ad that unlocks it. LevelManager
 * fills jmenoLevelu and lm before calling NastavStavTlacitka, so both must be set before Proved is
 * used.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSpousteni : MonoBehaviour {

	[HideInInspector]
	public LevelManager lm;

	[Header("Ikonky")]
	public Texture zamek;
	public Texture splnen;

	[Header("Komponenty")]
	public Text cisloLevelu;
	public Text skoreText;
	[Tooltip("Status pro ikonky")]
	public RawImage statusImage;

	[Header("Info (pouze pro cteni)")]
	public string jmenoLevelu;
	[Tooltip("Muze byt skore nebo cas")]
	public float skore;
	public bool levelSplnen;
    [Tooltip("Byl odemcen rewardem")]
    public bool levelOdemcen;
    

	// prostredek pro zobrazeni a pustit video
	public void Proved()
	{	
		if(levelSplnen || levelOdemcen)
		{
			if(lm.zobrazGUI != null)
            {
                lm.zobrazGUI.SetActive(true);
            }

            foreach (GameObject go in lm.schovejGUI)
            {
                go.SetActive(false);
            }

			Application.LoadLevel(jmenoLevelu);
		}else
		{
			LevelManager.jakyLevelSpoustimRewardemSkript = this;
			ReklamaManager rekl = FindObjectOfType<ReklamaManager>();
			rekl.rewardOdemykaLevel = true;
			rekl.ZobrazRewardReklamu();
		}
	}

    // metoda posilana pres ReklamaManager
    public void RewardOdemknutiLevelu()
    {
        EncryptedPlayerPrefs.SetInt(jmenoLevelu, -1);

		// -2 never equals 1, so the refresh uses only the -1 just saved and shows the level as
		// unlocked.
		NastavStavTlacitka(-2);

        DialogManager dm = FindObjectOfType<DialogManager>();
        dm.ZobrazOkDialog(lm.rewardOdemknutiDialog);
    }
    
	// metoda zobrazujici vysledky levelu + vratici hodnotu z EncryptedPlayerPrefs (zamek/hotovo/toPlay), urceno pro 'start'
	public int NastavStavTlacitka(int predchoziStav)
	{
		if(cisloLevelu != null)
		{
			cisloLevelu.text = jmenoLevelu.Replace(lm.jmenaScenPrefix, string.Empty);
		}

		int stav = EncryptedPlayerPrefs.GetInt(jmenoLevelu);

		// Example: Level2 has no record and Level1 returned 1, so Level2 is shown as playable. The
		// derived -1 is also returned, but the next level needs a 1, so it stays locked unless it
		// has its own record.
		if(stav == 0 && predchoziStav == 1)
		{
			stav = -1; // pokud nema zaznam a soucasne je predchozi splnen => toPlay
		}

		switch(stav)
		{
			case 1:	// splnen
				statusImage.texture = splnen;
				statusImage.color = new Color(1, 1, 1, 1);
				levelSplnen = true;
				break;
			case 0: // locked
				statusImage.texture = zamek;
				statusImage.color = new Color(1, 1, 1, 1);
				break;
			case -1: // unlocked, to play
				statusImage.texture = null;
				statusImage.color = new Color(0, 0, 0, 0);
                levelOdemcen = true;
				break;
		}

		skore = EncryptedPlayerPrefs.GetFloat(jmenoLevelu + lm.jmenaSkorePostfix);

		if(skoreText != null)
		{
			if(skore > 0)
			{
				// Keeps one decimal by truncation: 12.37 becomes (int)123.7 = 123, then 12.3. A
				// score of 0 or below leaves the text empty.
				skoreText.text = "" + ((int)(skore * 10) / 10f);
			}else
			{
				skoreText.text = string.Empty;
			}
		}

		return stav;
	}
}
