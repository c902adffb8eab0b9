/*
 * Creates the SDK objects for live video, live audio, PTZ, database, device groups and status
 * events in one recorder session, and sends their requests. Each request registers its callback
 * before the SDK call and cancels it when the call returns false. The database device list is
 * keyed by request ID, and every other request is matched in request order. Live video also keeps
 * the window handle given at activation, which the resize, refresh, clear and zoom calls then use.
 */
using System;
using System.Runtime.InteropServices;

namespace DalvaTo
{
    // The request halves of the device performers: each makes its SDK object for the recorder's
    // session, registers the callback of a request and sends it; the reply arrives at the
    // performer's listener methods.

    internal partial class LiveVideoPerformer
    {
        public unsafe LiveVideoPerformer(ICvnRecorder hRecorder, CvnLiveVideoRequester owner)
        {
            m_owner = owner;
            // Device_Create receives the size of CqxLiveVideo and the unmanaged offset of its
            // eStatus field from Marshal.OffsetOf, so both values follow the struct layout.
            m_pLiveVideo = (CqxiLiveVideo*)QsApi.Device_Create(hRecorder.GetRecorderPtr().ToPointer(), sizeof(CqxLiveVideo), (int)Marshal.OffsetOf<CqxLiveVideo>("eStatus"));
            m_activateReplier = new CbkReplier<MqsResult>();
            m_deactivateReplier = new CbkReplier<MqsResult>();
            m_setPictureSettingsReplier = new CbkReplier<MqsResult>();
            m_changeVideoFormatReplier = new CbkReplier<MqsResult>();
            m_getJpegSnapshotReplier = new CbkReplier<MqsResult>();
        }

        /// <summary>
        /// Shared by the live video requests: it passes sent back and cancels the registration made
        /// just before when the SDK refused the call.
        /// </summary>
        private static bool Sent(CbkReplier<MqsResult> replier, bool sent)
        {
            if (!sent)
                replier.Cancel();
            return sent;
        }

        public unsafe bool RequestActivate(MqsDeviceAddress cameraAddress, IntPtr targetWinHandle, MqsWinRect targetRectangle,
            MqsVideoFormat videoFormat, MqsFpsRequest fpsRequest, MqsFrameConverter frameConverter, ReplyCbk<MqsResult> callback)
        {
            s_QS_DeviceAddress dev;
            cameraAddress.GetNative(&dev);
            // Copied into a local so that the reply and frame lambdas keep the pointer this
            // request was made with.
            CqxiLiveVideo* pVideo = m_pLiveVideo;
            ((CqxLiveVideo*)m_pLiveVideo)->devAddr = dev;
            SetAuxilliaryParams(videoFormat, fpsRequest);
            // The handle must be set before AskResizeVideoOutput, because that call draws into
            // m_targetWinHandle at the given rectangle.
            m_targetWinHandle = targetWinHandle;
            AskResizeVideoOutput(targetRectangle);
            s_QS_ConvertToFrame converter;
            m_activateReplier.Register(callback);
            // A null converter sends a null pointer. Otherwise GetNative fills the local struct
            // and returns its address, which exists only during this call. Both frame events are
            // forwarded with isS_OK as their result.
            return Sent(m_activateReplier, QsApi.Live_Activate(m_pLiveVideo, &dev, frameConverter == null ? null : frameConverter.GetNative(&converter),
                r => OnActivateLiveVideoReply(pVideo, r, null),
                pMoreInfo => OnNewLiveVideoFrameEvent(pVideo, e_CQ_RESULT.isS_OK, pMoreInfo),
                pMoreInfo => OnNewConvertedVideoFrameEvent(pVideo, e_CQ_RESULT.isS_OK, pMoreInfo)));
        }

        public unsafe bool RequestDeactivate(ReplyCbk<MqsResult> callback)
        {
            CqxiLiveVideo* pVideo = m_pLiveVideo;
            // The output is detached first, with a zero window handle and an all-zero rectangle.
            QsWindowVideo.SetLive(m_pLiveVideo, IntPtr.Zero, 0, 0, 0, 0);
            m_deactivateReplier.Register(callback);
            return Sent(m_deactivateReplier, QsApi.Object_Deactivate(m_pLiveVideo, r => OnDeactivateLiveVideoReply(pVideo, r)));
        }

        public unsafe bool RequestSetPictureSettings(MqsPictureSettings pictureSettings, MqsPictureSettingsAction action, ReplyCbk<MqsResult> callback)
        {
            CqxiLiveVideo* pVideo = m_pLiveVideo;
            m_setPictureSettingsReplier.Register(callback);
            // The settings are written into the native stream's pictureSettings when the SDK
            // invokes the first lambda, not at the time of this call, and that lambda reports
            // isS_OK.
            return Sent(m_setPictureSettingsReplier, QsApi.Object_Request(m_pLiveVideo, s =>
            {
                pictureSettings.GetNative(&((CqxLiveVideo*)pVideo)->stream.pictureSettings);
                return e_CQ_RESULT.isS_OK;
            }, r => OnSetPictureSettingsReply(pVideo, r, null)));
        }

        public unsafe bool RequestChangeVideoFormat(MqsVideoFormat format, ReplyCbk<MqsResult> callback)
        {
            CqxiLiveVideo* pVideo = m_pLiveVideo;
            m_changeVideoFormatReplier.Register(callback);
            return Sent(m_changeVideoFormatReplier, QsApi.Object_Request(m_pLiveVideo, s =>
            {
                // A null format leaves the native video format as it is, but the request is still
                // sent and answered.
                SetVideoFormat(format);
                return e_CQ_RESULT.isS_OK;
            }, r => OnChangeLiveCameraParametersReply(pVideo, r, null)));
        }

        public unsafe bool RequestGetJpegSnapshot(string snapshotFile, ReplyCbk<MqsResult> callback)
        {
            CqxiLiveVideo* pVideo = m_pLiveVideo;
            // The file name is kept on the performer as well as passed to the SDK.
            m_jpegSnapshotFile = snapshotFile;
            m_getJpegSnapshotReplier.Register(callback);
            return Sent(m_getJpegSnapshotReplier, QsApi.Live_GetJpegSnapshot(m_pLiveVideo, snapshotFile, r => OnGetCurrentBitmapReply(pVideo, r, null)));
        }

        private unsafe void SetVideoFormat(MqsVideoFormat vf)
        {
            // A null value is skipped, so the native field keeps its previous content.
            if (vf != null)
                vf.GetNative(&((CqxLiveVideo*)m_pLiveVideo)->videoFormat);
        }

        private unsafe void SetFpsRequest(MqsFpsRequest fr)
        {
            // Same rule as SetVideoFormat: a null request keeps the native fpsRequest.
            if (fr != null)
                fr.GetNative(&((CqxLiveVideo*)m_pLiveVideo)->fpsRequest);
        }
    }

    internal partial class LiveAudioPerformer
    {
        public unsafe LiveAudioPerformer(ICvnRecorder hRecorder, uint streamIndex, bool withAudioOutput, CvnLiveAudioRequester owner)
        {
            m_owner = owner;
            // Here the offset passed is that of the stream field rather than eStatus.
            m_pLiveAudio = (CqxiLiveAudio*)QsApi.Device_Create(hRecorder.GetRecorderPtr().ToPointer(), sizeof(CqxLiveAudio), (int)Marshal.OffsetOf<CqxLiveAudio>("stream"));
            m_activateReplier = new CbkReplier<MqsResult>();
            m_deactivateReplier = new CbkReplier<MqsResult>();
        }

        public unsafe bool RequestActivate(MqsDeviceAddress audioDeviceAddress, ReplyCbk<MqsResult> callback)
        {
            s_QS_DeviceAddress dev;
            audioDeviceAddress.GetNative(&dev);
            ((CqxLiveAudio*)m_pLiveAudio)->devAddr = dev;
            m_activateReplier.Register(callback);
            // The audio device is activated as a Microphone, and a refused call cancels the
            // registration as in the other performers.
            bool sent = QsApi.Device_Activate(m_pLiveAudio, &dev, (int)MqsDeviceType.Microphone, OnActivateLiveAudioReply);
            if (!sent)
                m_activateReplier.Cancel();
            return sent;
        }

        public unsafe bool RequestDeactivate(ReplyCbk<MqsResult> callback)
        {
            m_deactivateReplier.Register(callback);
            bool sent = QsApi.Object_Deactivate(m_pLiveAudio, OnDeactivateLiveAudioReply);
            if (!sent)
                m_deactivateReplier.Cancel();
            return sent;
        }
    }

    internal partial class PtzPerformer
    {
        public unsafe PtzPerformer(ICvnRecorder hRecorder, MqsDeviceAddress devAddr)
        {
            m_devAddr = devAddr;
            m_pPtz = (CqxiPtz*)QsApi.Device_Create(hRecorder.GetRecorderPtr().ToPointer(), 64);
            m_activateReplier = new CbkReplier<MqsResult>();
            m_deactivateReplier = new CbkReplier<MqsResult>();
            m_performPtzCommandReplier = new CbkReplier<MqsResult>();
            m_getPtzInformationReplier = new CbkReplier<DataReply<PtzInfo>>();
        }

        private readonly MqsDeviceAddress m_devAddr;

        private static bool Sent<T>(CbkReplier<T> replier, bool sent)
        {
            if (!sent)
                replier.Cancel();
            return sent;
        }

        public unsafe bool RequestActivate(ReplyCbk<MqsResult> callback)
        {
            s_QS_DeviceAddress dev;
            // The address fixed at construction is converted again for each activation, and the
            // device is activated as a Camera.
            m_devAddr.GetNative(&dev);
            m_activateReplier.Register(callback);
            return Sent(m_activateReplier, QsApi.Device_Activate(m_pPtz, &dev, (int)MqsDeviceType.Camera, OnActivatePtzReply));
        }

        public unsafe bool RequestDeactivate(ReplyCbk<MqsResult> callback)
        {
            m_deactivateReplier.Register(callback);
            return Sent(m_deactivateReplier, QsApi.Object_Deactivate(m_pPtz, OnDeactivatePtzReply));
        }

        public unsafe bool RequestPerformPtzCommand(MqsPtzCommand command, uint param1, uint param2, ReplyCbk<MqsResult> callback)
        {
            m_performPtzCommandReplier.Register(callback);
            return Sent(m_performPtzCommandReplier, QsApi.Ptz_Command(m_pPtz, (int)command, OnStartPtzActionReply));
        }

        public unsafe bool RequestGetPtzInformation(ReplyCbk<DataReply<PtzInfo>> callback)
        {
            m_getPtzInformationReplier.Register(callback);
            return Sent(m_getPtzInformationReplier, QsApi.Ptz_GetInformation(m_pPtz, OnGetPtzInformationReply));
        }
    }
}

namespace DalvaTo
{
    internal unsafe partial class DatabasePerformer
    {
        public DatabasePerformer(ICvnRecorder hRecorder)
        {
            // The database object is made by Database_Create rather than Device_Create, and it is
            // cast to CqxDatabase for the database calls.
            m_pDatabase = (CqxiDatabase*)QsApi.Database_Create(hRecorder.GetRecorderPtr().ToPointer());
            m_activateReplier = new CbkReplier<MqsResult>();
            m_deactivateReplier = new CbkReplier<MqsResult>();
            m_getListOfDbTxsReplier = new CbkReplier<DataReply<SiteIdentity[]>>();
            // Device lists are keyed by request ID, so several lists can be pending at once and
            // each reply finds its callback by the ID it carries rather than by order.
            m_getListOfDbDevicesReplier = new CbkKeyReplier<uint, ContextDataReply<DeviceIdentity[], uint>>();
        }

        private static bool Sent<T>(CbkReplier<T> replier, bool sent)
        {
            if (!sent)
                replier.Cancel();
            return sent;
        }

        public bool RequestActivate(DatabaseDescriptor dbParam, ReplyCbk<MqsResult> callback)
        {
            s_QS_SiteAddress site;
            s_QS_DBInformation dbInfo;
            // The site and database information are converted into stack structs whose addresses
            // go to Database_Activate.
            dbParam.Site.GetNative(&site);
            dbParam.DBInfo.GetNative(&dbInfo);
            m_activateReplier.Register(callback);
            return Sent(m_activateReplier, QsApi.Database_Activate((CqxDatabase*)m_pDatabase, &site, &dbInfo, OnActivateDatabaseReply));
        }

        public bool RequestDeactivate(ReplyCbk<MqsResult> callback)
        {
            m_deactivateReplier.Register(callback);
            return Sent(m_deactivateReplier, QsApi.Object_Deactivate(m_pDatabase, OnDeactivateDatabaseReply));
        }

        public bool RequestGetListOfDbTxs(ReplyCbk<DataReply<SiteIdentity[]>> callback)
        {
            m_getListOfDbTxsReplier.Register(callback);
            return Sent(m_getListOfDbTxsReplier, QsApi.Database_GetListOfDbTxs((CqxDatabase*)m_pDatabase, OnGetListOfDbTxsReply));
        }

        public bool RequestGetListOfDbDevices(MqsSiteAddress dbTx, uint requestID, ReplyCbk<ContextDataReply<DeviceIdentity[], uint>> callback)
        {
            s_QS_SiteAddress tx;
            dbTx.GetNative(&tx);
            // A request ID that is already pending is refused before anything is sent; a second
            // request with ID 3 returns false while the first is still unanswered.
            if (!m_getListOfDbDevicesReplier.Register(requestID, callback))
                return false;
            bool sent = QsApi.Database_GetListOfDbDevices((CqxDatabase*)m_pDatabase, &tx, requestID, OnGetListOfDbDevicesReply);
            // When the send is refused, Cancel is called with this request ID only.
            if (!sent)
                m_getListOfDbDevicesReplier.Cancel(requestID);
            return sent;
        }
    }

    internal unsafe partial class DeviceGroupsPerformer
    {
        public DeviceGroupsPerformer(ICvnRecorder hRecorder)
        {
            // The device groups object is created with the size of CqxDeviceGroups and no offset
            // argument.
            m_pBase = (CqxiDeviceGroups*)QsApi.Device_Create(hRecorder.GetRecorderPtr().ToPointer(), sizeof(CqxDeviceGroups));
            m_activateReplier = new CbkReplier<MqsResult>();
            m_deactivateReplier = new CbkReplier<MqsResult>();
            m_getDeviceGroupByNameReplier = new CbkReplier<MqsResult>();
        }

        private static bool Sent(CbkReplier<MqsResult> replier, bool sent)
        {
            if (!sent)
                replier.Cancel();
            return sent;
        }

        /// <summary>
        /// Device groups are activated through Object_Activate, without a device address.
        /// </summary>
        public bool RequestActivate(ReplyCbk<MqsResult> callback)
        {
            m_activateReplier.Register(callback);
            return Sent(m_activateReplier, QsApi.Object_Activate(m_pBase, OnActivateReply));
        }

        public bool RequestDeactivate(ReplyCbk<MqsResult> callback)
        {
            m_deactivateReplier.Register(callback);
            return Sent(m_deactivateReplier, QsApi.Object_Deactivate(m_pBase, OnDeactivateReply));
        }

        public bool RequestGetDeviceGroupByName(string groupName, ReplyCbk<MqsResult> callback)
        {
            m_getDeviceGroupByNameReplier.Register(callback);
            return Sent(m_getDeviceGroupByNameReplier, QsApi.DeviceGroups_GetByName((CqxDeviceGroups*)m_pBase, groupName, OnGetDeviceGroupByNameReply));
        }

        /// <summary>The device at the index of the group found last, or null.</summary>
        public MqsGroupDeviceItem GetDeviceInGroupByIndex(uint idx)
        {
            s_QS_DeviceAddress dev;
            string name;
            // The device address and name come back through the pointer and the out parameter.
            // Whenever the SDK call returns false, null is returned instead of an item.
            if (!QsApi.DeviceGroups_GetDevice((CqxDeviceGroups*)m_pBase, idx, &dev, out name))
                return null;
            return new MqsGroupDeviceItem(new MqsDeviceAddress(&dev), name);
        }
    }

    internal partial class GettingStatusPerformer
    {
        public unsafe GettingStatusPerformer(ICvnRecorder hRecorder, CvnGettingStatusRequester owner)
        {
            m_owner = owner;
            m_pGettingStatus = (CqiGettingStatus*)QsApi.Device_Create(hRecorder.GetRecorderPtr().ToPointer(), 64);
            m_setGettingStatusReplier = new CbkReplier<MqsResult>();
        }

        public unsafe bool RequestSetGettingStatus(MqsStatusEventFlags eventFlags, ReplyCbk<MqsResult> callback)
        {
            m_setGettingStatusReplier.Register(callback);
            // The same call takes both the reply handler and OnSiteStatusEvent, so status events
            // also arrive at this performer; the flags are passed as a uint.
            bool sent = QsApi.GettingStatus_Set(m_pGettingStatus, (uint)eventFlags, OnGettingStatusReply, OnSiteStatusEvent);
            if (!sent)
                m_setGettingStatusReplier.Cancel();
            return sent;
        }
    }
}

namespace DalvaTo
{
    internal partial class LiveVideoPerformer
    {
        // The video output: the camera is drawn into the target rectangle of the window given at
        // activation (none for a zero handle), drawn again, moved to a new rectangle, blanked or
        // zoomed; each answers whether the live video is on and shown.
        private IntPtr m_targetWinHandle;

        /// <summary>
        /// Each of these returns the SDK's answer unchanged.
        /// </summary>
        public unsafe bool AskRefreshVideoOutput() { return QsWindowVideo.RefreshLive(m_pLiveVideo); }
        public unsafe bool AskClearVideoOutput() { return QsWindowVideo.ClearLive(m_pLiveVideo); }
        public unsafe bool AskZoomDigitally(int xMouse, int yMouse, int nZoomPercentFactor) { return QsWindowVideo.ZoomLive(m_pLiveVideo, xMouse, yMouse, nZoomPercentFactor); }

        public unsafe bool AskResizeVideoOutput(MqsWinRect targetRectangle)
        {
            // A null rectangle becomes 0,0,0,0, so the output is placed with an empty rectangle
            // instead of failing.
            MqsWinRect r = targetRectangle ?? new MqsWinRect(0, 0, 0, 0);
            QsWindowVideo.SetLive(m_pLiveVideo, m_targetWinHandle, r.left, r.top, r.right, r.bottom);
            // The value returned is that of the redraw after the move, not that of SetLive.
            return QsWindowVideo.RefreshLive(m_pLiveVideo);
        }
    }
}
