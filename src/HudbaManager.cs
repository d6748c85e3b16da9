/*
 * Keeps one music player alive across scenes and plays random clips from seznamSkladeb. It either
 * loops a single clip or schedules the next random clip when the current one ends. The volume
 * lives in PlayerPrefs under "hudbaHlasitost", and a saved value of 0 means no music plays at
 * startup.
 */
using UnityEngine;
using System;

public class HudbaManager:MonoBehaviour
{
    [Header("Hudba")]
    public bool smyckaJedneSkladby;
    public AudioClip[] seznamSkladeb;

    [Header("Komponenty")]
    public AudioSource audioSource;

    [Header("Nastaveni")]
    [Tooltip("Bude porad hrat jedna skladba dokud nezavolam novou")]
    [Range(0, 1)]public float defaultniHlasitost = 1f;

    public void SpustHudbuNovou()
    {
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
        // be chosen.
        audioSource.clip = seznamSkladeb[UnityEngine.Random.Range(0, seznamSkladeb.Length)];
        audioSource.Play();
        if (smyckaJedneSkladby)
        {
            audioSource.loop = true;
        }
        else
        {
            // Queues the next random track for when this one ends, in place of one queued for an
            // earlier track; ZastavHudbu cancels it.
            CancelInvoke("SpustHudbuNovou");
            Invoke("SpustHudbuNovou", audioSource.clip.length);
            audioSource.loop = false;
        }


        print("Spoustim novou hudbu");
    }

    public void SpustHudbuPokudNehraje()
    {
        if (!audioSource.isPlaying)
        {
            SpustHudbuNovou();
        }
    }

    public void ZastavHudbu()
    {
        audioSource.Stop();
        CancelInvoke("SpustHudbuNovou");

        print("Zastavuji hudbu");
    }

    void PrvniSpusteni()
    {
        // GetInt returns 0 for a missing key, so only the first run stores the default volume.
        if (PlayerPrefs.GetInt("hudbaNastavena") != 1)
        {
            PlayerPrefs.SetFloat("hudbaHlasitost", defaultniHlasitost);
            PlayerPrefs.SetInt("hudbaNastavena", 1);
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        PrvniSpusteni();

        float hl = PlayerPrefs.GetFloat("hudbaHlasitost");

        // A saved volume of 0 leaves the music stopped, matching what the volume controls save
        // when they turn music off.
        if (hl > 0f)
        {
            audioSource.volume = hl;
            SpustHudbuNovou();
        }
    }


}
