/*
 * Declares a 1120-byte partial value type, not CLS-compliant, whose one-callback listener receives
 * PTZ information as a result plus pointer.
 */
using System;
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 1120)]
[System.Runtime.CompilerServices.UnsafeValueType]
[CLSCompliant(false)]
public partial struct CqxPtz
{
    public interface IPtzInformation
    {
        unsafe void OnReplyGetPtzInformation(e_CQ_RESULT Result, s_QS_MoreInfoGetPtzInformation* pMoreInfoGetPtzInformation);
    }
}
