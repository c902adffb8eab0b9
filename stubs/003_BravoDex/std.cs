/*
 * Gives STL names as plain structs so that pointers and field reads compile; only the listed
 * fields exist, and there are no member functions.
 */
using System.Runtime.InteropServices;

// Stand-in for the MSVC C++ runtime (STL) types that BravoDex's rebuilt string, error and iterator
// helpers name: opaque structs with only the fields that the code reads by name.
namespace std
{
    public unsafe struct _Container_base12 { }
    public unsafe struct _Container_proxy { public _Container_base12* _Mycont; public _Iterator_base12* _Myfirstiter; }
    public unsafe struct _Container_val { }
    public unsafe struct _Iterator_base12 { public _Container_proxy* _Myproxy; public _Iterator_base12* _Mynextiter; }
    public unsafe struct _Iterator012 { }
    public unsafe struct _Witerator012 { }
    public unsafe struct _String_iterator { }
    public unsafe struct _String_const_iterator { public sbyte* _Ptr; }
    public unsafe struct _Wstring_iterator { }
    public unsafe struct _Wstring_const_iterator { }
    [StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe struct _Bxty { [FieldOffset(0)] public sbyte* _Ptr; [FieldOffset(0)] public fixed sbyte _Buf[16]; }
    [StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe struct _WBxty { [FieldOffset(0)] public char* _Ptr; [FieldOffset(0)] public fixed char _Buf[8]; }
    public unsafe struct _String_val { public _Bxty _Bx; public uint _Mysize; public uint _Myres; }
    public unsafe struct _Wstring_val { public _WBxty _Bx; public uint _Mysize; public uint _Myres; }
    public unsafe struct basic_string { }
    public unsafe struct basic_wstring { }
    public unsafe struct char_allocator { }
    public unsafe struct char_allocator_base { }
    public unsafe struct char_allocator_owner { }
    public unsafe struct wchar_allocator { }
    public unsafe struct wchar_allocator_base { }
    public unsafe struct wchar_allocator_owner { }
    public unsafe struct error_category { }
    public unsafe struct _Generic_error_category { }
    public unsafe struct _Iostream_error_category { }
    public unsafe struct _System_error_category { }
    public unsafe struct error_code { public int _Myval; public error_category* _Mycat; }
    public unsafe struct error_condition { public int _Myval; public error_category* _Mycat; }
    /// <summary>
    /// Empty here, whereas std::exception has virtual members and so at least a vtable pointer; its
    /// size does not match.
    /// </summary>
    public unsafe struct exception { }
    public unsafe struct exception_ptr { public void* _Data1; public void* _Data2; }
    public unsafe struct runtime_error { }
    public unsafe struct system_error { }
    public unsafe struct ios_base { public struct failure { } }
    public unsafe struct locale { public void* _Ptr; }
    public unsafe struct fpos { public long @off; public long st; public int state; }
    public unsafe struct cn { }
    public unsafe struct _Nil { }
    public unsafe struct _Ignore { }
}
