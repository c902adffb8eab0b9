/*
 * Turns the callback-based playback requests into blocking calls that return a result, for a
 * single playback and for a group of playbacks. In CvnSyncPlayback, each request method hands a
 * requester method and a reply callback to a SyncDoer. The callback stores the reply in a field
 * for that operation and calls SetReplyHandled. The method returns that field when the doer
 * reports OK, and otherwise returns the doer's own code. CvnSyncPlaybackGroup packs the arguments
 * into object arrays for a SyncCallPerformer, and its reply callbacks pack results into arrays
 * that the calling method unpacks by position.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace DalvaTo
{
  /// <summary>
  /// Wraps a CvnPlaybackRequester. Request methods return the reply the requester delivered, and
  /// the requester's frame and end-of-file notifications are re-raised as this object's events.
  /// </summary>
  public class CvnSyncPlayback : IDisposable
  {
    private CvnPlaybackRequester m_requester;
    private SyncDoer m_doer;
    /// <summary>
    /// Each request kind has its own result field, so a reply to one kind of request never
    /// overwrites the stored result of another. A field keeps the last reply it received until the
    /// next reply of the same kind replaces it.
    /// </summary>
    private MqsResult m_activateResult;
    private MqsResult m_deactivateResult;
    private ContextDataReply<TimePair, uint> m_getTimeLimitsResult;
    private DataReply<EpisodeEndData> m_moveResult;
    private MqsResult m_moveToTimeResult;
    private MqsResult m_moveToPositionResult;
    private MqsResult m_startPlayResult;
    private MqsResult m_stopPlayResult;
    private MqsResult m_getJpegSnapshotResult;

    public event Action<IValnebexFrame> PlayFrameEvent;
    public event Action<IValnebexFrame> ConvertedPlayFrameEvent;
    public event Action PlayEofEvent;

    /// <summary>
    /// The doer is created before the requester, so both exist before any request can be made. The
    /// requester's three events are forwarded here through the Fire methods, and this class
    /// subscribes to them only once, in this constructor.
    /// </summary>
    public CvnSyncPlayback(ICvnRecorder hRecorder, MqsDeviceType deviceType)
    {
      m_doer = new SyncDoer();
      m_requester = new CvnPlaybackRequester(hRecorder, deviceType);
      m_requester.PlayFrameEvent += new Action<IValnebexFrame>(Fire_PlayFrameEvent);
      m_requester.ConvertedPlayFrameEvent += new Action<IValnebexFrame>(FireEvent_ConvertedPlayFrame);
      m_requester.PlayEofEvent += new Action(Fire_PlayEofEvent);
    }

    private void DisposeManaged()
    {
      ReleaseResources();
    }

    /// <summary>
    /// Disposes the requester first and then the doer. Each is null-checked, but the fields are not
    /// cleared, so a second Dispose call reaches both objects again.
    /// </summary>
    private void ReleaseResources()
    {
      IDisposable requester = m_requester;
      if (requester != null)
      {
        requester.Dispose();
      }
      IDisposable doer = m_doer;
      if (doer != null)
      {
        doer.Dispose();
      }
    }

    public Status GetActivationStatus()
    {
      return m_requester.GetActivationStatus();
    }

    public bool IsPlayStarted()
    {
      return m_requester.IsPlayStarted();
    }

    /// <summary>
    /// The doer passes the five arguments and OnActivateReply to RequestActivate. If the doer
    /// returns OK, the activation result stored by OnActivateReply is returned. Any other doer
    /// code, for example a failure to issue the request, is returned unchanged.
    /// </summary>
    public MqsResult Activate(DBDeviceDescriptor dbDevice, DateTime initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle, MqsFrameConverter frameConverter)
    {
      MqsResult result = m_doer.DoRequest6<DBDeviceDescriptor, DateTime, IntPtr, MqsWinRect, MqsFrameConverter, ReplyCbk<MqsResult>>(
        new Func6<DBDeviceDescriptor, DateTime, IntPtr, MqsWinRect, MqsFrameConverter, ReplyCbk<MqsResult>, bool>(m_requester.RequestActivate),
        dbDevice, initTime, targetWinHandle, targetRectangle, frameConverter,
        new ReplyCbk<MqsResult>(OnActivateReply));
      return result == MqsResult.OK ? m_activateResult : result;
    }

    public MqsResult Deactivate()
    {
      MqsResult result = m_doer.DoRequest1<ReplyCbk<MqsResult>>(
        new Func1<ReplyCbk<MqsResult>, bool>(m_requester.RequestDeactivate),
        new ReplyCbk<MqsResult>(OnDeactivateReply));
      return result == MqsResult.OK ? m_deactivateResult : result;
    }

    /// <summary>
    /// The request ID is always 0 here. Unlike the MqsResult methods, a non-OK doer result yields
    /// null rather than a reply, so callers must null-check the return value.
    /// </summary>
    public ContextDataReply<TimePair, uint> GetTimeLimits()
    {
      uint requestID = 0u;
      MqsResult result = m_doer.DoRequest2<uint, ReplyCbk<ContextDataReply<TimePair, uint>>>(
        new Func2<uint, ReplyCbk<ContextDataReply<TimePair, uint>>, bool>(m_requester.RequestGetTimeLimits),
        requestID,
        new ReplyCbk<ContextDataReply<TimePair, uint>>(OnGetTimeLimitsReply));
      return result == MqsResult.OK ? m_getTimeLimitsResult : null;
    }

    public DataReply<byte[]> GetPointMap(uint numIntervalPoints, DateTime intervalStart, DateTime intervalEnd)
    {
      // The requester's method is asynchronous. Reading Result blocks the calling thread until the
      // task completes, and a faulted task surfaces here as an AggregateException.
      Task<DataReply<byte[]>> task = m_requester.GetPointMap(numIntervalPoints, intervalStart, intervalEnd);
      return task.Result;
    }

    public DataReply<EpisodeEndData> Move(MqsMoveType moveType)
    {
      MqsResult result = m_doer.DoRequest2<MqsMoveType, ReplyCbk<DataReply<EpisodeEndData>>>(
        new Func2<MqsMoveType, ReplyCbk<DataReply<EpisodeEndData>>, bool>(m_requester.RequestMove),
        moveType,
        new ReplyCbk<DataReply<EpisodeEndData>>(OnMoveReply));
      // A doer failure is wrapped in a new DataReply carrying that code, so callers always receive
      // a non-null reply object.
      return result == MqsResult.OK ? m_moveResult : new DataReply<EpisodeEndData>(result);
    }

    public MqsResult MoveToTime(DateTime timeValue)
    {
      MqsResult result = m_doer.DoRequest2<DateTime, ReplyCbk<MqsResult>>(
        new Func2<DateTime, ReplyCbk<MqsResult>, bool>(m_requester.RequestMoveToTime),
        timeValue,
        new ReplyCbk<MqsResult>(OnMoveToTimeReply));
      return result == MqsResult.OK ? m_moveToTimeResult : result;
    }

    public MqsResult MoveToPosition(MqsDBPosition pos)
    {
      MqsResult result = m_doer.DoRequest2<MqsDBPosition, ReplyCbk<MqsResult>>(
        new Func2<MqsDBPosition, ReplyCbk<MqsResult>, bool>(m_requester.RequestMoveToPosition),
        pos,
        new ReplyCbk<MqsResult>(OnMoveToPositionReply));
      return result == MqsResult.OK ? m_moveToPositionResult : result;
    }

    /// <summary>
    /// Frame data is always requested and episodesOnly is always false. Only the step and the speed
    /// percent come from the caller.
    /// </summary>
    public MqsResult StartPlay(int nPlayStep, uint nSpeedPercent)
    {
      // These two fixed values are passed on as the third and fourth arguments of
      // RequestStartPlay.
      bool getFrameData = true;
      bool episodesOnly = false;
      MqsResult result = m_doer.DoRequest5<int, uint, bool, bool, ReplyCbk<MqsResult>>(
        new Func5<int, uint, bool, bool, ReplyCbk<MqsResult>, bool>(m_requester.RequestStartPlay),
        nPlayStep, nSpeedPercent, getFrameData, episodesOnly,
        new ReplyCbk<MqsResult>(OnStartPlayReply));
      return result == MqsResult.OK ? m_startPlayResult : result;
    }

    public MqsResult StopPlay()
    {
      MqsResult result = m_doer.DoRequest1<ReplyCbk<MqsResult>>(
        new Func1<ReplyCbk<MqsResult>, bool>(m_requester.RequestStopPlay),
        new ReplyCbk<MqsResult>(OnStopPlayReply));
      return result == MqsResult.OK ? m_stopPlayResult : result;
    }

    public MqsResult GetJpegSnapshot(string jpegSnapshotFile)
    {
      MqsResult result = m_doer.DoRequest2<string, ReplyCbk<MqsResult>>(
        new Func2<string, ReplyCbk<MqsResult>, bool>(m_requester.RequestGetJpegSnapshot),
        jpegSnapshotFile,
        new ReplyCbk<MqsResult>(OnGetJpegSnapshotReply));
      return result == MqsResult.OK ? m_getJpegSnapshotResult : result;
    }

    /// <summary>
    /// The Ask methods and the two getters call the requester directly without going through the
    /// doer, and return its answer as is.
    /// </summary>
    public bool AskRefreshVideoOutput()
    {
      return m_requester.AskRefreshVideoOutput();
    }

    public bool AskClearVideoOutput()
    {
      return m_requester.AskClearVideoOutput();
    }

    public bool AskResizeVideoOutput(MqsWinRect targetRectangle)
    {
      return m_requester.AskResizeVideoOutput(targetRectangle);
    }

    public IPlaybackData GetPlaybackData()
    {
      return m_requester.GetPlaybackData();
    }

    public PlaybackPlayParams GetPlaybackPlayParams()
    {
      return m_requester.GetPlaybackPlayParams();
    }

    /// <summary>
    /// Each reply handler stores its value before calling SetReplyHandled. The wrapper method reads
    /// the field only after the doer returns, so swapping these two steps could let the method read
    /// the previous reply.
    /// </summary>
    internal void OnActivateReply(MqsResult result)
    {
      m_activateResult = result;
      m_doer.SetReplyHandled();
    }

    internal void OnDeactivateReply(MqsResult result)
    {
      m_deactivateResult = result;
      m_doer.SetReplyHandled();
    }

    internal void OnMoveToTimeReply(MqsResult result)
    {
      m_moveToTimeResult = result;
      m_doer.SetReplyHandled();
    }

    internal void OnMoveToPositionReply(MqsResult result)
    {
      m_moveToPositionResult = result;
      m_doer.SetReplyHandled();
    }

    internal void OnStartPlayReply(MqsResult result)
    {
      m_startPlayResult = result;
      m_doer.SetReplyHandled();
    }

    internal void OnStopPlayReply(MqsResult result)
    {
      m_stopPlayResult = result;
      m_doer.SetReplyHandled();
    }

    /// <summary>
    /// The whole reply object is stored, including its context value, which is the request ID
    /// passed in by GetTimeLimits.
    /// </summary>
    internal void OnGetTimeLimitsReply(ContextDataReply<TimePair, uint> replyData)
    {
      m_getTimeLimitsResult = replyData;
      m_doer.SetReplyHandled();
    }

    internal void OnMoveReply(DataReply<EpisodeEndData> data)
    {
      m_moveResult = data;
      m_doer.SetReplyHandled();
    }

    internal void OnGetJpegSnapshotReply(MqsResult result)
    {
      m_getJpegSnapshotResult = result;
      m_doer.SetReplyHandled();
    }

    /// <summary>
    /// The handler is copied to a local before the null check. This way, a subscriber removed on
    /// another thread between the check and the call cannot cause a null invocation.
    /// </summary>
    private void Fire_PlayFrameEvent(IValnebexFrame frame)
    {
      Action<IValnebexFrame> handler = PlayFrameEvent;
      if (handler != null)
      {
        handler(frame);
      }
    }

    /// <summary>
    /// Forwards the requester's converted frames, which are raised separately from the raw frames
    /// handled by Fire_PlayFrameEvent.
    /// </summary>
    private void FireEvent_ConvertedPlayFrame(IValnebexFrame frame)
    {
      Action<IValnebexFrame> handler = ConvertedPlayFrameEvent;
      if (handler != null)
      {
        handler(frame);
      }
    }

    private void Fire_PlayEofEvent()
    {
      Action handler = PlayEofEvent;
      if (handler != null)
      {
        handler();
      }
    }

    /// <summary>
    /// Both branches end in ReleaseResources. The disposing flag only chooses whether the call goes
    /// through DisposeManaged.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        DisposeManaged();
      }
      else
      {
        ReleaseResources();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Wraps a CvnPlaybackGroup. The add, remove and Ask methods pass straight through to the group,
  /// while the request methods run through a SyncCallPerformer bound to the group's reply manager.
  /// </summary>
  public class CvnSyncPlaybackGroup : IDisposable
  {
    private CvnPlaybackGroup m_group;
    private SyncCallPerformer m_syncPerformer;

    public CvnSyncPlaybackGroup(ICvnRecorder hRecorder)
    {
      // The group must exist before the performer, because the performer is built from the group's
      // reply manager.
      m_group = new CvnPlaybackGroup(hRecorder, false);
      m_syncPerformer = new SyncCallPerformer(m_group.GetReplyManager());
    }

    /// <summary>
    /// The performer is disposed before the group it was built from. The as-cast means the
    /// performer is disposed only if it implements IDisposable.
    /// </summary>
    private void ReleaseResources()
    {
      IDisposable syncPerformer = m_syncPerformer as IDisposable;
      if (syncPerformer != null)
      {
        syncPerformer.Dispose();
      }
      IDisposable group = m_group;
      if (group != null)
      {
        group.Dispose();
      }
    }

    private void DisposeManaged()
    {
      ReleaseResources();
    }

    public bool AddVideoPlayback(uint playbackID, IPAddress dbSiteIP, MqsSiteType dbSiteType, MqsSiteID dbSiteID, MqsDBInformation dbInfo, MqsDeviceAddress devAddr, ValueType initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle)
    {
      return m_group.AddVideoPlayback(playbackID, dbSiteIP, dbSiteType, dbSiteID, dbInfo, devAddr, initTime, targetWinHandle, targetRectangle);
    }

    public bool AddAudioPlayback(uint playbackID, IPAddress dbSiteIP, MqsSiteType dbSiteType, MqsSiteID dbSiteID, MqsDBInformation dbInfo, MqsDeviceAddress devAddr, ValueType initTime)
    {
      return m_group.AddAudioPlayback(playbackID, dbSiteIP, dbSiteType, dbSiteID, dbInfo, devAddr, initTime);
    }

    public bool RemoveInactivePlaybacks()
    {
      return m_group.RemoveInactivePlaybacks();
    }

    public bool AskRefreshVideoOutputs()
    {
      return m_group.AskRefreshVideoOutputs();
    }

    public bool AskRefreshPlaybackVideoOutput(uint playbackID)
    {
      return m_group.AskRefreshPlaybackVideoOutput(playbackID);
    }

    public bool AskClearPlaybackVideoOutput(uint playbackID)
    {
      return m_group.AskClearPlaybackVideoOutput(playbackID);
    }

    public bool AskResizePlaybackVideoOutput(uint playbackID, MqsWinRect targetRectangle)
    {
      return m_group.AskResizePlaybackVideoOutput(playbackID, targetRectangle);
    }

    /// <summary>
    /// Activation, deactivation and stop take no arguments besides the callback, so they share
    /// DoNoParamActionSync.
    /// </summary>
    public MqsResult ActivatePlaybacks()
    {
      return DoNoParamActionSync(new Func<ReplyCbk<MqsResult>, bool>(m_group.RequestActivatePlaybacks));
    }

    public MqsResult DeactivatePlaybacks()
    {
      return DoNoParamActionSync(new Func<ReplyCbk<MqsResult>, bool>(m_group.RequestDeactivatePlaybacks));
    }

    /// <summary>
    /// The argument order here, IDs and then callback, must match the parameters of
    /// RequestDeactivateGivenPlaybacksDelegate, because the performer receives them as an untyped
    /// array. This method calls PerformMqsSyncCall, while the other requests call PerformSyncCall.
    /// </summary>
    public MqsResult DeactivateGivenPlaybacks(IEnumerable<uint> playbackIDs)
    {
      Delegate request = new RequestDeactivateGivenPlaybacksDelegate(m_group.RequestDeactivateGivenPlaybacks);
      ReplyCbk<MqsResult> replyCallback = new ReplyCbk<MqsResult>(OnSyncActionReply);
      object[] args = new object[] { playbackIDs, replyCallback };
      object[] reply = m_syncPerformer.PerformMqsSyncCall(request, args, 20000);
      // OnSyncActionReply packs the single result at index 0, so the result is read from that
      // index and cast back.
      return (MqsResult)reply[0];
    }

    /// <summary>
    /// The arguments are the move type and then the callback, in the order RequestMoveDelegate
    /// expects.
    /// </summary>
    public MqsResult Move(MqsMoveType moveType)
    {
      Delegate request = new RequestMoveDelegate(m_group.RequestMove);
      ReplyCbk<MqsResult> replyCallback = new ReplyCbk<MqsResult>(OnSyncActionReply);
      object[] args = new object[] { moveType, replyCallback };
      object[] reply = m_syncPerformer.PerformSyncCall(request, args, 20000);
      return (MqsResult)reply[0];
    }

    /// <summary>
    /// The time arrives as a ValueType and is passed on boxed, without any conversion here.
    /// </summary>
    public MqsResult MoveToTime(ValueType timeValue)
    {
      Delegate request = new RequestMoveToTimeDelegate(m_group.RequestMoveToTime);
      ReplyCbk<MqsResult> replyCallback = new ReplyCbk<MqsResult>(OnSyncActionReply);
      object[] args = new object[] { timeValue, replyCallback };
      object[] reply = m_syncPerformer.PerformSyncCall(request, args, 20000);
      return (MqsResult)reply[0];
    }

    public MqsResult StartPlay(int nPlayStep, uint nSpeedPercent, bool bGetFrameData, bool bEpisodesOnly)
    {
      Delegate request = new RequestStartPlayDelegate(m_group.RequestStartPlay);
      ReplyCbk<MqsResult> replyCallback = new ReplyCbk<MqsResult>(OnSyncActionReply);
      // Four values and the callback are passed in the order RequestStartPlayDelegate declares.
      // Unlike the single-playback StartPlay, the frame-data and episodes-only flags come from the
      // caller.
      object[] args = new object[] { nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly, replyCallback };
      object[] reply = m_syncPerformer.PerformSyncCall(request, args, 20000);
      return (MqsResult)reply[0];
    }

    public MqsResult StopPlay()
    {
      return DoNoParamActionSync(new Func<ReplyCbk<MqsResult>, bool>(m_group.RequestStopPlay));
    }

    /// <summary>
    /// The reply array uses the positions that OnSyncGetPlaybackLimitsReply fills: 0 holds the
    /// playback ID, 1 the result, 2 the request ID and 3 the limits. Changing the packing order in
    /// either place makes these casts throw InvalidCastException.
    /// </summary>
    public CvnSyncPlaybackGroup.TimeLimitsReplyData GetPlaybackLimits(uint playbackID, uint nRequestID)
    {
      Delegate request = new RequestGetPlaybackLimitsDelegate(m_group.RequestGetPlaybackLimits);
      CvnPlaybackGroup.GetPlaybackLimitsReplyCallback replyCallback = new CvnPlaybackGroup.GetPlaybackLimitsReplyCallback(OnSyncGetPlaybackLimitsReply);
      object[] args = new object[] { playbackID, nRequestID, replyCallback };
      object[] reply = m_syncPerformer.PerformSyncCall(request, args, 20000);
      CvnSyncPlaybackGroup.TimeLimitsReplyData data = new CvnSyncPlaybackGroup.TimeLimitsReplyData();
      data.playbackID = (uint)reply[0];
      data.result = (MqsResult)reply[1];
      data.requestID = (uint)reply[2];
      data.limits = (TimePair)reply[3];
      return data;
    }

    /// <summary>
    /// Wraps the result in a one-element array and hands it to the performer, which passes it back
    /// as the return value of the waiting Perform call.
    /// </summary>
    internal void OnSyncActionReply(MqsResult result)
    {
      object[] reply = new object[] { result };
      m_syncPerformer.OnReplyReceived(reply);
    }

    /// <summary>
    /// Packs the four callback values in parameter order. GetPlaybackLimits relies on this exact
    /// order when it unpacks the array.
    /// </summary>
    internal void OnSyncGetPlaybackLimitsReply(uint playbackID, MqsResult result, uint nRequestID, TimePair limits)
    {
      object[] reply = new object[] { playbackID, result, nRequestID, limits };
      m_syncPerformer.OnReplyReceived(reply);
    }

    /// <summary>
    /// Adds the shared reply callback as the only argument and passes 20000, the same value every
    /// request here passes to the performer. It then reads the result from index 0.
    /// </summary>
    private MqsResult DoNoParamActionSync(Delegate request)
    {
      ReplyCbk<MqsResult> replyCallback = new ReplyCbk<MqsResult>(OnSyncActionReply);
      object[] args = new object[] { replyCallback };
      object[] reply = m_syncPerformer.PerformSyncCall(request, args, 20000);
      return (MqsResult)reply[0];
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        DisposeManaged();
      }
      else
      {
        ReleaseResources();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Holds the unpacked reply of GetPlaybackLimits. The playback ID and request ID are those
    /// echoed back in the reply, which lets a caller match the reply to its request.
    /// </summary>
    public class TimeLimitsReplyData
    {
      public uint playbackID;
      public MqsResult result;
      public uint requestID;
      public TimePair limits;

      public TimeLimitsReplyData() { }
    };
  }
}
