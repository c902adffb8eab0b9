// Stand-in for the C++ standard library containers that this part names under obfuscated names (std.pb,
// std.pc: the stream and group lists; std.mc, std.md: the display and text macro maps; std.qh: the monitors
// list; std.je: the settings record's list, with its nodes std.kt, allocator std.kq and container base).
// Opaque native objects but std.qh and std.je; Delete is their scalar deleting destructor.
namespace std
{
    internal unsafe struct pb
    {
        public void Delete(uint flags)
        {
            fixed (pb* self = &this) { if ((flags & 1) != 0) Module1.delete(self); }
        }
    }

    internal unsafe struct pc
    {
        public void Delete(uint flags)
        {
            fixed (pc* self = &this) { if ((flags & 1) != 0) Module1.delete(self); }
        }
    }

    internal unsafe struct mc
    {
        public void Delete(uint flags)
        {
            fixed (mc* self = &this) { if ((flags & 1) != 0) Module1.delete(self); }
        }
    }

    internal unsafe struct md
    {
        public void Delete(uint flags)
        {
            fixed (md* self = &this) { if ((flags & 1) != 0) Module1.delete(self); }
        }
    }

    // std::list<CqsMonitor*>: the items of each list are kept beside it, by its address.
    internal unsafe struct qh
    {
        private static readonly System.Collections.Generic.Dictionary<System.IntPtr, System.Collections.Generic.List<System.IntPtr>> s_items =
            new System.Collections.Generic.Dictionary<System.IntPtr, System.Collections.Generic.List<System.IntPtr>>();

        public static qh* New()
        {
            qh* p = (qh*)Module1.@new((uint)sizeof(qh));
            lock (s_items) s_items[(System.IntPtr)p] = new System.Collections.Generic.List<System.IntPtr>();
            return p;
        }

        // The list's items; the caller locks the list while it reads or changes them.
        public static System.Collections.Generic.List<System.IntPtr> Items(qh* p)
        {
            lock (s_items) return s_items[(System.IntPtr)p];
        }

        public static void Destroy(qh* p)
        {
            lock (s_items) s_items.Remove((System.IntPtr)p);
        }
    }

    internal unsafe struct kt
    {
    }

    internal unsafe struct kq
    {
    }

    internal unsafe struct _Container_base12
    {
    }

    internal unsafe struct je
    {
        public kt* _Myhead;
        public uint _Mysize;
    }
}
