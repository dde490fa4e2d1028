/*
 * Shows the mercenary cards in the store, each as unlocked, available for purchase or locked by a
 * requirement, and handles taps on them. UIStoreMenu creates the panel and calls Initialize, which
 * builds the cards at once. A tap on an available card opens a purchase window when the player has
 * enough gems, or switches the store to its crystals tab when they don't. The purchase itself
 * happens in UIStoreMenu.BuyMercenary, which calls UpdatePanel again afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStoreMercenaries : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("References")]
    public Sprite spriteMercenaryLocked;
    [Header("UI")]
    public Image[] imageMercenaryCard;
    public Text[] textPriceMercenary;
    public Text[] textRequirementMercenary;
    public GameObject[] mercenaryTitle;
    public GameObject[] mercenaryUnlockedShow;
    public GameObject[] mercenaryUnlockedHide;

    // Nonstatic Fields (Private) --------

    private UIStoreMenu uiStoreMenu;
    private SfxUIController sfxUIController;

    // Public Methods ---------------------------------------------------------

    public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
    {
        this.uiStoreMenu = uiStoreMenu;
        this.sfxUIController = sfxUIController;
        UpdatePanel();
    }
    public void ButtonBuyMercenary(int mercenaryIndex)
    {
        // A tap counts only for a mercenary that is still locked and whose empire completion
        // requirement is met; anything else gets no sound and no window.
        if (!PlayerPrefsController.UnitsTechMercenary[mercenaryIndex]
            && PlayerPrefsController.GetEmpireCompleted() >= ConfigPrefsController.storeRequirementMercenary[mercenaryIndex])
        {
            sfxUIController.PlaySound(SfxUI.ClickDefault);
            // The gem check happens here, before the purchase window opens.
            if (PlayerPrefs.GetInt("playerGems") >= ConfigPrefsController.storePriceMercenary[mercenaryIndex])
            {
                GameObject obj = Instantiate(Resources.Load("UI/WindowStore/CanvasStoreBuyMercenary")) as GameObject;
                UIWindowStoreMercenary storeMercenary = obj.GetComponent<UIWindowStoreMercenary>();
                storeMercenary.Initialize(uiStoreMenu, uiStoreMenu.SfxUIController, mercenaryIndex);
            }
            else
            {
                // Without enough gems, tab 0 is selected, which is the crystals tab.
                uiStoreMenu.ButtonPanel(0);
            }
        }
    }
    public void UpdatePanel()
    {
        // The loop covers every saved mercenary flag, so each card array needs at least that many
        // entries.
        for (int i = 0; i < PlayerPrefsController.UnitsTechMercenary.Length; i++)
        {
            // An owned mercenary hides its title, its requirement text and the parts for locked
            // cards, and shows the parts for unlocked ones.
            if (PlayerPrefsController.UnitsTechMercenary[i])
            {
                mercenaryTitle[i].SetActive(false);
                mercenaryUnlockedShow[i].SetActive(true);
                mercenaryUnlockedHide[i].SetActive(false);
                textRequirementMercenary[i].gameObject.SetActive(false);
            }
            else
            {
                // Once the requirement is met, the card shows its title and price but stays in the
                // locked layout.
                if (PlayerPrefsController.GetEmpireCompleted() >= ConfigPrefsController.storeRequirementMercenary[i])
                {
                    mercenaryTitle[i].SetActive(true);
                    textPriceMercenary[i].text = ConfigPrefsController.storePriceMercenary[i].ToString("###,###,##0");
                    textRequirementMercenary[i].gameObject.SetActive(false);
                    mercenaryUnlockedShow[i].SetActive(false);
                    mercenaryUnlockedHide[i].SetActive(true);
                }
                else
                {
                    // A mercenary that is not yet available gets the locked sprite, and all of its
                    // state parts are hidden except the requirement text.
                    imageMercenaryCard[i].sprite = spriteMercenaryLocked;
                    mercenaryTitle[i].SetActive(false);
                    textRequirementMercenary[i].gameObject.SetActive(true);
                    // The requirement is appended after the localized label and a space with a
                    // percent sign; with the "###.#" format, a requirement of 75 reads "75%".
                    textRequirementMercenary[i].text = I2.Loc.ScriptLocalization.Get("STORE/character_requirement") + " " + ConfigPrefsController.storeRequirementMercenary[i].ToString("###.#")+ "%";
                    mercenaryUnlockedShow[i].SetActive(false);
                    mercenaryUnlockedHide[i].SetActive(false);
                }
            }
        }
    }
}
