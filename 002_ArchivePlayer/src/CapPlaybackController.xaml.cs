/*
 * User control that turns frame buttons, rate buttons, a play/pause toggle and a time slider into
 * requests on an IPlaybackController set through SetPlaybackInterface. Until an interface is set,
 * every request is skipped. m_nPlayStep and m_nPlaySpeed hold the last accepted rate, so the
 * toggle and Play resume at that rate. The host pushes state in through SetPlaybackLimits,
 * SetCurrentPlaybackTime, HandlePlaybackEndOfFile and Reset. Slider moves go back out as
 * RequestMovePlaybackToTime.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using DalvaTo;

namespace ArchivePlayer
{
	public partial class CapPlaybackController : UserControl
	{
		private int m_nPlayStep;
		private uint m_nPlaySpeed;
		private IPlaybackController m_PlaybackInterface = null;

		public CapPlaybackController()
		{
			this.InitializeComponent();
			m_PlaybackSlider.PlaybackSliderValueChanged += new CapPlaybackSlider.PlaybackSliderValueChangedEventHandler(OnPlaybackSliderValueChanged);
			this.Loaded += new RoutedEventHandler(OnLoaded);
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// This starting rate is used by the toggle and Play until a rate button succeeds.
			m_nPlayStep = 1;
			m_nPlaySpeed = 100;
			m_chkPlayPause.IsChecked = false;
			m_btnForward1.IsChecked = true;
		}

		public void SetPlaybackInterface(IPlaybackController playbackInterface)
		{
			m_PlaybackInterface = playbackInterface;
		}

		private void OnButtonNext(object sender, RoutedEventArgs e)
		{
			if(m_PlaybackInterface != null)
				m_PlaybackInterface.RequestGetNextFrame();
		}

		private void OnButtonPrevious(object sender, RoutedEventArgs e)
		{
			if(m_PlaybackInterface != null)
				m_PlaybackInterface.RequestGetPreviousFrame();
		}

		private void OnButtonPlay(object sender, RoutedEventArgs e)
		{
			RadioButton button = sender as RadioButton;
			string str = button.Tag as string;
			// Each rate button's Tag has the form "step:speed". For example, "2:100" gives step 2
			// and speed 100. A missing colon or a non-numeric part throws.
			string[] rates = str.Split(':');
			int step = Convert.ToInt32(rates[0]);
			uint speed = Convert.ToUInt32(rates[1]);

			MqsResult res;

			// The rate is stored and the toggle checked only on OK, so a refused rate keeps the
			// previous one.
			if(m_PlaybackInterface != null && (res = m_PlaybackInterface.RequestPlay(step, speed)) == MqsResult.OK)
			{
				m_chkPlayPause.IsChecked = true;
				m_nPlayStep = step;
				m_nPlaySpeed = speed;
			}
		}

		private void OnTogglePlayPause(object sender, RoutedEventArgs e)
		{
			if(m_chkPlayPause.IsChecked.Value)
			{
				if(m_PlaybackInterface != null)
					m_PlaybackInterface.RequestPlay(m_nPlayStep, m_nPlaySpeed);
			}else{
				if(m_PlaybackInterface != null)
					m_PlaybackInterface.RequestStopPlay();
			}
		}

		private void OnTogglePlayPauseCheckChange(object sender, RoutedEventArgs e)
		{
			// Frame stepping is disabled while the toggle shows that playback is running.
			m_btnNext.IsEnabled = !m_chkPlayPause.IsChecked.Value;
			m_btnPrevious.IsEnabled = !m_chkPlayPause.IsChecked.Value;
		}

		public void Reset()
		{
			m_StartTimeLabel.Visibility = Visibility.Hidden;
			m_EndTimeLabel.Visibility = Visibility.Hidden;

			m_PlaybackSlider.Value = 0;

			m_chkPlayPause.IsChecked = false;
		}

		public void SetPlaybackLimits(DateTime startTime, DateTime endTime)
		{
			m_StartTimeLabel.Content = startTime.ToString();
			m_EndTimeLabel.Content = endTime.ToString();

			m_StartTimeLabel.Visibility = Visibility.Visible;
			m_EndTimeLabel.Visibility = Visibility.Visible;

			m_PlaybackSlider.SetPlaybackTimes(startTime, endTime);
		}

		private void OnPlaybackSliderValueChanged(DateTime selectedTime)
		{
			if(m_PlaybackInterface != null)
				m_PlaybackInterface.RequestMovePlaybackToTime(selectedTime);
		}

		public void SetCurrentPlaybackTime(DateTime playbackTime)
		{
			m_PlaybackSlider.SetCurrentTime(playbackTime);
		}

		public void HandlePlaybackEndOfFile()
		{
			// This only unchecks the toggle and sends no request of its own.
			m_chkPlayPause.IsChecked = false;
		}

		public void Play()
		{
			if(m_PlaybackInterface != null)
			{
				// The toggle is checked only if the interface accepts the stored rate.
				if(m_PlaybackInterface.RequestPlay(m_nPlayStep, m_nPlaySpeed) == MqsResult.OK)
				{
					m_chkPlayPause.IsChecked = true;
				}
			}
		}
	}
}
