// The Cmx kit's shade-button painting helper that its C++ half held: the 3-D edge of a button, in the
// highlight colour on the top and left and the shadow colour on the bottom and right.
internal unsafe partial class Module1
{
    internal static void AddIntensityToRect(CDC* pDC, tagRECT* pRect, uint colorHl, uint colorSh)
    {
        CDC.Draw3dRect(pDC, pRect, colorHl, colorSh);
    }
}
