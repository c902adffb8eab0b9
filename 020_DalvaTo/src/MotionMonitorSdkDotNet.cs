/*
 * Turns native structures, read through raw pointers at fixed byte offsets, into managed classes,
 * and for several of them writes the managed values back into the same layout. The small builder
 * classes map native enums to managed ones by casting the underlying number. Nested records are
 * read either from a pointer to an embedded sub-structure or, for the network adapter and log
 * payloads, from an address held in a 32-bit field. The GetNative methods fill a buffer the caller
 * supplies, and several of them put the structure's byte size in its first int. Log records pick a
 * payload class from their type field, and the descriptor classes combine site, database and
 * device data behind Valid checks.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DalvaTo;

namespace DalvaTo
{
	/// <summary>
	/// Mirrors a native archive settings block with no size header: seven flags as 32-bit ints at
	/// offsets 0 through 24, a 32-byte user name buffer at 28 and a 16-byte password buffer at 60,
	/// for 76 bytes in all.
	/// </summary>
	public class MqsArchiveSettings
	{
		public bool useAdvancedMode;

		public bool useArchiveWizard;

		public bool checkDBAuthentication;

		public bool showAuthenticationMark;

		public bool startPlayingDataAutomatically;

		public bool userMustLogin;

		public bool loginAutomatically;

		public string userName;

		public string password;

		public unsafe MqsArchiveSettings(s_QS_ArchiveSettings* pSettings)
		{
			bool flag;
			// A flag reads as true for any nonzero int, so native values other than 0 and 1 still
			// become true, and GetNative writes them back as exactly 1.
			this.useAdvancedMode = *(int*)pSettings != 0;
			this.useArchiveWizard = *(int*)((byte*)pSettings + 4) != 0;
			this.checkDBAuthentication = *(int*)((byte*)pSettings + 8) != 0;
			this.showAuthenticationMark = *(int*)((byte*)pSettings + 12) != 0;
			this.startPlayingDataAutomatically = *(int*)((byte*)pSettings + 16) != 0;
			this.userMustLogin = *(int*)((byte*)pSettings + 20) != 0;
			if (*(int*)((byte*)pSettings + 24) != 0)
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
			this.loginAutomatically = flag;
			// The string constructor stops at the first zero byte, not at the end of the buffer,
			// so it relies on the native text being terminated inside the 32 bytes that end where
			// the password field starts.
			this.userName = new string((sbyte*)pSettings + 28);
			this.password = new string((sbyte*)pSettings + 60);
		}

		/// <summary>
		/// Writes every field to the same offset the constructor reads it from, so reading a block
		/// and then writing it back keeps the layout, with flags stored as 0 or 1.
		/// </summary>
		public unsafe void GetNative(s_QS_ArchiveSettings* pSettings)
		{
			*(int*)pSettings = (useAdvancedMode ? 1 : 0);
			*(int*)((byte*)pSettings + 4) = (useArchiveWizard ? 1 : 0);
			*(int*)((byte*)pSettings + 8) = (checkDBAuthentication ? 1 : 0);
			*(int*)((byte*)pSettings + 12) = (showAuthenticationMark ? 1 : 0);
			*(int*)((byte*)pSettings + 16) = (startPlayingDataAutomatically ? 1 : 0);
			*(int*)((byte*)pSettings + 20) = (userMustLogin ? 1 : 0);
			*(int*)((byte*)pSettings + 24) = (loginAutomatically ? 1 : 0);
			// The lengths 32 and 16 are the buffer sizes given by the layout: 60 - 28 = 32 for the
			// name, and the password takes bytes 60 to 76.
			Converter.GetNativeString(userName, (sbyte*)pSettings + 28, 32);
			Converter.GetNativeString(password, (sbyte*)pSettings + 60, 16);
		}
	}

	/// <summary>
	/// Every builder here converts by casting the underlying number with no range check, so a
	/// native value with no matching managed member passes through as an unnamed enum value and
	/// does not fail.
	/// </summary>
	public static class ArchivingStageBuilder
	{
		public static MqsArchivingStage ToManaged(e_QS_ArchiveStage v)
		{
			MqsArchivingStage result = (MqsArchivingStage)v;
			return (MqsArchivingStage)result;
		}

		public static e_QS_ArchiveStage ToNative(MqsArchivingStage v)
		{
			e_QS_ArchiveStage result = (e_QS_ArchiveStage)v;
			return (e_QS_ArchiveStage)result;
		}
	}

	/// <summary>
	/// A native cluster ID is 16 bytes: an 8-byte site ID made of two uints at 0 and 4, which
	/// MqsSiteID reads from the same pointer, then part1 at 8 and part2 at 12.
	/// </summary>
	public class MqsClusterID
	{
		public MqsSiteID creatorID;

		public uint part1;

		public uint part2;

		internal unsafe MqsClusterID(s_QS_ClusterID* pClusterID)
		{
			this.creatorID = new MqsSiteID((s_QS_SiteID*)pClusterID);
			this.part1 = (uint)*(int*)((byte*)pClusterID + 8);
			this.part2 = (uint)*(int*)((byte*)pClusterID + 12);
		}

		/// <summary>
		/// Writes creatorID's two parts directly instead of going through MqsSiteID, which gives
		/// the same 16-byte layout. creatorID must not be null.
		/// </summary>
		internal unsafe void GetNative(s_QS_ClusterID* pClusterID)
		{
			*(int*)pClusterID = (int)creatorID.part1;
			*(int*)((byte*)pClusterID + 4) = (int)creatorID.part2;
			*(int*)((byte*)pClusterID + 8) = (int)part1;
			*(int*)((byte*)pClusterID + 12) = (int)part2;
		}
	}

	/// <summary>
	/// Uses the same 16-byte layout as MqsClusterID and is read and written the same way, but it is
	/// tied to the native collection ID structure.
	/// </summary>
	public class MqsClusterCollectionID
	{
		public MqsSiteID creatorID;

		public uint part1;

		public uint part2;

		internal unsafe MqsClusterCollectionID(s_QS_ClusterCollectionID* pClusterCollectionID)
		{
			this.creatorID = new MqsSiteID((s_QS_SiteID*)pClusterCollectionID);
			this.part1 = (uint)*(int*)((byte*)pClusterCollectionID + 8);
			this.part2 = (uint)*(int*)((byte*)pClusterCollectionID + 12);
		}

		internal unsafe void GetNative(s_QS_ClusterCollectionID* pClusterCollectionID)
		{
			*(int*)pClusterCollectionID = (int)creatorID.part1;
			*(int*)((byte*)pClusterCollectionID + 4) = (int)creatorID.part2;
			*(int*)((byte*)pClusterCollectionID + 8) = (int)part1;
			*(int*)((byte*)pClusterCollectionID + 12) = (int)part2;
		}
	}

	internal static class ClusterTypeBuilder
	{
		public static MqsClusterType ToManaged(e_QS_ClusterType v)
		{
			MqsClusterType result = (MqsClusterType)v;
			return (MqsClusterType)result;
		}

		public static e_QS_ClusterType ToNative(MqsClusterType v)
		{
			e_QS_ClusterType result = (e_QS_ClusterType)v;
			return (e_QS_ClusterType)result;
		}
	}

	/// <summary>
	/// Read-only view of a collection: its 16-byte ID sits at offset 4 and ends at 20, its name
	/// buffer runs from 20 to 276 (256 bytes), and the cluster type int is at 276.
	/// </summary>
	public class MqsClusterCollection
	{
		public MqsClusterCollectionID collectionID;

		public string collectionName;

		public MqsClusterType collectionClusterType;

		internal unsafe MqsClusterCollection(s_QS_ClusterCollection* pCollection)
		{
			this.collectionID = new MqsClusterCollectionID((s_QS_ClusterCollectionID*)((byte*)pCollection + 4));
			this.collectionName = new string((sbyte*)pCollection + 20);
			this.collectionClusterType = ClusterTypeBuilder.ToManaged((e_QS_ClusterType)(*(int*)((byte*)pCollection + 276)));
		}
	}

	/// <summary>
	/// The native settings hold a size int at 0, a local flag at 4 and the 16-byte collection ID at
	/// 8, for 24 bytes in total. The constructor skips the size.
	/// </summary>
	public class MqsClusterSettings
	{
		public bool isCurrentCollectionFromLocal;

		public MqsClusterCollectionID currentCollectionID;

		internal unsafe MqsClusterSettings(s_QS_ClusterSettings* pSettings)
		{
			this.isCurrentCollectionFromLocal = *(int*)((byte*)pSettings + 4) != 0;
			this.currentCollectionID = new MqsClusterCollectionID((s_QS_ClusterCollectionID*)((byte*)pSettings + 8));
		}

		/// <summary>
		/// Keeps the collection ID reference it is given. GetNative later dereferences it, so it
		/// must not be null.
		/// </summary>
		public MqsClusterSettings(MqsClusterCollectionID curCollectionID, [MarshalAs(UnmanagedType.U1)] bool isLocal)
		{
			this.currentCollectionID = curCollectionID;
			this.isCurrentCollectionFromLocal = isLocal;
		}

		/// <summary>
		/// Writes the size 24 (8 + 16) first, then the flag as 0 or 1 at offset 4, then the
		/// collection ID over bytes 8 to 24.
		/// </summary>
		internal unsafe void GetNative(s_QS_ClusterSettings* pSettings)
		{
			*(int*)pSettings = 24;
			int num = (isCurrentCollectionFromLocal ? 1 : 0);
			*(int*)((byte*)pSettings + 4) = (byte)num;
			this.currentCollectionID.GetNative((s_QS_ClusterCollectionID*)((byte*)pSettings + 8));
		}
	}

	internal static class MapBitmapTypeBuilder
	{
		public static MqsMapBitmapType ToManaged(e_QS_MapBitmapType v)
		{
			MqsMapBitmapType result = (MqsMapBitmapType)v;
			return (MqsMapBitmapType)result;
		}

		public static e_QS_MapBitmapType ToNative(MqsMapBitmapType v)
		{
			e_QS_MapBitmapType result = (e_QS_MapBitmapType)v;
			return (e_QS_MapBitmapType)result;
		}
	}

	/// <summary>
	/// Device entry layout: a 20-byte device address at 4, which ends where DevName starts at 24,
	/// two 256-byte name buffers at 24 and 280, and four beam coordinates as uints at 536 to 548.
	/// </summary>
	public class MqsClusterItemDevice
	{
		public MqsDeviceAddress DevAddr;

		public string DevName;

		public string TxName;

		public uint BeamX1;

		public uint BeamY1;

		public uint BeamX2;

		public uint BeamY2;

		internal unsafe MqsClusterItemDevice(s_QS_ClusterItemDevice* pSettings)
		{
			this.DevAddr = new MqsDeviceAddress((s_QS_DeviceAddress*)((byte*)pSettings + 4));
			this.DevName = new string((sbyte*)pSettings + 24);
			this.TxName = new string((sbyte*)pSettings + 280);
			this.BeamX1 = (uint)*(int*)((byte*)pSettings + 536);
			this.BeamY1 = (uint)*(int*)((byte*)pSettings + 540);
			this.BeamX2 = (uint)*(int*)((byte*)pSettings + 544);
			this.BeamY2 = (uint)*(int*)((byte*)pSettings + 548);
		}
	}

	internal static class AdapterTypeBuilder
	{
		public static MqsAdapterType ToManaged(e_QS_AdapterType v)
		{
			MqsAdapterType result = (MqsAdapterType)v;
			return (MqsAdapterType)result;
		}

		public static e_QS_AdapterType ToNative(MqsAdapterType v)
		{
			e_QS_AdapterType result = (e_QS_AdapterType)v;
			return (e_QS_AdapterType)result;
		}
	}

	/// <summary>
	/// The adapter layout totals 364 bytes: size at 0, DHCP flag at 4, a 256-byte name at 8, type
	/// at 264, a 16-byte MAC buffer at 268 and five 16-byte address buffers from 284 to 364.
	/// </summary>
	public class MqsNetworkAdapter
	{
		public bool bDhcp;

		public string adapterName;

		public MqsAdapterType adapterType;

		public PhysicalAddress macAddress;

		public IPAddress ipLocalAddress;

		public IPAddress ipSubnetMask;

		public IPAddress ipGateway;

		public IPAddress ipPreferredDnsServer;

		public IPAddress ipAlternateDnsServer;

		internal unsafe MqsNetworkAdapter(s_QS_NetworkAdapter* pNetworkAdapter)
		{
			this.bDhcp = *(int*)((byte*)pNetworkAdapter + 4) != 0;
			this.adapterName = new string((sbyte*)pNetworkAdapter + 8);
			this.adapterType = AdapterTypeBuilder.ToManaged((e_QS_AdapterType)(*(int*)((byte*)pNetworkAdapter + 264)));
			this.macAddress = Converter.GetMacAddressFromBuf((byte*)pNetworkAdapter + 268, 16);
			// Each address field gets the IPAddress that Module1.mtm returns for a 16-byte buffer.
			// The buffers are 16 bytes apart, so the subnet mask is at 284 + 16 = 300.
			this.ipLocalAddress = Module1.mtm((byte*)pNetworkAdapter + 284, 16);
			this.ipSubnetMask = Module1.mtm((byte*)pNetworkAdapter + 300, 16);
			this.ipGateway = Module1.mtm((byte*)pNetworkAdapter + 316, 16);
			this.ipPreferredDnsServer = Module1.mtm((byte*)pNetworkAdapter + 332, 16);
			this.ipAlternateDnsServer = Module1.mtm((byte*)pNetworkAdapter + 348, 16);
		}

		/// <summary>
		/// Writes the size 364 first, which is where the last address buffer ends (348 + 16), then
		/// uses the same offsets the constructor reads.
		/// </summary>
		internal unsafe void GetNative(s_QS_NetworkAdapter* pNetworkAdapter)
		{
			*(int*)pNetworkAdapter = 364;
			*(int*)((byte*)pNetworkAdapter + 4) = (bDhcp ? 1 : 0);
			Converter.GetNativeString(this.adapterName, (sbyte*)pNetworkAdapter + 8, 256);
			*(int*)((byte*)pNetworkAdapter + 264) = (int)AdapterTypeBuilder.ToNative(this.adapterType);
			Converter.GetBufFromMacAddress(this.macAddress, (byte*)pNetworkAdapter + 268, 16);
			Module1.mtn(this.ipLocalAddress, (byte*)pNetworkAdapter + 284, 16);
			Module1.mtn(this.ipSubnetMask, (byte*)pNetworkAdapter + 300, 16);
			Module1.mtn(this.ipGateway, (byte*)pNetworkAdapter + 316, 16);
			Module1.mtn(this.ipPreferredDnsServer, (byte*)pNetworkAdapter + 332, 16);
			Module1.mtn(this.ipAlternateDnsServer, (byte*)pNetworkAdapter + 348, 16);
		}
	}

	/// <summary>
	/// Network settings layout: size at 0, a 256-byte computer name at 4, five flags at 260 to 276,
	/// two 16-byte nucleus addresses at 280 and 296, two 256-byte DNS names at 312 and 568, and at
	/// 824 a 32-bit value holding the address of a separate adapter structure, for 828 bytes.
	/// </summary>
	public class MqsNetworkSettings
	{
		public string localComputerName;

		public bool isMasterNucleusHere;

		public bool isBackupNucleusHere;

		public bool isMasterNucleusDnsUsed;

		public bool isBackupNucleusDnsUsed;

		public bool isTimeSynhcronizationWanted;

		public IPAddress masterNucleusIP;

		public IPAddress backupNucleusIP;

		public string masterNucleusDnsName;

		public string backupNucleusDnsName;

		public MqsNetworkAdapter adapterInfo;

		internal unsafe MqsNetworkSettings(s_QS_NetworkSettings* pNetworkSettings)
		{
			this.localComputerName = new string((sbyte*)pNetworkSettings + 4);
			this.isMasterNucleusHere = *(int*)((byte*)pNetworkSettings + 260) != 0;
			this.isBackupNucleusHere = *(int*)((byte*)pNetworkSettings + 264) != 0;
			this.isMasterNucleusDnsUsed = *(int*)((byte*)pNetworkSettings + 268) != 0;
			bool flag;
			if (*(int*)((byte*)pNetworkSettings + 272) != 0)
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
			this.isBackupNucleusDnsUsed = flag;
			this.isTimeSynhcronizationWanted = *(int*)((byte*)pNetworkSettings + 276) != 0;
			this.masterNucleusIP = Module1.mtm((byte*)pNetworkSettings + 280, 16);
			this.backupNucleusIP = Module1.mtm((byte*)pNetworkSettings + 296, 16);
			this.masterNucleusDnsName = new string((sbyte*)pNetworkSettings + 312);
			this.backupNucleusDnsName = new string((sbyte*)pNetworkSettings + 568);
			// The adapter is not embedded: the int at 824 is used as a pointer and dereferenced,
			// so the native block must hold a valid adapter address there.
			this.adapterInfo = new MqsNetworkAdapter((s_QS_NetworkAdapter*)(*(int*)((byte*)pNetworkSettings + 824)));
		}

		private unsafe void GetNative(s_QS_NetworkSettings* pNetworkSettings)
		{
			*(int*)pNetworkSettings = 828;
			Converter.GetNativeString(this.localComputerName, (sbyte*)pNetworkSettings + 4, 256);
			*(int*)((byte*)pNetworkSettings + 260) = (isMasterNucleusHere ? 1 : 0);
			*(int*)((byte*)pNetworkSettings + 264) = (isBackupNucleusHere ? 1 : 0);
			*(int*)((byte*)pNetworkSettings + 268) = (isMasterNucleusDnsUsed ? 1 : 0);
			*(int*)((byte*)pNetworkSettings + 272) = (isBackupNucleusDnsUsed ? 1 : 0);
			*(int*)((byte*)pNetworkSettings + 276) = (isTimeSynhcronizationWanted ? 1 : 0);
			Module1.mtn(this.masterNucleusIP, (byte*)pNetworkSettings + 280, 16);
			Module1.mtn(this.backupNucleusIP, (byte*)pNetworkSettings + 296, 16);
			Converter.GetNativeString(this.masterNucleusDnsName, (sbyte*)pNetworkSettings + 312, 256);
			Converter.GetNativeString(this.backupNucleusDnsName, (sbyte*)pNetworkSettings + 568, 256);
			// Follows the address stored at 824 and never writes that slot itself, so the caller
			// must put a valid adapter buffer address there first. The adapter is then filled in
			// place with its own 364-byte layout.
			this.adapterInfo.GetNative((s_QS_NetworkAdapter*)(*(int*)((byte*)pNetworkSettings + 824)));
		}
	}

	/// <summary>
	/// These two conversions go through int and long: ToManaged widens the native 32-bit value, and
	/// ToNative narrows through int, so only the low 32 bits of a managed value reach the native
	/// enum.
	/// </summary>
	internal static class AlarmTypeBuilder
	{
		public static MqsAlarmType ToManaged(e_QS_AlarmType v)
		{
			MqsAlarmType result = (MqsAlarmType)(long)(int)v;
			return (MqsAlarmType)result;
		}

		public static e_QS_AlarmType ToNative(MqsAlarmType v)
		{
			e_QS_AlarmType result = (e_QS_AlarmType)(int)(long)v;
			return (e_QS_AlarmType)result;
		}
	}

	/// <summary>
	/// Alarm layout: a 20-byte device address at 4, 256-byte device and site names at 24 and 280,
	/// type at 536, value at 540, two 8-byte times at 544 and 552, and the time zone ID at 560.
	/// </summary>
	public class MqsAlarm
	{
		public MqsDeviceAddress devAddr;

		public string deviceName;

		public string siteName;

		public MqsAlarmType alarmType;

		public uint alarmValue;

		public DateTime localTime;

		public DateTime gmTime;

		public int timeZoneID;

		internal unsafe MqsAlarm(s_QS_Alarm* pAlarm)
		{
			this.devAddr = new MqsDeviceAddress((s_QS_DeviceAddress*)((byte*)pAlarm + 4));
			this.deviceName = new string((sbyte*)pAlarm + 24);
			this.siteName = new string((sbyte*)pAlarm + 280);
			this.alarmType = AlarmTypeBuilder.ToManaged((e_QS_AlarmType)(*(int*)((byte*)pAlarm + 536)));
			this.alarmValue = (uint)*(int*)((byte*)pAlarm + 540);
			// Converter.GetDateTimeFromQsTime converts each of the two 8-byte native times on its
			// own, so no offset between local and GMT time is applied here.
			ref DateTime reference = ref localTime;
			reference = (DateTime)Converter.GetDateTimeFromQsTime((s_QS_Time*)((byte*)pAlarm + 544));
			ref DateTime reference2 = ref gmTime;
			reference2 = (DateTime)Converter.GetDateTimeFromQsTime((s_QS_Time*)((byte*)pAlarm + 552));
			this.timeZoneID = *(int*)((byte*)pAlarm + 560);
		}
	}

	internal static class RestartReasonBuilder
	{
		public static MqsRestartReason ToManaged(e_QS_RestartReason v)
		{
			MqsRestartReason result = (MqsRestartReason)v;
			return (MqsRestartReason)result;
		}

		public static e_QS_RestartReason ToNative(MqsRestartReason v)
		{
			e_QS_RestartReason result = (e_QS_RestartReason)v;
			return (e_QS_RestartReason)result;
		}
	}

	/// <summary>
	/// Item type flags are carried as a raw uint. Both directions reinterpret the bits through int,
	/// so a value with its top bit set comes back unchanged.
	/// </summary>
	internal static class ItemTypeFlagBuilder
	{
		public static MqsItemTypeFlag ToManaged(uint v)
		{
			MqsItemTypeFlag result = (MqsItemTypeFlag)(int)v;
			return (MqsItemTypeFlag)result;
		}

		public static uint ToNative(MqsItemTypeFlag v)
		{
			uint result = (uint)(int)v;
			return (uint)(int)result;
		}
	}

	internal static class ActionTypeBuilder
	{
		public static MqsActionType ToManaged(e_QS_ActionType v)
		{
			MqsActionType result = (MqsActionType)v;
			return (MqsActionType)result;
		}

		public static e_QS_ActionType ToNative(MqsActionType v)
		{
			e_QS_ActionType result = (e_QS_ActionType)v;
			return (e_QS_ActionType)result;
		}
	}

	/// <summary>
	/// An action is 28 bytes: size at 0, action type at 4 and a 20-byte device address at 8.
	/// </summary>
	public class MqsAction
	{
		public MqsActionType eActionType;

		public MqsDeviceAddress devAddr;

		internal unsafe MqsAction(s_QS_Action* pAction)
		{
			this.eActionType = ActionTypeBuilder.ToManaged((e_QS_ActionType)(*(int*)((byte*)pAction + 4)));
			this.devAddr = new MqsDeviceAddress((s_QS_DeviceAddress*)((byte*)pAction + 8));
		}

		/// <summary>
		/// Writes the type and address before the 28-byte size header. devAddr must not be null.
		/// </summary>
		internal unsafe void GetNative(s_QS_Action* pAction)
		{
			*(int*)((byte*)pAction + 4) = (int)ActionTypeBuilder.ToNative(eActionType);
			devAddr.GetNative((s_QS_DeviceAddress*)((byte*)pAction + 8));
			*(int*)pAction = 28;
		}
	}

	/// <summary>
	/// Builds one MqsAction for each element of a native array whose elements are 28 bytes apart,
	/// which matches the size MqsAction.GetNative writes.
	/// </summary>
	public class MqsAuthorizationInfo
	{
		public MqsAction[] actions;

		public uint userPriority;

		public bool needsConvertToNewNucleusID;

		internal unsafe MqsAuthorizationInfo(s_QS_Action* pActionsArray, uint nActionsCount, uint nPriority, int bMayNeedToConvertToNewNucleusID)
		{
			this.userPriority = nPriority;
			this.needsConvertToNewNucleusID = bMayNeedToConvertToNewNucleusID != 0;
			// A count of 0 gives an empty array and nothing is read from pActionsArray. For
			// example, nActionsCount = 3 reads elements at offsets 0, 28 and 56.
			actions = new MqsAction[nActionsCount];
			uint num2 = 0u;
			while (true)
			{
				if (num2 < nActionsCount)
				{
					actions[num2] = new MqsAction((s_QS_Action*)((byte*)pActionsArray + (int)(num2 * 28)));
					num2++;
					continue;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Database information layout: size at 0, three 256-byte path buffers at 4, 260 and 516, and
	/// the database type int at 772, for 776 bytes in all.
	/// </summary>
	public class MqsDBInformation
	{
		public readonly string drivePath;

		public readonly string name;

		public readonly string fullPath;

		public readonly bool isArchive;

		internal unsafe MqsDBInformation(s_QS_DBInformation* pDb)
		{
			this.drivePath = new string((sbyte*)pDb + 4);
			this.name = new string((sbyte*)pDb + 260);
			this.fullPath = new string((sbyte*)pDb + 516);
			// Any nonzero type value reads as an archive.
			this.isArchive = *(int*)((byte*)pDb + 772) != 0;
		}

		public MqsDBInformation(string sDrivePath, string sname, string sFullPath, [MarshalAs(UnmanagedType.U1)] bool bIsArchive)
		{
			drivePath = sDrivePath;
			name = sname;
			fullPath = sFullPath;
			isArchive = bIsArchive;
		}

		/// <summary>
		/// Writes the three strings, then the QS_DBType member chosen by isArchive, then the size
		/// 776, which is 772 + 4.
		/// </summary>
		internal unsafe void GetNative(s_QS_DBInformation* pDb)
		{
			Converter.GetNativeString(this.drivePath, (sbyte*)pDb + 4, 256);
			Converter.GetNativeString(this.name, (sbyte*)pDb + 260, 256);
			Converter.GetNativeString(this.fullPath, (sbyte*)pDb + 516, 256);
			QS_DBType value;
			if (isArchive)
			{
				value = QS_DBType.QS_DB_ARCHIVE;
			}
			else
			{
				value = QS_DBType.QS_DB_ACTIVE;
			}
			*(int*)((byte*)pDb + 772) = (int)value;
			*(int*)pDb = 776;
		}
	}

	public class DatabaseDescriptor
	{
		public readonly MqsSiteAddress Site;

		public readonly MqsDBInformation DBInfo;

		public DatabaseDescriptor(MqsSiteAddress sp, MqsDBInformation dbi)
		{
			this.Site = sp;
			this.DBInfo = dbi;
		}

		/// <summary>
		/// Valid only when the site address is present and itself valid. DBInfo is not checked, so
		/// a valid descriptor can still carry a null DBInfo.
		/// </summary>
		public bool Valid
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				int num;
				if (Site != null && Site.Valid)
				{
					num = 1;
				}
				else
				{
					num = 0;
				}
				return (byte)num != 0;
			}
		}
	}

	public class DBDeviceDescriptor
	{
		public readonly DatabaseDescriptor DB;

		public readonly MqsDeviceAddress Device;

		public DBDeviceDescriptor(DatabaseDescriptor db, MqsDeviceAddress device)
		{
			DB = db;
			Device = device;
		}

		/// <summary>
		/// Validity goes through DB.Valid, so this needs a non-null database descriptor with a
		/// valid site, plus a non-null device address.
		/// </summary>
		public bool Valid
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				int num;
				if (DB != null && DB.Valid && Device != null)
				{
					num = 1;
				}
				else
				{
					num = 0;
				}
				return (byte)num != 0;
			}
		}
	}

	/// <summary>
	/// The parameterless constructor leaves siteType, siteID and name at their default values.
	/// </summary>
	public class SiteIdentity
	{
		public MqsSiteType siteType;

		public MqsSiteID siteID;

		public string name;

		/// <summary>
		/// Copies three fields from info, which must not be null.
		/// </summary>
		public SiteIdentity(MqsSiteInfo info)
		{
			this.siteType = info.siteType;
			this.siteID = info.siteID;
			this.name = info.siteName;
		}

		public SiteIdentity(MqsSiteType st, MqsSiteID si, string sname)
		{
			this.siteType = st;
			this.siteID = si;
			this.name = sname;
		}

		public SiteIdentity()
		{
		}
	}

	public class DeviceIdentity
	{
		public MqsDeviceAddress deviceAddress;

		public string name;

		public DeviceIdentity(MqsDeviceAddress da, string dname)
		{
			this.deviceAddress = da;
			this.name = dname;
		}

		/// <summary>
		/// Takes devAddr and name from dev, which must not be null.
		/// </summary>
		public DeviceIdentity(MqsDevice dev)
		{
			this.deviceAddress = dev.devAddr;
			this.name = dev.name;
		}

		public DeviceIdentity()
		{
		}
	}

	internal static class PtzCommandBuilder
	{
		public static MqsPtzCommand ToManaged(e_QS_PtzCommand v)
		{
			MqsPtzCommand result = (MqsPtzCommand)v;
			return (MqsPtzCommand)result;
		}

		public static e_QS_PtzCommand ToNative(MqsPtzCommand v)
		{
			e_QS_PtzCommand result = (e_QS_PtzCommand)v;
			return (e_QS_PtzCommand)result;
		}
	}

	internal static class LogTypeBuilder
	{
		public static MqsLogType ToManaged(e_QS_LogType v)
		{
			MqsLogType result = (MqsLogType)v;
			return (MqsLogType)result;
		}

		public static e_QS_LogType ToNative(MqsLogType v)
		{
			e_QS_LogType result = (e_QS_LogType)v;
			return (e_QS_LogType)result;
		}
	}

	internal static class RvsTypeBuilder
	{
		public static MqsRvsType ToManaged(e_QS_RVSType v)
		{
			MqsRvsType result = (MqsRvsType)v;
			return (MqsRvsType)result;
		}

		public static e_QS_RVSType ToNative(MqsRvsType v)
		{
			e_QS_RVSType result = (e_QS_RVSType)v;
			return (e_QS_RVSType)result;
		}
	}

	internal static class RvsErrorTypeBuilder
	{
		public static MqsRvsErrorType ToManaged(e_QS_RVSErrorType v)
		{
			MqsRvsErrorType result = (MqsRvsErrorType)v;
			return (MqsRvsErrorType)result;
		}

		public static e_QS_RVSErrorType ToNative(MqsRvsErrorType v)
		{
			e_QS_RVSErrorType result = (e_QS_RVSErrorType)v;
			return (e_QS_RVSErrorType)result;
		}
	}

	/// <summary>
	/// Log record header: logical and physical positions at 4 and 8, an 8-byte time at 12, the tab
	/// count at 20, site type at 24, an 8-byte site ID at 28, log type at 36, and at 44 a 32-bit
	/// value used as the payload's address.
	/// </summary>
	public class MqsLogRecord
	{
		public uint logicalRecordPosition;

		public uint physicalRecordPosition;

		public DateTime logTime;

		public uint numTabs;

		public MqsSiteType siteType;

		public MqsSiteID siteID;

		public MqsLogType logType;

		public IMqsLogData logData;

		internal unsafe MqsLogRecord(s_QS_LogRecord* pRecord)
		{
			this.logicalRecordPosition = (uint)*(int*)((byte*)pRecord + 4);
			this.physicalRecordPosition = (uint)*(int*)((byte*)pRecord + 8);
			logTime = Converter.GetDateTimeFromQsTime((s_QS_Time*)((byte*)pRecord + 12));
			this.numTabs = (uint)*(int*)((byte*)pRecord + 20);
			this.siteType = new MqsSiteType((e_QS_SiteType)(*(int*)((byte*)pRecord + 24)));
			this.siteID = new MqsSiteID((s_QS_SiteID*)((byte*)pRecord + 28));
			this.logType = LogTypeBuilder.ToManaged((e_QS_LogType)(*(int*)((byte*)pRecord + 36)));
			logData = null;
			// Chooses the payload class from the raw type int minus one: 1 is audit, 2 RVS, 3 CFN,
			// 4 alarm and 6 IP camera. For 5 or any other value logData stays null and the payload
			// address is not read. For example, a type of 4 gives case 3 and builds an
			// MqsAlarmLogData.
			switch ((*(int*)((byte*)pRecord + 36) - 1))
			{
			case 0:
				logData = new MqsAuditLogData((s_QS_LogRecordAudit*)(*(int*)((byte*)pRecord + 44)));
				break;
			case 1:
				logData = new MqsRvsLogData((s_QS_LogRecordRVS*)(*(int*)((byte*)pRecord + 44)));
				break;
			case 2:
				logData = new MqsCfnLogData((s_QS_LogRecordCFN*)(*(int*)((byte*)pRecord + 44)));
				break;
			case 3:
				logData = new MqsAlarmLogData((s_QS_LogRecordAlarm*)(*(int*)((byte*)pRecord + 44)));
				break;
			case 5:
				logData = new MqsIPCameraLogData((s_QS_LogRecordIPCamera*)(*(int*)((byte*)pRecord + 44)));
				break;
			}
		}
	}

	/// <summary>
	/// The audit payload holds a 32-byte dialog name buffer at 0 and the message text starting at
	/// 32.
	/// </summary>
	public class MqsAuditLogData : IMqsLogData
	{
		public readonly string dialogName;

		public readonly string message;

		/// <summary>
		/// Each payload class returns the log type that matches the case in MqsLogRecord that
		/// builds it.
		/// </summary>
		public virtual MqsLogType GetLogType()
		{
			MqsLogType result = MqsLogType.Audit;
			return (MqsLogType)result;
		}

		internal unsafe MqsAuditLogData(s_QS_LogRecordAudit* pData)
		{
			this.dialogName = new string((sbyte*)pData);
			this.message = new string((sbyte*)pData + 32);
		}
	}

	public partial class MqsRvsLogData : IMqsLogData
	{
		public DateTime eventTime;

		public MqsRvsErrorType errorType;

		public IPAddress senderIP;

		public string senderSiteName;

		public MqsSiteType senderSiteType;

		public MqsSiteID senderSiteID;

		public string monitoredSiteName;

		public MqsSiteType monitoredSiteType;

		public MqsSiteID monitoredSiteID;

		public string txName;

		public string devName;

		public MqsSiteType recordingSiteType;

		public MqsSiteID recordingSiteID;

		public string recordingSiteName;

		public MqsRvsType rvsType;

		public string macroName;

		public string additionalString;

		/// <summary>
		/// Returns Rvs, which MqsLogRecord matches to native log type 2.
		/// </summary>
		public virtual MqsLogType GetLogType()
		{
			MqsLogType result = MqsLogType.Rvs;
			return (MqsLogType)result;
		}
	}

	public class MqsCfnLogData : IMqsLogData
	{
		public DateTime eventTime;

		public uint msgID;

		public MqsNotificationLevel msgLevel;

		public MqsApplicationType senderApplType;

		public string additionalString;

		public readonly bool hasAdditionalValue;

		public readonly uint additionalValue;

		public virtual MqsLogType GetLogType()
		{
			MqsLogType result = MqsLogType.Cfn;
			return (MqsLogType)result;
		}

		/// <summary>
		/// CFN payload layout: an 8-byte time at 0, message ID at 8, level at 12, sender
		/// application type at 16 and a 1024-byte text buffer from 20 to 1044, followed by the flag
		/// and the optional value.
		/// </summary>
		internal unsafe MqsCfnLogData(s_QS_LogRecordCFN* pData)
		{
			eventTime = Converter.GetDateTimeFromQsTime((s_QS_Time*)pData);
			this.msgID = (uint)*(int*)((byte*)pData + 8);
			this.msgLevel = NotificationLevelBuilder.ToManaged((e_QS_NotificationLevel)(*(int*)((byte*)pData + 12)));
			this.senderApplType = ApplicationTypeBuilder.ToManaged((e_QS_ApplicationType)(*(int*)((byte*)pData + 16)));
			this.additionalString = new string((sbyte*)pData + 20);
			this.hasAdditionalValue = *(int*)((byte*)pData + 1044) != 0;
			// The value at 1048 is read only when the flag at 1044 is nonzero. Otherwise
			// additionalValue stays 0.
			if (*(int*)((byte*)pData + 1044) != 0)
			{
				this.additionalValue = (uint)*(int*)((byte*)pData + 1048);
			}
			else
			{
				this.additionalValue = 0u;
			}
		}
	}

	public class MqsAlarmLogData : IMqsLogData
	{
		public readonly MqsAlarm alarm;

		public virtual MqsLogType GetLogType()
		{
			MqsLogType result = MqsLogType.Alarm;
			return (MqsLogType)result;
		}

		/// <summary>
		/// The alarm payload has the same layout as a native alarm, so MqsAlarm reads it straight
		/// from the payload pointer.
		/// </summary>
		internal unsafe MqsAlarmLogData(s_QS_LogRecordAlarm* pData)
		{
			alarm = new MqsAlarm((s_QS_Alarm*)pData);
		}
	}

	public class MqsIPCameraLogData : IMqsLogData
	{
		public readonly MqsDeviceAddress devAddr;

		public readonly string additionalString;

		public readonly bool hasAdditionalValue;

		public readonly uint additionalValue;

		public virtual MqsLogType GetLogType()
		{
			MqsLogType result = MqsLogType.IPCamera;
			return (MqsLogType)result;
		}

		/// <summary>
		/// The IP camera payload starts with a 20-byte device address at 0. From 20 on it matches
		/// the CFN payload: text buffer up to 1044, then the flag at 1044 and the value at 1048.
		/// </summary>
		internal unsafe MqsIPCameraLogData(s_QS_LogRecordIPCamera* pData)
		{
			this.devAddr = new MqsDeviceAddress((s_QS_DeviceAddress*)pData);
			this.additionalString = new string((sbyte*)pData + 20);
			this.hasAdditionalValue = *(int*)((byte*)pData + 1044) != 0;
			// additionalValue is read from 1048 only when the flag at 1044 is nonzero, and is 0
			// otherwise.
			if (*(int*)((byte*)pData + 1044) != 0)
			{
				this.additionalValue = (uint)*(int*)((byte*)pData + 1048);
			}
			else
			{
				this.additionalValue = 0u;
			}
		}
	}

	/// <summary>
	/// Device status info has no size header: event kind at 0, info-set flag at 4, a 256-byte name
	/// at 8, then state, connection, camera system and PTZ ints at 264 to 276, three status states
	/// at 280 to 288, and zoom, pan and tilt as uints at 292 to 300.
	/// </summary>
	public class MqsDeviceStatusInfo
	{
		public MqsWhatHappened whatHappened;

		public bool isDeviceInfoSet;

		public string name;

		public MqsActivityState currentState;

		public bool isConnected;

		public MqsCameraSystem cameraSystem;

		public bool isPtz;

		public MqsStatusState eRecordingGui;

		public MqsStatusState eRecording;

		public MqsStatusState eViewing;

		public uint nZoom;

		public uint nPan;

		public uint nTilt;

		internal unsafe MqsDeviceStatusInfo(s_QS_MoreInfoDeviceStatus* pmi)
		{
			MqsDeviceStatusInfo mqsDeviceStatusInfo = this;
			mqsDeviceStatusInfo.whatHappened = WhatHappenedBuilder.ToManaged((e_QS_WhatHappened)(*(int*)pmi));
			int num;
			int num2;
			int num3;
			// Each flag becomes true for any nonzero native int. The intermediate 0 or 1 and the
			// byte cast only produce that bool.
			if (*(int*)((byte*)pmi + 4) != 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			mqsDeviceStatusInfo.isDeviceInfoSet = (byte)num != 0;
			mqsDeviceStatusInfo.name = new string((sbyte*)pmi + 8);
			mqsDeviceStatusInfo.currentState = ActivityStateBuilder.ToManaged((e_QS_ActivityState)(*(int*)((byte*)pmi + 264)));
			if (*(int*)((byte*)pmi + 268) != 0)
			{
				num2 = 1;
			}
			else
			{
				num2 = 0;
			}
			mqsDeviceStatusInfo.isConnected = (byte)num2 != 0;
			mqsDeviceStatusInfo.cameraSystem = CameraSystemBuilder.ToManaged((e_QS_CameraSystem)(*(int*)((byte*)pmi + 272)));
			if (*(int*)((byte*)pmi + 276) != 0)
			{
				num3 = 1;
			}
			else
			{
				num3 = 0;
			}
			mqsDeviceStatusInfo.isPtz = (byte)num3 != 0;
			mqsDeviceStatusInfo.eRecordingGui = StatusStateBuilder.ToManaged((e_QS_StatusState)(*(int*)((byte*)pmi + 280)));
			mqsDeviceStatusInfo.eRecording = StatusStateBuilder.ToManaged((e_QS_StatusState)(*(int*)((byte*)pmi + 284)));
			mqsDeviceStatusInfo.eViewing = StatusStateBuilder.ToManaged((e_QS_StatusState)(*(int*)((byte*)pmi + 288)));
			mqsDeviceStatusInfo.nZoom = (uint)*(int*)((byte*)pmi + 292);
			mqsDeviceStatusInfo.nPan = (uint)*(int*)((byte*)pmi + 296);
			mqsDeviceStatusInfo.nTilt = (uint)*(int*)((byte*)pmi + 300);
		}
	}
}
