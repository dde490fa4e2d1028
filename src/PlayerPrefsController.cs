using UnityEngine;

/// <summary>
/// The player's saved progress that the windows share, read from PlayerPrefs at first use.
/// </summary>
public static class PlayerPrefsController
{
    // Static Fields ----------------------

    /// <summary>
    /// Level of each hero; 0 means not owned. Hero 0 is the starting hero.
    /// </summary>
    public static int[] heroeLvl = LoadHeroes();
    /// <summary>
    /// Whether each mercenary is owned.
    /// </summary>
    public static bool[] UnitsTechMercenary = LoadMercenaries();
    /// <summary>
    /// Discount of the offer, in percent.
    /// </summary>
    public static int offerRatio = 50;

    // Static Properties ------------------

    /// <summary>
    /// Whether the offer popup was ever opened.
    /// </summary>
    public static bool openOffer
    {
        get { return PlayerPrefs.GetInt("openOffer") == 1; }
        set { PlayerPrefs.SetInt("openOffer", value ? 1 : 0); PlayerPrefs.Save(); }
    }

    // Public Methods ---------------------------------------------------------

    /// <summary>
    /// Empire completion in percent.
    /// </summary>
    public static float GetEmpireCompleted()
    {
        return PlayerPrefs.GetFloat("empireCompleted");
    }
    public static void SaveJustCharacters()
    {
        for (int i = 0; i < heroeLvl.Length; i++)
        {
            PlayerPrefs.SetInt("heroeLvl" + i, heroeLvl[i]);
        }
        for (int i = 0; i < UnitsTechMercenary.Length; i++)
        {
            PlayerPrefs.SetInt("UnitsTechMercenary" + i, UnitsTechMercenary[i] ? 1 : 0);
        }
        PlayerPrefs.Save();
    }

    // Private Methods ---------------------

    private static int[] LoadHeroes()
    {
        int[] levels = new int[ConfigPrefsController.storePriceHero.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = PlayerPrefs.GetInt("heroeLvl" + i, i == 0 ? 1 : 0);
        }
        return levels;
    }
    private static bool[] LoadMercenaries()
    {
        bool[] owned = new bool[ConfigPrefsController.storePriceMercenary.Length];
        for (int i = 0; i < owned.Length; i++)
        {
            owned[i] = PlayerPrefs.GetInt("UnitsTechMercenary" + i) == 1;
        }
        return owned;
    }
}
