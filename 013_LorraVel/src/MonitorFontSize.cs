/// <summary>
/// Five font sizes, numbered 0 to 4 in increasing order, so a larger value means a larger size.
/// </summary>
public enum MonitorFontSize
{
    VerySmall = 0,
    Small,
    Medium,
    Large,
    VeryLarge
}
