/*
 * While menProstredi is set, moves two lights between their start intensities and
 * minimalniOsvetleni, and fades a grey fog and background level with them. While dimming, it sets
 * the static flag dest, and svetlaAut when the "grafika" pref is positive, as the lights approach
 * the minimum. Reaching the minimum clears both flags and starts brightening. Dimming resumes once
 * both lights are within 0.1 of their start intensity.
 */
using UnityEngine;

public class ZmenaProstredi : MonoBehaviour {

	[Header ("Komponenty")]
	public Light svetlo1;
	public Light svetlo2;
	public Camera kamera;

	private float svetlo1Puvodniintenzita;
	private float svetlo2Puvodniintenzita;
	[HideInInspector]
	public bool menProstredi;

	public static bool dest = false;

	public static bool svetlaAut;
	private bool vysokaKvalita;

	[Header ("Nastaveni")]
	public float rychlostZmeny = 0.01f;
	public float minimalniOsvetleni = 0.4f;

	private float barvaEnv = 1.0f;
	private bool snizuji = true;


	void Start ()
	{
		svetlo1Puvodniintenzita = svetlo1.intensity;
		svetlo2Puvodniintenzita = svetlo2.intensity;
		if (PlayerPrefs.GetInt ("grafika") > 0)
		{
			vysokaKvalita = true;
		}
		// The static flags are reset here because static values persist across scene loads.
		svetlaAut = false;
		dest = false;
	}

	void Update ()
	{
		if (menProstredi)
		{
			// snizovani svetlosti
			if (snizuji)
			{
				//ZMENA SVETEL
				svetlo1.intensity = Mathf.MoveTowards (svetlo1.intensity, 0, Time.deltaTime * rychlostZmeny);
				svetlo2.intensity = Mathf.MoveTowards (svetlo2.intensity, 0, Time.deltaTime * rychlostZmeny);

				//ZMENA ENVIRONMENTU
				barvaEnv = Mathf.MoveTowards (barvaEnv, 0.0f, Time.deltaTime * rychlostZmeny);

				//DEST
				if ((svetlo1.intensity < (minimalniOsvetleni + 0.2f)) || (svetlo2.intensity < (minimalniOsvetleni + 0.2f)))
				{
					// e.g. with minimalniOsvetleni 0.4, dest turns on once either light drops
					// below 0.6, and svetlaAut, if enabled, below 0.8.
					dest = true;
				}

				//SVETLA AUT
				if (vysokaKvalita)
				{
					if ((svetlo1.intensity < (minimalniOsvetleni + 0.4f)) || (svetlo2.intensity < (minimalniOsvetleni + 0.4f)))
					{
						svetlaAut = true;
					}
				}

				//UKONCENI
				if ((svetlo1.intensity < minimalniOsvetleni) || (svetlo2.intensity < minimalniOsvetleni))
				{
					snizuji = false;
					dest = false;
					svetlaAut = false;
				}
			}
			else
			{
				//ZMENA SVETEL
				svetlo1.intensity = Mathf.MoveTowards (svetlo1.intensity, svetlo1Puvodniintenzita, Time.deltaTime * rychlostZmeny);
				svetlo2.intensity = Mathf.MoveTowards (svetlo2.intensity, svetlo2Puvodniintenzita, Time.deltaTime * rychlostZmeny);

				//ZMENA ENVIRONMENTU
				barvaEnv = Mathf.MoveTowards (barvaEnv, 1.0f, Time.deltaTime * rychlostZmeny);

				//UKONCENI
				if ((svetlo1.intensity > svetlo1Puvodniintenzita - 0.1f) && (svetlo2.intensity > svetlo2Puvodniintenzita - 0.1f))
				{
					snizuji = true;
				}
			}

			//PRIRAZENI ENVIRONMENTU
			RenderSettings.fogColor = new Color (barvaEnv, barvaEnv, barvaEnv);
			// Fog and camera background share one grey level, barvaEnv, running from black at 0 to
			// white at 1.
			kamera.backgroundColor = new Color (barvaEnv, barvaEnv, barvaEnv);
		}
	}
}
