/*
 * Wraps a live video requester built from the given recorder and re-raises its three events to
 * this object's own subscribers. A new live frame is passed straight to NewLiveFrameDirectEvent on
 * the same thread and call stack on which the requester raised it. Picture-settings and
 * video-format changes are instead handed to the inherited Dispatch, which receives the
 * postCallbacks flag through the base constructor. The wrapped requester is owned here and is
 * disposed by either Dispose path.
 */
using System;
using System.Runtime.InteropServices;

using System.Runtime.ExceptionServices;


namespace DalvaTo
{
    // The class CvnAsyncLiveVideo wraps a CvnLiveVideoRequester and relays its events;
    // live frames are raised directly, the other notifications go through the dispatcher.
    //
    public class CvnAsyncLiveVideo : ContextDispatcher, IDisposable
    {
        /// <summary>
        /// Owned requester whose events feed this class; it is created in the constructor and
        /// disposed by Dispose.
        /// </summary>
        private CvnLiveVideoRequester m_base;

        public CvnAsyncLiveVideo(ICvnRecorder hRecorder, [MarshalAs(UnmanagedType.U1)] bool postCallbacks) : base(postCallbacks)
        {
            m_base = new CvnLiveVideoRequester(hRecorder);

            // The three subscriptions are the only link between the requester and this wrapper's
            // public events.
            m_base.NewLiveFrameEvent += new Action<IValnebexFrame>(this.OnEvent_NewLiveFrame);
            m_base.PictureSettingsChangedEvent += new Action(this.OnEvent_PictureSettingsChanged);
            m_base.VideoFormatChangedEvent += new Action(this.OnEvent_VideoFormatChanged);
        }
        ~CvnAsyncLiveVideo()
        {
            this.Dispose(false);
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches dispose m_base, so the finalizer path releases the requester as well.
            if (disposing)
            {
                if (m_base != null)
                {
                    m_base.Dispose();
                }
            }
            else
            {
                if (m_base != null)
                {
                    m_base.Dispose();
                }
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization stops the finalizer from running Dispose(false) a second
            // time after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        public event Action<IValnebexFrame> NewLiveFrameDirectEvent;
        public event Action PictureSettingsChangedEvent;
        public event Action VideoFormatChangedEvent;

        private void OnEvent_NewLiveFrame(IValnebexFrame frame)
        {
            this.FireEvent_NewLiveFrame(frame);
        }
        private void FireEvent_NewLiveFrame(IValnebexFrame frame)
        {
            // Copying the delegate to a local means an unsubscribe on another thread between the
            // null check and the call cannot leave a null to invoke.
            Action<IValnebexFrame> subscribers = this.NewLiveFrameDirectEvent;
            if (subscribers != null)
            {
                subscribers(frame);
            }
        }
        private void OnEvent_PictureSettingsChanged()
        {
            // The Fire method is wrapped as a delegate, so Dispatch decides where subscribers run
            // rather than the requester's raising thread.
            Action handler = this.FireEvent_PictureSettingsChanged;

            this.Dispatch(handler, null);
        }
        private void FireEvent_PictureSettingsChanged()
        {
            Action subscribers = this.PictureSettingsChangedEvent;
            if (subscribers != null)
            {
                subscribers();
            }
        }
        private void OnEvent_VideoFormatChanged()
        {
            Action handler = this.FireEvent_VideoFormatChanged;

            this.Dispatch(handler, null);
        }
        private void FireEvent_VideoFormatChanged()
        {
            Action subscribers = this.VideoFormatChangedEvent;
            if (subscribers != null)
            {
                subscribers();
            }
        }
    }
}
