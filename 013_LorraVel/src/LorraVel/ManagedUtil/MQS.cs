using System;
using System.Diagnostics.CodeAnalysis;

namespace LorraVel.ManagedUtil
{
	/// <summary>
	/// Backed by uint, so values are carried as unsigned 32-bit numbers and casting to int would
	/// make the reserved value negative.
	/// </summary>
	public enum MQS_DeviceType : uint
	{
		DEVTYPE_INVALID				= 0,
		CAMERA						= 1,
		MICROPHONE					= 2,
		SENSOR						= 3,
		RELAY						= 4,
		SPEAKER						= 5,
		/// <summary>
		/// The numbering jumps from 5 to 10, so values 6 to 9 match no member; a cast from one of
		/// them still compiles and must be handled.
		/// </summary>
		REARPANEL_SWITCHEROUTPUT	= 10,
		/// <summary>
		/// All bits set in the uint, so it never collides with a real type value; the same pattern
		/// marks the RESERVED member of the other MQS enums.
		/// </summary>
		DEVTYPE_RESERVED			= unchecked((uint)-1)
	}
	/// <summary>
	/// Marked Serializable, so renaming or renumbering members can break data stored or sent in an
	/// earlier form.
	/// </summary>
	[Serializable]
	public enum MQS_MonitorMode : uint
	{
		SINGLE              = 0,
		/// <summary>
		/// The member name here matches the reserved member of MQS_MonitorRect, but it belongs to
		/// MQS_MonitorMode.
		/// </summary>
		MONITORRECT_RESERVED = unchecked((uint)-1),
		MONITOR_MODE_1_PLUS_5 = 1,
		MONITOR_MODE_2_PLUS_8 = 2,
		// Grids of the VMC monitor (rects 1..64 row by row); 1xFULL is a single mode like SINGLE.
		MQS_MONITOR_MODE_1x2 = 3,
		MQS_MONITOR_MODE_2x1 = 4,
		MQS_MONITOR_MODE_2x2 = 5,
		MQS_MONITOR_MODE_4x4 = 6,
		MQS_MONITOR_MODE_5x5 = 7,
		MQS_MONITOR_MODE_6x6 = 8,
		MQS_MONITOR_MODE_8x8 = 9,
		MQS_MONITOR_MODE_1xFULL = 10,
		// The 3x3 grid, which 025's layouts dialog offers (nine rects).
		MQS_MONITOR_MODE_3x3 = 11,
		QSMM_CONTROL = 16,
		QSMM_QS_PLAYBACK = 17,
		QSMM_LIVE = 18,
		QSMM_YOUTUBE_LIVE = 19,
		QSMM_QS_STREAM = 20,
		QSMM_SDP_STREAM = 21,
		QSMM_CONNECT_MESSAGE = 22,
		QSMM_CONNECT_ERROR = 23
	}
	public enum MQS_MonitorRect : uint
	{
		MONITORRECT_ALL			= 0,
		MONITORRECT_RESERVED	= unchecked((uint)-1),
		MONITOR_RECT_1			= 1,
		MQS_MR_QUAD_TOP_RIGHT	= 2,
		MQS_MR_QUAD_BOTTOM_LEFT	= 3,
		MQS_MR_QUAD_BOTTOM_RIGHT = 4
	}
	public enum MQS_MoveType : uint
	{
		/// <summary>
		/// MOVETYPE_NEXT_EPISODE is 4, after the four basic moves, so code that checks for 0 to 3
		/// does not include it.
		/// </summary>
		MOVETYPE_FIRST			=0,
		MOVETYPE_LAST			=1,
		MOVETYPE_NEXT			=2,
		MOVETYPE_PREVIOUS		=3,
		MOVETYPE_NEXT_EPISODE	=4,
		MOVETYPE_RESERVED		= unchecked((uint)-1)
	}

	/// <summary>
	/// The CA1707 suppression allows the underscores in the member names, which keep the MQS_
	/// prefix used elsewhere.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1707")]
	[Serializable]
	public enum MQS_RESULT
	{
		// Completed successfully
		MQS_OK					= 0x00000000,
		// Entity not supported
		MQS_UNSUPPORTED			= 0x00000001,
		// Timed out
		MQS_TIMEOUT				= 0x00000003,
		// Service busy
		MQS_BUSY				= 0x00000004,
		// Operation aborted
		MQS_ABORT				= 0x00000005,
		// Service ended
		MQS_NOTVALID			= 0x00000006,
		// Service not authorized
		MQS_NOTAUTHORIZED		= 0x00000007,
		// Invalid license
		MQS_INVALIDLICENSE		= 0x00000008,
		// The database version is older than supported
		MQS_OLDVERSION			= 0x00000009,
		// An invalid entry was passed to the service
		MQS_PARAMERROR			= 0x00000010,
		// The timestamps cannot be adhered to
		MQS_CANNOTMEETCONDITION = 0x00000011,
		// Operation was canceled
		MQS_CANCELLED			= 0x00000012,
		// Administrator is not identified by the supplied username
		MQS_INVALIDUSER			= 0x00000013,
		// Invalid password is supplied
		MQS_INVALIDPASSWORD		= 0x00000014,
		// Cannot lock the entity that is attempted to be modified
		MQS_CANNOTLOCK			= 0x00000020,
		// Specified data is writing in progress
		//     by another thread/operation
		MQS_SHARINGVIOLATION	= 0x00000021,
		// The device is not ready(is missing or something similar)
		MQS_NOTREADY			= 0x00000023,
		// ENTITY NOT FOUND
		MQS_NOTFOUND			= 0x00000030,
		// TEM A MESMA CHAVE NO STORAGE
		MQS_ALREADYEXISTS		= 0x00000031,
		// Data is already pending for commit
		MQS_ALREADYPENDING		= 0x00000032,
		// Force commit completed immediately (lRes)
		MQS_COMPLETED_IMMEDIATELY = 0x00000033,
		// The data is not recognizable
		MQS_DATACORRUPTED		= 0x00000040,
		// timestamp cannot be continued
		//    (addition of objects expected)
		MQS_NOTCONTINUOUS		= 0x00000041,
		// Lost communication to the device
		MQS_COMMUNICATIONSDOWN	= 0x00000051,
		// Failed to save upon recording
		MQS_GENERALERRORWRITINGTODRIVE	= 0x00000061,
		// Failed to read from storage device
		MQS_GENERALERRORREADINGFROMDRIVE	= 0x00000062,
		// Unable to record since storage device is full
		MQS_DRIVEISFULL			= 0x00000070,
		// Unable to record due to storage device being read-only
		MQS_DRIVEISREADONLY		= 0x00000071,
		// Operation is not executable with the current administrator's
		// authorization
		MQS_NO_OP_ADMIN_PERMISSION = 0x00000072,
		// Operation is not executable for the current site's
		// network connection status. If not connected, you must allow
		// connectivity and then discover the site, if it has been 
		// previously undiscovered.
		MQS_ERROR_CONNECTED_TO_NET_DOMAIN = 0x00000073,
		// Operation is not executable because the Administrator is not
		// connected to the Nucleus
		MQS_NOT_CONNECTED_TO_NUCLEUS = 0x00000074,
		// Operation is not executable because the destination site
		// is not up.
		MQS_SITE_DOWN				 = 0x00000075,
		// MQS Operation is not executable because it is disabled
		// by the user or the Administrator.
		MQS_DISABLED				 = 0x00000076,
		// Operation is not executable because the maximum number of
		// streams of this type has been reached.
		MQS_STREAM_LIMIT_EXCEEDED	 = 0x00000077,
		// Operation is not executable because the Nucleus is not valid
		MQS_INVALIDNUCLEUS			 = 0x00000078,
		// Adding or deleting this camera is not allowed
		// while Auto adjustment mode is ON, because the bitrate of this
		// camera is different from the other cameras. 
		MQS_DIFFERENT_DSP_CLOCK_SPEED	= 0x00000079,
		// Registry read or write is failed
		MQS_REGISTRY_RW_FAILURE			= 0x0000007A,
		// The monitor already has the requested mode
		MQS_RESULT_MONITOR_SETTINGS_WERE_NOT_CHANGED = 0x0000007B,
		// Error occurred
		MQS_ERROR				= 0x000000ff,
		// The device was not recognizable by the monitoring
		//    or was disconnected
		MQS_ERROR_CONNECTING_TO_MONITOR	= 0x10000001,
		// The camera was not recognizable by the monitoring
		//    or was disconnected
		MQS_ERROR_CONNECTING_TO_CAMERA  = 0x10000002,
		// You cannot add monitor because maximum number
		// of monitors (256) is reached.
		MQS_ERROR_MONITOR_LIMIT_EXCEEDED	= 0x10000004
	}

	/// <summary>
	/// Starts at 1 with no zero member, so a default value of 0 matches no reason.
	/// </summary>
	public enum MQS_RestartReason : uint
	{
		// Due to network configuration being changed
		RESTARTREASON_NETWORK_CONFIGURATION_CHANGED	= 1,
		// Due to OS configuration being changed
		RESTARTREASON_OPERATING_SYSTEM_CONFIGURATION_CHANGED = 2,
		// Due to hardware error
		RESTARTREASON_HARDWARE_ERROR	= 3,
		// Due to network error
		RESTARTREASON_NETWORK_ERROR		= 4,
		// Due to other internal errors
		RESTARTREASON_OTHER_INTERNAL_ERROR	= 5,
		// Other general errors
		RESTARTREASON_GENERAL_ERROR		= 6,
		// Due to license configuration being changed
		RESTARTREASON_LICENSE_CONFIGURATION_CHANGED = 7,
		// Due to software update/upgrade
		RESTARTREASON_SOFTWARE_UPGRADED	= 8,
		// Changes in Handling Device Timezone option occured
		RESTARTREASON_SELMEVIA_CHANGED		= 9,
		// Changes in video settings occurred
		RESTARTREASON_FPSSETTINGS_CHANGED	= 10,
		// Failed to load RTP Viewing Software
		RESTARTREASON_RVS_ERROR			= 11,
		// Backup system was restored
		RESTARTREASON_BACKUP_RESTORE	= 12,
		// Changes in database configuration occurred
		RESTARTREASON_DB_CONFIGURATION_CHANGED = 13,
		// Reserved
		RESTARTREASON_RESERVED			= unchecked((uint)-1)
	}
	/// <summary>
	/// Values 1 to 3 commit and release the lock; 5 to 7 keep it, so a later RELEASE_LOCK (4) or
	/// commit must follow; there is no 0 member.
	/// </summary>
	public enum MQS_SetRequest : uint
	{
		// Add an object, commit, and release the lock
		MQS_SETREQUEST_ADD_AND_RELEASE			= 1,
		// Modify an object, commit, and release the lock
		MQS_SETREQUEST_MODIFY_AND_RELEASE		= 2,
		// Delete an object, commit, and release the lock
		MQS_SETREQUEST_DELETE_AND_RELEASE		= 3,
		// Release the lock without
		// performing a commit to the persistent storage
		MQS_SETREQUEST_RELEASE_LOCK				= 4,
		// Add an object without committing or releasing the lock
		MQS_SETREQUEST_ADD_WITHOUT_RELEASE		= 5,
		// Modify an object without committing or releasing the lock
		MQS_SETREQUEST_MODIFY_WITHOUT_RELEASE	= 6,
		// Delete an object without committing or releasing the lock
		MQS_SETREQUEST_DELETE_WITHOUT_RELEASE	= 7,
		/// <summary>
		/// Same all-bits-set reserved marker as the other MQS enums.
		/// </summary>
		MQS_SETREQUEST_RESERVED					= unchecked((uint)-1)
	}
	[Serializable]
	public enum MQS_SiteSubType : uint
	{
		SITESUBTYPE_UNKNOWN			= 0,

		/// <summary>
		/// The upper bits group subtypes by family (0x01, 0x02, 0x03, 0x04, 0x05) and the low byte
		/// gives the variant, for example KP_120 is 0x020004.
		/// </summary>
		SITESUBTYPE_WORKSTATION		= 0x010002,
		SITESUBTYPE_KE_120			= 0x010004,
		SITESUBTYPE_KE_240			= 0x010008,
		SITESUBTYPE_KE_480			= 0x010010,

		SITESUBTYPE_KP_30			= 0x020001,
		SITESUBTYPE_KP_60			= 0x020002,
		SITESUBTYPE_KP_120			= 0x020004,
		SITESUBTYPE_KP_240			= 0x020008,

		/// <summary>
		/// The 0x0100 bit marks the EB variants, so KP_30_EB (0x020101) is KP_30 (0x020001) plus
		/// 0x0100.
		/// </summary>
		SITESUBTYPE_KP_30_EB		= 0x020101,
		SITESUBTYPE_KP_60_EB		= 0x020102,
		SITESUBTYPE_KP_120_EB		= 0x020104,
		SITESUBTYPE_KP_240_EB		= 0x020108,

		/// <summary>
		/// The 0x0200 bit marks the KN group, with the same low bytes as the KP sizes.
		/// </summary>
		SITESUBTYPE_KN_30			= 0x020201,
		SITESUBTYPE_KN_60			= 0x020202,
		SITESUBTYPE_KN_120			= 0x020204,
		SITESUBTYPE_KN_240			= 0x020208,

		SITESUBTYPE_CS_510			= 0x030001,
		SITESUBTYPE_IPCAMERA		= 0x030002,
		/// <summary>
		/// KTX_4 uses the low byte 0x03 in family 0x03, not a single bit, unlike the KE, KP and KN
		/// sizes.
		/// </summary>
		SITESUBTYPE_KTX_4			= 0x030003,
		SITESUBTYPE_CS_520			= 0x040001,
		SITESUBTYPE_RX				= 0x050001,

		SITESUBTYPE_RESERVED		= unchecked((uint)-1)
	}
	[Serializable]
	public enum MQS_SiteType : uint
	{
		SITETYPE_INVALID					= 0,
		OLDTX								= 1,
		LANTX								= 2,
		LORRAVEL							= 3,
		IPCAMERA							= 4,
		RX									= 5,
		/// <summary>
		/// Set to 1000 to keep it clear of the small values used for the other site types.
		/// </summary>
		THIRDPARTY		= unchecked((uint)1000),
		SITETYPE_RESERVED					= unchecked((uint)-1)
	}
	public enum MQS_StreamType : uint
	{
		LIVEVIDEO		= 0,
		LIVEVIDEO_BY_ALARM = 1,
		LIVEVIDEO_BY_MACRO = 2,
		LIVEAUDIO		= 3,
		PLAYBACK		= 4,
		PLAYBACK_WITH_MIC	= 5,
		RESERVED		= unchecked((uint)-1),
		STREAM_TYPE_REMOTE_PLAYBACK = 6,
		STREAM_TYPE_REMOTE_MACRO = 7,
		MQS_ST_PLAYBACK_SETUP = 8,
		MQS_ST_CONNECTION_RX = 9
	}

	public enum MQS_TextType : uint
	{
		TEXTTYPE_FREE			= 0,
		TEXTTYPE_PLAYBACK		= 1,
		TEXTTYPE_QUALITY		= 2,
		TEXTTYPE_MACRO			= 3,
		TEXTTYPE_ALARM			= 4,
		TEXTTYPE_CAMERADETAILS	= 5,
		TEXTTYPE_RESERVED		= unchecked((uint)-1)
	}
	[Serializable]
	public enum MQS_VideoOutputTypes : uint
	{
		VIDEOOUTPUTTYPES_NONE			= 0,
		VIDEOOUTPUTTYPES_SVIDEO			= 1,
		VIDEOOUTPUTTYPES_COMPOSITE		= 2,
		/// <summary>
		/// Each member is a single bit, but each combined output has its own bit instead of an OR
		/// of the single outputs; for example SVIDEO_COMPOSITE is 4, not 1|2.
		/// </summary>
		VIDEOOUTPUTTYPES_SVIDEO_COMPOSITE= 4,
		VIDEOOUTPUTTYPES_VGA			= 8,
		VIDEOOUTPUTTYPES_SVIDEO_VGA		= 16,
		VIDEOOUTPUTTYPES_COMPOSITE_VGA	= 32,
		VIDEOOUTPUTTYPES_SVIDEO_COMPOSITE_VGA = 64,
		VIDEOOUTPUTTYPES_RESERVED		= unchecked((uint)-1)
	}

}
