using System;
using UnityEngine;

public enum OfferRewardType
{
    /// <summary>
    /// The numeric values match the offer icon indices.
    /// </summary>
    Gold = 0,
    Experience = 1,
}

/// <summary>
/// Runs the timed offer of MainScene: picks its reward and product, counts it down and ends it.
/// </summary>
public class OfferController : MonoBehaviour
{
    // Nonstatic Fields -------------------

    public int offerToShow;
    public int gemsToGive;
    public int goldToGive;
    public int xpToGive;
    public bool offerEnded = true;
    public bool shouldWarnOffer;

    // Nonstatic Fields (Private) --------

    private float timeLeft;
    private UIShowOfferController uiShowOfferController;

    // Nonstatic Properties ------------

    /// <summary>
    /// The open popup, which registers itself in its Start.
    /// </summary>
    public UIOfferMenuController offerMenu { get; set; }

    // Static Fields ----------------------

    public static OfferController instance;

    // Awake Instance ---------------------------------------------------------

    void Awake()
    {
        instance = this;
    }

    // UPDATE INSTANCE --------------------------------------------------------

    void Update()
    {
        if (!offerEnded)
        {
            timeLeft -= Time.deltaTime;
            shouldWarnOffer = timeLeft <= 60f;
            if (timeLeft <= 0f)
            {
                EndOffer();
            }
        }
    }

    // Public Methods ---------------------------------------------------------

    public void StartOffer()
    {
        offerToShow = UnityEngine.Random.Range(0, 2);
        int offerIndex = UnityEngine.Random.Range(0, ConfigPrefsController.offerGems.Length);
        PlayerPrefs.SetInt("offerIndex", offerIndex);
        PlayerPrefs.Save();
        gemsToGive = ConfigPrefsController.offerGems[offerIndex];
        if (offerToShow == (int)OfferRewardType.Gold)
        {
            goldToGive = ConfigPrefsController.offerGold[offerIndex];
        }
        else
        {
            xpToGive = ConfigPrefsController.offerXP[offerIndex];
        }
        timeLeft = ConfigPrefsController.offerDuration;
        shouldWarnOffer = false;
        offerEnded = false;
        GameObject obj = Instantiate(Resources.Load("Canvas/CanvasShowOffer")) as GameObject;
        uiShowOfferController = obj.GetComponent<UIShowOfferController>();
        uiShowOfferController.Initialize(offerToShow);
    }
    public void EndOffer()
    {
        offerEnded = true;
        timeLeft = 0f;
        uiShowOfferController.HideButton();
        if (offerMenu != null)
        {
            offerMenu.CloseWindow();
        }
    }
    /// <summary>
    /// The time left as hh:mm:ss.
    /// </summary>
    public string FormatTimer()
    {
        return TimeSpan.FromSeconds(Math.Ceiling(timeLeft)).ToString(@"hh\:mm\:ss");
    }
}
