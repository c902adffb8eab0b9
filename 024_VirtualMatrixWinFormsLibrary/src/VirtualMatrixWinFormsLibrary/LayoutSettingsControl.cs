/*
 * Hosts VirtualMatrixMonitor child controls on a scrollable layout surface, where the user drags
 * them freely or snaps them to a grid, resizes them all at once, and deletes them after checking
 * whether each is still in use. Work goes either to a local CwsVirtualMatrix service or, once
 * InitializeRemoteSettings has run, to a remote settings manager over a TCP remoting channel
 * through delegates invoked asynchronously. Their completion callbacks run off the UI thread and
 * hand results back with BeginInvoke before touching controls. Deletion is a chain:
 * DeleteAllMonitors fills a queue, and each finished ValidateMonitorStateAndDelete starts the next
 * GetMonitorState. AddMonitor calls the drop callback with no null check, so
 * AssignDelegateForMonitorWasDropped must run before any monitor is added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class LayoutSettingsControl : LayoutBase
    {
        // Constructors
        public LayoutSettingsControl(VelverioAttributes hAttributes)
            : base(hAttributes)
        {
            // If construction throws after the base has been built, the base is disposed before
            // the exception is rethrown, so a half-built control does not keep its window
            // resources.
            try
            {
                m_SettingsService = new CwsSettings();
                m_CommandService = new CwsVirtualMatrix();
                // The deletion queue is created up front because DeleteAllMonitors and
                // ValidateMonitorStateAndDelete both use it with no null check.
                m_MonitorsToDelete = new Queue<VirtualMatrixMonitor>();
                m_bDraggedItemExists = false;
                m_bMonitorIsDragged = false;

                InitializeComponent();
                this.AutoSize = false;
                // Auto-scroll lets monitors placed beyond the visible area be reached, and the
                // scroll-bar manager redraws around it.
                this.AutoScroll = true;

                // Default:
                m_bIsLocal = true;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }
        /// <summary>
        /// Parameterless form passes a null attribute set to the base and otherwise sets up the
        /// same state as the other constructor.
        /// </summary>
        public LayoutSettingsControl()
            : base(null)
        {
            try
            {
                m_SettingsService = new CwsSettings();
                m_CommandService = new CwsVirtualMatrix();
                m_MonitorsToDelete = new Queue<VirtualMatrixMonitor>();
                m_bDraggedItemExists = false;
                m_bMonitorIsDragged = false;

                InitializeComponent();
                this.AutoSize = false;
                this.AutoScroll = true;

                // Default:
                m_bIsLocal = true;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }
        //Delegates
        public delegate void DataModifiedEventHandler();
        /// <summary>
        /// Both reply handlers receive only the mapped result: success or error.
        /// </summary>
        public delegate void ReplyGetMonitorSettingsEventHandler(e_CQ_RESULT eResult);
        public delegate void ReplySetMonitorSettingsEventHandler(e_CQ_RESULT eResult);
        public delegate void MonitorDeletedEventHandler(VirtualMatrixMonitor pMonitor);
        /// <summary>
        /// Receives the added monitor and its location at the moment it joins the control.
        /// </summary>
        public delegate void CallbackMonitorWasDropped(VirtualMatrixMonitor monitor, Point point);
        // Events
        // Event Handlers
        public event DataModifiedEventHandler OnDataHasBeenModifed;
        public event ReplyGetMonitorSettingsEventHandler OnReplyGetMonitorSettings;
        public event ReplySetMonitorSettingsEventHandler OnReplySetMonitorSettings;
        public event MonitorDeletedEventHandler OnMonitorDeleted;
        // Event Handlers raisers
        protected void raise_OnDataHasBeenModifed()
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the null test and the call cannot cause a null invocation.
            DataModifiedEventHandler handler = OnDataHasBeenModifed;

            if (handler != null)
                handler();
        }
        protected void raise_OnMonitorDeleted(VirtualMatrixMonitor value0)
        {
            MonitorDeletedEventHandler handler = OnMonitorDeleted;

            if (handler != null)
                handler(value0);
        }
        // Member Functions
        public void AssignDelegateForMonitorWasDropped(CallbackMonitorWasDropped callback)
        {
            // Uses += so several callbacks can be chained, and each one is invoked by AddMonitor.
            MonitorWasDroppedCallback += callback;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool AddMonitor(VirtualMatrixMonitor monitor)
        {
            // 0xFFFFFFFF means no licence limit. The field starts at zero, so until
            // SetNumOfRestrictedMonitors is called the first add is refused: the empty list's
            // count already equals the limit.
            if (m_nNumOfRestrictedMonitors != 0xFFFFFFFF)
            {
                // The limit is hit when the count equals it exactly. For example, with a limit of
                // 4 and four monitors, the fifth is refused with a message box and false.
                if (m_aMonitorsList.Count == m_nNumOfRestrictedMonitors)
                {
                    string strOutput = string.Format("Number of Permitted monitors is {0}.{1} contact your support to upgrade the license", m_nNumOfRestrictedMonitors, Environment.NewLine);

                    VelverioMsgBox.Show(strOutput, StringTable.LoadString("IDS_VELLATRO_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);

                    return false;
                }
            }
            m_aMonitorsList.Add(monitor);
            // The monitor is invalidated before it is added to Controls, so it paints when it
            // first appears.
            monitor.Invalidate();
            Controls.Add(monitor);

            Point point = monitor.Location;
            // The location is read after the monitor joins Controls and is passed to every drop
            // callback.
            MonitorWasDroppedCallback(monitor, point);

            raise_OnDataHasBeenModifed();

            return true;
        }
        /// <summary>
        /// Starts a chain of deletions rather than removing monitors directly. Each monitor's state
        /// is checked first, and the check can refuse a deletion.
        /// </summary>
        public void DeleteAllMonitors()
        {
            m_MonitorsToDelete.Clear();

            if (Controls.Count == 0)
            {
                return;
            }

            // The queue is filled from Controls, not from the monitor list, so every child control
            // on the surface is queued as a VirtualMatrixMonitor.
            foreach(VirtualMatrixMonitor monitor in Controls)
            {
                m_MonitorsToDelete.Enqueue(monitor);
            }

            // Try to delete the first monitor in queue
            if(m_MonitorsToDelete.Count > 0)
            {
                // Only the first monitor is handled here. ValidateMonitorStateAndDelete dequeues
                // each following one, so in remote mode the chain moves forward one asynchronous
                // reply at a time.
                GetMonitorState(m_MonitorsToDelete.Dequeue());
            }
        }
        public void SetNumOfRestrictedMonitors(uint nNumOfRestrictedMonitors)
        {
            m_nNumOfRestrictedMonitors = nNumOfRestrictedMonitors;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool DoesSecondaryIdExistsInMonitor(uint nSecondaryId, VirtualMatrixMonitor pMonitorNotToCompareTo)
        {
            foreach (VirtualMatrixMonitor monitor in m_aMonitorsList)
            {
                if (monitor == pMonitorNotToCompareTo)
                    continue;

                VirtualMatrixMonitor.MonitorData pData = monitor.Data;
                // Monitors with no data cannot hold an id and are passed over.
                if (pData != null)
                {
                    if (pData.secondaryId == nSecondaryId)
                        return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Switches the control to remote mode. It must run before any remote call, because the
        /// four async delegates used later are created only here.
        /// </summary>
        public unsafe void InitializeRemoteSettings(byte* ip)
        {
            m_bIsLocal = false;
            m_strUrl = "tcp://localhost:" + LorraVel.VirtualMatrix.CqsVmcManager.RemoteSettingsPort(13001) + "/CqsRemoteDBSettingsManager";

            // The IPv4 text is formed from the four bytes at offsets 12 through 15 of the buffer,
            // so the buffer must hold at least 16 bytes.
            string strIp = string.Format("{0}.{1}.{2}.{3}",
                                         ip[1 * 12],
                                         ip[1 * 13],
                                         ip[1 * 14],
                                         ip[1 * 15]);

            m_pTcpChannel = new TcpClientChannel();
            // The channel is registered process-wide. Dispose unregisters it only when the control
            // is in remote mode.
            ChannelServices.RegisterChannel(m_pTcpChannel, false);

            m_strUrl = m_strUrl.Replace("localhost", strIp);

            // Activator.GetObject returns a transparent proxy without contacting the server, so a
            // wrong address shows up only when a call is made.
            m_pRemoteManager = (CqsRemoteDBSettingsManager)Activator.GetObject(typeof(CqsRemoteDBSettingsManager), m_strUrl);


            // Each remote method is wrapped in a typed delegate so it can be started with
            // BeginInvoke and ended with EndInvoke, which returns the ref parameters as well.
            m_delegateGet = new RemoteGetForUpdateDelegate(m_pRemoteManager.GetMonitorsLayoutSettingsForUpdate);
            m_delegateSet = new RemoteSetLayoutDelegate(m_pRemoteManager.SetMonitorsLayoutSettings);
            m_delegateCancel = new RemoteCancelMonitorsLayoutLock(m_pRemoteManager.CancelMonitorsLayoutLock);
            m_delegateGetMonitorState = new RemoteGetMonitorState(m_pRemoteManager.GetMonitorState);
        }
        //Properties
        public bool ShowGrid
        {
            get { return m_bShowGrid; }
            [param: MarshalAs(UnmanagedType.U1) ]
            set
            {
                m_bShowGrid = value;
                // Repaints so the grid is drawn or removed immediately. Existing monitor positions
                // are not changed here.
                Invalidate();
            }
        }
        public VirtualMatrixMonitor.MonitorSize MonitorsSize
        {
            get { return m_eMonitorsSize; }
            set
            {
                // Setting the same size again does nothing, which avoids rebuilding every monitor.
                if (m_eMonitorsSize == value)
                {
                    return;
                }

                VirtualMatrixMonitor newMonitor = null;

                if (m_bShowGrid)
                {
                    // On the grid path, the current cell of each monitor is recorded before the
                    // size changes. ModifyMonitorsLocationWithGrid then rebuilds the monitors at
                    // the new size in those same cells.
                    ReadLastCellsLocationWithGrid();
                    m_eMonitorsSize = value;
                    ModifyMonitorsLocationWithGrid();
                    Invalidate(true);
                }
                else
                {
                    // Before the size is changed convert the non-grid location of monitors into location based on regular size
                    ConvertMonitorsLocationToRegularSize();

                    // For each monitor:
                    //      - Store Monitor settings and Location
                    //      - Create new Monitor based on that settings  
                    List<VirtualMatrixMonitor> aMonitors = new List<VirtualMatrixMonitor>();

                    foreach (VirtualMatrixMonitor pMonitor in m_aMonitorsList)
                    {
                        // A new control is built for each monitor from the old one's data at the
                        // requested size. The old location is copied because the position has
                        // already been converted to the regular-size basis.
                        newMonitor = new VirtualMatrixMonitor(pMonitor.Data, VirtualMatrixMonitor.MonitorType.Settings, value, m_bDisplayMonitorName, m_bDisplayMonitor2ndId);
                        Point point = pMonitor.Location;

                        newMonitor.Location = point;

                       // Add new monitor to temporary list
                        aMonitors.Add(newMonitor);
                    }

                    // Set new size
                    m_eMonitorsSize = value;

                    // Clean all monitors
                    m_aMonitorsList.Clear();
                    // Clearing Controls detaches the old monitors. The list and Controls are
                    // emptied together so AddMonitor starts from a count of zero again under the
                    // licence limit.
                    Controls.Clear();

                    // Add all new monitors to the drawing area
                    foreach (VirtualMatrixMonitor pMonitor in aMonitors)
                    {
                        // The new controls need their own drag handlers, because the handlers on
                        // the old ones are not carried over.
                        pMonitor.MouseDown += OnMonitorMouseDown;
                        pMonitor.MouseMove += OnMonitorMouseMove;
                        pMonitor.MouseUp += OnMonitorMouseUp;

                        // AddMonitor also fires the drop callback and the data-modified event once
                        // for each rebuilt monitor.
                        AddMonitor(pMonitor);
                    }

                    // Convert the monitors locations back to regular size
                    ConvertMonitorsLocationFromRegularSize();
                }
            }
        }
        /// <summary>
        /// Ends any drag in progress without running the mouse-up checks, so the next mouse move
        /// does not move a monitor.
        /// </summary>
        public void ResetDraggingState()
        {
            m_bMonitorIsDragged = false;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The channel exists only after InitializeRemoteSettings, so it is
                    // unregistered only in remote mode and only when it was created.
                    if (!m_bIsLocal)
                    {
                        if (m_pTcpChannel != null)
                            ChannelServices.UnregisterChannel(m_pTcpChannel);
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    // The finally block makes sure the base is disposed even when unregistering
                    // the channel or disposing components throws.
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
        protected override void OnDragOver(DragEventArgs e)
        {
            if (m_bDraggedItemExists)
            {
                Cursor = Cursors.Arrow;
            }
            else
            {
                Cursor = Cursors.Arrow;
                // A drag over the surface is accepted as a link only when no dragged item is
                // recorded. The cursor is set to the arrow in both cases.
                e.Effect = DragDropEffects.Link;
            }
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // The cast to object forces a reference comparison, bypassing any equality operator
            // the manager type may overload. The manager sees each message before the base window
            // procedure handles it.
            if ((object)m_pScrollBarManager != null)
            {
                m_pScrollBarManager.ProcessMessage(ref m);
            }

            base.WndProc(ref m);
        }
        protected override void OnScroll(ScrollEventArgs e)
        {
            // Repaints after scrolling so the background and grid follow the new scroll offset.
            Invalidate();
        }

        /// <summary>
        /// This is callback called by remoting framework when asynchronous result returns
        /// </summary>
        /// <param name="result">The result that returned from method call</param>
        private void OnRemoteGetSettingsCallback(IAsyncResult result)
        {
            // Get result of asynchronous call to remote hub
            CwsMonitorSettings[] aMonitorsSettings = null;
            MQS_RESULT pHubResult;
            try
            {
                // EndInvoke returns the settings array and the lock key through the ref
                // parameters. The key is stored in m_LockKey for later set or cancel calls.
                pHubResult = m_delegateGet.EndInvoke(ref aMonitorsSettings, ref m_LockKey, result);
            }
            catch (Exception)
            {
                // Any remoting failure becomes a single error reply. It is posted to the UI thread
                // because this callback runs on a worker thread.
                ReplyGetMonitorSettingsEventHandler handler = OnReplyGetMonitorSettings;
                if (handler != null)
                    BeginInvoke(handler, e_CQ_RESULT.eCQ_ERROR);
                return;
            }

            CqsDBMonitorsSettings dbSettings = new CqsDBMonitorsSettings();
            dbSettings.nKey = m_LockKey;
            dbSettings.aMonitorsSettings = aMonitorsSettings;
            dbSettings.eReturnValue = pHubResult;
            
            // Call post getting settings method
            object[] argObject = new object[1];
            argObject[0] = dbSettings;
            // The one-element array is the argument list for BeginInvoke, so
            // OnPostGetMonitorSettings receives the settings object itself on the UI thread.
            BeginInvoke(new WaitCallback(OnPostGetMonitorSettings), argObject);
        }

        /// <summary>
        /// This is callback called by remoting framework when asynchronous result returns
        /// </summary>
        /// <param name="result">The result that returned from method call</param>
        private void OnRemoteSetSettingsCallback(IAsyncResult result)
        {
            // Get result of asynchronous call to remote hub
            MQS_RESULT pHubResult;

            // A non-null async state marks the call as a set; a null state marks it as a cancel.
            // Each has to be ended on the delegate that started it.
            if (result.AsyncState != null)
            {
                // end invoke method of Set Monitor
                pHubResult = m_delegateSet.EndInvoke(result);
            }
            else
            {
                // end invoke method of Cancel Monitor
                pHubResult = m_delegateCancel.EndInvoke(result);
            }

            // Only MQS_OK counts as success, and every other hub result is reported as an error.
            e_CQ_RESULT eResult = pHubResult == MQS_RESULT.MQS_OK ? e_CQ_RESULT.CQ_SUCCESS : e_CQ_RESULT.eCQ_ERROR;
            // A set's reply closes the dialog or shows its error: it is raised on the UI thread, as the get's is.
            // A cancel's reply, which no dialog waits for (it may be closed already), is raised here.
            if (result.AsyncState != null)
                BeginInvoke(new WaitCallback(o => raise_OnReplySetMonitorSettings((e_CQ_RESULT)o)), eResult);
            else
                raise_OnReplySetMonitorSettings(eResult);
        }
        /// <summary>
        /// Completes the remote state query on a worker thread and passes the monitor and its state
        /// to the UI thread.
        /// </summary>
        private void OnRemoteGetMonitorState(IAsyncResult result)
        {
            // Retrieved in already allocated monitor state
            VirtualMatrixMonitor pMonitor = (VirtualMatrixMonitor)result.AsyncState;
            CwsMonitorState pMonitorState = null;

            // The state is returned through the ref parameter of EndInvoke. The hub result itself
            // is not examined.
            m_delegateGetMonitorState.EndInvoke(ref pMonitorState, result);

            // Call post getting monitor state method
            object[] argObject = new object[2];
            argObject[0] = pMonitor;
            argObject[1] = pMonitorState;


            // The two-element array fills the two parameters of OnPostGetMonitorState in order.
            BeginInvoke(new PostGetMonitorStateDelegate(OnPostGetMonitorState), argObject);
        }

        /// <summary>
        /// Checks whether a monitor may be deleted. The remote path returns at once and finishes in
        /// OnPostGetMonitorState; the local path runs synchronously. Both end in
        /// ValidateMonitorStateAndDelete.
        /// </summary>
        private void GetMonitorState(VirtualMatrixMonitor monitor)
        {
            if (!m_bIsLocal)
            {
                AsyncCallback RemoteCallback = OnRemoteGetMonitorState;

                CwsMonitorState pMonitorState = null;

                // The monitor is passed as the async state so the callback knows which monitor the
                // answer is for. The ref value given here is not the result; the state comes back
                // from EndInvoke.
                m_delegateGetMonitorState.BeginInvoke(monitor.Data.devAddr, ref pMonitorState, RemoteCallback, monitor);

                // A wait box is shown while the remote query is pending, and OnPostGetMonitorState
                // stops it.
                StartWaitBox(VelverioWaitBox.Kind.WB_GETDATA);
            }
            else
            {
                CwsMonitorState pMonitorState = null;

                m_CommandService.GetMonitorState(monitor.Data.devAddr, ref pMonitorState);

                ValidateMonitorStateAndDelete(monitor, pMonitorState);
            }
        }

        /// <summary>
        /// This method is to do the OnPostGetLayoutSettings functionality,
        /// It is used to invoke post method in main thread
        /// </summary>
        /// <param name="o">The array of objects that is being passed from Winform.cs</param>
        private void OnGetMonitorSettings(object o)
        {
            // The object is wrapped as a one-element argument list so it reaches
            // OnPostGetMonitorSettings unchanged on the UI thread.
            object[] argObject = new object[1];
            argObject[0] = o;
            BeginInvoke(new WaitCallback(OnPostGetMonitorSettings), argObject);
        }
        private void OnPostGetMonitorState(VirtualMatrixMonitor pMonitor, CwsMonitorState pMonState)
        {
            // The wait box started in GetMonitorState is closed before validation, which may show
            // its own message.
            StopWaitBox();

            ValidateMonitorStateAndDelete(pMonitor, pMonState);
        }

        //Event Handlers
        private void OnPanelScroll(object sender, ScrollEventArgs e)
        {
            this.Refresh();
        }
        private void OnMonitorMouseDown(object sender, MouseEventArgs e)
        {
            // Events from senders that are not monitors are ignored.
            VirtualMatrixMonitor monitor = sender as VirtualMatrixMonitor;

            if (monitor == null)
            {
                return;
            }

            // Bring all the cells to front - instead of the only one child
            monitor.BringToFront();

            // Indicate we start dragging the monitor
            m_bMonitorIsDragged = true;

            // Get location of monitor where mouse down ocuured
            m_InitialMonitorLocation = monitor.Location;
            // The start position is kept separately so a rejected move can return the monitor
            // there. The current position is updated as the drag goes on.
            m_CurrentMonitorLocation = monitor.Location;

            // Remember the mouse position
            m_CurrentMousePosition = Control.MousePosition;

        }
        private void OnMonitorMouseMove(object sender, MouseEventArgs e)
        {
            VirtualMatrixMonitor monitor = sender as VirtualMatrixMonitor;

            if (monitor == null)
            {
                return;
            }

            if (m_bMonitorIsDragged)
            {
                Point pt = Control.MousePosition;
                
                // A move is computed only when the cursor has actually changed position since the
                // last step.
                if (m_CurrentMousePosition != pt)
                {
                    // Move cell in a stable place YX
                    Point point = new Point();
                    // The new position is the last position plus the cursor movement. For example,
                    // a monitor at (50,40) with the cursor going from (300,200) to (310,195) moves
                    // to (60,35).
                    point.X = m_CurrentMonitorLocation.X + Control.MousePosition.X - m_CurrentMousePosition.X;
                    point.Y = m_CurrentMonitorLocation.Y + Control.MousePosition.Y - m_CurrentMousePosition.Y;
                    // Positions closer than 3 pixels to the top or left edge are ignored. The
                    // monitor stays where it was, and the saved mouse position is left unchanged.
                    if (point.X < 3 || point.Y < 3)
                        return;

                    // Handle Maximum WPF Size
                    uint uiDisplayWidthLessRectangle = (uint)(point.X - DisplayRectangle.X + monitor.Width);
                    uint uiDisplayHeightLessRectangle = (uint)(point.Y - DisplayRectangle.Y + monitor.Width);
                    // Past the 32767 limit, the whole drag is undone back to the start position,
                    // not just this step.
                    if (uiDisplayWidthLessRectangle > 32767 || uiDisplayHeightLessRectangle > 32767)
                    {
                        monitor.Location = m_InitialMonitorLocation;
                        m_CurrentMonitorLocation = m_InitialMonitorLocation;
                        return;
                    }

                    // Now apply the change
                    m_CurrentMonitorLocation = point;
                    
                    monitor.Location = point;
                    pt = Control.MousePosition;
                    m_CurrentMousePosition = pt;
                }
            }
            // The scroll bars are redrawn on every mouse move over a monitor, whether or not it is
            // being dragged.
            m_pScrollBarManager.RedrawScrolls();
        }
        private void OnMonitorMouseUp(object sender, MouseEventArgs e)
        {
            VirtualMatrixMonitor monitor = sender as VirtualMatrixMonitor;

            if (monitor == null)
            {
                return;
            }

            VirtualMatrixMonitor.MonitorData data;

            data = null;
            int newX = 0;
            int newY = 0;
            int monitorMaxWidth = 0, monitorMaxHeight = 0;

            // All checks run only for a drag that began with a mouse-down on a monitor. Every
            // rejection puts the monitor back at its start position.
            if (m_bMonitorIsDragged)
            {
                // Indicate we finish dragging the monitor
                m_bMonitorIsDragged = false;

                // Validate monitor is within the drawing area
                if (m_CurrentMonitorLocation.X < 3 || m_CurrentMonitorLocation.Y < 3)
                {
                    m_CurrentMonitorLocation = m_InitialMonitorLocation;
                    monitor.Location = m_InitialMonitorLocation;
                    return;
                }

                // The cell size for the current monitor size drives the grid snapping below.
                GetMatchingCellsSize(ref monitorMaxWidth, ref monitorMaxHeight);

                if (m_bShowGrid)
                {
                    // Snapping uses cells with a 2-pixel gap, a 3-pixel margin and a 1-pixel
                    // inset. For example, with the display rectangle at X 0, a cell width of 100
                    // and X 250: column 250/102 = 2, so newX = 0+3+204+1 = 208.
                    int nCol = (m_CurrentMonitorLocation.X - DisplayRectangle.Location.X) / (monitorMaxWidth + 2);
                    int nRow = (m_CurrentMonitorLocation.Y - DisplayRectangle.Location.Y) / (monitorMaxHeight + 2);

                    newX = DisplayRectangle.Location.X + 3 + (nCol * (monitorMaxWidth + 2)) + 1;
                    newY = DisplayRectangle.Location.Y + 3 + (nRow * (monitorMaxHeight + 2)) + 1;
                    // A snapped position that would leave the monitor sticking out of the display
                    // rectangle is refused.
                    if (newX + monitor.Width > DisplayRectangle.Width || newY + monitor.Height > DisplayRectangle.Height)
                    {
                        monitor.Location = m_InitialMonitorLocation;
                        return;
                    }

                    if (newX + monitor.Width > 32767 || newY + monitor.Height > 32767)
                    {
                        monitor.Location = m_InitialMonitorLocation;
                        return;
                    }

                    // The wanted positin on the matrix
                    Point point = new Point(newX, newY);

                    monitor.Location = point;
                }

                // Validate the new location on the matrix is good
                foreach (VirtualMatrixMonitor pMonitor in m_aMonitorsList)
                {
                    if (monitor == pMonitor)
                        continue;

                    Rectangle rec = monitor.Bounds;
                    if (!monitor.IsMovePossible(pMonitor,rec))
                    {
                        monitor.Location = m_InitialMonitorLocation;
                        return;
                    }
                }

                // Raise the data modified event if the position changed
                data = monitor.Data;
                Point location = monitor.Location;
                // Save the new location on the object as a grid type
                newX = location.X - DisplayRectangle.Location.X;
                newY = location.Y - DisplayRectangle.Location.Y;
               
                Point pointLocation = new Point(newX, newY);
                data.layoutLocation = pointLocation;

                // The data-modified event is raised only when the stored location differs from
                // where the drag started.
                if (m_InitialMonitorLocation != data.layoutLocation)
                {
                    raise_OnDataHasBeenModifed();
                }
                    
            }

            // The flag is cleared on every exit path that gets this far, including a mouse-up with
            // no drag.
            m_bMonitorIsDragged = false;
        }
        private void OnMonitorKeyDown(object sender, KeyEventArgs e)
        {
            VirtualMatrixMonitor monitor = (VirtualMatrixMonitor)sender;

            // The Delete key removes the focused monitor through DeleteMonitor.
            if (monitor != null && e.KeyData == Keys.Delete )
            {
                DeleteMonitor(monitor);
            }
        }

        //Private Functions
        private void ModifyMonitorsLocationWithGrid()
        {
            int nMonitorMaxWidth = 0, nMonitorMaxHeight = 0;

            VirtualMatrixMonitor newMonitor = null;

            // The cell size is read once for the size set just before this call. Every replaced
            // monitor uses it.
            GetMatchingCellsSize(ref nMonitorMaxWidth, ref nMonitorMaxHeight);

            if( m_bShowGrid )
            {
                // Each recorded cell is matched to its monitor by device address, and that monitor
                // is rebuilt at the current size.
                foreach (MonitorCellLocation monLocation in m_aMonitorsCells)
                {
                    foreach (VirtualMatrixMonitor oneMonitor in m_aMonitorsList)
                    {
                        // First we find the requested monitor
                        if (oneMonitor.Data.devAddr.Equals(monLocation.devAddr ))
                        {
                                // Removing from the list ends this foreach's enumerator as valid,
                                // which is why the loop breaks right after the replacement.
                                m_aMonitorsList.Remove(oneMonitor);
                                Controls.Remove(oneMonitor);

                                // Now we create the new monitor to replace the old one
                                VirtualMatrixMonitor.MonitorData data  = oneMonitor.Data;
                                // The data is taken from the old monitor before it is disposed,
                                // and the replacement is built from it.
                                newMonitor = new VirtualMatrixMonitor(data, VirtualMatrixMonitor.MonitorType.Settings, m_eMonitorsSize, m_bDisplayMonitorName, m_bDisplayMonitor2ndId);
                                oneMonitor.Dispose();

                                newMonitor.MouseDown += OnMonitorMouseDown;
                                newMonitor.MouseMove += OnMonitorMouseMove;
                                newMonitor.MouseUp += OnMonitorMouseUp;

                                // We set it the new calculated location
                                int newX = DisplayRectangle.Location.X + 3 + monLocation.nCol * (nMonitorMaxWidth + 2) + 1;
                                int newY = DisplayRectangle.Location.Y + 3 + monLocation.nRow * (nMonitorMaxHeight + 2) + 1;
                                Point point = new Point(newX, newY);
                                newMonitor.Location = point;

                                // The layout location is saved relative to the display rectangle,
                                // matching what mouse-up stores.
                                Point monitorLocation = new Point(newX - DisplayRectangle.Location.X, newY - DisplayRectangle.Location.Y);
                                newMonitor.Data.layoutLocation = monitorLocation;

                                // Add new monitor to drawing area
                                AddMonitor(newMonitor);

                                // We break here as the monitor is found and we don't have more monitors wit the same address
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Deletes a monitor unless its state shows displays in use locally, then moves the
        /// deletion chain forward.
        /// </summary>
        private void ValidateMonitorStateAndDelete(VirtualMatrixMonitor pMonitor, CwsMonitorState pMonState)
        {
            if (pMonitor == null)
            {
                return;
            }

            // Returned states are only for existing matrix.
            if (pMonState != null && pMonState.aMonitorDisplays != null && pMonState.aMonitorDisplays.Length > 0)
            {
                for (int i = 0; i < pMonState.aMonitorDisplays.Length; ++i)
                {
                    // Any non-null display on a state marked as used locally blocks the deletion.
                    if (pMonState.aMonitorDisplays[i] != null && pMonState.bIsUsedLocaly)
                    {
                        string strOutput = StringTable.LoadFormattedString( "IDS_DELETE_MONITOR_STREAMS",  pMonitor.Data.monitorName);

                        string strCaption = StringTable.LoadString("IDS_VELLATRO_CAPTION");

                        // The warning is modeless, so it does not block the UI thread while remote
                        // replies arrive.
                        VelverioMsgBox.ShowModeless(strOutput, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, (uint)10000, this);

                        // Returning here also skips the queue step below, so the remaining queued
                        // monitors are not processed.
                        return;
                    }
                }

                // With no display in local use, the monitor is removed from the list and from
                // Controls, and subscribers are told.
                m_aMonitorsList.Remove(pMonitor);
                Controls.Remove(pMonitor);
                raise_OnMonitorDeleted(pMonitor);
            }
            else
            {
                // A null or empty state counts as free, so the monitor is removed the same way.
                m_aMonitorsList.Remove(pMonitor);
                Controls.Remove(pMonitor);
                raise_OnMonitorDeleted(pMonitor);
            }

            // See if there are more monitors to delete
            if (m_MonitorsToDelete.Count > 0)
            {
                // Dequeuing here is what carries DeleteAllMonitors forward, one monitor per
                // completed check.
                GetMonitorState(m_MonitorsToDelete.Dequeue());
            }
        }

        // Designer
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutSettingsControl));
            this.SuspendLayout();
            // 
            // LayoutSettingsControl
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LayoutSettingsControl";
            this.ResumeLayout(false);

        }

        Container components;
        /// <summary>
        /// The monitor limit checked by AddMonitor, where 0xFFFFFFFF means unlimited.
        /// </summary>
        uint m_nNumOfRestrictedMonitors;
        CwsSettings m_SettingsService;
        CwsVirtualMatrix m_CommandService;
        /// <summary>
        /// The lock key returned by the remote get-for-update call.
        /// </summary>
        int m_LockKey;
        bool m_bDraggedItemExists;
        bool m_bMonitorIsDragged;
        /// <summary>
        /// Chooses between the local command service and the remote delegates. Dispose reads it to
        /// decide whether to unregister the channel.
        /// </summary>
        bool m_bIsLocal;
        /// <summary>
        /// Holds the monitors still waiting for their state check during DeleteAllMonitors.
        /// </summary>
        Queue<VirtualMatrixMonitor> m_MonitorsToDelete;
        Point m_CurrentMonitorLocation;
        Point m_InitialMonitorLocation;
        /// <summary>
        /// The cursor position in screen coordinates at the last applied drag step.
        /// </summary>
        Point m_CurrentMousePosition;
        TcpClientChannel m_pTcpChannel;
        CqsRemoteDBSettingsManager m_pRemoteManager;
        RemoteGetForUpdateDelegate m_delegateGet;
        RemoteSetLayoutDelegate m_delegateSet;
        RemoteCancelMonitorsLayoutLock m_delegateCancel;
        RemoteGetMonitorState m_delegateGetMonitorState;

        string m_strUrl;

        /// <summary>
        /// Multicast delegate built by AssignDelegateForMonitorWasDropped and invoked by
        /// AddMonitor.
        /// </summary>
        CallbackMonitorWasDropped MonitorWasDroppedCallback;

        // Member Functions
        private delegate MQS_RESULT RemoteGetForUpdateDelegate(ref CwsMonitorSettings[] settings, ref int userKey);
        /// <summary>
        /// Signatures mirror the remote manager's methods, so the delegates can bind to its proxy
        /// and be run asynchronously.
        /// </summary>
        private delegate MQS_RESULT RemoteSetLayoutDelegate(CwsMonitorSettings[] settings, int key);
        private delegate MQS_RESULT RemoteCancelMonitorsLayoutLock(int key);
        private delegate MQS_RESULT RemoteGetMonitorState(MQS_DeviceAddressBuffer devAddress, ref CwsMonitorState monitorState);
        /// <summary>
        /// Matches the two-element argument arrays posted from OnRemoteGetMonitorState.
        /// </summary>
        private delegate void PostGetMonitorStateDelegate(VirtualMatrixMonitor pMonitor, CwsMonitorState pMonState);
    }
}
