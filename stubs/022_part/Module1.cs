// Stand-in for 022's Module1 glue to the native client SDK: ODS_BASIC, the SDK's debug output.
// It writes each message to System.Diagnostics.Trace, prefixed with its level bits.
using System.Diagnostics;

internal partial class Module1
{
    internal unsafe static void ODS_BASIC(uint nLevel, string sMessage, uint nTimeHi, uint nTimeLo, uint nHostMachine, sbyte* pszHostApp)
    {
        Trace.Write(string.Format("[{0}] {1}", nLevel, sMessage));
    }

    internal unsafe static void ODS_BASIC(uint nLevel, string sMessage, uint nTimeHi, uint nTimeLo, uint nHostMachine, int pszHostApp)
    {
        ODS_BASIC(nLevel, sMessage, nTimeHi, nTimeLo, nHostMachine, (sbyte*)pszHostApp);
    }
}
