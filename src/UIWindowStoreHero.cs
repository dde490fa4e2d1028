using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation window for buying a hero; while it is open the store ignores Escape.
/// </summary>
public class UIWindowStoreHero : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("UI")]
    public Text textPrice;

    // Nonstatic Fields (Private) --------

    private UIStoreMenu uiStoreMenu;
    private SfxUIController sfxUIController;
    private int heroIndex;

    // Public Methods ---------------------------------------------------------

    public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController, int heroIndex)
    {
        this.uiStoreMenu = uiStoreMenu;
        this.sfxUIController = sfxUIController;
        this.heroIndex = heroIndex;
        UIStoreMenu.IsSubWindowOpen = true;
        textPrice.text = StationFormatter.FormatNumber(ConfigPrefsController.storePriceHero[heroIndex], "##0");
    }
    public void ButtonBuy()
    {
        sfxUIController.PlaySound(SfxUI.ClickDefault);
        // BuyHero does not check the balance, so it is checked here.
        if (PlayerPrefs.GetInt("playerGems") >= ConfigPrefsController.storePriceHero[heroIndex])
        {
            uiStoreMenu.BuyHero(heroIndex);
        }
        else
        {
            uiStoreMenu.ButtonPanel(0);
        }
        CloseWindow();
    }
    public void ButtonClose()
    {
        sfxUIController.PlaySound(SfxUI.ClickClose);
        CloseWindow();
    }

    // Private Methods ---------------------

    private void CloseWindow()
    {
        UIStoreMenu.IsSubWindowOpen = false;
        Destroy(gameObject);
    }
}
