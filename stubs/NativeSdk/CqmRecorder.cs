using System.Runtime.InteropServices;

// Stand-in for the Cqm MFC control kit's recorder CqmRecorder (not in the tree): the SDK's recorder (CqRecorder)
// that a program embeds in its application object, with the kit's session fields after it (the stored value
// at +52040, the user-interface settings at +52048), read by offset.
[StructLayout(LayoutKind.Sequential, Size = 52052)]
public struct CqmRecorder
{
}
