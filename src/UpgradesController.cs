using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade view of MainScene: one object a hero the player owns.
/// </summary>
public class UpgradesController : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("UI")]
    public Image[] imageHero;

    // START INSTANCE ---------------------------------------------------------

    void Start()
    {
        SetHeroes();
    }

    // Public Methods ---------------------------------------------------------

    public void SetHeroes()
    {
        for (int i = 0; i < imageHero.Length; i++)
        {
            imageHero[i].gameObject.SetActive(PlayerPrefsController.heroeLvl[i] > 0);
        }
    }
}
