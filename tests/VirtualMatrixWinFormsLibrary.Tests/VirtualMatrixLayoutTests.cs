/*
 * Hosts the layout control on a form on the session's UI thread and drives it as the workstation
 * would: dropping cameras on monitor tiles, changing mode, masking and stopping streams, and
 * dragging text over it. OpenLayout prepares the session's layout, builds the host form on the UI
 * thread and waits for the Initializing completion. Each OperationCompleted event adds its type
 * and result to m_Completed under a lock, and Completed takes out the first entry of a given type.
 * Drop builds a native tree item and passes its pointer to the monitor's protected OnDragDrop at
 * the centre of the chosen tile. State reads the monitor's state through a new CwsVirtualMatrix,
 * so the tests check that state as well as the control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    // 024's VMC client: the layout as the workstation's main dialog hosts it, on the VmcSession's VMC.
    public unsafe class VirtualMatrixLayoutTests
    {
        private readonly VmcSession m_Session = VmcSession.Instance;
        /// <summary>
        /// Filled by the layout's event on the UI thread and drained by Completed on the test's
        /// thread, so both sides lock the list.
        /// </summary>
        private readonly List<KeyValuePair<VirtualMatrixLayout.OperationType, MQS_RESULT>> m_Completed = new List<KeyValuePair<VirtualMatrixLayout.OperationType, MQS_RESULT>>();
        private Form m_Host;
        private VirtualMatrixLayout m_Layout;

        private T OnUi<T>(Func<T> work)
        {
            return m_Session.OnUi(work);
        }

        private void OpenLayout()
        {
            VmcSession.SetLayout();
            OnUi(() =>
            {
                m_Host = new Form();
                m_Host.ClientSize = new Size(640, 400);
                m_Layout = new VirtualMatrixLayout(VmcSession.Attributes(), null);
                m_Layout.Dock = DockStyle.Fill;
                // A null info counts as MQS_OK. Otherwise the info's own result is recorded.
                m_Layout.OperationCompleted += (eType, pInfo) => { lock (m_Completed) m_Completed.Add(new KeyValuePair<VirtualMatrixLayout.OperationType, MQS_RESULT>(eType, pInfo == null ? MQS_RESULT.MQS_OK : pInfo.eOperationResult)); };
                m_Host.Controls.Add(m_Layout);
                m_Host.Show();
                return 0;
            });
            // Completed answers null when the wait ends without the event, and null also fails
            // this equality.
            Assert.True(Completed(VirtualMatrixLayout.OperationType.Initializing) == MQS_RESULT.MQS_OK);
        }

        // Waits for the operation's completion and answers its result.
        private MQS_RESULT? Completed(VirtualMatrixLayout.OperationType eType)
        {
            // Only the first entry of that type is taken and removed. Two completions of one type
            // are therefore answered one per call, in arrival order, and entries of other types
            // stay for later calls.
            MQS_RESULT? eResult = null;
            VmcSession.Wait(() =>
            {
                lock (m_Completed)
                {
                    int i = m_Completed.FindIndex(p => p.Key == eType);
                    if (i >= 0)
                    {
                        eResult = m_Completed[i].Value;
                        m_Completed.RemoveAt(i);
                    }
                }
                return eResult != null;
            });
            return eResult;
        }

        // A camera of the tree, as the workstation drags it, dropped on the middle of the monitor's tile.
        private void Drop(VirtualMatrixMonitor monitor, int nDeviceId, MQS_MonitorRect eRect)
        {
            // The item is allocated in NativeArena memory rather than on the managed heap, so the
            // pointer handed to the drop is a plain address. The name is limited to 256.
            CxTreeItem* pItem = (CxTreeItem*)NativeArena.Alloc(sizeof(CxTreeItem));
            pItem->m_eType = CxTreeItem.ItemType.eDEVICE;
            VmcSession.Device(100, 1, nDeviceId).Extract(&pItem->m_deviceAddress);
            NativeArena.PutString(pItem->m_name, "Camera " + nDeviceId, 256);
            OnUi(() =>
            {
                // GetTotalRect gives the tile in the monitor's client coordinates. Its centre is
                // converted to screen coordinates, because DragEventArgs carries screen points.
                RectangleF tile = (RectangleF)typeof(VirtualMatrixMonitor).GetMethod("GetTotalRect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(monitor, new object[] { eRect });
                Point screen = monitor.PointToScreen(new Point((int)(tile.X + tile.Width / 2), (int)(tile.Y + tile.Height / 2)));
                // The data format is IntPtr's full type name, and the data is the item pointer.
                // Link is both the allowed and the current effect.
                DragEventArgs e = new DragEventArgs(new DataObject(typeof(IntPtr).FullName, (IntPtr)pItem), 0, screen.X, screen.Y, DragDropEffects.Link, DragDropEffects.Link);
                typeof(VirtualMatrixMonitor).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(monitor, new object[] { e });
                return 0;
            });
        }

        private static CwsMonitorState State(VirtualMatrixMonitor monitor)
        {
            CwsMonitorState state = null;
            // Fails the test unless the state query answers MQS_OK.
            Assert.Equal(MQS_RESULT.MQS_OK, new CwsVirtualMatrix().GetMonitorState(monitor.Data.devAddr, ref state));
            return state;
        }

        [Fact]
        public void ACameraDroppedOnAMonitorTileIsSwitchedLiveAndTheModeStopAndMaskFollow()
        {
            // The monitor is set to 1x2 before the layout opens, so the control starts from that
            // mode.
            VmcSession.Run(r => CqsVmcManager.Instance().ChangeMode(VmcSession.Device(300, 6, 1), MQS_MonitorMode.MQS_MONITOR_MODE_1x2, MQS_MonitorRect.MONITORRECT_ALL, r));
            OpenLayout();
            Assert.Equal(1, m_Layout.GetMonitorsCount());
            VirtualMatrixMonitor monitor = OnUi(() => m_Layout.FindMonitor(VmcSession.Device(300, 6, 1)));
            Assert.Equal(MQS_MonitorMode.MQS_MONITOR_MODE_1x2, monitor.Data.Mode);

            Drop(monitor, 1, MQS_MonitorRect.MONITOR_RECT_1);
            Assert.Equal(MQS_RESULT.MQS_OK, Completed(VirtualMatrixLayout.OperationType.LiveSwitch));
            // Camera 1 is now in tile 1 of the control, and the matrix reports stream slot 1 as
            // live video.
            Assert.True(monitor.GetStreamAt(MQS_MonitorRect.MONITOR_RECT_1).devAddr.Equals(VmcSession.Device(100, 1, 1)));
            Assert.Equal(MQS_StreamType.LIVEVIDEO, State(monitor).aStreamTypes[1]);

            // Switching to 2x2 clears what tile 1 held in the old mode.
            Assert.True(OnUi(() => m_Layout.SetMode(MQS_MonitorMode.MQS_MONITOR_MODE_2x2)));
            Assert.Equal(MQS_RESULT.MQS_OK, Completed(VirtualMatrixLayout.OperationType.ChangeMode));
            Assert.Equal(MQS_MonitorMode.MQS_MONITOR_MODE_2x2, monitor.Data.Mode);
            Assert.Null(monitor.GetStreamAt(MQS_MonitorRect.MONITOR_RECT_1));

            Drop(monitor, 1, MQS_MonitorRect.MQS_MR_QUAD_BOTTOM_RIGHT);
            Assert.Equal(MQS_RESULT.MQS_OK, Completed(VirtualMatrixLayout.OperationType.LiveSwitch));
            Drop(monitor, 2, MQS_MonitorRect.MQS_MR_QUAD_TOP_RIGHT);
            Assert.Equal(MQS_RESULT.MQS_OK, Completed(VirtualMatrixLayout.OperationType.LiveSwitch));

            bool bMasked = false;
            // Records whether the masking change came for the top-right quad. The Wait below polls
            // this flag.
            m_Layout.MonitorMaskingStateChanged += (m, r) => bMasked = r == MQS_MonitorRect.MQS_MR_QUAD_TOP_RIGHT;
            Assert.True(OnUi(() => m_Layout.ChangeMaskingState(monitor, MQS_MonitorRect.MQS_MR_QUAD_TOP_RIGHT)));
            Assert.True(VmcSession.Wait(() => bMasked));
            Assert.True(monitor.GetStreamAt(MQS_MonitorRect.MQS_MR_QUAD_TOP_RIGHT).bIsMasked);

            // StopSelectedRectangleStream acts on the monitor's selected rectangle, so the
            // rectangle is set first, inside the same UI call. After the stop, the matrix reports
            // no display at index 4.
            OnUi(() => { monitor.SelectedRectangle = MQS_MonitorRect.MQS_MR_QUAD_BOTTOM_RIGHT; return m_Layout.StopSelectedRectangleStream(); });
            Assert.Equal(MQS_RESULT.MQS_OK, Completed(VirtualMatrixLayout.OperationType.StopStream));
            Assert.Null(monitor.GetStreamAt(MQS_MonitorRect.MQS_MR_QUAD_BOTTOM_RIGHT));
            Assert.Null(State(monitor).aMonitorDisplays[4]);

            // Stopping all streams must empty every tile of the control and every display in the
            // matrix state.
            Assert.True(OnUi(() => m_Layout.StopAllStreams()));
            Assert.Equal(MQS_RESULT.MQS_OK, Completed(VirtualMatrixLayout.OperationType.StopAllStreams));
            Assert.All(monitor.GetCurrentStreams(), s => Assert.Null(s));
            Assert.All(State(monitor).aMonitorDisplays, d => Assert.Null(d));
            OnUi(() => { m_Host.Close(); return 0; });
        }

        [Fact]
        public void TextDraggedOverTheLayoutIsRefused()
        {
            OpenLayout();
            VirtualMatrixMonitor monitor = OnUi(() => m_Layout.FindMonitor(VmcSession.Device(300, 6, 1)));
            // Both the monitor and the panel behind the monitors get plain text at drag enter. The
            // args start with Link, so an effect of None shows the handler refused the text.
            foreach (Control target in new Control[] { monitor, SiteSettingsDialogTests.Field<Control>(m_Layout, "m_pMonitorsPanel") })
            {
                DragEventArgs e = new DragEventArgs(new DataObject("North gate"), 0, 0, 0, DragDropEffects.All, DragDropEffects.Link);
                OnUi(() => typeof(Control).GetMethod("OnDragEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e }));
                Assert.Equal(DragDropEffects.None, e.Effect);
            }
            OnUi(() => { m_Host.Close(); return 0; });
        }

        [Fact]
        public void ADropOnAMonitorWhereAMacroRunsIsRefusedWithoutStreamOverMacro()
        {
            OpenLayout();
            VirtualMatrixMonitor monitor = OnUi(() => m_Layout.FindMonitor(VmcSession.Device(300, 6, 1)));
            // A live stream started by a macro is put on tile 1 in 2x2 mode, and the monitor's
            // data then forbids streams over a macro.
            VirtualMatrixMonitor.MonitorStream macro = new VirtualMatrixMonitor.MonitorStream();
            macro.devAddr = VmcSession.Device(100, 1, 2);
            macro.eStreamType = MQS_StreamType.LIVEVIDEO_BY_MACRO;
            OnUi(() => { monitor.SetMode(MQS_MonitorMode.MQS_MONITOR_MODE_2x2); monitor.AssignDeviceToSelectedArea(macro, true, MQS_MonitorRect.MONITOR_RECT_1); return 0; });
            monitor.Data.bAllowStreamOverMacro = false;

            // The drop must not start a live switch and must leave the top-right tile empty.
            Drop(monitor, 1, MQS_MonitorRect.MQS_MR_QUAD_TOP_RIGHT);
            Assert.NotEqual(VirtualMatrixLayout.OperationType.LiveSwitch, m_Layout.CurrentOperation);
            Assert.Null(monitor.GetStreamAt(MQS_MonitorRect.MQS_MR_QUAD_TOP_RIGHT));
            // The refusal's box stays for its countdown (10 s): its user presses OK, so that no box is left for the next tests.
            OnUi(() =>
            {
                // Closes each open message box by raising Click on its child named m_btnMiddle.
                // The list is copied first, because closing a box changes OpenForms.
                foreach (WinFormEx.VelverioMsgBox box in Application.OpenForms.OfType<WinFormEx.VelverioMsgBox>().ToList())
                    SiteSettingsDialogTests.Click(box.Controls.Find("m_btnMiddle", true)[0]);
                m_Host.Close();
                return 0;
            });
        }
    }
}
