/*
 * Offers blocking calls over a CvnPlayback by routing its replies through a SyncCallPerformer
 * built on the playback's reply manager. A request method and its arguments are handed to
 * PerformSyncCall. The matching OnSync reply handler packs the reply values into an object array
 * and passes it to OnReplyReceived, and the caller reads the values back out of that array by
 * position. Status queries and video output requests go straight to the playback, and new-frame
 * and end-of-file notifications are re-raised as events.
 */
using System;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DalvaTo
{
  public partial class CvnSyncPlayback0 : IDisposable
  {
    public class PlaybackTimeLimitsReplyData
    {
      public MqsResult result;
      public TimePair limits;
    }

    private SyncCallPerformer m_syncPerformer;
    private CvnPlayback m_playback;

    public event Action NewPlayFrameEvent;
    public event Action PlayEofEvent;

    public CvnSyncPlayback0(ICvnRecorder hRecorder, MqsDeviceType deviceType)
      : base()
    {
      // The playback is created before the performer because the performer needs its reply
      // manager.
      m_playback = new CvnPlayback(hRecorder, deviceType, false);
      m_syncPerformer = new SyncCallPerformer(m_playback.GetReplyManager());
    }

    ~CvnSyncPlayback0()
    {
      Dispose(false);
    }

    private void DestroyInstance()
    {
      ReleaseResources();
    }

    private void ReleaseResources()
    {
      // The sync performer is disposed before the playback it was built on.
      var performer = m_syncPerformer as IDisposable;
      if (performer != null)
        performer.Dispose();
      if (m_playback != null)
        ((IDisposable)m_playback).Dispose();
    }

    public Status GetActivationStatus()
    {
      return m_playback.GetActivationStatus();
    }

    public MqsResult Activate(DatabaseDescriptor dbDescriptor, MqsDeviceAddress deviceAddress, System.ValueType initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle)
    {
      // Reuses the full Activate overload, taking the site type, site ID and database information
      // from the descriptor and passing no IP address.
      return Activate(dbDescriptor.Site.siteType, dbDescriptor.Site.siteID, (IPAddress)null, dbDescriptor.DBInfo, deviceAddress, initTime, targetWinHandle, targetRectangle);
    }

    public MqsResult GetJpegSnapshot(string jpegSnapshotFile)
    {
      RequestGetJpegSnapshotDelegate requester = new RequestGetJpegSnapshotDelegate(m_playback.RequestGetJpegSnapshot);
      // OnSyncActionReply puts the result at index 0 of the reply array, which is where it is read
      // back below.
      var callback = new ReplyCbk<MqsResult>(OnSyncActionReply);
      var rArgs = new object[] { jpegSnapshotFile, callback };
      // PerformSyncCall gets the request delegate, its arguments in parameter order (file name,
      // then callback) and 20000.
      var replyArgs = m_syncPerformer.PerformSyncCall(requester, rArgs, 20000);
      var retVal = (MqsResult)replyArgs[0];
      return retVal;
    }

    protected void raise_NewPlayFrameEvent()
    {
      var handler = NewPlayFrameEvent;
      if ( handler != null )
        handler();
    }

    protected void raise_PlayEofEvent()
    {
      var handler = PlayEofEvent;
      if ( handler != null )
        handler();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool AskRefreshVideoOutput()
    {
      return m_playback.AskRefreshVideoOutput();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool AskClearVideoOutput()
    {
      return m_playback.AskClearVideoOutput();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool AskResizeVideoOutput(MqsWinRect targetRectangle)
    {
      return m_playback.AskResizeVideoOutput(targetRectangle);
    }

    public IPlaybackData GetPlaybackData()
    {
      return m_playback.GetPlaybackData();
    }

    public PlaybackPlayParams GetPlaybackPlayParams()
    {
      return m_playback.GetPlaybackPlayParams();
    }

    internal void OnSyncActionReply(MqsResult result)
    {
      object[] replyArgs = null;
      replyArgs = new object[] { result };
      m_syncPerformer.OnReplyReceived(replyArgs);
    }

    internal void OnSyncGetTimeLimitsReply(MqsResult result, uint nRequestID, TimePair limits)
    {
      object[] replyArgs = null;
      // The array order is result, request ID, limits; readers index into it by that order.
      replyArgs = new object[] { result, nRequestID, limits };
      m_syncPerformer.OnReplyReceived(replyArgs);
    }

    internal void OnSyncMoveReply(MqsResult result, EpisodeEndData hEpisodeEndData)
    {
      object[] replyArgs = null;
      // Only the result is forwarded; the episode end data is not placed in the reply array.
      replyArgs = new object[] { result };
      m_syncPerformer.OnReplyReceived(replyArgs);
    }

    /// <summary>
    /// Private handlers for playback notifications; they only forward to the public events.
    /// </summary>
    private void OnNewPlayFrame()
    {
      raise_NewPlayFrameEvent();
    }

    private void OnPlayEof()
    {
      raise_PlayEofEvent();
    }

    [HandleProcessCorruptedStateExceptions()]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if ( disposing )
      {
        DestroyInstance();
      }
      else
      {
        ReleaseResources();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }
}
