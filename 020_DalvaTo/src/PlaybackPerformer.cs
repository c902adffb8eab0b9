using System;
using System.Net;
using System.Runtime.InteropServices;

namespace DalvaTo
{
    /// <summary>
    /// The native playback behind CvnPlaybackRequester, CvnPlayback and each playback of a
    /// CvnPlaybackGroup: it creates the SDK's playback for the recorder's session, sends the
    /// requests, and turns the replies and the play events into managed replies and the owner's
    /// events.
    /// </summary>
    internal unsafe class PlaybackPerformer : IDisposable
    {
        private readonly Action m_onPlayEof;
        private readonly Action<IValnebexFrame> m_onPlayFrame;
        private readonly MqsDeviceType m_deviceType;
        private CqxAVPlayback* m_pPlayback;
        private readonly CbkReplier<MqsResult> m_activateReplier = new CbkReplier<MqsResult>();
        private readonly CbkReplier<MqsResult> m_deactivateReplier = new CbkReplier<MqsResult>();
        private readonly CbkReplier<MqsResult> m_startPlayReplier = new CbkReplier<MqsResult>();
        private readonly CbkReplier<MqsResult> m_stopPlayReplier = new CbkReplier<MqsResult>();
        private readonly CbkReplier<MqsResult> m_moveToTimeReplier = new CbkReplier<MqsResult>();
        private readonly CbkReplier<MqsResult> m_getJpegSnapshotReplier = new CbkReplier<MqsResult>();
        private readonly CbkReplier<DataReply<EpisodeEndData>> m_moveReplier = new CbkReplier<DataReply<EpisodeEndData>>();
        private readonly CbkKeyReplier<uint, ContextDataReply<TimePair, uint>> m_timeLimitsReplier = new CbkKeyReplier<uint, ContextDataReply<TimePair, uint>>();

        public PlaybackPerformer(Action onPlayEof, Action<IValnebexFrame> onPlayFrame, ICvnRecorder hRecorder, MqsDeviceType deviceType)
        {
            m_onPlayEof = onPlayEof;
            m_onPlayFrame = onPlayFrame;
            m_deviceType = deviceType;
            m_pPlayback = QsApi.Playback_Create(hRecorder.GetRecorderPtr().ToPointer(), OnPlayEofEvent, OnPlayFrameEvent);
        }

        // A frame of play started with bGetFrameData; it is valid during the event only.
        private void OnPlayFrameEvent(IntPtr hFrame)
        {
            m_onPlayFrame?.Invoke(ValnebexFrame.BuildFromQSFrameHandle((s_QS_Frame*)hFrame, &m_pPlayback->playback.position));
        }

        private static bool Sent<T>(CbkReplier<T> replier, bool sent)
        {
            if (!sent)
                replier.Cancel();
            return sent;
        }

        public Status GetActivationStatus()
        {
            switch (m_pPlayback->playback.eStatus)
            {
                case CqxDatabase.Status.Starting: return Status.Starting;
                case CqxDatabase.Status.On: return Status.On;
                case CqxDatabase.Status.Stopping: return Status.Stopping;
                default: return Status.Off;
            }
        }

        public bool RequestActivate(DBDeviceDescriptor dbDevice, DateTime initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle, MqsFrameConverter frameConverter, bool useAudio, ReplyCbk<MqsResult> callback)
        {
            return RequestActivate(dbDevice.DB.Site, null, dbDevice.DB.DBInfo, dbDevice.Device, initTime, callback);
        }

        public bool RequestActivate(MqsSiteAddress dbSite, IPAddress dbSiteIP, MqsDBInformation dbInfo, MqsDeviceAddress device, DateTime initTime, ReplyCbk<MqsResult> callback)
        {
            s_QS_SiteAddress site;
            s_QS_DBInformation nativeDbInfo;
            s_QS_DeviceAddress dev;
            dbSite.GetNative(&site);
            dbInfo.GetNative(&nativeDbInfo);
            device.GetNative(&dev);
            m_activateReplier.Register(callback);
            return Sent(m_activateReplier, QsApi.Playback_Activate(m_pPlayback, &site, dbSiteIP == null ? null : dbSiteIP.ToString(), &nativeDbInfo, &dev, initTime, OnActivateReply));
        }

        public bool RequestDeactivate(ReplyCbk<MqsResult> callback)
        {
            m_deactivateReplier.Register(callback);
            return Sent(m_deactivateReplier, QsApi.Playback_Deactivate(m_pPlayback, OnDeactivateReply));
        }

        public bool RequestGetTimeLimits(uint nRequestID, ReplyCbk<ContextDataReply<TimePair, uint>> callback)
        {
            if (!m_timeLimitsReplier.Register(nRequestID, callback))
                return false;
            bool sent = QsApi.Playback_GetTimeLimits(m_pPlayback, nRequestID, OnGetTimeLimitsReply);
            if (!sent)
                m_timeLimitsReplier.Cancel(nRequestID);
            return sent;
        }

        public bool RequestMove(MqsMoveType moveType, ReplyCbk<DataReply<EpisodeEndData>> callback)
        {
            m_moveReplier.Register(callback);
            return Sent(m_moveReplier, QsApi.Playback_Move(m_pPlayback, (int)moveType, OnMoveReply));
        }

        public bool RequestMoveToTime(DateTime timeValue, ReplyCbk<MqsResult> callback)
        {
            m_moveToTimeReplier.Register(callback);
            return Sent(m_moveToTimeReplier, QsApi.Playback_MoveToTime(m_pPlayback, timeValue, OnMoveToTimeReply));
        }

        public bool RequestMoveToPosition(MqsDBPosition pos, ReplyCbk<MqsResult> callback)
        {
            return RequestMoveToTime(pos.time, callback);
        }

        public bool RequestStartPlay(int nPlayStep, uint nSpeedPercent, bool bGetFrameData, bool bEpisodesOnly, ReplyCbk<MqsResult> callback)
        {
            m_startPlayReplier.Register(callback);
            return Sent(m_startPlayReplier, QsApi.Playback_StartPlay(m_pPlayback, nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly, OnStartPlayReply));
        }

        public bool RequestStopPlay(ReplyCbk<MqsResult> callback)
        {
            m_stopPlayReplier.Register(callback);
            return Sent(m_stopPlayReplier, QsApi.Playback_StopPlay(m_pPlayback, OnStopPlayReply));
        }

        public bool RequestGetJpegSnapshot(string snapshotFile, ReplyCbk<MqsResult> callback)
        {
            m_getJpegSnapshotReplier.Register(callback);
            return Sent(m_getJpegSnapshotReplier, QsApi.Playback_GetJpegSnapshot(m_pPlayback, snapshotFile, OnGetJpegSnapshotReply));
        }

        public IPlaybackData GetPlaybackData() { return new MyPlaybackData(m_pPlayback); }
        public PlaybackPlayParams GetPlaybackPlayParams() { return new PlaybackPlayParams(&m_pPlayback->playback); }
        public DateTime GetCurrentPlaybackTime() { return (DateTime)Converter.GetDateTimeFromQsTime(&m_pPlayback->playback.position.time); }
        public MqsDBPosition GetCurrentPlaybackPosition() { return new MqsDBPosition(&m_pPlayback->playback.position); }

        public bool IsPlayStarted()
        {
            int state = m_pPlayback->playback.eState;
            return state == (int)PlaybackCurrentState.Play || state == (int)PlaybackCurrentState.PlayBackwards;
        }

        // The stand-in renderer (QsVideoOutput) redraws by itself: output requests are accepted while active.
        public bool AskVideoOutput() { return GetActivationStatus() == Status.On; }

        private void OnActivateReply(e_CQ_RESULT result) { m_activateReplier.HandleReply(ResultBuilder.ToManaged(result)); }
        private void OnDeactivateReply(e_CQ_RESULT result) { m_deactivateReplier.HandleReply(ResultBuilder.ToManaged(result)); }
        private void OnStartPlayReply(e_CQ_RESULT result) { m_startPlayReplier.HandleReply(ResultBuilder.ToManaged(result)); }
        private void OnStopPlayReply(e_CQ_RESULT result) { m_stopPlayReplier.HandleReply(ResultBuilder.ToManaged(result)); }
        private void OnMoveToTimeReply(e_CQ_RESULT result) { m_moveToTimeReplier.HandleReply(ResultBuilder.ToManaged(result)); }
        private void OnGetJpegSnapshotReply(e_CQ_RESULT result) { m_getJpegSnapshotReplier.HandleReply(ResultBuilder.ToManaged(result)); }

        private void OnGetTimeLimitsReply(e_CQ_RESULT result, s_QS_MoreInfoDBGetTimeLimits* pMoreInfo, uint nContextID)
        {
            var reply = new ContextDataReply<TimePair, uint>(ResultBuilder.ToManaged(result), nContextID, null);
            if (reply.Result == MqsResult.OK && pMoreInfo != null)
            {
                reply.Data = new TimePair();
                reply.Data.time1 = (DateTime)Converter.GetDateTimeFromQsTime(&pMoreInfo->firstTime);
                reply.Data.time2 = (DateTime)Converter.GetDateTimeFromQsTime(&pMoreInfo->lastTime);
            }
            m_timeLimitsReplier.HandleReply(nContextID, reply);
        }

        private void OnMoveReply(e_CQ_RESULT result, s_QS_Time* pEpisodeEndTime)
        {
            EpisodeEndData data = null;
            if (pEpisodeEndTime != null)
            {
                data = new EpisodeEndData();
                data.episodeEndTime = (DateTime)Converter.GetDateTimeFromQsTime(pEpisodeEndTime);
            }
            m_moveReplier.HandleReply(new DataReply<EpisodeEndData>(ResultBuilder.ToManaged(result), data));
        }

        private void OnPlayEofEvent()
        {
            m_onPlayEof?.Invoke();
        }

        public void SetVideoOutput(IntPtr targetWinHandle, MqsWinRect targetRectangle)
        {
            MqsWinRect r = targetRectangle ?? new MqsWinRect(0, 0, 0, 0);
            QsVideoOutput.Set(m_pPlayback, targetWinHandle, r.left, r.top, r.right, r.bottom);
        }

        public void Dispose()
        {
            if (m_pPlayback != null)
            {
                QsApi.Playback_Get(m_pPlayback).Close();
                QsApi.Release(m_pPlayback);
                m_pPlayback = null;
            }
        }
    }
}
