/*
 * Hosts a native audio/video playback group inside a WinForms video window and turns its replies
 * into .NET events. Activation starts through the RequestActivatePlaybackVideo overloads. It can
 * also finish in a second stage, when a recording-site reply supplies the site type and ID and
 * stored InitParams fill in the rest. Native listener callbacks are posted to the UI thread and
 * then raised as public events. The first move reply received while activating marks the window
 * Activated. Queries read the group's playback at index 0 and return null or invalid values when
 * there is no group or the window is not activated.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Dk.LoggerManagedWrapper;
using static CqiNucleus;
using static CqxiAVPlayback;
using static CqxiAVPlaybackGroup;
using CqxiDbAccess;

namespace ApiWinFormsBase
{
    public unsafe partial class CqwPlaybackVideo : CqwVideoWindow, CqxiAVPlaybackGroup.IAVPlaybackGroupListener, CqiNucleus.INucleusListener
    {
        /// <summary>
        /// Native playback group owned by this window and released only in Dispose1. A null value
        /// means it was never created or has already been released, and every query and request
        /// checks for null before using it.
        /// </summary>
        protected unsafe CqxiAVPlaybackGroup* m_pCqxiAVPlaybackGroup;

        /// <summary>
        /// Native nucleus pointer, also released in Dispose1, after the playback group.
        /// </summary>
        protected unsafe CqiNucleus* m_pCqiNucleus;

        /// <summary>
        /// Holds the arguments that the recording-site reply needs to start the second activation
        /// stage. If it is null when that reply arrives, activation is reported as failed.
        /// </summary>
        private InitParams m_initParams;

        /// <summary>
        /// Releases the native playback group, then the nucleus, then the init parameters. The
        /// pointer fields are cleared afterwards, so a second call does nothing more.
        /// </summary>
        private unsafe void Dispose1()
        {
            if (m_pCqxiAVPlaybackGroup != null)
            {
                Destroy_i_CqxiAVPlaybackGroup(m_pCqxiAVPlaybackGroup);
                m_pCqxiAVPlaybackGroup = null;
            }
            if (m_pCqiNucleus != null)
            {
                Destroy_i_CqiNucleus(m_pCqiNucleus);
                m_pCqiNucleus = null;
            }
            if (m_initParams != null)
            {
                (m_initParams as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Raised by raise_AudioAppeneded with raw pointers, which handlers should treat as valid
        /// only during the call.
        /// </summary>
        public event AudioAppendedEventHandler? AudioAppeneded;

        /// <summary>
        /// The event to be fired on Move action.
        /// </summary>		
        public event VideoEventHandler? OnReplyMove;

        /// <summary>
        /// The event to be fired on MoveToTime action.
        /// </summary>		
        public event VideoEventHandler? OnReplyMoveToTime;

        /// <summary>
        /// The event to be fired on start play action.
        /// </summary>		
        public event VideoEventHandler? OnReplyStartPlay;

        /// <summary>
        /// The event to be fired on stop play action.
        /// </summary>		
        public event VideoEventHandler? OnReplyStopPlay;

        /// <summary>
        /// The event to be fired when we move to the last frame of the clip and
        /// the play stopped
        /// </summary>		
        public event EventHandler? OnEventEof;

        /// <summary>
        /// The event to be fired when we see that a frame is played in the play back.
        /// </summary>		
        public event EventHandler? OnEventFrame;

        /// <summary>
        /// The event to be fired playback is down
        /// </summary>		
        public event EventHandler? OnEventPlaybackDown;

        /// <summary>
        /// Only passes the recorder to the base class; no native object is created here, so both
        /// pointer fields start null.
        /// </summary>
        public CqwPlaybackVideo(CqRecorder* pRecorder)
            : base(pRecorder) { }


        /// <summary>
        /// Forwards to the wider overload, inserting two zero arguments between the device address
        /// and the initial time.
        /// </summary>
        public unsafe e_CQ_RESULT RequestActivatePlaybackVideo(byte* dbSiteIp, e_QS_SiteType dbSiteType, s_QS_SiteID* pDbSiteID, s_QS_DBInformation* pDbInfo, s_QS_DeviceAddress* pDevAddr, s_QS_Time* pInitTime, sbyte* pDeviceName, sbyte* pSiteName, nint targetWindow, Rectangle targetRect)
        {
            e_CQ_RESULT eResult = RequestActivatePlaybackVideo(dbSiteIp, dbSiteType, pDbSiteID, pDbInfo, pDevAddr, 0, 0, pInitTime, pDeviceName, pSiteName, targetWindow, targetRect);
            return (eResult);
        }

        /// <summary>
        /// Targets this control itself, using its client rectangle and window handle. Reading
        /// Handle creates the window handle if it does not exist yet.
        /// </summary>
        public unsafe e_CQ_RESULT RequestActivatePlaybackVideo(byte* dbSiteIp, e_QS_SiteType dbSiteType, s_QS_SiteID* pDbSiteID, s_QS_DBInformation* pDbInfo, s_QS_DeviceAddress* pDevAddr, s_QS_Time* pInitTime, sbyte* pDeviceName, sbyte* pSiteName)
        {
            Rectangle rect = this.ClientRectangle;
            e_CQ_RESULT eResult = RequestActivatePlaybackVideo(dbSiteIp, dbSiteType, pDbSiteID, pDbInfo, pDevAddr, pInitTime, pDeviceName, pSiteName, this.Handle, rect);
            
            return (eResult);
        }

        /// <summary>
        /// Request the playback video to refresh the picture box.
        /// </summary>
        /// <return>e_CQ_RESULT</return>		
        public unsafe e_CQ_RESULT RequestRefreshVideoOutput()
        {
            e_CQ_RESULT eResult;

            // Both checks together match IsPlaybackActive; either one failing returns
            // CQ_ERR_INVALID_DATA without calling native code.
            if (m_eStatus != Status.Activated)
            {
                return (e_CQ_RESULT.CQ_ERR_INVALID_DATA);
            }

            if (m_pCqxiAVPlaybackGroup == null)
            {
                return (e_CQ_RESULT.CQ_ERR_INVALID_DATA);
            }

            // Index 0 selects the first playback of the group, the same one the site and frame
            // queries read.
            eResult = i_CqxiAVPlaybackGroup_Refresh_Frame(m_pCqxiAVPlaybackGroup, 0);

            return (eResult);
        }

        public unsafe e_CQ_RESULT RequestChangeMaskingState(bool bMask)
        {
            e_CQ_RESULT eResult;

            // IsPlaybackActive also guarantees the group pointer is non-null before it is passed
            // to the native mask call.
            if (!IsPlaybackActive())
            {
                return (e_CQ_RESULT.CQ_ERR_INVALID_DATA);
            }

            eResult = i_CqxiAVPlaybackGroup_Mask(m_pCqxiAVPlaybackGroup, 0, bMask);

            return (eResult);
        }

        /// <summary>
        /// Mouse input over a playback window is deliberately ignored; the move and up handlers
        /// below are empty as well.
        /// </summary>
        public override void HandleMouseDown(MouseEventArgs e)
        {

        }

        public override void HandleMouseMove(MouseEventArgs e)
        {

        }

        public override void HandleMouseUp(MouseEventArgs e)
        {

        }

        /// <summary>
        /// Returns CQS_ST_INVALID when there is no group or the group has no playback at index 0.
        /// </summary>
        public override unsafe e_QS_SiteType GetSiteType()
        {
            CqxAVPlayback* playback;
            e_QS_SiteType type;

            if (m_pCqxiAVPlaybackGroup != null)
            {
                playback = i_CqxiAVPlaybackGroup_FindPlayback(m_pCqxiAVPlaybackGroup, 0);
                if (playback != null)
                {
                    type = i_CqxiAvPlayback_GetSiteType(playback);
                    return (type);
                }
            }
            type = e_QS_SiteType.CQS_ST_INVALID;

            return (type);
        }

        /// <summary>
        /// Returns null in the same two cases, so callers must check for null before dereferencing
        /// the result.
        /// </summary>
        public override unsafe s_QS_SiteID* GetSiteId()
        {
            CqxAVPlayback* playback;
            s_QS_SiteID* id;

            if (m_pCqxiAVPlaybackGroup != null)
            {
                playback = i_CqxiAVPlaybackGroup_FindPlayback(m_pCqxiAVPlaybackGroup, 0);
                if (playback != null)
                {
                    id = i_CqxiAvPlayback_GetSiteId(playback);
                    return (id);
                }
            }

            id = null;
            return (id);
        }

        /// <summary>
        /// Returns null when no playback exists; otherwise it returns the native pointer without
        /// copying it.
        /// </summary>
        public override unsafe byte* GetIpOfSite()
        {
            CqxAVPlayback* playback;
            byte* pszIp;

            if (m_pCqxiAVPlaybackGroup != null)
            {
                playback = i_CqxiAVPlaybackGroup_FindPlayback(m_pCqxiAVPlaybackGroup, 0);
                if (playback != null)
                {
                    pszIp = i_CqxiAvPlayback_GetIpOfSite(playback);
                    return (pszIp);
                }
            }

            pszIp = null;
            return (pszIp);
        }

        /// <summary>
        /// Fixed value that does not depend on the group or its playback.
        /// </summary>
        public override e_QS_SiteSubType GetSiteSubType()
        {
            return (e_QS_SiteSubType.CQS_STS_REGULAR);
        }

        /// <summary>
        /// A group counts as a group playback only with two or more members: a count of 1 gives
        /// false, and so does 0.
        /// </summary>
        public bool IsGroupPlayback()
        {
            return (GetNumberOfPlaybacksInGroup() > 1);
        }

        /// <summary>
        /// Returns null unless the window is Activated, the group exists and the group has a
        /// playback at index 0.
        /// </summary>
        public unsafe s_QS_FrameDetails* GetCurrentFrameDetails()
        {
            s_QS_FrameDetails* details;

            if (m_eStatus != Status.Activated)
            {
                details = null;
            }
            else
            {
                if (m_pCqxiAVPlaybackGroup == null)
                {
                    details = null;
                }
                else
                {
                    CqxAVPlayback* playback = i_CqxiAVPlaybackGroup_FindPlayback(m_pCqxiAVPlaybackGroup, 0);
                    if (playback == null)
                    {
                        details = null;
                    }
                    else
                    {
                        // The CqPlayback pointer is taken 1084 bytes past the group's playback
                        // address rather than returned by a call. Changing this offset changes
                        // which native memory the next call reads.
                        CqPlayback* pqPlayback = (CqPlayback*)((nint)playback + 1084);
                        details = i_CqPlayback_GetCurrentFrameDetails(pqPlayback);
                    }
                }
            }

            return (details);
        }

        /// <summary>
        ///  Get the current position in the playback video.
        /// </summary>
        /// <return>core position data</return>
        public unsafe s_QS_DBPosition* GetCurrentPosition()
        {
            s_QS_DBPosition* pos;

            if (m_eStatus != Status.Activated)
            {
                pos = null;
            }
            else
            {
                if (m_pCqxiAVPlaybackGroup == null)
                {
                    pos = null;
                }
                else
                {
                    CqxAVPlayback* playback = i_CqxiAVPlaybackGroup_FindPlayback(m_pCqxiAVPlaybackGroup, 0);
                    if (playback == null)
                    {
                        pos = null;
                    }
                    else
                    {
                        CqPlayback* pqPlayback = (CqPlayback*)((nint)playback + 1084);
                        pos = i_CqPlayback_GetCurrentPosition(pqPlayback);
                    }
                }
            }
            return (pos);
        }

        /// <summary>
        /// Gets whether playback is playing or not
        /// </summary>		
        public unsafe bool IsPlaying()
        {
            // The && stops evaluation when playback is not active, so the native IsPlaying call
            // never receives a null group.
            if ((IsPlaybackActive()) && (i_CqxiAVPlaybackGroup_IsPlaying(m_pCqxiAVPlaybackGroup)))
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Gets whether the playback is Activated or not
        /// </summary>		
        public unsafe bool IsPlaybackActive()
        {
            if (m_eStatus == Status.Activated && m_pCqxiAVPlaybackGroup != null)
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Gets whether playback is empty(No source was set) or not
        /// </summary>		
        public unsafe bool IsPlaybackEmpty()
        {
            // With no group at all, this returns false rather than true, so "no group" and "empty"
            // are reported differently.
            if (m_pCqxiAVPlaybackGroup != null)
            {
                // INVALID and STOPPED both count as empty; any other state, including moving or
                // playing, counts as having a source.
                PlaybackCurrentState state = i_CqxiAVPlaybackGroup_GetPlaybackCurrentState(m_pCqxiAVPlaybackGroup);
                if ((PlaybackCurrentState.PLAYBACK_INVALID == state) ||
                    (PlaybackCurrentState.PLAYBACK_STOPPED == state))
                {
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        ///	called when audio package received
        /// </summary>
        protected unsafe void raise_AudioAppeneded(object sender, e_CQ_RESULT eResult, s_QS_DeviceAddress * pDevAddr, s_QS_SiteAddress * pSiteAddress, s_QS_DBInformation * pDbInfo)
        {
            AudioAppendedEventHandler handler;

            // Copying the event into a local first means a handler removed after the null check
            // cannot make the call hit null. The other raise_ methods follow the same pattern.
            handler = AudioAppeneded;

            if (handler != null)
            {
                handler(sender, eResult, pDevAddr, pSiteAddress, pDbInfo);
            }
        }

        /// <summary>
        ///	called when OnMove reply received
        /// </summary>
        protected void raise_OnReplyMove(object sender, e_CQ_RESULT eResult)
        {
            VideoEventHandler handler;

            handler = OnReplyMove;
            if (handler != null)
            {
                handler(sender, eResult);
            }
        }

        /// <summary>
        ///	called when OnMoveToTime reply received
        /// </summary>
        protected void raise_OnReplyMoveToTime(object sender, e_CQ_RESULT eResult)
        {
            VideoEventHandler handler;

            handler = OnReplyMoveToTime;
            if (handler != null)
            {
                handler(sender, eResult);
            }
        }

        /// <summary>
        ///	called when OnStartPlay reply received
        /// </summary>
        protected void raise_OnReplyStartPlay(object sender, e_CQ_RESULT eResult)
        {
            VideoEventHandler handler;

            handler = OnReplyStartPlay;
            if (handler != null)
            {
                handler(sender, eResult);
            }
        }

        /// <summary>
        ///	called when OnStopPlay reply received
        /// </summary>
        protected void raise_OnReplyStopPlay(object sender, e_CQ_RESULT eResult)
        {
            VideoEventHandler handler;

            handler = OnReplyStopPlay;
            if (handler != null)
            {
                handler(sender, eResult);
            }
        }

        /// <summary>
        ///	called when OnPlayEofStoppedEvent reply received
        /// </summary>
        protected void raise_OnEventEof(object sender, EventArgs e)
        {
            EventHandler handler;

            handler = OnEventEof;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        ///	called when OnPlaybackPlayFrameEvent reply received
        /// </summary>
        protected void raise_OnEventFrame(object sender, EventArgs e)
        {
            EventHandler handler;

            handler = OnEventFrame;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        ///	called when OnPlaybackDownEvent reply received
        /// </summary>
        protected void raise_OnEventPlaybackDown(object sender, EventArgs e)
        {
            EventHandler handler;

            handler = OnEventPlaybackDown;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Native listener callbacks can arrive off the UI thread, so each reply is posted with
        /// BeginInvoke and the public event is raised on the control's thread. BeginInvoke needs
        /// the window handle, so what arrives while the control has no window (before the handle
        /// is created, or after it is destroyed while the playback still runs) is dropped.
        /// </summary>
        public virtual void OnActivatePlaybacksReply(e_CQ_RESULT result)
        {
            // The array order matches the delegate's parameters: index 0 is the sender and index 1
            // the result.
            object[] args = new object[2];
            args[0] = this;
            args[1] = result;
            PostToControl(new VideoEventHandler(OnPostActivatePlaybacksReply), args);
        }

        /// <summary>
        /// Handled like the activate reply: the result is posted to OnPostDeactivatePlaybacksReply
        /// on the UI thread.
        /// </summary>
        public virtual void OnDeactivatePlaybacksReply(e_CQ_RESULT result)
        {
            object[] args = new object[2];
            args[0] = this;
            args[1] = result;
            PostToControl(new VideoEventHandler(OnPostDeactivatePlaybacksReply), args);
        }

        /// <summary>
        /// Deactivating a subset of playbacks raises no event on this window.
        /// </summary>
        public virtual void OnDeactivateGivenPlaybacksReply(e_CQ_RESULT result)
        {
            //do nothing
        }

        public virtual void OnStartPlayReply(e_CQ_RESULT result)
        {
            object[] args = new object[2];
            args[0] = this;
            args[1] = result;
            PostToControl(new VideoEventHandler(OnPostOnStartPlayReply), args);
        }

        public virtual void OnStopPlayReply(e_CQ_RESULT result)
        {
            object[] args = new object[2];
            args[0] = this;
            args[1] = result;
            PostToControl(new VideoEventHandler(OnPostStopPlayReply), args);
        }

        /// <summary>
        /// Move replies go through OnPostOnMoveReply, which can complete activation instead of
        /// raising OnReplyMove.
        /// </summary>
        public virtual void OnMoveReply(e_CQ_RESULT result)
        {
            object[] args = new object[2];
            args[0] = this;
            args[1] = result;
            PostToControl(new VideoEventHandler(OnPostOnMoveReply), args);
        }

        public virtual void OnMoveToTimeReply(e_CQ_RESULT result)
        {
            object[] args = new object[2];
            args[0] = this;
            args[1] = result;
            PostToControl(new VideoEventHandler(OnPostOnMoveToTimeReply), args);
        }

        /// <summary>
        /// Time-limit replies are ignored here.
        /// </summary>
        public unsafe virtual void OnGetPlaybackTimeLimitsReply(uint playbackID, e_CQ_RESULT result, s_QS_MoreInfoDBGetTimeLimits* pMoreInfo, uint nContextId)
        {
        }

        public virtual void OnPlayEofStoppedEvent(uint playbackID)
        {
            object[] args = new object[2];
            args[0] = this;
            // Each native event gets a fresh EventArgs, posted together with this window as the
            // sender.
            args[1] = new EventArgs();
            PostToControl(new EventHandler(OnPostEofEvent), args);
        }

        public virtual void OnPlaybackPlayFrameEvent(uint playbackID)
        {
            object[] args = new object[2];
            args[0] = this;
            args[1] = new EventArgs();
            PostToControl(new EventHandler(OnPostFrameEvent), args);
        }

        /// <summary>
        /// Site-connection loss is ignored; only OnPlaybackDownEvent reaches subscribers.
        /// </summary>
        public virtual void OnSiteConnectionDownEvent(uint playbackID)
        {
        }

        /// <summary>
        /// Database loss is ignored in the same way.
        /// </summary>
        public virtual void OnDatabaseDownEvent(uint playbackID)
        {
        }

        public virtual void OnPlaybackDownEvent(uint playbackID)
        {
            object[] args = new object[2];
            args[0] = this;
            args[1] = new EventArgs();
            PostToControl(new EventHandler(OnPostPlaybackDown), args);
        }

        private void PostToControl(Delegate method, object[] args)
        {
            // Posting is skipped once the control is disposed or has no handle, so the callback is
            // silently lost.
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(method, args);
        }

        /// <summary>
        /// The list-query replies below are all ignored by this window, except the recording-site
        /// reply.
        /// </summary>
        public unsafe virtual void OnGetListOfSitesReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo)
        {
        }

        public unsafe virtual void OnGetListOfConductorsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo)
        {
        }

        public unsafe virtual void OnGetListOfAssistantsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
        {
        }

        public unsafe virtual void OnGetListOfWorkstationsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo)
        {
        }

        public unsafe virtual void OnGetListOfTxsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo)
        {
        }

        public unsafe virtual void OnGetConductorPortsForTxReply(e_CQ_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
        {
        }

        public unsafe virtual void OnGetListOfConnectionsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfConnections* pMoreInfo)
        {
        }

        /// <summary>
        /// Second stage of activation. A failure at any step is reported through
        /// OnActivatePlaybacksReply, so subscribers see it exactly like a failed activation reply.
        /// </summary>
        public unsafe virtual void OnGetRecordingSiteReply(e_CQ_RESULT result, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
        {
            InitParams pInitParams;
            e_CQ_RESULT eResult;

            pInitParams = m_initParams;
            eResult = result;

            // Missing reply data or missing stored parameters are treated as a failure even when
            // the native result was success.
            if (pMoreInfo == null || pInitParams == null)
            {
                eResult = e_CQ_RESULT.CQ_ERR_INVALID_DATA;
            }

            // On success, the reply's first four bytes are read as the site type, and the site ID
            // starts at byte 4. These are combined with the stored device address, time, names,
            // window and rectangle, while the IP and database info are passed as null.
            if (eResult != e_CQ_RESULT.CQ_SUCCESS)
            {
                OnActivatePlaybacksReply(eResult);
            }
            else
            {
                //call RequestActivatePlaybackVideo - the second state
                eResult = RequestActivatePlaybackVideo(null, *((e_QS_SiteType*)pMoreInfo), (s_QS_SiteID*)((byte*)pMoreInfo + 4),
                    null, pInitParams.pDevAddr, 0, 0, pInitParams.pInitTime, pInitParams.pDeviceName, pInitParams.pSiteName, pInitParams.hWnd, pInitParams.rect);
                // The actual error from the request is replaced by CQ_ERR_INVALID_DATA before it
                // is reported.
                if (eResult != e_CQ_RESULT.CQ_SUCCESS)
                {
                    OnActivatePlaybacksReply(e_CQ_RESULT.CQ_ERR_INVALID_DATA);
                }
            }
        }

        public unsafe virtual void OnGetDeviceAdditionalDataReply(e_CQ_RESULT result, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo)
        {
        }

        /// <summary>
        /// While the status is Activating, the first move reply completes activation: the status
        /// becomes Activated and OnActivated is raised instead of OnReplyMove. Later move replies
        /// raise OnReplyMove.
        /// </summary>
        private void OnPostOnMoveReply(object sender, e_CQ_RESULT eResult)
        {
            if (m_eStatus == Status.Activating)
            {
                m_eStatus = Status.Activated;
                raise_OnActivated(sender, eResult);
            }
            else
            {
                raise_OnReplyMove(sender, eResult);
            }
        }

        private void OnPostOnMoveToTimeReply(object sender, e_CQ_RESULT eResult)
        {
            raise_OnReplyMoveToTime(sender, eResult);
        }

        private void OnPostOnStartPlayReply(object sender, e_CQ_RESULT eResult)
        {
            raise_OnReplyStartPlay(sender, eResult);
        }

        private void OnPostStopPlayReply(object sender, e_CQ_RESULT eResult)
        {
            raise_OnReplyStopPlay(sender, eResult);
        }

        /// <summary>
        /// At end of clip, the play direction is reversed before subscribers hear of it. Moving
        /// backwards requests forward play, moving forwards requests backward play, and any other
        /// state requests no move.
        /// </summary>
        private unsafe void OnPostEofEvent(object sender, EventArgs e)
        {
            PlaybackCurrentState state;

            // The group pointer is passed here without a null check, unlike the public queries.
            state = i_CqxiAVPlaybackGroup_GetPlaybackCurrentState(m_pCqxiAVPlaybackGroup);
            if (state == PlaybackCurrentState.PLAYBACK_MOVING_BACKWARDS)
            {
                RequestMove(e_QS_MoveType.MOVE_PLAY_FORWARD);
            }
            else if (state == PlaybackCurrentState.PLAYBACK_MOVING_FORWARD)
            {
                RequestMove(e_QS_MoveType.MOVE_PLAY_BACKWARD);
            }

            raise_OnEventEof(sender, e);
        }

        private void OnPostFrameEvent(object sender, EventArgs e)
        {
            raise_OnEventFrame(sender, e);
        }

        private void OnPostPlaybackDown(object sender, EventArgs e)
        {
            raise_OnEventPlaybackDown(sender, e);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Native objects are released only on the explicit dispose path. The finalizer path
            // (disposing false) only calls the base class.
            if (disposing)
            {
                try
                {
                    this.Dispose1();
                }
                finally
                {
                    // Placed in finally so the base control is disposed even if releasing native
                    // objects throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Handlers receive the raw native pointers as they arrived.
        /// </summary>
        public unsafe delegate void AudioAppendedEventHandler(object sender, e_CQ_RESULT eResult, s_QS_DeviceAddress * pDevAddr, s_QS_SiteAddress * pSiteAddress, s_QS_DBInformation * pDbInfo);

        /// <summary>
        /// Plain holder for the second activation stage. Its pointer fields store addresses only,
        /// so the memory they point to must stay valid until OnGetRecordingSiteReply reads them.
        /// </summary>
        private class InitParams
        {
            public unsafe s_QS_DeviceAddress* pDevAddr;

            public unsafe s_QS_Time* pInitTime;

            public unsafe sbyte* pSiteName;

            public unsafe sbyte* pDeviceName;

            public nint hWnd;

            public Rectangle rect;
        }
    }
}
