using System;
using System.Drawing;
using System.Windows.Forms;
using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The split of a monitor by its mode (rows, columns and tiles), the monitor's label and the
    /// rectangle that a right click picks for the context menu.
    /// </summary>
    public partial class VirtualMatrixMonitor
    {
        // 1+5: one big tile over 2 x 2 cells of a 3 x 3 grid and five small ones;
        // 2+8: two big tiles over the top half of a 4 x 4 grid and eight small ones below.
        private static int GetNumberOfRows(MQS_MonitorMode eMode)
        {
            switch (eMode)
            {
                case MQS_MonitorMode.MONITOR_MODE_1_PLUS_5:
                    return 3;
                case MQS_MonitorMode.MONITOR_MODE_2_PLUS_8:
                    return 4;
                default:
                    return 1;
            }
        }

        private static int GetNumberOfCols(MQS_MonitorMode eMode)
        {
            return GetNumberOfRows(eMode);
        }

        private static int GetNumberOfRects(MQS_MonitorMode eMode)
        {
            switch (eMode)
            {
                case MQS_MonitorMode.MONITOR_MODE_1_PLUS_5:
                    return 6;
                case MQS_MonitorMode.MONITOR_MODE_2_PLUS_8:
                    return 10;
                default:
                    return 1;
            }
        }

        // The label shows the monitor's name, its secondary ID, or both, as the display flags say.
        private void SetLabelString()
        {
            if (m_data == null)
                return;
            string strLabel = string.Empty;
            if (m_bDisplayMonitorName)
                strLabel = m_data.monitorName;
            if (m_bDisplayMonitor2ndId)
                strLabel = (strLabel.Length > 0 ? strLabel + " - " : string.Empty) + m_data.secondaryId.ToString();
            lblMonitorName.Text = strLabel;
            Invalidate();
        }

        private void VirtualMatrixMonitor_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || m_data == null)
                return;
            m_selectedRectForMenu = MQS_MonitorRect.MONITORRECT_ALL;
            if (IsInSingleMode())
                return;
            int nRects = GetNumberOfRects(m_data.Mode);
            for (int i = 1; i <= nRects; i++)
            {
                if (GetTotalRect((MQS_MonitorRect)i).Contains(e.X, e.Y))
                {
                    m_selectedRectForMenu = (MQS_MonitorRect)i;
                    break;
                }
            }
        }
            // The stream goes into the selected tile (the whole monitor in single mode), or into the
        // given rectangle when bUseRect is set; it becomes the current stream.
        public void AssignDeviceToSelectedArea(MonitorStream pStream, bool bUseRect, MQS_MonitorRect eRect)
        {
            if (m_aStreams == null)
                return;
            MQS_MonitorRect eTarget = bUseRect ? eRect : (IsInSingleMode() ? MQS_MonitorRect.MONITORRECT_ALL : m_currentSelectedRect);
            if ((int)eTarget >= NumberOfMonitorRects)
                return;
            m_aStreams[(int)eTarget] = pStream;
            m_currentStream = pStream;
            Invalidate();
        }
    }
}
