using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;


namespace ApiWinFormsBase
{
  /// <summary>
  /// Client access to a quadro5 live video.
  /// </summary>
  public partial class CqwLiveVideo : CqwVideoWindow, CqxiLiveVideo.ILiveVideoListener
  {
    /// <summary>
    /// Delegate that is called when a video-format-changed event is received.
    /// </summary>
    public delegate void VideoFormatChangedEventHandler(object sender, IntPtr ptrMoreInfoVideoFormatChanged);
    /// <summary>
    /// Delegate that is called when a got-request-to-become-master message is received
    /// </summary>
    public delegate void GotRequestToBeMasterEventHandler(object sender, IntPtr ptrMoreInfoVideoFormatChanged);


    protected unsafe CqxiLiveVideo* m_pCqxiLiveVideo;
    protected int                   m_nTimeBetweenPtzCommands;
    protected ulong                 m_nLastPtzRequest;


    /// <summary>
    /// Occurs when the video format of the received video changes.
    /// </summary>
    public event VideoFormatChangedEventHandler    OnVideoFormatChanged;
    /// <summary>
    /// Occurs when the channel got an request to become master from somewhere else.
    /// </summary>
    public event GotRequestToBeMasterEventHandler  OnGotRequestToBeMaster;
    /// <summary>
    /// Occurs when someone else took or gave up control for losing the remote axes video.
    /// </summary>
    public event EventHandler                      OnLiveVideoControlModeChanged;
    /// <summary>
    /// Occurs when a connection to the remote axes went down.
    /// </summary>
    public event EventHandler                      OnVideoDown;
    /// <summary>
    /// Occurs when we tried a ptz action but we did not have control over the axes.
    /// </summary>
    public event EventHandler                      OnPtzActionNotAutorized;
    /// <summary>
    /// Occurs when we got a result after setting the camera parameters.
    /// </summary>
    public event VideoEventHandler                 OnReplyChangeLiveCameraParameters;
    /// <summary>
    /// Occurs when we got a result after attempting open the ptz dialog.
    /// </summary>
    public event VideoEventHandler                 OnOpenPtzDialog;
    /// <summary>
    /// Occurs when we got a result after attempting to close the ptz dialog.
    /// </summary>
    public event VideoEventHandler                 OnClosePtzDialog;
    /// <summary>
    /// Occurs when the settings are set on the board and we got a reply.
    /// </summary>
    public event VideoEventHandler                 OnReplySetPictureSettings;
    /// <summary>
    /// Occurs when the remote axes changed the settings.
    /// The client still has the old values stored and needs to be updated.
    /// </summary>
    public event VideoEventHandler                 OnPictureSettingsChanged;
    /// <summary>
    /// Occurs when the recording of the stream was started.
    /// </summary>
    public event VideoEventHandler                 OnRecordingStarted;
    /// <summary>
    /// Occurs when the recording of the stream was stopped.
    /// </summary>
    public event VideoEventHandler                 OnRecordingStopped;
    /// <summary>
    /// Occurs when the reply for the request to become master was received.
    /// </summary>
    public event VideoEventHandler                 OnReplyReqestToBeMaster;


    #region Event Raisers
    protected void raise_OnVideoFormatChanged(object sender, IntPtr ptrMoreInfo)
    {
      // The delegate is copied to a local first, so a handler removed on another thread between
      // the null check and the call cannot cause a null invocation.
      VideoFormatChangedEventHandler handler = OnVideoFormatChanged;
      if (handler != null)
      {
        handler(sender, ptrMoreInfo);
      }
    }


    protected void raise_OnGotRequestToBeMaster(object sender, IntPtr ptrMoreInfo)
    {
      GotRequestToBeMasterEventHandler handler = OnGotRequestToBeMaster;
      if (handler != null)
      {
        handler(sender, ptrMoreInfo);
      }
    }


    protected void raise_OnLiveVideoControlModeChanged(object sender, EventArgs e)
    {
      EventHandler handler = OnLiveVideoControlModeChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }


    protected void raise_OnVideoDown(object sender, EventArgs e)
    {
      EventHandler handler = OnVideoDown;
      if (handler != null)
      {
        handler(sender, e);
      }
    }


    protected void raise_OnPtzActionNotAutorized(object sender, EventArgs e)
    {
      EventHandler handler = OnPtzActionNotAutorized;
      if (handler != null)
      {
        handler(sender, e);
      }
    }


    protected void raise_OnReplyChangeLiveCameraParameters(object sender, e_CQ_RESULT eResult)
    {
      VideoEventHandler handler = OnReplyChangeLiveCameraParameters;
      if (handler != null)
      {
        handler(sender, eResult);
      }
    }


    protected void raise_OnOpenPtzDialog(object sender, e_CQ_RESULT eResult)
    {
      VideoEventHandler handler = OnOpenPtzDialog;
      if (handler != null)
      {
        handler(sender, eResult);
      }
    }


    protected void raise_OnClosePtzDialog(object sender, e_CQ_RESULT eResult)
    {
      VideoEventHandler handler = OnClosePtzDialog;
      if (handler != null)
      {
        handler(sender, eResult);
      }
    }


    protected void raise_OnReplySetPictureSettings(object sender, e_CQ_RESULT eResult)
    {
      VideoEventHandler handler = OnReplySetPictureSettings;
      if (handler != null)
      {
        handler(sender, eResult);
      }
    }


    protected void raise_OnPictureSettingsChanged(object sender, e_CQ_RESULT eResult)
    {
      VideoEventHandler handler = OnPictureSettingsChanged;
      if (handler != null)
      {
        handler(sender, eResult);
      }
    }


    protected void raise_OnRecordingStarted(object sender, e_CQ_RESULT eResult)
    {
      VideoEventHandler handler = OnRecordingStarted;
      if (handler != null)
      {
        handler(sender, eResult);
      }
    }


    protected void raise_OnRecordingStopped(object sender, e_CQ_RESULT eResult)
    {
      VideoEventHandler handler = OnRecordingStopped;
      if (handler != null)
      {
        handler(sender, eResult);
      }
    }


    protected void raise_OnReplyReqestToBeMaster(object sender, e_CQ_RESULT eResult)
    {
      VideoEventHandler handler = OnReplyReqestToBeMaster;
      if (handler != null)
      {
        handler(sender, eResult);
      }
    }
    #endregion


    #region implements ILiveVideoListener
    /// <summary>
    /// Informs about a result when a activation of the live video was requested.
    /// </summary>
    public virtual unsafe void OnActivateLiveVideoReply(CqxiLiveVideo* pVideo, e_CQ_RESULT eResult, sbyte* pszCameraName)
    {
      // BeginInvoke moves the reply from the native callback thread to the UI thread and returns
      // at once. It needs a created window handle; without one, Control.BeginInvoke throws. The
      // camera name pointer is not forwarded.
      BeginInvoke(new VideoEventHandler(OnPostActivateLiveVideo), new object[] { this, eResult });
    }


    /// <summary>
    /// Informs about a result when a deactivation of the live video was requested.
    /// </summary>
    public virtual unsafe void OnDeactivateLiveVideoReply(CqxiLiveVideo* pVideo, e_CQ_RESULT eResult)
    {
      BeginInvoke(new VideoEventHandler(OnPostDeactivateLiveVideo), new object[] { this, eResult });
    }


    /// <summary>
    /// Informs about a result when a recording of the stream was requested.
    /// </summary>
    public virtual unsafe void OnStartLiveVideoRecordingReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_DB* hDb)
    {
      // The database handle is not forwarded; subscribers of OnRecordingStarted see only the
      // result.
      BeginInvoke(new VideoEventHandler(OnPostStartLiveVideoRecordingReply), new object[] { this, result });
    }


    /// <summary>
    /// Informs about a result when a stop of the recording of the stream was requested.
    /// </summary>
    public virtual unsafe void OnStopLiveVideoRecordingReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_DB* hDb)
    {
      // As with the start reply, only the result reaches OnRecordingStopped.
      BeginInvoke(new VideoEventHandler(OnPostStopLiveVideoRecordingReply), new object[] { this, result });
    }


    /// <summary>
    /// Informs about a result when a stop of all recording of all streams was requested.
    /// </summary>
    public virtual unsafe void OnStopAllLiveVideoRecordingsReply(CqxiLiveVideo* pVideo)
    {
    }


    /// <summary>
    /// Informs about a result when a Picture Settings change was requested.
    /// </summary>
    public virtual unsafe void OnSetPictureSettingsReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoSetPictureSettings* pMoreInfo)
    {
      // Invoke blocks this callback thread until the UI-thread handlers have returned, unlike the
      // BeginInvoke used by most other replies. The more-info pointer is not passed on;
      // subscribers receive only the result.
      Invoke(new VideoEventHandler(OnPostSetPictureSettings), new object[] { this, result });
    }


    /// <summary>
    /// Informs about a result when a change of the camera parameters was requested.
    /// </summary>
    public virtual unsafe void OnChangeLiveCameraParametersReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoChangeLiveCameraParameters* pMoreInfo)
    {
      BeginInvoke(new VideoEventHandler(OnPostChangeLiveCameraParametersReply), new object[] { this, result });
    }


    /// <summary>
    /// Informs about a result when a refresh of the video output into its window
    /// </summary>
    public virtual unsafe void OnRefreshVideoOutputReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
    }


    /// <summary>
    /// Informs about a result when a resize of the video output into its window
    /// </summary>
    public virtual unsafe void OnResizeVideoOutputReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
    }


    /// <summary>
    /// Informs about a result when a zoom in to or out of the video was requested.
    /// </summary>
    public virtual unsafe void OnZoomDigitallyReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
    }


    /// <summary>
    /// Informs about a result when a request to become master was requested.
    /// </summary>
    public virtual unsafe void OnRequestToBeMasterReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
      BeginInvoke(new VideoEventHandler(OnPostReplyReqestToBeMaster), new object[] { this, result });
    }


    /// <summary>
    /// Informs about a result when a acknowledge to a request to become master was requested.
    /// </summary>
    public virtual unsafe void OnAcknowledgeRequestToBeMasterReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
    }


    /// <summary>
    /// Informs about the bitmap which was read from the screen
    /// </summary>
    public virtual unsafe void OnGetCurrentBitmapReply(CqxiLiveVideo* pVideo, e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo)
    {
    }


    /// <summary>
    /// Informs about a reply when requested to open the ptz dialog.
    /// </summary>
    public virtual unsafe void OnReplyOpenPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
      BeginInvoke(new VideoEventHandler(OnPostReplyOpenPtzDialog), new object[] { this, result });
    }


    /// <summary>
    /// Informs about a reply when requested to close the ptz dialog.
    /// </summary>
    public virtual unsafe void OnReplyClosePtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
      BeginInvoke(new VideoEventHandler(OnPostReplyClosePtzDialog), new object[] { this, result });
    }


    /// <summary>
    /// Informs about a reply when requested to start the ptz dialog.
    /// </summary>
    public virtual unsafe void OnReplyStartPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
      BeginInvoke(new VideoEventHandler(OnPostReplyStartPtzDialog), new object[] { this, result });
    }


    /// <summary>
    /// Informs about a reply when requested to stop the ptz dialog.
    /// </summary>
    public virtual unsafe void OnReplyStopPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
      BeginInvoke(new VideoEventHandler(OnPostReplyStopPtzDialog), new object[] { this, result });
    }


    /// <summary>
    /// Informs about a reply when requested to show the ptz dialog.
    /// </summary>
    public virtual unsafe void OnReplyShowPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
    }


    /// <summary>
    /// Informs about a reply when requested to hide the ptz dialog.
    /// </summary>
    public virtual unsafe void OnReplyHidePtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
    }


    /// <summary>
    /// Informs about a reply if a PTZ dialog action was started sucessfully.
    /// This is normally not needed since a ptz reached event will happen later.
    /// </summary>
    public virtual unsafe void OnReplyStartPtzAction(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
    }


    /// <summary>
    /// Informs about a reply if a PTZ dialog action was stopped.
    /// </summary>
    public virtual unsafe void OnReplyStopPtzAction(CqxiLiveVideo* pVideo, e_CQ_RESULT result)
    {
    }


    /// <summary>
    /// A connection to the remote axes went down.
    /// </summary>
    public virtual unsafe void OnLiveVideoDownEvent(CqxiLiveVideo* pVideo)
    {
      // Queued rather than run inline, so OnVideoDown subscribers always run on the UI thread and
      // may touch controls.
      BeginInvoke(new EventHandler(OnPostLiveVideoDownEvent), new object[] { this, new EventArgs() });
    }


    /// <summary>
    /// A new live picture frame was received.
    /// </summary>
    /// <remarks>
    /// This event occurs quit rapidly and frequently.
    /// </remarks>
    public virtual unsafe void OnNewLiveVideoFrameEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pMoreInfo)
    {
    }


    /// <summary>
    /// A new converted video frame is available (Block and Frame Decimation is already applied).
    /// </summary>
    public virtual unsafe void OnNewConvertedVideoFrameEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoConvertToFrame* pMoreInfo)
    {
    }


    /// <summary>
    /// Informs about a result when a change of the picture settings was initiated by someone other then this application.
    /// </summary>
    public virtual unsafe void OnPictureSettingsChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoPictureSettingsChanged* pMoreInfo)
    {
      // Synchronous like OnSetPictureSettingsReply: the caller waits until
      // OnPictureSettingsChanged subscribers have run on the UI thread. Subscribers get only the
      // result; they can read the current values through GetPictureSettings.
      Invoke(new VideoEventHandler(OnPostPictureSettingsChanged), new object[] { this, result });
    }


    /// <summary>
    /// Informs about a result when the device name changed.
    /// </summary>
    public virtual unsafe void OnDeviceNameChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, sbyte* pszNewCameraName)
    {
    }


    /// <summary>
    /// Informs about a change of a DB, e.g it was stopped remotely.
    /// This event and all other recording events can only occur for live databases.
    /// Playback connections are excluded from this situation.
    /// </summary>
    /// <param name="hDb"></param>
    public virtual unsafe void OnRecordingDownEvent(CqxiLiveVideo* pVideo, s_QS_DB* hDb)
    {
    }


    /// <summary>
    /// We exchange the access of the axes, this event occurs if somebody else took the control over the axes
    /// or if somebody else gave up the control of the axes for us.
    /// </summary>
    public virtual unsafe void OnLiveVideoControlModeChangedEvent(CqxiLiveVideo* pVideo)
    {
      // The event carries no details; subscribers must query the control's state themselves.
      BeginInvoke(new EventHandler(OnPostLiveVideoControlModeChanged), new object[] { this, new EventArgs() });
    }


    /// <summary>
    /// The master (e.g. ptzDialog) would like to transmit the mouse event but the client does not have the control.
    /// </summary>
    public virtual unsafe void OnEventPtzCommandError(CqxiLiveVideo* pVideo, e_CQ_RESULT eResult)
    {
      // Only a not-authorized result is surfaced; every other result from a PTZ command error is
      // dropped without an event.
      if (eResult == e_CQ_RESULT.E_CQ_NOT_AUTORIZED)
      {
        BeginInvoke(new EventHandler(OnPostPtzActionNotAutorized), new object[] { this, new EventArgs() });
      }
    }
    #endregion


    /// <summary>
    /// Handle a mouse down event in the video window.
    /// </summary>
    /// <param name="e"></param>
    public override void HandleMouseDown(MouseEventArgs e)
    {
      // Mouse down and mouse move both go through SendPtzAction, so dragging keeps issuing PTZ
      // commands.
      SendPtzAction(e);
    }


    /// <summary>
    /// Handle a mouse move event in the video window.
    /// </summary>
    /// <param name="e"></param>
    public override void HandleMouseMove(MouseEventArgs e)
    {
      SendPtzAction(e);
    }


    /// <summary>
    /// Gets the site type of the connected stream.
    /// </summary>
    /// <returns>the site type of the connection or E_QS_INVALID_SITE_TYPE if not in a live connection</returns>
    public override unsafe e_QS_SiteType GetSiteType()
    {
      if (m_pCqxiLiveVideo != null)
      {
        return quadro_quadro_GetSiteTypeOfLiveVideo((CqxLiveVideo*)m_pCqxiLiveVideo);
      }
      else
      {
        // Callers can tell "no live connection" apart from a real site type by this value.
        return e_QS_SiteType.E_QS_INVALID_SITE_TYPE;
      }
    }


    /// <summary>
    /// Gets the site id of the connected stream.
    /// </summary>
    /// <returns>the site id of the connection or null if not in a live connection</returns>
    public override unsafe s_QS_SiteID* GetSiteId()
    {
      s_QS_SiteID* pIdReturn = null;
      if (m_pCqxiLiveVideo != null)
      {
        pIdReturn = quadro_quadro_GetSiteIdOfLiveVideo((CqxLiveVideo*)m_pCqxiLiveVideo);
      }
      return pIdReturn;
    }


    /// <summary>
    /// Gets the ip of the connection
    /// </summary>
    /// <returns>the ip of the remote axes if a connection was established or null otherwise</returns>
    public override unsafe byte* GetIpOfSite()
    {
      byte* pIp = null;
      if (m_pCqxiLiveVideo != null)
      {
        pIp = quadro_quadro_GetIpOfLiveVideo((CqxLiveVideo*)m_pCqxiLiveVideo);
      }
      return pIp;
    }


    /// <summary>
    /// Returns the device address of the camera of the current connection
    /// </summary>
    public override unsafe s_QS_DeviceAddress* GetDeviceAddress()
    {
      s_QS_DeviceAddress* pAddr = null;
      if (m_pCqxiLiveVideo != null)
      {
        pAddr = quadro_quadro_GetDeviceAddressOfLiveVideo((CqxLiveVideo*)m_pCqxiLiveVideo);
      }
      return pAddr;
    }


    /// <summary>
    /// Gets the site subtype of the connected stream.
    /// </summary>
    /// <returns>the site sub type of the connection or 0 if not in a live connection</returns>
    public override unsafe e_QS_SiteSubType GetSiteSubType()
    {
      // Zero is returned when there is no live video; it is not necessarily a named subtype value.
      e_QS_SiteSubType eSiteSubtype = 0;
      if (m_pCqxiLiveVideo != null)
      {
        eSiteSubtype = quadro_quadro_GetSiteSubTypeOfLiveVideo((CqxLiveVideo*)m_pCqxiLiveVideo);
      }
      return eSiteSubtype;
    }


    private void OnPostChangeLiveCameraParametersReply(object sender, e_CQ_RESULT eResult)
    {
      raise_OnReplyChangeLiveCameraParameters(sender, eResult);
    }


    private unsafe void OnPostVideoFormatChangedEvent(object sender, IntPtr ptrMoreInfoVideoFormatChanged)
    {
      s_QS_MoreInfoVideoFormatChanged* pMoreInfoVideoFormatChanged = (s_QS_MoreInfoVideoFormatChanged*)ptrMoreInfoVideoFormatChanged.ToPointer();
      
      // Subscribers run before ResolveFeedback is handed the same more-info block, so they get the
      // pointer while this method still holds it.
      raise_OnVideoFormatChanged(sender,ptrMoreInfoVideoFormatChanged);

      // The feedback code is passed unchanged to the native layer; it must match the more-info
      // type cast above.
      quadro_quadro_ResolveFeedback(m_pRecorder, 10106u, pMoreInfoVideoFormatChanged);
    }


    private void OnPostLiveVideoControlModeChanged(object sender, EventArgs e)
    {
      raise_OnLiveVideoControlModeChanged(sender, e);
    }


    private void OnPostSetPictureSettings(object sender, e_CQ_RESULT eResult)
    {
      raise_OnReplySetPictureSettings(sender, eResult);
    }


    private void OnPostPictureSettingsChanged(object sender, e_CQ_RESULT eResult)
    {
      raise_OnPictureSettingsChanged(sender, eResult);
    }


    private void OnPostStartLiveVideoRecordingReply(object sender, e_CQ_RESULT eResult)
    {
      raise_OnRecordingStarted(sender, eResult);
    }


    private void OnPostStopLiveVideoRecordingReply(object sender, e_CQ_RESULT eResult)
    {
      raise_OnRecordingStopped(sender, eResult);
    }


    private unsafe void OnPostGotRequestToBeMaster(object sender, IntPtr ptrMoreInfo)
    {
      s_QS_MoreInfoGotRequestToBeMaster* pMoreInfo = (s_QS_MoreInfoGotRequestToBeMaster*)ptrMoreInfo.ToPointer();
      
      // Raised with this as the sender, not the sender argument, so subscribers always see this
      // control.
      raise_OnGotRequestToBeMaster(this, ptrMoreInfo);

      // Subscribers run first; ResolveFeedback then receives the same block with its own feedback
      // code, which must match s_QS_MoreInfoGotRequestToBeMaster.
      quadro_quadro_ResolveFeedback(m_pRecorder, 10130u, pMoreInfo);
    }


    private void OnPostLiveVideoDownEvent(object sender, EventArgs e)
    {
      raise_OnVideoDown(sender, e);
    }


    private void OnPostPtzActionNotAutorized(object sender, EventArgs e)
    {
      raise_OnPtzActionNotAutorized(sender, e);
    }

    #region Helper Methods for Member Access

    /// <summary>
    /// Informs whether the Ptz dialog is loadable or not.
    /// </summary>
    /// <returns>true if the ptz dialog is loadable, otherwise false (e.g wrong connection type).</returns>
    [return:MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsPtzLoadable()
    {
      bool bIsPtzLoadable = false;
      // Both an active connection and a native live video are required; otherwise the result is
      // false and nothing is sent to the native layer.
      if ((IsActive() == true) && (m_pCqxiLiveVideo != null))
      {
        // The native live video object is reinterpreted as the other pointer type the
        // quadro_quadro functions expect.
        bIsPtzLoadable = quadro_quadro_IsPtzDialogLoadable((CqxLiveVideo*)m_pCqxiLiveVideo);
      }
      return bIsPtzLoadable;
    }


    /// <summary>
    /// Informs if any recording is ongoing with the current connection.
    /// </summary>
    /// <returns>true if ongoing, otherwise false.</returns>
    [return:MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsAnyRecording()
    {
      bool bIsIt = false;
      if (m_pCqxiLiveVideo != null)
      {
        // Passes the address of the stream embedded in the native live video, not a copy.
        bIsIt = quadro_quadro_IsRecording(&((CqxLiveVideo*)m_pCqxiLiveVideo)->stream);
      }
      return bIsIt;
    }


    /// <summary>
    /// Gets the last return time time of the last frame.
    /// </summary>
    /// <remarks>
    /// This time could be the time of the ticker near the remote axes at the time the image was grabbed,
    /// or the local time given by the operating system
    /// depending on ini file settings on remote axes and local axes.
    /// </remarks>
    /// <returns>time of the last frame</returns>
    public unsafe s_QS_Time* GetLastFrameTime()
    {
      // The returned pointer refers to native memory; it is null when no live video exists.
      s_QS_Time* pTime;
      if (m_pCqxiLiveVideo != null)
      {
        pTime = (s_QS_Time*)quadro_quadro_GetTimeOfLastFrame(&((CqxLiveVideo*)m_pCqxiLiveVideo)->stream);
      }
      else
      {
        pTime = null;
      }
      return pTime;
    }


    /// <summary>
    /// Gets the picture settings of the current stream.
    /// </summary>
    public unsafe s_QS_PictureSettings* GetPictureSettings()
    {
      s_QS_PictureSettings* pPictureSettings;
      if (m_pCqxiLiveVideo != null)
      {
        pPictureSettings = (s_QS_PictureSettings*)quadro_quadro_GetPictureSettingsOfLiveVideo(&((CqxLiveVideo*)m_pCqxiLiveVideo)->stream);
      }
      else
      {
        pPictureSettings = null;
      }
      return pPictureSettings;
    }


    /// <summary>
    /// Gets additional info sent by the remote axes about start live camera,
    /// e.g the substream number.
    /// </summary>
    public unsafe s_QS_MoreInfoStartLiveCamera* GetStartLiveCameraMoreInfo()
    {
      s_QS_MoreInfoStartLiveCamera* pMoreInfo;
      if (m_pCqxiLiveVideo != null)
      {
        pMoreInfo = (s_QS_MoreInfoStartLiveCamera*)quadro_quadro_GetMoreInfoStartLiveCameraOfLiveVideo((CqxLiveVideo*)m_pCqxiLiveVideo);
      }
      else
      {
        pMoreInfo = null;
      }
      return pMoreInfo;
    }



    /// <summary>
    /// Gets the current format of the video.
    /// </summary>
    public unsafe s_QS_VideoFormat* GetVideoFormat()
    {
      s_QS_VideoFormat* pVideoFormat = null;
      if (m_pCqxiLiveVideo != null)
      {
        pVideoFormat = quadro_quadro_GetVideoFormat((CqxLiveVideo*)m_pCqxiLiveVideo);
      }
      return pVideoFormat;
    }


    #endregion //for Member Access

    #region Request Functions
      
    /// <summary>
    /// Starts a live video connection to a camera using specified quality and mode parameters.
    /// </summary>
    public unsafe e_CQ_RESULT RequestActivateLiveVideo(s_QS_DeviceAddress* pDevAddr, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteId, byte* ipSite, sbyte* pDeviceName, sbyte* pSiteName, e_QS_SiteSubType eSiteSubType, uint uQuality, uint uMode)
    {

      // Reading Handle creates the window handle if it does not exist yet, so the native side
      // always gets a valid window together with the current client area.
      Rectangle oBounds = ClientRectangle;
      IntPtr hWnd = Handle;
      e_CQ_RESULT eResult = RequestActivateLiveVideo(pDevAddr, eSiteType, pSiteId, ipSite, pDeviceName, pSiteName, eSiteSubType, uQuality, uMode, hWnd, oBounds);
      return eResult;
    }


    /// <summary>
    /// Requests to close the ptz dialog.
    /// </summary>
    public unsafe e_CQ_RESULT RequestClosePtzDialog()
    {
      e_CQ_RESULT eResult;
      // The close request is sent only when a live video exists and its PTZ dialog is reported
      // open; otherwise nothing is sent.
      if ((m_pCqxiLiveVideo != null) && quadro_quadro_IsPtzDialogOpen((CqxLiveVideo*)m_pCqxiLiveVideo))
      {
        eResult = quadro_quadro_RequestClosePtzDialog((CqxLiveVideo*)m_pCqxiLiveVideo);
      }
      else
      {
        // An invalid-param result here covers both a missing live video and a dialog that is not
        // open.
        eResult = e_CQ_RESULT.E_CQ_INVALID_PARAM;
      }
      return eResult;
    }

    #endregion//Request Functs

    #region Cleanup
    private unsafe void ReleaseLiveVideo()
    {
      // The pointer field is cleared after deletion; Dispose is the only caller shown.
      if (m_pCqxiLiveVideo != null)
      {
        quadro_quadro_DeleteLiveVideo(m_pCqxiLiveVideo);
        m_pCqxiLiveVideo = null;
      }
    }


    /// <summary>
    /// The attribute lets corrupted-state exceptions from the native delete reach this method; the
    /// finally block still runs the base disposal.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing == true)
      {
        try
        {
          // The native live video is released before the base window is disposed, so the window
          // still exists while native code tears down its output.
          ReleaseLiveVideo();
        }
        finally
        {
          // Runs even if the native release throws, so the base control is always disposed on this
          // path.
          base.Dispose(true);
        }
      }
      else
      {
        // On the finalizer path the native live video is not released here; only the base class is
        // disposed.
        base.Dispose(false);
      }
    }

    #endregion
  }
}
