using System;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The bar's buttons: each speed button carries its play step and speed in its tag; a request
	/// goes first to the host's handlers and, unless one handles it, to the playback service. The
	/// checked button follows the service's replies.
	/// </summary>
	public partial class PlaybackManager
	{
		/// <summary>The playback that the bar drives; replies for other playbacks are ignored.</summary>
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
			raise_OnPlayRequest(m_nPlaybackHandle, nPlayStep, nSpeedPercent, &bHandled);
			if (!bHandled && m_pInterface != null)
				m_pInterface.RequestPlay(m_nPlaybackHandle, nPlayStep, nSpeedPercent, new PlayCompletedEventHandler(OnReplyPlay));
		}

		private unsafe void OnButtonPause(object sender, EventArgs e)
		{
			bool bHandled = false;
			raise_OnPauseRequest(m_nPlaybackHandle, &bHandled);
			if (!bHandled && m_pInterface != null)
				m_pInterface.RequestPause(m_nPlaybackHandle, new PauseCompletedEventHandler(OnReplyPause));
		}

		private void OnButtonNextFrame(object sender, EventArgs e)
		{
			RequestMoveFrame(e_QS_MoveType.e_QS_MoveNext);
		}

		private void OnButtonPrevFrame(object sender, EventArgs e)
		{
			RequestMoveFrame(e_QS_MoveType.e_QS_MovePrevious);
		}

		private unsafe void RequestMoveFrame(e_QS_MoveType eMoveType)
		{
			bool bHandled = false;
			raise_OnNextFrameRequest(m_nPlaybackHandle, eMoveType, &bHandled, IntPtr.Zero);
			if (!bHandled && m_pInterface != null)
				m_pInterface.RequestNextFrame(m_nPlaybackHandle, eMoveType, new NextFrameCompletedEventHandler(OnReplyNextFrame));
		}
	}
}
