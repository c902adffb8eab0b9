using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's CmxDialogBox (not in the tree): a CDialog block (148 bytes) and its
// theme attributes (+148, which 004 reads by offset and 025 names twice), read by offset beyond that: the active
// flag (+152), the drag flag (+168), the drag window (+180).
[StructLayout(LayoutKind.Explicit, Size = 184)]
public unsafe struct CmxDialogBox
{
    // The kind of wait box the dialog shows while a request runs (025).
    public enum e_WaitBoxKind { eWaitBoxDefault }

    [FieldOffset(148)] int pAttributes;

    public CmxAttributes* m_pAttributes { get { return (CmxAttributes*)pAttributes; } set { pAttributes = (int)value; } }
    public CmxAttributes* _p_attr_ { get { return (CmxAttributes*)pAttributes; } set { pAttributes = (int)value; } }
}
