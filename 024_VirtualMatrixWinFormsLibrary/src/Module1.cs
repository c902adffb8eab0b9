partial class Module1
{

    /// <summary>
    /// ntohl turns a 32-bit value from network byte order (big-endian) into host order. On a
    /// little-endian host the four bytes are reversed, so 0x0A000001 comes back as 0x0100000A; on a
    /// big-endian host the value comes back unchanged. ExactSpelling stops the runtime from also
    /// trying the name with an A or W suffix. The CharSet setting has no effect here because no
    /// string is marshaled.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("Ws2_32.dll", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "ntohl")]
    public static extern uint ntohl(uint netlong);
    /// <summary>
    /// DecodePointer and EncodePointer work as a pair: a pointer stored after EncodePointer is only
    /// usable again once DecodePointer has restored it. Both calls must happen in the same process,
    /// because the encoding depends on a per-process value. The ReliabilityContract declares that
    /// the call succeeds and does not corrupt state, which lets it be called inside a constrained
    /// execution region. SuppressUnmanagedCodeSecurity skips the unmanaged-code permission stack
    /// walk on each call.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical()]
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* DecodePointer(void* Ptr);
    /// <summary>
    /// Inverse of DecodePointer: DecodePointer(EncodePointer(p)) gives p back. Decoding a value
    /// that never went through this call yields an unrelated address, so every pointer that is
    /// later decoded must pass through here first.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical()]
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* EncodePointer(void* Ptr);
    /// <summary>
    /// ThisCall passes p0 in the slot the C++ object pointer uses, so p0 must point at caller-owned
    /// storage for a std._Container_base12. The ContainerBase entry points below all take that same
    /// object as p0. ContainerBaseDestruct ends the object's lifetime, so it has to be the last
    /// call made on it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std._Container_base12* ContainerBaseConstruct(std._Container_base12* p0);
    /// <summary>
    /// After this call, p0 must not be handed to ContainerBaseOrphanAll, ContainerBaseGetFirst or
    /// ContainerBaseSwapAll again until it is constructed anew by ContainerBaseConstruct.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ContainerBaseDestruct(std._Container_base12* p0);
    /// <summary>
    /// Takes only the container object and returns nothing. In the Microsoft C++ library, orphaning
    /// detaches every iterator registered with the container, so checked builds can detect later
    /// use of those iterators.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ContainerBaseOrphanAll(std._Container_base12* p0);
    /// <summary>
    /// ThisCall again: p0 is the std.locale.id object being initialized and p1 is the uint it is
    /// built from. The caller owns the storage behind p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.locale.id* LocaleIdConstruct(std.locale.id* p0, uint p1);
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void ThrowBadAlloc();
    /// <summary>
    /// The @ prefix lets the C# keyword new serve as a method name. p0 is a byte count, and a uint
    /// limits one request to 4294967295 bytes. Memory from this call is released with delete below,
    /// not with the calloc or QSSYS release routines, because each allocator pairs only with its
    /// own release.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* @new(uint p0);
    /// <summary>
    /// p0 is a narrow character pointer and must stay valid for the whole call. ThrowOutOfRange has
    /// the same single-pointer shape.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);
    /// <summary>
    /// Like the other entries marked MethodImplOptions.Unmanaged with PreserveSig and no DllImport
    /// attribute, this is declared as a native implementation. PreserveSig keeps the native
    /// signature, so results come back as plain values rather than being turned into exceptions.
    /// OutputDebugValueFunc takes the same arguments with one ulong inserted after the fifth. That
    /// shifts every later position by one: s_DebugStream* is p5 here but p6 there.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void OutputDebugMessageFunc(sbyte* p0, int p1, sbyte* p2, uint p3, sbyte* p4, s_DebugStream* p5, uint p6, void* p7, sbyte* p8);
    /// <summary>
    /// The block pointer comes first, followed by a narrow string and a uint. QSSYS_AllocBasic and
    /// QSSYS_RawAllocBasic both return void* and take a uint followed by a narrow string, so their
    /// argument order is not the reverse of this one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void QSSYS_FreeBasic(void* p0, sbyte* p1, uint p2);
    /// <summary>
    /// Returns an untyped pointer; the caller casts it to the intended struct type before use. The
    /// narrow string is passed as a raw pointer, so it must be null-terminated and alive for the
    /// duration of the call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* QSSYS_AllocBasic(uint p0, sbyte* p1);
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);
    /// <summary>
    /// Maps an int code to a narrow string pointer; WindowsErrorMap has the same shape. To read the
    /// result as a managed string, pass it to Marshal.PtrToStringAnsi((IntPtr)ptr), which returns
    /// null for a null pointer instead of throwing.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* SystemErrorMap(int p0);
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* WindowsErrorMap(int p0);
    /// <summary>
    /// Takes the same kind of void* object pointer as __CxxRegisterExceptionObject, plus an int of
    /// the type that the register call returns.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int __CxxQueryExceptionSize();
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);
    /// <summary>
    /// Takes two untyped pointers and returns an int. That int has the same type as the second
    /// argument of __CxxUnregisterExceptionObject above.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    /// <summary>
    /// p0 is the destination object, passed as the ThisCall object pointer, and p1 is the source;
    /// p1 must point at a fully constructed std.exception. Each object built this way needs a
    /// matching ExceptionDestruct before its storage is reused or freed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.exception* ExceptionCopyConstruct(std.exception* p0, std.exception* p1);
    /// <summary>
    /// The Microsoft runtime entry that raises a C++ exception. p0 is the thrown object and p1
    /// describes its type so handlers can be matched against it. StdCall matches the runtime's own
    /// declaration of this routine.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    /// <summary>
    /// The two string arguments are char*, and C# char is 16 bits, so the text passed here must be
    /// UTF-16. This differs from the sbyte* narrow strings used by most other entries in this
    /// class.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DebugMessage(char* p0, char* p1, uint p2);
    /// <summary>
    /// Ends the std._Lockit object that LockitConstruct set up and releases its lock. Every path
    /// that runs after a LockitConstruct, including exceptional ones, must reach this call on the
    /// same object.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void LockitDestruct(std._Lockit* p0);
    /// <summary>
    /// p1 selects the lock kind, and the lock is held from this call until LockitDestruct runs on
    /// the same p0. Holding it across a long operation blocks every other user of that lock kind.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std._Lockit* LockitConstruct(std._Lockit* p0, int p1);
    /// <summary>
    /// Writes only the low byte of p1 into each of the p2 bytes starting at p0, then returns p0.
    /// For example, memset(buf, 0x1FF, 4) fills four bytes with 0xFF.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* memset(void* p0, int p1, uint p2);
    /// <summary>
    /// Counts the bytes before the first zero byte, not including it, so "abc" gives 3. A buffer
    /// with no zero byte makes the scan run past the buffer's end.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint strlen(sbyte* p0);
    /// <summary>
    /// Copies p2 bytes from p1 to p0 and gives the right result even when the regions overlap. For
    /// example, memmove(buf, buf + 2, 8) shifts a 10-byte buffer left by two. memcpy below gives no
    /// guarantee for overlapping ranges.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);
    /// <summary>
    /// Destination p0, source p1, byte count p2; returns p0. The two ranges must not overlap; use
    /// memmove for that case.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* memcpy(void* p0, void* p1, uint p2);
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ExceptionPtrDestroy(void* p0);
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void delete(void* p0);
    /// <summary>
    /// Ends a std.exception built by ExceptionCopyConstruct; the storage behind p0 is still owned
    /// by the caller afterwards.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ExceptionDestruct(std.exception* p0);
    /// <summary>
    /// Has the same uint-then-narrow-string shape and void* result as QSSYS_AllocBasic; which block
    /// release a result pairs with depends on the native side.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* QSSYS_RawAllocBasic(uint p0, sbyte* p1);
    /// <summary>
    /// Returns an int, not a bool, so callers compare it with zero themselves. DebugTerminateOnce
    /// below takes no arguments at all.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int DebugInitializeOnce(sbyte* p0, sbyte* p1, sbyte* p2);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int DebugTerminateOnce();
    /// <summary>
    /// The ulong at p5 carries a full 64-bit value. Every argument after it is one position later
    /// than in OutputDebugMessageFunc.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void OutputDebugValueFunc(sbyte* p0, int p1, sbyte* p2, uint p3, sbyte* p4, ulong p5, s_DebugStream* p6, uint p7, void* p8, sbyte* p9);
    /// <summary>
    /// Takes only the entity pointer, whereas InitializeDebugEntity also needs the s_DebugStream it
    /// attaches to, plus a uint, an untyped pointer and a narrow string.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void TerminateDebugEntity(s_DebugEntity* p0);
    /// <summary>
    /// p0 is the stream and p1 the entity being set up, so a stream from InitializeDebugStream has
    /// to exist before this call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void InitializeDebugEntity(s_DebugStream* p0, s_DebugEntity* p1, uint p2, void* p3, sbyte* p4);
    /// <summary>
    /// Takes an e_QS_PathType, three narrow strings and an int, and returns an int.
    /// QSR_SetIntToIniFile takes exactly the same parameter list, so calls to the two can be
    /// checked side by side.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_GetIntFromIniFile(e_QS_PathType p0, sbyte* p1, sbyte* p2, sbyte* p3, int p4);
    /// <summary>
    /// Skips leading whitespace, reads an optional sign, then reads digits up to the first
    /// non-digit. So "42abc" gives 42 and "abc" gives 0, which means a result of 0 cannot tell bad
    /// input from a real zero.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int atoi(sbyte* p0);
    /// <summary>
    /// Returns an int. C# cannot test an int directly in a condition, so the result is compared
    /// with 0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_IsDevAddrEqual(s_QS_DeviceAddress* p0, s_QS_DeviceAddress* p1);
    /// <summary>
    /// The runtime routine behind C++ dynamic_cast. p0 is the object, p1 the offset of its vtable
    /// pointer, p2 and p3 the source and target type descriptors, and p4 is nonzero for a reference
    /// cast. A failed pointer cast returns null, while a failed reference cast throws
    /// std::bad_cast.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);
    /// <summary>
    /// Both arguments are s_QS_DeviceAddress*, so swapping them still compiles; the argument order
    /// has to be checked at each call site.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void QSR_CopyDevAddr(s_QS_DeviceAddress* p0, s_QS_DeviceAddress* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int QSR_IsDebugObjectRepeatedInfo(uint p0);
    /// <summary>
    /// Returns an int that is compared with zero by the caller, like the other QSR_Is and QSR_Does
    /// entries.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_DoesFileExist(sbyte* p0);
    /// <summary>
    /// Takes a narrow string, an e_QS_PathType, two more narrow strings and a uint. Every pointer
    /// must be valid for the call, because raw sbyte* arguments are not marshaled or copied.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void QSR_GetLorravelFullPath(sbyte* p0, e_QS_PathType p1, sbyte* p2, sbyte* p3, uint p4);
    /// <summary>
    /// QSR_ClearDevAddr and QSR_IsDevAddrClear form a set-and-test pair on the same struct type.
    /// QSR_ClearSiteID and QSR_IsSiteIDClear follow the same pattern for s_QS_SiteID.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void QSR_ClearDevAddr(s_QS_DeviceAddress* p0);
    /// <summary>
    /// Returns int. QSR_CompareSiteID further down returns an int ordering for the same argument
    /// types.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_IsSiteIDEqual(s_QS_SiteID* p0, s_QS_SiteID* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int IsTimeZero(s_QS_Time* p0);
    /// <summary>
    /// Writes its result into the s_QS_Time that p1 points at, so the caller supplies that storage.
    /// QS_TimeToMillisecs goes the other way, reading through p0 and returning a ulong.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void MillisecsToQS_Time(ulong p0, s_QS_Time* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe ulong QS_TimeToMillisecs(s_QS_Time* p0);
    /// <summary>
    /// p0 is the time to format, p1 a uint and p2 the narrow output buffer. The result is an
    /// e_QSR_RESULT and should be checked before the buffer is read.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe e_QSR_RESULT QS_TimeToString(s_QS_Time* p0, uint p1, sbyte* p2);
    /// <summary>
    /// Fills the caller's s_QS_Time through p0 and reports through e_QSR_RESULT; if the call does
    /// not report success, the struct should not be read.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe e_QSR_RESULT GetLocalQS_Time(s_QS_Time* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void QSR_CopySiteID(s_QS_SiteID* p0, s_QS_SiteID* p1);
    /// <summary>
    /// Returns seconds since the Unix epoch as a 64-bit value and also stores it through p0 when p0
    /// is not null. _time32 further down is the 32-bit form, which tops out at 2147483647 seconds,
    /// about 68 years after the epoch.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe long _time64(long* p0);
    /// <summary>
    /// Compares p2 bytes as unsigned values and returns a negative, zero or positive int; only the
    /// sign carries meaning. For example, {1,2,3} compared with {1,2,4} gives a negative result.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int memcmp(void* p0, void* p1, uint p2);
    /// <summary>
    /// Takes both the list and the current node and returns another node pointer, so any walk over
    /// nodes needs the list pointer kept next to the node.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe s_QS_ListNode* QSR_ListNext(s_QS_List* p0, s_QS_ListNode* p1);
    /// <summary>
    /// p2 is the existing node that the new item goes in front of, and p1 is the item as an untyped
    /// pointer. The narrow string p3 must stay valid for the call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe e_QSR_RESULT QSR_InsertItemBefore(s_QS_List* p0, void* p1, s_QS_ListNode* p2, sbyte* p3);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_IsDevAddrClear(s_QS_DeviceAddress* p0);
    /// <summary>
    /// Removes by node; QSR_RemoveItemByPointer further down removes by the item's own pointer.
    /// Which one applies depends on whether the caller holds a node or an item.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe e_QSR_RESULT QSR_RemoveItem(s_QS_List* p0, s_QS_ListNode* p1);
    /// <summary>
    /// Turns a node into the untyped item pointer stored in it, which the caller then casts to its
    /// own type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* QSR_ListGetItem(s_QS_ListNode* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe s_QS_ListNode* QSR_ListEnd(s_QS_List* p0);
    /// <summary>
    /// QSR_ListBegin and QSR_ListEnd both take only the list and return a node pointer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe s_QS_ListNode* QSR_ListBegin(s_QS_List* p0);
    /// <summary>
    /// Reports through e_QSR_RESULT. After this call the list pointer must not be passed to any
    /// other QSR_List entry or to an iterator.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe e_QSR_RESULT QSR_DestroyList(s_QS_List* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_IsListEmpty(s_QS_List* p0);
    /// <summary>
    /// Returns a new s_QS_List* from a single narrow-string argument; that pointer is what every
    /// QSR list and iterator entry takes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe s_QS_List* QSR_CreateList(sbyte* p0);
    /// <summary>
    /// Returns a pointer to a pointer: the location that holds the first iterator in the
    /// container's chain. Writing through it therefore changes the chain head itself, not a copy.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std._Iterator_base12** ContainerBaseGetFirst(std._Container_base12* p0);
    /// <summary>
    /// The C runtime's invalid-parameter handler. It takes the expression, function and file as
    /// wide strings, then the line number and a reserved uint.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void _invalid_parameter(char* p0, char* p1, char* p2, uint p3, uint p4);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_SetIntToIniFile(e_QS_PathType p0, sbyte* p1, sbyte* p2, sbyte* p3, int p4);
    /// <summary>
    /// Copies at most p2 bytes. If the source is p2 bytes or longer, no terminator is written:
    /// strncpy(dst, "abcdef", 4) leaves "abcd" with no zero after it. A shorter source is padded
    /// with zeros up to p2.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);
    /// <summary>
    /// Compares byte by byte until a difference or a terminator is reached, so "abc" compared with
    /// "abd" is negative and equal strings give 0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int strcmp(sbyte* p0, sbyte* p1);
    /// <summary>
    /// Compares while ignoring ASCII case, so "ABC" compared with "abc" gives 0. _stricmp further
    /// down takes the same arguments.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int stricmp(sbyte* p0, sbyte* p1);
    /// <summary>
    /// Allocates p0 * p1 bytes, all set to zero, so calloc(10, 4) gives 40 zero bytes. It returns
    /// null when the request cannot be met, including when the product overflows.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* calloc(uint p0, uint p1);
    /// <summary>
    /// No buffer length is passed, so the caller's buffer must be large enough for whatever string
    /// the call writes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int GetVersionStringFromVersionNumber(uint p0, sbyte* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_CompareSiteID(s_QS_SiteID* p0, s_QS_SiteID* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int QSR_GetSiteSubType(e_QS_SiteSubType p0);
    /// <summary>
    /// Appends p1 at p0's terminator. "ab" plus "cd" gives "abcd", so p0 needs room for strlen(p0)
    /// + strlen(p1) + 1 bytes, which is 5 here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* strcat(sbyte* p0, sbyte* p1);
    /// <summary>
    /// Fills the struct at p0 from a site type, a site ID pointer, a device type and a uint. p2 is
    /// read through a pointer, so it must point at a valid s_QS_SiteID.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void QSR_SetDevAddr(s_QS_DeviceAddress* p0, e_QS_SiteType p1, s_QS_SiteID* p2, e_QS_DeviceType p3, uint p4);
    /// <summary>
    /// Returns an s_QS_DeviceAddress*, the same type that QSR_FreeDevAddr accepts. The
    /// narrow-string argument is its only input.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe s_QS_DeviceAddress* QSR_AllocateDevAddr(sbyte* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void QSR_FreeDevAddr(s_QS_DeviceAddress* p0);
    /// <summary>
    /// strncpy_s(dst, dstSize, src, count) copies up to count bytes and always writes a terminator.
    /// With dstSize 4 and count 3, "abcdef" becomes "abc". If the result would not fit, it returns
    /// a nonzero error and empties dst.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int strncpy_s(sbyte* p0, uint p1, sbyte* p2, uint p3);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int ValidNetParams(uint p0, uint p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int ValidMask(uint p0);
    /// <summary>
    /// The size is passed by pointer, so the callee can write a value back into the caller's uint
    /// as well as filling the narrow buffer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe e_QSR_RESULT QSR_GetComputerName(sbyte* p0, uint* p1);
    /// <summary>
    /// p1 must cover the source plus its terminator, so "abc" needs at least 4. A return value of 0
    /// means the copy succeeded.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);
    /// <summary>
    /// Stops the per-thread attach and detach notifications for the module passed in p0. It returns
    /// nonzero on success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int DisableThreadLibraryCalls(HINSTANCE__* p0);
    /// <summary>
    /// Loads the module named by a narrow path and raises its load count by one. It returns null on
    /// failure. Each successful load needs a matching FreeLibrary.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe HINSTANCE__* LoadLibraryA(sbyte* p0);
    /// <summary>
    /// Puts the event into the nonsignaled state. A manual-reset event stays signaled after
    /// SetEvent until this call, whereas an auto-reset event clears itself after releasing one
    /// waiter.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int ResetEvent(void* p0);
    /// <summary>
    /// Returns a ulong, unlike GetTickCount further down, which returns a 32-bit uint.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern ulong QSR_GetTickCount();
    /// <summary>
    /// Copies up to and including the terminator with no bound. The destination must hold
    /// strlen(p1) + 1 bytes.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* strcpy(sbyte* p0, sbyte* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe e_QSR_RESULT QSR_RemoveItemByPointer(s_QS_List* p0, void* p1);
    /// <summary>
    /// p1 is the item as an untyped pointer, p2 an int and p3 a narrow string; success is reported
    /// through e_QSR_RESULT.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe e_QSR_RESULT QSR_InsertItem(s_QS_List* p0, void* p1, int p2, sbyte* p3);
    /// <summary>
    /// Sets the event to signaled, which releases threads waiting in WaitForSingleObject. It
    /// returns nonzero on success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int SetEvent(void* p0);
    /// <summary>
    /// Waits up to p1 milliseconds. A p1 of 0 only tests the state, and INFINITE (0xFFFFFFFF) never
    /// times out. It returns WAIT_OBJECT_0 (0) when signaled, WAIT_TIMEOUT (258) on timeout and
    /// WAIT_FAILED (0xFFFFFFFF) on error.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);
    /// <summary>
    /// Because the imports here set SetLastError = true, the runtime saves the error code after
    /// each call, and Marshal.GetLastWin32Error returns that saved value. A separate call to this
    /// import reads the thread's current value at that moment instead.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint GetLastError();
    /// <summary>
    /// Takes the address of the caller's stream pointer, so the call can set the caller's variable
    /// directly. TerminateDebugStream takes the same address, so it can change that variable too.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe e_QSR_RESULT InitializeDebugStream(s_DebugStream** p0, sbyte* p1, sbyte* p2);
    /// <summary>
    /// Takes an output buffer with its uint size and returns an int.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_ReadValnebexServerPath(sbyte* p0, uint p1);
    /// <summary>
    /// Sends the narrow string to an attached debugger; with no debugger attached, nothing visible
    /// happens.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void OutputDebugStringA(sbyte* p0);
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int _stricmp(sbyte* p0, sbyte* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ABORT_MessageBox(sbyte* p0);
    /// <summary>
    /// A null p0 selects the running executable. The call returns the number of characters copied,
    /// without the terminator. If the buffer is too small, the path is truncated and p2 is
    /// returned: with p2 10 and a 20-character path, the result is 10.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void TerminateDebugStream(s_DebugStream** p0);
    /// <summary>
    /// Releases a handle such as the one CreateEventA returns; the handle value must not be used
    /// after this call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int CloseHandle(void* p0);
    /// <summary>
    /// p1 nonzero makes a manual-reset event, p2 nonzero starts it signaled, and a null p3 leaves
    /// it unnamed. If the name already exists, the existing event is returned and GetLastError
    /// reports ERROR_ALREADY_EXISTS. Each handle needs a CloseHandle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);
    /// <summary>
    /// Returns the length written without the terminator. If the buffer is too small, it returns
    /// the size needed including the terminator, so a 4-character path with p0 of 3 returns 5.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint GetCurrentDirectoryA(uint p0, sbyte* p1);
    /// <summary>
    /// Changes the current directory for the whole process, which affects every thread. It returns
    /// nonzero on success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int SetCurrentDirectoryA(sbyte* p0);
    /// <summary>
    /// Same contract as _time64, but with a 32-bit result and a 32-bit p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int _time32(int* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint QSR_ListNumberOfItems(s_QS_List* p0);
    /// <summary>
    /// Ends an iterator made by QSR_CreateIterator. After this call the iterator must not be passed
    /// to QSR_GetNextInList again.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void QSR_DestroyIterator(s_QS_ListIterator* p0);
    /// <summary>
    /// Returns the next item as an untyped pointer, which the caller casts to its own type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* QSR_GetNextInList(s_QS_ListIterator* p0);
    /// <summary>
    /// Builds an iterator over the given list; the list must stay alive until QSR_DestroyIterator
    /// has run.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe s_QS_ListIterator* QSR_CreateIterator(s_QS_List* p0, sbyte* p1);
    /// <summary>
    /// Milliseconds since system start, held in a uint that wraps to 0 after 4294967296 ms, about
    /// 49.7 days. Subtracting as uint stays correct across one wrap: a start of 4294967000 and a
    /// later reading of 704 give 1000.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint GetTickCount();
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint GetCurrentThreadId();
    /// <summary>
    /// ThisCall with the type_info as p0; p1 is the list head the runtime uses to keep the name
    /// strings it builds.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* TypeInfoNameInternal(type_info* p0, __type_info_node* p1);
    /// <summary>
    /// Implements C++ dynamic_cast to void*, returning the address of the most derived object that
    /// contains p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* __RTCastToVoid(void* p0);
    /// <summary>
    /// Exchanges the iterator chains of the two containers, so iterators follow their elements into
    /// the other container.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ContainerBaseSwapAll(std._Container_base12* p0, std._Container_base12* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void QSR_ClearSiteID(s_QS_SiteID* p0);
    /// <summary>
    /// p1 is reserved and must be null; p2 holds load flags that change how the module is mapped.
    /// Like LoadLibraryA, each successful load needs a FreeLibrary.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe HINSTANCE__* LoadLibraryExA(sbyte* p0, void* p1, uint p2);
    /// <summary>
    /// Lowers the module's load count and unloads it at zero. After that, any pointer into the
    /// module's code or data is invalid.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int FreeLibrary(HINSTANCE__* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_IsSiteIDClear(s_QS_SiteID* p0);
    /// <summary>
    /// Compares at most p2 bytes, so strncmp("abcx", "abcy", 3) returns 0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int strncmp(sbyte* p0, sbyte* p1, uint p2);
    /// <summary>
    /// Returns a narrow string pointer, read with Marshal.PtrToStringAnsi like the other sbyte*
    /// results.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* QSR_GetApplicationName();
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint QSSYS_ConvertBytesToMegabytes(uint p0, uint p1);
    /// <summary>
    /// Returns an int ordering for two addresses; QSR_IsDevAddrEqual gives only an equality answer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int QSR_CompareDevAddr(s_QS_DeviceAddress* p0, s_QS_DeviceAddress* p1);
    /// <summary>
    /// Looks for (unsigned char)p1 in the first p2 bytes and returns a pointer to the first match,
    /// or null. For example, searching "hello" for 'l' over 5 bytes returns a pointer to index 2.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* memchr(void* p0, int p1, uint p2);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* _getFiberPtrId();
    /// <summary>
    /// Reports the runtime error number p0 and ends the process; it does not return to the caller.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _amsg_exit(int p0);
    /// <summary>
    /// Sets up the value used by the /GS stack buffer checks. It must run before any function that
    /// checks that value returns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void __security_init_cookie();
    /// <summary>
    /// Suspends the thread for p0 milliseconds. Sleep(0) gives up the rest of the time slice to
    /// other ready threads.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void Sleep(uint p0);
    /// <summary>
    /// Runs the registered exit handlers and flushes buffers without ending the process.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _cexit();
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    /// <summary>
    /// std::terminate calls the installed terminate handler, which by default aborts the process.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void terminate();
    /// <summary>
    /// FixedAddressValueType keeps this static at one address for the life of the app domain, so
    /// native code can hold a pointer to it. This field and domainUninitialized further down are
    /// plain ints.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static int domainInitialized;
    /// <summary>
    /// One of four static fields of type f.Progress.State, together with nativeInitState,
    /// perProcessInitState and perAppDomainInitState.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static f.Progress.State vtablesInitState;
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static bool isDefaultDomain;
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static f.Progress.State nativeInitState;
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static int domainUninitialized;
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static f.Progress.State perProcessInitState;
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static f.Progress.State perAppDomainInitState;
    /// <summary>
    /// Goes with the begin and end pointers that follow. Each entry in that range is a C# function
    /// pointer taking no arguments and returning nothing.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Together with __onexitend_app_domain, this delimits a range of entries: when end equals
    /// begin + 3, the range holds 3 entries.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// An untyped pointer kept at a fixed address; its int companion, nativeState, follows.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static unsafe void* nativeContext;
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static int nativeState;
}
