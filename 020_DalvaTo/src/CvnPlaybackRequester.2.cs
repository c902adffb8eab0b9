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
	}
}
