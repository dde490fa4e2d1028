using UnityEngine;

/// <summary>
/// Cards of MainScene; the store is handed it but calls none of its members.
/// </summary>
public class CardsController : MonoBehaviour
{
}
