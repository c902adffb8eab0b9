using System.Runtime.InteropServices;

// Stand-ins for the C++ runtime, STL, ATL, MFC and C++/CLI interop types that 025's files name under their own
// short names. They are opaque native blocks in NativeArena: the code only passes pointers to them and reads
// them at the offsets it states; the sizes hold those offsets. gcroot<T> holders keep a GCHandle (as an int)
// at +0; delegate maps keep their proxy's gcroot at +4; MFC's CList keeps its nodes as MFC lays them out.

// gcroot<T> of the managed objects the app, the main dialog and the tiles keep.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aci { }   // gcroot<CqwPlayback>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct acj { }   // gcroot<VelverioVideoIconsController>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct adn { }   // gcroot<Timer>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct afd { }   // gcroot (dialog's managed object)
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct afe { }   // gcroot<VirtualMatrixLayout>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aff { }   // gcroot<CqwRequestsManager>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct afg { }   // gcroot<CqwSiteTree>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct afh { }   // gcroot<SiteGroup>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct afm { }   // gcroot<CqwVideoArea>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct afn { }   // gcroot<VelverioVideoIconsController>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct afp { }   // gcroot<CqwSettings>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct afq { }   // gcroot<CqwBackupRestore>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aga { }   // gcroot<CqwSettingsMainScreen proxy>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ke { }    // gcroot<PTZ information>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ki { }    // gcroot<app proxy>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct le { }    // gcroot<dialog proxy>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sm { }    // gcroot<tile proxy>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ie { }    // msclr delegate_map of the app: proxy gcroot at +4

// MFC's CList (vptr, head, tail, count, free list, blocks, block size): 28 bytes.
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct mx { }   // CList<DlgControlType>
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct ms { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct mw { }

// ATL's CComPtr / CComPtrBase: the interface pointer at +0.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct vl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct wv { }







namespace a
{
    // A 256-byte name buffer (copied with strcpy_s).
    [StructLayout(LayoutKind.Sequential, Size = 256)] internal struct ub { }
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Iterator_base12 { }   // the container proxy at +0, the next iterator at +4
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Container_proxy { }   // the container at +0, the first iterator at +4
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct md { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kr { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct lv { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct lr { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct kp { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct kj { }
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct js { }
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct ft { }                // std::string: buffer/pointer at +4, size at +20, capacity at +24
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct aez { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct afa { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct afb { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct afc { }
    // The vectors and iterators of the Cmx kit's polygon (points, regions, indices).
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bln { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct blp { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct blt { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct blu { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct blv { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct blw { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bmb { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bmd { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bmg { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bmj { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bmm { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct bmt { }               // a vector: proxy at +0, first at +8... as bjxt reads it
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bmy { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bmz { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bnc { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bni { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Scalar_ptr_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Nonscalar_ptr_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct random_access_iterator_tag { }
}

namespace msclr.delegate_map.@internal
{
    // delegate_map of a native class: its proxy's gcroot at +4.
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct kg { }    // of the main dialog
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct sl { }    // of a video tile
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct afo { }   // of the settings hub
}
