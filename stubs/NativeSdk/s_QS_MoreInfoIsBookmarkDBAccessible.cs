using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoIsBookmarkDBAccessible: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct s_QS_MoreInfoIsBookmarkDBAccessible
{
	public int n_Accessible;
}
