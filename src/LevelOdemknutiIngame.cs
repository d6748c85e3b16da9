using UnityEngine;

// Je vyuzivano u tlacitka Player exit a Player death
public class LevelOdemknutiIngame : MonoBehaviour {

    
    [Range(-2, 4)]
    [Tooltip("Offset index dalsiho levelu (dalsi level je index soucasneho + offset)")]
    public int offsetLevelIndex = 0; // starch skriptu nemeni, pouze manualni zmena v inspectoru

	string nazevDalsihoLevelu;

    [Header("Nacitany level")]
    public string prefixNazvuLevelu = "Level_";

    [Multiline]
    [Header("Nastaveni")]
    public string rewardOdemknutiDialog = "LEVEL IS\nUNLOCKED NOW";
    public string menuScena = "Menu";

    /// <summary>
    /// From a level's exit or death button: on the last scene return to the menu, otherwise load
    /// the next level or offer an ad to unlock it.
    /// </summary>
    public void Proved()
    {
		ReklamaManager rekl = FindObjectOfType<ReklamaManager>();
		if(!rekl.JeReklamaZobrazena())
		{
			// Compares build indices, so the menu and levels must sit in build settings in that
			// order.
			if(Application.loadedLevel == Application.levelCount - 1)
	        {
	            Application.LoadLevel(menuScena);
	            print("Posledni level, vracim se do menu");
	        }else
	        {
				// Name comes from the build index plus offset; with index 3 and offset 0 this is
				// prefix + 3.
				nazevDalsihoLevelu = prefixNazvuLevelu + (Application.loadedLevel + offsetLevelIndex);
				print("Dalsi level bude: " + nazevDalsihoLevelu);
				// 0 means no record, i.e. locked, unless this level is completed (1), as in the menu.
				if(EncryptedPlayerPrefs.GetInt(nazevDalsihoLevelu) == 0 && EncryptedPlayerPrefs.GetInt(prefixNazvuLevelu + (Application.loadedLevel + offsetLevelIndex - 1)) != 1)
				{
					print("Odemykam level ...");
					rekl.ZobrazRewardReklamu();
				}else
				{
					print("Level odemknut, spoustim ...");
					Application.LoadLevel(nazevDalsihoLevelu);
				}
	        }
		}
    }

	// metoda posilana pres ReklamaManager
	public void RewardOdemknutiLevelu()
	{
		// odemkni a zobraz dialog
		EncryptedPlayerPrefs.SetInt(nazevDalsihoLevelu, -1);

		DialogManager.Metoda metoda = new DialogManager.Metoda(SpustDalsiLevel);
		FindObjectOfType<DialogManager>().ZobrazOkDialog(rewardOdemknutiDialog, metoda);
        
    }

    void SpustDalsiLevel()
    {
        print("Automaticky spoustim odemknuty level");
        Application.LoadLevel(nazevDalsihoLevelu);
    }


}
