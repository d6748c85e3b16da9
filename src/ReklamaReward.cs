using UnityEngine;

public class ReklamaReward : MonoBehaviour 
{
/// <summary>
/// Tato metoda se zavola tehdy, kdyz je zmacknut reward button primo pri zobrazeni INTER.
/// </summary>
    public void Odmena()
    {
        EncryptedPlayerPrefs.SetInt(Engine.klicZiskavanehoLitatka, 1);
        LitatkoKoupeni[] koupeniLitatek = FindObjectsOfType<LitatkoKoupeni>();
        foreach(LitatkoKoupeni item in koupeniLitatek)
        {
            item.NastavTlacitkoZiskani();
        }
        DialogManager _dialog = FindObjectOfType<DialogManager>();
            // The dialog is optional, so a scene without a DialogManager still gets the reward.
            if(_dialog != null)
            {
               _dialog.ZobrazOkDialog("YOU HAVE A NEW MACHINE NOW!");
            }
    }
}
