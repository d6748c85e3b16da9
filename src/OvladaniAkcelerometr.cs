/*
 * Turns the device accelerometer into a clamped, smoothed vector in vysledek each frame while
 * aktivni is set. Start can load the on/off state from the PlayerPrefs key "ovladaniakcelerometr".
 * While autoOffset and offsetuj are both true, each frame stores the raw acceleration as the zero
 * point for the enabled axes and produces no output. offsetuj starts false and is set only by
 * OnLevelWasLoaded, so calibration runs after a scene load until ZastavAutoOffset is called.
 */
using UnityEngine;

public class OvladaniAkcelerometr : MonoBehaviour
{
    [Header("Aktivace")]
    public bool aktivni;
    public bool nactiAktivaci;

    [Space(10)]
    public bool autoOffsetX;
    public bool autoOffsetY;

    [Header("Auto offset")]
    [Tooltip("Automaticky nastavi pocatecni offset, je potreba ale zastavit: ZastavAutoOffset()")]
    public bool autoOffset = true;
    public bool autoOffsetZ = true;

    [Header("Nastaveni")]
    public Vector3 offset = new Vector3(0, 0, 0.5f);
    public Vector3 nasobic = new Vector3(4, 0, 3);
    [Range(0, 1)]
    public float minimalniHodnota = 0.2f;
    public Vector3 rychlostLerpu = Vector3.one;

    [Header("Vysledek")]
    public Vector3 vysledek;

    bool offsetuj;

    Vector3 docasnyVysledek;
    Vector3 akceleraceInput;

    Vector3 autoOffsetHodnota;

    public void ZastavAutoOffset()
    {
        offsetuj = false;
    }

    void Start()
    {
        if (nactiAktivaci)
        {
            // Any value but 1 turns control off, including a missing key, because GetInt then
            // returns 0.
            if (PlayerPrefs.GetInt("ovladaniakcelerometr") == 1)
            {
                aktivni = true;
            }
            else
            {
                aktivni = false;
            }
        }
    }

    //vypocet akcelerometru
    void Update()
    {
        if (aktivni)
        {
            if (autoOffset && offsetuj)
            {
                NastavAutoOffset();
            }
            else
            {
                akceleraceInput = Input.acceleration;

                //osy a nasobic
                docasnyVysledek.x = Mathf.Clamp((akceleraceInput.x - autoOffsetHodnota.x + offset.x) * nasobic.x, -1, 1);
                docasnyVysledek.y = Mathf.Clamp((akceleraceInput.y - autoOffsetHodnota.y + offset.y) * nasobic.y, -1, 1);
                docasnyVysledek.z = Mathf.Clamp((akceleraceInput.z - autoOffsetHodnota.z + offset.z) * nasobic.z, -1, 1);

                //minimalni hodnota
                if (docasnyVysledek.magnitude < minimalniHodnota)
                {
                    docasnyVysledek = Vector3.zero;
                }

                //finalni vysledek
                vysledek.x = Mathf.Lerp(vysledek.x, docasnyVysledek.x, Time.deltaTime * rychlostLerpu.x);
                vysledek.y = Mathf.Lerp(vysledek.y, docasnyVysledek.y, Time.deltaTime * rychlostLerpu.y);
                vysledek.z = Mathf.Lerp(vysledek.z, docasnyVysledek.z, Time.deltaTime * rychlostLerpu.z);
            }
        }
    }

    //spustim znovu offset pri reloadu sceny
    void OnLevelWasLoaded()
    {
        offsetuj = true;
    }

    //automaticky offset pri startu
    void NastavAutoOffset()
    {
        // An axis that is not enabled keeps its previous zero point, which starts at 0.
        if (autoOffsetX)
        {
            autoOffsetHodnota.x = Input.acceleration.x;
        }
        if (autoOffsetY)
        {
            autoOffsetHodnota.y = Input.acceleration.y;
        }
        if (autoOffsetZ)
        {
            autoOffsetHodnota.z = Input.acceleration.z;
        }
    }
}
