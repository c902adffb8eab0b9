using System;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using System.Threading;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// Wrapper class that manages and listens on requested RegisterForEvents
    /// </summary>
    public partial class CqwEventsManager : IDisposable
    {
        /// <summary>
        /// Kept as passed to the constructor; neither Dispose nor UnRegisterForEvents releases it.
        /// </summary>
        unsafe private CqRecorder* m_pRecorder;

        CwsCommon m_pService;
        /// <summary>
        /// Id returned by RegisterForEvents; UnRegisterForEvents must pass the same value back to
        /// the service.
        /// </summary>
        UInt32 m_nRegisterId;
        unsafe private void* m_pLockObj;
        Thread m_pPollingThread;
        /// <summary>
        /// Set to true just before the polling thread starts, and set back to false by
        /// UnRegisterForEvents and by Dispose.
        /// </summary>
        bool m_bRunning;
        Int32 m_nLastTickCount;
        UInt32 m_nEventsCounter;

        // Constructor
        unsafe public CqwEventsManager(CqRecorder* pRecorder)
        {
            m_pService = new CwsCommon();
            m_bRunning = false;
            m_pRecorder = pRecorder;
        }


        #region MonitorStateChanged Event
        //Registered callback on raise_OnMonitorStateChanged event, which returns the monitor address
        public delegate void MonitorStateChangedEventHandler(MQS_DeviceAddressBuffer monitor, CwsMonitorState state);
        //Event 
        public event MonitorStateChangedEventHandler OnMonitorStateChanged;
        //Event raise (should send 2 parameters)
        protected void raise_OnMonitorStateChanged(MQS_DeviceAddressBuffer value0, CwsMonitorState value1)
        {
            // Copy the delegate to a local first, so that a handler removed on another thread
            // between the null check and the call cannot leave a null to invoke.
            MonitorStateChangedEventHandler handler = OnMonitorStateChanged;  
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion

        #region ApplicationRestart Event
        //Registered callback on raise_OnApplicationRestart event, which returns the restart information with pFuncRC and pExtraParam
        public delegate void ApplicationRestartEventHandler(MQS_MoreInfoRestartApplication restart, IntPtr p);
        //Event 
        public event ApplicationRestartEventHandler OnApplicationRestart;
        //Event raise (should send 2 parameters)
        protected void raise_OnApplicationRestart(MQS_MoreInfoRestartApplication value0, IntPtr value1)
        {
            ApplicationRestartEventHandler handler = OnApplicationRestart;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion

        #region ComputerRestart Event
        //Registered callback on raise_OnComputerRestart event, which returns the restart information with pFuncRC and pExtraParam
        public delegate void ComputerRestartEventHandler(MQS_MoreInfoRestartComputer restart, IntPtr p);
        //Event 
        public event ComputerRestartEventHandler OnComputerRestart;
        //Event raise (should send 2 parameters)
        protected void raise_OnComputerRestart(MQS_MoreInfoRestartComputer value0, IntPtr value1)
        {
            ComputerRestartEventHandler handler = OnComputerRestart;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion

        #region UserNotify Event
        //Registered callback on raise_OnUserNotify event, which returns the user notification information with pFuncRC and pExtraParam
        public delegate void UserNotifyEventHandler(MQS_MoreInfoUserNotify info, IntPtr p);
        //Event 
        public event UserNotifyEventHandler OnUserNotify;
        //Event raise (should send 2 parameters)
        protected void raise_OnUserNotify(MQS_MoreInfoUserNotify value0, IntPtr value1)
        {
            UserNotifyEventHandler handler = OnUserNotify;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion


        #region UserNotifyDuringInitialize Event
        //Registered callback on raise_OnUserNotifyDuringInitialize event, which returns the user notification information with pFuncRC and pExtraParam
        public delegate void UserNotifyDuringInitializeEventHandler(MQS_MoreInfoDuringInitialization info, IntPtr p);
        //Event 
        public event UserNotifyDuringInitializeEventHandler OnUserNotifyDuringInitialize;
        //Event raise (should send 2 parameters)
        protected void raise_OnUserNotifyDuringInitialize(MQS_MoreInfoDuringInitialization value0, IntPtr value1)
        {
            UserNotifyDuringInitializeEventHandler handler = OnUserNotifyDuringInitialize;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion


        #region AlarmAked Event
        //Registered callback on raise_OnAlarmAked event, which returns the monitor with alarm and mosaic information
        public delegate void AlarmAkcedEventHandler(MQS_MonitorAndRectBuffer monitor, IntPtr p);
        //Event 
        public event AlarmAkcedEventHandler OnAlarmAcked;
        //Event raise (should send 2 parameters)
        protected void raise_OnAlarmAcked(MQS_MonitorAndRectBuffer value0, IntPtr value1)
        {
            AlarmAkcedEventHandler handler = OnAlarmAcked;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion

        #region StreamDown Event
        //Registered callback on raise_OnStreamDown event, which returns the monitor with alarm and device with gone down information
        public delegate void StreamDownEventHandler(MQS_DeviceAddressBuffer monitor, IntPtr p);
        //Event 
        public event StreamDownEventHandler OnStreamDown;
        //Event raise (should send 2 parameters)
        protected void raise_OnStreamDown(MQS_DeviceAddressBuffer value0, IntPtr value1)
        {
            StreamDownEventHandler handler = OnStreamDown;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion


        #region RecordingSiteChanged Event
        //Registered callback on raise_OnRecordingSiteChanged event, which returns the IQR
        public delegate void RecordingSiteChangedEventHandler(IntPtr pThis, IntPtr p);
        //Event 
        public event RecordingSiteChangedEventHandler OnRecordingSiteChanged;
        //Event raise (should send 2 parameters)
        protected void raise_OnRecordingSiteChanged(IntPtr value0, IntPtr value1)
        {
            RecordingSiteChangedEventHandler handler = OnRecordingSiteChanged;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion

        #region MonitorDown Event
        //Registered callback on raise_OnMonitorDown event, which returns the monitor address
        public delegate void MonitorDownEventHandler(MQS_DeviceAddressBuffer monitor, IntPtr p);
        //Event 
        public event MonitorDownEventHandler OnMonitorDown;
        //Event raise (should send 2 parameters only)
        protected void raise_OnMonitorDown(MQS_DeviceAddressBuffer value0, IntPtr value1)
        {
            MonitorDownEventHandler handler = OnMonitorDown;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion


        #region MsgFPS Event
        //Registered callback on raise_OnMsgFPS event, which returns the message's FPS information
        public delegate void MsgFPSEventHandler(MQS_MsgFPS fps, IntPtr p);
        //Event 
        public event MsgFPSEventHandler OnMsgFPS;
        //Event raise (should send 2 parameters only)
        protected void raise_OnMsgFPS(MQS_MsgFPS value0, IntPtr value1)
        {
            MsgFPSEventHandler handler = OnMsgFPS;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion

        #region MonitorsLayoutChanged Event
        //Registered callback on raise_OnMonitorsLayoutChanged event, which returns the IQR
        public delegate void MonitorsLayoutChangedEventHandler(IntPtr pThis, IntPtr p);
        //Event 
        public event MonitorsLayoutChangedEventHandler OnMonitorsLayoutChanged;
        //Event raise (should send 2 parameters)
        protected void raise_OnMonitorsLayoutChanged(IntPtr value0, IntPtr value1)
        {
            MonitorsLayoutChangedEventHandler handler = OnMonitorsLayoutChanged;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion

        #region MicActivatedByMacro Event
        //Registered callback on raise_OnMicActivatedByMacro event, which returns the microphone address
        public delegate void MicActivatedByMacroEventHandler(MQS_DeviceAddressBuffer mic, IntPtr p);
        //Event 
        public event MicActivatedByMacroEventHandler OnMicActivatedByMacro;
        //Event raise (should send 2 parameters)
        protected void raise_OnMicActivatedByMacro(MQS_DeviceAddressBuffer value0, IntPtr value1)
        {
            MicActivatedByMacroEventHandler handler = OnMicActivatedByMacro;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion

        #region MicDeactivatedByMacro Event
        //Registered callback on raise_OnMicDeactivatedByMacro event, which returns the microphone address
        public delegate void MicDeactivatedByMacroEventHandler(MQS_DeviceAddressBuffer mic, IntPtr p);
        //Event 
        public event MicDeactivatedByMacroEventHandler OnMicDeactivatedByMacro;
        //Event raise (should send 2 parameters)
        protected void raise_OnMicDeactivatedByMacro(MQS_DeviceAddressBuffer value0, IntPtr value1)
        {
            MicDeactivatedByMacroEventHandler handler = OnMicDeactivatedByMacro;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion

        #region MontiorStoppedEx Event
        //Registered callback on raise_OnMontiorStoppedEx event, which returns the monitor address
        public delegate void MontiorStoppedExEventHandler(MQS_DeviceAddressBuffer monitor, IntPtr p);
        //Event 
        public event MontiorStoppedExEventHandler OnMontiorStoppedEx;
        //Event raise (should send 2 parameters)
        protected void raise_OnMontiorStoppedEx(MQS_DeviceAddressBuffer value0, IntPtr value1)
        {
            MontiorStoppedExEventHandler handler = OnMontiorStoppedEx;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        #endregion

        // Forward RegisterForEvents
        public void RegisterForEvents()
        {
            unsafe
            {
                // Register before the polling thread starts, so the id is stored before polling
                // begins.
                m_nRegisterId = m_pService.RegisterForEvents();
                // Set the flag before Start so the new thread never starts with the flag still
                // false.
                m_bRunning = true;
                // Each call creates a new thread and overwrites the stored id and thread
                // reference, so pair every call with one UnRegisterForEvents.
                m_pPollingThread = new Thread(this.PollEvents);
                // A background thread does not keep the process alive once all foreground threads
                // have ended.
                m_pPollingThread.IsBackground = true;
                m_pPollingThread.Start();
            }
        }

        // Forward UnRegisterForEvents
        public void UnRegisterForEvents()
        {
            // If the Macro "UnRegisterForEvents" executes properly
            if(MQS_RESULT.MQS_OK == m_pService.UnRegisterForEvents(m_nRegisterId))
            {
                // The thread is aborted only when the service reports MQS_OK; on any other result
                // it is left running. The null check covers a call made before RegisterForEvents.
                if(m_pPollingThread != null)
                    m_pPollingThread.Abort();
            }
            // Cleared whatever the unregister result was.
            m_bRunning = false;
            return;
        }

        #region IDisposable Members

        /// <summary>
        /// Only clears the running flag; it does not unregister from the service or stop the
        /// polling thread.
        /// </summary>
        private void ReleaseAll()
        {
            // Stop our events
            m_bRunning = false;
        }

        /// <summary>
        /// IDispose: Explicit cleaning CqwEventsManager object
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // ReleaseAll runs only on the disposing path; the other path does nothing.
            if (disposing)
            {
                ReleaseAll();
            }
        }

        /// <summary>
        /// IDisposable: Disposing of CqwEventsManager Object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already done the cleanup, so the finaliser call is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
