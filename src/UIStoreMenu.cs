/*
 * Runs the store window: four tabs, the crystal counter and the purchases made through its
 * sub-panels. Initialize stores the controllers and selects the start tab. UpdatePanel then
 * destroys the previous tab panel, creates the prefab for the selected tab under
 * transformPanelsBin and hands that panel this menu and the sound controller. The panels and their
 * purchase windows call back into BuyChest, BuyHero and BuyMercenary. These deduct gems in
 * PlayerPrefs, save the unlock, play an unlock animation and refresh both this window and the
 * scene's gem display. The static IsSubWindowOpen flag and UIStoreHeroes.IsUnlockingTutorial
 * decide whether Escape may close the window and which tabs are shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIStoreMenu : MonoBehaviour
{
    // enum -------------------------------------------------------------------

    private enum WindowPanel
    {
        Crystals = 0,
        Chests = 1,
        Heroes = 2,
        Mercenaries = 3,
    }

    // Nonstatic Fields -------------------
    
    [Header("References")]
    public Button buttonClose;
    public Button[] buttonPanel;
    public Text textTitle;
    public Text textSubtitle;
    public Text textCrystals;
    public RectTransform transformPanelsBin;
    public Image imageGlowSubtitle;

    // Nonstatic Fields (Private) --------

    private MainController mainController;
    private SfxUIController sfxUIController;
    private GameObject panelIAP;
    private GameObject panelChest;
    private GameObject panelHeroes;
    private GameObject panelMercenaries;
    private UIStoreIAPs uiStoreIAPs;
    private UIStoreChests uiStoreChests;
    private UIStoreHeroes uiStoreHeroes;
    private UIStoreMercenaries uiStoreMercenaries;
    /// <summary>
    /// Holds the selected tab. It must stay within 0 to 3, because in UpdatePanel a value outside
    /// the enum leaves panel null and the SetParent call throws.
    /// </summary>
    private WindowPanel panelSelected;

    // Nonstatic Properties ------------

    public SfxUIController SfxUIController { get => sfxUIController; set => sfxUIController = value; }

    // Static Fields ----------------------

    public static bool IsSubWindowOpen;

    // Public Methods ---------------------------------------------------------

    public void Initialize(int indexPanelStart, MainController mainController, UIMapController uiMapController, SfxUIController sfxUIController, CardsController cardsController)
    {
        this.mainController = mainController;
        this.sfxUIController = sfxUIController;
        // Cleared on opening, so Escape can close a freshly opened store.
        IsSubWindowOpen = false;
        // indexPanelStart is cast without a range check; 0 opens Crystals and 2 opens Heroes.
        panelSelected = (WindowPanel)indexPanelStart;
        UpdatePanel();
    }
    public void ButtonPanel(int panelIndex)
    {
        // Tapping the tab that is already selected does nothing, so its panel is not rebuilt.
        if ((WindowPanel)panelIndex != panelSelected)
        {
            sfxUIController.PlaySound(SfxUI.ClickDefault);
            panelSelected = (WindowPanel)panelIndex;
            UpdatePanel();
            // Runs after the old panel has been replaced, so assets that only it used can be
            // released.
            Resources.UnloadUnusedAssets();
        }
    }
    public void ButtonClose() // QUIT
    {
        sfxUIController.PlaySound(SfxUI.ClickClose);
        Touch_Battle.IsWindowBigOpen = false;
        Touch_Map.IsWindowOpen = false;
        // The offer appears only in MainScene and only when no small battle window is open; in
        // other scenes the store simply closes.
        if(SceneManager.GetActiveScene().name == "MainScene" && !Touch_Battle.IsWindowSmallOpen)
        {
            mainController.ShowOffer();
        }
        Destroy(gameObject);
    }
    public void BuyChest(int chestIndex)
    {
        AndroidJavaClass ilBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
        if (ilBridge.CallStatic<bool>("canShowReward"))
        {
            // Random.Range with int bounds returns 0 to 9, so values below 3 give a 3 in 10 chance
            // of the bridge call.
            int percentage = UnityEngine.Random.Range(0, 10);
            if (percentage < 3)
            {
                ilBridge.CallStatic("mediaLoadNative");
            }
        }
        // The chest price is subtracted from the stored gems and saved straight away; no balance
        // check is made here.
        int currentGems = PlayerPrefs.GetInt("playerGems");
        PlayerPrefs.SetInt("playerGems", currentGems - ConfigPrefsController.storePriceChest[chestIndex]);
        PlayerPrefs.Save();
        GameObject obj = null;
        // Indices 0 to 2 each pick a chest prefab; any other index leaves obj null, so the
        // GetComponent call below needs one of these three.
        switch (chestIndex)
        {
            case 0: // Bronze
                obj = Instantiate(Resources.Load("Canvas/Chest/BronzeChest")) as GameObject;
                break;
            case 1: // Silver
                obj = Instantiate(Resources.Load("Canvas/Chest/SilverChest")) as GameObject;
                break;
            case 2: // Gold
                obj = Instantiate(Resources.Load("Canvas/Chest/GoldChest")) as GameObject;
                break;
        }
        ChestController chestController = obj.GetComponent<ChestController>();
        chestController.Initialize();
        UpdateGemsUI();
    }
    public void BuyHero(int heroIndex)
    {
        int currentGems = PlayerPrefs.GetInt("playerGems");
        PlayerPrefs.SetInt("playerGems", currentGems - ConfigPrefsController.storePriceHero[heroIndex]);
        PlayerPrefs.Save();
        // SHOW PANEL
        PlayerPrefsController.heroeLvl[heroIndex] = 1;
        // Setting the level to 1 marks the hero unlocked. The UpdatePanel call below reads that
        // value, so buying hero 2 is what makes the Heroes tab button visible.
        PlayerPrefsController.SaveJustCharacters();
        GameObject obj = Instantiate(Resources.Load("Canvas/Character/CanvasUnlockHero")) as GameObject;
        AnimationUnlockCharacter unlockCharacter = obj.GetComponent<AnimationUnlockCharacter>();
        unlockCharacter.Initialize(heroIndex);
        // Rebuilds the current tab so the bought hero's card switches to its unlocked state.
        UpdatePanel();
        UpdateGemsUI();
        if (SceneManager.GetActiveScene().name == "MainScene")
        {
            // In MainScene, only the Empire and Defend screens refresh their hero upgrades, so the
            // new hero shows up there without a reload.
            if(MainController.worldScreen == WorldScreen.Empire || MainController.worldScreen == WorldScreen.Defend)
            {
                UpgradesController upgradesController = mainController.GetComponent<UpgradesController>();
                upgradesController.SetHeroes();
                UIController uiController = mainController.GetComponent<UIController>();
                uiController.UpdateUIUpgrade();
            }
        }
        // The map's notifications are refreshed only when a map controller instance exists.
        if(UIMapController._instance != null)
        {
            UIMapController._instance.UpdateNotifications();
        }
    }
    public void BuyMercenary(int mercenaryIndex)
    {
        // Same 3 in 10 roll as in BuyChest, but here the bridge call comes without the
        // canShowReward check.
        int percentage = UnityEngine.Random.Range(0, 10);
        if (percentage < 3)
        {
            AndroidJavaClass ilBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
            ilBridge.CallStatic("mediaLoadNative");
        }
        int currentGems = PlayerPrefs.GetInt("playerGems");
        PlayerPrefs.SetInt("playerGems", currentGems - ConfigPrefsController.storePriceMercenary[mercenaryIndex]);
        PlayerPrefs.Save();
        // Setting the flag to true marks the mercenary unlocked; UIStoreMercenaries.UpdatePanel
        // reads it to switch the card to its unlocked state.
        PlayerPrefsController.UnitsTechMercenary[mercenaryIndex] = true;
        PlayerPrefsController.SaveJustCharacters();
        GameObject objUnlock = Resources.Load("Canvas/Character/CanvasUnlockMercenary") as GameObject;
        AnimationUnlockCharacter unlockCharacter = Instantiate(objUnlock).GetComponent<AnimationUnlockCharacter>();
        unlockCharacter.Initialize(mercenaryIndex);
        UpdatePanel();
        UpdateGemsUI();
        if (UIMapController._instance != null)
        {
            UIMapController._instance.UpdateNotifications();
        }

    }

    // UPDATE INSTANCE --------------------------------------------------------

    private void Update()
    {
        // Escape is ignored while a purchase sub-window is open or the hero tutorial is running,
        // since the close button is hidden then as well.
        if (Input.GetKeyDown(KeyCode.Escape) && !IsSubWindowOpen && !UIStoreHeroes.IsUnlockingTutorial)
        {
            ButtonClose();
        }
    }

    // Private Methods ---------------------

    private void UpdatePanel()
    {
        // The selected tab's button is made non-interactable and every other one interactable, so
        // the current tab cannot be selected again.
        for (int i = 0; i < buttonPanel.Length; i++)
        {
            if ((int)panelSelected == i)
            {
                buttonPanel[i].interactable = false;
            }
            else
            {
                buttonPanel[i].interactable = true;
            }
        }
        switch (panelSelected)
        {
            case WindowPanel.Crystals:
                // Only the Crystals tab pulses the subtitle glow; the other tabs cancel its tween
                // and hide it.
                SetGlow(true);
                textTitle.text = I2.Loc.ScriptLocalization.Get("STORE/title_iap");
                textSubtitle.text = I2.Loc.ScriptLocalization.Get("STORE/subtitle_iap");
                break;
            case WindowPanel.Chests:
                SetGlow(false);
                textTitle.text = I2.Loc.ScriptLocalization.Get("STORE/title_chest");
                textSubtitle.text = I2.Loc.ScriptLocalization.Get("STORE/subtitle_chest");
                break;
            case WindowPanel.Heroes:
                SetGlow(false);
                textTitle.text = I2.Loc.ScriptLocalization.Get("STORE/title_hero");
                textSubtitle.text = I2.Loc.ScriptLocalization.Get("STORE/subtitle_hero");
                break;
            case WindowPanel.Mercenaries:
                SetGlow(false);
                textTitle.text = I2.Loc.ScriptLocalization.Get("STORE/title_mercenary");
                textSubtitle.text = I2.Loc.ScriptLocalization.Get("STORE/subtitle_mercenary");
                break;
        }
        // Refreshes the gem count on every panel change, for example after a purchase deducted
        // gems.
        textCrystals.text = PlayerPrefs.GetInt("playerGems").ToString("###,###,##0");
        // Only one panel field is normally set, but all four are checked so any leftover panel is
        // removed before the new one is created.
        if (panelIAP != null) Destroy(panelIAP);
        if (panelChest != null) Destroy(panelChest);
        if (panelHeroes != null) Destroy(panelHeroes);
        if (panelMercenaries != null) Destroy(panelMercenaries);
        RectTransform panel = null;
        switch (panelSelected)
        {
            case WindowPanel.Crystals:
                panelIAP = Instantiate(Resources.Load("UI/WindowStore/PanelIAPs")) as GameObject;
                panel = panelIAP.GetComponent<RectTransform>();
                uiStoreIAPs = panelIAP.GetComponent<UIStoreIAPs>();
                uiStoreIAPs.Initialize(sfxUIController);
                break;
            case WindowPanel.Chests:
                panelChest = Instantiate(Resources.Load("UI/WindowStore/PanelChests")) as GameObject;
                panel = panelChest.GetComponent<RectTransform>();
                uiStoreChests = panelChest.GetComponent<UIStoreChests>();
                uiStoreChests.Initialize(this, sfxUIController);
                break;
            case WindowPanel.Heroes:
                panelHeroes = Instantiate(Resources.Load("UI/WindowStore/PanelHeroes")) as GameObject;
                panel = panelHeroes.GetComponent<RectTransform>();
                uiStoreHeroes = panelHeroes.GetComponent<UIStoreHeroes>();
                uiStoreHeroes.Initialize(this, sfxUIController);
                break;
            case WindowPanel.Mercenaries:
                panelMercenaries = Instantiate(Resources.Load("UI/WindowStore/PanelMercenaries")) as GameObject;
                panel = panelMercenaries.GetComponent<RectTransform>();
                uiStoreMercenaries = panelMercenaries.GetComponent<UIStoreMercenaries>();
                uiStoreMercenaries.Initialize(this, sfxUIController);
                break;
        }
        // SetParent keeps the world position by default, so scale and anchored position are reset
        // afterwards to make the panel fill its slot in transformPanelsBin.
        panel.SetParent(transformPanelsBin);
        panel.localScale = new Vector3(1, 1, 1);
        panel.anchoredPosition = Vector2.zero;

        // During the hero tutorial only the Heroes tab stays visible and the close button is
        // hidden, which keeps the player in the Heroes tab.
        if(UIStoreHeroes.IsUnlockingTutorial)
        {
            for (int i = 0; i < buttonPanel.Length; i++)
            {
                if (i != (int)WindowPanel.Heroes)
                {
                    buttonPanel[i].gameObject.SetActive(false);
                }
            }
            buttonClose.gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < buttonPanel.Length; i++)
            {
                if (i == (int)WindowPanel.Heroes)
                {
                    // Outside the tutorial the Heroes tab appears only once hero 2 has a level
                    // above zero; the other tabs are always shown.
                    if (PlayerPrefsController.heroeLvl[2] > 0)
                        buttonPanel[i].gameObject.SetActive(true);
                    else
                        buttonPanel[i].gameObject.SetActive(false);
                }
                else
                {
                    buttonPanel[i].gameObject.SetActive(true);
                }
            }
            buttonClose.gameObject.SetActive(true);
        }

        // These IAP slots are hidden by name after creation; GameObject.Find throws if any of them
        // is missing or already inactive, so only a new crystals panel is searched (an old one's
        // Destroy waits for the end of the frame).
        if (panelSelected == WindowPanel.Crystals)
        {
            GameObject.Find("IAP_3").SetActive(false);
            GameObject.Find("IAP_4").SetActive(false);
            GameObject.Find("IAP_5").SetActive(false);
        }        
    }
    public void UpdateGemsUI()
    {
        textCrystals.text = PlayerPrefs.GetInt("playerGems").ToString("###,###,##0");
        Scene scene = SceneManager.GetActiveScene();
        // Only MainScene and MapScene also refresh their own gem display, through the controller
        // on the object tagged GameController; in any other scene only this window's counter
        // changes.
        switch (scene.name)
        {
            case "MainScene":
                UIController uiController = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIController>();
                uiController.UpdateUIGems(false);
                break;
            case "MapScene":
                UIMapController uiMapController = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIMapController>();
                uiMapController.UpdateUIGems(false);
                break;
        }
    }
    public void SetGlow(bool isSet)
    {
        if (isSet)
        {
            imageGlowSubtitle.enabled = true;
            Color faded = new Color(1, 1, 1, 0.5f);
            Color full = new Color(1, 1, 1, 1f);
            // The alpha runs from 1 down to 0.5 and back every half second, and keeps running
            // while the game is paused.
            LeanTween.value(imageGlowSubtitle.gameObject, full, faded, 0.5f).setOnUpdate((Color val) =>
            {
                imageGlowSubtitle.color = val;
            }
            ).setLoopPingPong().setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutSine);
        }
        else
        {
            // Cancels every tween on the glow object before hiding it, so a loop started earlier
            // stops changing the color.
            LeanTween.cancel(imageGlowSubtitle.gameObject);
            imageGlowSubtitle.enabled = false;
        }
    }
}
