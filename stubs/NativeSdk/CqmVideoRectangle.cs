using System.Runtime.InteropServices;

// Stand-in for the Cqm MFC control kit's video tile CqmVideoRectangle (not in the tree): a dialog block that
// shows a live camera, read by offset; a derived tile's own fields start at +676.
[StructLayout(LayoutKind.Sequential, Size = 676)]
public struct CqmVideoRectangle
{
}
