namespace DalvaTo
{
	// NOTE:
	// The native playback's current state, numbered as MqsPlaybackState.
	public enum PlaybackCurrentState
	{
		Error = 0,
		EmptyPlayback = 1,
		PausedBeforeFirst = 2,
		PausedFirst = 3,
		Paused = 4,
		PausedLast = 5,
		PausedAfterLast = 6,
		Play = 7,
		FastForward = 8,
		PlayBackwards = 9,
		Rewind = 10,
	}
}
