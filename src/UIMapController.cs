using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD of MapScene: the player's gems and the store button with its badge.
/// </summary>
public class UIMapController : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("UI")]
    public Text textGems;
    public Image imageBadgeStore;

    // Static Fields ----------------------

    public static UIMapController _instance;

    // Awake Instance ---------------------------------------------------------

    void Awake()
    {
        _instance = this;
    }

    // START INSTANCE ---------------------------------------------------------

    void Start()
    {
        UpdateUIGems(false);
        UpdateNotifications();
    }

    // Public Methods ---------------------------------------------------------

    public void UpdateUIGems(bool isAnimated)
    {
        // The label is set at once; isAnimated is kept for the callers' signature.
        textGems.text = PlayerPrefs.GetInt("playerGems").ToString("###,###,##0");
    }
    public void UpdateNotifications()
    {
        // The badge shows while some mercenary can be bought: its requirement is met and it is
        // not owned yet.
        bool isMercenaryAvailable = false;
        for (int i = 0; i < PlayerPrefsController.UnitsTechMercenary.Length; i++)
        {
            if (!PlayerPrefsController.UnitsTechMercenary[i]
                && PlayerPrefsController.GetEmpireCompleted() >= ConfigPrefsController.storeRequirementMercenary[i])
            {
                isMercenaryAvailable = true;
            }
        }
        imageBadgeStore.gameObject.SetActive(isMercenaryAvailable);
    }
    public void ButtonStore(int panelIndex)
    {
        GameObject obj = Instantiate(Resources.Load("UI/WindowStore/CanvasStore")) as GameObject;
        obj.GetComponent<UIStoreMenu>().Initialize(panelIndex, null, this, StationInjector.the.InjectInstance<SfxUIController>(), null);
        Touch_Map.IsWindowOpen = true;
    }
}
