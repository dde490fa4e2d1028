using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD of MainScene: the player's gems and the heroes' levels, and the store button.
/// </summary>
public class UIController : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("UI")]
    public Text textGems;
    public Text[] textHeroLevel;

    // START INSTANCE ---------------------------------------------------------

    void Start()
    {
        BackFromUpgradeWindow();
    }

    // Public Methods ---------------------------------------------------------

    public void UpdateUIGems(bool isAnimated)
    {
        // The label is set at once; isAnimated is kept for the callers' signature.
        textGems.text = PlayerPrefs.GetInt("playerGems").ToString("###,###,##0");
    }
    public void UpdateUIUpgrade()
    {
        for (int i = 0; i < textHeroLevel.Length; i++)
        {
            textHeroLevel[i].text = PlayerPrefsController.heroeLvl[i].ToString();
        }
    }
    public void BackFromUpgradeWindow()
    {
        UpdateUIGems(false);
        UpdateUIUpgrade();
    }
    public void ButtonStore(int panelIndex)
    {
        GameObject obj = Instantiate(Resources.Load("UI/WindowStore/CanvasStore")) as GameObject;
        obj.GetComponent<UIStoreMenu>().Initialize(panelIndex, GetComponent<MainController>(), null, StationInjector.the.InjectInstance<SfxUIController>(), GetComponent<CardsController>());
        Touch_Battle.IsWindowBigOpen = true;
    }
}
