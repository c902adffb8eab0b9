/*
 * A Windows Forms user control that hosts a site tree, a four-digit secondary-ID box and a
 * sort-and-display panel that slides in from above. Most public methods forward to the tree and
 * return null or do nothing when it is absent, while the tree's initialized, terminated and
 * request notifications flow back out through callback fields and events. Keyboard input arrives
 * through KeyEventHook: digits go into the ID box, and Return posts a deferred lookup. Two timers
 * slide the panel, the label and the tree one pixel per tick, and mouse movement once the panel is
 * fully shown starts the hide.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using LorraVel;
using WinFormEx;
using ApiWinFormsBase;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    ///     SiteGroup User Control which display Cluster tree view.
    /// </summary>
    public partial class SiteGroup : VelverioUserControl
    {
        private System.ComponentModel.Container components;

        /// <summary>
        /// Event of OnSiteGroupInitialized
        /// </summary>
        public OnSiteGroupInitialized OnSiteGroupInitializedCallback;
        /// <summary>
        /// Event of OnSiteGroupTerminated
        /// </summary>
        public OnSiteGroupTerminated OnSiteGroupTerminatedCallback;
        /// <summary>
        /// Event of OnSiteGroupItemSelected
        /// </summary>
        public OnSiteGroupItemSelected OnSiteGroupItemSelectedCallback;
        /// <summary>
        /// Callback of GetClusterDeviceStatus
        /// </summary>
        public delegateGetClusterDeviceStatus OnGetClusterDeviceStatusCallback;

        private ApiWinFormsBase.CqwSiteTree m_treeSiteGroup;
        // for SecondaryId Edit Box
        private VelverioShadeButton m_btnSortDisplay;
        private SecondaryIdEditBox m_txtSecondaryId;
        private Label label1;
        private SiteGroupSortAndDisplay m_pSortAndDisplayControl;
        private System.Windows.Forms.Timer m_pShowSortAndDisplayTimer;
        private System.Windows.Forms.Timer m_pHideSortAndDisplayTimer;

        // constructors
        unsafe public SiteGroup(CqRecorder* pRecorder,
            VelverioAttributes hAttributes)
            : base(hAttributes)
        {
            // The recorder pointer is only stored here; m_bInitialized stays false until the tree
            // reports initialization, and guards IsEmpty and the style handlers.
            m_pRecorder = pRecorder;
            m_bInitialized = false;         // false until Initialized
            m_nGetGroupRequestNum = 0;
            m_nGetGroupReplyNum = 0;
            // Set only after every step succeeds, so the finally block can tell whether
            // construction threw partway.
            bool bCtorCompleted = false;
            try
            {
                // Required by the Windows Form Designer
                InitializeComponent();
                
                // Gives label1 the same green-grey colour that InitializeComponent also applies,
                // so it shows as a border strip between the panel area and the tree.
                Color borderColor = Color.FromArgb(128, 145, 128);
                label1.BackColor = borderColor;
                m_pSortAndDisplayControl = new SiteGroupSortAndDisplay(hAttributes);
                m_pSortAndDisplayControl.MouseLeave += new System.EventHandler(this.OnSortAndDisplayMouseLeave);
                m_pSortAndDisplayControl.OnDisplayTypeChanged += new SiteGroupSortAndDisplay.DisplayTypeChangedEventHandler(OnChangeSortAndDisplay);
                // Starts the panel fully above the top edge (y = -Height), so it is hidden until
                // the show timer slides it down.
                Point newSortAndDisplayLocation = new Point(0, 0 - m_pSortAndDisplayControl.Height);
                m_pSortAndDisplayControl.Location = newSortAndDisplayLocation;
                this.Controls.Add(m_pSortAndDisplayControl);
                m_pShowSortAndDisplayTimer = new System.Windows.Forms.Timer();
                // Both timers tick every 5 ms and each tick moves the panel by one pixel, so a
                // 60-pixel panel needs about 60 ticks to open or close.
                m_pShowSortAndDisplayTimer.Interval = 5;
                m_pShowSortAndDisplayTimer.Tick += new System.EventHandler(OnShowSortAndDisplayTick);
                m_pHideSortAndDisplayTimer = new System.Windows.Forms.Timer();
                m_pHideSortAndDisplayTimer.Interval = 5;
                m_pHideSortAndDisplayTimer.Tick += new System.EventHandler(OnHideSortAndDisplayTick);
                // Mouse movement over the label, the tree or the control itself is what starts
                // hiding an open panel.
                label1.MouseMove += new System.Windows.Forms.MouseEventHandler(OnRelatedControlMouseMove);
                m_treeSiteGroup.MouseMove += new System.Windows.Forms.MouseEventHandler(OnRelatedControlMouseMove);
                m_treeSiteGroup.OnSiteTreeInitialized += OnTreeGroupsInitialized;
                m_treeSiteGroup.OnSiteTreeTerminated += OnTreeGroupsTerminated;
                this.MouseMove += new System.Windows.Forms.MouseEventHandler(OnRelatedControlMouseMove);
                // for SecondaryId Edit Box
                m_txtSecondaryId.Mask = "0000";
                // A space prompt character makes the four "0000" digit positions show as blank
                // instead of underscores.
                m_txtSecondaryId.PromptChar = ' ';
                Color txtSecondaryIdEditBoxBackColor = Color.White;
                m_txtSecondaryId.BackColor = txtSecondaryIdEditBoxBackColor;
                Color txtSecondaryIdEditBoxForeColor = Color.Black;
                m_txtSecondaryId.ForeColor = txtSecondaryIdEditBoxForeColor;
                bCtorCompleted = true;
            }
            finally
            {
                // If construction threw, the base part is disposed before the exception
                // propagates, so a half-built control does not keep its resources.
                if (!bCtorCompleted)
                {
                    base.Dispose(true);
                }
            }
        }

        protected override
        void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool disposing)
        {
            // Both branches run the same cleanup of components and the tree; the flag only changes
            // what is passed on to the base Dispose, which the finally blocks reach even if
            // cleanup throws.
            if (disposing)
            {
                try
                {
                    DisposeResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    DisposeUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void DisposeResources()
        {
            DisposeUnmanagedResources();
        }

        /// <summary>
        /// Null checks allow this to run when construction failed before InitializeComponent
        /// created the tree.
        /// </summary>
        private void DisposeUnmanagedResources()
        {
            if (components != null)
            {
                components.Dispose();
            }
            if (m_treeSiteGroup != null)
            {
                m_treeSiteGroup.Dispose();
            }
        }

        #region interfaces

        unsafe public event QuickPlaybackRequestEventHandler OnQuickPlaybackRequest;
        unsafe protected void raise_OnQuickPlaybackRequest(CxTreeItem* value0, int value1)
        {
            // The handler list is copied to a local first, so an unsubscribe between the null
            // check and the call cannot leave a null delegate to invoke.
            QuickPlaybackRequestEventHandler ev = null;
            ev = this.OnQuickPlaybackRequest;
            if (ev != null)
            {
                ev(value0, value1);
            }
        }

        unsafe public event EdgePlaybackRequestEventHandler OnEdgePlaybackRequest;
        unsafe protected void raise_OnEdgePlaybackRequest(CqwSiteTree value0, CxTreeItem* value1)
        {
            EdgePlaybackRequestEventHandler ev = null;
            ev = this.OnEdgePlaybackRequest;
            if (ev != null)
            {
                ev(value0, value1);
            }
        }

        unsafe public event CameraPreviewRequestEventHandler OnCameraPreviewRequest;
        unsafe protected void raise_OnCameraPreviewRequest(CxTreeItem* value0, IntPtr value1)
        {
            CameraPreviewRequestEventHandler ev = null;
            ev = this.OnCameraPreviewRequest;
            if (ev != null)
            {
                ev(value0, value1);
            }
        }
        #endregion

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool InitializeGroupTree()
        {
            bool bOk;

            // Returns the tree's own result, so false means the tree could not build its groups.
            bOk = CreateGroupsTree();
            return bOk;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool TerminateGroupTree()
        {
            bool bOk;

            // Always reports success; any later termination result comes through
            // OnTreeGroupsTerminated.
            m_treeSiteGroup.Terminate();
            bOk = true;

            return bOk;
        }

        /// <summary>
        /// Stored on the tree rather than here, so the tree's drag feedback and this property
        /// always agree.
        /// </summary>
        public Cursor CameraCursor
        {
            set
            {
                m_treeSiteGroup.CameraCursor = value;
            }
            get
            {
                Cursor pCursor = m_treeSiteGroup.CameraCursor;

                return pCursor;
            }
        }

        /// <summary>
        /// Returns true only when the key was consumed here. While hidden nothing is taken; Return
        /// is left for other handlers as well.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool KeyEventHook(bool bKeyDownReturn, uint nChar, int iRepeatCount)
        {
            bool bHandled;

            if (!Visible)
            {
                bHandled = false;
            }
            else if (bKeyDownReturn)
            {
                // Only the first press of a held Return triggers a lookup. BeginInvoke defers it
                // until the current key message has been processed.
                if (iRepeatCount == 1)
                {
                    this.BeginInvoke(new PostInternalEventKeyDownReturn(OnKeyDownReturn));
                }
                bHandled = false;
            }
            else if (m_txtSecondaryId.Focused)
            {
                bHandled = false;
            }
            else if (nChar < 0x30 || nChar > 0x39)
            {
                bHandled = false;
            }
            else
            {
                int iCursorPos;

                // Replaces any previous entry with the typed digit and puts the caret after it, so
                // later keys extend the ID. For example, nChar 0x35 gives text "5" with the caret
                // at 1.
                m_txtSecondaryId.Text = new string(System.Convert.ToChar(nChar), 1);
                iCursorPos = m_txtSecondaryId.Text.Length;
                m_txtSecondaryId.Select(iCursorPos, 0);
                m_txtSecondaryId.Focus();
                bHandled = true;
            }

            return bHandled;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool IsEmpty()
        {
            bool bEmpty;

            // Before initialization the control reports "not empty", so callers do not treat a
            // tree that is still loading as having no items.
            if (!m_bInitialized)
            {
                bEmpty = false;
            }
            else
            {
                bool bTreeEmpty = m_treeSiteGroup.IsEmpty();
                bEmpty = bTreeEmpty;
            }
            return bEmpty;
        }

        unsafe public CxTreeItem*
            GetNextItemInSearch(string sSearchCriteria,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            bool bForceReset)
        {
            CxTreeItem* pRet;

            if (m_treeSiteGroup != null)
            {
                // bForceReset is passed through so the tree can restart its search instead of
                // continuing from the last match.
                pRet = (CxTreeItem*)(m_treeSiteGroup.GetNextItemInSearch(sSearchCriteria, bForceReset));
            }
            else
            {
                pRet = null;
            }

            return pRet;
        }

        unsafe public CxTreeItem* GetPrevItemInSearch()
        {
            CxTreeItem* pRet;

            if (m_treeSiteGroup != null)
            {
                pRet = (CxTreeItem*)(m_treeSiteGroup.GetPrevItemInSearch());
            }
            else
            {
                pRet = null;
            }

            return pRet;
        }

        public System.Collections.Generic.List<IntPtr> Search(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string sSearchCriteria)
        {
            System.Collections.Generic.List<IntPtr> vtFoundItems;
            if (m_treeSiteGroup != null)
            {
                // Returns the tree's list of native item pointers as they are; null means there is
                // no tree, not an empty result.
                vtFoundItems = m_treeSiteGroup.Search(sSearchCriteria);
            }
            else
            {
                vtFoundItems = null;
            }
            return vtFoundItems;
        }

        unsafe public CxTreeItem* GetTreeRootItem()
        {
            CxTreeItem* pRet;

            if (m_treeSiteGroup != null)
            {
                pRet = (CxTreeItem*)(m_treeSiteGroup.GetTreeRootItem());
            }
            else
            {
                pRet = null;
            }

            return pRet;
        }

        public void ResetSelection()
        {
            if (m_treeSiteGroup != null)
            {
                m_treeSiteGroup.ResetSelection();
            }
        }

        public CqwSiteTree GetTree()
        {
            CqwSiteTree pTreeRet;

            pTreeRet = m_treeSiteGroup;

            return pTreeRet;
        }

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = null;

            resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteGroup));
            this.m_txtSecondaryId = new SecondaryIdEditBox();
            this.m_treeSiteGroup = new ApiWinFormsBase.CqwSiteTree();
            this.label1 = new System.Windows.Forms.Label();
            this.m_btnSortDisplay = new VelverioShadeButton(m_hAttributes);
            this.SuspendLayout();
            // 
            // m_txtSecondaryId
            // 
            resources.ApplyResources(this.m_txtSecondaryId, "m_txtSecondaryId");
            this.m_txtSecondaryId.Name = "m_txtSecondaryId";
            // 
            // m_treeSiteGroup
            // 
            this.m_treeSiteGroup.AllowDrop = true;
            resources.ApplyResources(this.m_treeSiteGroup, "m_treeSiteGroup");
            this.m_treeSiteGroup.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_treeSiteGroup.CameraCursor = null;
            this.m_treeSiteGroup.Name = "m_treeSiteGroup";
            this.m_treeSiteGroup.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.OnTreeGiveFeedback);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            Color labelBackColor = Color.FromArgb(128, 145, 128);
            label1.BackColor = labelBackColor;
            this.label1.Name = "label1";
            // 
            // m_btnSortDisplay
            //
            resources.ApplyResources(this.m_btnSortDisplay, "m_btnSortDisplay");
            this.m_btnSortDisplay.Name = "m_btnSortDisplay";
            this.m_btnSortDisplay.UseVisualStyleBackColor = true;
            this.m_btnSortDisplay.Click += new System.EventHandler(this.m_btnSortDisplay_Click);
            // 
            // SiteGroup
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_txtSecondaryId);
            this.Controls.Add(this.m_treeSiteGroup);
            this.Controls.Add(this.m_btnSortDisplay);
            this.Name = "SiteGroup";
            this.Load += new System.EventHandler(SiteGroup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        void SiteGroup_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Handle the user clicking the display style buttons
        /// </summary>
        void OnDisplayStyleSelectionChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Looks up the entered ID, then clears the box for the next entry.
        /// </summary>
        void SecondaryIdGo_Click(object sender, System.EventArgs e)
        {
            SecondaryIdGo();
            m_txtSecondaryId.Text = "";
        }

        void m_rdName_CheckedChanged(object sender, System.EventArgs e)
        {
            // Changes of the radio buttons during setup are ignored; afterwards each button
            // applies its own display style.
            if (!m_bInitialized)
            {
                return;
            }
            OnChangeSortAndDisplay(CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_NAME);
        }

        void m_rdID_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_bInitialized)
            {
                return;
            }
            OnChangeSortAndDisplay(CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_ID);
        }

        void m_rdNameID_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_bInitialized)
            {
                return;
            }
            OnChangeSortAndDisplay(CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_NAME_ID);
        }

        void m_rdIDName_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_bInitialized)
            {
                return;
            }
            OnChangeSortAndDisplay(CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_ID_NAME);
        }

        /// <summary>
        /// Cancels a hide in progress and starts sliding the panel down from its current position.
        /// </summary>
        void m_btnSortDisplay_Click(object sender, System.EventArgs e)
        {
            if (m_pHideSortAndDisplayTimer != null)
            {
                m_pHideSortAndDisplayTimer.Stop();
            }
            if (m_pShowSortAndDisplayTimer != null)
            {
                m_pShowSortAndDisplayTimer.Start();
            }
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool CreateGroupsTree()
        {
            bool bOk;

            bOk = m_treeSiteGroup.InitializeGroupsTree();
            return bOk;
        }

        unsafe void OnTreeGroupsTerminated(CqwSiteTree pSiteTree,
            LorraVel.ManagedUtil.MQS_RESULT eResult)
        {
            // Cleared so IsEmpty and the style handlers behave as if uninitialized until the tree
            // reports initialization again.
            m_bInitialized = false; // false until ReInitialized
            if (OnSiteGroupTerminatedCallback != null)
            {
                // Call external interface with converted parameters
                IntPtr ptr = (IntPtr)0;
                OnSiteGroupTerminatedCallback(ptr, eResult);
            }
        }

        void OnTreeGroupsItemReloading(ApiWinFormsBase.CqwSiteTree pSiteTree)
        {
            string sMsg = null;
            string sCaption = null;

            // The tree is rebuilding, so the control counts as uninitialized until it is ready
            // again.
            m_bInitialized = false;

            if (this.Visible)
            {
                sMsg = StringTable.LoadString("IDS_GROUP_TREE_RELOAD");
                sCaption = StringTable.LoadString("IDS_VELLATRO_CAPTION");
                // The message is shown modeless and owned by this control, so reloading continues
                // without waiting for the user; it is skipped while the control is hidden.
                VelverioMsgBox.ShowModeless(sMsg, sCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, 10000, this);
            }
        }

        /// <summary>
        /// These three handlers pass tree requests on unchanged through this control's own events.
        /// </summary>
        unsafe void OnTreeQuickPlaybackRequest(CxTreeItem* pDeviceItem, int nTime)
        {
            raise_OnQuickPlaybackRequest(pDeviceItem, nTime);
        }

        unsafe void OnTreeCameraPreviewRequest(CxTreeItem* pDeviceItem, IntPtr ptrNotUsed)
        {
            raise_OnCameraPreviewRequest(pDeviceItem, ptrNotUsed);
        }

        unsafe void OnTreeEdgePlaybackRequest(CqwSiteTree pSiteTree, CxTreeItem* pDeviceItem)
        {
            raise_OnEdgePlaybackRequest(pSiteTree, pDeviceItem);
        }

        /// <summary>
        /// Runs from the BeginInvoke in KeyEventHook; like the Go button it looks up the ID and
        /// then clears the box.
        /// </summary>
        void OnKeyDownReturn()
        {
            SecondaryIdGo();
            m_txtSecondaryId.Text = "";
        }

        void OnShowSortAndDisplayTick(object sender, System.EventArgs e)
        {
            // The slide ends when the panel's top reaches the control's top edge.
            if (m_pSortAndDisplayControl.Top >= 0)
            {
                m_pShowSortAndDisplayTimer.Stop();
            }
            else
            {
                m_pSortAndDisplayControl.Top += 1;

                // once the panel reaches label1, push label1 and the tree down with it
                if (m_pSortAndDisplayControl.Bottom == label1.Top)
                {
                    label1.Top += 1;
                    m_treeSiteGroup.Top += 1;
                    m_treeSiteGroup.Height -= 1;
                }
            }
            // Keeps the panel drawn above the label and the tree it overlaps while sliding.
            m_pSortAndDisplayControl.BringToFront();
        }

        void OnHideSortAndDisplayTick(object sender, System.EventArgs e)
        {
            // Hiding ends once the panel is completely above the top edge.
            if (m_pSortAndDisplayControl.Bottom <= 0)
            {
                m_pHideSortAndDisplayTimer.Stop();
            }
            else
            {
                m_pSortAndDisplayControl.Top -= 1;

                // move label1 and the tree back up until they reach the sort button
                if (label1.Top - (m_btnSortDisplay.Bottom) > 2)
                {
                    label1.Top -= 1;
                    m_treeSiteGroup.Top -= 1;
                    m_treeSiteGroup.Height += 1;
                }
            }
        }

        void OnSortAndDisplayMouseLeave(object sender, System.EventArgs e)
        {
        }

        void OnRelatedControlMouseMove(object sender, MouseEventArgs e)
        {
            // The hide starts only when the panel is fully shown (Top == 0) and not still sliding
            // in, so a mouse move during the show cannot reverse it.
            if (m_pSortAndDisplayControl != null && m_pSortAndDisplayControl.Top == 0 && !m_pShowSortAndDisplayTimer.Enabled && m_pHideSortAndDisplayTimer != null)
            {
                m_pHideSortAndDisplayTimer.Start();
            }
        }

        protected void OnTreeGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // When the tree has set a non-arrow cursor for a drag, turning off the default drag
            // cursors keeps that cursor on screen.
            if (m_treeSiteGroup.Cursor != Cursors.Arrow)
            {
                e.UseDefaultCursors = false;
            }
        }

        protected override unsafe void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case 0x1398:
                    // just pass it on to our parent. We don't handle it
                    IntPtr pParentHandle;
                    int iMsgResult;
                    IntPtr ptrPResult;

                    // This message is not handled here. It is sent to the parent window, and the
                    // parent's result becomes this message's result.
                    pParentHandle = Win32Util.GetParent(this.Handle);
                    // With no parent the message is dropped; it is not passed to base.WndProc.
                    if (pParentHandle.ToPointer() != null)
                    {
                        System.IntPtr lParam = m.LParam;
                        System.IntPtr wParam = m.WParam;
                        iMsgResult = (int)Win32Util.SendMessage(pParentHandle, (int)0x1398, wParam, lParam);
                        ptrPResult = (IntPtr)iMsgResult;
                        m.Result = ptrPResult;
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Focusing the ID box when shown means typed digits go straight into it.
            if (Visible)
            {
                m_txtSecondaryId.Focus();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Same condition as OnRelatedControlMouseMove: leaving the control closes a fully
            // shown panel.
            if (m_pSortAndDisplayControl != null && m_pSortAndDisplayControl.Top == 0 && !m_pShowSortAndDisplayTimer.Enabled && m_pHideSortAndDisplayTimer != null)
            {
                m_pHideSortAndDisplayTimer.Start();
            }
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);
            // Same cursor rule as OnTreeGiveFeedback, applied to drag feedback raised on the
            // control itself.
            if (m_treeSiteGroup.Cursor != Cursors.Arrow)
            {
                e.UseDefaultCursors = false;
            }
        }

        // private implementation data
        unsafe private CqRecorder* m_pRecorder;
        /// <summary>
        /// Request and reply counters, set to zero in the constructor.
        /// </summary>
        private bool m_bInitialized;
        private int m_nGetGroupRequestNum;
        private int m_nGetGroupReplyNum;

        /// <summary>
        /// A masked ID box that ignores right mouse button messages.
        /// </summary>
        private class SecondaryIdEditBox : System.Windows.Forms.MaskedTextBox
        {
            public SecondaryIdEditBox()
            {
            }

            private void DisposeManagedResources()
            {
            }

            protected override
            void WndProc([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            ref System.Windows.Forms.Message m)
            {
                switch (m.Msg)
                {
                    // Right button down and up are swallowed, so the default right-click handling
                    // of the box never runs.
                    case 0x204: // WM_RBUTTONDOWN
                        break;
                    case 0x205: // WM_RBUTTONUP
                        break;
                    default:
                        base.WndProc(ref m);
                        break;
                }
                return;
            }

            protected override
            void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            bool disposing)
            {
                // Managed cleanup runs first; the finally block still disposes the base box if it
                // throws.
                if (disposing)
                {
                    try
                    {
                        DisposeManagedResources();
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                else
                {
                    base.Dispose(false);
                }
            }
        }

        /// <summary>
        /// Handlers receive native tree item pointers, so subscribers must be in an unsafe context.
        /// </summary>
        unsafe public delegate void QuickPlaybackRequestEventHandler(CxTreeItem* pDeviceItem, int nTime);
        unsafe public delegate void CameraPreviewRequestEventHandler(CxTreeItem* pDeviceItem, IntPtr ptrNotUsed);
        unsafe public delegate void EdgePlaybackRequestEventHandler(CqwSiteTree pSiteTree, CxTreeItem* pItem);

        public delegate void OnSiteGroupInitialized(IntPtr pNotUsed, LorraVel.ManagedUtil.MQS_RESULT eResult);
        /// <summary>
        /// The IntPtr argument carries no data; OnTreeGroupsTerminated passes zero.
        /// </summary>
        public delegate void OnSiteGroupTerminated(IntPtr pNotUsed, LorraVel.ManagedUtil.MQS_RESULT eResult);
        /// <summary>
        /// Hands the selected device's address and its device and site names to the handler as
        /// native pointers to sbyte text.
        /// </summary>
        unsafe public delegate void OnSiteGroupItemSelected(s_QS_DeviceAddress* pDevAddr,
            sbyte* szDevName,
            sbyte* szSiteName,
            IntPtr pNotUsed);
        /// <summary>
        /// Gives the handler a device address together with a status structure to fill in for that
        /// device.
        /// </summary>
        unsafe public delegate void delegateGetClusterDeviceStatus(s_QS_DeviceAddress* pDevAddr, CqxClusterDeviceItem.SClusterDeviceStatus* pClusterDeviceStatus);

        /// <summary>
        /// Signature for the Return lookup that KeyEventHook posts with BeginInvoke.
        /// </summary>
        private delegate void PostInternalEventKeyDownReturn();
    }
}
