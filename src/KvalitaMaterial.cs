using UnityEngine;

// vyuziva PlayerPrefs ze skriptu KvalitaManager
public class KvalitaMaterial : MonoBehaviour {

	[Header("Nastaveni")]
	public TypPorovnani typPorovnani;
	[Range(0, 5)] public int stupenGrafiky;

	// typ porovnani
	public enum TypPorovnani
	{
		nizsi = 0,	// switch material pokud je grafika nizsi
		vyssi = 1	// switch material pokud je grafika vyssi
	}

	[Header("Komponenty")]
	public Material novyMaterial;
	public MeshRenderer meshRenderer;

	/// <summary>
	/// Compares the saved level with stupenGrafiky once at load; a level change during the scene
	/// does not swap the material back.
	/// </summary>
	void Awake()
	{
		// Reads 0 when the key has never been written.
		int hodnota = PlayerPrefs.GetInt("grafika");

		switch(typPorovnani)
		{
			case TypPorovnani.nizsi:

				if(hodnota < stupenGrafiky)
				{
					meshRenderer.material = novyMaterial;
				}

				break;
			case TypPorovnani.vyssi:

				if(hodnota > stupenGrafiky)
				{
					meshRenderer.material = novyMaterial;
				}

				break;
		}
	}
}
