using UnityEngine;

public enum SfxUI
{
    /// <summary>
    /// The numeric values match the clipsSfxUI indices.
    /// </summary>
    ClickDefault = 0,
    ClickClose = 1,
}

/// <summary>
/// Plays the interface sounds on its AudioSource.
/// </summary>
public class SfxUIController : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("References")]
    public AudioSource audioSource;
    public AudioClip[] clipsSfxUI;

    // Public Methods ---------------------------------------------------------

    public void PlaySound(SfxUI sfxUI)
    {
        audioSource.PlayOneShot(clipsSfxUI[(int)sfxUI]);
    }
}
