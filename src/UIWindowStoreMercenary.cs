using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation window for buying a mercenary; the mercenaries panel opens it only when the player
/// has enough gems. While it is open the store ignores Escape.
/// </summary>
public class UIWindowStoreMercenary : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("UI")]
    public Text textPrice;

    // Nonstatic Fields (Private) --------

    private UIStoreMenu uiStoreMenu;
    private SfxUIController sfxUIController;
    private int mercenaryIndex;

    // Public Methods ---------------------------------------------------------

    public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController, int mercenaryIndex)
    {
        this.uiStoreMenu = uiStoreMenu;
        this.sfxUIController = sfxUIController;
        this.mercenaryIndex = mercenaryIndex;
        UIStoreMenu.IsSubWindowOpen = true;
        textPrice.text = ConfigPrefsController.storePriceMercenary[mercenaryIndex].ToString("###,###,##0");
    }
    public void ButtonBuy()
    {
        sfxUIController.PlaySound(SfxUI.ClickDefault);
        uiStoreMenu.BuyMercenary(mercenaryIndex);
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
