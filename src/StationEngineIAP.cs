using Billing;
using UnityEngine;

/// <summary>
/// In-app purchases: the crystal packs of the store and the timed offers. Rewards are given only
/// when the store answers that the purchase is paid.
/// </summary>
public class StationEngineIAP : MonoBehaviour
{
    // Static Fields ----------------------

    /// <summary>
    /// One product a pack of ConfigPrefsController.iapReward, in the same order.
    /// </summary>
    public static readonly string[] productsIAP = { "gems_pack_1", "gems_pack_2", "gems_pack_3", "gems_pack_4", "gems_pack_5", "gems_pack_6" };
    /// <summary>
    /// One product an offer of ConfigPrefsController.offerGems, in the same order.
    /// </summary>
    public static readonly string[] productsOffer = { "offer_pack_1", "offer_pack_2", "offer_pack_3" };

    // Public Methods ---------------------------------------------------------

    public string GetPrice(int index, bool isOffer)
    {
        return AppStore.GetPrice(isOffer ? productsOffer[index] : productsIAP[index]);
    }
    public void PurchaseIAP(int index)
    {
        if (AppStore.Purchase(productsIAP[index]))
        {
            PlayerPrefs.SetInt("playerGems", PlayerPrefs.GetInt("playerGems") + ConfigPrefsController.iapReward[index]);
            PlayerPrefs.Save();
            UIStoreMenu uiStoreMenu = FindObjectOfType<UIStoreMenu>();
            if (uiStoreMenu != null)
            {
                uiStoreMenu.UpdateGemsUI();
            }
        }
    }
    public void PurchaseOffer(int index)
    {
        if (AppStore.Purchase(productsOffer[index]))
        {
            OfferController offerController = OfferController.instance;
            PlayerPrefs.SetInt("playerGems", PlayerPrefs.GetInt("playerGems") + offerController.gemsToGive);
            if (offerController.offerToShow == (int)OfferRewardType.Gold)
            {
                PlayerPrefs.SetInt("playerGold", PlayerPrefs.GetInt("playerGold") + offerController.goldToGive);
            }
            else
            {
                PlayerPrefs.SetInt("playerXP", PlayerPrefs.GetInt("playerXP") + offerController.xpToGive);
            }
            PlayerPrefs.Save();
            // Ending the offer also closes the open popup, which refreshes the HUD.
            offerController.EndOffer();
        }
    }
}
