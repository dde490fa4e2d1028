using UnityEngine;

public enum WorldScreen
{
    Empire,
    Defend,
}

/// <summary>
/// Root controller of MainScene, on its GameController object.
/// </summary>
public class MainController : MonoBehaviour
{
    // Static Fields ----------------------

    public static WorldScreen worldScreen;

    // Public Methods ---------------------------------------------------------

    public void ShowOffer()
    {
        // Only one offer runs at a time.
        if (OfferController.instance.offerEnded)
        {
            OfferController.instance.StartOffer();
        }
    }
}
