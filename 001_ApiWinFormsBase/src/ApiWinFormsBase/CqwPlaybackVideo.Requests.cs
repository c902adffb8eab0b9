/*
 * Sends the playback window's requests to a native playback group and tracks its state in
 * m_eStatus. When a database site ID is given, activation opens the recording directly and
 * replaces any earlier group. With no site ID, activation keeps the request's arguments in
 * m_initParams and first asks the Nucleus object for the recording site. Play, stop, moves and
 * deactivation reach the group only while playback is active, except RequestMove, which also works
 * while activating. The OnPost handlers receive the activation and deactivation replies, set the
 * state and raise OnActivated or OnDeactivated.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ApiWinFormsBase
{
    /// <summary>
    /// The playback window's requests: opening a recording into this window (through the Nucleus's
    /// recording site when no database is given), closing it, play, stop, frame steps and moves.
    /// Replies come back through IAVPlaybackGroupListener and are re-posted on the UI thread.
    /// </summary>
    public unsafe partial class CqwPlaybackVideo
    {
        public unsafe e_CQ_RESULT RequestActivatePlaybackVideo(byte* dbSiteIp, e_QS_SiteType dbSiteType, s_QS_SiteID* pDbSiteID, s_QS_DBInformation* pDbInfo, s_QS_DeviceAddress* pDevAddr, uint nGroupID, uint nPlaybackID, s_QS_Time* pInitTime, sbyte* pDeviceName, sbyte* pSiteName, nint targetWindow, Rectangle targetRect)
        {
            if (pDevAddr == null)
                return e_CQ_RESULT.E_CQ_INVALID_PARAM;
            // Only Activated and Deactivating refuse a new activation, so a window that is still
            // activating, or one that is deactivated, may be asked again.
            if (m_eStatus == Status.Activated || m_eStatus == Status.Deactivating)
                return e_CQ_RESULT.eCQ_ALREADY_PENDING;

            m_sSiteName = (pSiteName != null) ? new string(pSiteName) : "";
            m_sDeviceName = (pDeviceName != null) ? new string(pDeviceName) : "";
            m_eStatus = Status.Activating;

            if (pDbSiteID == null)
            {
                // No site given: the Nucleus tells which site records the device, and
                // OnGetRecordingSiteReply comes back here with it.
                m_initParams = new InitParams();
                // Only pointers are kept, so the device address, time and names they point to must
                // stay valid until the recording site reply arrives.
                m_initParams.pDevAddr = pDevAddr;
                m_initParams.pInitTime = pInitTime;
                m_initParams.pDeviceName = pDeviceName;
                m_initParams.pSiteName = pSiteName;
                m_initParams.hWnd = targetWindow;
                m_initParams.rect = targetRect;
                if (m_pCqiNucleus == null)
                    m_pCqiNucleus = i_CqiNucleus_Create(m_pRecorder, this);
                // A failed site request returns the state to Deactivated; success only means that
                // the request went out.
                if (!i_CqiNucleus_GetRecordingSite(m_pCqiNucleus, m_pRecorder, pDevAddr, pInitTime))
                {
                    m_eStatus = Status.Deactivated;
                    return e_CQ_RESULT.eCQ_ERROR;
                }
                return e_CQ_RESULT.eCQ_SUCCEED;
            }

            // Any existing group is destroyed before a new one is made for the target window, so
            // each direct activation starts from a fresh group.
            if (m_pCqxiAVPlaybackGroup != null)
                Destroy_i_CqxiAVPlaybackGroup(m_pCqxiAVPlaybackGroup);
            m_pCqxiAVPlaybackGroup = i_CqxiAVPlaybackGroup_Create(this, (IntPtr)targetWindow);
            if (!i_CqxiAVPlaybackGroup_ActivatePlayback(m_pCqxiAVPlaybackGroup, m_pRecorder, nPlaybackID, dbSiteType, pDbSiteID, pDbInfo, pDevAddr, pInitTime))
            {
                m_eStatus = Status.Deactivated;
                return e_CQ_RESULT.eCQ_ERROR;
            }
            return e_CQ_RESULT.eCQ_SUCCEED;
        }

        public unsafe e_CQ_RESULT RequestDeactivatePlaybackVideo()
        {
            if (!IsPlaybackActive())
                return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
            m_eStatus = Status.Deactivating;
            i_CqxiAVPlaybackGroup_DeactivatePlaybacks(m_pCqxiAVPlaybackGroup);
            return e_CQ_RESULT.CQ_SUCCESS;
        }

        public unsafe e_CQ_RESULT RequestStartPlay(int nPlayStep, uint nSpeedPercent)
        {
            if (!IsPlaybackActive())
                return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
            i_CqxiAVPlaybackGroup_StartPlay(m_pCqxiAVPlaybackGroup, nPlayStep, nSpeedPercent);
            return e_CQ_RESULT.CQ_SUCCESS;
        }

        public unsafe e_CQ_RESULT RequestStopPlay()
        {
            if (!IsPlaybackActive())
                return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
            i_CqxiAVPlaybackGroup_StopPlay(m_pCqxiAVPlaybackGroup);
            return e_CQ_RESULT.CQ_SUCCESS;
        }

        public unsafe e_CQ_RESULT RequestMove(e_QS_MoveType eMoveType)
        {
            // Moves are also accepted while Activating, as long as a group exists; every other
            // playback request needs IsPlaybackActive.
            if (m_pCqxiAVPlaybackGroup == null || (m_eStatus != Status.Activated && m_eStatus != Status.Activating))
                return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
            i_CqxiAVPlaybackGroup_Move(m_pCqxiAVPlaybackGroup, eMoveType);
            return e_CQ_RESULT.CQ_SUCCESS;
        }

        public unsafe e_CQ_RESULT RequestMoveToTime(s_QS_Time* pTime)
        {
            if (!IsPlaybackActive() || pTime == null)
                return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
            i_CqxiAVPlaybackGroup_MoveToTime(m_pCqxiAVPlaybackGroup, pTime);
            return e_CQ_RESULT.CQ_SUCCESS;
        }

        public unsafe uint GetNumberOfPlaybacksInGroup()
        {
            return (m_pCqxiAVPlaybackGroup == null) ? 0u : i_CqxiAVPlaybackGroup_GetNumberOfPlaybacks(m_pCqxiAVPlaybackGroup);
        }

        public override unsafe s_QS_DeviceAddress* GetDeviceAddress()
        {
            if (m_pCqxiAVPlaybackGroup != null)
            {
                // The device address comes from the group's playback at index 0; with no group, or
                // no playback at that index, it is null.
                CqxAVPlayback* playback = i_CqxiAVPlaybackGroup_FindPlayback(m_pCqxiAVPlaybackGroup, 0);
                if (playback != null)
                    return i_CqxiAvPlayback_GetDeviceAddress(playback);
            }
            return null;
        }

        /// <summary>
        /// The wheel does nothing in playback, unlike live video, where it zooms.
        /// </summary>
        public override void HandleMouseWheel(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Once the recording is open the window shows its first frame; the window counts as
        /// activated when that first move is answered (OnPostOnMoveReply).
        /// </summary>
        private void OnPostActivatePlaybacksReply(object sender, e_CQ_RESULT eResult)
        {
            // A reply that arrives when the state is no longer Activating is ignored, so it cannot
            // overwrite a later state.
            if (m_eStatus != Status.Activating)
                return;
            if (eResult == e_CQ_RESULT.CQ_SUCCESS)
            {
                // The kept activation arguments are released once activation succeeds.
                m_initParams = null;
                m_eStatus = Status.Activated;
                raise_OnActivated(sender, eResult);
            }
            else
            {
                m_eStatus = Status.Deactivated;
                raise_OnActivated(sender, eResult);
            }
        }

        private void OnPostDeactivatePlaybacksReply(object sender, e_CQ_RESULT eResult)
        {
            m_eStatus = Status.Deactivated;
            // Any background image is cleared along with the state.
            BackgroundImage = null;
            raise_OnDeactivated(sender, eResult);
        }
    }
}
