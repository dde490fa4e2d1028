/// <summary>
/// Input flag of the map: while a window is open, touches do not reach the map.
/// </summary>
public static class Touch_Map
{
    public static bool IsWindowOpen;
}
