using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bought chest; each chest prefab sets its chestIndex (0 bronze, 1 silver, 2 gold).
/// </summary>
public class ChestController : MonoBehaviour
{
    // Nonstatic Fields -------------------

    [Header("UI")]
    public Text textGold;
    public int chestIndex;

    // Public Methods ---------------------------------------------------------

    public void Initialize()
    {
        int gold = ConfigPrefsController.chestGold[chestIndex];
        PlayerPrefs.SetInt("playerGold", PlayerPrefs.GetInt("playerGold") + gold);
        PlayerPrefs.Save();
        textGold.text = gold.ToString("###,###,##0");
    }
    public void ButtonClose()
    {
        Destroy(gameObject);
    }
}
