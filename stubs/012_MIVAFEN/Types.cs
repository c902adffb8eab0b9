// Stand-ins for 012's own native C++ classes that no job here runs through (the find view, the MFC resource
// records and dialogs of the Win32 resource DLL) and its obfuscated gcroot/holder types: opaque blocks reached
// through pointers and read by offset; enums hold the members that the code names. The classes that the tool's
// jobs run through are in src/Classes.cs.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CFindView { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CStringResource { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CControlResource { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CDialogInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DialogItem { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct FindOutcome { }

internal partial struct CPreview
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CPreviewDlg
    {
        internal enum ControlType { None, Button, CheckBox, RadioButton, ComboBox, Edit, Static }
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ControlImage { }
    }
}

// ST_ASC, ST_DESC and ST_ID are the sort orders of the resource lists; the other names are another
// version's: ByName and SortAscending sort by text ascending, ById by ID.
public enum SortingType { ST_ASC, ST_DESC, ST_ID, Unsorted, ByName = ST_ASC, SortAscending = ST_ASC, ById = ST_ID }
public enum PositionResource { ePR_NONE, ePR_FIRST, ePR_LAST, ePR_ONLY, ePR_IN_SELF }
public enum FindResult { eNoneFound, eFR_NOT_FOUND = eNoneFound, eFR_FOUND, eFR_FITEM_IS_CURRENT }
internal enum PageType { StaticFont, ButtonFont, CheckBoxFont, RadioButtonFont, ComboBoxFont, EditFont }

internal struct d { internal struct Progress { internal enum State { } } }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct cm { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct cn { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct co { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct cp { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct cr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ct { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ek { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct el { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct em { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct en { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct eo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ep { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fj { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fk { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fm { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fw { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gc { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gd { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gg { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gj { }

namespace Microsoft.VisualC.MFC
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gd { }
}

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bc { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bd { }
}

namespace msclr.delegate_map.@internal
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct cl { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct cq { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fl { }
}

namespace NativeInterop
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AtlStringData { }
}
