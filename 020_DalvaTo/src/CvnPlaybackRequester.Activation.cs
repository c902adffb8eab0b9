using System;
using System.Net;

namespace DalvaTo
{
	public partial class CvnPlaybackRequester
	{
		/// <summary>
		/// Creates the playback of one device of the given type for the recorder's session.
		/// </summary>
		public CvnPlaybackRequester(ICvnRecorder hRecorder, MqsDeviceType deviceType)
		{
			m_performer = CvnHelperThunk.Perform_PlaybackPerformer_Create(this, hRecorder, deviceType);
		}

		/// <summary>
		/// Activation through the database site at the given IP, as the old-style playbacks
		/// (CvnPlayback, CvnPlaybackGroup) know it.
		/// </summary>
		internal unsafe bool RequestActivate(MqsSiteAddress dbSite, IPAddress dbSiteIP, MqsDBInformation dbInfo, MqsDeviceAddress device, DateTime initTime,
			IntPtr targetWinHandle, MqsWinRect targetRectangle, ReplyCbk<MqsResult> callback)
		{
			return Module1.PlaybackPerformer_RequestActivate((PlaybackPerformer*)m_performer, dbSite, dbSiteIP, dbInfo, device, initTime, targetWinHandle, targetRectangle, null, true, callback);
		}
	}
}
