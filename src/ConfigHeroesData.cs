using UnityEngine;

/// <summary>
/// The heroes, in hero index order; the starting hero 0 cannot be bought.
/// </summary>
public class ConfigHeroesData : ScriptableObject
{
    public HeroUnitData[] heroes =
    {
        new HeroUnitData { heroIndex = 0, pucharseable = false },
        new HeroUnitData { heroIndex = 1, pucharseable = true },
        new HeroUnitData { heroIndex = 2, pucharseable = true },
        new HeroUnitData { heroIndex = 3, pucharseable = true },
    };
}
