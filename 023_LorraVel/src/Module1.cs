/*
 * Declares the static entry points through which managed code calls native code, plus static
 * storage that native code can reach at fixed addresses. The first group binds by name to exports
 * of LorraVel.Dll, Kernel32.dll and CrashReportMfc.Dll. The rest are marked
 * MethodImplOptions.Unmanaged and cover C runtime string and memory routines, C++ exception and
 * container support, Win32 event, library and directory calls, and QSR list, site ID, device
 * address and debug-stream helpers. Most declarations take raw pointers, so callers must supply
 * fixed or native memory and keep it alive for the whole call. The trailing fields carry
 * FixedAddressValueType so that pointers taken to them stay valid.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

internal partial class Module1
{
	/// <summary>
	/// Cdecl means the caller pops the arguments. SetLastError makes the runtime save the thread's
	/// Win32 error right after the call, so Marshal.GetLastWin32Error reads it even if later
	/// runtime work changes the live value. CharSet.Unicode has no effect, because every argument
	/// is a raw pointer or integer and nothing is marshaled as a string.
	/// </summary>
	[DllImport("LorraVel.Dll", ExactSpelling = true, EntryPoint = "QS_FreeDuplicatedMoreInfo", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern e_QS_RESULT QS_FreeDuplicatedMoreInfo(s_QS_Session* hSession, uint nMsgReplyValue, void* vDuplicatedMoreInfo);

	/// <summary>
	/// Converts a UTC FILETIME to local time using the current time-zone settings and writes the
	/// result through the second pointer. The bool return is marshaled from a 4-byte Win32 BOOL; on
	/// false the reason is in Marshal.GetLastWin32Error.
	/// </summary>
	[DllImport("Kernel32.dll", ExactSpelling = true, EntryPoint = "FileTimeToLocalFileTime", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern bool FileTimeToLocalFileTime(FILETIME* lpFileTime, FILETIME* lpLocalFileTime);

	/// <summary>
	/// The result passed in eResult uses the same e_QS_RESULT type that the call returns. The
	/// device address goes in as a raw pointer, so the caller must keep that struct fixed for the
	/// duration of the call.
	/// </summary>
	[DllImport("LorraVel.Dll", ExactSpelling = true, EntryPoint = "QS_MacroCommandCompleted", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern e_QS_RESULT QS_MacroCommandCompleted(s_QS_Session* hSession, uint nMacroContextID, s_QS_DeviceAddress* pDevAddr, e_QS_RESULT eResult, uint nContextID);

	/// <summary>
	/// Returns e_QSI_RESULT, not e_QS_RESULT, so its results and those of QSI_StartFps are checked
	/// against that separate enum.
	/// </summary>
	[DllImport("LorraVel.Dll", ExactSpelling = true, EntryPoint = "QSI_StopFps", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern e_QSI_RESULT QSI_StopFps(s_QS_Session* SessionID);

	/// <summary>
	/// Writes the current UTC time and returns nothing, so it cannot report failure. Pass its
	/// output to FileTimeToLocalFileTime when local time is needed.
	/// </summary>
	[DllImport("Kernel32.dll", ExactSpelling = true, EntryPoint = "GetSystemTimeAsFileTime", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern void GetSystemTimeAsFileTime(FILETIME* lpSystemTimeAsFileTime);

	/// <summary>
	/// Takes only the session pointer, the same single argument as QSI_StopFps.
	/// </summary>
	[DllImport("LorraVel.Dll", ExactSpelling = true, EntryPoint = "QSI_StartFps", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern e_QSI_RESULT QSI_StartFps(s_QS_Session* SessionID);

	/// <summary>
	/// The result is an untyped void*; nothing in the signature ties it to a structure, so the
	/// caller casts it. The result's type fits the vDuplicatedMoreInfo parameter of
	/// QS_FreeDuplicatedMoreInfo, which also takes the same session and reply value.
	/// </summary>
	[DllImport("LorraVel.Dll", ExactSpelling = true, EntryPoint = "QS_DuplicateMoreInfo", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern void* QS_DuplicateMoreInfo(s_QS_Session* hSession, uint nMsgReplyValue, void* vMoreInfo);

	/// <summary>
	/// Takes a byte buffer and its length in bytes as a uint; the buffer must stay fixed while the
	/// call runs. Its e_QS_HandleType argument and void* result match the parameters of
	/// QS_FreeConvertedHandle and QS_ConvertHandleToBuffer.
	/// </summary>
	[DllImport("LorraVel.Dll", ExactSpelling = true, EntryPoint = "QS_ConvertBufferToHandle", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern void* QS_ConvertBufferToHandle(s_QS_Session* hSession, e_QS_HandleType eHandleType, byte* pBuffer, uint nBufferSize);

	[DllImport("LorraVel.Dll", ExactSpelling = true, EntryPoint = "QS_FreeConvertedHandle", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern e_QS_RESULT QS_FreeConvertedHandle(s_QS_Session* hSession, e_QS_HandleType eHandleType, void* hHandle);

	/// <summary>
	/// The buffer size is passed by pointer, so the callee can both read the caller's capacity and
	/// write a value back. Callers pass the address of a uint local rather than a plain number.
	/// </summary>
	[DllImport("LorraVel.Dll", ExactSpelling = true, EntryPoint = "QS_ConvertHandleToBuffer", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern e_QS_RESULT QS_ConvertHandleToBuffer(s_QS_Session* hSession, e_QS_HandleType eHandleType, void* hHandle, byte* pBuffer, uint* pnBufferSize);

	/// <summary>
	/// The first parameter has the same void* type that InstallSilent returns and Uninstall
	/// accepts.
	/// </summary>
	[DllImport("CrashReportMfc.Dll", ExactSpelling = true, EntryPoint = "GenerateErrorReportForManagedCode", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern void GenerateErrorReportForManagedCode(void* crashInstance, void* pExInfo);

	[DllImport("CrashReportMfc.Dll", ExactSpelling = true, EntryPoint = "Uninstall", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern void Uninstall(void* crashInstance);

	/// <summary>
	/// Both strings are raw sbyte* pointers with no length argument, so they are narrow 8-bit byte
	/// strings built by the caller, not .NET strings. CharSet.Unicode does not convert them.
	/// </summary>
	[DllImport("CrashReportMfc.Dll", ExactSpelling = true, EntryPoint = "InstallSilent", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern void* InstallSilent(sbyte* appName, sbyte* workingDir);

	/// <summary>
	/// Reverses EncodePointer within the same process; decoding a value that was never encoded
	/// gives back an unrelated address. The ReliabilityContract promises no state corruption and
	/// success, so the call may appear inside constrained execution regions.
	/// SuppressUnmanagedCodeSecurity skips the runtime's security stack walk on each call.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* DecodePointer(void* Ptr);

	/// <summary>
	/// Transforms a pointer with a per-process secret so a stored copy is not directly usable as an
	/// address; calling DecodePointer on the result returns the original pointer.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* EncodePointer(void* Ptr);

	/// <summary>
	/// MethodImplOptions.Unmanaged marks the implementation as native code, so every call leaves
	/// managed execution. The same marking applies to each declaration from here on.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __ExceptionPtrCopy(void* p0, void* p1);

	/// <summary>
	/// ThisCall passes the first argument as the object pointer (in ECX on 32-bit x86), so p0 is
	/// caller-allocated storage being constructed. The return type matches p0's type.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std._Container_base12* ContainerBaseConstruct(std._Container_base12* p0);

	/// <summary>
	/// Takes the object pointer first under ThisCall, like ContainerBaseConstruct, and should
	/// receive an object that construct call initialized.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ContainerBaseDestroy(std._Container_base12* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ContainerBaseOrphanAll(std._Container_base12* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.locale.id* LocaleIdConstruct(std.locale.id* p0, uint p1);

	/// <summary>
	/// The @ prefix lets the C# keyword new serve as an identifier. The uint size argument caps one
	/// request at 4294967295 bytes.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* @new(uint p0);

	/// <summary>
	/// Has no DllImport, so no library name is attached to it; PreserveSig keeps the declared
	/// signature exactly, with no HRESULT translation. Its argument list is
	/// OutputDebugMessageFunc's with one extra ulong p5 after p4; OutputDebugDeviceFunc puts a
	/// device address pointer in that slot instead.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void OutputDebugValueFunc(sbyte* p0, int p1, sbyte* p2, uint p3, sbyte* p4, ulong p5, s_DebugStream* p6, uint p7, void* p8, sbyte* p9);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxQueryExceptionSize();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxDetectRethrow(void* p0);

	/// <summary>
	/// Raises a C++ exception from an object pointer and its throw description, and does not return
	/// normally. Code after a call to it runs only through exception handling.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0);

	/// <summary>
	/// Reached when a pure virtual function is called through an object whose construction or
	/// destruction is incomplete; the default handler ends the process instead of returning.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int _purecall();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void DeleteArray(void* p0);

	/// <summary>
	/// Implements dynamic_cast to void*: returns the start of the most-derived object that contains
	/// p0, or null for a null input.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* __RTCastToVoid(void* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void OutputDebugMessageFunc(sbyte* p0, int p1, sbyte* p2, uint p3, sbyte* p4, s_DebugStream* p5, uint p6, void* p7, sbyte* p8);

	/// <summary>
	/// Counts bytes up to but not including the first zero byte, so a buffer holding abc followed
	/// by zero gives 3. The buffer must contain a zero byte, or the scan runs past its end.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint strlen(sbyte* p0);

	/// <summary>
	/// Copies p2 bytes from p1 to p0 and returns p0. Unlike memcpy it handles overlapping ranges,
	/// so any shift of data within one buffer must use this call.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* memmove(void* p0, void* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ThrowLengthError(sbyte* p0);

	/// <summary>
	/// The int selects which runtime-wide lock to take. The lock stays held until LockitDestroy
	/// runs on the same object, so each construct must be paired with a destroy on every path,
	/// including exceptions.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std._Lockit* LockitConstruct(std._Lockit* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	internal unsafe static extern void LockitDestroy(std._Lockit* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ThrowOutOfRange(sbyte* p0);

	/// <summary>
	/// Copies the exception at p1 into the storage at p0 and returns p0; the copy then needs its
	/// own ExceptionDestroy.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.exception* ExceptionCopyConstruct(std.exception* p0, std.exception* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ExceptionDestroy(std.exception* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ThrowBadAlloc();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* SystemErrorMap(int p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DebugMessage(char* p0, char* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* WindowsErrorMap(int p0);

	/// <summary>
	/// Does not support overlapping source and destination; use memmove for that. The uint count
	/// limits one copy to 4294967295 bytes.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* memcpy(void* p0, void* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void QSR_SiteIDToString(s_QS_SiteID* p0, sbyte* p1, uint p2);

	/// <summary>
	/// Returns an int. PreserveSig applies no conversion, so callers interpret the value
	/// themselves; the predicates QSR_IsDevAddrEqual, QSR_IsDevAddrClear and the site ID forms
	/// below also return int rather than bool.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern int QSR_CompareDevAddr(s_QS_DeviceAddress* p0, s_QS_DeviceAddress* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* QSSYS_RawAllocBasic(uint p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void QSR_StringToSiteID(sbyte* p0, s_QS_SiteID* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void QSSYS_FreeBasic(void* p0, sbyte* p1, uint p2);

	/// <summary>
	/// Fills p2 bytes at p0 with the low byte of p1, so passing 0x1FF writes 0xFF into each byte.
	/// Returns p0.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* memset(void* p0, int p1, uint p2);

	/// <summary>
	/// Implements C++ dynamic_cast. It returns null when the object at p0 is not of the target
	/// type, and throws instead when p4 is nonzero, which marks a reference cast.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

	/// <summary>
	/// Copies through the terminating zero byte with no bound on the destination, so the
	/// destination must already hold at least strlen(p1) + 1 bytes; strcpy_s takes that size
	/// explicitly.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern sbyte* strcpy(sbyte* p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _invalid_parameter(char* p0, char* p1, char* p2, uint p3, uint p4);

	/// <summary>
	/// Returns zero when the first p2 bytes match; otherwise the sign follows the first differing
	/// byte pair, compared as unsigned. A p2 of zero returns zero.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int memcmp(void* p0, void* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void QSR_CopyDevAddr(s_QS_DeviceAddress* p0, s_QS_DeviceAddress* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std._Iterator_base12** ContainerBaseGetFirst(std._Container_base12* p0);

	/// <summary>
	/// Returns a negative, zero or positive int, and only the sign is meaningful; letter case
	/// counts, unlike in _stricmp.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int strcmp(sbyte* p0, sbyte* p1);

	/// <summary>
	/// p1 is the destination capacity in bytes including the terminator, so copying abc needs p1 of
	/// at least 4. Returns 0 on success and a nonzero error code when the text does not fit or a
	/// pointer is null.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int QSR_IsDevAddrClear(s_QS_DeviceAddress* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int QSR_IsDevAddrEqual(s_QS_DeviceAddress* p0, s_QS_DeviceAddress* p1);

	/// <summary>
	/// Returns a 64-bit value, unlike GetTickCount's uint. Storing it in a uint drops the upper 32
	/// bits.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern ulong QSR_GetTickCount();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void TerminateDebugEntity(s_DebugEntity* p0);

	/// <summary>
	/// p1 is the destination size and p3 the byte count. When p3 exceeds p1, the call returns a
	/// nonzero error and zeroes the destination instead of copying.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int memcpy_s(void* p0, uint p1, void* p2, uint p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void InitializeDebugEntity(s_DebugStream* p0, s_DebugEntity* p1, uint p2, void* p3, sbyte* p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void OutputDebugDeviceFunc(sbyte* p0, int p1, sbyte* p2, uint p3, sbyte* p4, s_QS_DeviceAddress* p5, s_DebugStream* p6, uint p7, void* p8, sbyte* p9);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* QSSYS_AllocBasic(uint p0, sbyte* p1);

	/// <summary>
	/// p1 is the whole destination size, not the space left: appending de to abc needs at least 6
	/// bytes (3 + 2 + terminator).
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int strcat_s(sbyte* p0, uint p1, sbyte* p2);

	/// <summary>
	/// Takes s_DebugStream**, the address of the caller's pointer variable, the same shape
	/// InitializeDebugStream takes. The callee can therefore change the caller's stream pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void TerminateDebugStream(s_DebugStream** p0);

	/// <summary>
	/// Receives the address of a stream pointer so it can store the stream it sets up there; the
	/// e_QSR_RESULT return is the only status reported.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern e_QSR_RESULT InitializeDebugStream(s_DebugStream** p0, sbyte* p1, sbyte* p2);

	/// <summary>
	/// Copies at most p3 characters and always terminates inside the p1-byte destination. With p1
	/// 8, source abcdef and p3 3, the result is abc and the return is 0.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int strncpy_s(sbyte* p0, uint p1, sbyte* p2, uint p3);

	/// <summary>
	/// Returns seconds since the Unix epoch and also stores that value through p0 when p0 is not
	/// null.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long _time64(long* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int QSR_GetIntFromDebugIni(sbyte* p0, sbyte* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void QSR_CopySiteID(s_QS_SiteID* p0, s_QS_SiteID* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern int QSR_IsSiteIDClear(s_QS_SiteID* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void QSR_ClearSiteID(s_QS_SiteID* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void QSR_ClearDevAddr(s_QS_DeviceAddress* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int QSR_IsSiteIDEqual(s_QS_SiteID* p0, s_QS_SiteID* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern e_QSR_RESULT QSR_RemoveItem(s_QS_List* p0, s_QS_ListNode* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern int CompareQS_Times(s_QS_Time* p0, s_QS_Time* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint QSR_ListNumberOfItems(s_QS_List* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* QSR_ListGetItem(s_QS_ListNode* p0);

	/// <summary>
	/// Takes the list and a node and returns the same node type, so a node from QSR_ListBegin can
	/// be passed back in. QSR_ListEnd returns that type as well for comparison.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern s_QS_ListNode* QSR_ListNext(s_QS_List* p0, s_QS_ListNode* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern s_QS_ListNode* QSR_ListBegin(s_QS_List* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern s_QS_ListNode* QSR_ListEnd(s_QS_List* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern e_QSR_RESULT QSR_InsertItemBefore(s_QS_List* p0, void* p1, s_QS_ListNode* p2, sbyte* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern e_QSR_RESULT QSR_DestroyList(s_QS_List* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern s_QS_List* QSR_CreateList(sbyte* p0);

	/// <summary>
	/// Unlike strncpy_s, writes no terminator when the source is at least p2 bytes long, and pads
	/// with zero bytes when it is shorter. Copying abcdef with p2 3 leaves abc unterminated.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	internal unsafe static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

	/// <summary>
	/// Stops thread attach and detach notifications to the module whose handle is given; returns
	/// nonzero on success.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int DisableThreadLibraryCalls(HINSTANCE__* p0);

	/// <summary>
	/// Loads a module by narrow name and returns its handle, or null with the reason in
	/// GetLastError. Each successful load raises the module's reference count, which FreeLibrary
	/// lowers.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	internal unsafe static extern HINSTANCE__* LoadLibraryA(sbyte* p0);

	/// <summary>
	/// Returns an event to nonsignaled, so later waits block until SetEvent runs; returns nonzero
	/// on success.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int ResetEvent(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern e_QSR_RESULT QSR_RemoveItemByPointer(s_QS_List* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern e_QSR_RESULT QSR_InsertItem(s_QS_List* p0, void* p1, int p2, sbyte* p3);

	/// <summary>
	/// Signals the event and releases waiters. A manual-reset event stays signaled until
	/// ResetEvent, while an auto-reset event drops back after releasing one waiter.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	internal unsafe static extern int SetEvent(void* p0);

	/// <summary>
	/// p1 is a timeout in milliseconds, with 0xFFFFFFFF meaning wait forever. The result is 0 when
	/// the object was signaled, 0x102 on timeout and 0xFFFFFFFF on failure, so it must be compared,
	/// not treated as a bool.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint WaitForSingleObject(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void QSR_GetLorravelFullPath(sbyte* p0, e_QS_PathType p1, sbyte* p2, sbyte* p3, uint p4);

	/// <summary>
	/// Reads the calling thread's last Win32 error, so it must run on the same thread and before
	/// any other call that can change that value.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetLastError();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int DebugInitializeOnce(sbyte* p0, sbyte* p1, sbyte* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int QSR_ReadValnebexServerPath(sbyte* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	internal unsafe static extern void OutputDebugStringA(sbyte* p0);

	/// <summary>
	/// Compares after converting letters to lower case, so ABC and abc give 0 where strcmp would
	/// not.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	internal unsafe static extern int _stricmp(sbyte* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ABORT_MessageBox(sbyte* p0);

	/// <summary>
	/// Writes the module's full path into p1 and returns the character count without the
	/// terminator. A null module means the running process's executable, and a return equal to p2
	/// signals truncation.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int DebugTerminateOnce();

	/// <summary>
	/// Releases a handle such as one returned by CreateEventA. Close each handle exactly once,
	/// since the system may reuse a closed value for a new object.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	internal unsafe static extern int CloseHandle(void* p0);

	/// <summary>
	/// Nonzero p1 requests a manual-reset event and nonzero p2 makes it start signaled; a null p3
	/// leaves it unnamed. Returns null on failure; if a named event already exists, that event is
	/// opened and GetLastError reports ERROR_ALREADY_EXISTS.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);

	/// <summary>
	/// p0 is the buffer size. If the path plus terminator fits, the return is the count written
	/// without the terminator. Otherwise nothing is copied and the return is the size needed, so a
	/// return larger than p0 means retry with a bigger buffer, and 0 means failure.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	internal unsafe static extern uint GetCurrentDirectoryA(uint p0, sbyte* p1);

	/// <summary>
	/// Changes the directory for the whole process, not just the calling thread. This also affects
	/// relative names resolved afterwards, such as those given to LoadLibraryA.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int SetCurrentDirectoryA(sbyte* p0);

	/// <summary>
	/// Same as _time64 but as a 32-bit int, which can only hold values up to 2147483647 seconds.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _time32(int* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void QSR_DestroyIterator(s_QS_ListIterator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* QSR_GetNextInList(s_QS_ListIterator* p0);

	/// <summary>
	/// Returns an iterator pointer that QSR_GetNextInList and QSR_DestroyIterator both take.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern s_QS_ListIterator* QSR_CreateIterator(s_QS_List* p0, sbyte* p1);

	/// <summary>
	/// Milliseconds since system start as a uint, wrapping to zero after 4294967295 ms, about 49.7
	/// days. Subtracting two readings as uint still gives the right interval across one wrap: 5 -
	/// 4294967291 = 10.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	internal static extern uint GetTickCount();

	/// <summary>
	/// The identifier is unique only while the thread exists and may be reused after it ends.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	internal static extern uint GetCurrentThreadId();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	internal unsafe static extern sbyte* TypeInfoName(type_info* p0, __type_info_node* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ContainerBaseSwapAll(std._Container_base12* p0, std._Container_base12* p1);

	/// <summary>
	/// p1 is reserved and must be null, and p2 holds LOAD_LIBRARY flags that change the search path
	/// or load the file as data; p2 of 0 behaves like LoadLibraryA.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern HINSTANCE__* LoadLibraryExA(sbyte* p0, void* p1, uint p2);

	/// <summary>
	/// Lowers the module's reference count and unloads the module at zero, after which pointers
	/// into its code or data are invalid.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	internal unsafe static extern int FreeLibrary(HINSTANCE__* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* _getFiberPtrId();

	/// <summary>
	/// Ends the process with a runtime error message chosen by the int code; it does not return.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _amsg_exit(int p0);

	/// <summary>
	/// Seeds the value that stack buffer-overrun checks compare against, so it must run before any
	/// function using those checks executes.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Suspends the calling thread for at least p0 milliseconds; 0 yields the rest of the time
	/// slice to another ready thread.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	/// <summary>
	/// Runs exit-time cleanup such as atexit handlers and stream flushing, then returns to the
	/// caller instead of ending the process.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// Ends the program through the current terminate handler, by default abort; it never returns.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// FixedAddressValueType keeps this static's value at one address for the life of the
	/// application domain, so native code may hold a pointer to it. Every field below carries the
	/// attribute for the same reason.
	/// </summary>
	[FixedAddressValueType]
	internal static a.gr staticObject1;

	[FixedAddressValueType]
	internal static a.hf staticItem1;

	[FixedAddressValueType]
	internal static a.gr staticObject2;

	[FixedAddressValueType]
	internal static a.gr staticObject3;

	[FixedAddressValueType]
	internal static a.gr staticObject4;

	[FixedAddressValueType]
	internal static a.hf staticItem2;

	[FixedAddressValueType]
	internal static a.hf staticItem3;

	[FixedAddressValueType]
	internal static a.vh staticEntry;

	[FixedAddressValueType]
	internal static int staticCounter1;

	[FixedAddressValueType]
	internal static b.Progress.State progressState1;

	/// <summary>
	/// A managed bool field occupies one byte, so native code reading it through a pointer must
	/// read one byte, not a 4-byte BOOL.
	/// </summary>
	[FixedAddressValueType]
	internal static bool staticFlag;

	[FixedAddressValueType]
	internal static b.Progress.State progressState2;

	[FixedAddressValueType]
	internal static int staticCounter2;

	[FixedAddressValueType]
	internal static b.Progress.State progressState3;

	[FixedAddressValueType]
	internal static b.Progress.State progressState4;

	/// <summary>
	/// A uint, so it cannot go negative and wraps past 4294967295.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Points at a sequence of unmanaged function pointers that take no arguments and return
	/// nothing. Stepping one entry advances sizeof(void*) bytes: 8 on 64-bit, 4 on 32-bit.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Same type as __onexitbegin_app_domain. When both point into one array, end minus begin
	/// counts the entries between them; a 24-byte gap on 64-bit is 3 entries.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Untyped pointer, so every read must cast it to the type expected at that point.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* staticPointer;

	[FixedAddressValueType]
	internal static int staticCounter3;
}
