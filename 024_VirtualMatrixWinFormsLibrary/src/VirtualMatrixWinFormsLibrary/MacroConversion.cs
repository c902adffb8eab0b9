/*
 * Turns the managed command list into a native array of 12-byte command records, each pointing to
 * a data block of its own filled at fixed byte offsets. CommandsToNative sizes and allocates the
 * array, then walks the commands in order, with NewCommand claiming the next slot and its block.
 * PutPresetOrAuxiliary fills the shared preset and auxiliary layout. The result is false when any
 * command was of no known kind, but the array is still complete.
 */
using System.Collections;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The macro editor's command list to the SDK's native commands, the reverse of
	/// Module1.PLAYLIST_FromLorraVelNative and at its offsets: a preset or auxiliary of a display's
	/// device goes as a command of its own just before that display. The blocks come from the SDK's
	/// allocator; QsApi.Macro_FreeCommands gives them back.
	/// </summary>
	internal static class MacroConversion
	{
		/// <summary>
		/// Size of one command record: type at offset 0, data pointer at offset 8.
		/// </summary>
		private const int CommandSize = 12;
		private const int DisplayOnMonitorSize = 1460;

		public static unsafe bool CommandsToNative(ArrayList commands, s_QS_MacroCmd** ppCommands, uint* pnCommands)
		{
			// Each command takes one slot, and Module1.GetCountOfDispalyOnMonitor adds slots for
			// the extra records. The slots written through j must match this total.
			uint nCommands = (uint)commands.Count + Module1.GetCountOfDispalyOnMonitor(commands);
			byte* pCommands = (byte*)NativeArena.Alloc((int)nCommands * CommandSize);
			*ppCommands = (s_QS_MacroCmd*)pCommands;
			*pnCommands = nCommands;
			bool bAllConverted = true;
			int j = 0;
			foreach (MacroCmd command in commands)
			{
				MacroCmdPause pause = command as MacroCmdPause;
				MacroCmdRecordDisplayOnMonitor display = command as MacroCmdRecordDisplayOnMonitor;
				MacroCmdDisplayTextOnMonitor text = command as MacroCmdDisplayTextOnMonitor;
				byte* p;
				if (pause != null)
				{
					p = NewCommand(pCommands, j++, command.eType, 4);
					*(uint*)p = pause.nDuration;
				}
				else if (display != null && display.deviceList != null)
				{
					// Extra records come first, so they precede their display. For example, a
					// display of two devices where one has a preset writes a preset record and
					// then the display record, so j advances by 2.
					foreach (DisplayOnMonitor device in display.deviceList)
					{
						if (device.preset != null)
							PutPresetOrAuxiliary(NewCommand(pCommands, j++, e_QS_MacroCmdType.QS_MACROCMD_PRESET, 820), device.preset.devAddr, device.preset.nPreset, device.preset.strPresetName);
						if (device.auxiliary != null)
							PutPresetOrAuxiliary(NewCommand(pCommands, j++, e_QS_MacroCmdType.QS_MACROCMD_AUXILIARY, 820), device.auxiliary.devAddr, device.auxiliary.nAuxiliary, device.auxiliary.strAuxiliaryName);
					}
					// The 32-byte display block holds the duration, the device count and, at
					// offset 8, the device array pointer, followed by the alarm-text, blink and
					// position fields.
					p = NewCommand(pCommands, j++, command.eType, 32);
					*(uint*)p = display.nDuration;
					*(int*)(p + 4) = display.deviceList.Count;
					// One 1460-byte native record per device, in the order of deviceList.
					byte* pDevices = (byte*)NativeArena.Alloc(display.deviceList.Count * DisplayOnMonitorSize);
					*(int*)(p + 8) = (int)pDevices;
					for (int i = 0; i < display.deviceList.Count; i++)
						Module1.VirtualMatrixSiteProcessTransmitDataToNative_CopyFromManaged((DisplayOnMonitor)display.deviceList[i], (s_QS_DisplayOnMonitor*)(pDevices + i * DisplayOnMonitorSize));
					*(int*)(p + 12) = display.bDisplayAlarmText;
					*(uint*)(p + 16) = display.nAlarmTextDuration;
					*(int*)(p + 20) = display.bBlink;
					*(uint*)(p + 24) = display.nPositionX;
					*(uint*)(p + 28) = display.nPositionY;
				}
				else if (text != null)
				{
					p = NewCommand(pCommands, j++, command.eType, 836);
					*(uint*)p = text.nDuration;
					*(int*)(p + 4) = (int)text.monitorSite.eSiteType;
					*(uint*)(p + 8) = text.monitorSite.siteID.Part1;
					*(uint*)(p + 12) = text.monitorSite.siteID.Part2;
					// The IP is copied only when present, up to 16 bytes.
					for (int i = 0; text.monitorSite.ip != null && i < 16; i++)
						p[16 + i] = text.monitorSite.ip[i];
					VelverioStringTable.ConvertToCharArray(text.monitorSite.strSiteName ?? "", (sbyte*)(p + 32), 256u);
					Module1.CopyDeviceAddressToNative(text.monitorDevice.devAddr, (s_QS_DeviceAddress*)(p + 288));
					VelverioStringTable.ConvertToCharArray(text.monitorDevice.strDevName ?? "", (sbyte*)(p + 308), 256u);
					*(int*)(p + 564) = (int)text.eRect;
					VelverioStringTable.ConvertToCharArray(text.strText ?? "", (sbyte*)(p + 568), 256u);
					*(int*)(p + 824) = text.bBlink;
					*(uint*)(p + 828) = text.nPositionX;
					*(uint*)(p + 832) = text.nPositionY;
				}
				else
				{
					// A command of no known kind stays an empty record of its type.
					NewCommand(pCommands, j++, command.eType, 0);
					// The record keeps its type but gets no data pointer.
					bAllConverted = false;
				}
			}
			return bAllConverted;
		}

		/// <summary>Sets command j's type and gives it a zeroed data block of nSize bytes (none for 0).</summary>
		private static unsafe byte* NewCommand(byte* pCommands, int j, e_QS_MacroCmdType eType, int nSize)
		{
			// Slot j starts at j * 12 bytes.
			byte* pCommand = pCommands + j * CommandSize;
			*(int*)pCommand = (int)eType;
			byte* p = nSize == 0 ? null : (byte*)NativeArena.Alloc(nSize);
			*(int*)(pCommand + 8) = (int)p;
			return p;
		}

		private static unsafe void PutPresetOrAuxiliary(byte* p, DeviceAddress devAddr, int nNumber, string strName)
		{
			Module1.CopyDeviceAddressToNative(devAddr, (s_QS_DeviceAddress*)p);
			*(int*)(p + 560) = nNumber;
			// The name is written after the address and number, limited to 256 chars.
			VelverioStringTable.ConvertToCharArray(strName ?? "", (sbyte*)(p + 564), 256u);
		}
	}
}
