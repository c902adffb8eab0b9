/*
 * Sends the live video window's requests to the native live video object and tracks its state in
 * m_eStatus through Deactivated, Activating, Activated and Deactivating. Activation creates the
 * native object on first use and is accepted only from Deactivated, and deactivation only from
 * Activated. The PTZ, picture and stream requests need IsActive. Replies are posted through
 * BeginInvoke to the OnPost handlers, which update the state and raise the matching events, while
 * mouse input drives PTZ: a press or wheel sends a throttled command and releasing sends a stop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ApiWinFormsBase
{
  /// <summary>
  /// The live video window's requests: activating a camera into this window, deactivating it, PTZ
  /// from the mouse, the PTZ dialog, picture settings and stream parameters. Replies come back
  /// through ILiveVideoListener and are re-posted on the UI thread as events.
  /// </summary>
  public partial class CqwLiveVideo
  {
    public unsafe CqwLiveVideo(CqRecorder* pRecorder)
      : base(pRecorder)
    {
      m_pCqxiLiveVideo = null;
      // PTZ commands are spaced at least 250 ms apart; a last request time of 0 means no PTZ
      // command has been sent since the last stop.
      m_nTimeBetweenPtzCommands = 250;
      m_nLastPtzRequest = 0;
      BackgroundImageLayout = ImageLayout.Stretch;
    }

    public unsafe e_CQ_RESULT RequestActivateLiveVideo(s_QS_DeviceAddress* pDevAddr, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteId, byte* ipSite, sbyte* pDeviceName, sbyte* pSiteName, e_QS_SiteSubType eSiteSubType, uint uQuality, uint uMode, IntPtr hWnd, Rectangle oBounds)
    {
      if (pDevAddr == null)
        return e_CQ_RESULT.E_CQ_INVALID_PARAM;
      if (m_eStatus != Status.Deactivated)
        return e_CQ_RESULT.eCQ_ALREADY_PENDING;
      if (m_pCqxiLiveVideo == null)
        m_pCqxiLiveVideo = quadro_quadro_CreateLiveVideo(m_pRecorder, this);

      m_sSiteName = (pSiteName != null) ? new string(pSiteName) : "";
      m_sDeviceName = (pDeviceName != null) ? new string(pDeviceName) : "";
      // The state becomes Activating before the native call, and a false return puts it back to
      // Deactivated so that a later request is accepted.
      m_eStatus = Status.Activating;
      if (!quadro_quadro_ActivateLiveVideo(m_pCqxiLiveVideo, pDevAddr, ipSite, eSiteSubType, hWnd))
      {
        m_eStatus = Status.Deactivated;
        return e_CQ_RESULT.eCQ_ERROR;
      }
      return e_CQ_RESULT.eCQ_SUCCEED;
    }

    public unsafe e_CQ_RESULT RequestDeactivateLiveVideo()
    {
      if (m_pCqxiLiveVideo == null || m_eStatus != Status.Activated)
        return e_CQ_RESULT.eCQ_NOT_VALID;
      m_eStatus = Status.Deactivating;
      quadro_quadro_DeactivateLiveVideo(m_pCqxiLiveVideo);
      return e_CQ_RESULT.eCQ_SUCCEED;
    }

    public unsafe e_CQ_RESULT RequestOpenPtzDialog()
    {
      if (!IsActive())
        return e_CQ_RESULT.eCQ_NOT_READY;
      quadro_quadro_RequestOpenPtzDialog(m_pCqxiLiveVideo);
      return e_CQ_RESULT.eCQ_SUCCEED;
    }

    public unsafe e_CQ_RESULT RequestSetPictureSettings(s_QS_PictureSettings* pPictureSettings, e_QS_PictureSettingsAction eAction)
    {
      if (!IsActive() || pPictureSettings == null)
        return e_CQ_RESULT.E_CQ_INVALID_PARAM;
      quadro_quadro_SetPictureSettings(m_pCqxiLiveVideo, pPictureSettings);
      return e_CQ_RESULT.eCQ_SUCCEED;
    }

    public unsafe e_CQ_RESULT RequestChangeLiveCameraParameters(uint uQuality, uint uMode)
    {
      if (!IsActive())
        return e_CQ_RESULT.eCQ_NOT_READY;
      quadro_quadro_ChangeLiveCameraParameters(m_pCqxiLiveVideo, uQuality, uMode);
      return e_CQ_RESULT.eCQ_SUCCEED;
    }

    /// <summary>How many stand-in frames the renderer has shown in this window.</summary>
    public unsafe int FramesShown
    {
      get { return (m_pCqxiLiveVideo == null) ? 0 : quadro_quadro_GetFramesShown(m_pCqxiLiveVideo); }
    }

    /// <summary>
    /// A mouse press or drag on a PTZ camera pans or tilts toward the side of the picture that the
    /// mouse is on; the wheel zooms. Commands are at least m_nTimeBetweenPtzCommands ms apart.
    /// </summary>
    protected unsafe void SendPtzAction(MouseEventArgs e)
    {
      if (!IsActive() || (e.Button != MouseButtons.Left && e.Delta == 0))
        return;
      ulong nNow = Module1.QSR_GetTickCount();
      // A command is dropped when less than the interval has passed since the last one: with 250
      // ms, a command at 1000 is sent, one at 1100 is dropped, and one at 1260 is sent again.
      if (m_nLastPtzRequest != 0 && nNow - m_nLastPtzRequest < (ulong)m_nTimeBetweenPtzCommands)
        return;
      m_nLastPtzRequest = nNow;

      e_QS_PtzCommand eCommand;
      // Any non-zero Delta zooms. Otherwise the window is split into thirds across it: the left
      // third pans left, the right third pans right, and the middle third tilts up in its upper
      // half and down in its lower half; for a width of 300, an X under 100 pans left and an X
      // over 200 pans right.
      if (e.Delta != 0)
        eCommand = (e.Delta > 0) ? e_QS_PtzCommand.PTZ_COMMAND_ZOOM_IN : e_QS_PtzCommand.PTZ_COMMAND_ZOOM_OUT;
      else if (e.X < Width / 3)
        eCommand = e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT;
      else if (e.X > Width * 2 / 3)
        eCommand = e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT;
      else if (e.Y < Height / 2)
        eCommand = e_QS_PtzCommand.PTZ_COMMAND_TILT_UP;
      else
        eCommand = e_QS_PtzCommand.PTZ_COMMAND_TILT_DOWN;
      quadro_quadro_SendPtzCommand(m_pCqxiLiveVideo, eCommand);
    }

    protected unsafe void StopPtzAction()
    {
      // A stop is sent only when a command has gone out since the last stop, and clearing the time
      // also lets the next press send at once.
      if (!IsActive() || m_nLastPtzRequest == 0)
        return;
      m_nLastPtzRequest = 0;
      quadro_quadro_SendPtzCommand(m_pCqxiLiveVideo, e_QS_PtzCommand.PTZ_COMMAND_STOP);
    }

    private unsafe void OnPostActivateLiveVideo(object sender, e_CQ_RESULT eResult)
    {
      if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
      {
        m_eStatus = Status.Activated;
        // When no device name came with the request, the name is taken from the native object once
        // activation succeeds.
        if (m_sDeviceName.Length == 0)
          m_sDeviceName = Glue(m_pCqxiLiveVideo).DeviceName;
      }
      else
        m_eStatus = Status.Deactivated;
      raise_OnActivated(sender, eResult);
    }

    private void OnPostDeactivateLiveVideo(object sender, e_CQ_RESULT eResult)
    {
      m_eStatus = Status.Deactivated;
      // Any background image is cleared so that the window no longer shows the old picture.
      BackgroundImage = null;
      raise_OnDeactivated(sender, eResult);
    }

    private void OnPostReplyReqestToBeMaster(object sender, e_CQ_RESULT eResult)
    {
      raise_OnReplyReqestToBeMaster(sender, eResult);
    }

    private void OnPostReplyOpenPtzDialog(object sender, e_CQ_RESULT eResult)
    {
      raise_OnOpenPtzDialog(sender, eResult);
    }

    private void OnPostReplyClosePtzDialog(object sender, e_CQ_RESULT eResult)
    {
      raise_OnClosePtzDialog(sender, eResult);
    }

    /// <summary>
    /// The PTZ dialog's start and stop replies raise the same events as its open and close replies.
    /// </summary>
    private void OnPostReplyStartPtzDialog(object sender, e_CQ_RESULT eResult)
    {
      raise_OnOpenPtzDialog(sender, eResult);
    }

    private void OnPostReplyStopPtzDialog(object sender, e_CQ_RESULT eResult)
    {
      raise_OnClosePtzDialog(sender, eResult);
    }

    public unsafe virtual void OnGotRequestToBeMasterEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoGotRequestToBeMaster* pMoreInfo)
    {
      // BeginInvoke posts the handling to the control's UI thread without waiting and passes the
      // info pointer as an IntPtr, so the data it points to must still be valid when the posted
      // handler runs.
      BeginInvoke(new GotRequestToBeMasterEventHandler(OnPostGotRequestToBeMaster), new object[] { this, new IntPtr(pMoreInfo) });
    }

    public unsafe virtual void OnVideoFormatChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
    {
      BeginInvoke(new VideoFormatChangedEventHandler(OnPostVideoFormatChangedEvent), new object[] { this, new IntPtr(pMoreInfo) });
    }

    public override void HandleMouseUp(MouseEventArgs e)
    {
      StopPtzAction();
    }

    public override void HandleMouseWheel(MouseEventArgs e)
    {
      // The wheel goes through the same throttle as a drag.
      SendPtzAction(e);
    }
  }
}
