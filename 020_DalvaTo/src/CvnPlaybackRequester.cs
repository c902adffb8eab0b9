/*
 * Forwards playback requests to CvnHelperThunk, passing the native handle m_performer with every
 * call. Request* methods start an operation, return the thunk's bool, and take a ReplyCbk for the
 * later reply. The Task-returning methods bind the matching Request* method and give it to
 * TaskDoer together with a default result value, either MqsResult.Error or null. Get*, Ask* and
 * IsPlayStarted return the thunk's answer directly. Frame and end-of-file notifications enter
 * through the internal FireEvent_* methods and are re-raised as public events, and disposal
 * destroys the native performer and zeroes the handle.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.InteropServices;

namespace DalvaTo
{
	/// <summary>
	/// 	Provides all the services related to video playback.
	/// 	That is Activate, Move and Deactivate the playback.
	/// </summary>
	public partial class CvnPlaybackRequester : IDisposable
	{
		/// <summary>
		/// Native performer handle passed as the first argument to every thunk call; dispose() sets
		/// it to IntPtr.Zero after destroying it.
		/// </summary>
		IntPtr m_performer;

		public event Action PlayEofEvent;
		public event Action<IValnebexFrame> PlayFrameEvent;
		public event Action<IValnebexFrame> ConvertedPlayFrameEvent;

		///	<summary>
		///	 Return status for Activation procedure
		///	</summary>
		public Status GetActivationStatus()
		{
			// Synchronous read of the activation state, with no reply callback.
			return CvnHelperThunk.Perform_PlaybackPerformer_GetActivationStatus(m_performer);
		}

		/// <summary>Initiate activation of Playback instance.</summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestActivate(DBDeviceDescriptor dbDevice, DateTime initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle, MqsFrameConverter frameConverter, ReplyCbk<MqsResult> callback)
		{
			// Video activation always asks for audio; only RequestActivateAudio lets the caller
			// turn audio output off.
			bool useAudio = true;
			return CvnHelperThunk.Perform_PlaybackPerformer_RequestActivate(m_performer, dbDevice, initTime, targetWinHandle, targetRectangle, frameConverter, useAudio, callback);
		}


		///	<summary>
		///	 Initiate activation of Playback instance, ONLY for audio playback.
		///	</summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestActivateAudio(DBDeviceDescriptor dbDevice, DateTime initTime, [MarshalAs (UnmanagedType.U1)] bool withAudioOutput, ReplyCbk<MqsResult> callback)
		{
			// Uses the same thunk as video activation but passes IntPtr.Zero for the window and
			// null for both the rectangle and the frame converter, so no video target is given.
			return CvnHelperThunk.Perform_PlaybackPerformer_RequestActivate(m_performer, dbDevice, initTime, System.IntPtr.Zero, null, null, withAudioOutput, callback);
		}


		/// <summary>Deactivate Playback instance</summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestDeactivate(ReplyCbk<MqsResult> callback)
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_RequestDeactivate(m_performer, callback);
		}


		/// <summary>
		///  Retrieves both time limits in one shot
		/// </summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestGetTimeLimits(uint nRequestID, ReplyCbk<ContextDataReply<TimePair, uint>> callback)
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_RequestGetTimeLimits(m_performer, nRequestID, callback);
		}


		public PointMapQuery RequestGetPointMap(uint numIntervalPoints, DateTime intervalStart, DateTime intervalEnd, ReplyCbk<DataReply<byte[]>> callback)
		{
			PointMapQuery isto = null;
			// The thunk returns a native pointer for the started query. Zero makes the method
			// return null; otherwise the pointer is wrapped in a PointMapQuery whose first
			// constructor argument is 0.
			System.IntPtr ptr1 = CvnHelperThunk.Perform_PlaybackPerformer_RequestGetPointMap(m_performer,  numIntervalPoints, intervalStart, intervalEnd, callback);
			if (ptr1 == System.IntPtr.Zero) {
				isto = null;
			}
			else {
				isto = new PointMapQuery(0, ptr1);
			}
			return isto;
		}


		///	<summary> Requests move of the playback.</summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestMove(MqsMoveType moveType, ReplyCbk<DataReply<EpisodeEndData>> callback)
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_RequestMove(m_performer, moveType, callback);
		}

		///	<summary>
		///		Requests move playback to the position specified.
		///</summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestMoveToPosition(MqsDBPosition pos, ReplyCbk<MqsResult> callback)
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_RequestMoveToPosition(m_performer, pos, callback);
		}


		///	<summary>
		///		Requests move playback to the time specified.
		///</summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestMoveToTime(DateTime timeValue, ReplyCbk<MqsResult> callback)
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_RequestMoveToTime(m_performer, timeValue, callback);
		}


		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestStartPlay(int nPlayStep, uint nSpeedPercent, [MarshalAs (UnmanagedType.U1)] bool bGetFrameData, [MarshalAs (UnmanagedType.U1)] bool bEpisodesOnly, ReplyCbk<MqsResult> callback)
		{
			// Step and speed percent go to the native side unchanged; no range is checked here.
			return CvnHelperThunk.Perform_PlaybackPerformer_RequestStartPlay(m_performer, nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly, callback);
		}


		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestStopPlay(ReplyCbk<MqsResult> callback)
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_RequestStopPlay(m_performer, callback);
		}


		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestGetJpegSnapshot(string snapshotFile, ReplyCbk<MqsResult> callback)
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_RequestGetJpegSnapshot(m_performer, snapshotFile, callback);
		}


		public Task<MqsResult> Activate(DBDeviceDescriptor dbDevice, DateTime initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle, MqsFrameConverter frameConverter)
		{
			Func<DBDeviceDescriptor,DateTime,IntPtr,MqsWinRect,MqsFrameConverter,ReplyCbk<MqsResult>,bool> meth = RequestActivate;
			// The five arguments and the bound RequestActivate go to TaskDoer.Run, with
			// MqsResult.Error as the default result value.
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(dbDevice, initTime, targetWinHandle, targetRectangle, frameConverter, meth, MqsResult.Error);
			return task;
		}

		public Task<MqsResult> ActivateAudio(DBDeviceDescriptor dbDevice, DateTime initTime, [MarshalAs (UnmanagedType.U1)] bool withAudioOutput)
		{
			Func<DBDeviceDescriptor,DateTime,bool,ReplyCbk<MqsResult>,bool> meth = RequestActivateAudio;
			// Same pattern as Activate, binding the audio-only request instead.
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(dbDevice, initTime, withAudioOutput, meth, MqsResult.Error);
			return task;
		}

		///	<summary> Deactivate Playback instance </summary>
		public Task<MqsResult> Deactivate()
		{
			Func<ReplyCbk<MqsResult>,bool> meth = RequestDeactivate;
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(meth, MqsResult.Error);
			return task;
		}


		/// <summary>
		///  Retrieves both time limits in one shot
		/// </summary>
		public Task<ContextDataReply<TimePair, uint>> GetTimeLimits(uint nRequestID)
		{
			Func<uint,ReplyCbk<ContextDataReply<TimePair, uint>>,bool> meth = RequestGetTimeLimits;
			// The reply type is a class, so null is the default result value here instead of
			// MqsResult.Error.
			Task<ContextDataReply<TimePair, uint>> task = TaskDoer<ContextDataReply<TimePair, uint>>.Run(nRequestID, meth, null);
			return task;
		}


		/// <summary>
		///  Retrieves both time limits in one shot as a TimeLimitsPair
		/// </summary>
		public Task<TimeLimitsPair> GetTimeLimitsPair(uint nRequestID)
		{
			Task<TimeLimitsPair> task2 = null;
			Task<ContextDataReply<TimePair, uint>> task = null;
			task2 = null;
			// The ContinueWith below is chained onto this task; the caller only ever sees the
			// transformed TimeLimitsPair task.
			task = GetTimeLimits(nRequestID);
			// ContinueWith runs whether or not the GetTimeLimits task faulted, and
			// TransformTimeLimitsReply turns a faulted, canceled, refused or unsuccessful request
			// into a null TimeLimitsPair.
			task2 = task.ContinueWith<TimeLimitsPair>(TransformTimeLimitsReply);
			Task<TimeLimitsPair> isto = task2;

			return isto;
		}

		public Task<DataReply<byte[]>> GetPointMap(uint numIntervalPoints, DateTime intervalStart, DateTime intervalEnd)
		{
			Func<uint,DateTime,DateTime,ReplyCbk<DataReply<byte[]>>,PointMapQuery> meth = RequestGetPointMap;
			// RunX is used rather than Run because RequestGetPointMap returns a PointMapQuery
			// instead of a bool.
			Task<DataReply<byte[]>> task = TaskDoer<DataReply<byte[]>>.RunX(numIntervalPoints, intervalStart, intervalEnd, meth, null);
			return task;
		}


		///	<summary> Requests move of the playback.</summary>
		public Task<DataReply<EpisodeEndData>> Move(MqsMoveType moveType)
		{
			Func<MqsMoveType,ReplyCbk<DataReply<EpisodeEndData>>,bool> meth = RequestMove;
			// Null default result value, as for the other DataReply-based tasks.
			Task<DataReply<EpisodeEndData>> task = TaskDoer<DataReply<EpisodeEndData>>.Run(moveType, meth, null);
			return task;
		}

		///	<summary>
		///		Requests move playback to the position specified.
		///</summary>
		public Task<MqsResult> MoveToPosition(MqsDBPosition pos)
		{
			Func<MqsDBPosition,ReplyCbk<MqsResult>,bool> meth = RequestMoveToPosition;
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(pos, meth, MqsResult.Error);
			return task;
		}


		///	<summary>
		///		Requests move playback to the time specified.
		///</summary>
		public Task<MqsResult> MoveToTime(DateTime timeValue)
		{
			Func<DateTime,ReplyCbk<MqsResult>,bool> meth = RequestMoveToTime;
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(timeValue, meth, MqsResult.Error);
			return task;
		}


		public Task<MqsResult> StartPlay(int nPlayStep, uint nSpeedPercent, [MarshalAs (UnmanagedType.U1)] bool bGetFrameData, [MarshalAs (UnmanagedType.U1)] bool bEpisodesOnly)
		{
			Func<int,uint,bool,bool,ReplyCbk<MqsResult>,bool> meth = RequestStartPlay;
			// The four play arguments and the callback-taking method go to TaskDoer in the same
			// order as RequestStartPlay's parameters.
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly, meth, MqsResult.Error);
			return task;
		}

		public Task<MqsResult> StopPlay()
		{
			Func<ReplyCbk<MqsResult>,bool> meth = RequestStopPlay;
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(meth, MqsResult.Error);
			return task;
		}


		public Task<MqsResult> GetJpegSnapshot(string snapshotFile)
		{
			Func<string,ReplyCbk<MqsResult>,bool> meth = RequestGetJpegSnapshot;
			// The snapshot file path is passed to the native side as given; nothing here checks or
			// creates it.
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(snapshotFile, meth, MqsResult.Error);
			return task;
		}


		protected void raise_PlayEofEvent()
		{
			// Copying the delegate to a local keeps the null check and the call on the same
			// delegate if a handler is removed in between; raise_PlayFrameEvent and
			// raise_ConvertedPlayFrameEvent do the same.
			Action hookerA = PlayEofEvent;
			if (hookerA != null) {
				hookerA();
			}
		}

		protected void raise_PlayFrameEvent(IValnebexFrame value0)
		{
			Action<IValnebexFrame> hookerA = PlayFrameEvent;
			if (hookerA != null) {
				hookerA(value0);
			}
		}

		protected void raise_ConvertedPlayFrameEvent(IValnebexFrame value0)
		{
			Action<IValnebexFrame> hookerA = ConvertedPlayFrameEvent;
			if (hookerA != null) {
				hookerA(value0);
			}
		}

		/// <summary>
		///	Returns a datapack with all the relevant Playback parameters.
		/// </summary>
		public IPlaybackData GetPlaybackData()
		{
			// Unlike the Request* methods, this and the following getters return immediately with
			// the thunk's result.
			return CvnHelperThunk.Perform_PlaybackPerformer_GetPlaybackData(m_performer);
		}

		///	<summary>
		///	Returns a datapack with all the relevant Play() call parameters.
		/// </summary>
		public PlaybackPlayParams GetPlaybackPlayParams()
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_GetPlaybackPlayParams(m_performer);
		}

		/// <summary>
		/// 		Return the current playback time.
		/// </summary>
		public DateTime GetCurrentPlaybackTime()
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_GetCurrentPlaybackTime(m_performer);
		}


		///	<summary> Return the current playback DB position </summary>
		public MqsDBPosition GetCurrentPlaybackPosition()
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_GetCurrentPlaybackPosition(m_performer);
		}


		///	<summary> Returns true if play is started </summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool IsPlayStarted()
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_IsPlayStarted(m_performer);
		}


		[return:MarshalAs (UnmanagedType.U1)]
		public bool AskRefreshVideoOutput()
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_AskRefreshVideoOutput(m_performer);
		}


		[return:MarshalAs (UnmanagedType.U1)]
		public bool AskResizeVideoOutput(MqsWinRect targetRectangle)
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_AskResizeVideoOutput(m_performer, targetRectangle);
		}


		///	<summary>
		///	Clear the video's output window.
		///</summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool AskClearVideoOutput()
		{
			return CvnHelperThunk.Perform_PlaybackPerformer_AskClearVideoOutput(m_performer);
		}


		[return:MarshalAs (UnmanagedType.U1)]
		public bool AskZoomDigitally(int xMouse, int yMouse, int nZoomPercentFactor)
		{
			// The mouse coordinates and zoom percent are passed through unchanged.
			return CvnHelperThunk.Perform_PlaybackPerformer_AskZoomDigitally(m_performer, xMouse, yMouse, nZoomPercentFactor);
		}


		/// <summary>
		/// Internal, so only code in this assembly can raise PlayFrameEvent; handlers run on
		/// whatever thread calls this method.
		/// </summary>
		internal void FireEvent_PlayFrame(IValnebexFrame frame)
		{
			raise_PlayFrameEvent(frame);
		}


		internal void FireEvent_ConvertedPlayFrame(IValnebexFrame frame)
		{
			raise_ConvertedPlayFrameEvent(frame);
		}


		/// <summary>
		/// Raises PlayEofEvent synchronously on the caller's thread.
		/// </summary>
		internal void FireEvent_PlayEof()
		{
			raise_PlayEofEvent();
		}


		/// <summary>
		/// Yields null unless the task ran to completion with a reply whose result is Res_Success;
		/// time1 becomes the first limit and time2 the second.
		/// </summary>
		private TimeLimitsPair TransformTimeLimitsReply(Task<ContextDataReply<TimePair, uint>> t)
		{
			TimeLimitsPair isto;
			TimeLimitsPair reply = null;
			// The conditions short-circuit left to right: a faulted or canceled task fails the
			// status test before t.Result is read, which would otherwise throw an
			// AggregateException. A completed task with a null reply also yields null.
			if (t.Status == TaskStatus.RanToCompletion && t.Result != null && t.Result.Result == MqsResult.OK) {
				// For example, a reply whose Data has time1 = 08:00 and time2 = 09:00 becomes
				// TimeLimitsPair(08:00, 09:00).
				reply = new TimeLimitsPair(t.Result.Data.time1, t.Result.Data.time2);
				isto = reply;
			}
			else {
				isto = null;
			}
			return isto;
		}
		#region IDisposable Support
		private void dispose()
		{
			// Destroy runs on every dispose. Zeroing the handle afterwards means any later thunk
			// call, including a second dispose, receives IntPtr.Zero rather than the destroyed
			// handle.
			CvnHelperThunk.Perform_PlaybackPerformer_Destroy(m_performer);
			m_performer = IntPtr.Zero;
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs (UnmanagedType.U1)] bool disposing)
		{
			if (disposing) {
				dispose();
			}
			else {
				dispose();
			}
		}

		/// <summary>
		/// The finalizer destroys the native performer even when Dispose is never called.
		/// </summary>
		~CvnPlaybackRequester()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization after an explicit Dispose stops the finalizer from calling
			// Destroy a second time.
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
