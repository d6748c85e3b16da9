/*
 * Shows a promo icon and text, and opens its web address in the browser when pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelfPromoIkonka:MonoBehaviour
{
    public string webAdresa;

    public RawImage ikonka;
    public Text text;

    public Animator animator;

    public void OtevriWeb()
    {
        Application.OpenURL(webAdresa);

        print("Oteviram " + webAdresa);
    }
}
