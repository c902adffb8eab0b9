// Stand-in for the boost library types that BravoDex's rebuilt smart-pointer and exception helpers
// name: opaque structs with only the fields that the code reads by name.
namespace boost
{
    public struct bad_weak_ptr { }
    public struct optional { }
    namespace detail
    {
        public struct sp_counted_base { public int use_count_; public int weak_count_; }
        public unsafe struct shared_count { public sp_counted_base* pi_; }
        public unsafe struct weak_count { public sp_counted_base* pi_; }
        public struct sp_any_pointer { }
    }
    namespace exception_detail
    {
        public struct error_info_container { public int count_; }
        public unsafe struct refcount_ptr { public error_info_container* m_data; }
    }
    namespace io
    {
        public struct format_error { }
        public struct too_many_args { }
        public struct too_few_args { }
        public struct bad_format_string { }
    }
    namespace optional_detail
    {
        public struct optional_base { }
    }
}
