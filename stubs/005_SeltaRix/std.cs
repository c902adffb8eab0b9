// Stand-ins for the C++ runtime and STL types that 005 names under its own obfuscated std.xx names (strings,
// vectors, lists, error categories) and its obfuscated ATL holder types. Opaque blocks reached through pointers;
// a tree node (pa: links at +0, +4, +8, colour +12, nil flag +13, value +16) and a tree iterator (os: node at +8)
// keep their links in 32-bit slots, as the code reads them by offset too.
using System.Runtime.InteropServices;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Container_base12 { }
    /// <summary>
    /// This is a fixed 4-byte empty block, whereas the MSVC proxy holds two pointers, _Mycont and
    /// _Myfirstiter. The same holds for _Iterator_base12 below, which has _Myproxy and _Mynextiter.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Container_proxy { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Generic_error_category { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Iostream_error_category { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Iterator_base12 { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Scalar_ptr_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _System_error_category { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct error_category { }
    /// <summary>
    /// This is an empty 4-byte block, whereas std::error_code holds an int value and an
    /// error_category pointer; error_condition below has the same two fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct error_code { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct error_condition { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct exception { }
    /// <summary>
    /// std::exception_ptr holds two pointers, so this 4-byte empty block is smaller than the real
    /// one; std::exception above likewise lacks its vtable pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct exception_ptr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hg { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hh { }
    internal struct ios_base { [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct failure { } }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jc { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct je { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jf { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ji { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jj { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jq { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct js { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jt { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ju { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jv { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jw { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ol { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct op { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct oq { }
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    internal unsafe struct os
    {
        [FieldOffset(8)] int ptr;
        public pa* _Ptr { get { return (pa*)ptr; } set { ptr = (int)value; } }
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ou { }
    internal struct ov { public uint _Minsize; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ow { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ox { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct oy { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct oz { }
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    internal unsafe struct pa
    {
        [FieldOffset(0)] int left;
        [FieldOffset(4)] int parent;
        [FieldOffset(8)] int right;
        [FieldOffset(13)] public byte _Isnil;
        public pa* _Left { get { return (pa*)left; } set { left = (int)value; } }
        public pa* _Parent { get { return (pa*)parent; } set { parent = (int)value; } }
        public pa* _Right { get { return (pa*)right; } set { right = (int)value; } }
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct pb { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct pc { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct pf { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ph { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct pi { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct pj { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct po { }
    internal struct qm { public uint _Myfirst; public uint _Mylast; public uint _Myend; }
    internal struct qn { public uint _Myfirst; public uint _Mylast; public uint _Myend; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qo { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qq { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qu { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qw { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qx { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ra { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct rb { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct runtime_error { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct system_error { }
}

namespace ATL
{
    internal unsafe struct ro { public IUnknown* _Obj; }
    internal unsafe struct rp { public IUnknown* _Obj; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct rq { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sz { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ta { }
}

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sx { }
internal unsafe struct uh { public IUnknown* p; }
