using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the character just bought, by hero or mercenary index.
/// </summary>
public class AnimationUnlockCharacter : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("UI")]
    public Image imageCharacter;
    public Sprite[] spriteCharacter;

    // Public Methods ---------------------------------------------------------

    public void Initialize(int characterIndex)
    {
        imageCharacter.sprite = spriteCharacter[characterIndex];
    }
    public void ButtonClose()
    {
        Destroy(gameObject);
    }
}
