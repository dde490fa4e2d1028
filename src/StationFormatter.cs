/// <summary>
/// Number formatting shared by the windows.
/// </summary>
public static class StationFormatter
{
    public static string FormatNumber(double value, string format)
    {
        return value.ToString(format);
    }
}
