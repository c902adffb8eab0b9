using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's message box CmxMsgBox (not in the tree): read by offset, with its
// factory of cascaded boxes and its dialog layout. The fields that 025's copy of the kit names sit where 004's
// reads them: the style (+196) and the box's position in the factory's list (+3252); the factory's 25 slot
// flags at its +52.
[StructLayout(LayoutKind.Explicit, Size = 3256)]
public unsafe struct CmxMsgBox
{
    [FieldOffset(196)] public int m_nStyle;
    [FieldOffset(3252)] int msgBoxFactoryPos;
    public __POSITION* m_MsgBoxFactoryPos { get { return (__POSITION*)msgBoxFactoryPos; } set { msgBoxFactoryPos = (int)value; } }

    [StructLayout(LayoutKind.Explicit, Size = 104)]
    public struct CMsgBoxFactory
    {
        [FieldOffset(52)] public Slots Used;
    }

    /// <summary>The 25 "slot used" bytes (e0 is the first).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 25)]
    public struct Slots { public byte e0; }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct s_DlgLayout { }
}
