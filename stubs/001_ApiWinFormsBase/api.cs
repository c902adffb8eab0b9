/*
 * Ties each native retriever block to a managed Retriever holding its listener, recorder and
 * playback. OpenPlaybackInit must succeed before GetFrameFromDatabase or OpenPlaybackTerminate can
 * act; otherwise they return eCQ_NOT_READY or eCQ_NOT_VALID. Replies come back through QsApi
 * callbacks. The bitmap and time buffers handed to OnReplyGetFrameFromDatabase are freed as soon
 * as it returns, so a listener must keep copies.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Stand-in for 001's glue to the native frames retriever (api.*): the retriever opens the
/// device's recordings in the database through the SDK stand-in's playback, and answers each
/// frame request with the picture of that moment (camera and time) as a bitmap, on the SDK's
/// worker thread, through the IFramesRetrieverListener.
/// </summary>
internal static unsafe class api
{
	private sealed class Retriever
	{
		public CqxiFramesRetriever.IFramesRetrieverListener Listener;
		public CqRecorder* Recorder;
		public CqxAVPlayback* Playback;
	}

	internal static CqxFramesRetriever* CreateFramesRetriever(CqRecorder* pRecorder, CqxiFramesRetriever.IFramesRetrieverListener listener,
		s_QS_SiteID* pSiteID, s_QS_DBInformation* pDbInfo, s_QS_DeviceAddress* pDeviceAddress)
	{
		CqxFramesRetriever* p = (CqxFramesRetriever*)NativeObject.New(sizeof(CqxFramesRetriever), new Retriever { Listener = listener, Recorder = pRecorder });
		if (pSiteID != null)
			p->playback.dbSite.SiteID = *pSiteID;
		if (pDbInfo != null)
			p->playback.dbInfo = *pDbInfo;
		if (pDeviceAddress != null)
			p->playback.devAddr = *pDeviceAddress;
		return p;
	}

	internal static void DeleteFramesRetriever(CqxFramesRetriever* p)
	{
		Retriever r = NativeObject.State<Retriever>(p);
		if (r != null && r.Playback != null)
		{
			QsPlayback pb = QsApi.Playback_Get(r.Playback);
			if (pb != null)
				pb.Close();
			QsApi.Release(r.Playback);
		}
		NativeObject.Delete(p);
	}

	internal static void OpenPlaybackSetSiteType(CqxPlayback* p, e_QS_SiteType eSiteType)
	{
		p->dbSite.eSiteType = eSiteType;
	}

	internal static void OpenPlaybackSetInitialStartTime(CqxPlayback* p, s_QS_Time* pTime)
	{
		((CqxFramesRetriever*)p)->initialStartTime = *pTime;
	}

	internal static void OpenPlaybackSetStartTime(CqxPlayback* p, s_QS_Time* pTime)
	{
		((CqxFramesRetriever*)p)->startTime = *pTime;
	}

	internal static void OpenPlaybackSetEndTime(CqxPlayback* p, s_QS_Time* pTime)
	{
		((CqxFramesRetriever*)p)->endTime = *pTime;
	}

	/// <summary>Opens the recordings from the initial start time; the listener hears the result.</summary>
	internal static e_CQ_RESULT OpenPlaybackInit(CqxFramesRetriever* p)
	{
		Retriever r = NativeObject.State<Retriever>(p);
		if (r == null || r.Playback != null)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		r.Playback = QsApi.Playback_Create(r.Recorder, null, null);
		bool bSent = QsApi.Playback_Activate(r.Playback, &p->playback.dbSite, null, &p->playback.dbInfo, &p->playback.devAddr,
			(DateTime)ConvertQsTimeToDateTime(&p->initialStartTime), result => r.Listener.OnReplyActivateFramesRetriever(result));
		return bSent ? e_CQ_RESULT.SUCCESS : e_CQ_RESULT.eCQ_ERROR;
	}

	internal static e_CQ_RESULT OpenPlaybackTerminate(CqxFramesRetriever* p)
	{
		Retriever r = NativeObject.State<Retriever>(p);
		if (r == null || r.Playback == null)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		QsApi.Playback_Deactivate(r.Playback, result => r.Listener.OnReplyDeactivateFramesRetriever(result));
		return e_CQ_RESULT.SUCCESS;
	}

	/// <summary>
	/// The frame at the time as a bitmap; a time outside the recordings answers eCQ_NOT_VALID
	/// with no bitmap.
	/// </summary>
	internal static e_CQ_RESULT GetFrameFromDatabase(CqxFramesRetriever* p, s_QS_Time* pTime)
	{
		Retriever r = NativeObject.State<Retriever>(p);
		if (r == null || r.Playback == null)
			return e_CQ_RESULT.eCQ_NOT_READY;
		s_QS_Time* pFrameTime = (s_QS_Time*)NativeArena.Alloc(sizeof(s_QS_Time));
		*pFrameTime = *pTime;
		QsApi.Playback_MoveToTime(r.Playback, (DateTime)ConvertQsTimeToDateTime(pFrameTime), result =>
		{
			s_QS_MoreInfoConvertFrameToBitmap info = new s_QS_MoreInfoConvertFrameToBitmap();
			byte[] data = null;
			if (result == e_CQ_RESULT.isS_OK)
			{
				using (Bitmap bmp = QsApi.Playback_Get(r.Playback).DrawFrame())
				using (MemoryStream ms = new MemoryStream())
				{
					bmp.Save(ms, ImageFormat.Bmp);
					data = ms.ToArray();
				}
				info.nBitmapSize = data.Length;
				info.pBitmapData = (byte*)NativeArena.Alloc(data.Length);
				Marshal.Copy(data, 0, (IntPtr)info.pBitmapData, data.Length);
			}
			r.Listener.OnReplyGetFrameFromDatabase(result, result == e_CQ_RESULT.isS_OK ? &info : null, pFrameTime);
			NativeArena.Free(info.pBitmapData);
			NativeArena.Free(pFrameTime);
		});
		return e_CQ_RESULT.SUCCESS;
	}

	internal static ValueType ConvertQsTimeToDateTime(s_QS_Time* pTime)
	{
		return new DateTime((((long)pTime->u_hi << 32) | pTime->u_lo) + 504911232000000000L);
	}

	internal static void ConvertDateTimeToQsTime(ValueType time, s_QS_Time* pTime)
	{
		long nTime = ((DateTime)time).Ticks - 504911232000000000L;
		pTime->u_lo = (uint)nTime;
		pTime->u_hi = (uint)(nTime >> 32);
	}
}
