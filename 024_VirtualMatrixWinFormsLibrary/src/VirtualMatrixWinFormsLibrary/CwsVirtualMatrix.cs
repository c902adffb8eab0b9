/*
 * Sends commands to the process's CqsVmcManager. Each Begin method wraps the caller's callback and
 * state in a CqsRequest through Request and passes it to the manager. The manager is fetched again
 * on every call through Vmc. A Begin method's return value only says whether the command was sent.
 * The reply later arrives on the callback as a CqsResult. ChangeMode is the blocking form built on
 * BeginChangeMode. GetMonitorState uses a new CqsRemoteDBSettingsManager rather than the VMC
 * manager.
 */
using LorraVel.ManagedUtil;
using System.Threading;
using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The VMC's command service, in process: each call goes to the VMC manager of this process
    /// (023's CqsVmcManager). A Begin call answers at once whether the command was sent; its reply comes
    /// later on the caller's callback as a CqsResult holding the caller's state.
    /// </summary>
    public class CwsVirtualMatrix
    {
        /// <summary>
        /// Internal so CwsPlayback builds its requests the same way; the manager hands pUserObject
        /// back in the reply.
        /// </summary>
        internal static CqsRequest Request(WaitCallback pCallback, object pState)
        {
            CqsRequest pRequest = new CqsRequest();
            pRequest.pUserCallback = pCallback;
            pRequest.pUserObject = pState;
            return pRequest;
        }

        private static CqsVmcManager Vmc
        {
            // Not cached: each command uses whatever instance exists at call time.
            get { return CqsVmcManager.Instance(); }
        }

        /// <summary>
        /// Changes the monitor's mode and waits for the reply; a mode already set answers
        /// MQS_RESULT_MONITOR_SETTINGS_WERE_NOT_CHANGED at once.
        /// </summary>
        public MQS_RESULT ChangeMode(MQS_DeviceAddressBuffer pDevAddr, MQS_MonitorMode eMode, MQS_MonitorRect eRect)
        {
            MQS_RESULT eReply = MQS_RESULT.MQS_TIMEOUT;
            using (ManualResetEvent pReplied = new ManualResetEvent(false))
            {
                // The delegate may run on another thread; it stores the reply before setting the
                // event, so the value is in place when WaitOne returns.
                MQS_RESULT eResult = BeginChangeMode(pDevAddr, eMode, eRect, delegate(object o)
                {
                    eReply = ((CqsResult)o).eReturnValue;
                    pReplied.Set();
                }, null);
                // A command that was not sent gets no reply, so its send result is returned
                // without waiting.
                if (eResult != MQS_RESULT.MQS_OK)
                {
                    return eResult;
                }
                // Waits with no time limit: the caller stays blocked until the VMC replies.
                pReplied.WaitOne();
            }
            return eReply;
        }

        public MQS_RESULT BeginChangeMode(MQS_DeviceAddressBuffer pDevAddr, MQS_MonitorMode eMode, MQS_MonitorRect eRect, WaitCallback pCallback, object pState)
        {
            return Vmc.ChangeMode(pDevAddr, eMode, eRect, Request(pCallback, pState));
        }

        public MQS_RESULT BeginStartRecording(WaitCallback pCallback, object pState)
        {
            return Vmc.StartRecording(Request(pCallback, pState));
        }

        public MQS_RESULT BeginStopRecording(WaitCallback pCallback, object pState)
        {
            return Vmc.StopRecording(Request(pCallback, pState));
        }

        public MQS_RESULT BeginStopSwitchByOutput(MQS_MonitorAndRectBuffer pMonitorAndRect, WaitCallback pCallback, object pState)
        {
            return Vmc.StopSwitchByOutput(pMonitorAndRect, Request(pCallback, pState));
        }

        public MQS_RESULT BeginStopAllSwitches(WaitCallback pCallback, object pState)
        {
            return Vmc.StopAllSwitches(Request(pCallback, pState));
        }

        public MQS_RESULT BeginSwitchLive(MQS_DeviceAddressBuffer pCameraAddress, MQS_MonitorAndRectBuffer pMonitorAndRect, uint nQuality, uint nMode, WaitCallback pCallback, object pState)
        {
            return Vmc.SwitchLive(pCameraAddress, pMonitorAndRect, nQuality, nMode, Request(pCallback, pState));
        }

        public MQS_RESULT BeginSwitchPlayback(CwsPlaybackItem pItem, MQS_TimeBuffer pStartTime, MQS_TimeBuffer pEndTime, MQS_TimeBuffer pInitTime, WaitCallback pCallback, object pState)
        {
            return Vmc.SwitchPlayback(pItem, pStartTime, pEndTime, pInitTime, Request(pCallback, pState));
        }

        public MQS_RESULT BeginSwitchPlaybackGroup(CwsPlaybackItem[] aItems, MQS_TimeBuffer pStartTime, MQS_TimeBuffer pEndTime, MQS_TimeBuffer pInitTime, WaitCallback pCallback, object pState)
        {
            // The group form sends several playback items with one shared start, end and initial
            // time.
            return Vmc.SwitchPlaybackGroup(aItems, pStartTime, pEndTime, pInitTime, Request(pCallback, pState));
        }

        public MQS_RESULT BeginChangeLiveCameraParameters(uint nStream, uint nQuality, uint nMode, WaitCallback pCallback, object pState)
        {
            return Vmc.ChangeLiveCameraParameters(nStream, nQuality, nMode, Request(pCallback, pState));
        }

        public MQS_RESULT BeginDisplayFreeText(MQS_MonitorAndRectBuffer pMonitorAndRect, string sText, uint nDuration, WaitCallback pCallback, object pState)
        {
            return Vmc.DisplayFreeText(pMonitorAndRect, sText, nDuration, Request(pCallback, pState));
        }

        public MQS_RESULT BeginClearTextOffMonitor(MQS_MonitorAndRectBuffer pMonitorAndRect, MQS_TextType eTextType, WaitCallback pCallback, object pState)
        {
            return Vmc.ClearTextOffMonitor(pMonitorAndRect, eTextType, Request(pCallback, pState));
        }

        public MQS_RESULT BeginChangeMaskingState(MQS_MonitorAndRectBuffer pMonitorAndRect, bool bMask, WaitCallback pCallback, object pState)
        {
            return Vmc.ChangeMaskingState(pMonitorAndRect, bMask, Request(pCallback, pState));
        }

        public MQS_RESULT GetMonitorState(MQS_DeviceAddressBuffer devAddress, ref CwsMonitorState monitorState)
        {
            // Reads through a new remote settings manager on each call; the ref argument receives
            // the state.
            return new CqsRemoteDBSettingsManager().GetMonitorState(devAddress, ref monitorState);
        }
    }
}
