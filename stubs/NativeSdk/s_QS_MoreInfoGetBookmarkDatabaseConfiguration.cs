using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetBookmarkDatabaseConfiguration: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct s_QS_MoreInfoGetBookmarkDatabaseConfiguration
{
    // The database configuration as XML text (BookmarksDatabaseField elements).
    public sbyte* m_sDbConfig;
}
