using Firebase.Analytics;
using UnityEngine;

/// <summary>
/// Sends the game's analytics events to Firebase.
/// </summary>
public class StationEngineFirebase : MonoBehaviour
{
    // Public Methods ---------------------------------------------------------

    public void SendAnalyticOfferDesignEvent(string eventName, float value)
    {
        FirebaseAnalytics.LogEvent(eventName, "value", value);
    }
}
