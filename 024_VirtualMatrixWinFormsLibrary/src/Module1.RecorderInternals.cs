/*
 * Reads and writes fields of unmanaged recorder, site and PTZ structures at fixed byte offsets,
 * and wraps Win32 and CRT calls. TerminateOnceOkResult first has OnceInstanceOnlyPerProcess
 * release two recorder handles, then frees the lock, DLL, event handle, list and debug resources,
 * zeroing each slot or flag afterwards. Action_Enter and Action_Leave keep a depth counter at
 * offset 51224 and up to 50 description slots of 1024 bytes each, starting at offset 20. The three
 * find callbacks return 0 on a match and 1 otherwise. The wait-handle helpers read the OS event
 * handle at offset 4.
 */
#region LorraVel.VirtualMatrixWinFormsLibrary.cs
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using VirtualMatrixWinFormsLibrary;
using WinFormEx;

internal partial class Module1
{
    /// <summary>
    /// Only computes the address of the site structure 1164 bytes into the item and never
    /// dereferences it, so the result is valid only as long as pHighSite is.
    /// </summary>
    internal static unsafe s_QS_Site* Get_SitePtr_From_ContextNodePtr(CqxSiteItem* pHighSite)
    {
        s_QS_Site* sitePtr = (s_QS_Site*)((byte*)pHighSite + 1164);
        return sitePtr;
    }

    internal static unsafe void SetPlayBackControlCallbacks(CqxPtz* pPTZ, CqxPtz.IPtzInformation pInterface)
    {
        // The PTZ object holds its control-handle slot 1116 bytes in.
        Set_cqxPTZ_CtrlObjPtr_From_cqxPTZ_HandleInput_ManagedInterface((qc*)((byte*)pPTZ + 1116), pInterface);
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe qc* Set_cqxPTZ_CtrlObjPtr_From_cqxPTZ_HandleInput_ManagedInterface(qc* pHandle, CqxPtz.IPtzInformation t)
    {
        qc* rvalue;
        {
            // The slot's first four bytes are read as an int and turned into a GCHandle, so they
            // must hold a value from an earlier GCHandle.Alloc; a zero value makes the cast throw
            // InvalidOperationException.
            IntPtr intptr = new IntPtr(*(int*)pHandle);
            GCHandle gc = (GCHandle)intptr;
            // Changing Target re-points the existing handle, so native code that keeps the same
            // handle value reaches the new interface without its slot being rewritten.
            gc.Target = t;
        }
        rvalue = pHandle;
        return rvalue;
    }

    internal static unsafe s_QS_SiteID* Get_pSiteID_From_CqSite(CqSite* pSite)
    {
        // Returns the address of the ID 460 bytes into the site, not a copy.
        s_QS_SiteID* rvalue; rvalue = (s_QS_SiteID*)((byte*)pSite + 460);
        return rvalue;
    }

    internal static unsafe int Get_SystemValnebexTime_From_CqSite(CqSite* pSite)
    {
        int rvalue; rvalue = *(int*)((byte*)pSite + 744);
        return rvalue;
    }
    internal static unsafe int GetCurrentTime(int* _Time)
    {
        // _time32 returns seconds since the Unix epoch and also stores them through _Time when it
        // is non-null.
        int result; result = (_time32(_Time));
        return result;
    }
    internal static unsafe int SetCurrentDirectory(sbyte* lpPathName)
    {
        int result; result = SetCurrentDirectoryA(lpPathName);
        return result;
    }
    internal static unsafe uint GetCurrentDirectory(uint nBufferLength, sbyte* lpBuffer)
    {
        // On success this returns the length without the terminator; if the buffer is too small,
        // it returns the size needed including the terminator; on failure it returns 0.
        uint result; result = GetCurrentDirectoryA(nBufferLength, lpBuffer);
        return result;
    }

    internal static unsafe void TerminateOnceOkResult(CqRecorder* pThis)
    {
        byte* recorder = (byte*)pThis;
        // The recorder handles are released before the lock and the DLL they may depend on.
        OnceInstanceOnlyPerProcess(pThis);
        TerminateLockThis(*(int*)(recorder + 51268));
        *(int*)(recorder + 51268) = 0;
        // Gets the module-handle slot and the flag byte at 51275; the flag is cleared afterwards.
        QS_UnloadDLL((void**)(recorder + 51308), *(recorder + 51275));
        *(sbyte*)(recorder + 51275) = 0;
        if (*(int*)(recorder + 51264) != 0)
        {
            CloseHandle(*(int*)(recorder + 51264));
            *(int*)(recorder + 51264) = 0;
        }
        if (*(int*)(recorder + 51260) != 0)
        {
            QSR_DestroyList(*(int*)(recorder + 51260));
            *(int*)(recorder + 51260) = 0;
        }
        // The flag at 51274 marks the debug pair as set up; the entity at 51604 is ended before
        // the stream pointer at 51600.
        if (*(recorder + 51274) != 0)
        {
            TerminateDebugEntity((s_DebugEntity*)(recorder + 51604));
            TerminateDebugStream((s_DebugStream**)(recorder + 51600));
            *(int*)(recorder + 51600) = 0;
            *(sbyte*)(recorder + 51274) = 0;
        }
        // After this block, flag bytes 51276 to 51283 are also cleared, whatever state they held.
        if (*(recorder + 51273) != 0)
        {
            DebugTerminateOnce();
            *(sbyte*)(recorder + 51273) = 0;
        }
        *(sbyte*)(recorder + 51276) = 0;
        *(sbyte*)(recorder + 51277) = 0;
        *(sbyte*)(recorder + 51278) = 0;
        *(sbyte*)(recorder + 51279) = 0;
        *(sbyte*)(recorder + 51280) = 0;
        *(sbyte*)(recorder + 51283) = 0;
        *(sbyte*)(recorder + 51282) = 0;
        *(sbyte*)(recorder + 51281) = 0;
        return;
    }

    internal static unsafe void OnceInstanceOnlyPerProcess(CqRecorder* pThis)
    {
        // Two handle slots, released with the ids 204 and 210 respectively.
        int* firstHandle = (int*)((byte*)pThis + 51312);
        int* secondHandle = (int*)((byte*)pThis + 51596);
        // Each slot is zeroed after release, so a second call releases nothing.
        if (0 != *firstHandle) { ReleaseRecorderHandle(pThis, 204u, *firstHandle); *firstHandle = 0; }
        if (0 != *secondHandle) { ReleaseRecorderHandle(pThis, 210u, *secondHandle); *secondHandle = 0; }
        return;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool QSS_GetModuleDirectories(sbyte* szValnebexDirPath, uint nValnebexDirBufSize, sbyte* szLorraVelDllPath, uint nLorraVelDllBufSize)
    {
        // When the path cannot be read, szValnebexDirPath is left untouched.
        if (0 == QSR_ReadValnebexServerPath(szLorraVelDllPath, nLorraVelDllBufSize))
        {
            return false;
        }
        int kSlash; kSlash = '\\';
        {
            int slashCount; slashCount = 0;
            // Scans backwards for the third backslash from the end; index 0 is never tested. For
            // "C:\a\b\c\d.dll" the backslashes at 8, 6 and 4 are counted, so "C:\a\" (5 chars) is
            // copied.
            for (uint i = ((strlen(szLorraVelDllPath)) - 1); i > 0; i--)
            {
                if ((*(sbyte*)((szLorraVelDllPath + i))) == kSlash)
                {
                    if (++slashCount == 3)
                    {
                        // The buffer must hold i + 1 characters plus the terminator, so it must be
                        // larger than i + 1.
                        if (nValnebexDirBufSize <= (i + 1))
                        {
                            return false;
                        }
                        memcpy((void*)szValnebexDirPath, (void*)szLorraVelDllPath, i + 1);
                        (*(sbyte*)((szValnebexDirPath + (i + 1)))) = ((sbyte)0);
                        return true;
                    }
                }

            }
        }
        // Reached when fewer than three backslashes follow index 0.
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TerminateLoadVSSMemoryOnce(CqRecorder* pThis, sbyte* pszQsnetDllPath, e_QS_SiteSubType eLocalSubType, byte* ipMe, sbyte* pszApplicationName, [MarshalAs(UnmanagedType.U1)] bool checkDirectories, sbyte* szWorkingDirectoryName, [MarshalAs(UnmanagedType.U1)] bool bDisplayMessageBoxes)
    {
        // Forwards to the full overload with a null nucleus address.
        return TerminateLoadVSSMemoryOnce(pThis, pszQsnetDllPath, eLocalSubType, ipMe, null, pszApplicationName, checkDirectories, szWorkingDirectoryName, bDisplayMessageBoxes);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LoadVSSMemoryOnce(CqRecorder* pThis, sbyte* pszQsnetDllPath, e_QS_SiteSubType eLocalSubType, byte* ipMe, byte* ipNucleus, sbyte* pszApplicationName, [MarshalAs(UnmanagedType.U1)] bool checkDirectories, sbyte* szWorkingDirectoryName, [MarshalAs(UnmanagedType.U1)] bool bDisplayMessageBoxes)
    {
        return TerminateLoadVSSMemoryOnce(pThis, pszQsnetDllPath, eLocalSubType, ipMe, ipNucleus, pszApplicationName, checkDirectories, szWorkingDirectoryName, bDisplayMessageBoxes);
    }

    internal static unsafe s_QS_Session* Get_pSession_From_CqRecorder(CqRecorder* pThis)
    {
        // The session pointer is stored at offset 4.
        s_QS_Session* rvalue; rvalue = *(s_QS_Session**)((byte*)pThis + 4);
        return rvalue;
    }
    internal static unsafe int pFindIndexCallbackMoreInfo(void* pItem, void* pKey)
    {
        int rvalue;
        s_ContextNode* node_pointer; node_pointer = (s_ContextNode*)(pItem);
        // Matches when the first int equals the key and the int at offset 16 is not 2; the
        // local-port callback requires it to be 2, so a node matches at most one of the two.
        if ((uint)((*(int*)node_pointer)) == (uint)pKey && *(int*)((byte*)node_pointer + 16) != 2)
        {
            rvalue = 0;// Location found.

        }
        else
        {
            rvalue = 1;// Location not found.

        }
        return rvalue;
    }

    internal static unsafe int pFindIndexCallbackRemotePort(void* pItem, void* pKey)
    {
        int rvalue;
        // Compares the key only with the int at offset 12.
        if ((uint)pKey == (uint)((*(int*)((byte*)pItem + 12))))
        {
            rvalue = 0;// Location found.

        }
        else
        {
            rvalue = 1;// Location not found.

        }
        return rvalue;
    }

    internal static unsafe int pFindIndexCallbackLocalPort(void* pItem, void* pKey)
    {
        int rvalue;
        s_ContextNode* node_pointer; node_pointer = (s_ContextNode*)(pItem);
        if ((uint)((*(int*)node_pointer)) == (uint)pKey && *(int*)((byte*)node_pointer + 16) == 2)
        {
            rvalue = 0;// Location found.

        }
        else
        {
            rvalue = 1;// Location not found.

        }
        return rvalue;
    }

    internal static unsafe s_LockThisInformation* Get_LockThis_From_ptrToCqRecorder(CqRecorder* pThis)
    {
        // Reads the same slot that TerminateOnceOkResult passes to TerminateLockThis and then
        // zeroes, so this returns null after termination.
        s_LockThisInformation* rvalue; rvalue = *(s_LockThisInformation**)((byte*)pThis + 51268);
        return rvalue;
    }
    internal static unsafe uint Get_UInt32MaxValue(CqRecorder* pThis)
    {
        // pThis is not used; the result is always 0xFFFFFFFF.
        const uint UInt32MaxValue = 0xFFFFFFFF;
        return UInt32MaxValue;
    }

    internal static unsafe byte* Get_Ptr_To_Quality_From_ptr_VideoFormat(CqRecorder* pThis)
    {
        byte* p_to_quality;
        p_to_quality = (byte*)pThis + 51324;
        return p_to_quality;
    }

    internal static unsafe s_QS_MoreInfoNucleusStateChanged* Get_NucleusInfo_From_cqRecorder(CqRecorder* pThis)
    {
        s_QS_MoreInfoNucleusStateChanged* rvalue;
        // Two zero ints at 51316 and 51320 mean no nucleus info; otherwise the returned pointer
        // points into the recorder itself.
        if (*(int*)((byte*)pThis + 51316) == 0 && *(int*)((byte*)pThis + 51320) == 0)
        {
            rvalue = null;
        }
        else
        {
            rvalue = (s_QS_MoreInfoNucleusStateChanged*)((byte*)pThis + 51316);
        }
        return rvalue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Log_Message_To_DbgView(CqRecorder* pThis, s_QS_MSG* Msg)
    {
        // The message id is the first int of the message; only the listed ids return true.
        switch ((uint)((*(int*)Msg)))
        {
            case 204:
            case 211:
            case 313:
            case 316:
            case 439:
            case 448:
            case 2360:
            case 8003:
            case 8004:
            case 8005:
            case 8061:
            case 10010:
            case 10030:
            case 10130:
            case 10300:
            case 10410:
            case 10411:
            case 10500:
            case 10800:
            case 10900:
            case 11004:
            case 13000:
                {
                    return true;
                }
            default:
                {
                    return false;
                }
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Log_Message_Status_To_DbgView(CqRecorder* pThis, s_QS_MSG* Msg)
    {
        // None of these ids appears in the list in Log_Message_To_DbgView.
        switch ((uint)((*(int*)Msg)))
        {
            case 213:
            case 2120:
            case 10000:
            case 10006:
            case 10009:
            case 10202:
            case 10203:
            case 10204:
            case 10209:
            case 10210:
            case 10212:
            case 10215:
            case 10216:
            case 14000:
                {
                    return true;
                }
            default:
                {
                    return false;
                }
        }
    }

    internal static unsafe s_DebugStream* Get_pDebugStream_From_CqRecorder(CqRecorder* pThis)
    {
        s_DebugStream* rvalue; rvalue = *(s_DebugStream**)((byte*)pThis + 51600);
        return rvalue;
    }

    internal static unsafe void SetHandle(s_QS_WaitHandle* handle)
    {
        SetEvent(*(int*)((byte*)handle + 4));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ResetHandle(s_QS_WaitHandle* handle)
    {
        int result;
        // Only a return value of exactly 1 from ResetEvent counts as success.
        if (ResetEvent(*(int*)((byte*)handle + 4)) == 1)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        bool bResult; bResult = result != 0;
        return bResult;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TimedWaitHandle(s_QS_WaitHandle* handle, uint milSeconds)
    {
        bool result;
        // Only WAIT_OBJECT_0 (0) gives true; a timeout, an abandoned wait or a failure gives
        // false.
        if (((uint)0) == WaitForSingleObject(*(int*)((byte*)handle + 4), milSeconds))
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    internal static unsafe uint LoadStaticLibrary(sbyte* pathToLib)
    {
        uint retValue = LoadLibraryA(pathToLib);

        if (retValue != 0)
        {
            // Runs only for a loaded module, so the DLL stops receiving thread attach and detach
            // notifications.
            DisableThreadLibraryCalls(retValue);
        }

        return
            retValue;
    }

    internal static unsafe void QS_LoadDLLFunctions2(CqRecorder* pThis)
    {
        // Both loaders use the module handle at 51308, the slot TerminateOnceOkResult unloads, so
        // the DLL must already be loaded.
        QS_LoadDLLFunctions(*(int*)((byte*)pThis + 51308));
        QSI_LoadFunctions(*(int*)((byte*)pThis + 51308));
        return;
    }

    internal static unsafe void Action_Enter(CqRecorder* pThis, sbyte* pszDescription)
    {
        int* pActionCount = (int*)((byte*)pThis + 51224);
        Get_SignalUpdated(pThis, pszDescription);
        // The counter goes on past 50 but only depths 0 to 49 are stored; depth 3 writes at offset
        // 20 + 3 × 1024 = 3092. strncpy leaves no terminator when the description is 1024 bytes or
        // longer.
        if ((uint)(*pActionCount) < 50)
        {
            strncpy((sbyte*)((byte*)pThis + 20 + *pActionCount * 1024), pszDescription, 1024u);
        }

        (*pActionCount)++;
        return;
    }

    internal static unsafe void Action_Leave(CqRecorder* pThis, sbyte* pszDescription)
    {
        (*(int*)((byte*)pThis + 51224))--;
        // The depth is lowered before the signal, and the stored description is left in place.
        Get_SignalUpdated(pThis, pszDescription);
        return;
    }

    internal static unsafe void Action_Update(CqRecorder* pThis, sbyte* pszDescription)
    {
        Get_SignalUpdated(pThis, pszDescription);
        return;
    }

    internal static unsafe int GetMessageText(CqRecorder* pThis, uint nMsgID, sbyte* lpszBuf, int nBufSize)
    {
        // Always returns 0 and writes nothing to lpszBuf.
        int nBufferBytes; nBufferBytes = 0;
        return nBufferBytes;
    }

    internal static unsafe void ReportResult(CqRecorder* pThis, e_CQ_RESULT result)
    {
        return;
    }
}
#endregion
