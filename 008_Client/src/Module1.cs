/*
 * Declares native entry points for sockets, windows, resources, memory, lists and debug streams,
 * and adds managed helpers, some of which are built on those imports. The raw-pointer helpers
 * split comma-separated parameter strings into fixed-width slots, scan and sum received byte
 * frames, and write command and control-instance fields at fixed byte offsets. Another set copies
 * strings into fixed-size buffers. The XML helpers read color settings from tag names, build
 * elements from numbers, strings or Base64 data, and compute a difference document between two
 * trees. That diff recurses from GetXmlDocDifference through GetXmlNodeDifference,
 * GetChildNodesDifference and GetChildElemsDifference back to GetXmlNodeDifference, creating every
 * output node with the result document so all of it can sit under its Update element.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;

namespace Client
{
    internal partial class Module1
    {
        internal static unsafe partial int WSACloseEvent(void* p0);

        /// <summary>
        /// StdCall imports with SetLastError = true let a caller read the Win32 error code with
        /// Marshal.GetLastWin32Error right after the call, and SuppressUnmanagedCodeSecurity skips
        /// the per-call code-access security stack walk; the same attribute set repeats on the
        /// other StdCall imports below.
        /// </summary>
        [DllImport("AcLayersRes.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int DestroyWindow(HWND__* p0);

        /// <summary>
        /// Takes a destination, its capacity, a source and a maximum count;
        /// ParameterStringToParameterArray and the Count copy helpers below pass the slot or buffer
        /// size as the capacity.
        /// </summary>
        internal static unsafe partial int strncpy_s(sbyte* p0, uint p1, sbyte* p2, uint p3);

        [DllImport("MSGINA.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int CloseHandle(void* p0);

        [DllImport("AcLayersRes.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe uint GetDlgItemInt(HWND__* p0, int p1, int* p2, int p3);

        [DllImport("qsdllw.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int GetWindowRect(HWND__* p0, tagRECT* p1);

        /// <summary>
        /// Cdecl imports leave argument cleanup to the caller, and PreserveSig hands back the
        /// native return value unchanged instead of converting it into an exception.
        /// </summary>
        [DllImport("QSSYS_dll.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void* QSSYS_AllocBasic(uint p0, sbyte* p1);

        internal static unsafe partial int connect(uint p0, sockaddr* p1, int p2);

        /// <summary>
        /// QSC_AppendString calls this with a fixed capacity of 1024.
        /// </summary>
        internal static unsafe partial int strcat_s(sbyte* p0, uint p1, sbyte* p2);

        [DllImport("QSSYS_dll.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe int DebugInitializeOnce(sbyte* p0, sbyte* p1, sbyte* p2);

        [DllImport("msgina.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe void* LockResource(void* p0);

        [DllImport("QSSYS_dll.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);

        /// <summary>
        /// Without a CallingConvention setting, DllImport uses Winapi, the platform default
        /// convention.
        /// </summary>
        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe e_QSR_RESULT QSR_DestroyList(s_QS_List* p0);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern int DebugTerminateOnce();

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void QSR_CopyDevAddr(s_QS_DeviceAddress* p0, s_QS_DeviceAddress* p1);

        internal static partial int WSAGetLastError();

        [DllImport("msgina.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe void* GlobalFree(void* p0);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe e_QSR_RESULT InitializeDebugStream(s_DebugStream** p0, sbyte* p1, sbyte* p2);

        internal static partial ushort htons(ushort p0);

        [DllImport("qsdllw.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int GetClientRect(HWND__* p0, tagRECT* p1);

        internal static unsafe partial int WSAEventSelect(uint p0, void* p1, int p2);

        [DllImport("QSSYS_dll.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int strcmp(sbyte* p0, sbyte* p1);

        /// <summary>
        /// QSC_CopyString and QSC_CopyDeviceInfo call this with capacities of 1024 and 261.
        /// </summary>
        internal static unsafe partial int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

        [DllImport("qsdllw.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int DeleteObject(void* p0);

        [DllImport("msgina.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int GlobalUnlock(void* p0);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void QSSYS_FreeBasic(void* p0, sbyte* p1, uint p2);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe e_QSR_RESULT QSR_RemoveItemByPointer(s_QS_List* p0, void* p1);

        [DllImport("msgina.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern void ExitThread(uint p0);

        [DllImport("AcLayersRes.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int SetDlgItemInt(HWND__* p0, int p1, uint p2, int p3);

        /// <summary>
        /// QSC_CreateStartMonitoring uses this to zero the 24-byte extra-info block before it sets
        /// the block's first field.
        /// </summary>
        internal static unsafe partial void* memset(void* p0, int p1, uint p2);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void QSR_DestroyIterator(s_QS_ListIterator* p0);

        internal static unsafe partial int recv(uint p0, sbyte* p1, int p2, int p3);

        [DllImport("msgina.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);

        internal static partial uint socket(int p0, int p1, int p2);

        [DllImport("KERNEL32.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe uint SizeofResource(HINSTANCE__* p0, HRSRC__* p1);

        [DllImport("KERNEL32.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern void Sleep(uint p0);

        [DllImport("msgina.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int TerminateThread(void* p0, uint p1);

        internal static unsafe partial void* WSACreateEvent();

        [DllImport("KERNEL32.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe void* GlobalAlloc(uint p0, uint p1);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void InitializeDebugEntity(s_DebugStream* p0, s_DebugEntity* p1, uint p2, void* p3, sbyte* p4);

        /// <summary>
        /// WriteLastCommand pairs this with SetWindowTextA to change the text of child control
        /// 1023.
        /// </summary>
        internal static unsafe partial HWND__* GetDlgItem(HWND__* p0, int p1);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe s_QS_ListIterator* QSR_CreateIterator(s_QS_List* p0, sbyte* p1);

        internal static unsafe partial int atoi(sbyte* p0);

        [DllImport("qsdllw.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int SetWindowPos(HWND__* p0, HWND__* p1, int p2, int p3, int p4, int p5, uint p6);

        internal static partial int closesocket(uint p0);

        internal static unsafe partial sbyte* aai(sbyte* p0, int p1);

        [DllImport("AcLayersRes.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int ShowWindow(HWND__* p0, int p1);

        [DllImport("qsdllw.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void OutputDebugMessageFunc(sbyte* p0, int p1, sbyte* p2, uint p3, sbyte* p4, s_DebugStream* p5, uint p6, void* p7, sbyte* p8);

        [DllImport("msgina.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int SetEvent(void* p0);

        internal static unsafe partial int WSAResetEvent(void* p0);

        [DllImport("KERNEL32.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

        internal static unsafe partial uint strlen(sbyte* p0);

        [DllImport("KERNEL32.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe void* GlobalLock(void* p0);

        internal static unsafe partial int send(uint p0, sbyte* p1, int p2, int p3);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void* QSR_GetNextInList(s_QS_ListIterator* p0);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe sbyte* QSR_GetApplicationName();

        internal static partial ulong QSR_GetTickCount();

        internal static unsafe partial int SetWindowTextA(HWND__* p0, sbyte* p1);

        [DllImport("msgina.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe void* LoadResource(HINSTANCE__* p0, HRSRC__* p1);

        /// <summary>
        /// CopyExceptionPtr forwards both of its pointers to this import.
        /// </summary>
        [DllImport("VCRUNTIME140D.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

        [DllImport("qsdllw.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe HRSRC__* FindResourceA(HINSTANCE__* p0, sbyte* p1, sbyte* p2);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe e_QSR_RESULT QSR_InsertItem(s_QS_List* p0, void* p1, int p2, sbyte* p3);

        internal static unsafe partial uint WSAWaitForMultipleEvents(uint p0, void** p1, int p2, uint p3, int p4);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe s_QS_List* QSR_CreateList(sbyte* p0);

        [DllImport("qsdllw.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe HBRUSH__* CreateSolidBrush(uint p0);

        [DllImport("VCRUNTIME140D.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe int _stricmp(sbyte* p0, sbyte* p1);

        internal static unsafe partial void* memcpy(void* p0, void* p1, uint p2);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe e_QSR_RESULT GetCurrentQS_Time(s_QS_Time* p0);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void QSR_GetLorravelFullPath(sbyte* p0, e_QS_PathType p1, sbyte* p2, sbyte* p3, uint p4);

        [DllImport("KERNEL32.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged)]
        internal static extern unsafe uint GetPrivateProfileIntA(sbyte* p0, sbyte* p1, int p2, sbyte* p3);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void QSR_SiteIDToString(s_QS_SiteID* p0, sbyte* p1, uint p2);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe e_QSR_RESULT QSR_StringToDevAddr(sbyte* p0, s_QS_DeviceAddress* p1);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void QSR_DevAddrToString(s_QS_DeviceAddress* p0, sbyte* p1, uint p2);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void QSR_StringToSiteID(sbyte* p0, s_QS_SiteID* p1);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void QSR_StringToIp16(sbyte* p0, byte* p1);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe uint QSR_UnscrambleData(uint p0, void* p1, uint p2, void* p3, uint p4);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe void QSR_Ip16ToString(byte* p0, sbyte* p1, uint p2);

        [DllImport("QSSYS_dll.dll"), SuppressUnmanagedCodeSecurity, MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static extern unsafe uint QSR_ScrambleData(uint p0, void* p1, uint p2, void* p3, uint p4);

        /// <summary>
        /// Returns exactly the pointer that aai yields for the same arguments. The loop in
        /// ParameterStringToParameterArray ends when this returns null.
        /// </summary>
        internal unsafe static sbyte* strchr(sbyte* _Str, int _Ch)
        {
            sbyte* num = Module1.aai(_Str, _Ch);
            return num;
        }

        /// <summary>
        /// Passes both pointers to the native __ExceptionPtrCopy and returns the destination t, so
        /// a call can be used where the assigned-to object is expected, as with an assignment
        /// operator.
        /// </summary>
        [SpecialName]
        internal unsafe static std.exception_ptr* CopyExceptionPtr(std.exception_ptr* t, std.exception_ptr* _Rhs)
        {
            Module1.__ExceptionPtrCopy((void*)t, (void*)_Rhs);
            return t;
        }

        /// <summary>
        /// Resolves versions through an early-return ladder. An API version below 258 gives -1, a
        /// negative conductor version gives 1, and only otherwise is 258 written to nDriverVersion,
        /// with result 0. The output is zeroed first, so both non-zero results leave it at 0. For
        /// example, (300, 5) returns 0 with driver version 258, while (300, -1) returns 1 with
        /// driver version 0.
        /// </summary>
        internal unsafe static int QSC_GetVersions(int nApiSupportedVersion, int nConductorVersion, int* nDriverVersion)
        {
            *nDriverVersion = 0;
            int num;
            // The API check runs first, so an API version below 258 gives -1 even when the
            // conductor version is also negative.
            if (nApiSupportedVersion < 258)
            {
                num = -1;
            }
            else if (nConductorVersion < 0)
            {
                num = 1;
            }
            else
            {
                *nDriverVersion = 258;
                num = 0;
            }
            return num;
        }

        /// <summary>
        /// Takes no input and touches no state; every call returns the value 255 cast to
        /// e_QS_RESULT, and the three methods below behave the same way.
        /// </summary>
        internal static e_QS_RESULT QSC_ChangeDeviceState()
        {
            e_QS_RESULT result = (e_QS_RESULT)255;
            return result;
        }

        internal static e_QS_RESULT QSC_GotDeviceSetup()
        {
            e_QS_RESULT result = (e_QS_RESULT)255;
            return result;
        }

        internal static e_QS_RESULT QSC_UpdateDeviceSetup()
        {
            e_QS_RESULT result = (e_QS_RESULT)255;
            return result;
        }

        internal static e_QS_RESULT QSC_UpdateDeviceState()
        {
            e_QS_RESULT result = (e_QS_RESULT)255;
            return result;
        }

        /// <summary>
        /// Divides the speed by 2.55 (255/100) and truncates the quotient, clamping it at 100. So
        /// 255 maps to 100 and 128 to 50 (128/2.55 is about 50.2). Zero is special-cased to 1,
        /// while a speed of 1 gives about 0.39 and truncates to 0. Anything above 255, such as 300
        /// (about 117.6), is clamped to 100.
        /// </summary>
        internal static uint CalcSpeedToSpeedPercent(uint nLogicalSpeed)
        {
            uint result;
            float num;
            float scale;
            float scaled = 255f;
            // scale holds 255/100 rounded to float precision; 255 divided by it still ends at 100
            // once clamping and truncation are applied.
            scale = (float)(scaled / 100d);
            // Zero is handled before the division and returns 1 rather than 0.
            if (0u == nLogicalSpeed)
            {
                result = 1u;
            }
            else
            {
                num = (float)((double)nLogicalSpeed / (double)scale);
                // Clamps inputs above 255. The float-to-uint cast on the other branch truncates
                // toward zero.
                if(num > 100d){
                    result = 100u;
                }else{
                    result = (uint)num;
                }
            }
            return result;
        }

        /// <summary>
        /// Splits szBuffer at commas and copies each field into a slot of lenParameter bytes; the
        /// slots are laid end to end in pszParameters. The field count goes to pParametersNum.
        /// Returns false when a field is longer than lenParameter, when more than nParametersMaxNum
        /// fields are present, or when the final copy reports an error. On any false return
        /// pParametersNum is not written, but slots already filled keep their contents. The U1
        /// attribute marshals the bool result as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ParameterStringToParameterArray(sbyte* szBuffer, int nParametersMaxNum, uint lenParameter, sbyte* pszParameters, int* pParametersNum)
        {
            sbyte* pszCurrent;
            sbyte* sbyte2;
            uint num;
            int num2;
            bool flag;
            // An empty string yields zero fields and success without any separator search.
            if (*szBuffer == 0)
            {
                *pParametersNum = 0;
                flag = true;
            }
            else
            {
                num2 = 0;
                pszCurrent = szBuffer;
                // Character code 44 is a comma. The returned pointer marks the end of the current
                // field, and the loop below runs once per comma found.
                sbyte2 = Module1.strchr(pszCurrent, 44);
                while (sbyte2 != null)
                {
                    // Field length in bytes, from the field start up to the comma; for "10,20" the
                    // first pass gives 2.
                    num = (uint)((nint)sbyte2 - (nint)pszCurrent);
                    // A field exactly lenParameter bytes long passes this test; only longer fields
                    // fail it.
                    if (lenParameter < num)
                    {
                        return false;
                    }
                    // Checked before copying, so writes stay within nParametersMaxNum slots.
                    if (num2 >= nParametersMaxNum)
                    {
                        return false;
                    }
                    // A zero-length field, as between two adjacent commas, becomes an empty string
                    // by writing only the terminator byte into its slot.
                    if (0u < num)
                    {
                        Module1.strncpy_s(pszParameters, lenParameter, pszCurrent, num);
                    }
                    else
                    {
                        *pszParameters = 0;
                    }
                    // Steps past the comma and advances to the next slot, which always starts
                    // lenParameter bytes after the previous one, whatever length was copied.
                    pszCurrent = (sbyte*)((nint)sbyte2 + 1);
                    num2++;
                    pszParameters = (sbyte*)((nint)pszParameters + (int)lenParameter);
                    sbyte2 = Module1.strchr(pszCurrent, 44);
                }
                // The text after the last comma always counts as one more field, so a free slot
                // must remain. With a maximum of 1, "10,20" fills slot 0 in the loop and fails
                // here.
                if (num2 >= nParametersMaxNum)
                {
                    return false;
                }
                // Searching for code 0 finds the terminator, so the rest of the string becomes the
                // last field. A trailing comma therefore gives an empty last field of length 0.
                sbyte2 = Module1.strchr(pszCurrent, 0);
                num = (uint)((nint)sbyte2 - (nint)pszCurrent);
                if (lenParameter < num)
                {
                    return false;
                }
                // A nonzero code from this last copy fails the whole call, even though earlier
                // slots have already been written.
                if (Module1.strncpy_s(pszParameters, lenParameter, pszCurrent, num) != 0)
                {
                    return false;
                }
                // The count includes the last field: "10,20" gives 2, and "a,,b" gives 3 with an
                // empty middle slot.
                num2++;
                *pParametersNum = num2;
                flag = true;
            }
            bool result = flag;
            return result;
        }

        /// <summary>
        /// Reads a 32-bit value at byte offset 376 of the control instance and uses it as the
        /// dialog window handle. It then sets the text of that dialog's child control with ID 1023
        /// to pszLastCommand. Because the offset is fixed here, any change to the
        /// s_QSC_ControlInstance layout must be mirrored in this line.
        /// </summary>
        internal unsafe static void WriteLastCommand(s_QSC_ControlInstance* pControl, sbyte* pszLastCommand)
        {
            Module1.SetWindowTextA(Module1.GetDlgItem((HWND__*)*(int*)((nint)pControl + 376), 1023), pszLastCommand);
        }

        /// <summary>
        /// Forwards the instance to HandleTimePassed and, once that call returns, reports 0 cast to
        /// e_QS_RESULT; nothing from that call feeds into the result.
        /// </summary>
        internal unsafe static e_QS_RESULT QSC_TimePassed(s_QSC_ControlInstance* hControlInstance)
        {
            s_QSC_ControlInstance *lpUnknown = hControlInstance;
            HandleTimePassed(lpUnknown);
            e_QS_RESULT result = (e_QS_RESULT)0;
            return result;
        }

        /// <summary>
        /// Finds the first byte equal to 126 (0x7E) and accepts it only if enough bytes follow. The
        /// two bytes after the marker are added together, and the remaining count from the marker
        /// onward must exceed that sum. Returns the marker pointer. Returns null for a null or
        /// empty buffer, for no marker, for fewer than three bytes from the marker to the end, or
        /// for a tail that is too short.
        /// </summary>
        internal unsafe static byte* Find0x7E(byte* pBuffer, uint nBufferLen)
        {
            byte* lpUnknown;
            uint result = nBufferLen;
            lpUnknown = pBuffer;
            byte* num;
            if (lpUnknown == null || result <= 0u)
            {
                num = null;
            }
            else
            {
                // result counts the bytes from lpUnknown to the buffer end, including the current
                // byte, so it reaches 0 exactly when no marker exists.
                while (result != 0u && 126 != *lpUnknown)
                {
                    lpUnknown = (byte*)((nint)lpUnknown + 1);
                    result -= 1u;
                }
                // At least the marker plus two bytes must remain before those two bytes are read,
                // which keeps both reads inside the buffer.
                if (result > 2u)
                {
                    // Example: a 10-byte buffer with 0x7E at index 1 leaves result at 9. If the
                    // next two bytes are 3 and 1, their sum of 4 is below 9 and the pointer to
                    // index 1 is returned; bytes 200 and 10 (sum 210) give null instead.
                    if (result > (uint)(*(byte*)((nint)lpUnknown + 1) + *(byte*)((nint)lpUnknown + 2)))
                    {
                        num = lpUnknown;
                    }
                    else
                    {
                        num = null;
                    }
                }
                else
                {
                    num = null;
                }
            }
            return num;
        }

        /// <summary>
        /// Reads the byte at offset 1 as a frame length n and adds bytes 0 through n-2 into an
        /// 8-bit sum that wraps modulo 256, stopping early at nBufferSize. It then keeps the low 7
        /// bits of that sum in num4.
        /// </summary>
        internal unsafe static void CheckReceivedFrame(s_QSC_ControlInstance* pControl, byte* pBuffer, uint nBufferSize)
        {
            byte num = 0;
            int num2;
            byte num3 = 0;
            byte num4 = 0;
            // Buffers of 0 or 1 bytes skip the calculation because offset 1 would lie outside
            // them.
            if(nBufferSize > 1u){
                num = *(byte*)((nint)pBuffer + 1);
                // num - 1 is evaluated as an int, so a length byte of 0 gives -1 and the loop does
                // not run. A length of 5 sums bytes 0 to 3.
                for (num2 = 0; num2 < num - 1 && (uint)num2 < nBufferSize; num2++)
                {
                    num3 = (byte)((uint)num3 + (uint)(*(byte*)((nint)pBuffer + num2)));
                }
                // Masking with 127 keeps 7 bits; for example, a sum of 0x95 becomes 0x15.
                num4 = (byte)(num3 & 127u);
            }
        }
        
        /// <summary>
        /// Copies the null-terminated source into the buffer with a fixed capacity of 1024 and
        /// returns strcpy_s's code, which is zero on success. The destination must therefore
        /// provide at least 1024 bytes.
        /// </summary>
        internal unsafe static int QSC_CopyString(StringBuffer1024* _Dest, sbyte* _Source)
        {
            int num = Module1.strcpy_s((sbyte*)_Dest, 1024u, _Source);
            return num;
        }

        /// <summary>
        /// Appends to the string already in the 1024-byte buffer. That string must be terminated
        /// within those bytes, and the combined text plus terminator must fit, or strcat_s reports
        /// an error code.
        /// </summary>
        internal unsafe static int QSC_AppendString(StringBuffer1024* _Dest, sbyte* _Source)
        {
            int num = Module1.strcat_s((sbyte*)_Dest, 1024u, _Source);
            return num;
        }

        /// <summary>
        /// Copies at most _Count bytes of the source and adds a terminator, within a capacity of
        /// 261.
        /// </summary>
        internal unsafe static int QSC_CopyDeviceInfoCount(StringBuffer261* _Dest, sbyte* _Source, uint _Count)
        {
            int num = Module1.strncpy_s((sbyte*)_Dest, 261u, _Source, _Count);
            return num;
        }

        /// <summary>
        /// Same bounded copy as QSC_CopyDeviceInfoCount, but with the 1024-byte capacity used by
        /// QSC_CopyString.
        /// </summary>
        internal unsafe static int QSC_CopyStringCount(StringBuffer1024* _Dest, sbyte* _Source, uint _Count)
        {
            int num = Module1.strncpy_s((sbyte*)_Dest, 1024u, _Source, _Count);
            return num;
        }

        /// <summary>
        /// Whole-string copy with a capacity of 261, matching QSC_CopyDeviceInfoCount.
        /// </summary>
        internal unsafe static int QSC_CopyDeviceInfo(StringBuffer261* _Dest, sbyte* _Source)
        {
            int num = Module1.strcpy_s((sbyte*)_Dest, 261u, _Source);
            return num;
        }

        /// <summary>
        /// Bounded copy with a capacity of 260, one byte smaller than the device-info helpers.
        /// </summary>
        internal unsafe static int QSC_CopyPathCount(StringBuffer260* _Dest, sbyte* _Source, uint _Count)
        {
            int num = Module1.strncpy_s((sbyte*)_Dest, 260u, _Source, _Count);
            return num;
        }

        /// <summary>
        /// Writes three 32-bit fields at byte offsets 0, 4 and 8 with the values 0, 0 and -1. It
        /// returns t, so one call both initializes and yields the same command object.
        /// </summary>
        internal unsafe static CPlcCommand* QSC_InitializeCommand(CPlcCommand* t)
        {
            *(int*)t = 0;
            *(int*)((nint)t + 4) = 0;
            *(int*)((nint)t + 8) = -1;
            return t;
        }

        /// <summary>
        /// Clears only the fields at offsets 0 and 4. The value at offset 8 keeps whatever it held,
        /// which is -1 after QSC_InitializeCommand unless something changed it.
        /// </summary>
        internal unsafe static void QSC_ReleaseCommand(CPlcCommand* t)
        {
            *(int*)t = 0;
            *(int*)((nint)t + 4) = 0;
        }

        /// <summary>
        /// Zeroes the 24-byte extra-info block, stores the rectangle number at offset 412 and the
        /// monitor number at offset 408 of the control instance, and sets the block's first 32-bit
        /// field to 6. The monitor number is stored on every call.
        /// </summary>
        internal unsafe static void QSC_CreateStartMonitoring(CPlcCommand* t, s_QSC_ControlInstance* pControl, s_QSC_MoreInfoCommandFromControl* pqsMore, int nMonitorNumber, int nRectNumber)
        {
            Module1.memset((void*)pqsMore, 0, 24u);
            // Rectangle numbers up to 64 are stored, including 0 and negative values; only values
            // above 64 leave offset 412 with its previous value. For example, 70 changes nothing
            // there, while 10 stores 10.
            if (nRectNumber == 0)
            {
                *(int*)((nint)pControl + 412) = 0;
            }
            else if (nRectNumber <= 64)
            {
                *(int*)((nint)pControl + 412) = nRectNumber;
            }
            *(int*)((nint)pControl + 408) = nMonitorNumber;
            *(int*)pqsMore = 6;
        }

        /// <summary>
        /// Fills the color structure from the first element with each tag name, searched across the
        /// whole document in document order. For each tag, non-empty inner XML is parsed with
        /// Convert.ToUInt64 and cast to uint, while a missing tag or empty content writes a fixed
        /// default at that field's byte offset. Fields at offsets 4 through 52 are written, and
        /// offset 0 is not touched. Parse errors are not caught: non-numeric text throws
        /// FormatException, and negative values or values beyond the UInt64 range throw
        /// OverflowException.
        /// </summary>
        internal unsafe static void XmlDocToQSDColorInformation(XmlDocument Doc, s_QSC_ColorInformation* sColorInformation)
        {
            string text;
            XmlNodeList xmlNodeList = null;
            XmlNode value = null;
            text = null;
            xmlNodeList = Doc.GetElementsByTagName("FrameBackground");
            // Only the first match is read; later FrameBackground elements are ignored.
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                // Only the exact empty string selects the default. Whitespace-only content goes on
                // to Convert.ToUInt64, which accepts whitespace around digits but throws when
                // there are no digits at all.
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 4) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 4) = 4598036;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 4) = 4598036;
            }
            xmlNodeList = Doc.GetElementsByTagName("FrameEdgeShadowExternal");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 8) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 8) = 5265995;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 8) = 5265995;
            }
            xmlNodeList = Doc.GetElementsByTagName("FrameEdgeLightExternal");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 12) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 12) = 8425856;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 12) = 8425856;
            }
            xmlNodeList = Doc.GetElementsByTagName("ButtonUpBackground");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 16) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 16) = 5718581;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 16) = 5718581;
            }
            // Offsets are not filled in tag order: this text color goes to offset 28, while the
            // next tag fills offset 24.
            xmlNodeList = Doc.GetElementsByTagName("BtClrTextUp");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 28) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 28) = 12961221;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 28) = 12961221;
            }
            xmlNodeList = Doc.GetElementsByTagName("BtUp3DShadow");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 24) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 24) = 1322260;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 24) = 1322260;
            }
            // This first read of BtDown3DLight is overwritten later by a second read into the same
            // offset 40.
            xmlNodeList = Doc.GetElementsByTagName("BtDown3DLight");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 40) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 40) = 12632256;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 40) = 12632256;
            }
            // The background defaults for the up and down button states are the same number,
            // 5718581.
            xmlNodeList = Doc.GetElementsByTagName("ButtonDownBackground");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 32) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 32) = 5718581;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 32) = 5718581;
            }
            xmlNodeList = Doc.GetElementsByTagName("BtClrTextDown");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 44) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 44) = 1166530;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 44) = 1166530;
            }
            xmlNodeList = Doc.GetElementsByTagName("BtDown3DShadow");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 36) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 36) = 12632256;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 36) = 12632256;
            }
            xmlNodeList = Doc.GetElementsByTagName("BtUp3DLight");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 20) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 20) = 12632256;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 20) = 12632256;
            }
            // Second read of BtDown3DLight into offset 40. Because it runs last, a present tag
            // gives the same parsed value as before, but a missing or empty tag leaves 1322260
            // rather than the 12632256 written above.
            xmlNodeList = Doc.GetElementsByTagName("BtDown3DLight");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 40) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 40) = 1322260;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 40) = 1322260;
            }
            // The two size fields follow the same parse-or-default pattern but default to the
            // small counts 3 and 1.
            xmlNodeList = Doc.GetElementsByTagName("DialogEdgeSize");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 48) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 48) = 3;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 48) = 3;
            }
            xmlNodeList = Doc.GetElementsByTagName("ButtonEdgeSize");
            if (xmlNodeList.Count > 0)
            {
                value = xmlNodeList[0];
                text = value.InnerXml;
                if (text != "")
                {
                    *(uint*)((nint)sColorInformation + 52) = (uint)Convert.ToUInt64(text);
                }
                else
                {
                    *(int*)((nint)sColorInformation + 52) = 1;
                }
            }
            else
            {
                *(int*)((nint)sColorInformation + 52) = 1;
            }
        }

        /// <summary>
        /// Builds a new document whose root Update element holds the differences between docOld and
        /// docNew. When the two roots share a name they are compared directly. Otherwise the
        /// documents' top-level child nodes are compared, which reports the new root under
        /// AddedElems and the old one under RemovedElems. For example, &lt;A x="1"/&gt; against
        /// &lt;A x="2"/&gt; gives &lt;Update&gt;&lt;ChangedAttrs&gt;&lt;x Old="1"
        /// New="2"/&gt;&lt;/ChangedAttrs&gt;&lt;/Update&gt;. A document without a root element
        /// causes a NullReferenceException at the name comparison.
        /// </summary>
        internal static XmlDocument GetXmlDocDifference(XmlDocument docOld, XmlDocument docNew)
        {
            XmlDocument result;
            System.Collections.Generic.List<XmlNode> list;
            XmlNode xmlNode2;
            XmlElement xmlElement3;
            XmlElement xmlElement = null;
            xmlElement3 = null;
            result = null;
            list = null;
            xmlNode2 = null;
            XmlNode xmlNode4 = null;
            xmlElement = docOld.DocumentElement;
            xmlElement3 = docNew.DocumentElement;
            result = new XmlDocument();
            list = null;
            if (xmlElement.Name == xmlElement3.Name)
            {
                list = GetXmlNodeDifference(xmlElement, xmlElement3, result);
            }
            else
            {
                list = GetChildNodesDifference(docOld.ChildNodes, docNew.ChildNodes, result);
            }
            // Update is attached after the diff nodes are built. Those nodes were created by this
            // same document, so AppendChild accepts them without ImportNode. Two identical
            // documents yield an empty Update element.
            xmlNode2 = result.CreateElement("Update");
            result.AppendChild(xmlNode2);
            System.Collections.Generic.List<XmlNode>.Enumerator enumerator = list.GetEnumerator();
            while (enumerator.MoveNext())
            {
                xmlNode4 = enumerator.Current;
                xmlNode2.AppendChild(xmlNode4);
            }
            XmlDocument result2 = result;
            return result2;
        }

        /// <summary>
        /// Returns, in their original order, the nodes whose NodeType equals nodeType exactly.
        /// Whitespace and SignificantWhitespace are separate node types from Text, so indentation
        /// never appears as a text difference, and CDATA sections are skipped as well. The finally
        /// block disposes the non-generic enumerator when it implements IDisposable, as foreach
        /// would.
        /// </summary>
        internal static System.Collections.Generic.List<XmlNode> GetNodesByType(XmlNodeList nodeList, XmlNodeType nodeType)
        {
            System.Collections.IEnumerator enumerator;
            XmlNode xmlNode3;
            System.Collections.Generic.List<XmlNode> result = null;
            enumerator = null;
            xmlNode3 = null;
            result = new System.Collections.Generic.List<XmlNode>();
            enumerator = nodeList.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    xmlNode3 = (XmlNode)enumerator.Current;
                    if (xmlNode3.NodeType == nodeType)
                    {
                        result.Add(xmlNode3);
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Matches Name with ordinal, case-sensitive equality and keeps list order.
        /// GetChildElemsDifference relies on that order to pair the nth same-named element on each
        /// side.
        /// </summary>
        internal static System.Collections.Generic.List<XmlNode> GetNodesByName(System.Collections.Generic.List<XmlNode> nodeList, string nodeName)
        {
            XmlNode xmlNode;
            System.Collections.Generic.List<XmlNode> result = null;
            xmlNode = null;
            result = new System.Collections.Generic.List<XmlNode>();
            System.Collections.Generic.List<XmlNode>.Enumerator enumerator = nodeList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                xmlNode = enumerator.Current;
                if (xmlNode.Name != null && xmlNode.Name.Equals(nodeName))
                {
                    result.Add(xmlNode);
                }
            }
            return result;
        }

        /// <summary>
        /// Diffs one element pair, listing attribute differences first and child differences after
        /// them. Both nodes need a non-null Attributes collection, which elements have but text
        /// nodes do not, so only elements should be passed in.
        /// </summary>
        internal static System.Collections.Generic.List<XmlNode> GetXmlNodeDifference(XmlNode node1, XmlNode node2, XmlDocument diffDoc)
        {
            System.Collections.Generic.List<XmlNode> result = null;
            System.Collections.Generic.List<XmlNode> collection;
            System.Collections.Generic.List<XmlNode> xmlNodeDifference;
            collection = null;
            result = new System.Collections.Generic.List<XmlNode>();
            xmlNodeDifference = GetAttributeDifference(node1.Attributes, node2.Attributes, diffDoc);
            result.AddRange(xmlNodeDifference);
            collection = GetChildNodesDifference(node1.ChildNodes, node2.ChildNodes, diffDoc);
            result.AddRange(collection);
            return result;
        }

        /// <summary>
        /// Compares two attribute sets by qualified Name. Names only in attrs2 are added, names
        /// only in attrs1 are removed, and names in both with unequal Value are changed. Returns up
        /// to three elements in the order AddedAttrs, RemovedAttrs, ChangedAttrs, leaving out any
        /// empty category. Added and removed attributes are copied as attributes of their group
        /// element. Each changed one becomes a child element named after the attribute, carrying
        /// Old and New attributes.
        /// </summary>
        internal static System.Collections.Generic.List<XmlNode> GetAttributeDifference(XmlAttributeCollection attrs1, XmlAttributeCollection attrs2, XmlDocument diffDoc)
        {
            System.Collections.Generic.List<XmlNode> result = null;
            MyPair<XmlAttribute, XmlAttribute> myXmlAttr;
            XmlAttribute xmlAttribute;
            System.Collections.IEnumerator enumerator;
            System.Collections.Generic.List<MyPair<XmlAttribute, XmlAttribute>> list;
            System.Collections.Generic.List<XmlAttribute> list2;
            System.Collections.Generic.List<XmlAttribute> list3;
            System.Collections.Generic.List<string> list4;
            System.Collections.Generic.List<string> list5;
            XmlAttribute xmlAttribute2 = null;
            list4 = null;
            list5 = null;
            System.Collections.IEnumerator enumerator2;
            System.IDisposable disposable;
            list3 = null;
            list2 = null;
            xmlAttribute2 = null;
            System.IDisposable disposable2;
            System.IDisposable disposable3;
            System.IDisposable disposable4;
            System.IDisposable disposable5;
            XmlElement xmlElement2;
            XmlElement xmlElement3;
            XmlElement xmlElement4;
            XmlElement xmlElement5;
            list = null;
            enumerator = null;
            myXmlAttr = null;
            xmlAttribute = null;
            xmlElement4 = null;
            xmlElement3 = null;
            xmlElement2 = null;
            xmlElement5 = null;
            result = new System.Collections.Generic.List<XmlNode>();
            // Name lists are built first so that the membership tests below are List.Contains
            // calls, each a linear scan.
            list4 = new System.Collections.Generic.List<string>();
            enumerator2 = attrs1.GetEnumerator();
            try
            {
                while (enumerator2.MoveNext())
                {
                    xmlAttribute2 = (XmlAttribute)enumerator2.Current;
                    list4.Add(xmlAttribute2.Name);
                }
            }
            finally
            {
                disposable5 = enumerator2 as IDisposable;
                if (disposable5 != null)
                {
                    disposable5.Dispose();
                }
            }
            list5 = new System.Collections.Generic.List<string>();
            enumerator = attrs2.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    xmlAttribute2 = (XmlAttribute)enumerator.Current;
                    list5.Add(xmlAttribute2.Name);
                }
            }
            finally
            {
                disposable4 = enumerator as IDisposable;
                if (disposable4 != null)
                {
                    disposable4.Dispose();
                }
            }
            // Collects attributes of the new set whose name the old set lacks.
            list2 = new System.Collections.Generic.List<XmlAttribute>();
            enumerator = attrs2.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    xmlAttribute2 = (XmlAttribute)enumerator.Current;
                    if (!list4.Contains(xmlAttribute2.Name))
                    {
                        list2.Add(xmlAttribute2);
                    }
                }
            }
            finally
            {
                disposable3 = enumerator as IDisposable;
                if (disposable3 != null)
                {
                    disposable3.Dispose();
                }
            }
            list3 = new System.Collections.Generic.List<XmlAttribute>();
            list = new System.Collections.Generic.List<MyPair<XmlAttribute, XmlAttribute>>();
            enumerator2 = attrs1.GetEnumerator();
            try
            {
                while (enumerator2.MoveNext())
                {
                    xmlAttribute = (XmlAttribute)enumerator2.Current;
                    // For a shared name, the inner loop scans all of attrs2 for the match; equal
                    // values produce no entry.
                    if (list5.Contains(xmlAttribute.Name))
                    {
                        enumerator = attrs2.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                xmlAttribute2 = (XmlAttribute)enumerator.Current;
                                if (xmlAttribute2.Name == xmlAttribute.Name && xmlAttribute2.Value != xmlAttribute.Value)
                                {
                                    list.Add(new MyPair<XmlAttribute, XmlAttribute>(xmlAttribute, xmlAttribute2));
                                }
                            }
                        }
                        finally
                        {
                            disposable2 = enumerator as IDisposable;
                            if (disposable2 != null)
                            {
                                disposable2.Dispose();
                            }
                        }
                    }
                    else
                    {
                        // Collects old attributes with no counterpart by name.
                        list3.Add(xmlAttribute);
                    }
                }
            }
            finally
            {
                disposable = enumerator2 as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            System.Collections.Generic.List<MyPair<XmlAttribute,XmlAttribute>>.Enumerator enumerator3;
            System.Collections.Generic.List<XmlAttribute>.Enumerator enumerator4;
            if (list2.Count > 0)
            {
                // Example: old a=1 b=2 and new b=3 c=4 give AddedAttrs with c=4, RemovedAttrs with
                // a=1, and ChangedAttrs containing <b Old="2" New="3"/>.
                xmlElement5 = diffDoc.CreateElement("AddedAttrs");
                enumerator4 = list2.GetEnumerator();
                while (enumerator4.MoveNext())
                {
                    xmlAttribute2 = enumerator4.Current;
                    xmlElement5.SetAttribute(xmlAttribute2.Name, xmlAttribute2.Value);
                }
                result.Add(xmlElement5);
            }
            if (list3.Count > 0)
            {
                xmlElement4 = diffDoc.CreateElement("RemovedAttrs");
                enumerator4 = list3.GetEnumerator();
                while (enumerator4.MoveNext())
                {
                    xmlAttribute2 = enumerator4.Current;
                    xmlElement4.SetAttribute(xmlAttribute2.Name, xmlAttribute2.Value);
                }
                result.Add(xmlElement4);
            }
            if (list.Count > 0)
            {
                xmlElement3 = diffDoc.CreateElement("ChangedAttrs");
                enumerator3 = list.GetEnumerator();
                while (enumerator3.MoveNext())
                {
                    myXmlAttr = enumerator3.Current;
                    // Changed attributes are nested as child elements rather than set as
                    // attributes, so both the old and the new value can be carried for one name.
                    xmlElement2 = diffDoc.CreateElement(myXmlAttr.First.Name);
                    xmlElement2.SetAttribute("Old", myXmlAttr.First.Value);
                    xmlElement2.SetAttribute("New", myXmlAttr.Second.Value);
                    xmlElement3.AppendChild(xmlElement2);
                }
                result.Add(xmlElement3);
            }
            System.Collections.Generic.List<XmlNode> result2 = result;
            return result2;
        }

        /// <summary>
        /// Splits both child lists by node type, diffs the elements first and then the text nodes,
        /// and concatenates the results in that order. Comments, CDATA, whitespace and other node
        /// types are not compared.
        /// </summary>
        internal static System.Collections.Generic.List<XmlNode> GetChildNodesDifference(XmlNodeList nodeList1, XmlNodeList nodeList2, XmlDocument diffDoc)
        {
            System.Collections.Generic.List<XmlNode> list;
            System.Collections.Generic.List<XmlNode> list2;
            System.Collections.Generic.List<XmlNode> childNodesDifference;
            System.Collections.Generic.List<XmlNode> xmlNodeDifference;
            System.Collections.Generic.List<XmlNode> list3;
            System.Collections.Generic.List<XmlNode> elems;
            System.Collections.Generic.List<XmlNode> elems2 = null;
            elems = null;
            list3 = null;
            xmlNodeDifference = null;
            list2 = null;
            childNodesDifference = null;
            list = null;
            list = new System.Collections.Generic.List<XmlNode>();
            elems2 = GetNodesByType(nodeList1, XmlNodeType.Element);
            elems = GetNodesByType(nodeList2, XmlNodeType.Element);
            list3 = GetChildElemsDifference(elems2, elems, diffDoc);
            list.AddRange(list3);
            xmlNodeDifference = GetNodesByType(nodeList1, XmlNodeType.Text);
            list2 = GetNodesByType(nodeList2, XmlNodeType.Text);
            childNodesDifference = GetChildTextsDifference(xmlNodeDifference, list2, diffDoc);
            list.AddRange(childNodesDifference);
            return list;
        }

        /// <summary>
        /// Compares text nodes by position only. The first min(count1, count2) nodes are paired
        /// index by index. Surplus new nodes become AddedText, surplus old nodes become
        /// RemovedText, and pairs with different values become ChangedText with Old and New
        /// children. Results come out in the order added, removed, changed. Example: old texts a, b
        /// and new texts a, c, d give AddedText d, then ChangedText with Old b and New c.
        /// </summary>
        internal static System.Collections.Generic.List<XmlNode> GetChildTextsDifference(System.Collections.Generic.List<XmlNode> textNodes1, System.Collections.Generic.List<XmlNode> textNodes2, XmlDocument diffDoc)
        {
            int i;
            MyPair<XmlNode, XmlNode> myXmlNodes;
            System.Collections.Generic.List<XmlNode> result = null;
            int num;
            int j;
            XmlElement xmlElement;
            int k;
            XmlElement xmlElement2;
            XmlElement xmlElement3;
            XmlElement xmlElement4;
            System.Collections.Generic.List<XmlNode> removedList;
            System.Collections.Generic.List<XmlNode> addedList;
            System.Collections.Generic.List<MyPair<XmlNode, XmlNode>> texts;
            addedList = null;
            removedList = null;
            System.Collections.Generic.List<XmlNode>.Enumerator enumerator;
            XmlNode textNode;
            XmlText value;
            XmlNode changedNode;
            XmlText text;
            XmlText text2;
            System.Collections.Generic.List<MyPair<XmlNode, XmlNode>>.Enumerator enumerator2;
            texts = null;
            xmlElement3 = null;
            xmlElement = null;
            changedNode = null;
            value = null;
            textNode = null;
            xmlElement2 = null;
            text2 = null;
            xmlElement4 = null;
            text = null;
            myXmlNodes = null;
            result = new System.Collections.Generic.List<XmlNode>();
            // The shorter list decides how many pairs are formed; positions beyond it have no
            // partner.
            if (textNodes1.Count < textNodes2.Count)
            {
                num = textNodes1.Count;
            }
            else
            {
                num = textNodes2.Count;
            }
            j = num;
            texts = new System.Collections.Generic.List<MyPair<XmlNode, XmlNode>>();
            for(i = 0; i < j; i++)
            {
                texts.Add(new MyPair<XmlNode, XmlNode>(textNodes1[i], textNodes2[i]));
            }
            addedList = new System.Collections.Generic.List<XmlNode>();
            k = j;
            while (k < textNodes2.Count)
            {
                addedList.Add(textNodes2[k]);
                k++;
            }
            removedList = new System.Collections.Generic.List<XmlNode>();
            i = j;
            while (i < textNodes1.Count)
            {
                removedList.Add(textNodes1[i]);
                i++;
            }
            enumerator = addedList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                changedNode = enumerator.Current;
                xmlElement = diffDoc.CreateElement("AddedText");
                text2 = diffDoc.CreateTextNode(changedNode.Value);
                xmlElement.AppendChild(text2);
                result.Add(xmlElement);
            }
            enumerator = removedList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                textNode = enumerator.Current;
                xmlElement3 = diffDoc.CreateElement("RemovedText");
                text = diffDoc.CreateTextNode(textNode.Value);
                xmlElement3.AppendChild(text);
                result.Add(xmlElement3);
            }
            enumerator2 = texts.GetEnumerator();
            while (enumerator2.MoveNext())
            {
                myXmlNodes = enumerator2.Current;
                // Values are compared with ordinal string inequality, so a change in case or in
                // surrounding spaces counts as a change.
                if (myXmlNodes.First.Value != myXmlNodes.Second.Value)
                {
                    xmlElement4 = diffDoc.CreateElement("ChangedText");
                    xmlElement2 = diffDoc.CreateElement("Old");
                    value = diffDoc.CreateTextNode(myXmlNodes.First.Value);
                    xmlElement2.AppendChild(value);
                    xmlElement = diffDoc.CreateElement("New");
                    xmlElement.AppendChild(diffDoc.CreateTextNode(myXmlNodes.Second.Value));
                    xmlElement4.AppendChild(xmlElement2);
                    xmlElement4.AppendChild(xmlElement);
                    result.Add(xmlElement4);
                }
            }
            System.Collections.Generic.List<XmlNode> result2 = result;
            return result2;
        }

        /// <summary>
        /// Compares child elements by name. Elements whose name appears only on the new side are
        /// added, and those whose name appears only on the old side are removed. For names on both
        /// sides, the nth occurrence in the old list is paired with the nth in the new, and surplus
        /// occurrences are added or removed. Output is an AddedElems group, then a RemovedElems
        /// group, then one element per pair with a non-empty recursive diff, named after the paired
        /// element and holding that diff.
        /// </summary>
        internal static System.Collections.Generic.List<XmlNode> GetChildElemsDifference(System.Collections.Generic.List<XmlNode> elems1, System.Collections.Generic.List<XmlNode> elems2, XmlDocument diffDoc)
        {
            int i, j, k;
            System.Collections.Generic.List<XmlNode> result = null;
            int num;
            int l;
            MyPair<XmlNode, XmlNode> myXmlNodes;
            System.Collections.Generic.List<XmlNode> appendedList;
            System.Collections.Generic.List<XmlNode> removedList;
            System.Collections.Generic.List<MyPair<XmlNode, XmlNode>> elements;
            System.Collections.Generic.List<string> list3;
            System.Collections.Generic.List<string> list4;
            removedList = null;
            System.Collections.Generic.List<XmlNode> nestedNodeDiffList;
            XmlElement xmlElement2;
            System.Collections.Generic.List<XmlNode> list8;
            XmlElement xmlElement4;
            string text;
            System.Collections.Generic.List<XmlNode> list9;
            System.Collections.Generic.SortedList<string, bool> sortedList;
            XmlNode xmlNode2;
            XmlNode xmlNode3;
            System.Collections.Generic.IEnumerator<string> enumerator2;
            XmlNode xmlNode4;
            XmlNode xmlNode5;
            XmlNode xmlNode6;
            XmlNode xmlNode7;
            System.Collections.Generic.List<MyPair<XmlNode,XmlNode>>.Enumerator enumerator;
            System.Collections.Generic.List<XmlNode>.Enumerator enumerator7;
            System.Collections.Generic.List<XmlNode>.Enumerator enumerator8;
            System.Collections.Generic.List<XmlNode>.Enumerator enumerator6;
            System.Collections.Generic.List<XmlNode>.Enumerator enumerator3;
            System.Collections.Generic.List<string>.Enumerator enumerator9;
            System.Collections.Generic.List<XmlNode>.Enumerator enumerator4;
            System.Collections.Generic.List<XmlNode>.Enumerator enumerator5;
            list3 = null;
            XmlNode xmlNode8 = null;
            result = new System.Collections.Generic.List<XmlNode>();
            list3 = new System.Collections.Generic.List<string>();
            enumerator4 = elems1.GetEnumerator();
            while (enumerator4.MoveNext())
            {
                xmlNode8 = enumerator4.Current;
                list3.Add(xmlNode8.Name);
            }
            list4 = new System.Collections.Generic.List<string>();
            enumerator5 = elems2.GetEnumerator();
            while (enumerator5.MoveNext())
            {
                xmlNode6 = enumerator5.Current;
                list4.Add(xmlNode6.Name);
            }
            // Every occurrence of a name absent from the old side is added.
            appendedList = new System.Collections.Generic.List<XmlNode>();
            enumerator6 = elems2.GetEnumerator();
            while (enumerator6.MoveNext())
            {
                xmlNode2 = enumerator6.Current;
                if (!list3.Contains(xmlNode2.Name))
                {
                    appendedList.Add(xmlNode2);
                }
            }
            removedList = new System.Collections.Generic.List<XmlNode>();
            enumerator7 = elems1.GetEnumerator();
            while (enumerator7.MoveNext())
            {
                xmlNode3 = enumerator7.Current;
                if (!list4.Contains(xmlNode3.Name))
                {
                    removedList.Add(xmlNode3);
                }
            }
            // The SortedList serves as a sorted set of shared names. Assigning through the indexer
            // keeps a repeated name from being inserted twice, and the keys are visited in the
            // culture-sensitive default string order rather than document order.
            sortedList = new System.Collections.Generic.SortedList<string, bool>();
            enumerator9 = list3.GetEnumerator();
            while (enumerator9.MoveNext())
            {
                text = enumerator9.Current;
                if (list4.Contains(text))
                {
                    sortedList[text] = true;
                }
            }
            elements = new System.Collections.Generic.List<MyPair<XmlNode, XmlNode>>();
            enumerator2 = sortedList.Keys.GetEnumerator();
            try
            {
                while (enumerator2.MoveNext())
                {
                    text = enumerator2.Current;
                    // Pairing is by occurrence index within each name, so reordering same-named
                    // siblings shows up as changes within the pairs rather than as moves.
                    list9 = GetNodesByName(elems1, text);
                    list8 = GetNodesByName(elems2, text);
                    l = list9.Count;
                    k = list8.Count;
                    int length;
                    if (l < k)
                    {
                        length = l;
                    }
                    else
                    {
                        length = k;
                    }
                    num = length;
                    for (j = 0; j < num; j++)
                    {
                        elements.Add(new MyPair<XmlNode, XmlNode>(list9[j], list8[j]));
                    }
                    // Surplus occurrences are added after the new-name additions. AddedElems
                    // therefore lists new-name elements first, then the extra occurrences in
                    // sorted name order.
                    if (k > l)
                    {
                        for (i = l; i < k; i++)
                        {
                            appendedList.Add(list8[i]);
                        }
                    }
                    else if (k < l)
                    {
                        for (i = k; i < l; i++)
                        {
                            removedList.Add(list9[i]);
                        }
                    }
                }
            }
            finally
            {
                // IEnumerator<string> extends IDisposable, so this disposes the key enumerator as
                // foreach would.
                IDisposable disposable = enumerator2;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            // Example: old <r><a/><b x="1"/></r> and new <r><b x="2"/><b/><c/></r> give AddedElems
            // with c and the second b, RemovedElems with a, and <b><ChangedAttrs><x Old="1"
            // New="2"/></ChangedAttrs></b> from the paired b elements.
            if (appendedList.Count > 0)
            {
                xmlElement2 = diffDoc.CreateElement("AddedElems");
                enumerator8 = appendedList.GetEnumerator();
                while (enumerator8.MoveNext())
                {
                    xmlNode4 = enumerator8.Current;
                    // ImportNode with deep set to true copies the whole subtree into diffDoc.
                    // Appending a node owned by another document directly would throw
                    // ArgumentException, and this way the source documents stay unchanged.
                    xmlElement2.AppendChild(diffDoc.ImportNode(xmlNode4, true));
                }
                result.Add(xmlElement2);
            }
            if (removedList.Count > 0)
            {
                xmlElement4 = diffDoc.CreateElement("RemovedElems");
                enumerator3 = removedList.GetEnumerator();
                while (enumerator3.MoveNext())
                {
                    xmlNode7 = enumerator3.Current;
                    xmlElement4.AppendChild(diffDoc.ImportNode(xmlNode7, true));
                }
                result.Add(xmlElement4);
            }
            if (elements.Count > 0)
            {
                enumerator = elements.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    myXmlNodes = enumerator.Current;
                    // The recursion back into GetXmlNodeDifference goes one level deeper per call,
                    // so its depth follows the depth of the matched element trees. Pairs without
                    // differences add nothing to the result.
                    nestedNodeDiffList = GetXmlNodeDifference(myXmlNodes.First, myXmlNodes.Second, diffDoc);
                    if (nestedNodeDiffList.Count > 0)
                    {
                        // The wrapper element carries the paired element's name, so nested
                        // differences appear under the same element path they had in the source.
                        XmlElement elem = diffDoc.CreateElement(myXmlNodes.First.Name);
                        enumerator7 = nestedNodeDiffList.GetEnumerator();
                        while (enumerator7.MoveNext())
                        {
                            xmlNode5 = enumerator7.Current;
                            elem.AppendChild(xmlNode5);
                        }
                        result.Add(elem);
                    }
                }
            }
            System.Collections.Generic.List<XmlNode> result2 = result;
            return result2;
        }

        /// <summary>
        /// Creates an element named from the null-terminated byte string pszElemName, gives it the
        /// decimal text of intDatum, appends it as the last child of parent, and returns it. The
        /// int, uint and double variants below differ only in how the value is turned into text.
        /// </summary>
        internal unsafe static XmlElement BuildElemFromInt(int intDatum, sbyte* pszElemName, XmlDocument doc, XmlElement parent)
        {
            XmlElement result = null;
            XmlText newChild;
            string datumStr = null;
            newChild = null;
            result = doc.CreateElement(new string(pszElemName));
            XmlElement result2;
            int datum = intDatum;
            datumStr = Convert.ToString(datum);
            newChild = doc.CreateTextNode(datumStr);
            result.AppendChild(newChild);
            parent.AppendChild(result);
            result2 = result;
            return result2;
        }

        /// <summary>
        /// Formats an unsigned value, so 4000000000 is written as that number rather than as a
        /// negative one.
        /// </summary>
        internal unsafe static XmlElement BuildElemFromUInt(uint uintDatum, sbyte* pszElemName, XmlDocument doc, XmlElement parent)
        {
            XmlElement result = null;
            XmlText newChild;
            string datumStr = null;
            newChild = null;
            result = doc.CreateElement(new string(pszElemName));
            XmlElement result2;
            uint datum = uintDatum;
            datumStr = Convert.ToString(datum);
            newChild = doc.CreateTextNode(datumStr);
            result.AppendChild(newChild);
            parent.AppendChild(result);
            result2 = result;
            return result2;
        }

        /// <summary>
        /// Convert.ToString formats the double with the current culture, so the decimal separator
        /// in the text follows the machine's settings; 1.5 may appear as 1,5.
        /// </summary>
        internal unsafe static XmlElement BuildElemFromDouble(double doubleDatum, sbyte* pszElemName, XmlDocument doc, XmlElement parent)
        {
            XmlElement result = null;
            XmlText newChild;
            string datumStr = null;
            newChild = null;
            result = doc.CreateElement(new string(pszElemName));
            XmlElement result2;
            double datum = doubleDatum;
            datumStr = Convert.ToString(datum);
            newChild = doc.CreateTextNode(datumStr);
            result.AppendChild(newChild);
            parent.AppendChild(result);
            result2 = result;
            return result2;
        }

        /// <summary>
        /// Both the element name and its text come from null-terminated byte strings. Characters
        /// such as &lt; and &amp; need no escaping here, because the text node is escaped when the
        /// document is written.
        /// </summary>
        internal unsafe static XmlElement BuildElemFromStr(sbyte* pszStrDatum, sbyte* pszElemName, XmlDocument doc, XmlElement parent)
        {
            XmlElement result = null;
            XmlText newChild;
            string datumStr = null;
            newChild = null;
            result = doc.CreateElement(new string(pszElemName));
            datumStr = new string(pszStrDatum);
            newChild = doc.CreateTextNode(datumStr);
            result.AppendChild(newChild);
            parent.AppendChild(result);
            XmlElement result2 = result;
            return result2;
        }

        /// <summary>
        /// Copies dataSize bytes from unmanaged memory into a managed array and stores them as
        /// Base64 text in a new element appended to parent. For example, 3 bytes become 4 Base64
        /// characters, and 0 bytes an empty text node. pData must point at dataSize readable bytes.
        /// </summary>
        internal unsafe static XmlElement BuildElemFromBinaryData(byte* pData, uint dataSize, sbyte* pszElemName, XmlDocument doc, XmlElement parent)
        {
            XmlElement xmlElement = null;
            byte[] array;
            XmlText xmlText;
            string base64;
            XmlElement result;
            array = null;
            xmlText = null;
            xmlElement = doc.CreateElement(new string(pszElemName));
            // dataSize is cast to int, so a size above int.MaxValue turns negative and the array
            // allocation throws OverflowException.
            array = new byte[(int)dataSize];
            IntPtr pData2 = new IntPtr((void*)pData);
            Marshal.Copy(pData2, array, 0, (int)dataSize);
            base64 = Convert.ToBase64String(array, 0, array.Length);
            xmlText = doc.CreateTextNode(base64);
            xmlElement.AppendChild(xmlText);
            parent.AppendChild(xmlElement);
            result = xmlElement;
            return result;
        }
    }
}
