// Stand-in for the native functions that the database settings manager calls (C++ new/delete, and the
// settings record's deleting destructor, whose body is the part's own Module1.mqw), over the low native arena.
namespace LorraVel.VirtualMatrix
{
    internal static unsafe class ExternalMethods
    {
        internal static void* @new(uint size)
        {
            return Module1.@new(size);
        }

        internal static void delete(void* p)
        {
            Module1.delete(p);
        }

        internal static void DeleteMonitorsLayoutSettingsData(CqsMonitorsLayoutSettingsData* p)
        {
            Module1.mqw(p);
            Module1.delete(p);
        }
    }
}
