/*
 * An abstract WinForms control for showing video tied to a native recorder, which it keeps as a
 * raw pointer. Subclasses supply the mouse handling and the site and device identity, and can
 * update the protected status and name fields. Activation changes reach outside code through two
 * events, which subclasses fire with the raise_ helpers. Disposal first releases this class's
 * resources, then lets Control dispose.
 */
namespace ApiWinFormsBase
{
    using System;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Security;
    using System.Windows.Forms;

    public unsafe abstract class CqwVideoWindow : Control
    {
        /// <summary>
        /// Subclasses must implement all four mouse handlers. Nothing in this class calls them, so
        /// whoever routes mouse input to the window decides when they run.
        /// </summary>
        public abstract void HandleMouseDown(MouseEventArgs e);
        public abstract void HandleMouseMove(MouseEventArgs e);
        public abstract void HandleMouseUp(MouseEventArgs e);
        public abstract void HandleMouseWheel(MouseEventArgs e);

        private VideoEventHandler activatedHandler;
        private VideoEventHandler deactivatedHandler;

        protected Status m_eStatus;
        /// <summary>
        /// The constructor stores the pointer as given, and this class never frees it, so the
        /// recorder must outlive the window.
        /// </summary>
        protected CqRecorder* m_pRecorder;
        protected string m_sSiteName;
        protected string m_sDeviceName;
        
        public CqwVideoWindow(CqRecorder* pRecorder) 
        {
            // Every window starts Deactivated with empty names, so the name getters return empty
            // strings rather than null until a subclass sets them.
            m_eStatus = Status.Deactivated;
            m_pRecorder = pRecorder;
            m_sSiteName = "";
            m_sDeviceName = "";
        }
        public abstract e_QS_SiteType GetSiteType();
        /// <summary>
        /// These accessors return raw native pointers whose lifetime is managed by the subclass,
        /// not by this base class.
        /// </summary>
        public abstract s_QS_SiteID* GetSiteId();
        public abstract byte* GetIpOfSite();
        public abstract s_QS_DeviceAddress* GetDeviceAddress();
        public abstract e_QS_SiteSubType GetSiteSubType();

        private void ReleaseResources()
        {
            
        }
        public Status GetStatus()
        {
            Status eRes = m_eStatus;
            return eRes;
        }

        public bool IsActive()
        {
            int num;
            // Only the Activated state counts as active, so a window that is Activating or
            // Deactivating reports false.
            if (this.m_eStatus == Status.Activated)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }
            bool flag = num > 0;
            return flag;
        }
        
        public event VideoEventHandler OnActivated
        {
            // Synchronized accessors lock the instance, so two threads subscribing at once cannot
            // lose each other's handler during Combine or Remove.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.activatedHandler = (VideoEventHandler) Delegate.Combine(this.activatedHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.activatedHandler = (VideoEventHandler) Delegate.Remove(this.activatedHandler, value);
            }
        }

        protected void raise_OnActivated(object value0, e_CQ_RESULT value1)
        {
            VideoEventHandler handler = null;
            // Copying the field to a local means an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            handler = this.activatedHandler;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }
        public event VideoEventHandler OnDeactivated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.deactivatedHandler = (VideoEventHandler) Delegate.Combine(this.deactivatedHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.deactivatedHandler = (VideoEventHandler) Delegate.Remove(this.deactivatedHandler, value);
            }
        }

        protected void raise_OnDeactivated(object value0, e_CQ_RESULT value1)
        {
            VideoEventHandler handler = null;
            handler = this.deactivatedHandler;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public string GetSiteName()
        {
            string name = m_sSiteName;
            return name;
        }
        public string GetDeviceName()
        {
            string name = m_sDeviceName;
            return name;
        }
        
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally block ensures base.Dispose(true) still runs if ReleaseResources
                // throws, while the finalizer path (disposing false) skips ReleaseResources.
                try
                {
                    this.ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        

        public delegate void VideoEventHandler(object sender, e_CQ_RESULT result);

        /// <summary>
        /// Activating and Deactivating are transitional states between the two stable ones.
        /// </summary>
        public enum Status
        {
            Deactivated,
            Activating,
            Activated,
            Deactivating,
        }
    }
}
