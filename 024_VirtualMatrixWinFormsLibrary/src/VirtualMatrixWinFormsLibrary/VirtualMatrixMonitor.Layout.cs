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
        // 2+8: two big tiles over the top half of a 4 x 4 grid and eight small ones below;
        // the grids: 1x2 one row of two, 2x1 two rows of one, 2x2, 4x4, 5x5, 6x6 and 8x8 square.
        private static int GetNumberOfRows(MQS_MonitorMode eMode)
        {
            switch (eMode)
            {
                case MQS_MonitorMode.MONITOR_MODE_1_PLUS_5:
                    return 3;
                case MQS_MonitorMode.MONITOR_MODE_2_PLUS_8:
                    return 4;
                case MQS_MonitorMode.MQS_MONITOR_MODE_2x1:
                    return 2;
                default:
                    return (int)Math.Sqrt(GetNumberOfRects(eMode));
            }
        }

        internal static int GetNumberOfCols(MQS_MonitorMode eMode)
        {
            switch (eMode)
            {
                case MQS_MonitorMode.MQS_MONITOR_MODE_1x2:
                    return 2;
                case MQS_MonitorMode.MQS_MONITOR_MODE_2x1:
                    return 1;
                default:
                    return GetNumberOfRows(eMode);
            }
        }

        // The tiles of a mode as the VMC counts them; one for the single modes and what is no mode.
        internal static int GetNumberOfRects(MQS_MonitorMode eMode)
        {
            return Math.Max(1, (int)LorraVel.VirtualMatrix.CqsVmcManager.GetNumberOfRects(eMode));
        }

        // The monitor draws its picture (frame, tiles, streams, selection), its name above, and the
        // selected stream's device and site below, where its labels (hidden once loaded) stand.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_data == null || m_aStreams == null)
                return;
            PaintPictureBox(e.Graphics);
            PaintMonitorName(e.Graphics);
            MonitorStream pStream = GetCurrentSelectedStream();
            if (pStream != null)
                PaintStreamParams(e.Graphics, pStream.devName ?? string.Empty, pStream.siteName ?? string.Empty);
        }

        /// <summary>
        /// A camera of the workstation's tree (the tree item that it drags, as an IntPtr) dropped on the
        /// monitor is asked for the tile under the pointer (the whole monitor in single mode).
        /// </summary>
        protected override unsafe void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            CxTreeItem* pItem = (CxTreeItem*)((IntPtr)e.Data.GetData(typeof(IntPtr))).ToPointer();
            if (pItem == null || m_data == null)
                return;
            MonitorStream pStream = new MonitorStream();
            pStream.devAddr = new MQS_DeviceAddressBuffer();
            pStream.devAddr.Fill(&pItem->m_deviceAddress);
            pStream.devName = new string(pItem->m_name);
            pStream.siteName = pItem->m_pParent == null ? null : new string(pItem->m_pParent->m_name);
            pStream.bIsPtz = pItem->m_isPtz != 0;
            pStream.eStreamType = MQS_StreamType.LIVEVIDEO;
            MQS_MonitorRect eRect = MQS_MonitorRect.MONITORRECT_ALL;
            Point clientPoint = PointToClient(new Point(e.X, e.Y));
            for (int i = 1; !IsInSingleMode() && i <= GetNumberOfRects(m_data.Mode); i++)
            {
                if (GetTotalRect((MQS_MonitorRect)i).Contains(clientPoint.X, clientPoint.Y))
                {
                    eRect = (MQS_MonitorRect)i;
                    break;
                }
            }
            if (eRect == MQS_MonitorRect.MONITORRECT_ALL && !IsInSingleMode())
                return;
            RaiseDeviceDropped(this, pStream, eRect);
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
            int nRects = IsInSingleMode() ? 0 : GetNumberOfRects(m_data.Mode);
            for (int i = 1; i <= nRects; i++)
            {
                if (GetTotalRect((MQS_MonitorRect)i).Contains(e.X, e.Y))
                {
                    m_selectedRectForMenu = (MQS_MonitorRect)i;
                    break;
                }
            }
            if (ContextMenuStrip == null)
            {
                ContextMenuStrip = new ContextMenuStrip(components);
                ContextMenuStrip.Opening += OnRectMenuOpening;
            }
        }

        // The menu of the rect's stream (OnMenuItemClicked tells its items by their tags), none where no stream
        // plays: stop, masking, and for a live camera its recording (edge playback); the owner VMC's name where
        // the monitor names one.
        private void OnRectMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip menu = (ContextMenuStrip)sender;
            MonitorStream pStream = GetStreamAt(m_selectedRectForMenu);
            menu.Items.Clear();
            e.Cancel = pStream == null;
            if (e.Cancel)
                return;
            AddMenuItem(menu, StringTable.LoadString("IDS_STOP_VIDEO"), "STOP");
            AddMenuItem(menu, StringTable.LoadString("IDS_MASKING"), "TOGGLE_MASKING").Checked = pStream.bIsMasked;
            if (VirtualMatrixLayout.IsLiveStream(pStream))
                AddMenuItem(menu, WinFormEx.VelverioStringTable.LoadString("IDS_EDGE_PLAYBACK"), "EDGE");
            if (!string.IsNullOrEmpty(m_data.strOwnerVmcName))
                AddMenuItem(menu, StringTable.LoadString("IDS_OWNER_INFO"), "OwnerInfo");
        }

        private ToolStripMenuItem AddMenuItem(ContextMenuStrip menu, string strText, object tag)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(strText);
            item.Tag = tag;
            item.Click += OnMenuItemClicked;
            menu.Items.Add(item);
            return item;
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
