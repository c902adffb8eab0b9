/*
 * Slider that represents a playback time range in ticks: SetPlaybackTimes sets Minimum to 0 and
 * Maximum to the tick span, and GetActualTime turns Value back into a DateTime by adding it to the
 * start. The player moves the thumb through SetCurrentTime, while user changes are reported
 * through PlaybackSliderValueChanged. Two flags keep these apart: m_bDragging holds back events
 * until a drag completes, and m_bChanging silences the event while SetCurrentTime writes Value.
 * During a drag the automatic tooltip shows the time instead of the raw number.
 */
using System.Windows.Controls;
using System.Reflection;

namespace ArchivePlayer
{
    public class CapPlaybackSlider : Slider
    {
        /// <summary>
        /// Null until SetPlaybackTimes runs; while null, GetActualTime returns null and no change
        /// event fires.
        /// </summary>
        private System.DateTime?    m_StartTime;
        private System.DateTime?    m_EndTime;
        private ToolTip             m_AutoToolTip;
        private bool                m_bDragging;
        private bool                m_bChanging;

        public delegate void PlaybackSliderValueChangedEventHandler(System.DateTime selectedTime);
        public event PlaybackSliderValueChangedEventHandler PlaybackSliderValueChanged;

        public CapPlaybackSlider() : base()
        {
            m_StartTime = null;
            m_EndTime   = null;
            m_AutoToolTip = null;

            // Clicking the track jumps the thumb to the click point, which raises a single
            // OnValueChanged with the new time.
            this.IsMoveToPointEnabled = true;
        }

        private ToolTip AutoToolTip
        {
            get
            {
                if (m_AutoToolTip == null)
                {
                    // Reads the base Slider's private tooltip field by reflection and caches it
                    // once found; a null result is looked up again on the next access.
                    FieldInfo fieldInfo = typeof(Slider).GetField("_autoToolTip", BindingFlags.Instance | BindingFlags.NonPublic);
                    
                    m_AutoToolTip = fieldInfo.GetValue(this) as ToolTip;
                }
                return m_AutoToolTip;
            }
        }

        public void SetPlaybackTimes(System.DateTime startTime, System.DateTime endTime)
        {
            m_StartTime = startTime;
            m_EndTime   = endTime;

            this.Minimum = 0;
            // Example: a one-minute range gives Maximum 600,000,000 ticks, and Value 150,000,000
            // maps back to 15 seconds after start.
            this.Maximum = (m_EndTime.Value.Ticks - m_StartTime.Value.Ticks);
        }
        
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            System.DateTime? newTime = GetActualTime();
            
            base.OnValueChanged(oldValue, newValue);
            
            // Skips drags, which report once in OnThumbDragCompleted, and SetCurrentTime writes,
            // so only user-driven changes reach listeners.
            if( !m_bDragging && 
                !m_bChanging &&
                newTime != null && 
                PlaybackSliderValueChanged != null)
            {
                PlaybackSliderValueChanged(newTime.Value);
            }
        }
        
        protected override void OnThumbDragStarted(System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            base.OnThumbDragStarted(e);
            m_bDragging = true;
            SetAutoToolTip();
        }
        
        protected override void OnThumbDragDelta(System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // The base call runs first so its own tooltip update is done before SetAutoToolTip
            // replaces the content with a time.
            base.OnThumbDragDelta(e);
            SetAutoToolTip();
        }
        
        protected override void OnThumbDragCompleted(System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            m_bDragging = false;

            // Reports the final thumb position once the drag ends, even if Value did not change
            // during it.
            System.DateTime? dt = GetActualTime();

            if (dt.HasValue && PlaybackSliderValueChanged != null)
            {
                PlaybackSliderValueChanged(dt.Value);
            }
        }

        private void SetAutoToolTip()
        {
            System.DateTime? dt = GetActualTime();

            if(dt.HasValue)
            {
                this.AutoToolTip.Content = dt.Value.ToString();
            }
        }

        private System.DateTime? GetActualTime()
        {
            if (m_StartTime.HasValue)
            {
                // Value is a double; the cast to long drops any fractional tick.
                System.DateTime newTime = m_StartTime.Value.AddTicks((long)this.Value);
                return newTime;
            }

            return null;
        }
        
        public void SetCurrentTime(System.DateTime playbackTime)
        {
            // Ignored during a drag so playback progress does not pull the thumb out from under
            // the user.
            if(m_StartTime != null && !m_bDragging)
            {
                m_bChanging = true;
                
                // The slider coerces a value outside Minimum to Maximum to the nearest limit.
                this.Value = (playbackTime.Ticks - m_StartTime.Value.Ticks);
                
                m_bChanging = false;
            }
        }
    }
}
