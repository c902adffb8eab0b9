/*
 * Converts macro commands between the SDK's native byte layout and the macro editor's managed
 * command objects, and supplies the labels and counts the editor shows for them.
 * PLAYLIST_FromLorraVelNative walks the native command array and collects preset and auxiliary
 * records in pending lists, which it attaches to the displays of the next record or
 * display-on-monitor command. CreateDisplayOnMonitor and CopyDeviceAddressFromNative read displays
 * and device addresses at fixed byte offsets, and
 * VirtualMatrixSiteProcessTransmitDataToNative_CopyFromManaged and CopyDeviceAddressToNative write
 * the same offsets back. A packed monitor rect keeps the mode in its upper 16 bits and the rect
 * number in its lower 16: MonitorRect_MonitorMode_Bitwise builds it, and QSR_GetModeIndex and
 * QSR_GetRectPN split it. PTZ requesters are kept in a static map from native pointer to listener,
 * so a requester must come from CreatePtzRequester before oul can use it.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;
using WinFormEx;

/// <summary>
/// The macro glue that 024's macro editor calls: native macro commands to the managed command list
/// and back, their labels, and the device and display records inside them (moved here from the
/// left-out Module1.RecorderInternals.cs and VirtualMatrixWinFormsLibrary/Module1.cs, whose other functions are
/// native STL glue); the SDK's monitor-rect helpers.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Returns null only when the array pointer is null but the count is nonzero; zero commands
    /// give an empty list. Preset and auxiliary commands never enter the play list. They wait in
    /// PresetList and AuxList until a record or display-on-monitor command looks up each display's
    /// source device in them, and every other command type empties the lists. For example, the
    /// sequence PRESET(cam A), AUX(cam B), RECORD(display of cam A) attaches the preset to that
    /// display and drops the auxiliary.
    /// </summary>
    internal static unsafe System.Collections.ArrayList PLAYLIST_FromLorraVelNative(s_QS_MacroCmd* pCommands, uint nCommands)
    {
        // DisplayOnMonitorSize is the stride of a record command's display array, and it matches
        // the writer below, whose last field sits at 1456 and takes 4 bytes, ending at 1460.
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

        // A null pointer with a zero count is accepted, because the loop then never dereferences
        // it.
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
            // Each command record is 12 bytes: the type as an int at offset 0 and a 32-bit pointer to
            // its payload at offset 8. For example, command 3 starts at byte 36 of the array.
            byte* command = (byte*)pCommands + j * MacroCmdSize;
            int eType = *(int*)command;
            // The payload address is read as a 4-byte value, as the 12-byte record with the
            // pointer at offset 8 implies, so this relies on native pointers being 32 bits wide.
            byte* p = (byte*)*(int*)(command + 8);

            switch ((e_QS_MacroCmdType)eType)
            {
                case e_QS_MacroCmdType.QS_MACROCMD_PAUSE:
                    pause = new MacroCmdPause();
                    pause.nDuration = (uint)(*(int*)p);
                    PlayList.Add(pause);
                    // A pause clears the pending presets and auxiliaries, so they do not reach
                    // displays that come after it.
                    PresetList = null;
                    AuxList = null;
                    break;
                case e_QS_MacroCmdType.QS_MACROCMD_PRESET:
                    preset = new Preset();
                    // The list is created only when a preset arrives, so FindPreset gets null when
                    // none came before the next display command.
                    if (PresetList == null)
                    {
                        PresetList = new System.Collections.ArrayList();
                    }
                    // A preset payload starts with a device address, has the preset number at 560
                    // and a zero-terminated name at 564. The auxiliary payload below uses the same
                    // layout.
                    CopyDeviceAddressFromNative(preset.devAddr, (s_QS_DeviceAddress*)p);
                    preset.nPreset = *(int*)(p + 560);
                    preset.strPresetName = new String((sbyte*)(p + 564));
                    // Several presets can pile up here. FindPreset returns the first one that
                    // matches a camera, so a later preset for the same camera is never attached.
                    PresetList.Add(preset);
                    break;
                case e_QS_MacroCmdType.QS_MACROCMD_AUXILIARY:
                    auxiliary = new Auxiliary();
                    if (AuxList == null)
                    {
                        AuxList = new System.Collections.ArrayList();
                    }
                    CopyDeviceAddressFromNative(auxiliary.devAddr, (s_QS_DeviceAddress*)p);
                    auxiliary.nAuxiliary = *(int*)(p + 560);
                    auxiliary.strAuxiliaryName = new String((sbyte*)(p + 564));
                    AuxList.Add(auxiliary);
                    break;
                case e_QS_MacroCmdType.QS_MACROCMD_RECORD:
                    {
                        // Record payload: duration at 0, display count at 4, the display array's
                        // address at 8 and the alarm-text flag at 12. The alarm-text duration,
                        // blink and X and Y position at 16 to 28 are read only when the flag is
                        // nonzero.
                        recordCommand = new MacroCmdRecordDisplayOnMonitor(e_QS_MacroCmdType.QS_MACROCMD_RECORD);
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
                            // With alarm text off, these fields are set to zero and whatever the
                            // native record holds at 16 to 28 is ignored.
                            recordCommand.nAlarmTextDuration = 0;
                            recordCommand.bBlink = 0;
                            recordCommand.nPositionX = 0;
                            recordCommand.nPositionY = 0;
                        }
                        recordCommand.deviceList = new ArrayList();
                        // The count is re-read from p + 4 on each pass. With a count of 3 and the
                        // array at address A, the displays are read at A, A + 1460 and A + 2920.
                        for (uint i = 0; i < (uint)(*(int*)(p + 4)); i++)
                        {
                            display = CreateDisplayOnMonitor((s_QS_DisplayOnMonitor*)((byte*)*(int*)(p + 8) + i * DisplayOnMonitorSize));
                            if (display != null)
                            {
                                // A display gets a preset or auxiliary only when all five address
                                // fields match. The device name and the site IP play no part in
                                // the match.
                                preset = FindPreset(PresetList, display.sourceDevice.devAddr);
                                auxiliary = FindAuxiliary(AuxList, display.sourceDevice.devAddr);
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
                        // Clearing the lists here means pending presets and auxiliaries apply to
                        // this one command only.
                        PresetList = null;
                        AuxList = null;
                        break;
                    }

                case e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR:
                    {
                        // Same payload layout and handling as the record case; only the command
                        // type passed to the constructor differs.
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
                            display = CreateDisplayOnMonitor((s_QS_DisplayOnMonitor*)((byte*)*(int*)(p + 8) + i * DisplayOnMonitorSize));
                            if (display != null)
                            {
                                if (display != null)
                                {
                                    preset = FindPreset(PresetList, display.sourceDevice.devAddr);
                                    auxiliary = FindAuxiliary(AuxList, display.sourceDevice.devAddr);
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
                        // Text payload: duration at 0, site type at 4, site ID parts at 8 and 12,
                        // a 16-byte IP at 16 and the site name at 32. The monitor device address
                        // is at 288 with its name at 308, then the rect at 564, the text at 568,
                        // blink at 824 and the X and Y position at 828 and 832.
                        display_message_command = new MacroCmdDisplayTextOnMonitor(e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR);
                        display_message_command.nDuration = (uint)(*(int*)p);
                        display_message_command.monitorSite.eSiteType = (e_QS_SiteType)(*(int*)(p + 4));
                        // The IP is always copied as 16 raw bytes, whatever the site type.
                        display_message_command.monitorSite.ip = new byte[16];
                        System.Runtime.InteropServices.Marshal.Copy(new IntPtr(p + 16), display_message_command.monitorSite.ip, 0, 16);
                        display_message_command.monitorSite.siteID.Part1 = (uint)(*(int*)(p + 8));
                        display_message_command.monitorSite.siteID.Part2 = (uint)(*(int*)(p + 12));
                        display_message_command.monitorSite.strSiteName = new String((sbyte*)(p + 32));

                        display_message_command.monitorDevice.strDevName = new String((sbyte*)(p + 308));
                        CopyDeviceAddressFromNative(display_message_command.monitorDevice.devAddr, (s_QS_DeviceAddress*)(p + 288));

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

                default:
                    // Unknown command types also clear the pending lists, so presets and
                    // auxiliaries reach a display only when nothing but other presets and
                    // auxiliaries stands between them and its command.
                    PresetList = null;
                    AuxList = null;
                    break;
            }
        }
        return
            PlayList;
    }

    /// <summary>
    /// Returns false and writes nothing if either argument is null. The record holds five blocks:
    /// the Tx site at 0, the source device at 284, the assistant site at 560, the monitor site at
    /// 844 and the monitor device at 1128. After them come the rect at 1404 and the video format at
    /// 1408 to 1440, with the source rect stored as left 1420, top 1424, right 1428 and bottom
    /// 1432, then the fps request at 1444 to 1456. The values 36 and 16 are written as given.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VirtualMatrixSiteProcessTransmitDataToNative_CopyFromManaged(DisplayOnMonitor displayOnMonitor, s_QS_DisplayOnMonitor* pDisplayOnMonitor)
    {
        const int TxSite = 0;
        const int SourceDevice = 284;
        const int AssistantSite = 560;
        const int MonitorSite = 844;
        const int MonitorDevice = 1128;
        // Offsets inside a site block: ID parts at 4 and 8, the IP at 12 and the name at 28. A
        // device's name sits 20 bytes into its block, after the 20-byte address.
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
        // A null IP leaves the record's 16 IP bytes as they were.
        if ((displayOnMonitor.Tx.ip != null))
        {
            System.Runtime.InteropServices.Marshal.Copy((displayOnMonitor.Tx.ip), 0, new IntPtr(target + TxSite + SiteIp), 16);
        }
        *(int*)(target + TxSite + SiteIdPart1) = (int)displayOnMonitor.Tx.siteID.Part1;
        *(int*)(target + TxSite + SiteIdPart2) = (int)displayOnMonitor.Tx.siteID.Part2;
        // A null or empty name writes nothing, so the bytes already in the record stay. A caller
        // that wants blank names must pass a cleared record. The 256 limit fits exactly: 28 + 256
        // = 284, where the source device begins.
        if (!String.IsNullOrEmpty(displayOnMonitor.Tx.strSiteName))
        {
            VelverioStringTable.ConvertToCharArray(displayOnMonitor.Tx.strSiteName, (sbyte*)(target + TxSite + SiteName), 256u);
        }

        CopyDeviceAddressToNative(displayOnMonitor.sourceDevice.devAddr, (s_QS_DeviceAddress*)(target + SourceDevice));
        if (!String.IsNullOrEmpty(displayOnMonitor.sourceDevice.strDevName))
        {
            // 284 + 20 + 256 = 560, where the assistant site begins, so a full-length device name
            // stops at the next block.
            VelverioStringTable.ConvertToCharArray(displayOnMonitor.sourceDevice.strDevName, (sbyte*)(target + SourceDevice + DeviceName), 256u);
        }

        *(int*)(target + AssistantSite) = (int)displayOnMonitor.Assistant.eSiteType;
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

        CopyDeviceAddressToNative(displayOnMonitor.monitorDevice.devAddr, (s_QS_DeviceAddress*)(target + MonitorDevice));
        if (!String.IsNullOrEmpty(displayOnMonitor.monitorDevice.strDevName))
        {
            // 1128 + 20 + 256 = 1404, the offset of the rect that follows.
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
    /// Modes 1xFULL and SINGLE return the rect unchanged. Every other mode is shifted into the
    /// upper 16 bits, so mode 3 with rect 2 gives (3 &lt;&lt; 16) | 2 = 196610. QSR_GetModeIndex
    /// and QSR_GetRectPN turn that back into 3 and 2.
    /// </summary>
    internal static e_QS_MonitorRect MonitorRect_MonitorMode_Bitwise(LorraVel.ManagedUtil.MQS_MonitorMode eMode, e_QS_MonitorRect eActualRect)
    {
        int valnebexNativeMonitorRect = 0;
        int lower16bits = 0; int upper16bits = 0;

        lower16bits = (int)eActualRect;
        upper16bits = (int)eMode;

        switch (eMode)
        {
            case LorraVel.ManagedUtil.MQS_MonitorMode.MQS_MONITOR_MODE_1xFULL:
            case LorraVel.ManagedUtil.MQS_MonitorMode.SINGLE:
                {
                    valnebexNativeMonitorRect = lower16bits;
                    break;
                }
            default:
                {
                    valnebexNativeMonitorRect = lower16bits;
                    valnebexNativeMonitorRect = (valnebexNativeMonitorRect | (upper16bits << 16));
                    break;
                }
        }
        return ((e_QS_MonitorRect)valnebexNativeMonitorRect);

    }


    /// <summary>
    /// Returns the localized label of a command type. The record label's doubled ampersand is
    /// reduced to a single one. The recall-preset types, and any type not listed, yield null.
    /// </summary>
    internal static string GetCmdSubTypeString(e_QS_MacroCmdType eCmdSubType)
    {
        string str = null;
        string str2 = null;
        switch (eCmdSubType)
        {
            case e_QS_MacroCmdType.QS_MACROCMD_PAUSE:
                return StringTable.LoadString("IDS_PAUSE");

            case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_WALL:
            case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_MAINMENU:
            case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_TIMER:
            case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_TOUCHPAD:
            case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_GROUP:
            case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_PECONSOLE:
                break;

            case e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR:
                return StringTable.LoadString("IDS_DISPLAY_ONMONITOR");

            case e_QS_MacroCmdType.QS_MACROCMD_RECORD:
                str2 = StringTable.LoadString("IDS_RECORD_DISPLAY_ONMONITOR");
                str = str2.Replace("&&", "&");
                return str;

            case e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR:
                return StringTable.LoadString("IDS_DISPLAY_TEXT_ONMONITOR");

            default:
                return null;
        }
        return null;
    }


    /// <summary>
    /// Splits the seconds into hours, minutes and seconds (0xe10 is 3600): 3725 gives 1, 2 and 5,
    /// shown as "01:02:05". Zero seconds shows the unlimited label instead. The "00" format sets
    /// only a minimum width, so 360000 seconds shows as "100:00:00". The duration label and a space
    /// always come first.
    /// </summary>
    internal static string GetDurationString(uint nSeconds)
    {
        int num2;
        int num4;
        string str = null;
        int num = (int)(nSeconds / 3600);
        int num3 = (int)((nSeconds - (num * 0xe10)) / 60);
        int num5 = (((int)nSeconds) - (num * 0xe10)) - (num3 * 60);
        if (((num == 0) && (num3 == 0)) && (num5 == 0))
        {
            str = StringTable.LoadString("IDS_UNLIMITED");
        }
        else
        {
            num2 = num3;
            num4 = num;
            str = num4.ToString("00") + ":" + num2.ToString("00") + ":" + num5.ToString("00");
        }
        return (StringTable.LoadString("IDS_DURATION") + " " + str);
    }


    /// <summary>
    /// Counts the presets and auxiliaries attached to the displays of record and display-on-monitor
    /// commands, not the displays themselves. A display that carries both adds 2, and one that
    /// carries neither adds nothing.
    /// </summary>
    internal static uint GetCountOfDispalyOnMonitor(ArrayList commands)
    {
        uint num = 0;
        IEnumerator enumerator = null;
        MacroCmdRecordDisplayOnMonitor monitor = null;
        IEnumerator enumerator2 = null;
        DisplayOnMonitor monitor2 = null;
        MacroCmd current = null;
        monitor = null;
        enumerator2 = null;
        monitor2 = null;
        num = 0;
        enumerator = commands.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                current = (MacroCmd)enumerator.Current;
                switch (current.eType)
                {
                    case e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR:
                    case e_QS_MacroCmdType.QS_MACROCMD_RECORD:
                        // A command whose type says record or display but whose object is some
                        // other class is skipped, not counted.
                        monitor = current as MacroCmdRecordDisplayOnMonitor;
                        if (monitor == null)
                        {
                            break;
                        }
                        enumerator2 = monitor.deviceList.GetEnumerator();
                        try
                        {
                            while (enumerator2.MoveNext())
                            {
                                monitor2 = (DisplayOnMonitor)enumerator2.Current;
                                if (monitor2.auxiliary != null)
                                {
                                    num++;
                                }
                                if (monitor2.preset != null)
                                {
                                    num++;
                                }
                            }
                        }
                        finally
                        {
                            IDisposable disposable = enumerator2 as IDisposable;
                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
        }
        finally
        {
            IDisposable disposable2 = enumerator as IDisposable;
            if (disposable2 != null)
            {
                disposable2.Dispose();
            }
        }
        return num;
    }


    /// <summary>
    /// Native device address layout: site type at 0, site ID parts at 4 and 8, device type at 12
    /// and device ID at 16. A null native pointer leaves devAddr unchanged.
    /// </summary>
    internal static unsafe void CopyDeviceAddressFromNative(DeviceAddress devAddr, s_QS_DeviceAddress* pDevAddr)
    {
        if (pDevAddr == null)
        {
            return;
        }
        byte* address = (byte*)pDevAddr;
        devAddr.deviceID = *(uint*)(address + 16);
        devAddr.eDeviceType = (e_QS_DeviceType)(*(int*)(address + 12));
        devAddr.siteID.Part1 = *(uint*)(address + 4);
        devAddr.siteID.Part2 = *(uint*)(address + 8);
        devAddr.eSiteType = (e_QS_SiteType)(*(int*)address);
    }


    /// <summary>
    /// Writes the same five fields at the same offsets that CopyDeviceAddressFromNative reads, and
    /// does nothing for a null pointer.
    /// </summary>
    internal static unsafe void CopyDeviceAddressToNative(DeviceAddress devAddr, s_QS_DeviceAddress* pDevAddr)
    {
        if (pDevAddr == null)
        {
            return;
        }
        byte* address = (byte*)pDevAddr;
        *(uint*)(address + 16) = devAddr.deviceID;
        *(int*)(address + 12) = (int)devAddr.eDeviceType;
        *(uint*)(address + 4) = devAddr.siteID.Part1;
        *(uint*)(address + 8) = devAddr.siteID.Part2;
        *(int*)address = (int)devAddr.eSiteType;
    }


    /// <summary>
    /// A linear search that returns the first entry matching on site ID, site type, device ID and
    /// device type. A null or empty list gives null.
    /// </summary>
    internal static Auxiliary FindAuxiliary(ArrayList auxList, DeviceAddress devAddr)
    {
        if ((auxList == null) || (auxList.Count == 0))
        {
            return null;
        }
        foreach (Auxiliary auxiliary in auxList)
        {
            if ((auxiliary.devAddr.siteID.Part1 == devAddr.siteID.Part1) && (auxiliary.devAddr.siteID.Part2 == devAddr.siteID.Part2) && (auxiliary.devAddr.eSiteType == devAddr.eSiteType) && (auxiliary.devAddr.deviceID == devAddr.deviceID) && (auxiliary.devAddr.eDeviceType == devAddr.eDeviceType))
            {
                return auxiliary;
            }
        }
        return null;
    }


    /// <summary>
    /// Same match as FindAuxiliary, over presets. Whichever preset was added first for a camera
    /// wins.
    /// </summary>
    internal static Preset FindPreset(ArrayList auxList, DeviceAddress devAddr)
    {
        if ((auxList == null) || (auxList.Count == 0))
        {
            return null;
        }
        foreach (Preset preset in auxList)
        {
            if ((preset.devAddr.siteID.Part1 == devAddr.siteID.Part1) && (preset.devAddr.siteID.Part2 == devAddr.siteID.Part2) && (preset.devAddr.eSiteType == devAddr.eSiteType) && (preset.devAddr.deviceID == devAddr.deviceID) && (preset.devAddr.eDeviceType == devAddr.eDeviceType))
            {
                return preset;
            }
        }
        return null;
    }


    /// <summary>
    /// Reads a 1460-byte native record. The source rect, stored as left, top, right and bottom,
    /// becomes X, Y, Width and Height: left 10, top 20, right 330 and bottom 260 give X 10, Y 20,
    /// Width 320 and Height 240. The values at 1408 and 1444 are not read, and names are read up to
    /// their terminating zero.
    /// </summary>
    internal static unsafe DisplayOnMonitor CreateDisplayOnMonitor(s_QS_DisplayOnMonitor* pDisplayOnMonitor)
    {
        if (pDisplayOnMonitor == null)
        {
            return null;
        }
        byte* data = (byte*)pDisplayOnMonitor;
        DisplayOnMonitor display = new DisplayOnMonitor();
        display.Tx.eSiteType = (e_QS_SiteType)(*(int*)data);
        display.Tx.ip = new byte[16];
        Marshal.Copy((IntPtr)(data + 12), display.Tx.ip, 0, 16);
        display.Tx.siteID.Part1 = *(uint*)(data + 4);
        display.Tx.siteID.Part2 = *(uint*)(data + 8);
        display.Tx.strSiteName = new string((sbyte*)(data + 28));
        CopyDeviceAddressFromNative(display.sourceDevice.devAddr, (s_QS_DeviceAddress*)(data + 284));
        display.sourceDevice.strDevName = new string((sbyte*)(data + 304));
        display.Assistant.eSiteType = (e_QS_SiteType)(*(int*)(data + 560));
        display.Assistant.ip = new byte[16];
        Marshal.Copy((IntPtr)(data + 572), display.Assistant.ip, 0, 16);
        display.Assistant.siteID.Part1 = *(uint*)(data + 564);
        display.Assistant.siteID.Part2 = *(uint*)(data + 568);
        display.Assistant.strSiteName = new string((sbyte*)(data + 588));
        display.monitorSite.eSiteType = (e_QS_SiteType)(*(int*)(data + 844));
        display.monitorSite.ip = new byte[16];
        Marshal.Copy((IntPtr)(data + 856), display.monitorSite.ip, 0, 16);
        display.monitorSite.siteID.Part1 = *(uint*)(data + 848);
        display.monitorSite.siteID.Part2 = *(uint*)(data + 852);
        display.monitorSite.strSiteName = new string((sbyte*)(data + 872));
        CopyDeviceAddressFromNative(display.monitorDevice.devAddr, (s_QS_DeviceAddress*)(data + 1128));
        display.monitorDevice.strDevName = new string((sbyte*)(data + 1148));
        display.eRect = (e_QS_MonitorRect)(*(int*)(data + 1404));
        display.videoFormat.dwQuality = *(uint*)(data + 1412);
        display.videoFormat.bHaveSourceRect = *(int*)(data + 1416);
        display.videoFormat.sourceRect.Height = *(int*)(data + 1432) - *(int*)(data + 1424);
        display.videoFormat.sourceRect.X = *(int*)(data + 1420);
        display.videoFormat.sourceRect.Width = *(int*)(data + 1428) - *(int*)(data + 1420);
        display.videoFormat.sourceRect.Y = *(int*)(data + 1424);
        display.videoFormat.Mode = *(uint*)(data + 1436);
        display.videoFormat.eLowBandWidthType = (e_QS_LowBandWidthType)(*(int*)(data + 1440));
        display.fpsRequest.nMaxFps = *(uint*)(data + 1456);
        display.fpsRequest.nMinFps = *(uint*)(data + 1452);
        display.fpsRequest.Type = *(uint*)(data + 1448);
        return display;
    }

    /// <summary>The SDK's split of a packed monitor rect: the mode in the upper 16 bits (0, single, for a rect alone).</summary>
    internal static MQS_MonitorMode QSR_GetModeIndex(e_QS_MonitorRect eRect)
    {
        // The cast to uint makes the shift logical, so 196610 gives mode 3. A rect packed without
        // a mode gives 0.
        return (MQS_MonitorMode)((uint)eRect >> 16);
    }

    /// <summary>The SDK's split of a packed monitor rect: the rect's number in the lower 16 bits.</summary>
    internal static e_QS_MonitorRect QSR_GetRectPN(e_QS_MonitorRect eRect)
    {
        // Keeps the low 16 bits, so 196610 gives rect 2.
        return (e_QS_MonitorRect)((uint)eRect & 0xFFFF);
    }

    /// <summary>Frees a device address that the SDK's allocator gave.</summary>
    internal static unsafe void QSR_FreeDevAddr(s_QS_DeviceAddress* p)
    {
        NativeArena.Free(p);
    }

    /// <summary>
    /// Maps each requester's native address to the listener that gets its PTZ replies. Every access
    /// locks the dictionary itself. An entry lives from CreatePtzRequester until
    /// DeletePtzRequester.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<IntPtr, CqxPtz.IPtzInformation> s_ptzListeners = new System.Collections.Generic.Dictionary<IntPtr, CqxPtz.IPtzInformation>();

    /// <summary>The macro editor's PTZ requester: an SDK PTZ object that answers a camera's presets and auxiliaries to its listener.</summary>
    internal static unsafe CqxPtz* CreatePtzRequester(CqRecorder* pRecorder, CqxPtz.IPtzInformation listener)
    {
        // The listener is registered under the new object's address, which is the key that oul and
        // DeletePtzRequester look up.
        CqxPtz* p = (CqxPtz*)QsApi.Device_Create(pRecorder, sizeof(CqxPtz));
        lock (s_ptzListeners) s_ptzListeners[(IntPtr)p] = listener;
        return p;
    }

    internal static unsafe void DeletePtzRequester(CqxPtz* p)
    {
        // The entry is removed before the object is released, so a later oul call on this pointer
        // finds no listener and returns eCQ_NOT_VALID.
        lock (s_ptzListeners) s_ptzListeners.Remove((IntPtr)p);
        QsApi.Release(p);
    }

    /// <summary>Asks for the PTZ information of the camera (the requester is opened on it first); the listener gets the reply.</summary>
    internal static unsafe e_CQ_RESULT oul(CqxPtz* p, s_QS_DeviceAddress* pDevAddr)
    {
        CqxPtz.IPtzInformation listener;
        // The listener is looked up once and captured by the callbacks below, so replies to a
        // request already sent still reach it.
        lock (s_ptzListeners) s_ptzListeners.TryGetValue((IntPtr)p, out listener);
        if (listener == null)
            return e_CQ_RESULT.eCQ_NOT_VALID;
        // Two steps: the requester is first activated on the camera, and only from that callback
        // is the PTZ information requested. If activation fails, the listener gets the
        // activation's result with no information. If activation succeeds but the information
        // request cannot be sent, the listener gets eCQ_ERROR.
        bool bSent = QsApi.Device_Activate(p, pDevAddr, (int)MQS_DeviceType.CAMERA, result =>
        {
            if (result != e_CQ_RESULT.eCQ_SUCCEED || !QsApi.Ptz_GetInformation(p, (r, pInfo) => listener.OnReplyGetPtzInformation(r, pInfo)))
                listener.OnReplyGetPtzInformation(result == e_CQ_RESULT.eCQ_SUCCEED ? e_CQ_RESULT.eCQ_ERROR : result, null);
        });
        // The return value only tells whether the activation request went out; the PTZ result
        // itself reaches the listener.
        return bSent ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_ERROR;
    }
}
