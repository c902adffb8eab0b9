namespace DalvaTo
{
    // NOTE:
    // Defines the current version information
    // This allow the application to check if it is using the most current DalvaTo.DLL and up to date header files
    public unsafe class MqsVersionInfo
    {
        // REQUIRED:
        // Version number
        public uint HeaderVersionNumber;

        // REQUIRED:
        // Version string
        public string HeaderVersionString;

        // REQUIRED:
        // The DalvaTo.h header file Major version
        public uint HeaderMajorVersion;

        // REQUIRED:
        // The DalvaTo.h header file minor version
        public uint HeaderMinorVersion;

        // REQUIRED:
        // The DalvaTo.h header file build version
        public uint HeaderBuildVersion;

        // REQUIRED:
        // DalvaTo.DLL Version string
        public string DllVersionString;

        // REQUIRED:
        // DalvaTo.DLL is debug version or not
        public bool IsDllDebugVersion;

        // REQUIRED:
        // DalvaTo.DLL major version
        public uint DllMajorVersion;

        // REQUIRED:
        // DalvaTo.DLL minor version
        public uint DllMinorVersion;

        // REQUIRED:
        // DalvaTo.DLL build version
        public uint DllBuildVersion;

        /// <summary>
        /// Copies the native version record field by field. The leading int at offset 0 is skipped.
        /// </summary>
        internal MqsVersionInfo(s_QS_VersionInfo* info)
        {
            HeaderVersionNumber = *(uint*)((byte*)info + 4);
            // The header string buffer spans offsets 8 to 263, which is why the major version
            // starts at 264.
            HeaderVersionString = new string((sbyte*)((byte*)info + 8));
            HeaderMajorVersion = *(uint*)((byte*)info + 264);
            HeaderMinorVersion = *(uint*)((byte*)info + 268);
            HeaderBuildVersion = *(uint*)((byte*)info + 272);
            // The DLL string buffer spans offsets 276 to 535. IsDllDebugVersion is never read
            // here, so it always stays false.
            DllVersionString = new string((sbyte*)((byte*)info + 276));
            DllMajorVersion = *(uint*)((byte*)info + 536);
            DllMinorVersion = *(uint*)((byte*)info + 540);
            DllBuildVersion = *(uint*)((byte*)info + 544);
        }
    }
}
