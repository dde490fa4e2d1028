using UnityEngine;

/// <summary>
/// Tells the interface which screen shape it runs on.
/// </summary>
public class UIAdapter : MonoBehaviour
{
    // Static Fields ----------------------

    public static UIAdapter instance;

    // Awake Instance ---------------------------------------------------------

    void Awake()
    {
        instance = this;
    }

    // Public Methods ---------------------------------------------------------

    /// <summary>
    /// Screens at least twice as wide as high have a notch to keep clear of.
    /// </summary>
    public bool IsIPhoneX()
    {
        return Screen.width >= 2 * Screen.height;
    }
}
