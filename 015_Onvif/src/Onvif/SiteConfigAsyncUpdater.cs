/*
 * Builds an OnvifSiteConfig for one camera through a chain of asynchronous ONVIF requests and
 * hands it to a native listener at the end. Run prepares the configuration and sends
 * GetDeviceInformation; each continuation checks its task, fills part of the native configuration
 * at fixed byte offsets and starts the next step: device info, host name, clock and capabilities,
 * then PTZ spaces and PTZ profile provisioning when the device reports a PTZ service, and finally
 * the media profiles. Every path ends in CompleteRunning, which clears running_ and calls the
 * listener, so an instance has at most one run in flight. The configuration memory is reused
 * across runs and released on Dispose.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Collections.Generic;
using OnvifWcfLib;
using OnvifWcfLib.DeviceMgmt;
using OnvifWcfLib.Media;


namespace Onvif
{
 unsafe internal partial class SiteConfigAsyncUpdater : IDisposable
 {
  /// <summary>
  /// Native configuration block of 256 bytes, allocated on the first run and reused by later ones;
  /// its fields are reached by byte offsets.
  /// </summary>
  private OnvifSiteConfig* pCfg_;
  private WcfCredentials wcfCredentials_;
  private IRunListener* pListener_;

  /// <summary>
  /// Set by Run and cleared only in CompleteRunning, so a second Run while a chain is active is
  /// refused.
  /// </summary>
  private bool running_;

  private string deviceServiceUri_;
  private string mediaServiceUri_;
  private bool bIsPtzSupportedByModel_;
  private e_StreamType m_preferredStreamType;
  private e_TransportProtocol m_preferredTransportProtocol;

  public SiteConfigAsyncUpdater(IRunListener* pListener)
  {
   pCfg_ = null;

   pListener_ = pListener;
   running_ = false;
  }

  private void RunDestructor()
  {
   RunFinalizer();
  }

  private void RunFinalizer()
  {
   Deallocate();
  }



  public bool Run(std.basic_string* deviceServiceUri, UserCredentials* userCredentials, e_TransportProtocol tp, e_StreamType st, s_DebugEntity* pDbg)
  {

   if (running_)
   {
    // A refused call starts nothing and leaves the current run and its eventual listener callback
    // untouched.
    return false;
   }

   running_ = true;

   PrepareRunning(userCredentials, tp, st, pDbg);

   // Cleared so a media URI from an earlier run is never reused; the capabilities step supplies
   // the new one.
   mediaServiceUri_ = null;

   // send GetDeviceInformationRequest - to check connection and receive deviceInfo
   deviceServiceUri_ = new string(Module1.bff((std.cz*)deviceServiceUri));
   ServiceEntry<DeviceClient, OnvifWcfLib.DeviceMgmt.Device> _srvDsc = Module1.CreateDeviceServiceEntry(deviceServiceUri_, wcfCredentials_, 0);
   var request = new OnvifWcfLib.DeviceMgmt.GetDeviceInformationRequest();
   var task = _srvDsc.Client.GetDeviceInformationAsync(request);
   Action<Task<OnvifWcfLib.DeviceMgmt.GetDeviceInformationResponse>> action = OnGetDeviceInfoTaskCompleted;
   // ContinueWith without options runs the handler for faulted and canceled tasks too, which is
   // why every handler starts by checking the task status. Returning true only means the chain
   // started; the outcome arrives through the listener.
   task.ContinueWith(action);

   return true;
  }

  /// <summary>
  /// A fresh configuration for the run (the one of an earlier run is cleared), with the preferred stream
  /// and transport and the debug entity at 252; the credentials are kept for every request of the run.
  /// </summary>
  private void PrepareRunning(UserCredentials* userCredentials, e_TransportProtocol tp, e_StreamType st, s_DebugEntity* pDbg)
  {
   wcfCredentials_ = Module1.GetWcfCredentials(userCredentials);
   m_preferredTransportProtocol = tp;
   m_preferredStreamType = st;
   bIsPtzSupportedByModel_ = false;
   if (pCfg_ == null)
   {
    // 256 bytes covers the last field written, the 4-byte debug pointer stored at offset 252.
    pCfg_ = (OnvifSiteConfig*)Module1.@new(256);
   }
   else
   {
    Module1.bvb(pCfg_);
   }
   Module1.coj(pCfg_, st);
   Module1.cok(pCfg_, tp);
   *(int*)((byte*)pCfg_ + 252) = (int)pDbg;
  }

  /// <summary>
  /// Ends the run: the configuration is valid only when every step succeeded, and the listener hears the
  /// result with it. A new run may be started from the listener.
  /// </summary>
  private void CompleteRunning(e_QSR_RESULT result)
  {
   s_DebugEntity* pDbg = Module1.buj(pCfg_);
   Module1.cqt(pCfg_, result == e_QSR_RESULT.QSR_OK);
   Module1.ODS_BASIC(128U, string.Format("SiteConfigAsyncUpdater::CompleteRunning - Result={0}: {1}\n", (object) result, (object) deviceServiceUri_),
    pDbg->time.u_hi, pDbg->time.u_lo, pDbg->hostMachine, pDbg->hostApp);
   running_ = false;
   // The listener's first vtable slot is called as a cdecl function taking the listener, the
   // result and the configuration.
   var onRunCompleted = (delegate* unmanaged[Cdecl]<IRunListener*, e_QSR_RESULT, OnvifSiteConfig*, void>)pListener_->vtbl[0];
   onRunCompleted(pListener_, result, pCfg_);
  }

  /// <summary>A step that did not run to completion is logged and ends the run.</summary>
  private bool EndedByFailure(Task task, string step)
  {
   if (task.Status == TaskStatus.RanToCompletion)
   {
    return false;
   }
   s_DebugEntity* pDbg = Module1.buj(pCfg_);
   Module1.ODS_BASIC(1U, string.Format("{0} - Task(status={1}) Failed: {2}\n", step, (object) task.Status, (object) deviceServiceUri_),
    pDbg->time.u_hi, pDbg->time.u_lo, pDbg->hostMachine, pDbg->hostApp);
   HandleTaskFailure(task);
   return true;
  }

  /// <summary>
  /// With the device information in, reads the host name, the clock (for the UTC shift) and the services
  /// the device offers, then the PTZ spaces when it has PTZ, else the profiles.
  /// </summary>
  private void OnGetDeviceInfoTaskCompleted(Task<OnvifWcfLib.DeviceMgmt.GetDeviceInformationResponse> task)
  {
   if (EndedByFailure(task, "OnGetDeviceInfoTaskCompleted"))
   {
    return;
   }
   Module1.BuildDeviceInfo(task.Result, (OnvifDeviceInfo*)((byte*)pCfg_ + 4));

   DeviceClient device = Module1.CreateDeviceServiceEntry(deviceServiceUri_, wcfCredentials_, 0).Client;
   var hostnameTask = device.GetHostnameAsync();
   // Host name and clock are awaited here on the continuation's thread; the host name result is
   // not checked, and a clock failure only leaves the shift at 0, so neither ends the run.
   Module1.CompleteRunnedTask(hostnameTask);
   Module1.HandleGetHostnameCompleted(hostnameTask, (std.cz*)((byte*)pCfg_ + 144));

   var timeTask = device.GetSystemDateAndTimeAsync();
   Module1.CompleteRunnedTask(timeTask);
   OnvifSysDateTime* pTime = (OnvifSysDateTime*)Module1.@new(84);
   int utcShiftSeconds = 0;
   if (Module1.HandleSystemDateTimeCompleted(timeTask, pTime) == e_QSR_RESULT.QSR_OK && timeTask.Result.UTCDateTime != null)
   {
    // The shift is device UTC minus local UTC, truncated to whole seconds: a camera at 12:00:30.7
    // while the local clock reads 12:00:00 gives 30.
    utcShiftSeconds = (int)(timeTask.Result.UTCDateTime.Value - DateTime.UtcNow).TotalSeconds;
   }
   // pTime is only scratch space for the clock step and is released here.
   Module1.bfe(Module1.bsr(pTime));
   Module1.delete(pTime);
   Module1.cqu(pCfg_, wcfCredentials_.Kind == SecurityKind.WsSecurity && wcfCredentials_.Username != null, utcShiftSeconds);

   var capabilitiesTask = device.GetCapabilitiesAsync();
   e_QSR_RESULT result = Module1.CompleteRunnedTask(capabilitiesTask);
   if (result == e_QSR_RESULT.QSR_OK)
   {
    result = Module1.HandleGetSupportedServicesCompleted(capabilitiesTask, (std.pk*)((byte*)pCfg_ + 176));
   }
   // Unlike host name and clock, a capabilities failure ends the run with its own result.
   if (result != e_QSR_RESULT.QSR_OK)
   {
    CompleteRunning(result);
    return;
   }
   mediaServiceUri_ = capabilitiesTask.Result.Capabilities.Media;
   string ptzServiceUri = capabilitiesTask.Result.Capabilities.PTZ;
   // PTZ support is decided only by whether the capabilities list a PTZ service URI.
   bIsPtzSupportedByModel_ = ptzServiceUri != null;
   if (bIsPtzSupportedByModel_)
   {
    RunGetAllPtzSpaces(ptzServiceUri);
   }
   else
   {
    RunGetAllProfiles();
   }
  }

  /// <summary>
  /// Keeps the PTZ spaces; when there are any, the profiles without a PTZ configuration get the first
  /// (default) one before the profiles are read.
  /// </summary>
  private void OnGetAllPtzSpacesTaskCompleted(Task<PtzSpaceConfiguration> task)
  {
   if (EndedByFailure(task, "OnGetAllPtzSpacesTaskCompleted"))
   {
    return;
   }
   std.pl* ptzSpaces = (std.pl*)((byte*)pCfg_ + 228);
   Module1.BuildPtzConfigSpaceInfo(task.Result, ptzSpaces);
   if (Module1.byf(ptzSpaces))
   {
    RunGetAllProfiles();
    return;
   }
   string defaultPtzCfgToken = new string(Module1.bff((std.cz*)(*(int*)((byte*)ptzSpaces + 4))));
   // Provisioning goes to the media service, not the PTZ service, with 10 seconds more than the
   // default timeout.
   OnvifAsyncRequester onvifRequester = new OnvifAsyncRequester(mediaServiceUri_, wcfCredentials_, Module1.GetDefaultHttpTimeoutSeconds() + 10);
   Action<Task<int>> action = OnProvideProfilesWithPtzTaskCompleted;
   onvifRequester.ProvideProfilesWithPtzAsync(defaultPtzCfgToken).ContinueWith(action);
  }

  /// <summary>The profiles are the last step: the run ends with the result of building their group.</summary>
  private void OnGetAllProfilesTaskCompleted(Task<List<MediaProfileInfo>> task)
  {
   if (EndedByFailure(task, "OnGetAllProfilesTaskCompleted"))
   {
    return;
   }
   e_QSR_RESULT result;
   ProfileConfigsGroup* group = Module1.BuildGroupFromProfileInfos(task.Result, &result);
   // A group left at offset 224 by an earlier run is passed to Module1.dmn before the pointer is
   // overwritten with the new one.
   if (*(int*)((byte*)pCfg_ + 224) != 0)
   {
    Module1.dmn((ProfileConfigsGroup*)(*(int*)((byte*)pCfg_ + 224)));
   }
   *(int*)((byte*)pCfg_ + 224) = (int)group;
   CompleteRunning(result);
  }

  private void RunGetAllPtzSpaces(string ptzServiceUri)
  {
   // Example: a default of 20 seconds gives 30 seconds for the PTZ space request.
   int nDefaultWcfTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds() + 10; //// +10 - for "Authenticate" - QUICK_FIX
   OnvifAsyncRequester onvifRequester = new OnvifAsyncRequester(ptzServiceUri, wcfCredentials_, nDefaultWcfTimeoutSeconds);

   var taskPtzSpaceCfg = onvifRequester.GetPtzSpaceConfiguration();

   Action<Task<PtzSpaceConfiguration>> action = OnGetAllPtzSpacesTaskCompleted;
   taskPtzSpaceCfg.ContinueWith(action);
  }


  private void OnProvideProfilesWithPtzTaskCompleted(Task<int> task)
  {
   s_DebugEntity* pDbg = Module1.buj(pCfg_);
   // Same status check as EndedByFailure: a failed provisioning ends the run and no profile
   // request is sent.
   if (task.Status != TaskStatus.RanToCompletion)
   {
    Module1.ODS_BASIC(1U,
     string.Format("OnProvideProfilesWithPtzTaskCompleted - Task(status={0}) Failed: {1}\n", (object) task.Status,
      (object) deviceServiceUri_),
     pDbg->time.u_hi, pDbg->time.u_lo, pDbg->hostMachine, pDbg->hostApp);
    HandleTaskFailure(task);
    return;
   }

   int cntAllPtzProfiles = task.Result;

   // The profile list is requested only after provisioning has finished.
   RunGetAllProfiles();
  }


  private void RunGetAllProfiles()
  {
   int nDefaultWcfTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds() + 10; //// +10 - for "Authenticate" - QUICK_FIX
   OnvifAsyncRequester onvifRequester = new OnvifAsyncRequester(mediaServiceUri_, wcfCredentials_, nDefaultWcfTimeoutSeconds);
   // The preferred transport and stream type given to Run shape the stream setup used when reading
   // the profiles.
   StreamSetup streamSetup = Module1.BuildStreamSetup(this.m_preferredTransportProtocol, this.m_preferredStreamType);
   var taskProfiles = onvifRequester.GetProfileInfosAsync(streamSetup);

   Action<Task<List<MediaProfileInfo>>> action = OnGetAllProfilesTaskCompleted;
   taskProfiles.ContinueWith(action);
  }

  private void Deallocate()
  {
   if (pCfg_ != null)
   {
    Module1.UtlDeallocate(pCfg_); //// here we would call qsr_utl::utl_deallocate(pCfg_)
   }
  }



  private void HandleTaskFailure(Task task)
  {
   // QSR_UNKNOWN remains only when the task is neither faulted nor canceled.
   e_QSR_RESULT GeneralResult = e_QSR_RESULT.QSR_UNKNOWN;
   if (task.IsFaulted)
   {
    GeneralResult = Module1.HandleTaskException(task.Exception);
   }
   else if (task.IsCanceled)
   {
    GeneralResult = e_QSR_RESULT.QSR_ERROR_OPERATION_CANCELED;
   }

   CompleteRunning(GeneralResult);
  }



  #region IDisposable Support

  [HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose(bool disposing)
  {
   if (disposing)
   {
    RunDestructor();
   }
   else
   {
    RunFinalizer();
   }
  }

  public void Dispose()
  {
   Dispose(true);
   // Finalization is suppressed because the native memory has already been released.
   System.GC.SuppressFinalize(this);
  }
  #endregion
 }
}
