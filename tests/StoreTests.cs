/*
 * Plays the store screens and the timed offer as a player session would: it feeds Program.Run text
 * commands ("scene", "call <class> <method> [arg]", "key", "wait <seconds>") and checks the
 * printed screen, PlayerPrefs values and static flags. The constructor clears that static state
 * and enters MainScene, so every test starts from the same saved values and hero levels. Purchases
 * are checked both ways: an attempt before AppStore.ApproveNextPurchase leaves the rewards at
 * zero, and the approved retry pays out.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Billing;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the start (example/) as a player would, by its commands.
public class StoreTests
{
    /// <summary>
    /// xUnit makes a new StoreTests for each test, so this reset runs before every one; without it,
    /// changes such as Screen.width = 2400 or a bought hero would leak into the next test.
    /// </summary>
    public StoreTests()
    {
        PlayerPrefs.DeleteAll();
        // Hero 0 starts at level 1, and heroes 1 to 3 start at 0.
        PlayerPrefsController.heroeLvl = new[] { 1, 0, 0, 0 };
        PlayerPrefsController.UnitsTechMercenary = new bool[4];
        UIStoreHeroes.IsUnlockingTutorial = false;
        Touch_Battle.IsWindowSmallOpen = Touch_Battle.IsWindowBigOpen = Touch_Map.IsWindowOpen = false;
        Screen.width = 1920;
        Program.Setup();
        Run("scene MainScene");
    }

    /// <summary>
    /// Runs the lines in order and returns only the screen printed after the last one, so the
    /// asserts see the final state; no lines gives an empty string.
    /// </summary>
    private static string Run(params string[] lines)
    {
        string screen = "";
        foreach (string line in lines) screen = Program.Run(line);
        return screen;
    }

    /// <summary>
    /// Opens the store on tab 0 and closes it, which in MainScene brings up the offer; in MapScene
    /// it does not, as the last test shows.
    /// </summary>
    private static void StartOffer() => Run("call UIController ButtonStore 0", "call UIStoreMenu ButtonClose");

    [Fact]
    public void ClosingTheStoreStartsAnOfferThatSlidesInCountsDownWarnsAndEnds()
    {
        StartOffer();
        // Worked timeline: at 1.5 s the timer reads 00:04:59 and the button sits at (0, -152.5);
        // at 241.5 s it reads 00:00:59 and is coloured; by 302.5 s the offer canvas is gone.
        string screen = Run("wait 1.5");
        Assert.Contains("CanvasShowOffer/timerText: 00:04:59", screen);
        Assert.Contains("CanvasShowOffer/mainTransform: at (0, -152.5)", screen);
        Assert.DoesNotContain("colour", screen);
        // Red is fixed at 1 and green may be any fraction, whatever the colour is at that moment.
        Assert.Matches(@"timerText: 00:00:59, colour RGBA\(1, 0\.\d+", Run("wait 240"));
        Assert.DoesNotContain("CanvasShowOffer", Run("wait 61"));
        Assert.True(OfferController.instance.offerEnded);

        // On a screen twice as wide as high the button stops 40 units further right.
        Screen.width = 2400;
        StartOffer();
        Assert.Contains("mainTransform: at (40, -152.5)", Run("wait 1.5"));
    }

    [Fact]
    public void SideButtonOpensThePopupAndSendsTheEventOnTheFirstOpenOnly()
    {
        // Console output is captured because the analytics stub prints each event as an
        // "analytics: <name> ..." line, which is how the sent events are counted.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        StartOffer();
        OfferController offer = OfferController.instance;
        int index = PlayerPrefs.GetInt("offerIndex");
        string screen = Run("call UIShowOfferController OpenOffer");
        // The expected amount follows the reward type the offer drew; "###,###,##0" writes 12500
        // as 12,500 under an English culture.
        int goldXP = offer.offerToShow == (int)OfferRewardType.Gold ? ConfigPrefsController.offerGold[index] : ConfigPrefsController.offerXP[index];
        Assert.Contains("CanvasOfferMenu/goldXPText: " + goldXP.ToString("###,###,##0"), screen);
        Assert.Contains("CanvasOfferMenu/offerGoldXPIcon: offerIcons_" + offer.offerToShow, screen);
        Assert.Contains("CanvasOfferMenu/newPrice: " + AppStore.GetPrice(StationEngineIAP.productsOffer[index]), screen);
        Assert.Contains("CanvasOfferMenu/discountText: -50%", screen);
        Assert.True(Touch_Battle.IsWindowSmallOpen && Touch_Map.IsWindowOpen);
        Run("call UIOfferMenuController CloseButton", "call UIShowOfferController OpenOffer");
        // The popup was opened twice, yet only one OfferOpen event is expected.
        Assert.Single(Regex.Matches(output.ToString(), "analytics: OfferOpen"));
    }

    [Fact]
    public void BuyingTheOfferGivesItsRewardsOnlyWhenPaidAndEndsIt()
    {
        StartOffer();
        OfferController offer = OfferController.instance;
        // Without approval, the buy is expected to give no gems and to leave the offer running.
        Run("call UIShowOfferController OpenOffer", "call UIOfferMenuController PurchaseButton");
        Assert.Equal(0, PlayerPrefs.GetInt("playerGems"));
        Assert.False(offer.offerEnded);

        AppStore.ApproveNextPurchase();
        string screen = Run("call UIOfferMenuController PurchaseButton");
        bool isGold = offer.offerToShow == (int)OfferRewardType.Gold;
        Assert.Equal(offer.gemsToGive, PlayerPrefs.GetInt("playerGems"));
        Assert.Equal(isGold ? offer.goldToGive : offer.xpToGive, PlayerPrefs.GetInt(isGold ? "playerGold" : "playerXP"));
        Assert.True(offer.offerEnded);
        Assert.DoesNotContain("CanvasOfferMenu", screen);
    }

    [Fact]
    public void PopupClosesByItsButtonAndByEscape()
    {
        StartOffer();
        // Both close routes, the button call and an Escape press, get the same checks.
        foreach (string close in new[] { "call UIOfferMenuController CloseButton", "key Escape" })
        {
            Run("call UIShowOfferController OpenOffer");
            // Gems change while the popup is open, so seeing 70 in the main gem text after closing
            // shows that the close refreshes it.
            PlayerPrefs.SetInt("playerGems", 70);
            string screen = Run(close);
            Assert.DoesNotContain("CanvasOfferMenu", screen);
            Assert.Contains("GameController/textGems: 70", screen);
            Assert.False(Touch_Battle.IsWindowSmallOpen || Touch_Map.IsWindowOpen);
        }
    }

    [Fact]
    public void StoreOpensOnItsTabInBothScenesAndShowsHeroesOnceHero2IsOwned()
    {
        // Tabs are 0 Crystals, 1 Chests, 2 Heroes and 3 Mercenaries; the open tab's button is not
        // interactable, and the heroes tab button is absent while hero 2 is at level 0.
        string screen = Run("call UIController ButtonStore 1");
        Assert.Contains("CanvasStore/textTitle: Chests", screen);
        Assert.Contains("CanvasStore/buttonPanel_1: not interactable", screen);
        Assert.True(Touch_Battle.IsWindowBigOpen);
        Assert.Null(GameObject.Find("buttonPanel_2"));

        PlayerPrefsController.heroeLvl[2] = 1;
        screen = Run("call UIStoreMenu ButtonPanel 2");
        Assert.Contains("CanvasStore/textTitle: Heroes", screen);
        Assert.DoesNotContain("PanelChests", screen);
        Assert.NotNull(GameObject.Find("buttonPanel_2"));

        screen = Run("scene MapScene", "call UIMapController ButtonStore 3");
        Assert.Contains("CanvasStore/textTitle: Mercenaries", screen);
        Assert.True(Touch_Map.IsWindowOpen);
    }

    [Fact]
    public void TutorialShowsOnlyTheHeroesTabLetsOnlyHero2BeBoughtAndKeepsTheStoreOpen()
    {
        // In the unlocking tutorial there is no buttonPanel_0 or buttonClose, Escape and buying
        // hero 1 do nothing, and only hero 2 opens the buy window.
        UIStoreHeroes.IsUnlockingTutorial = true;
        Run("call UIController ButtonStore 2", "key Escape", "call UIStoreHeroes ButtonBuyHero 1");
        Assert.Null(GameObject.Find("buttonPanel_0"));
        Assert.Null(GameObject.Find("buttonClose"));
        Assert.NotNull(GameObject.Find("CanvasStore"));
        Assert.Null(GameObject.Find("CanvasStoreBuyHero"));
        Run("call UIStoreHeroes ButtonBuyHero 2");
        Assert.NotNull(GameObject.Find("CanvasStoreBuyHero"));
    }

    [Fact]
    public void CrystalsShowThreePacksAndABuyAsksTheStore()
    {
        // Pack 2 shows $9.99 and 1,200 crystals, no fourth pack is listed, and pack 1, once
        // approved, gives 550.
        string screen = Run("call UIController ButtonStore 0");
        Assert.Contains("PanelIAPs/IAP_2/textPriceIAP_2: $9.99", screen);
        Assert.Contains("PanelIAPs/IAP_2/textRewardIAP_2: 1,200", screen);
        Assert.DoesNotContain("IAP_3", screen);
        Run("call UIStoreIAPs ButtonBuyIAP 1");
        Assert.Equal(0, PlayerPrefs.GetInt("playerGems"));

        AppStore.ApproveNextPurchase();
        screen = Run("call UIStoreIAPs ButtonBuyIAP 1");
        Assert.Contains("CanvasStore/textCrystals: 550", screen);
        Assert.Contains("GameController/textGems: 550", screen);
    }

    [Fact]
    public void ChestIsBoughtWithEnoughGemsElseTheCrystalsTabOpens()
    {
        // Worked numbers: chest 1 costs more than the 100 gems, so the Crystals tab opens and the
        // gems stay at 100; chest 0 costs 50, leaving 50 gems and adding 1,000 gold.
        PlayerPrefs.SetInt("playerGems", 100);
        string screen = Run("call UIController ButtonStore 1", "call UIStoreChests ButtonBuyChest 1");
        Assert.Contains("CanvasStore/textTitle: Crystals", screen);
        Assert.Equal(100, PlayerPrefs.GetInt("playerGems"));

        screen = Run("call UIStoreMenu ButtonPanel 1", "call UIStoreChests ButtonBuyChest 0");
        Assert.Contains("BronzeChest/textGold: 1,000", screen);
        Assert.Contains("CanvasStore/textCrystals: 50", screen);
        Assert.Contains("GameController/textGems: 50", screen);
        Assert.Equal(1000, PlayerPrefs.GetInt("playerGold"));
        Assert.DoesNotContain("BronzeChest", Run("call ChestController ButtonClose"));
    }

    [Fact]
    public void HeroesAreSortedByPriceAndABuyUnlocksTheHeroEverywhere()
    {
        // Worked numbers: hero 1 costs 300, so 400 gems leave 100; hero 3 then costs more than
        // 100, so the Crystals tab opens and its level stays 0.
        PlayerPrefsController.heroeLvl[2] = 1;
        PlayerPrefs.SetInt("playerGems", 400);
        string screen = Run("call UIController ButtonStore 2");
        Assert.Contains("PanelHeroes/textPriceHero_0: Free", screen);
        Assert.Contains("PanelHeroes/textPriceHero_2: 300", screen);
        Assert.Null(GameObject.Find("imageHero_1"));

        screen = Run("call UIStoreHeroes ButtonBuyHero 1", "call UIWindowStoreHero ButtonBuy");
        Assert.Equal(100, PlayerPrefs.GetInt("playerGems"));
        Assert.Equal(1, PlayerPrefs.GetInt("heroeLvl1"));
        Assert.Contains("CanvasUnlockHero/imageCharacter: spriteCharacter_1", screen);
        Assert.Contains("GameController/textHeroLevel_1: 1", screen);
        Assert.NotNull(GameObject.Find("imageHero_1"));
        Assert.NotNull(GameObject.Find("heroUnlockedShow_2"));

        screen = Run("call UIStoreHeroes ButtonBuyHero 3", "call UIWindowStoreHero ButtonBuy");
        Assert.Contains("CanvasStore/textTitle: Crystals", screen);
        Assert.Equal(0, PlayerPrefsController.heroeLvl[3]);
    }

    [Fact]
    public void MercenariesShowTheirStateAndABuyInTheMapUpdatesItsGemsAndBadge()
    {
        // Worked numbers: 30% empire is below mercenary 2's 50% requirement, so its card is
        // locked; mercenary 1 costs 400, leaving 100 of 500 gems. At 60% the requirement no longer
        // stops mercenary 2, and its buy goes to the Crystals tab instead.
        PlayerPrefs.SetFloat("empireCompleted", 30);
        PlayerPrefs.SetInt("playerGems", 500);
        PlayerPrefsController.UnitsTechMercenary[0] = true;
        string screen = Run("scene MapScene", "call UIMapController ButtonStore 3");
        Assert.Contains("GameController/imageBadgeStore", screen);
        Assert.NotNull(GameObject.Find("mercenaryUnlockedShow_0"));
        Assert.Contains("PanelMercenaries/textPriceMercenary_1: 400", screen);
        Assert.Contains("PanelMercenaries/textRequirementMercenary_2: Empire completed 50%", screen);
        Assert.Contains("PanelMercenaries/imageMercenaryCard_2: spriteMercenaryLocked", screen);

        screen = Run("call UIStoreMercenaries ButtonBuyMercenary 2", "call UIStoreMercenaries ButtonBuyMercenary 1", "call UIWindowStoreMercenary ButtonBuy");
        Assert.True(PlayerPrefsController.UnitsTechMercenary[1]);
        Assert.Null(GameObject.Find("CanvasStoreBuyMercenary"));
        Assert.Contains("GameController/textGems: 100", screen);
        Assert.DoesNotContain("imageBadgeStore", screen);
        Assert.NotNull(GameObject.Find("mercenaryUnlockedShow_1"));

        PlayerPrefs.SetFloat("empireCompleted", 60);
        Assert.Contains("CanvasStore/textTitle: Crystals", Run("call UIStoreMercenaries ButtonBuyMercenary 2"));
    }

    [Fact]
    public void StoreClosesByItsButtonAndByEscapeButNotUnderASubWindow()
    {
        PlayerPrefs.SetInt("playerGems", 500);
        // Escape under the mercenary buy window must leave the store open; after that window's
        // close button, Escape closes the store and MainScene shows the offer.
        Run("call UIController ButtonStore 3", "call UIStoreMercenaries ButtonBuyMercenary 0", "key Escape");
        Assert.NotNull(GameObject.Find("CanvasStore"));
        string screen = Run("call UIWindowStoreMercenary ButtonClose", "key Escape");
        Assert.DoesNotContain("CanvasStore", screen);
        Assert.Contains("CanvasShowOffer", screen);
        Assert.False(Touch_Battle.IsWindowBigOpen);

        // From MapScene, the same close shows no offer.
        screen = Run("scene MapScene", "call UIMapController ButtonStore 0", "call UIStoreMenu ButtonClose");
        Assert.DoesNotContain("CanvasStore", screen);
        Assert.DoesNotContain("CanvasShowOffer", screen);
        Assert.False(Touch_Map.IsWindowOpen);
    }
}
