/*
 * Fills the crystal purchase panel and starts a purchase when one of its buttons is tapped.
 * Initialize resolves the purchase engine through StationInjector before UpdatePanel runs, because
 * both UpdatePanel and ButtonBuyIAP use it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStoreIAPs : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("UI")]
    public Text[] textPriceIAP;
    public Text[] textRewardIAP;

    // Nonstatic Fields (Private) --------

    private SfxUIController sfxUIController;
    private StationEngineIAP stationEngineIAP;

    // Public Methods ---------------------------------------------------------

    public void Initialize(SfxUIController sfxUIController)
    {
        stationEngineIAP = StationInjector.the.InjectInstance<StationEngineIAP>();
        this.sfxUIController = sfxUIController;
        UpdatePanel();
    }
    public void ButtonBuyIAP(int iapIndex)
    {
        sfxUIController.PlaySound(SfxUI.ClickDefault);
        stationEngineIAP.PurchaseIAP(iapIndex);
    }
    public void UpdatePanel()
    {
        for (int i = 0; i < textPriceIAP.Length; i++)
        {
            // Slot i takes its price from the purchase engine and its reward from iapReward[i], so
            // textRewardIAP needs at least as many entries as textPriceIAP. A reward of 1500 shows
            // as "1,500" with a comma group separator.
            textPriceIAP[i].text = stationEngineIAP.GetPrice(i, false);
            textRewardIAP[i].text = ConfigPrefsController.iapReward[i].ToString("###,###,##0");
        }
    }
}
