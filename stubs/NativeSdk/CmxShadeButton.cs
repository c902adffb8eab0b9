using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's CmxShadeButton (not in the tree): a CButton block read by offset;
// the fields that 025's copy of the kit names sit where 004's shade-button setters write them.
[StructLayout(LayoutKind.Explicit, Size = 784)]
public unsafe struct CmxShadeButton
{
    [FieldOffset(124)] int pDampedFont;
    [FieldOffset(136)] public bool m_bHilited;
    [FieldOffset(137)] public bool m_bDamped;
    [FieldOffset(140)] public bool m_bChecked;
    [FieldOffset(144)] public int m_nTypeFlags;
    [FieldOffset(636)] public int m_colorIconDark;
    [FieldOffset(640)] public int m_colorIconBright;
    [FieldOffset(644)] public int m_colorIconOld;
    [FieldOffset(648)] public int m_colorTextStyle;
    [FieldOffset(652)] public int m_colorTextHilite;
    [FieldOffset(656)] public int m_colorTextDisabled;
    [FieldOffset(660)] public int m_colorTextDisStyle;
    [FieldOffset(664)] public int m_colorBorderHl;
    [FieldOffset(668)] public int m_colorBorderSh;
    [FieldOffset(672)] public int m_colorIconSunkenBright;
    [FieldOffset(676)] public int m_nTextHiliteOffset;
    [FieldOffset(680)] public int m_nDampleType;
    [FieldOffset(716)] public int m_nTextAlign;
    [FieldOffset(724)] public bool m_bFlat;
    [FieldOffset(780)] int pAttributes;

    // Pointers are kept in 32-bit slots, as the 32-bit layout that 004 reads keeps them.
    public tagLOGFONTA* m_pDampedFont { get { return (tagLOGFONTA*)pDampedFont; } set { pDampedFont = (int)value; } }
    public CmxAttributes* m_pAttributes { get { return (CmxAttributes*)pAttributes; } set { pAttributes = (int)value; } }
}
