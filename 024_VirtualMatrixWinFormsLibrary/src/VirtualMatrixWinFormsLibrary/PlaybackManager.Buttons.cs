using System;
using LorraVel.ManagedUtil;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The VMC playback bar's buttons (as 001's bar has them, over PlaybackCommands): each speed button
    /// carries its play step and speed in its tag; a request goes first to the host's handlers and, unless
    /// one handles it, to the VMC's playback stream. The checked button follows the VMC's replies.
    /// </summary>
    public partial class PlaybackManager
    {
        /// <summary>The VMC playback stream that the bar drives; replies for other streams are ignored.</summary>
        public void SetPlaybackHandle(uint nPlaybackHandle)
        {
            m_nPlaybackHandle = nPlaybackHandle;
        }

        private void SwapSelection(VelverioCheckBox checkBox)
        {
            if (m_pCurrentChecked != null && m_pCurrentChecked != checkBox)
                m_pCurrentChecked.Checked = false;
            checkBox.Checked = true;
            m_pCurrentChecked = checkBox;
        }

        private unsafe void OnButtonPlay(object sender, EventArgs e)
        {
            VelverioCheckBox checkBox = sender as VelverioCheckBox;
            if (checkBox == null || checkBox.Tag == null)
                return;
            string[] values = checkBox.Tag.ToString().Split(new char[] { ';' });
            int nPlayStep = Convert.ToInt32(values[0]);
            uint nSpeedPercent = Convert.ToUInt32(values[1]);

            bool bHandled = false;
            PlayRequestEventHandler handler = OnPlayRequest;
            if (handler != null)
                handler(m_nPlaybackHandle, nPlayStep, nSpeedPercent, &bHandled);
            if (!bHandled && m_pInterface != null)
                m_pInterface.RequestPlay(m_nPlaybackHandle, nPlayStep, nSpeedPercent);
        }

        private unsafe void OnButtonPause(object sender, EventArgs e)
        {
            bool bHandled = false;
            PauseRequestEventHandler handler = OnPauseRequest;
            if (handler != null)
                handler(m_nPlaybackHandle, &bHandled);
            if (!bHandled && m_pInterface != null)
                m_pInterface.RequestPause(m_nPlaybackHandle);
        }

        private void OnButtonNextFrame(object sender, EventArgs e)
        {
            RequestMoveFrame(MQS_MoveType.MOVETYPE_NEXT);
        }

        private void OnButtonPrevFrame(object sender, EventArgs e)
        {
            RequestMoveFrame(MQS_MoveType.MOVETYPE_PREVIOUS);
        }

        private unsafe void RequestMoveFrame(MQS_MoveType eMoveType)
        {
            bool bHandled = false;
            NextFrameRequestEventHandler handler = OnNextFrameRequest;
            if (handler != null)
                handler(m_nPlaybackHandle, eMoveType, &bHandled, IntPtr.Zero);
            if (!bHandled && m_pInterface != null)
                m_pInterface.RequestNextFrame(m_nPlaybackHandle, eMoveType);
        }
    }
}
