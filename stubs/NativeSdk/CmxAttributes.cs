using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's theme attributes CmxAttributes (not in the tree):
// opaque, read by offset, with its button properties.
[StructLayout(LayoutKind.Sequential, Size = 84)]
public struct CmxAttributes
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct CButtonProp { }
    // 005 reads this by name.
    public int _disabledTextStyle;
}
