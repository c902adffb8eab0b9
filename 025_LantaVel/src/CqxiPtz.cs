/*
 * Declares a 1124-byte value type with no managed fields, plus a PTZ listener whose information
 * reply uses CqxPtz's more-info type.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 1124)]
[System.Runtime.CompilerServices.UnsafeValueType]
public struct CqxiPtz
{
    public interface IPtzListener
    {
        void OnActivatePtzReply(e_CQ_RESULT eResult);

        void OnDeactivatePtzReply(e_CQ_RESULT eResult);

        unsafe void OnGetPtzInformationReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetPtzInformation* pMoreInfo);

        void OnStartPtzActionReply(e_CQ_RESULT result);
    }
}
