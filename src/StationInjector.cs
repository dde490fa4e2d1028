using UnityEngine;

/// <summary>
/// Hands scripts the scene's live instance of an engine or controller, so they need no serialized
/// references to them.
/// </summary>
public class StationInjector
{
    // Static Fields ----------------------

    public static readonly StationInjector the = new StationInjector();

    // Public Methods ---------------------------------------------------------

    public T InjectInstance<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }
}
