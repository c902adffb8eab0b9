/*
 * Declares a 12-byte struct whose two static methods pass basic_string pointers straight on to
 * Module1 routines.
 */
namespace std
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// No fields are declared, so its 12 bytes are reached through the pointers handed to Module1.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size=0xC)]
    internal unsafe struct basic_string
    {
        [SpecialName]
        public static void vpp(basic_string* A_0, basic_string* A_1)
        {
            Module1.ncl(A_0, A_1);
        }

        [SpecialName]
        public static void vpq(basic_string* A_0)
        {
            Module1.nck(A_0);
        }
    }

}
