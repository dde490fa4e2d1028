/*
 * Side button that advertises a running offer. It starts off-screen, and Initialize picks the icon
 * by offer type and slides the button in. HideButton slides it out and, once that tween completes,
 * destroys it if the offer has ended. Each frame it shows the countdown, and once the controller
 * asks for a warning it starts a looping red pulse on the timer text. Tapping opens the offer menu
 * prefab and sends the "OfferOpen" analytics event only the first time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowOfferController : MonoBehaviour
{   
    [Header("Local Components")]
    public Sprite[] offerTypeSprites;

    [Header("UI Components")]
    public Image offerIcon;
    public Text timerText;
    public RectTransform mainTransform;

    private LTDescr newTween;
    private int newTweenID;

    private StationEngineFirebase stationEngineFirebase;
    private OfferController offerController;

    private Vector2 positionShown = new Vector2(0f, -152.5f);
    private Vector2 positionHidden = new Vector2(-210f, -152.5f);

    void Awake(){
        stationEngineFirebase = StationInjector.the.InjectInstance<StationEngineFirebase>();

        if (UIAdapter.instance.IsIPhoneX())
        {
            // On iPhone X layouts only the visible position moves 40 units right, and the hidden
            // position stays the same.
            positionShown = new Vector2(40f, -152.5f);
        }

        // Starting hidden means the first UnhideButton call animates the button in from
        // off-screen.
        mainTransform.anchoredPosition = positionHidden;
    }

    // Start is called before the first frame update
    void Start()
    {
        offerController = StationInjector.the.InjectInstance<OfferController>();
    }

    // Update is called once per frame
    void Update()
    {
        timerText.text = offerController.FormatTimer();

        // Checking for null means the ping-pong colour tween is created once instead of every
        // frame.
        if (OfferController.instance.shouldWarnOffer && newTween == null)
        {
            newTween = LeanTween.colorText(timerText.rectTransform, Color.red, 0.5f).setLoopPingPong();
        }
    }

    private void EndOffer()
    {
        //Destroy the GameObject once the offer end --> the object was already hidden anyways
        if (offerController.offerEnded)
        {
            // If the offer is still running, the hidden button is kept so it can be shown again.
            Destroy(gameObject);
        }
    }

    public void Initialize(int typeOfOffer){
        offerIcon.sprite = offerTypeSprites[typeOfOffer];
        UnhideButton();
    }

    public void OpenOffer()
    {
        Instantiate(Resources.Load("Canvas/CanvasOfferMenu"));

        // The persisted openOffer flag limits the analytics event to the first open.
        if (!PlayerPrefsController.openOffer)
        {
            stationEngineFirebase.SendAnalyticOfferDesignEvent("OfferOpen", 0f);
            PlayerPrefsController.openOffer = true;
        }
    }

    public void HideButton()
    {
        // Cancelling first stops a running show tween from fighting this one.
        LeanTween.cancel(mainTransform.gameObject);
        // Ignoring time scale lets the slide play while the game is paused.
        LeanTween.move(mainTransform, positionHidden, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true).setOnComplete(EndOffer);
    }

    public void UnhideButton()
    {
        LeanTween.cancel(mainTransform.gameObject);
        LeanTween.move(mainTransform, positionShown, 1.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
    }


}
