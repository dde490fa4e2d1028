/*
 * Shows the hero cards in the store and opens a purchase window for a hero card that is tapped.
 * UIStoreMenu creates this panel and calls Initialize, which reads the localized "free" label and
 * then builds the cards through UpdatePanel. UpdatePanel picks the purchasable heroes from
 * configHeroesData, orders them by price and fills the parallel UI arrays by that order. The
 * static IsUnlockingTutorial flag is shared with UIStoreMenu and limits which hero can be opened
 * during the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIStoreHeroes : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("References")]
    public ConfigHeroesData configHeroesData;
    [Header("UI")]
    public Image imageGlowHero;
    public Text[] textPriceHero;
    public GameObject[] heroTitle;
    public GameObject[] heroUnlockedShow;
    public GameObject[] heroUnlockedHide;

    // Nonstatic Fields (Private) --------

    private string priceHeroFree;
    private UIStoreMenu uiStoreMenu;
    private SfxUIController sfxUIController;

    // Static Fields ---------------------

    public static bool IsUnlockingTutorial;

    // Public Methods ---------------------------------------------------------

    public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
    {
        this.uiStoreMenu = uiStoreMenu;
        this.sfxUIController = sfxUIController;
        priceHeroFree = I2.Loc.ScriptLocalization.Get("BANK/free");
        UpdatePanel();
    }
    public void ButtonBuyHero(int heroIndex)
    {
        // A hero can be opened only while its saved level is zero or below; taps on owned heroes
        // do nothing, not even a click sound.
        if (PlayerPrefsController.heroeLvl[heroIndex] <= 0)
        {
            sfxUIController.PlaySound(SfxUI.ClickDefault);
            // While the tutorial flag is set, only hero index 2 opens the purchase window; every
            // index works once the flag is cleared.
            if (!IsUnlockingTutorial || (IsUnlockingTutorial && heroIndex == 2))
            {
                GameObject obj = Instantiate(Resources.Load("UI/WindowStore/CanvasStoreBuyHero")) as GameObject;
                UIWindowStoreHero storeHero = obj.GetComponent<UIWindowStoreHero>();
                storeHero.Initialize(uiStoreMenu, uiStoreMenu.SfxUIController, heroIndex);
            }
        }
    }
    public void UpdatePanel()
    {
        if (IsUnlockingTutorial)
        {
            // During the tutorial the glow image loops its alpha between 0.1 and 0.5 every second,
            // and keeps running while the game is paused.
            Color start = new Color(1, 1, 1, 0.1f);
            Color end = new Color(1, 1, 1, 0.5f);
            LeanTween.value(gameObject, start, end, 1).setOnUpdate((Color val) =>
            {
                imageGlowHero.color = val;
            }
            ).setEase(LeanTweenType.easeInOutSine).setLoopPingPong().setIgnoreTimeScale(true);
        }
        else
        {
            imageGlowHero.enabled = false;
        }
        // Only the first heroeLvl.Length config entries are considered, and only those marked
        // purchasable are kept.
        List<HeroUnitData> sortedHeroList = new List<HeroUnitData>();
        for (int i = 0; i < PlayerPrefsController.heroeLvl.Length; i++)
        {
            var hero = configHeroesData.heroes[i];
            if (hero.pucharseable) sortedHeroList.Add(hero);
        }
        // The list is sorted by ascending price, so slot 0 of each UI array shows the cheapest
        // hero. For example, prices 500, 0 and 200 fill slots 0, 1 and 2 with 0, 200 and 500.
        // List.Sort is not stable, so heroes with equal prices have no fixed slot order.
        sortedHeroList.Sort((x, y) =>
        {
            if (x.purchasePrice > y.purchasePrice)
                return 1;
            if (x.purchasePrice < y.purchasePrice)
                return -1;
            else
                return 0;
        });
        for (int i = 0; i < sortedHeroList.Count; i++)
        {
            var hero = sortedHeroList[i];
            if (hero.pucharseable)
            {
                // An unlocked hero hides its title and the parts for locked heroes, and shows the
                // parts for unlocked heroes.
                bool isHeroUnlocked = hero.currentLevel > 0;
                heroTitle[i].SetActive(!isHeroUnlocked);
                heroUnlockedShow[i].SetActive(isHeroUnlocked);
                heroUnlockedHide[i].SetActive(!isHeroUnlocked);
                // A price of zero or below shows the localized "free" label read in Initialize.
                if (hero.purchasePrice > 0)
                {
                    textPriceHero[i].text = StationFormatter.FormatNumber(hero.purchasePrice, "##0");
                }
                else
                {
                    textPriceHero[i].text = priceHeroFree;
                }
            }
        }
    }
}
