/*
 * Keeps each live video object's managed state in a LiveVideoGlue held in a static dictionary
 * keyed by the object's address, guarded by locking that dictionary. CreateLiveVideo must run
 * first: it allocates the object and two NativeArena buffers and registers the glue, which
 * DeleteLiveVideo later stops, unregisters and frees. ActivateLiveVideo stores the address and,
 * when given, sixteen site bytes; on a successful reply it starts a thread-pool timer with a 200
 * ms period whose RenderFrame builds a bitmap and swaps it into the window's BackgroundImage
 * through BeginInvoke, disposing the previous image. Glue gives null for an address never created
 * or already deleted; IsPtzDialogOpen, GetFramesShown, IsRecording and DeleteLiveVideo test for
 * that, and the other callers expect a registered object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ApiWinFormsBase
{
	/// <summary>
	/// Stand-in for 001's glue to the native live video (the quadro_quadro_* functions) and for the
	/// SDK's video renderer: the live video object lives in NativeArena memory laid out as
	/// CqxLiveVideo, it is activated through the SDK stand-in's device requests, and while it is on
	/// the renderer draws a test picture (camera name and time) into the window it was given,
	/// five times a second. Replies reach the ILiveVideoListener on the SDK's worker thread.
	/// </summary>
	public partial class CqwLiveVideo
	{
		internal sealed class LiveVideoGlue
		{
			public CqxiLiveVideo.ILiveVideoListener Listener;
			public IntPtr hWnd;
			public string DeviceName;
			public e_QS_SiteSubType SubType;
			public IntPtr Ip;
			public IntPtr MoreInfoStart;
			public bool PtzDialogOpen;
			public bool Recording;
			public int Frames;
			public System.Threading.Timer Renderer;
		}

		private static readonly Dictionary<IntPtr, LiveVideoGlue> s_glue = new Dictionary<IntPtr, LiveVideoGlue>();

		internal static unsafe LiveVideoGlue Glue(void* p)
		{
			LiveVideoGlue glue;
			lock (s_glue) s_glue.TryGetValue((IntPtr)p, out glue);
			return glue;
		}

		internal static unsafe CqxiLiveVideo* quadro_quadro_CreateLiveVideo(CqRecorder* pRecorder, CqxiLiveVideo.ILiveVideoListener listener)
		{
			void* p = QsApi.Device_Create(pRecorder, sizeof(CqxLiveVideo));
			LiveVideoGlue glue = new LiveVideoGlue();
			glue.Listener = listener;
			glue.Ip = (IntPtr)NativeArena.Alloc(16);
			glue.MoreInfoStart = (IntPtr)NativeArena.Alloc(sizeof(s_QS_MoreInfoStartLiveCamera));
			lock (s_glue) s_glue[(IntPtr)p] = glue;
			return (CqxiLiveVideo*)p;
		}

		/// <summary>
		/// Activates the camera: its name comes back with the reply, and frames start once it is on.
		/// </summary>
		internal static unsafe bool quadro_quadro_ActivateLiveVideo(CqxiLiveVideo* pVideo, s_QS_DeviceAddress* pDevAddr, byte* ipSite, e_QS_SiteSubType eSiteSubType, IntPtr hWnd)
		{
			CqxLiveVideo* p = (CqxLiveVideo*)pVideo;
			LiveVideoGlue glue = Glue(p);
			p->devAddr = *pDevAddr;
			glue.SubType = eSiteSubType;
			glue.hWnd = hWnd;
			if (ipSite != null)
				for (int i = 0; i < 16; i++)
					((byte*)glue.Ip)[i] = ipSite[i];
			return QsApi.Device_Activate(p, pDevAddr, 1, delegate (e_CQ_RESULT eResult)
			{
				p->eStatus = (eResult == e_CQ_RESULT.isS_OK) ? CqxLiveVideo.Status.Status_On : CqxLiveVideo.Status.Status_Off;
				sbyte* pszName = null;
				if (eResult == e_CQ_RESULT.isS_OK)
				{
					glue.DeviceName = QsApi.Device_GetState(p).Device.Name;
					pszName = NativeArena.NewString(glue.DeviceName);
					glue.Renderer = new System.Threading.Timer(delegate { RenderFrame(p, glue); }, null, 0, 200);
				}
				glue.Listener.OnActivateLiveVideoReply(pVideo, eResult, pszName);
			});
		}

		private static unsafe void RenderFrame(CqxLiveVideo* p, LiveVideoGlue glue)
		{
			Control window = Control.FromHandle(glue.hWnd);
			if (window == null || window.IsDisposed || !window.IsHandleCreated)
				return;
			DateTime now = DateTime.Now;
			long nTime = now.Ticks - 504911232000000000L;
			p->stream.lastFrameDetails.time.u_lo = (uint)nTime;
			p->stream.lastFrameDetails.time.u_hi = (uint)(nTime >> 32);
			Bitmap frame = new Bitmap(Math.Max(window.Width, 64), Math.Max(window.Height, 48));
			lock (QsPlayback.TextDrawLock)
			using (Graphics g = Graphics.FromImage(frame))
			using (Font font = new Font(FontFamily.GenericSansSerif, 10))
			{
				g.Clear(Color.DarkBlue);
				g.DrawString(glue.DeviceName, font, Brushes.White, 4, 4);
				g.DrawString(now.ToString("yyyy-MM-dd HH:mm:ss"), font, Brushes.Yellow, 4, 24);
			}
			try
			{
				window.BeginInvoke(new MethodInvoker(delegate
				{
					Image old = window.BackgroundImage;
					window.BackgroundImage = frame;
					if (old != null)
						old.Dispose();
					Interlocked.Increment(ref glue.Frames);
				}));
			}
			catch (InvalidOperationException)
			{
				frame.Dispose();
			}
		}

		private static unsafe void StopRenderer(LiveVideoGlue glue)
		{
			if (glue.Renderer != null)
			{
				glue.Renderer.Dispose();
				glue.Renderer = null;
			}
		}

		internal static unsafe bool quadro_quadro_DeactivateLiveVideo(CqxiLiveVideo* pVideo)
		{
			LiveVideoGlue glue = Glue(pVideo);
			StopRenderer(glue);
			return QsApi.Object_Deactivate(pVideo, delegate (e_CQ_RESULT eResult)
			{
				((CqxLiveVideo*)pVideo)->eStatus = CqxLiveVideo.Status.Status_Off;
				glue.Listener.OnDeactivateLiveVideoReply(pVideo, eResult);
			});
		}

		/// <summary>A PTZ command: refused for a camera without PTZ, reported as a PTZ command error.</summary>
		internal static unsafe bool quadro_quadro_SendPtzCommand(CqxiLiveVideo* pVideo, e_QS_PtzCommand eCommand)
		{
			LiveVideoGlue glue = Glue(pVideo);
			return QsApi.Ptz_Command(pVideo, (int)eCommand, delegate (e_CQ_RESULT eResult)
			{
				if (eResult != e_CQ_RESULT.isS_OK)
					glue.Listener.OnEventPtzCommandError(pVideo, eResult == e_CQ_RESULT.eCQ_UNSUPPORTED ? e_CQ_RESULT.E_CQ_NOT_AUTORIZED : eResult);
				else
					glue.Listener.OnReplyStartPtzAction(pVideo, eResult);
			});
		}

		internal static unsafe bool quadro_quadro_RequestOpenPtzDialog(CqxiLiveVideo* pVideo)
		{
			LiveVideoGlue glue = Glue(pVideo);
			return QsApi.Object_Request(pVideo, s => s.Device.Ptz ? e_CQ_RESULT.isS_OK : e_CQ_RESULT.eCQ_UNSUPPORTED, delegate (e_CQ_RESULT eResult)
			{
				if (eResult == e_CQ_RESULT.isS_OK)
					glue.PtzDialogOpen = true;
				glue.Listener.OnReplyOpenPtzDialog(pVideo, eResult);
			});
		}

		internal static unsafe bool quadro_quadro_IsPtzDialogOpen(CqxLiveVideo* p)
		{
			LiveVideoGlue glue = Glue(p);
			return glue != null && glue.PtzDialogOpen;
		}

		internal static unsafe e_CQ_RESULT quadro_quadro_RequestClosePtzDialog(CqxLiveVideo* p)
		{
			LiveVideoGlue glue = Glue(p);
			glue.PtzDialogOpen = false;
			QsSystem.Post(() => glue.Listener.OnReplyClosePtzDialog((CqxiLiveVideo*)p, e_CQ_RESULT.isS_OK));
			return e_CQ_RESULT.isS_OK;
		}

		internal static unsafe bool quadro_quadro_IsPtzDialogLoadable(CqxLiveVideo* p)
		{
			QsApi.DeviceState state = QsApi.Device_GetState(p);
			return state != null && state.Device != null && state.Device.Ptz;
		}

		/// <summary>New picture settings for an active camera: the reply, then the change event.</summary>
		internal static unsafe bool quadro_quadro_SetPictureSettings(CqxiLiveVideo* pVideo, s_QS_PictureSettings* pSettings)
		{
			LiveVideoGlue glue = Glue(pVideo);
			s_QS_PictureSettings settings = *pSettings;
			return QsApi.Object_Request(pVideo, s => e_CQ_RESULT.isS_OK, delegate (e_CQ_RESULT eResult)
			{
				if (eResult == e_CQ_RESULT.isS_OK)
					((CqxLiveVideo*)pVideo)->stream.pictureSettings = settings;
				glue.Listener.OnSetPictureSettingsReply(pVideo, eResult, null);
				if (eResult == e_CQ_RESULT.isS_OK)
					glue.Listener.OnPictureSettingsChangedEvent(pVideo, eResult, null);
			});
		}

		internal static unsafe bool quadro_quadro_ChangeLiveCameraParameters(CqxiLiveVideo* pVideo, uint uQuality, uint uMode)
		{
			LiveVideoGlue glue = Glue(pVideo);
			return QsApi.Object_Request(pVideo, s => e_CQ_RESULT.isS_OK, delegate (e_CQ_RESULT eResult)
			{
				glue.Listener.OnChangeLiveCameraParametersReply(pVideo, eResult, null);
			});
		}

		internal static unsafe int quadro_quadro_GetFramesShown(CqxiLiveVideo* pVideo)
		{
			LiveVideoGlue glue = Glue(pVideo);
			return glue == null ? 0 : glue.Frames;
		}

		private static unsafe e_QS_SiteType quadro_quadro_GetSiteTypeOfLiveVideo(CqxLiveVideo* p)
		{
			return p->devAddr.site.eSiteType;
		}

		private static unsafe s_QS_SiteID* quadro_quadro_GetSiteIdOfLiveVideo(CqxLiveVideo* p)
		{
			return &p->devAddr.site.SiteID;
		}

		private static unsafe byte* quadro_quadro_GetIpOfLiveVideo(CqxLiveVideo* p)
		{
			return (byte*)Glue(p).Ip;
		}

		private static unsafe s_QS_DeviceAddress* quadro_quadro_GetDeviceAddressOfLiveVideo(CqxLiveVideo* p)
		{
			return &p->devAddr;
		}

		private static unsafe e_QS_SiteSubType quadro_quadro_GetSiteSubTypeOfLiveVideo(CqxLiveVideo* p)
		{
			return Glue(p).SubType;
		}

		private static unsafe void quadro_quadro_ResolveFeedback(CqRecorder* pRecorder, uint nMessage, void* pMoreInfo)
		{
		}

		private static unsafe bool quadro_quadro_IsRecording(CqLiveVideoStream* pStream)
		{
			LiveVideoGlue glue = Glue((byte*)pStream - 1060);
			return glue != null && glue.Recording;
		}

		private static unsafe s_QS_Time* quadro_quadro_GetTimeOfLastFrame(CqLiveVideoStream* pStream)
		{
			return &pStream->lastFrameDetails.time;
		}

		private static unsafe s_QS_PictureSettings* quadro_quadro_GetPictureSettingsOfLiveVideo(CqLiveVideoStream* pStream)
		{
			return &pStream->pictureSettings;
		}

		private static unsafe s_QS_MoreInfoStartLiveCamera* quadro_quadro_GetMoreInfoStartLiveCameraOfLiveVideo(CqxLiveVideo* p)
		{
			return (s_QS_MoreInfoStartLiveCamera*)Glue(p).MoreInfoStart;
		}

		private static unsafe s_QS_VideoFormat* quadro_quadro_GetVideoFormat(CqxLiveVideo* p)
		{
			return &p->videoFormat;
		}

		private static unsafe void quadro_quadro_DeleteLiveVideo(CqxiLiveVideo* pVideo)
		{
			LiveVideoGlue glue = Glue(pVideo);
			if (glue == null)
				return;
			StopRenderer(glue);
			lock (s_glue) s_glue.Remove((IntPtr)pVideo);
			NativeArena.Free((void*)glue.Ip);
			NativeArena.Free((void*)glue.MoreInfoStart);
			QsApi.Release(pVideo);
		}
	}
}
