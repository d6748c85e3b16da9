/*
 * Spawns randomly chosen block prefabs at four groups of position transforms when the object
 * starts, and shows or hides the dest object according to the static ZmenaProstredi.dest flag.
 * Start calls VytvorBlok once for each group in the order top, bottom, left, right. Each call
 * passes its own set of special prefabs and its own range for depth scale.
 */
using UnityEngine;

public class Blok : MonoBehaviour 
{
	[HideInInspector] public  bool prvniBlok = false;
	public GameObject dest;
    [Header("Pozice")]
    public Transform[] blokyPoziceVrchni;
    public Transform[] blokyPoziceLeve;
    public Transform[] blokyPozicePrave;
    public Transform[] blokyPoziceSpodni;
    [Header("Bloky")]
    public Transform[] blokyPrefab; // Pokud si ho zmenim, pridam do Component to public promene
    public Transform[] blokySpodniPrefab; // Pokud si ho zmenim, pridam do Component to public promene
    public Transform[] blokyNaStranachPrefab;

	void Start()
	{
		if (ZmenaProstredi.dest == true) 
		{
			dest.SetActive (true);
		} else 
		{
			dest.SetActive (false);
		}

	VytvorBlok (blokyPoziceVrchni, null, new Vector2(0.2f, 1f));
	VytvorBlok (blokyPoziceSpodni, blokySpodniPrefab, new Vector2(0.6f, 1.2f));
    VytvorBlok (blokyPoziceLeve, blokyNaStranachPrefab, new Vector2(0.4f, 0.9f));
	VytvorBlok (blokyPozicePrave, blokyNaStranachPrefab, new Vector2(0.4f, 0.9f));
	}

	void VytvorBlok(Transform[] blokyPozice, Transform[] blokySpecialni, Vector2 velikost)
	{
		bool specialPouzit = false;
		Vector2 velikostPuvodni = velikost;

		foreach (Transform transformOdkudTam in blokyPozice) 
		{
			// Random.Range with int arguments excludes the upper bound, so the extra z turn is 0,
			// 90, 180 or 270 degrees.
			int otoceni = Random.Range (0, 4) * 90;
			Vector3 eulerUhly = new Vector3 (transformOdkudTam.rotation.x, transformOdkudTam.rotation.y, otoceni);
			Quaternion rotace = transformOdkudTam.rotation * Quaternion.Euler (eulerUhly);
				
			// When prvniBlok is set, special prefabs are never used and the depth scale is fixed
			// at 0.4.
			if (prvniBlok)
			{
				Transform prefab = blokyPrefab[Random.Range(0, blokyPrefab.Length)];
				Transform novyBlok = Instantiate(prefab, transformOdkudTam.position, rotace);
				novyBlok.localScale = new Vector3( Random.Range(0.8f, 1.1f), Random.Range(0.8f, 1.1f), 0.4f);
			} else 
			{
				Transform prefab;
				// specialPouzit limits each call to at most one special prefab. The top group
				// passes null, so it never gets one.
				if (!specialPouzit && Random.value > 0.5 && blokySpecialni != null) 
				{
					prefab = blokySpecialni[Random.Range(0, blokySpecialni.Length)];
					// A special block gets a depth from 0.8 to 1. Ordinary blocks go back to the
					// range passed in, for example 0.6 to 1.2 for the bottom group.
					velikost = new Vector2 (0.8f, 1);
					specialPouzit = true;
				} else 
				{
					prefab = blokyPrefab[Random.Range(0, blokyPrefab.Length)];
					velikost = velikostPuvodni;
				}
				Transform novyBlok = Instantiate (prefab, transformOdkudTam.position, rotace);
				novyBlok.localScale = new Vector3 (Random.Range (0.8f, 1.1f), Random.Range (0.8f, 1.1f), Random.Range (velikost.x, velikost.y)); 
			}
		}
	}
}
