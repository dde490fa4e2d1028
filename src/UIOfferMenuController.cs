/*
 * Drives the offer popup window. Awake blocks battle and map touch input, and Start fills the
 * icon, gem amount, gold-or-XP amount, price and discount from the injected OfferController and
 * IAP service, then registers itself as offerController.offerMenu. Each frame it refreshes the
 * countdown and closes on Escape. Closing clears both input flags and destroys the popup, and
 * purchasing passes the stored offer index to the IAP service.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOfferMenuController : MonoBehaviour
{   
    [Header("UI Components")]
    public Text timerText;
    public Text goldXPText;
    public Text gemText;
    public Text discountText;
    public Image offerGoldXPIcon;
    public Sprite[] offerIcons;
    public Button purchaseButton;
    public Text newPrice;

    private OfferController offerController;
    private UIController uiController;
    private SfxUIController sfxController;
    private StationEngineIAP stationEngineIAP;

    void Awake(){
        stationEngineIAP = StationInjector.the.InjectInstance<StationEngineIAP>();
        //IsWindowSmallOpen = true so we can't throw darts
        Touch_Battle.IsWindowSmallOpen = true;
        Touch_Map.IsWindowOpen = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("UIOfferMenuController Start");
        uiController = StationInjector.the.InjectInstance<UIController>();
        sfxController = StationInjector.the.InjectInstance<SfxUIController>();
        offerController = StationInjector.the.InjectInstance<OfferController>();

        // offerToShow serves both as an index into offerIcons and as an OfferRewardType value, so
        // the sprite order must match the enum's numbers.
        offerGoldXPIcon.sprite = offerIcons[offerController.offerToShow];
        // The format groups thousands, so 1234567 shows as "1,234,567" and 0 shows as "0".
        gemText.text = offerController.gemsToGive.ToString("###,###,##0");

        // If offerToShow is neither Gold nor Experience, goldXPText keeps whatever text it already
        // had.
        if (offerController.offerToShow == (int)OfferRewardType.Gold)
        {
            goldXPText.text = offerController.goldToGive.ToString("###,###,##0");
        }
        else if (offerController.offerToShow == (int)OfferRewardType.Experience)
        {
            goldXPText.text = offerController.xpToGive.ToString("###,###,##0");
        }

        newPrice.text = stationEngineIAP.GetPrice(PlayerPrefs.GetInt("offerIndex"), true);
        // For example, an offerRatio of 30 displays as "-30%".
        discountText.text = "-" + PlayerPrefsController.offerRatio.ToString() + "%";

        offerController.offerMenu = this;
    }

    // Update is called once per frame
    void Update()
    {
        timerText.text = offerController.FormatTimer();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseWindow();
        }
    }

    public void CloseButton(){
        sfxController.PlaySound(SfxUI.ClickClose);
        CloseWindow();
    }

    public void CloseWindow(){

        // When no UIController was injected, the navigation call is skipped, but the flags are
        // still reset and the popup is still destroyed.
        if (uiController != null)
        {
            uiController.BackFromUpgradeWindow();
        }

        Touch_Battle.IsWindowSmallOpen = false;
        Touch_Map.IsWindowOpen = false;
        Destroy(gameObject);
    }

    public void PurchaseButton(){
        sfxController.PlaySound(SfxUI.ClickDefault);
        // This reads the same PlayerPrefs key as the price lookup in Start, so the price shown and
        // the offer bought use one index.
        stationEngineIAP.PurchaseOffer(PlayerPrefs.GetInt("offerIndex"));
    }
}
