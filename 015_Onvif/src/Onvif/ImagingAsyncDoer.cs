/*
 * Runs ONVIF imaging commands (focus move, focus stop, imaging settings) against a camera, one
 * command per doer. Each Do* method opens a short-lived WCF imaging client, sends one request and
 * then disposes the doer, which releases its client pointer. The matching static On*Completed
 * callback must be given as the completion callback of a BeginInvoke on the matching caller
 * delegate, because it ends that call and decrements the shared counter of active commands. Every
 * imaging doer in the process shares that static counter, and commands are refused while it
 * exceeds 20.
 */
using System;

using System.ServiceModel;
using System.Web.Services;

using System.Threading;
using System.Runtime.Remoting.Messaging; // for AsyncResult

using OnvifWcfLib.Imaging;
using OnvifWcfLib;
using OnvifWcfLib.Media;
using OnvifWcfLib.DeviceMgmt;

namespace Onvif
{
    /// <summary>
    /// Single-use: after one Do* call the doer has disposed itself, so a new doer is needed for
    /// each command.
    /// </summary>
    class ImagingAsyncDoer : IDisposable
    {
        /// <summary>The doer owns pSpClient, its copy of the shared pointer to the client, and deletes it when its command is done.</summary>
        public unsafe ImagingAsyncDoer(IfpClientProcess* pSpClient)
        {
            pSpClient_ = pSpClient;
        }

        #region Process State Management
        /// <summary>
        /// Client pointer passed in by the constructor; it is used to reach the client on encoder
        /// server errors and is handed to Module1.cpz on release.
        /// </summary>
        unsafe IfpClientProcess* pSpClient_ = null;
        /// <summary>
        /// Both branches end in ReleaseClientProcess, so fRelease does not change what is released.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool fRelease)
        {
            if (fRelease)
            {
                DisposeCore();
            }
            else
            {
                ReleaseClientProcess();
            }
        }

        void DisposeCore()
        {
            ReleaseClientProcess();
        }
        /// <summary>
        /// Releases pSpClient_ by passing it with 1u to Module1.cpz; nothing is done when the
        /// pointer is null, and the return value is not used.
        /// </summary>
        unsafe void ReleaseClientProcess()
        {
            if (pSpClient_ != null)
            {
                IfpClientProcess* p = pSpClient_;
                void* lR;
                if (p != null)
                {
                    lR = Module1.cpz(p, 1u);
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        public unsafe void DoMoveFocus(
            string uri,
            string videoSourceToken,
            FocusMove focusMove,
            WcfCredentials wcfCredentials)
        {
            ServiceEntry<ImagingPortClient, ImagingPort> client = null;

            // Counted even when the command is then refused, because the completion callback
            // decrements once for every invocation.
            Interlocked.Increment(ref m_numActiveInvokings);
            // The count includes this call and every command whose callback has not yet run. With
            // 20 already pending, this call sees 21 and only logs.
            if (m_numActiveInvokings > 20)
            {
                Module1.ODS_BASIC(1u, string.Format("ImagingAsyncDoer::DoMoveFocus - numInvokings > 20; ignore:{0}\n", uri), 0, 0u, 0, 0);
            }
            else
            {
                try
                {
                    int httpTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();
                    // The ServiceEntry is disposed when the block ends, so no WCF channel outlives
                    // one command.
                    using (var myEntry = client = new ServiceEntry<ImagingPortClient, ImagingPort>(uri, wcfCredentials, httpTimeoutSeconds))
                    {
                        client.Client.Move(videoSourceToken, focusMove);
                    }
                }
                catch (SystemException ex)
                {
                    // Only exceptions derived from SystemException are caught here and classified;
                    // for an encoder server error, the pointer returned by Module1.bls for this
                    // client is passed to Module1.cud.
                    var lretEx = Module1.HandleWcfResponseException(ex, uri, "DoMoveFocus");
                    if (lretEx == e_QSR_RESULT.QSR_WPC_ENCODER_SERVER_ERROR)
                    {
                        IfpClientProcess* vlp = Module1.bls(pSpClient_);
                        Module1.cud(vlp);
                    }
                }
            }
            // Runs on the refused path, the success path and the caught-failure path alike,
            // releasing the client pointer after the single command.
            if (this != null)
                Dispose();
        }
        /// <summary>
        /// The IAsyncResult must come from a BeginInvoke on a MoveFocusCaller, or the cast of
        /// AsyncDelegate fails.
        /// </summary>
        static unsafe public void OnMoveFocusCompleted(IAsyncResult result)
        {
            MoveFocusCaller caller = null;

            // Balances the increment made at the start of DoMoveFocus. A negative value means more
            // completions than invocations and is only logged.
            Interlocked.Decrement(ref m_numActiveInvokings);
            if (m_numActiveInvokings < 0)
            {
                Module1.ODS_BASIC(1u, "ImagingAsyncDoer::OnMoveFocusCompleted - Logic Error: numActiveInvokings==0\n", 0, 0u, 0, 0);
            }

            AsyncResult lrez = (AsyncResult)result;
            caller = (MoveFocusCaller)lrez.AsyncDelegate;
            // EndInvoke finishes the asynchronous call and rethrows any exception that escaped
            // DoStopFocus's sibling DoMoveFocus on the worker thread.
            caller.EndInvoke(result);
        }

        public unsafe void DoStopFocus(
            string uri,
            string videoSourceToken,
            WcfCredentials wcfCredentials)
        {
            ServiceEntry<ImagingPortClient, ImagingPort> client = null;
            Interlocked.Increment(ref m_numActiveInvokings);
            if (m_numActiveInvokings > 20)
            {
                Module1.ODS_BASIC(1u, string.Format("ImagingAsyncDoer::DoStopFocus - numInvokings > 20; ignore:{0}\n", uri), 0, 0u, 0, 0);
            }
            else
            {
                try
                {
                    int httpTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();
                    using (var myEntry = client = new ServiceEntry<ImagingPortClient, ImagingPort>(uri, wcfCredentials, httpTimeoutSeconds))
                    {
                        client.Client.Stop(videoSourceToken);
                    }
                }
                catch (SystemException ex)
                {
                    var lretEx = Module1.HandleWcfResponseException(ex, uri, "DoStopFocus");
                    if (lretEx == e_QSR_RESULT.QSR_WPC_ENCODER_SERVER_ERROR)
                    {
                        IfpClientProcess* vlp = Module1.bls(pSpClient_);
                        Module1.cud(vlp);
                    }
                }
            }
            if (this != null)
                Dispose();
        }
        static unsafe public void OnStopFocusCompleted(IAsyncResult result)
        {
            StopFocusCaller caller = null;

            Interlocked.Decrement(ref m_numActiveInvokings);
            if (m_numActiveInvokings < 0)
            {
                Module1.ODS_BASIC(1u, "ImagingAsyncDoer::OnStopFocusCompleted - Logic Error: numActiveInvokings==0\n", 0, 0u, 0, 0);
            }

            AsyncResult lrez = (AsyncResult)result;
            caller = (StopFocusCaller)lrez.AsyncDelegate;
            caller.EndInvoke(result);
        }

        public unsafe void DoSetImagingSettings(
            string uri,
            string videoSourceToken,
            ImagingSettings20 mySettings,
            WcfCredentials wcfCredentials)
        {
            ServiceEntry<ImagingPortClient, ImagingPort> client = null;
            Interlocked.Increment(ref m_numActiveInvokings);
            if (m_numActiveInvokings > 20)
            {
                Module1.ODS_BASIC(1u, string.Format("ImagingAsyncDoer::DoSetImagingSettings - numInvokings > 20; ignore:{0}\n", uri), 0, 0u, 0, 0);
            }
            else
            {
                try
                {
                    int httpTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();
                    using (var myEntry = client = new ServiceEntry<ImagingPortClient, ImagingPort>(uri, wcfCredentials, httpTimeoutSeconds))
                    {
                        // With force persistence off, the device is not asked to keep the new
                        // settings across a reboot.
                        bool isForcePersistence = false;
                        client.Client.SetImagingSettings(videoSourceToken, mySettings, isForcePersistence);
                    }
                }
                catch (SystemException ex)
                {
                    var lretEx = Module1.HandleWcfResponseException(ex, uri, "DoSetImagingSettings");
                    if (lretEx == e_QSR_RESULT.QSR_WPC_ENCODER_SERVER_ERROR)
                    {
                        IfpClientProcess* vlp = Module1.bls(pSpClient_);
                        Module1.cud(vlp);
                    }
                }
            }
            if (this != null)
                Dispose();
        }
        static unsafe public void OnSetImagingSettingsCompleted(IAsyncResult result)
        {
            SetImagingSettingsCaller caller = null;

            Interlocked.Decrement(ref m_numActiveInvokings);
            if (m_numActiveInvokings < 0)
            {
                Module1.ODS_BASIC(1u, "ImagingAsyncDoer::OnSetImagingSettingsCompleted - Logic Error: numActiveInvokings==0\n", 0, 0u, 0, 0);
            }

            AsyncResult lrez = (AsyncResult)result;
            caller = (SetImagingSettingsCaller)lrez.AsyncDelegate;
            caller.EndInvoke(result);
        }
        static ImagingAsyncDoer()
        {
            m_numActiveInvokings = 0;
            m_numActiveInvokings = 0;
        }

        /// <summary>
        /// Process-wide count of imaging commands started but not yet completed; Interlocked keeps
        /// the updates atomic across worker threads.
        /// </summary>
        static int m_numActiveInvokings;
    }
}
