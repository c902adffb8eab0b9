// Stand-in for the C++ standard library containers that this part names under obfuscated names (std.pb,
// std.pc: the stream and group lists; std.mc, std.md: the display and text macro maps; std.qh: the monitors
// list). Opaque native objects; Delete is their scalar deleting destructor.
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

    internal unsafe struct qh
    {
    }
}
