/*
 * Wraps a native 12-byte function-pointer record; CopyFrom and Release pass the raw pointers on to
 * the Module1 copy and destroy routines.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct FunctionPointer
{
    public static unsafe void CopyFrom(FunctionPointer* target, FunctionPointer* source)
    {
        Module1.FunctionPointerCopy(target, source);
    }

    public static unsafe void Release(FunctionPointer* target)
    {
        Module1.FunctionPointerDestroy(target);
    }
}
