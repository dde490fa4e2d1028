/// <summary>
/// Input flags of the battle screen: while a window is open, touches do not reach the game.
/// </summary>
public static class Touch_Battle
{
    public static bool IsWindowSmallOpen;
    public static bool IsWindowBigOpen;
}
