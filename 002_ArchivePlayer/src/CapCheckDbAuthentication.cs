/*
 * Dialog that checks the authentication flags of each camera in an archive, one device at a time,
 * and shows per-device and total progress with elapsed and estimated remaining time. Microphones
 * are dropped when the dialog is built; if no camera remains, it explains and closes.
 * ActivateNextDevice creates one CapAuthenticationChecker per camera. The checker's frame and
 * completion events arrive on other threads and are posted through the Dispatcher to handlers that
 * update the labels and then advance, stop or close. The Close button sets a cancel flag, which
 * the completion handler checks before looking at the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using DalvaTo;

namespace ArchivePlayer
{
    /// <summary>
    /// Interaction logic for CheckDbAuthentication.xaml
    /// </summary>
    public partial class CapCheckDbAuthentication : CapWindowBase
    {
        public CapCheckDbAuthentication(CvnRecorder recorder, List<CapDeviceInfo> aDevices, System.Net.IPAddress AssistantSiteIp, MqsSiteType AssistantSiteType, MqsSiteID AssistantSiteId, MqsDBInformation dbInfo)
        {
            InitializeComponent();
            m_Recorder = recorder;
            m_AssistantSiteIp = AssistantSiteIp;
            m_AssistantSiteType = AssistantSiteType;
            m_AssistantSiteId = AssistantSiteId;
            m_dbInfo = dbInfo;

            m_aDevicesToCheck = new List<CapDeviceInfo>();

            // Only cameras are kept; microphones are never checked.
            foreach (CapDeviceInfo devInfo in aDevices)
            {
                if (devInfo.DeviceAddress.deviceAddress.deviceType == MqsDeviceType.Camera)
                {
                    m_aDevicesToCheck.Add(devInfo);
                }
            }

            m_bCancel = false;
            // -1 so that the first ActivateNextDevice picks index 0.
            m_nCurrentDevice = -1;
            m_lblArchiveName.Content = string.Format("Archive Name: {0}", m_dbInfo.name);
        }

        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);

            if (m_aDevicesToCheck.Count == 0)
            {
                string sMessage = string.Format("Archive contains michrophones only{0}cannot be checked for authentication.", Environment.NewLine);
                CapMessageBox.Show(sMessage, m_DialogHeader.Title, MessageBoxButton.OK, MessageBoxImage.Information, this);
                Close();
                return;
            }
            // m_nElapsed stays 0 until the first frame arrives, so elapsed time counts from that
            // frame, not from opening the dialog.
            m_nTotalFramesChecked = 0;
            m_nElapsed = 0;

            ActivateNextDevice();
        }

        /// <summary>
        /// Starts a checker for the next device, or reports success and closes after the last one.
        /// If a device's request fails, the check ends with a failure message.
        /// </summary>
        private void ActivateNextDevice()
        {
            // Example with 3 cameras: calls arrive with index -1, 0 and 1 and start devices 0, 1
            // and 2. After device 2 succeeds, 2 + 1 == 3, and success is shown.
            if (m_nCurrentDevice + 1 == m_aDevicesToCheck.Count)
            {
                CapMessageBox.Show("Authentication check completed successfuly.", m_DialogHeader.Title, MessageBoxButton.OK, MessageBoxImage.Information, this);
                Close();
                return;
            }
            m_nCurrentDevice++;
            CapDeviceInfo devInfo = m_aDevicesToCheck[m_nCurrentDevice];
            m_lblCurrentDevice.Content = string.Format("Current device - {0}", devInfo.ToString());
            m_lblDevice.Content = string.Format("Device ({0} / {1})", m_nCurrentDevice + 1, m_aDevicesToCheck.Count);
            // Each device gets a fresh checker, with both handlers attached before the request is
            // made.
            m_CurrentChecker = new CapAuthenticationChecker(m_Recorder, devInfo, m_AssistantSiteIp, m_AssistantSiteType, m_AssistantSiteId, m_dbInfo);
            m_CurrentChecker.OnAuthenticationCheckCompleted += new CapAuthenticationChecker.AuthenticationCheckCompletedHandler(OnCheckerCompleted);
            m_CurrentChecker.OnFrameChecked += new CapAuthenticationChecker.FrameCheckedEventHandler(OnFrameChecked);

            // On false the dialog does not wait for a completion event; it disposes the checker
            // and closes here.
            if (!m_CurrentChecker.RequestCheckAuthentication())
            {
                m_CurrentChecker.Dispose();
                m_CurrentChecker = null;
                CapMessageBox.Show("Failed to check authentication flags", m_DialogHeader.Title, MessageBoxButton.OK, MessageBoxImage.Stop, this);
                Close();
            }
        }

        private void OnFrameChecked(int nFrameCounter, DateTime frameTime)
        {
            // Runs on the checker thread; BeginInvoke queues the update onto the dialog's UI
            // thread without blocking the checker.
            this.Dispatcher.BeginInvoke(new CapAuthenticationChecker.FrameCheckedEventHandler(OnPostFrameChecked), nFrameCounter, frameTime);
        }

        private void OnPostFrameChecked(int nFrameCounter, DateTime frameTime)
        {
            // Posts queued before the checker finished can run after it was disposed and set to
            // null; those are dropped.
            if (m_CurrentChecker == null)
                return;

            m_nTotalFramesChecked++;
            // The first frame fixes the start point, in seconds since midnight, used for the
            // elapsed time.
            if (m_nElapsed == 0)
                m_nElapsed = DateTime.Now.TimeOfDay.TotalSeconds;

            double nCurrentCheckerProgress = GetCurrentCheckerProgressPercent(frameTime);
            double nTotalProgress = GetTotalProgressPercent(nCurrentCheckerProgress);
            m_deviceProgress.Value = nCurrentCheckerProgress;
            m_totalProgress.Value = nTotalProgress;

            SetCurrentDeviceLabel(nFrameCounter, nCurrentCheckerProgress);

            // The times label is refreshed at most about once per second. m_LastTimesUpdate starts
            // at 0, so the first frame normally refreshes it.
            if (DateTime.Now.TimeOfDay.TotalSeconds - m_LastTimesUpdate >= 1)
            {
                SetTimesLabel(frameTime, nFrameCounter, nTotalProgress);
                m_LastTimesUpdate = DateTime.Now.TimeOfDay.TotalSeconds;
            }
        }

        private void SetCurrentDeviceLabel(int nFrameCounter, double percentCompleted)
        {
            if (m_CurrentChecker != null)
            {
                // F02 shows two decimals, so 37.5 becomes 37.50.
                m_lblCurrentDevice.Content = string.Format("Current device - {0}. {1}% completed.", m_CurrentChecker.DeviceInfo.ToString(), percentCompleted.ToString("F02"));
            }
        }

        private void SetTimesLabel(DateTime lastFrameTime, int nFrameNumber, double totalPercentCompleted)
        {
            string sElapsed;
            string sRemaining;
            double nTimeElapsed = DateTime.Now.TimeOfDay.TotalSeconds - m_nElapsed;
            TimeSpan elapsedTs = TimeSpan.FromSeconds(nTimeElapsed);
            sElapsed = GetTimeString(elapsedTs);
            // No estimate is shown during the first 20 seconds.
            if (elapsedTs.TotalSeconds < 20)
            {
                sRemaining = "Calculating...";
            }
            else
            {
                // The estimate assumes a constant rate: total time = elapsed × 100 / percent, and
                // remaining = total − elapsed. For example, 30 s at 25% gives 120 s total and 90 s
                // remaining.
                double nPercentTotal = 100 / totalPercentCompleted;
                double nTimeRemaining = elapsedTs.TotalSeconds * nPercentTotal;
                double nSeconds = nTimeRemaining - elapsedTs.TotalSeconds;
                TimeSpan remainingTs = TimeSpan.FromSeconds(nSeconds);
                sRemaining = GetTimeString(remainingTs);
            }

            m_lblTime.Content = string.Format("Time Elapsed: {0}. Estimated Time Remaining: {1}", sElapsed, sRemaining);
        }

        /// <summary>
        /// Gives the frame's position between the checker's StartTime and EndTime, in percent. For
        /// example, limits of 10:00:00 to 10:10:00 and a frame at 10:02:30 give 150 / 600 = 25%.
        /// </summary>
        private double GetCurrentCheckerProgressPercent(DateTime lastFrameTime)
        {
            double nDiff; 
            double nCurDiff;
            double nResult;
            nDiff = (m_CurrentChecker.EndTime - m_CurrentChecker.StartTime).TotalSeconds;

            nCurDiff = (lastFrameTime - m_CurrentChecker.StartTime).TotalSeconds;

            nResult = nCurDiff / nDiff;
            return nResult * 100;
        }

        /// <summary>
        /// Each device has an equal share of 100%, and devices before the current one count in
        /// full. For example, 4 devices with current index 2 at 50% give 2 × 25 + 50 × 0.25 =
        /// 62.5%.
        /// </summary>
        private double GetTotalProgressPercent(double currentDeviceProgress)
        {
            double percentForEach = (double)1 / (double)m_aDevicesToCheck.Count * (double)100;
            double result = (double)m_nCurrentDevice * percentForEach;
            result += currentDeviceProgress * ((double)percentForEach / 100);
            return result;
        }

        /// <summary>
        /// Hours and minutes are left out when zero, so 1 h 0 min 5 s gives "1 Hours, 5 Seconds".
        /// Only the Hours, Minutes and Seconds components are used.
        /// </summary>
        private string GetTimeString(TimeSpan t)
        {
            string sResult = "";
            if (t.Hours > 0)
            {
                sResult += string.Format("{0} Hours, ", t.Hours);
            }
            if (t.Minutes > 0)
            {
                sResult += string.Format("{0} Minutes and ", t.Minutes);
            }
            sResult += string.Format("{0} Seconds", t.Seconds);
            return sResult;
        }

        private void OnCheckerCompleted(MqsResult eResult)
        {
            // Raised on whichever thread finished the check, so the handling is posted to the UI
            // thread.
            this.Dispatcher.BeginInvoke(new CapAuthenticationChecker.AuthenticationCheckCompletedHandler(OnPostCheckerCompleted), eResult);
        }

        /// <summary>
        /// The checker is disposed first. A cancel overrides the result, OK moves on to the next
        /// device, and any other result is mapped to a message and closes the dialog.
        /// </summary>
        private void OnPostCheckerCompleted(MqsResult eResult)
        {
            string sMsg = "";

            m_CurrentChecker.Dispose();
            m_CurrentChecker = null;

            if (m_bCancel)
            {
                CapMessageBox.Show("Authentication check canceled.", m_DialogHeader.Title, MessageBoxButton.OK, MessageBoxImage.Information, this);
                Close();
                return;
            }

            if (eResult == MqsResult.OK)
            {
               ActivateNextDevice();
               return;
            }
            
            switch(eResult)
            {
                case MqsResult.CalculationFailed: sMsg = "Authentication flags could not be found."; break;
                case MqsResult.StreamNotAuthenticated: sMsg = "Playback frames are not authenticated"; break;
                default: sMsg = "Failed to check authentication flags"; break;
            }

            CapMessageBox.Show(sMsg, m_DialogHeader.Title, MessageBoxButton.OK, MessageBoxImage.Stop, this);
            Close();
        }

        private void OnButtonClose(object sender, RoutedEventArgs e)
        {
            m_bCancel = true;
            // While a checker exists, closing waits for its completion event, which sees m_bCancel
            // and shows the cancel message. If the checker thread has not started yet, the check
            // runs on, and the cancel is shown only when it completes.
            if (m_CurrentChecker != null)
            {
                m_CurrentChecker.RequestCancelCheck();
            }
            else
            {
                CapMessageBox.Show("Authentication check canceled.", m_DialogHeader.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk, this);
                Close();
            }

        }

        private CvnRecorder m_Recorder;
        private List<CapDeviceInfo> m_aDevicesToCheck;
        private System.Net.IPAddress m_AssistantSiteIp;
        private MqsSiteType m_AssistantSiteType;
        private MqsSiteID m_AssistantSiteId;
        private MqsDBInformation m_dbInfo;

        private int m_nCurrentDevice;
        private CapAuthenticationChecker m_CurrentChecker;
        private double m_nTotalFramesChecked;
        /// <summary>
        /// Seconds since midnight at the first checked frame; 0 means not yet set.
        /// </summary>
        private double m_nElapsed;
        /// <summary>
        /// Seconds since midnight at the last refresh of the times label.
        /// </summary>
        private double m_LastTimesUpdate;
        private bool m_bCancel;
    }
}
