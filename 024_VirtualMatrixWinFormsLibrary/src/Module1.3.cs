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
    /// Converts a native array of macro commands into managed playlist entries, in order. Preset
    /// and auxiliary commands add no entry of their own; they collect in pending lists that the
    /// next record or display-on-monitor command attaches to its matching source devices.
    /// </summary>
    internal static unsafe System.Collections.ArrayList PLAYLIST_FromLorraVelNative(s_QS_MacroCmd* pCommands, uint nCommands)
    {
        const int MacroCmdSize = 12;
        const int DisplayOnMonitorSize = 1460;
        System.Collections.ArrayList PlayList = null;
        System.Collections.ArrayList PresetList = null;
        System.Collections.ArrayList AuxList = null;
        MacroCmdRecordDisplayOnMonitor recordCommand = null;
        MacroCmdPause pause = null;
        DisplayOnMonitor display = null;
        Preset preset = null;
        Auxiliary auxiliary = null;
        MacroCmdDisplayTextOnMonitor display_message_command = null;

        // A null array with a positive count yields null. A null array with a zero count yields an
        // empty list, because the loop never runs.
        if (pCommands == null && nCommands > 0)
        {
            return
                null;
        }

        PlayList = new System.Collections.ArrayList();

        PresetList = null;
        AuxList = null;

        for (uint j = 0; j < nCommands; j++)
        {
            // Each command record is 12 bytes: the type as an int at offset 0 and a pointer to its
            // payload at offset 8. For example, command 3 starts at byte 36 of the array.
            byte* command = (byte*)pCommands + j * MacroCmdSize;
            int eType = *(int*)command;
            byte* p = *(byte**)(command + 8);

            switch ((e_QS_MacroCmdType)eType)
            {
                case e_QS_MacroCmdType.QS_MACROCMD_PAUSE:
                    pause = new MacroCmdPause();
                    pause.nDuration = (uint)(*(int*)p);
                    PlayList.Add(pause);
                    // Any command other than a preset or auxiliary discards the pending lists, so
                    // presets and auxiliaries only reach a display when they come right before it.
                    PresetList = null;
                    AuxList = null;
                    break;
                case e_QS_MacroCmdType.QS_MACROCMD_PRESET:
                    preset = new Preset();
                    // The list is created lazily. Null therefore means no preset has been seen
                    // since the last reset, and the lookup below receives null in that case.
                    if (PresetList == null)
                    {
                        PresetList = new System.Collections.ArrayList();
                    }
                    CopyfromDeviceAddressNative(preset.devAddr, (s_QS_DeviceAddress*)p);
                    // The payload starts with a device address; the number sits at offset 560 and
                    // a null-terminated ANSI name at offset 564.
                    preset.nPreset = *(int*)(p + 560);
                    preset.strPresetName = new String((sbyte*)(p + 564));
                    PresetList.Add(preset);
                    break;
                case e_QS_MacroCmdType.QS_MACROCMD_AUXILIARY:
                    auxiliary = new Auxiliary();
                    if (AuxList == null)
                    {
                        AuxList = new System.Collections.ArrayList();
                    }
                    CopyfromDeviceAddressNative(auxiliary.devAddr, (s_QS_DeviceAddress*)p);
                    auxiliary.nAuxiliary = *(int*)(p + 560);
                    auxiliary.strAuxiliaryName = new String((sbyte*)(p + 564));
                    AuxList.Add(auxiliary);
                    break;
                case e_QS_MacroCmdType.QS_MACROCMD_RECORD:
                    {
                        recordCommand = new MacroCmdRecordDisplayOnMonitor(e_QS_MacroCmdType.QS_MACROCMD_RECORD);
                        recordCommand.nDuration = (uint)(*(int*)p);
                        recordCommand.bDisplayAlarmText = *(int*)(p + 12);
                        // The text fields are read only when alarm text is shown; otherwise they
                        // are zeroed, so stale payload bytes never reach the managed object.
                        if (recordCommand.bDisplayAlarmText != 0)
                        {
                            recordCommand.nAlarmTextDuration = (uint)(*(int*)(p + 16));
                            recordCommand.bBlink = *(int*)(p + 20);
                            recordCommand.nPositionX = (uint)(*(int*)(p + 24));
                            recordCommand.nPositionY = (uint)(*(int*)(p + 28));
                        }
                        else
                        {
                            recordCommand.nAlarmTextDuration = 0;
                            recordCommand.bBlink = 0;
                            recordCommand.nPositionX = 0;
                            recordCommand.nPositionY = 0;
                        }
                        recordCommand.deviceList = new ArrayList();
                        // The device count is the int at offset 4, and the array pointer is at
                        // offset 8. Each element is 1460 bytes, so element 2 starts 2920 bytes in.
                        for (uint i = 0; i < (uint)(*(int*)(p + 4)); i++)
                        {
                            display = Convert_FromLorraVelNative_toVirtualMatrixRxPlus((s_QS_DisplayOnMonitor*)(*(byte**)(p + 8) + i * DisplayOnMonitorSize));
                            // A display that fails to convert is dropped, so the list may be
                            // shorter than the native count.
                            if (display != null)
                            {
                                // When several presets or auxiliaries match the same device, the
                                // find helpers decide which one wins. An unmatched display keeps
                                // whatever preset or auxiliary it already had.
                                preset = Find_Preset_By_SourceDevice(PresetList, display.sourceDevice.devAddr);
                                auxiliary = Find_Auxiliary_By_SourceDevice(AuxList, display.sourceDevice.devAddr);
                                if (preset != null)
                                {
                                    display.preset = preset;
                                }
                                if (auxiliary != null)
                                {
                                    display.auxiliary = auxiliary;
                                }
                                recordCommand.deviceList.Add(display);
                            }
                        }
                        PlayList.Add(recordCommand);
                        PresetList = null;
                        AuxList = null;
                        break;
                    }

                // This mirrors the record case field for field, apart from the command type passed
                // to the constructor.
                case e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR:
                    {
                        recordCommand = new MacroCmdRecordDisplayOnMonitor(e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR);
                        recordCommand.nDuration = (uint)(*(int*)p);
                        recordCommand.bDisplayAlarmText = *(int*)(p + 12);
                        if (recordCommand.bDisplayAlarmText != 0)
                        {
                            recordCommand.nAlarmTextDuration = (uint)(*(int*)(p + 16));
                            recordCommand.bBlink = *(int*)(p + 20);
                            recordCommand.nPositionX = (uint)(*(int*)(p + 24));
                            recordCommand.nPositionY = (uint)(*(int*)(p + 28));
                        }
                        else
                        {
                            recordCommand.nAlarmTextDuration = 0;
                            recordCommand.bBlink = 0;
                            recordCommand.nPositionX = 0;
                            recordCommand.nPositionY = 0;
                        }
                        recordCommand.deviceList = new ArrayList();
                        for (uint i = 0; i < (uint)(*(int*)(p + 4)); i++)
                        {
                            display = Convert_FromLorraVelNative_toVirtualMatrixRxPlus((s_QS_DisplayOnMonitor*)(*(byte**)(p + 8) + i * DisplayOnMonitorSize));
                            if (display != null)
                            {
                                if (display != null)
                                {
                                    preset = Find_Preset_By_SourceDevice(PresetList, display.sourceDevice.devAddr);
                                    auxiliary = Find_Auxiliary_By_SourceDevice(AuxList, display.sourceDevice.devAddr);
                                    if (preset != null)
                                    {
                                        display.preset = preset;
                                    }
                                    if (auxiliary != null)
                                    {
                                        display.auxiliary = auxiliary;
                                    }
                                    recordCommand.deviceList.Add(display);
                                }
                            }
                        }
                        PlayList.Add(recordCommand);
                        PresetList = null;
                        AuxList = null;
                        break;
                    }

                case e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR:
                    {
                        display_message_command = new MacroCmdDisplayTextOnMonitor(e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR);
                        display_message_command.nDuration = (uint)(*(int*)p);
                        // This payload does not start with a device address. The monitor site
                        // comes first: type at 4, ID parts at 8 and 12, a 16-byte IP at 16 and its
                        // name at 32. The monitor device follows, with its address at 288 and its
                        // name at 308.
                        display_message_command.monitorSite.eSiteType = (e_QS_SiteType)(*(int*)(p + 4));
                        display_message_command.monitorSite.ip = new byte[16];
                        System.Runtime.InteropServices.Marshal.Copy(new IntPtr(p + 16), display_message_command.monitorSite.ip, 0, 16);
                        display_message_command.monitorSite.siteID.Part1 = (uint)(*(int*)(p + 8));
                        display_message_command.monitorSite.siteID.Part2 = (uint)(*(int*)(p + 12));
                        display_message_command.monitorSite.strSiteName = new String((sbyte*)(p + 32));

                        display_message_command.monitorDevice.strDevName = new String((sbyte*)(p + 308));
                        CopyfromDeviceAddressNative(display_message_command.monitorDevice.devAddr, (s_QS_DeviceAddress*)(p + 288));

                        // The text at offset 568 lies between the rectangle at 564 and the blink
                        // flag at 824, which leaves at most 256 bytes for it.
                        display_message_command.eRect = (e_QS_MonitorRect)(*(int*)(p + 564));
                        display_message_command.bBlink = *(int*)(p + 824);
                        display_message_command.nPositionX = (uint)(*(int*)(p + 828));
                        display_message_command.nPositionY = (uint)(*(int*)(p + 832));

                        display_message_command.strText = new String((sbyte*)(p + 568));

                        PlayList.Add(display_message_command);
                        PresetList = null;
                        AuxList = null;
                    }
                    break;

                // Unknown command types add nothing to the playlist but still clear the pending
                // lists, just as every other non-preset, non-auxiliary command does.
                default:
                    PresetList = null;
                    AuxList = null;
                    break;
            }
        }
        return
            PlayList;
    }

    /// <summary>
    /// Writes one managed display request into a native s_QS_DisplayOnMonitor of 1460 bytes. It
    /// returns false, writing nothing, if either argument is null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VirtualMatrixSiteProcessTransmitDataToNative_CopyFromManaged(DisplayOnMonitor displayOnMonitor, s_QS_DisplayOnMonitor* pDisplayOnMonitor)
    {
        // These are byte offsets of the nested site and device blocks. Within a site the type is
        // at 0, the ID at 4 and 8, the IP at 12 and the name at 28.
        const int TxSite = 0;
        const int SourceDevice = 284;
        const int AssistantSite = 560;
        const int MonitorSite = 844;
        const int MonitorDevice = 1128;
        const int SiteIdPart1 = 4;
        const int SiteIdPart2 = 8;
        const int SiteIp = 12;
        const int SiteName = 28;
        const int DeviceName = 20;

        if (displayOnMonitor == null)
        {
            return false;
        }
        if (pDisplayOnMonitor == null)
        {
            return false;
        }
        byte* target = (byte*)pDisplayOnMonitor;

        *(int*)(target + TxSite) = (int)displayOnMonitor.Tx.eSiteType;
        // A null IP or an empty name leaves those bytes as they were. The caller has to clear the
        // buffer first if zeros are expected there.
        if ((displayOnMonitor.Tx.ip != null))
        {
            System.Runtime.InteropServices.Marshal.Copy((displayOnMonitor.Tx.ip), 0, new IntPtr(target + TxSite + SiteIp), 16);
        }
        *(int*)(target + TxSite + SiteIdPart1) = (int)displayOnMonitor.Tx.siteID.Part1;
        *(int*)(target + TxSite + SiteIdPart2) = (int)displayOnMonitor.Tx.siteID.Part2;
        if (!String.IsNullOrEmpty(displayOnMonitor.Tx.strSiteName))
        {
            // Names are written into 256-byte fields; how the conversion handles longer strings is
            // up to ConvertToCharArray.
            VelverioStringTable.ConvertToCharArray(displayOnMonitor.Tx.strSiteName, (sbyte*)(target + TxSite + SiteName), 256u);
        }

        CopyFromDeviceAddressManaged(displayOnMonitor.sourceDevice.devAddr, (s_QS_DeviceAddress*)(target + SourceDevice));
        if (!String.IsNullOrEmpty(displayOnMonitor.sourceDevice.strDevName))
        {
            VelverioStringTable.ConvertToCharArray(displayOnMonitor.sourceDevice.strDevName, (sbyte*)(target + SourceDevice + DeviceName), 256u);
        }

        // The assistant site type is never written, unlike the Tx and monitor site types.
        if ((displayOnMonitor.Assistant.ip != null))
        {
            System.Runtime.InteropServices.Marshal.Copy((displayOnMonitor.Assistant.ip), 0, new IntPtr(target + AssistantSite + SiteIp), 16);
        }
        *(int*)(target + AssistantSite + SiteIdPart1) = (int)displayOnMonitor.Assistant.siteID.Part1;
        *(int*)(target + AssistantSite + SiteIdPart2) = (int)displayOnMonitor.Assistant.siteID.Part2;
        if (!String.IsNullOrEmpty(displayOnMonitor.Assistant.strSiteName))
        {
            VelverioStringTable.ConvertToCharArray(displayOnMonitor.Assistant.strSiteName, (sbyte*)(target + AssistantSite + SiteName), 256u);
        }

        *(int*)(target + MonitorSite) = (int)displayOnMonitor.monitorSite.eSiteType;
        if ((displayOnMonitor.monitorSite.ip != null))
        {
            System.Runtime.InteropServices.Marshal.Copy((displayOnMonitor.monitorSite.ip), 0, new IntPtr(target + MonitorSite + SiteIp), 16);
        }
        *(int*)(target + MonitorSite + SiteIdPart1) = (int)displayOnMonitor.monitorSite.siteID.Part1;
        *(int*)(target + MonitorSite + SiteIdPart2) = (int)displayOnMonitor.monitorSite.siteID.Part2;
        if (!String.IsNullOrEmpty(displayOnMonitor.monitorSite.strSiteName))
        {
            VelverioStringTable.ConvertToCharArray(displayOnMonitor.monitorSite.strSiteName, (sbyte*)(target + MonitorSite + SiteName), 256u);
        }

        CopyFromDeviceAddressManaged(displayOnMonitor.monitorDevice.devAddr, (s_QS_DeviceAddress*)(target + MonitorDevice));
        if (!String.IsNullOrEmpty(displayOnMonitor.monitorDevice.strDevName))
        {
            VelverioStringTable.ConvertToCharArray(displayOnMonitor.monitorDevice.strDevName, (sbyte*)(target + MonitorDevice + DeviceName), 256u);
        }

        *(int*)(target + 1404) = (int)displayOnMonitor.eRect;
        *(int*)(target + 1408) = 36;
        *(int*)(target + 1412) = (int)displayOnMonitor.videoFormat.dwQuality;
        *(int*)(target + 1416) = displayOnMonitor.videoFormat.bHaveSourceRect;
        *(int*)(target + 1432) = displayOnMonitor.videoFormat.sourceRect.Bottom;
        *(int*)(target + 1420) = displayOnMonitor.videoFormat.sourceRect.Left;
        *(int*)(target + 1428) = displayOnMonitor.videoFormat.sourceRect.Right;
        *(int*)(target + 1424) = displayOnMonitor.videoFormat.sourceRect.Top;
        *(int*)(target + 1436) = (int)displayOnMonitor.videoFormat.Mode;
        *(int*)(target + 1440) = (int)displayOnMonitor.videoFormat.eLowBandWidthType;

        *(int*)(target + 1444) = 16;
        *(int*)(target + 1448) = (int)displayOnMonitor.fpsRequest.Type;
        *(int*)(target + 1456) = (int)displayOnMonitor.fpsRequest.nMaxFps;
        *(int*)(target + 1452) = (int)displayOnMonitor.fpsRequest.nMinFps;

        return true;
    }

    /// <summary>
    /// Packs the rectangle into the low 16 bits and the mode into the high 16 bits. XP primary and
    /// single modes keep the rectangle alone. For example, mode 2 with rectangle 5 gives 0x20005.
    /// </summary>
    internal static e_QS_MonitorRect MonitorRect_MonitorMode_Bitwise(LorraVel.ManagedUtil.MQS_MonitorMode eMode, e_QS_MonitorRect eActualRect)
    {
        int valnebexNativeMonitorRect = 0;
        int lower16bits = 0; int upper16bits = 0;

        lower16bits = (int)eActualRect;
        upper16bits = (int)eMode;

        switch (eMode)
        {
            case LorraVel.ManagedUtil.MQS_MonitorMode.QC_MONITOR_MODE_XP_Primary:
            case LorraVel.ManagedUtil.MQS_MonitorMode.QC_MONITOR_MODE_XP_Single:
                {
                    valnebexNativeMonitorRect = lower16bits;
                    break;
                }
            default:
                {
                    valnebexNativeMonitorRect = lower16bits;
                    // If the rectangle value does not fit in 16 bits, its upper bits are ORed
                    // together with the mode.
                    valnebexNativeMonitorRect = (valnebexNativeMonitorRect | (upper16bits << 16));
                    break;
                }
        }
        return ((e_QS_MonitorRect)valnebexNativeMonitorRect);

    }

    internal static unsafe s_QS_Site* Get_SitePtr_From_ContextNodePtr(CqxSiteItem* pHighSite)
    {
        s_QS_Site* sitePtr = (s_QS_Site*)((byte*)pHighSite + 1164);
        return sitePtr;
    }

    internal static unsafe void SetPlayBackControlCallbacks(CqxPtz* pPTZ, CqxPtz.IPtzInformation pInterface)
    {
        Set_cqxPTZ_CtrlObjPtr_From_cqxPTZ_HandleInput_ManagedInterface((qc*)((byte*)pPTZ + 1116), pInterface);
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe qc* Set_cqxPTZ_CtrlObjPtr_From_cqxPTZ_HandleInput_ManagedInterface(qc* pHandle, CqxPtz.IPtzInformation t)
    {
        // The int at the handle address is taken as a GCHandle value. Retargeting it makes the
        // existing handle refer to the new interface without allocating a new one.
        qc* rvalue;
        {
            IntPtr intptr = new IntPtr(*(int*)pHandle);
            GCHandle gc = (GCHandle)intptr;
            gc.Target = t;
        }
        rvalue = pHandle;
        return rvalue;
    }

    internal static unsafe s_QS_SiteID* Get_pSiteID_From_CqSite(CqSite* pSite)
    {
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
        uint result; result = GetCurrentDirectoryA(nBufferLength, lpBuffer);
        return result;
    }

    /// <summary>
    /// Shuts the recorder down: it releases the handles, lock, library, event, list and debug
    /// stream, clearing each field after use so that a second call skips work already done.
    /// </summary>
    internal static unsafe void TerminateOnceOkResult(CqRecorder* pThis)
    {
        byte* recorder = (byte*)pThis;
        OnceInstanceOnlyPerProcess(pThis);
        TerminateLockThis(*(int*)(recorder + 51268));
        *(int*)(recorder + 51268) = 0;
        // The byte at 51275 is passed as the unload flag and then cleared, whether or not a
        // library was loaded.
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
        // The debug entity is terminated before its stream, and the stream pointer is cleared
        // afterwards.
        if (*(recorder + 51274) != 0)
        {
            TerminateDebugEntity((s_DebugEntity*)(recorder + 51604));
            TerminateDebugStream((s_DebugStream**)(recorder + 51600));
            *(int*)(recorder + 51600) = 0;
            *(sbyte*)(recorder + 51274) = 0;
        }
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
        int* firstHandle = (int*)((byte*)pThis + 51312);
        int* secondHandle = (int*)((byte*)pThis + 51596);
        // Each handle is released under its own message ID and then zeroed, so a repeated call
        // does nothing.
        if (0 != *firstHandle) { ReleaseRecorderHandle(pThis, 204u, *firstHandle); *firstHandle = 0; }
        if (0 != *secondHandle) { ReleaseRecorderHandle(pThis, 210u, *secondHandle); *secondHandle = 0; }
        return;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool QSS_GetModuleDirectories(sbyte* szValnebexDirPath, uint nValnebexDirBufSize, sbyte* szLorraVelDllPath, uint nLorraVelDllBufSize)
    {
        // Finds the directory that sits three levels above the server DLL path. For C:\a\b\c\d.dll
        // the third backslash from the end comes after "a", which gives "C:\a\".
        if (0 == QSR_ReadValnebexServerPath(szLorraVelDllPath, nLorraVelDllBufSize))
        {
            return false;
        }
        int kSlash; kSlash = '\\';
        {
            int slashCount; slashCount = 0;
            // The loop stops before index 0, so a backslash in the first position is never
            // counted. An empty string would make the start index wrap to the unsigned maximum.
            for (uint i = ((strlen(szLorraVelDllPath)) - 1); i > 0; i--)
            {
                if ((*(sbyte*)((szLorraVelDllPath + i))) == kSlash)
                {
                    if (++slashCount == 3)
                    {
                        // The buffer needs i + 2 bytes for the copied prefix and its terminator;
                        // with fewer the call fails and nothing is written.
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
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TerminateLoadVSSMemoryOnce(CqRecorder* pThis, sbyte* pszQsnetDllPath, e_QS_SiteSubType eLocalSubType, byte* ipMe, sbyte* pszApplicationName, [MarshalAs(UnmanagedType.U1)] bool checkDirectories, sbyte* szWorkingDirectoryName, [MarshalAs(UnmanagedType.U1)] bool bDisplayMessageBoxes)
    {
        // This overload passes no nucleus IP.
        return TerminateLoadVSSMemoryOnce(pThis, pszQsnetDllPath, eLocalSubType, ipMe, null, pszApplicationName, checkDirectories, szWorkingDirectoryName, bDisplayMessageBoxes);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LoadVSSMemoryOnce(CqRecorder* pThis, sbyte* pszQsnetDllPath, e_QS_SiteSubType eLocalSubType, byte* ipMe, byte* ipNucleus, sbyte* pszApplicationName, [MarshalAs(UnmanagedType.U1)] bool checkDirectories, sbyte* szWorkingDirectoryName, [MarshalAs(UnmanagedType.U1)] bool bDisplayMessageBoxes)
    {
        return TerminateLoadVSSMemoryOnce(pThis, pszQsnetDllPath, eLocalSubType, ipMe, ipNucleus, pszApplicationName, checkDirectories, szWorkingDirectoryName, bDisplayMessageBoxes);
    }

    internal static unsafe s_QS_Session* Get_pSession_From_CqRecorder(CqRecorder* pThis)
    {
        s_QS_Session* rvalue; rvalue = *(s_QS_Session**)((byte*)pThis + 4);
        return rvalue;
    }
    internal static unsafe int pFindIndexCallbackMoreInfo(void* pItem, void* pKey)
    {
        int rvalue;
        s_ContextNode* node_pointer; node_pointer = (s_ContextNode*)(pItem);
        // A match needs an equal key and a type at offset 16 other than 2, which is the reverse of
        // the local-port callback. Zero means found, in the style of a comparison result.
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
        s_LockThisInformation* rvalue; rvalue = *(s_LockThisInformation**)((byte*)pThis + 51268);
        return rvalue;
    }
    internal static unsafe uint Get_UInt32MaxValue(CqRecorder* pThis)
    {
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
        // Null is returned when both words at 51316 and 51320 are zero, which marks nucleus info
        // as never received.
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
        // The message ID is the first int of the message. Only the IDs listed here are logged; all
        // others return false.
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
        // Only a ResetEvent result of exactly 1 counts as success.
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
        // Only WAIT_OBJECT_0 (0) counts as signalled; a timeout or a failure both give false.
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
            // DisableThreadLibraryCalls is called only on a successful load. It stops thread
            // attach and detach notifications to the library.
            DisableThreadLibraryCalls(retValue);
        }

        return
            retValue;
    }

    internal static unsafe void QS_LoadDLLFunctions2(CqRecorder* pThis)
    {
        QS_LoadDLLFunctions(*(int*)((byte*)pThis + 51308));
        QSI_LoadFunctions(*(int*)((byte*)pThis + 51308));
        return;
    }

    internal static unsafe void Action_Enter(CqRecorder* pThis, sbyte* pszDescription)
    {
        // Keeps a stack of up to 50 descriptions of 1024 bytes each, starting at offset 20. Deeper
        // entries still raise the count, but their text is not stored.
        int* pActionCount = (int*)((byte*)pThis + 51224);
        Get_SignalUpdated(pThis, pszDescription);
        if ((uint)(*pActionCount) < 50)
        {
            // strncpy does not null-terminate a description of 1024 bytes or more.
            strncpy((sbyte*)((byte*)pThis + 20 + *pActionCount * 1024), pszDescription, 1024u);
        }

        (*pActionCount)++;
        return;
    }

    internal static unsafe void Action_Leave(CqRecorder* pThis, sbyte* pszDescription)
    {
        (*(int*)((byte*)pThis + 51224))--;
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
        int nBufferBytes; nBufferBytes = 0;
        return nBufferBytes;
    }

    internal static unsafe void ReportResult(CqRecorder* pThis, e_CQ_RESULT result)
    {
        return;
    }
}
#endregion
