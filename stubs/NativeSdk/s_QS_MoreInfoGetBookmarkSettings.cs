using System.Runtime.InteropServices;

// Stand-in for the native SDK's bookmark settings reply: the settings as XML text.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetBookmarkSettings
{
    public sbyte* pszXml;
}
