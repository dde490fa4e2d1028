/// <summary>
/// One hero of ConfigHeroesData; its price and level are read at its index, so the store shows
/// what BuyHero charges and sets.
/// </summary>
[System.Serializable]
public class HeroUnitData
{
    public int heroIndex;
    public bool pucharseable;

    public int purchasePrice => ConfigPrefsController.storePriceHero[heroIndex];
    public int currentLevel => PlayerPrefsController.heroeLvl[heroIndex];
}
