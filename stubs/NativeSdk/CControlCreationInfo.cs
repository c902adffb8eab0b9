using System.Runtime.InteropServices;

// Stand-in for MFC's CControlCreationInfo (how a hosted WinForms control is named: an instance or a type).
[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct CControlCreationInfo
{
    public enum HandleKind { ControlInstance = 0, ReflectionType = 1 }
}
