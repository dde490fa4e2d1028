/// <summary>
/// Fixed balance values; entry i of an array belongs to pack, chest, hero, mercenary or offer i.
/// </summary>
public static class ConfigPrefsController
{
    // Store ------------------------------

    public static int[] iapReward = { 100, 550, 1200, 2500, 6500, 14000 };
    public static int[] storePriceChest = { 50, 120, 250 };
    public static int[] chestGold = { 1000, 3000, 7500 };
    /// <summary>
    /// Hero 2 is the tutorial hero and costs nothing.
    /// </summary>
    public static int[] storePriceHero = { 100, 300, 0, 150 };
    public static int[] storePriceMercenary = { 200, 400, 600, 800 };
    /// <summary>
    /// Empire completion, in percent, that each mercenary needs before it can be bought.
    /// </summary>
    public static float[] storeRequirementMercenary = { 0f, 25f, 50f, 75f };

    // Offer ------------------------------

    public static int[] offerGems = { 500, 1200, 3000 };
    public static int[] offerGold = { 5000, 12000, 30000 };
    public static int[] offerXP = { 1000, 2500, 6000 };
    /// <summary>
    /// Seconds an offer runs.
    /// </summary>
    public static float offerDuration = 300f;
}
