/*
 * Adapts the requester's reply-lambda style to the listener's callback registry. Each request
 * registers the caller's callback under a fixed integer kind. The requester's reply lambda then
 * hands the result to DoPerformReply for that kind, which runs the registered callback as
 * InvokingTarget decides. DeviceAddress is read when RequestActivate is called, so it must be set
 * before then.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalvaTo
{
    internal delegate bool RequestActivateDelegate(IntPtr targetWinHandle, MqsWinRect targetRectangle, ActionReplyCallback callback);

    /// <summary>
    /// Live video of one camera (old style): set DeviceAddress, then activate into a window and
    /// deactivate. Replies go through the listener, posted to the synchronization context that was
    /// current at construction when postCallbacks is set.
    /// </summary>
    public class CvnLiveVideo : IDisposable
    {
        /// <summary>
        /// Keys for callbacks in m_hListener; the two must differ so each reply reaches its own
        /// callback.
        /// </summary>
        private const int ActivateReply = 1, DeactivateReply = 2;

        private readonly CvnLiveVideoRequester m_requester;
        private readonly KindReplyManager m_hListener = new KindReplyManager();

        public CvnLiveVideo(ICvnRecorder hRecorder, [MarshalAs(UnmanagedType.U1)] bool postCallbacks)
        {
            m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
            m_requester = new CvnLiveVideoRequester(hRecorder);
        }

        public MqsDeviceAddress DeviceAddress { get; set; }

        public Status GetActivationStatus()
        {
            return m_requester.GetActivationStatus();
        }

        public bool RequestActivate(IntPtr targetWinHandle, MqsWinRect targetRectangle, ActionReplyCallback callback)
        {
            // The lambda runs inside SendRequest after the callback is registered, and its reply
            // performs the ActivateReply kind with the result.
            return m_hListener.SendRequest((int)ActivateReply, callback, () => m_requester.RequestActivate(DeviceAddress, targetWinHandle, targetRectangle, null, null, null,
                result => m_hListener.DoPerformReply(ActivateReply, result)));
        }

        public bool RequestDeactivate(ReplyCbk<MqsResult> callback)
        {
            return m_hListener.SendRequest((int)DeactivateReply, callback, () => m_requester.RequestDeactivate(result => m_hListener.DoPerformReply(DeactivateReply, result)));
        }

        protected ReplyManager GetListener()
        {
            return m_hListener;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The requester is disposed only on the disposing path, and no finalizer in this class
            // calls the other path.
            if (disposing)
                m_requester.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
