using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel for the chests tab; the store menu creates it and calls Initialize.
/// </summary>
public class UIStoreChests : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("UI")]
    public Text[] textPriceChest;

    // Nonstatic Fields (Private) --------

    private UIStoreMenu uiStoreMenu;
    private SfxUIController sfxUIController;

    // Public Methods ---------------------------------------------------------

    public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
    {
        this.uiStoreMenu = uiStoreMenu;
        this.sfxUIController = sfxUIController;
        for (int i = 0; i < textPriceChest.Length; i++)
        {
            textPriceChest[i].text = ConfigPrefsController.storePriceChest[i].ToString("###,###,##0");
        }
    }
    public void ButtonBuyChest(int chestIndex)
    {
        sfxUIController.PlaySound(SfxUI.ClickDefault);
        // BuyChest does not check the balance, so it is checked here.
        if (PlayerPrefs.GetInt("playerGems") >= ConfigPrefsController.storePriceChest[chestIndex])
        {
            uiStoreMenu.BuyChest(chestIndex);
        }
        else
        {
            // Without enough gems the player is sent to the crystals tab.
            uiStoreMenu.ButtonPanel(0);
        }
    }
}
