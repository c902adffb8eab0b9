/*
 * Wraps single ONVIF PTZ calls (continuous move, stop, go to preset) as command objects whose
 * Execute opens a PTZ service client for the stored URI and credentials, makes one request and
 * maps the outcome to an e_QSR_RESULT. Each execution creates and disposes its own client with the
 * default HTTP timeout, so no connection is shared between commands or executions. A
 * SystemException is converted to a result code by Module1.HandleWcfResponseException and logged
 * instead of being thrown. PtzLastCommandRunner follows the results reported to it to track
 * whether the device is currently refusing authorization.
 */
using System;
using OnvifWcfLib;
using OnvifWcfLib.Ptz;

namespace Onvif
{
 /// <summary>
 /// Velocity and timeout string are kept as given and forwarded unchanged to ContinuousMove.
 /// </summary>
 internal class PtzContinuousMoveCommand : IQsrCommand
 {
  private string uri_;
  private string profileToken_;
  private PTZSpeed ptzVelocity_;
  private WcfCredentials wcfCredentials_;
  private string sTimeout_;

  public PtzContinuousMoveCommand(string uri, string profileToken, PTZSpeed ptzVelocity, WcfCredentials wcfCredentials, string sTimeout)
  {
   uri_ = uri;
   profileToken_ = profileToken;
   ptzVelocity_ = ptzVelocity;
   wcfCredentials_ = wcfCredentials;
   sTimeout_ = sTimeout;
  }

  public virtual unsafe e_QSR_RESULT Execute()
  {
   int nDefaultWcfTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();

   try
   {
    // The using block disposes the service entry both on the return path and when the call throws.
    using (ServiceEntry<PTZClient, PTZ> d = new ServiceEntry<PTZClient, PTZ>(uri_, wcfCredentials_, nDefaultWcfTimeoutSeconds))
    {
     d.Client.ContinuousMove(profileToken_, ptzVelocity_, sTimeout_);
     return e_QSR_RESULT.QSR_OK;
    }
   }
   catch (SystemException ex)
   {
    e_QSR_RESULT WcfResponseResult = Module1.HandleWcfResponseException(ex, uri_, "PtzContinuousMoveDoer::Execute");
    Module1.ODS_BASIC(1U, string.Format("PtzContinuousMoveCommand::Execute - Error(res={0}): {1}\n", (object) (int) WcfResponseResult, (object) uri_), 0, 0U, 0, null);
    return WcfResponseResult;
   }
  }

 }

 internal class PtzStopCommand : IQsrCommand
 {
  private string uri_;
  private string profileToken_;
  private WcfCredentials wcfCredentials_;
  private string sTimeout_;

  public PtzStopCommand(string uri, string profileToken, WcfCredentials wcfCredentials)
  {
   uri_ = uri;
   profileToken_ = profileToken;
   wcfCredentials_ = wcfCredentials;
  }

  public virtual unsafe e_QSR_RESULT Execute()
  {
   int nDefaultWcfTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();

   try
   {
    using (ServiceEntry<PTZClient, PTZ> d = new ServiceEntry<PTZClient, PTZ>(uri_, wcfCredentials_, nDefaultWcfTimeoutSeconds))
    {
     // Both true flags ask the device to stop pan/tilt and zoom together.
     d.Client.Stop(profileToken_, true, true);
     return e_QSR_RESULT.QSR_OK;
    }
   }
   catch (SystemException ex)
   {
    e_QSR_RESULT WcfResponseResult = Module1.HandleWcfResponseException(ex, uri_, "PtzStopDoer::Execute");
    Module1.ODS_BASIC(1U, string.Format("PtzStopCommand::Execute - Error(res={0}): {1}\n", (object) (int) WcfResponseResult, (object) uri_), 0, 0U, 0, null);
    return WcfResponseResult;
   }
  }
 }

 internal class PtzGotoPresetCommand : IQsrCommand
 {
  private string uri_;
  private string profileToken_;
  private WcfCredentials wcfCredentials_;
  private string presetName_;

  public PtzGotoPresetCommand(string uri, string profileToken, string sPresetName, WcfCredentials wcfCred)
  {
   uri_ = uri;
   profileToken_ = profileToken;
   wcfCredentials_ = wcfCred;
   presetName_ = sPresetName;
  }

  public virtual unsafe e_QSR_RESULT Execute()
  {
   // Null means no preset has been chosen yet, which the checks after the loop rely on.
   string sPresetToken = null;

   int nDefaultWcfTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();

   try
   {
    using (ServiceEntry<PTZClient, PTZ> d = new ServiceEntry<PTZClient, PTZ>(uri_, wcfCredentials_, nDefaultWcfTimeoutSeconds))
    {
     string sOldTypePresetToken = null;

     PTZPreset[] presets = d.Client.GetPresets(profileToken_);
     // An exact name match wins at once and ends the loop; a preset whose token equals the
     // requested name is only kept as a fallback, and with several such the last one seen is kept.
     // Example: asking for "Door" with presets (name "Gate", token "Door") then (name "Door",
     // token "5") sends token "5".
     foreach (PTZPreset preset in presets)
     {
      if (preset.Name == presetName_)
      {
       sPresetToken = preset.token;
       break;
      }
      else if (preset.token == presetName_)
      {
       sOldTypePresetToken = preset.token;
      }

     }

     // The token fallback is used only when no name matched, and is logged at level 128 rather
     // than as an error.
     if (sPresetToken == null && sOldTypePresetToken != null)
     {
      sPresetToken = sOldTypePresetToken;
      Module1.ODS_BASIC(128U, string.Format(" ~~ PtzGotoPresetCommand::Execute - Old Preset[token={0}] used: {1}\n", (object) sPresetToken, (object) uri_), 0, 0U, 0, null);
     }

     if (sPresetToken == null)
     {
      Module1.ODS_BASIC(1U, string.Format("PtzGotoPresetCommand::Execute - Preset[name={0}] not found: {1}\n", (object) presetName_, (object) uri_), 0, 0U, 0, null);
      // A missing preset is reported without any GotoPreset request being sent.
      return e_QSR_RESULT.QSR_PTZ_PRESET_NOT_FOUND;
     }

     // A null speed leaves the movement speed to the device's default.
     d.Client.GotoPreset(profileToken_, sPresetToken, null);

     return e_QSR_RESULT.QSR_OK;
    }
   }
   catch (SystemException ex)
   {
    e_QSR_RESULT WcfResponseResult = Module1.HandleWcfResponseException(ex, uri_, "PtzStopDoer::Execute");
    Module1.ODS_BASIC(1U, string.Format("PtzGotoPresetCommand::Execute - Error(res={0}): {1}\n", (object) (int) WcfResponseResult, (object) uri_), 0, 0U, 0, null);
    return WcfResponseResult;
   }
  }
 }


 internal class PtzLastCommandRunner : QueueLastCommandRunner
 {
  private bool m_bAuthorizationOk = true; //// Becomes false on Unauthorized(7) result and true again on OK

  public PtzLastCommandRunner(string runnerName) : base(runnerName)
  {
  }

  public bool IsAuthorizationOk()
  {
   return m_bAuthorizationOk;
  }

  protected override void OnCommandExecutionResult(e_QSR_RESULT res)
  {
   // Only transitions change the flag: QSR_UNAUTHORIZED clears it, QSR_OK sets it again, and any
   // other result, such as a timeout, leaves it as it was.
   if (m_bAuthorizationOk && res == e_QSR_RESULT.QSR_UNAUTHORIZED)
   {
    m_bAuthorizationOk = false;
   }
   else if (!m_bAuthorizationOk && res == e_QSR_RESULT.QSR_OK)
   {
    m_bAuthorizationOk = true;
   }
  }

 }
}
