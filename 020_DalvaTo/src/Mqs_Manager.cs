using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace DalvaTo
{
    // Live Video streaming class
    public class CvnLiveVideoRequester : IDisposable
    {
        LiveVideoPerformer m_performer;

        // constructor
        public CvnLiveVideoRequester(ICvnRecorder hRecorder)
        {
            // The performer gets this instance as its owner. The internal FireEvent_* methods
            // below are the only shown way the public events get raised.
            m_performer = new LiveVideoPerformer(hRecorder, this);
        }

        // returns the activation status
        public Status GetActivationStatus() 
        { 
            return m_performer.GetActivationStatus(); 
        }

        // determines if this cemra needs a convertion to Mjpeg
        public static bool NeedsConvertToMJpeg(MqsDeviceAddress cameraAddress)
        { 
            // Only the six site types listed here need MJpeg conversion. Every other type,
            // including any added later, falls through to false.
            switch (cameraAddress.siteType.ToNative())
            {
                case e_QS_SiteType.e_QS_SiteTypeVista_HS_Csb:
                case e_QS_SiteType.e_QS_SiteTypeVista_HS_RQ_Csb:
                case e_QS_SiteType.e_QS_SiteTypeVista_HS200_Csb:
                case e_QS_SiteType.e_QS_SiteTypeVista_HS50_Csb:
                case e_QS_SiteType.e_QS_SiteTypeVista_SHS_Csb:
                case e_QS_SiteType.e_QS_SiteTypeVista_HS_RQ_AV_Csb:
                    return true;
                default:
                    return false;
            }
        }

        // determines the streaming encoding of this camera type
        public static EncodingType GetDefaultEncoding(MqsDeviceAddress cameraAddress)
        {
            // Conversion types are checked first, so they return MJpeg without reaching the switch
            // below.
            if (NeedsConvertToMJpeg(cameraAddress))
            {
                return EncodingType.MJpeg;
            }

            switch (cameraAddress.siteType.ToNative())
            {
                case e_QS_SiteType.e_QS_SiteTypeVCW_GigE_CZMo_TGb:
                case e_QS_SiteType.e_QS_SiteTypeVCW_GigE_CZMo_OLB:
                case e_QS_SiteType.e_QS_SiteTypeVCW_GigE_CZMo_OSB:
                case e_QS_SiteType.e_QS_SiteTypeVantage_Tgb1:
                case e_QS_SiteType.e_QS_SiteTypeVantage_V16_Pcie10Gb:
                case e_QS_SiteType.e_QS_SiteTypeVantage_V16_TGb:
                case e_QS_SiteType.e_QS_SiteTypeVero_V8_24p_Pcie10Gb_TGb:
                case e_QS_SiteType.e_QS_SiteTypeVero_V8_24p_Pcie24G:
                case e_QS_SiteType.e_QS_SiteTypeVero_V8_24p_Pcie10G_0P3M:
                    return EncodingType.H264;
                case e_QS_SiteType.e_QS_SiteTypeDarwin_Pcie10Gb:
                case e_QS_SiteType.e_QS_SiteTypeTigaM_Mux:
                    return EncodingType.Mpeg4;
                case e_QS_SiteType.e_QS_SiteTypeVue_GigE_CZMo_TGb:
                case e_QS_SiteType.e_QS_SiteTypeVue_GigE_CZMo_OLB:
                case e_QS_SiteType.e_QS_SiteTypeVue_GigE_CZMo_OSB:
                    return EncodingType.MJpeg;
                default:
                    // A site type that isn't listed yields Unknown rather than throwing, so
                    // callers must handle Unknown themselves.
                    return EncodingType.Unknown;
            }
        }

        #region Request* Methods

        // request a video streaming start
        public bool RequestActivate(MqsDeviceAddress cameraAddress,
                                          IntPtr targetWinHandle,
                                          MqsWinRect targetRectangle,
                                          MqsVideoFormat videoFormat,
                                          MqsFpsRequest fpsRequest,
                                          MqsFrameConverter frameConverter,
                                          ReplyCbk<MqsResult> callback)
        { return m_performer.RequestActivate( cameraAddress, targetWinHandle, targetRectangle, videoFormat, fpsRequest, frameConverter, callback); }
                                                                                                                                                                          
        // request to end a video streaming      
        public bool RequestDeactivate(ReplyCbk<MqsResult> callback)
        { return m_performer.RequestDeactivate(callback); }

        // request to set picture settings on client
        public bool RequestSetPictureSettings(MqsPictureSettings pictureSettings,
                                              MqsPictureSettingsAction action,
                                              ReplyCbk<MqsResult> callback)
        { return m_performer.RequestSetPictureSettings(pictureSettings, action, callback); }

        // request client to change video format
        public bool RequestChangeVideoFormat(MqsVideoFormat format, ReplyCbk<MqsResult> callback)
        { return m_performer.RequestChangeVideoFormat(format, callback); }
        // request client to write a snapshot file             
        public bool RequestGetJpegSnapshot(string snapshotFile, ReplyCbk<MqsResult> callback)
        { return m_performer.RequestGetJpegSnapshot(snapshotFile, callback); }

       #endregion

        #region Request* Methods for backwards compatability with .NET classic 

        // NOTE: The following methods are for calling from .NET 2 or .NET 3 (VS2012 or VS2010) environment, which doesn't recognize the 
        // C# 4.0 default parameter option in the RequestActivate() method and complains on compilation time.

        // to call from .NET 2 or .NET 3 (VS2012 or VS2010) environment:
        public bool RequestActivate0(MqsDeviceAddress cameraAddress,
                                          IntPtr targetWinHandle,
                                          MqsWinRect targetRectangle,
                                          MqsVideoFormat videoFormat,
                                          MqsFpsRequest fpsRequest,
                                          ReplyCbk<MqsResult> callback)
        { return RequestActivate( cameraAddress, targetWinHandle, targetRectangle, videoFormat, fpsRequest, null, callback); }
        // note that the last parameter ("frameConverter") is null (hence no default parameter), because .NET 2, .NET 3 don't recognize 
        // the default parameter and complains.

        #endregion

#region Async Calls to Mqs

        public Task<MqsResult> Activate(MqsDeviceAddress cameraAddress,
                                          IntPtr targetWinHandle,
                                          MqsWinRect targetRectangle,
                                          MqsVideoFormat videoFormat,
                                          MqsFpsRequest fpsRequest,
                                          MqsFrameConverter frameConverter)
        {
            // Each async wrapper follows the same steps. A TaskDoer's SetResult is passed to the
            // performer as the reply callback, so the task completes when the performer replies.
            TaskDoer<MqsResult> doer = null;
            ReplyCbk<MqsResult> done = null;
            doer = new TaskDoer<MqsResult>();
            done = doer.SetResult;
            bool ok = m_performer.RequestActivate(cameraAddress, targetWinHandle, targetRectangle, videoFormat, fpsRequest, frameConverter, done);
            // When the request is refused (false), the task is completed with Error at once, so an
            // awaiting caller is never left waiting on a reply that was not scheduled.
            if (!ok) doer.SetResult(MqsResult.Error);
            return doer.GetTask();
        }

        /// <summary>
        /// Same pattern as Activate: a refused request gives a task already completed with Error.
        /// </summary>
        public Task<MqsResult> Deactivate()
        {
            TaskDoer<MqsResult> doer = null;
            ReplyCbk<MqsResult> done = null;
            doer = new TaskDoer<MqsResult>();
            done = doer.SetResult;
            bool ok = m_performer.RequestDeactivate(done);
            if (!ok) doer.SetResult(MqsResult.Error);
            return doer.GetTask();
        }

        /// <summary>
        /// Same pattern as Activate: a refused request gives a task already completed with Error.
        /// </summary>
        public Task<MqsResult> SetPictureSettings(MqsPictureSettings pictureSettings, MqsPictureSettingsAction action)
        {
            TaskDoer<MqsResult> doer = null;
            ReplyCbk<MqsResult> done = null;
            doer = new TaskDoer<MqsResult>();
            done = doer.SetResult;
            bool ok = m_performer.RequestSetPictureSettings(pictureSettings, action, done);
            if (!ok) doer.SetResult(MqsResult.Error);
            return doer.GetTask();
        }

        /// <summary>
        /// Same pattern as Activate: a refused request gives a task already completed with Error.
        /// </summary>
        public Task<MqsResult> ChangeVideoFormat(MqsVideoFormat format)
        {
            TaskDoer<MqsResult> doer = null;
            ReplyCbk<MqsResult> done = null;
            doer = new TaskDoer<MqsResult>();
            done = doer.SetResult;
            bool ok = m_performer.RequestChangeVideoFormat(format, done);
            if (!ok) doer.SetResult(MqsResult.Error);
            return doer.GetTask();
        }

        /// <summary>
        /// Same pattern as Activate: a refused request gives a task already completed with Error.
        /// </summary>
        public Task<MqsResult> GetJpegSnapshot(string snapshotFile)
        {
            TaskDoer<MqsResult> doer = null;
            ReplyCbk<MqsResult> done = null;
            doer = new TaskDoer<MqsResult>();
            done = doer.SetResult;
            bool ok = m_performer.RequestGetJpegSnapshot(snapshotFile, done);
            if (!ok) doer.SetResult(MqsResult.Error);
            return doer.GetTask();
        }

#endregion

        #region Events

        public event Action<IValnebexFrame> NewLiveFrameEvent;
        /// <summary>
        /// The event is raised only when it has subscribers. Handlers run synchronously on
        /// whichever thread calls FireEvent_LiveFrame.
        /// </summary>
        protected void raise_NewLiveFrameEvent(IValnebexFrame value0) { if (null != NewLiveFrameEvent) NewLiveFrameEvent(value0); }

        public event Action<IValnebexFrame> NewConvertedLiveFrameEvent;
        /// <summary>
        /// Same pattern as NewLiveFrameEvent, for frames after conversion.
        /// </summary>
        protected void raise_NewConvertedLiveFrameEvent(IValnebexFrame value0) { if (null != NewConvertedLiveFrameEvent) NewConvertedLiveFrameEvent(value0); }

        public event Action PictureSettingsChangedEvent;
        /// <summary>
        /// Raised synchronously on the thread calling FireEvent_PictureSettingsChanged; it carries
        /// no payload, so handlers read the new values with GetActualPictureSettings.
        /// </summary>
        protected void raise_PictureSettingsChangedEvent() { if (null != PictureSettingsChangedEvent) PictureSettingsChangedEvent(); }

        public event Action VideoFormatChangedEvent;
        /// <summary>
        /// Carries no payload; handlers read the new format with GetActualVideoFormat.
        /// </summary>
        protected void raise_VideoFormatChangedEvent() { if (null != VideoFormatChangedEvent) VideoFormatChangedEvent(); }

        #endregion

        #region Synchronous Methods

        // get actual Video format
        public MqsVideoFormat GetActualVideoFormat()    { return m_performer.GetActualVideoFormat(); }
        // get actual picture settings
        public MqsPictureSettings GetActualPictureSettings() { return m_performer.GetActualPictureSettings(); }
        // get last frame details
        public MqsFrameDetails GetLastFrameDetails() { return m_performer.GetLastFrameDetails(); }
        // redraw last frame on screen      
        public bool AskRefreshVideoOutput() { return m_performer.AskRefreshVideoOutput(); }
        // clear the destination window (black)                
        public bool AskClearVideoOutput() { return m_performer.AskClearVideoOutput(); }
        // resize the destination winndow
        public bool AskResizeVideoOutput(MqsWinRect targetRectangle) { return m_performer.AskResizeVideoOutput(targetRectangle); }                

        // request a digital ZOOM operation on the current frame
        public bool AskZoomDigitally(int xMouse, int yMouse, int nZoomPercentFactor) { return m_performer.AskZoomDigitally(xMouse, yMouse, nZoomPercentFactor); }

        #endregion

        #region Internal Methods

        /// <summary>
        /// These are internal so that only code in this assembly can raise the public events. Each
        /// one forwards to the matching raise_ method.
        /// </summary>
        internal void FireEvent_LiveFrame(IValnebexFrame frame) { raise_NewLiveFrameEvent(frame); }

        internal void FireEvent_ConvertedLiveFrame(IValnebexFrame frame) { raise_NewConvertedLiveFrameEvent(frame); }

        internal void FireEvent_PictureSettingsChanged() { raise_PictureSettingsChangedEvent(); }

        internal void FireEvent_VideoFormatChanged() { raise_VideoFormatChangedEvent(); }
        #endregion

        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]  // this decorator is required for a close from UI, since there is probably a MQS disposal process concurrently.
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // force close connections
                if (m_performer != null)
                {
                    // m_performer is set to null after disposing, so a second Dispose call finds
                    // null and does nothing.
                    m_performer.Dispose();
                    m_performer = null;
                }
            }
            else// called from destructor: (since destruction isn't deterministic, we cannot rely on underlying components here)
            {
                try
                {
                    // force close connections
                    if (m_performer != null)
                    {
                        // during OS shutdown, Dispose() may cause a crash on some cache (Dispose should NOT be called from destructor)
                        m_performer.Dispose();
                        m_performer = null;
                    }
                }
                finally
                {
                    // The finally block makes sure finalization is suppressed even if the
                    // performer's Dispose throws.
                    GC.SuppressFinalize(this);
                }
            }
        }

        public void Dispose()
        {
            // Dispose(true) releases the performer before finalization is suppressed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    // Asyncronous playback controller
    public class CvnAsyncPlayback : ContextDispatcher, IDisposable
    {
        private CvnPlaybackRequester m_base; // underlying CPlaybackRequester class instance

        // constructor
        public CvnAsyncPlayback(ICvnRecorder hRecorder,
                                MqsDeviceType deviceType,
                                bool postCallbacks)
            : base(postCallbacks)
        {
            // The playback requester is created for the given recorder and device type.
            // postCallbacks goes unchanged to the ContextDispatcher base.
            m_base = new CvnPlaybackRequester(hRecorder, deviceType);
        }

        // returns the activation status
        public Status GetActivationStatus() 
        { 
            // Forwards to the underlying requester; calling after Dispose dereferences a null
            // m_base.
            return m_base.GetActivationStatus(); 
        }

        // returns true is it's already started
        public bool IsPlayStarted()
        { 
            return m_base.IsPlayStarted(); 
        }
        
        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]  // this decorator is required for a close from UI, since there is probably a MQS disposal process concurrently.
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // force close connections
                if (m_base != null)
                {
                    // m_base is set to null after disposing, so a repeated Dispose is a no-op.
                    m_base.Dispose();
                    m_base = null;
                }
            }
            else// called from destructor: (since destruction isn't deterministic, we cannot rely on underlying components here)
            {
                try
                {
                    // force close connections
                    if (m_base != null)
                    {
                        // during OS shutdown, Dispose() may cause a crash on some cache (Dispose should NOT be called from destructor)
                        m_base.Dispose();
                        m_base = null;
                    }
                }
                finally
                {
                    // The finally block makes sure finalization is suppressed even if the
                    // requester's Dispose throws.
                    GC.SuppressFinalize(this);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

}
