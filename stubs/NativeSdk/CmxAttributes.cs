using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's theme attributes CmxAttributes (not in the tree): read by offset as
// 004 lays it out (the brush @4, the colours, the border colours @60..@80, the disabled-text style @56, the
// button font colour @124, the font @184..@200), with its button properties. 005 names the first int.
[StructLayout(LayoutKind.Explicit, Size = 204)]
public struct CmxAttributes
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CButtonProp
    {
        // 025 reads these by name.
        public uint m_clrLine, m_clrMore, m_clrBright, m_clrDark, m_clrText, m_clrFace, m_clrHiliteText, m_clrHiliteFace, m_clrLight, m_clrHiliteLight;
        public int m_nDefaultFlatBrightOffset, nDefaultGradientColorCount;
        public int m_colorPressedLight, m_colorPressedBright, m_colorPressedDark, m_colorPressedMore;
        public int m_colorHiliteLight, m_colorHiliteBright, m_colorHiliteDark;
    }

    // 005 reads this by name.
    [FieldOffset(0)] public int _disabledTextStyle;
    // 025 reads these by name.
    [FieldOffset(56)] public eDisabledTextStyle m_DisTextStyle;
    [FieldOffset(124)] public int textcolorint;
}
