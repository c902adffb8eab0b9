/*
 * Keeps each playback group's state in a GroupGlue attached to the group object through
 * NativeObject, with its playbacks in a dictionary from ID to address. ActivatePlayback creates
 * and registers a playback. When no database information is given, it writes the name of the first
 * database at the given site that holds a recording of the device, or an empty name. On a
 * successful reply it draws the first frame. Deactivating, playing, stopping, stepping, seeking
 * and state queries act only on playback ID 0 and fail when it is absent. DrawFrame swaps each
 * bitmap into the window's BackgroundImage through BeginInvoke, using a blank 64 by 48 bitmap
 * while the group is masked. Playback events do nothing once the group's state is gone. Destroying
 * the group closes and releases every playback before deleting the group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static CqxiAVPlayback;

namespace ApiWinFormsBase
{
	/// <summary>
	/// Stand-in for 001's glue to the native playback group (i_CqxiAVPlaybackGroup_*, i_CqxiAvPlayback_*,
	/// i_CqPlayback_*) and the Nucleus object: a group holds the playbacks of the SDK stand-in by ID,
	/// answers the IAVPlaybackGroupListener on the SDK's worker thread, and draws each played frame
	/// (camera and time) into the window it was given.
	/// </summary>
	public unsafe partial class CqwPlaybackVideo
	{
		private const int CqPlaybackOffset = 1084;

		internal sealed class GroupGlue
		{
			public CqxiAVPlaybackGroup.IAVPlaybackGroupListener Listener;
			public Dictionary<uint, IntPtr> Playbacks = new Dictionary<uint, IntPtr>();
			public IntPtr hWnd;
			public bool Masked;
		}

		private static GroupGlue Group(CqxiAVPlaybackGroup* p)
		{
			return NativeObject.State<GroupGlue>(p);
		}

		internal static CqxiAVPlaybackGroup* i_CqxiAVPlaybackGroup_Create(CqxiAVPlaybackGroup.IAVPlaybackGroupListener listener, IntPtr hWnd)
		{
			return (CqxiAVPlaybackGroup*)NativeObject.New(sizeof(CqxiAVPlaybackGroup), new GroupGlue { Listener = listener, hWnd = hWnd });
		}

		internal static CqiNucleus* i_CqiNucleus_Create(CqRecorder* pRecorder, CqiNucleus.INucleusListener listener)
		{
			return (CqiNucleus*)NativeObject.New(sizeof(CqiNucleus), listener);
		}

		/// <summary>Asks the Nucleus which site records the device at the time.</summary>
		internal static bool i_CqiNucleus_GetRecordingSite(CqiNucleus* p, CqRecorder* pRecorder, s_QS_DeviceAddress* pDevAddr, s_QS_Time* pTime)
		{
			CqiNucleus.INucleusListener listener = NativeObject.State<CqiNucleus.INucleusListener>(p);
			return QsApi.CqNucleus_GetRecordingSite(pRecorder, pDevAddr, ToDateTime(pTime), 0, (r, pMoreInfo) => listener.OnGetRecordingSiteReply(r, pMoreInfo));
		}

		/// <summary>
		/// Opens playback ID nPlaybackID of the device in the database; with no database given, in
		/// the database of the site that holds the device's recordings.
		/// </summary>
		internal static bool i_CqxiAVPlaybackGroup_ActivatePlayback(CqxiAVPlaybackGroup* pGroup, CqRecorder* pRecorder, uint nPlaybackID, e_QS_SiteType eDbSiteType,
			s_QS_SiteID* pDbSiteID, s_QS_DBInformation* pDbInfo, s_QS_DeviceAddress* pDevAddr, s_QS_Time* pInitTime)
		{
			GroupGlue glue = Group(pGroup);
			uint id = nPlaybackID;
			IntPtr group = (IntPtr)pGroup;
			CqxAVPlayback* pb = QsApi.Playback_Create(pRecorder,
				() => { if (Group((CqxiAVPlaybackGroup*)group) != null) glue.Listener.OnPlayEofStoppedEvent(id); },
				ptr => { if (Group((CqxiAVPlaybackGroup*)group) != null) { DrawFrame(glue, id); glue.Listener.OnPlaybackPlayFrameEvent(id); } });
			glue.Playbacks[id] = (IntPtr)pb;

			s_QS_SiteAddress site;
			site.eSiteType = eDbSiteType;
			site.SiteID = *pDbSiteID;
			s_QS_DBInformation dbInfo = new s_QS_DBInformation();
			if (pDbInfo != null)
				dbInfo = *pDbInfo;
			else
			{
				QsSystem.Database db = null;
				QsSystem.QsSite qsSite = QsSystem.FindSite((int)eDbSiteType, pDbSiteID->part1, pDbSiteID->part2);
				QsSystem.Device device = QsSystem.FindDevice((int)pDevAddr->site.eSiteType, pDevAddr->site.SiteID.part1, pDevAddr->site.SiteID.part2, pDevAddr->eDeviceType, pDevAddr->nDeviceID);
				if (qsSite != null)
					db = qsSite.Databases.FirstOrDefault(d => d.Recordings.Any(r => r.Device == device));
				NativeArena.PutString((byte*)&dbInfo + 260, db == null ? "" : db.Name, 256);
			}
			DateTime initTime = (pInitTime == null) ? default(DateTime) : ToDateTime(pInitTime);
			return QsApi.Playback_Activate(pb, &site, "127.0.0.1", &dbInfo, pDevAddr, initTime, r =>
			{
				if (r == e_CQ_RESULT.isS_OK)
					DrawFrame(glue, id);
				glue.Listener.OnActivatePlaybacksReply(r);
			});
		}

		private static DateTime ToDateTime(s_QS_Time* pTime)
		{
			return new DateTime((((long)pTime->u_hi << 32) | pTime->u_lo) + 504911232000000000L);
		}

		private static void DrawFrame(GroupGlue glue, uint id)
		{
			IntPtr pb;
			Control window = Control.FromHandle(glue.hWnd);
			if (!glue.Playbacks.TryGetValue(id, out pb) || window == null || window.IsDisposed || !window.IsHandleCreated)
				return;
			QsPlayback playback = QsApi.Playback_Get((void*)pb);
			Bitmap frame = glue.Masked ? new Bitmap(64, 48) : playback.DrawFrame();
			try
			{
				window.BeginInvoke(new MethodInvoker(delegate
				{
					Image old = window.BackgroundImage;
					// Fitted to the window's rectangle, as the live renderer fits its frames.
					window.BackgroundImageLayout = ImageLayout.Stretch;
					window.BackgroundImage = frame;
					if (old != null)
						old.Dispose();
				}));
			}
			catch (InvalidOperationException)
			{
				frame.Dispose();
			}
		}

		internal static bool i_CqxiAVPlaybackGroup_DeactivatePlaybacks(CqxiAVPlaybackGroup* pGroup)
		{
			GroupGlue glue = Group(pGroup);
			CqxAVPlayback* pb = i_CqxiAVPlaybackGroup_FindPlayback(pGroup, 0);
			if (pb == null)
				return false;
			return QsApi.Playback_Deactivate(pb, r => glue.Listener.OnDeactivatePlaybacksReply(r));
		}

		internal static bool i_CqxiAVPlaybackGroup_StartPlay(CqxiAVPlaybackGroup* pGroup, int nPlayStep, uint nSpeedPercent)
		{
			GroupGlue glue = Group(pGroup);
			CqxAVPlayback* pb = i_CqxiAVPlaybackGroup_FindPlayback(pGroup, 0);
			return pb != null && QsApi.Playback_StartPlay(pb, nPlayStep, nSpeedPercent, true, false, r => glue.Listener.OnStartPlayReply(r));
		}

		internal static bool i_CqxiAVPlaybackGroup_StopPlay(CqxiAVPlaybackGroup* pGroup)
		{
			GroupGlue glue = Group(pGroup);
			CqxAVPlayback* pb = i_CqxiAVPlaybackGroup_FindPlayback(pGroup, 0);
			return pb != null && QsApi.Playback_StopPlay(pb, r => glue.Listener.OnStopPlayReply(r));
		}

		/// <summary>Steps a frame either way, or sets the playback going forward or backward.</summary>
		internal static bool i_CqxiAVPlaybackGroup_Move(CqxiAVPlaybackGroup* pGroup, e_QS_MoveType eMoveType)
		{
			GroupGlue glue = Group(pGroup);
			CqxAVPlayback* pb = i_CqxiAVPlaybackGroup_FindPlayback(pGroup, 0);
			if (pb == null)
				return false;
			switch (eMoveType)
			{
				case e_QS_MoveType.MOVE_PLAY_FORWARD:
					return QsApi.Playback_StartPlay(pb, 1, 100, true, false, r => glue.Listener.OnMoveReply(r));
				case e_QS_MoveType.MOVE_PLAY_BACKWARD:
					return QsApi.Playback_StartPlay(pb, -1, 100, true, false, r => glue.Listener.OnMoveReply(r));
				case e_QS_MoveType.e_QS_MoveNext:
				case e_QS_MoveType.e_QS_MovePrevious:
					return QsApi.Playback_Move(pb, eMoveType == e_QS_MoveType.e_QS_MoveNext ? 2 : 3, (r, pEnd) =>
					{
						if (r == e_CQ_RESULT.isS_OK)
							DrawFrame(glue, 0);
						glue.Listener.OnMoveReply(r);
					});
			}
			return false;
		}

		internal static bool i_CqxiAVPlaybackGroup_MoveToTime(CqxiAVPlaybackGroup* pGroup, s_QS_Time* pTime)
		{
			GroupGlue glue = Group(pGroup);
			CqxAVPlayback* pb = i_CqxiAVPlaybackGroup_FindPlayback(pGroup, 0);
			return pb != null && QsApi.Playback_MoveToTime(pb, ToDateTime(pTime), r =>
			{
				if (r == e_CQ_RESULT.isS_OK)
					DrawFrame(glue, 0);
				glue.Listener.OnMoveToTimeReply(r);
			});
		}

		internal static uint i_CqxiAVPlaybackGroup_GetNumberOfPlaybacks(CqxiAVPlaybackGroup* pGroup)
		{
			return (uint)Group(pGroup).Playbacks.Count;
		}

		private static CqxAVPlayback* i_CqxiAVPlaybackGroup_FindPlayback(CqxiAVPlaybackGroup* pGroup, uint nPlaybackID)
		{
			IntPtr pb;
			GroupGlue glue = Group(pGroup);
			return (glue != null && glue.Playbacks.TryGetValue(nPlaybackID, out pb)) ? (CqxAVPlayback*)pb : null;
		}

		private static e_CQ_RESULT i_CqxiAVPlaybackGroup_Refresh_Frame(CqxiAVPlaybackGroup* pGroup, uint nPlaybackID)
		{
			if (i_CqxiAVPlaybackGroup_FindPlayback(pGroup, nPlaybackID) == null)
				return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
			DrawFrame(Group(pGroup), nPlaybackID);
			return e_CQ_RESULT.CQ_SUCCESS;
		}

		private static e_CQ_RESULT i_CqxiAVPlaybackGroup_Mask(CqxiAVPlaybackGroup* pGroup, uint nPlaybackID, bool bMask)
		{
			if (i_CqxiAVPlaybackGroup_FindPlayback(pGroup, nPlaybackID) == null)
				return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
			Group(pGroup).Masked = bMask;
			DrawFrame(Group(pGroup), nPlaybackID);
			return e_CQ_RESULT.CQ_SUCCESS;
		}

		private static bool i_CqxiAVPlaybackGroup_IsPlaying(CqxiAVPlaybackGroup* pGroup)
		{
			PlaybackCurrentState state = i_CqxiAVPlaybackGroup_GetPlaybackCurrentState(pGroup);
			return state == PlaybackCurrentState.PLAYBACK_MOVING_FORWARD || state == PlaybackCurrentState.PLAYBACK_MOVING_BACKWARDS;
		}

		private static PlaybackCurrentState i_CqxiAVPlaybackGroup_GetPlaybackCurrentState(CqxiAVPlaybackGroup* pGroup)
		{
			CqxAVPlayback* pb = i_CqxiAVPlaybackGroup_FindPlayback(pGroup, 0);
			if (pb == null || !QsApi.Playback_Get(pb).IsOpen)
				return PlaybackCurrentState.PLAYBACK_INVALID;
			switch (pb->playback.eState)
			{
				case QsPlayback.StatePlay: return PlaybackCurrentState.PLAYBACK_MOVING_FORWARD;
				case QsPlayback.StatePlayBackwards: return PlaybackCurrentState.PLAYBACK_MOVING_BACKWARDS;
			}
			return PlaybackCurrentState.PLAYBACK_STOPPED;
		}

		private static e_QS_SiteType i_CqxiAvPlayback_GetSiteType(CqxAVPlayback* pb)
		{
			return pb->playback.dbSite.eSiteType;
		}

		private static s_QS_SiteID* i_CqxiAvPlayback_GetSiteId(CqxAVPlayback* pb)
		{
			return &pb->playback.dbSite.SiteID;
		}

		private static byte* i_CqxiAvPlayback_GetIpOfSite(CqxAVPlayback* pb)
		{
			return (byte*)&pb->playback.dbSiteIPv4;
		}

		private static s_QS_DeviceAddress* i_CqxiAvPlayback_GetDeviceAddress(CqxAVPlayback* pb)
		{
			return &pb->playback.devAddr;
		}

		private static s_QS_FrameDetails* i_CqPlayback_GetCurrentFrameDetails(CqPlayback* pqPlayback)
		{
			return &((CqxAVPlayback*)((byte*)pqPlayback - CqPlaybackOffset))->playback.frameDetails;
		}

		private static s_QS_DBPosition* i_CqPlayback_GetCurrentPosition(CqPlayback* pqPlayback)
		{
			return &((CqxAVPlayback*)((byte*)pqPlayback - CqPlaybackOffset))->playback.position;
		}

		private static void Destroy_i_CqxiAVPlaybackGroup(CqxiAVPlaybackGroup* pGroup)
		{
			GroupGlue glue = Group(pGroup);
			if (glue != null)
				foreach (IntPtr pb in glue.Playbacks.Values)
				{
					QsPlayback playback = QsApi.Playback_Get((void*)pb);
					if (playback != null)
						playback.Close();
					QsApi.Release((void*)pb);
				}
			NativeObject.Delete(pGroup);
		}

		private static void Destroy_i_CqiNucleus(CqiNucleus* pNucleus)
		{
			NativeObject.Delete(pNucleus);
		}
	}
}
