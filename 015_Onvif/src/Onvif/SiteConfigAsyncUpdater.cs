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
  /// Released in Deallocate, which skips it while it is null.
  /// </summary>
  private OnvifSiteConfig* pCfg_;
  private WcfCredentials wcfCredentials_;
  private IRunListener* pListener_;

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



  /// <summary>
  /// Returns false and does nothing while a run is active. True means only that the device
  /// information request was sent; results arrive in continuations.
  /// </summary>
  public bool Run(std.basic_string* deviceServiceUri, UserCredentials* userCredentials, e_TransportProtocol tp, e_StreamType st, s_DebugEntity* pDbg)
  {

   if (running_)
   {
    return false;
   }

   // Set first so a second call made while requests are in flight is rejected.
   running_ = true;

   PrepareRunning(userCredentials, tp, st, pDbg);

   // Cleared so a media service URI from an earlier run is not reused.
   mediaServiceUri_ = null;

   // send GetDeviceInformationRequest - to check connection and receive deviceInfo
   deviceServiceUri_ = new string(Module1.GetCStr(deviceServiceUri));
   ServiceEntry<DeviceClient, OnvifWcfLib.DeviceMgmt.Device> _srvDsc = Module1.CreateDeviceServiceEntry(deviceServiceUri_, wcfCredentials_, 0);
   var request = new OnvifWcfLib.DeviceMgmt.GetDeviceInformationRequest();
   var task = _srvDsc.Client.GetDeviceInformationAsync(request);
   Action<Task<OnvifWcfLib.DeviceMgmt.GetDeviceInformationResponse>> action = OnGetDeviceInfoTaskCompleted;
   // ContinueWith fires on success, fault and cancellation alike, so the handler must check the
   // task status itself.
   task.ContinueWith(action);

   return true;
  }

  private void RunGetAllPtzSpaces(string ptzServiceUri)
  {
   int nDefaultWcfTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds() + 10; //// +10 - for "Authenticate" - QUICK_FIX
   // With a 30 s default, the requester waits 40 s.
   OnvifAsyncRequester onvifRequester = new OnvifAsyncRequester(ptzServiceUri, wcfCredentials_, nDefaultWcfTimeoutSeconds);

   var taskPtzSpaceCfg = onvifRequester.GetPtzSpaceConfiguration();

   Action<Task<PtzSpaceConfiguration>> action = OnGetAllPtzSpacesTaskCompleted;
   taskPtzSpaceCfg.ContinueWith(action);
  }


  /// <summary>
  /// Only RanToCompletion moves on to fetching all profiles; faulted or canceled tasks end the run
  /// through HandleTaskFailure.
  /// </summary>
  private void OnProvideProfilesWithPtzTaskCompleted(Task<int> task)
  {
   s_DebugEntity* pDbg = Module1.GetDebugEntity(pCfg_);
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

   // Runs whatever the count is, zero included.
   RunGetAllProfiles();
  }


  private void RunGetAllProfiles()
  {
   int nDefaultWcfTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds() + 10; //// +10 - for "Authenticate" - QUICK_FIX
   OnvifAsyncRequester onvifRequester = new OnvifAsyncRequester(mediaServiceUri_, wcfCredentials_, nDefaultWcfTimeoutSeconds);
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



  /// <summary>
  /// A faulted task maps through HandleTaskException and a canceled one to
  /// QSR_ERROR_OPERATION_CANCELED; anything else stays QSR_UNKNOWN. Every path ends the run.
  /// </summary>
  private void HandleTaskFailure(Task task)
  {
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
   // Both branches end in Deallocate, so explicit disposal and finalization free pCfg_ the same
   // way.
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
   System.GC.SuppressFinalize(this);
  }
  #endregion
 }
}
