using System.Runtime.InteropServices;

// Stand-in for the native SDK's user ID: the four session words that 015 prints and parses.
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct s_QS_UserID
{
    public int SessionId1;
    public int SessionId2;
    public int SessionId3;
    public int SessionId4;
}
