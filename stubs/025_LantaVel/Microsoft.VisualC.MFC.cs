using System.Runtime.InteropServices;

// Stand-ins for MFC's Windows Forms host types that 025's files name under their own short names: the
// CWinFormsControl<T> instantiations of its dialogs (a CWnd and the control's gcroot, see NativeSdk's
// CWinFormsControl) and the creation info of a hosted control (its handle kind at +0, the gcroot of the control
// or its type at +4).
namespace Microsoft.VisualC.MFC
{
    [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct acg { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct ach { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct aer { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct aes { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct aet { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct aeu { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct aev { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct aew { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct aex { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct aey { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CControlCreationInfoEx { }
}
