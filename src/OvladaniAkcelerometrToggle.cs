/*
 * Links a UI Toggle to the accelerometer setting stored in the PlayerPrefs key
 * "ovladaniakcelerometr" as 1 for on and 0 for off. OnEnable copies the saved value into the
 * toggle while toggleMuzuNastavit is false, so a Proved call fired by that assignment does
 * nothing. Later calls to Proved save the toggle state and, when a controller is assigned, switch
 * its aktivni at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class OvladaniAkcelerometrToggle : MonoBehaviour
{
    [Header("Komponenty")]
    public Toggle toggle;
    [Tooltip("Pokud chci okamzite zmenit, tak priradim")]
    public OvladaniAkcelerometr ovladaniAkcelerometr;

    /// <summary>
    /// Guard flag that is false only while OnEnable is writing the toggle.
    /// </summary>
    bool toggleMuzuNastavit;

    public void Proved()
    {
        if (toggleMuzuNastavit)
        {
            if (toggle.isOn == true)
            {
                if (ovladaniAkcelerometr != null)
                {
                    ovladaniAkcelerometr.aktivni = true;
                    print("Akcelerometr: Zapinam okamzite");
                }
                else
                {
                    print("Akcelerometr: Zapinam");
                }
                PlayerPrefs.SetInt("ovladaniakcelerometr", 1);
            }
            else
            {
                if (ovladaniAkcelerometr != null)
                {
                    ovladaniAkcelerometr.aktivni = false;
                    print("Akcelerometr: Vypinam okamzite");
                }
                else
                {
                    print("Akcelerometr: Vypinam");
                }
                PlayerPrefs.SetInt("ovladaniakcelerometr", 0);
            }
        }
    }

    private void OnEnable()
    {
        toggleMuzuNastavit = false;
        if (PlayerPrefs.GetInt("ovladaniakcelerometr") == 1)
        {
            toggle.isOn = true;
        }
        else
        {
            toggle.isOn = false;
        }
        toggleMuzuNastavit = true;
    }
}
