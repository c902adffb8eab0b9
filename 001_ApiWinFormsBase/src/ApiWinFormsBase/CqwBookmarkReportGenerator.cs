/*
 * A user control for building bookmark search queries from three inputs: a time range, field
 * conditions entered in a dialog designer, and a free-text box. The time range comes from two
 * radio-button groups with date and time pickers. Clicking Generate turns the time bounds and the
 * designer's input controls into a query string, stores it in m_strQuery and raises OnNewQuery.
 * The control also implements the bookmark database callback interface. A deactivate reply is
 * posted to the UI thread and surfaced as OnDeactivate, and OnPostActivate loads the database
 * field list into the designer before raising OnActivate. Native pointers held here are released
 * only by Dispose(true).
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using WinFormEx;

namespace ApiWinFormsBase
{
    public partial class CqwBookmarkReportGenerator : VelverioUserControl, CqxBookmarkDatabase.IBookmarkDatabase
    {
        /// <summary>
        /// Disposed at the end of DisposeNative when it is not null.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.GroupBox m_grpTimeFilter;
        private System.Windows.Forms.GroupBox m_grpEndTime;
        private System.Windows.Forms.RadioButton m_RadioLastBookmark;
        private System.Windows.Forms.DateTimePicker m_PickerEndTime;
        private System.Windows.Forms.DateTimePicker m_PickerEndDate;
        private System.Windows.Forms.RadioButton m_RadioEndTime;
        private System.Windows.Forms.GroupBox m_grpStartTime;
        private System.Windows.Forms.RadioButton m_RadioFirstBookmark;
        private System.Windows.Forms.DateTimePicker m_PickerStartTime;
        private System.Windows.Forms.DateTimePicker m_PickerStartDate;
        private System.Windows.Forms.RadioButton m_RadioStartTime;
        private System.Windows.Forms.GroupBox m_grpFreeTextSearch;
        private System.Windows.Forms.TextBox m_txtFreeSearch;

        /// <summary>
        /// Holds the field input controls that GetDisplayedFields and OnButtonGenerate read.
        /// </summary>
        private CqwBookmarkDialogDesigner m_DialogDesigner;
        private VelverioShadeButton m_btnGenerate;

        /// <summary>
        /// Supplied by the creator and never freed here; DisposeNative uses it only as the context
        /// for FreeMoreInfo.
        /// </summary>
        private unsafe CqRecorder* m_pRecorder;
        /// <summary>
        /// Freed with DeleteBookmarkDatabase in DisposeNative, then set to null so a second dispose
        /// skips it.
        /// </summary>
        private unsafe CqxBookmarkDatabase* m_pCqxBookmarkDatabase;

        /// <summary>
        /// Passed to OnActivate subscribers as is, possibly null. It is released through the
        /// recorder in DisposeNative.
        /// </summary>
        private unsafe s_QS_MoreInfoGetBookmarkDatabaseConfiguration* m_pMoreInfoGetBookmarkDatabaseConfiguration;
        /// <summary>
        /// Handed to the designer by OnPostActivate, but only when activation succeeds.
        /// </summary>
        private List<BookmarkDbField> m_ListDbFields;

#region Construction/Destruction
        public unsafe CqwBookmarkReportGenerator( CqRecorder* pRecorder, VelverioAttributes hAttributes )
            : base( hAttributes )
        {
            // The native pointers start as null so that DisposeNative skips anything not yet
            // created.
            m_pRecorder = pRecorder;
            m_pCqxBookmarkDatabase = null;
            m_pMoreInfoGetBookmarkDatabaseConfiguration = null;
            m_ListDbFields = null;
            // This flag becomes true only after every setup step has run. If any step throws, the
            // finally block disposes the base before the exception leaves the constructor, so no
            // half-built control is left behind.
            bool IsInitialized = false;
            try
            {
                InitializeComponent();
                // These settings run after InitializeComponent on purpose, because they override
                // the designer's values there (EnableInputText false, AllowControlsSelection
                // true).
                m_DialogDesigner.EnableInputText = true;
                m_DialogDesigner.AllowControlsSelection = false;
                m_DialogDesigner.OperatorBetweenInputControls = "And";
                VelverioMultiByteTextBoxConverter.Register( this );
                IsInitialized = true;
            }
            finally
            {
                if (!IsInitialized)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The attribute lets the finally below still run, and the base still be disposed, if
        /// native cleanup raises a corrupted-state exception.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose( bool disposing )
        {
            // Native resources are released only on an explicit Dispose(true). The finalizer path
            // (false) calls only the base.
            if( disposing)
            {
                try
                {
                    DisposeNative();
                }
                finally
                {
                    base.Dispose( disposing );
                }
            }
            else
            {
                base.Dispose( disposing );
            }
        }

        /// <summary>
        /// Releases the database first, then the configuration block through the recorder, then the
        /// components. Each pointer is nulled after release so repeated calls do nothing.
        /// </summary>
        unsafe void DisposeNative()
        {
            if ( m_pCqxBookmarkDatabase != null )
            {
                ApiBookmarkDatabase.DeleteBookmarkDatabase( m_pCqxBookmarkDatabase );
                m_pCqxBookmarkDatabase = null;
            }
            if ( m_pMoreInfoGetBookmarkDatabaseConfiguration != null )
            {
                ApiRecorderCommands.FreeMoreInfo(m_pRecorder, 8060u, m_pMoreInfoGetBookmarkDatabaseConfiguration );
                m_pMoreInfoGetBookmarkDatabaseConfiguration = null;
            }

            if ( components != null )
            {
                components.Dispose();
            }
        }
#endregion

        /// <summary>
        /// The reply may arrive on another thread. BeginInvoke posts OnPostDeactivate to the
        /// control's thread, which requires the window handle to exist, so OnDeactivate subscribers
        /// run on the UI thread.
        /// </summary>
        public virtual void OnReplyDeactivateBookmarkDatabase( e_CQ_RESULT result )
        {
            Object[] parameters = new Object[1];
            parameters[0] = result;
            BeginInvoke( new ResultDelegate( OnPostDeactivate ), parameters );
        }

        /// <summary>
        /// Returns only the result of starting the request; completion is reported later through
        /// OnReplyDeactivateBookmarkDatabase.
        /// </summary>
        public unsafe e_CQ_RESULT Deactivate()
        {
            e_CQ_RESULT res = ApiBookmarkDatabase.DeactivateBookmarkDatabase( m_pCqxBookmarkDatabase );
            return res;
        }

        /// <summary>
        /// These replies satisfy the interface with empty bodies; a derived class must override any
        /// reply it needs, otherwise the reply is dropped.
        /// </summary>
        public virtual void OnReplySetBookmarkDatabaseConfiguration( e_CQ_RESULT eResult ) { }
        public virtual void OnReplyDeleteBookmarks( e_CQ_RESULT eResult ) { }
        public virtual unsafe void OnReplyAddBookmark( e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark ) { }
        public virtual void OnReplyModifyBookmarks( e_CQ_RESULT eResult ) { }
        public virtual unsafe void OnReplyGetCurrentBitmap( e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfoGetCurrentBitmap ) { }
        public virtual unsafe void OnReplyGetBookmarkList( e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfBookmarks* pMoreinfoGetListOfBookmarks ) { }
        public virtual unsafe void OnReplyGetBookmarkCurrentFields( e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields ) { }
        public virtual void OnReplyBackupBookmarksDB( e_CQ_RESULT eResult ) { }
        public virtual void OnReplyRestoreBookmarksDB( e_CQ_RESULT eResult ) { }
        public virtual unsafe void OnReplyIsBookmarkDbAccessible( e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible ) { }

        public unsafe delegate void ActivatedEventHandler( e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo );
        public event ActivatedEventHandler OnActivate;
        protected unsafe void raise_OnActivate( e_CQ_RESULT v0, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* v1 )
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            ActivatedEventHandler copy = OnActivate;
            if ( copy != null ) copy( v0, v1 );
        }
        public event ResultDelegateWithPtr OnDeactivate;
        protected void raise_OnDeactivate( e_CQ_RESULT v0, IntPtr v1 )
        {
            ResultDelegateWithPtr copy = OnDeactivate;
            if ( copy != null ) copy( v0, v1 );
        }

        public List<VelverioInputControl> GetDisplayedFields()
        {
            List<VelverioInputControl> ListControls = m_DialogDesigner.GetInputControls( );
            return ListControls;
        }

        /// <summary>
        /// This text does not go into the query built by OnButtonGenerate; callers read it
        /// separately.
        /// </summary>
        public string GetFreeTextInput()
        {
            string strFreeText = m_txtFreeSearch.Text;
            return strFreeText;
        }

        public event QueryDelegate OnNewQuery;
        protected void raise_OnNewQuery( object v0, IntPtr v1 )
        {
            QueryDelegate copy = OnNewQuery;
            if ( copy != null ) copy( v0, v1 );
        }

        /// <summary>
        /// A bound is set only when its explicit-time radio button is checked. Otherwise it stays
        /// null, as with the default first-bookmark and last-bookmark options. For example,
        /// checking only the end-time radio sends a null start and the picked end time.
        /// </summary>
        private void OnButtonGenerate( Object sender, System.EventArgs e )
        {
            ValueType startTime = null;
            ValueType endTime = null;

            List<VelverioInputControl> ListControls = m_DialogDesigner.GetInputControls( );

            if ( m_RadioStartTime.Checked )
            {
                startTime = GetStartTime( );
            }

            if ( m_RadioEndTime.Checked )
            {
                endTime =  GetEndTime( );
            }

            // The query is stored before the event is raised, so handlers can read it; the event
            // itself carries no data, only a zero pointer.
            m_strQuery = CqwBookmarkUtil.GenerateXQuery( startTime, endTime, ListControls, 300, "LocalTime" );
            IntPtr pZero = new IntPtr( 0 );
            raise_OnNewQuery( this, pZero );
        }

        /// <summary>
        /// On failure the designer keeps its previous fields, but OnActivate is still raised with
        /// the result so subscribers see the failure.
        /// </summary>
        private unsafe void OnPostActivate( e_CQ_RESULT eResult )
        {
            if ( eResult == e_CQ_RESULT.eCQ_SUCCEED )
            {
                m_DialogDesigner.SetDbFields( m_ListDbFields );
            }
            raise_OnActivate( eResult, m_pMoreInfoGetBookmarkDatabaseConfiguration );
        }

        private void OnPostDeactivate( e_CQ_RESULT eResult )
        {
            IntPtr pZero = new IntPtr(0);
            raise_OnDeactivate(eResult, pZero);
        }

        /// <summary>
        /// In the initial state, both the first-bookmark and last-bookmark radios are checked, so
        /// no time bounds apply until the user switches to explicit times. Sizes and positions come
        /// from the resource file through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarkReportGenerator));
            this.m_grpTimeFilter = new System.Windows.Forms.GroupBox();
            this.m_grpEndTime = new System.Windows.Forms.GroupBox();
            this.m_RadioLastBookmark = new System.Windows.Forms.RadioButton();
            this.m_PickerEndTime = new System.Windows.Forms.DateTimePicker();
            this.m_PickerEndDate = new System.Windows.Forms.DateTimePicker();
            this.m_RadioEndTime = new System.Windows.Forms.RadioButton();
            this.m_grpStartTime = new System.Windows.Forms.GroupBox();
            this.m_RadioFirstBookmark = new System.Windows.Forms.RadioButton();
            this.m_PickerStartTime = new System.Windows.Forms.DateTimePicker();
            this.m_PickerStartDate = new System.Windows.Forms.DateTimePicker();
            this.m_RadioStartTime = new System.Windows.Forms.RadioButton();
            this.m_DialogDesigner = new CqwBookmarkDialogDesigner();
            this.m_btnGenerate = new WinFormEx.VelverioShadeButton();
            this.m_grpFreeTextSearch = new System.Windows.Forms.GroupBox();
            this.m_txtFreeSearch = new System.Windows.Forms.TextBox();
            this.m_grpTimeFilter.SuspendLayout();
            this.m_grpEndTime.SuspendLayout();
            this.m_grpStartTime.SuspendLayout();
            this.m_grpFreeTextSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpTimeFilter
            // 
            this.m_grpTimeFilter.Controls.Add(this.m_grpEndTime);
            this.m_grpTimeFilter.Controls.Add(this.m_grpStartTime);
            this.m_grpTimeFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_grpTimeFilter, "m_grpTimeFilter");
            this.m_grpTimeFilter.Name = "m_grpTimeFilter";
            this.m_grpTimeFilter.TabStop = false;
            // 
            // m_grpEndTime
            // 
            this.m_grpEndTime.Controls.Add(this.m_RadioLastBookmark);
            this.m_grpEndTime.Controls.Add(this.m_PickerEndTime);
            this.m_grpEndTime.Controls.Add(this.m_PickerEndDate);
            this.m_grpEndTime.Controls.Add(this.m_RadioEndTime);
            this.m_grpEndTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_grpEndTime, "m_grpEndTime");
            this.m_grpEndTime.Name = "m_grpEndTime";
            this.m_grpEndTime.TabStop = false;
            // 
            // m_RadioLastBookmark
            // 
            resources.ApplyResources(this.m_RadioLastBookmark, "m_RadioLastBookmark");
            this.m_RadioLastBookmark.Checked = true;
            this.m_RadioLastBookmark.Name = "m_RadioLastBookmark";
            this.m_RadioLastBookmark.TabStop = true;
            this.m_RadioLastBookmark.UseVisualStyleBackColor = true;
            this.m_RadioLastBookmark.CheckedChanged += new System.EventHandler(this.OnCheckLastBookmark);
            // 
            // m_PickerEndTime
            // 
            resources.ApplyResources(this.m_PickerEndTime, "m_PickerEndTime");
            this.m_PickerEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_PickerEndTime.Name = "m_PickerEndTime";
            this.m_PickerEndTime.ShowUpDown = true;
            // 
            // m_PickerEndDate
            // 
            resources.ApplyResources(this.m_PickerEndDate, "m_PickerEndDate");
            this.m_PickerEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_PickerEndDate.Name = "m_PickerEndDate";
            // 
            // m_RadioEndTime
            // 
            resources.ApplyResources(this.m_RadioEndTime, "m_RadioEndTime");
            this.m_RadioEndTime.Name = "m_RadioEndTime";
            this.m_RadioEndTime.UseVisualStyleBackColor = true;
            this.m_RadioEndTime.CheckedChanged += new System.EventHandler(this.OnCheckToTime);
            // 
            // m_grpStartTime
            // 
            this.m_grpStartTime.Controls.Add(this.m_RadioFirstBookmark);
            this.m_grpStartTime.Controls.Add(this.m_PickerStartTime);
            this.m_grpStartTime.Controls.Add(this.m_PickerStartDate);
            this.m_grpStartTime.Controls.Add(this.m_RadioStartTime);
            this.m_grpStartTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_grpStartTime.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.m_grpStartTime, "m_grpStartTime");
            this.m_grpStartTime.Name = "m_grpStartTime";
            this.m_grpStartTime.TabStop = false;
            // 
            // m_RadioFirstBookmark
            // 
            resources.ApplyResources(this.m_RadioFirstBookmark, "m_RadioFirstBookmark");
            this.m_RadioFirstBookmark.Checked = true;
            this.m_RadioFirstBookmark.Name = "m_RadioFirstBookmark";
            this.m_RadioFirstBookmark.TabStop = true;
            this.m_RadioFirstBookmark.UseVisualStyleBackColor = true;
            this.m_RadioFirstBookmark.CheckedChanged += new System.EventHandler(this.OnCheckFirstBookmark);
            // 
            // m_PickerStartTime
            // 
            resources.ApplyResources(this.m_PickerStartTime, "m_PickerStartTime");
            this.m_PickerStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_PickerStartTime.Name = "m_PickerStartTime";
            this.m_PickerStartTime.ShowUpDown = true;
            // 
            // m_PickerStartDate
            // 
            resources.ApplyResources(this.m_PickerStartDate, "m_PickerStartDate");
            this.m_PickerStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_PickerStartDate.Name = "m_PickerStartDate";
            // 
            // m_RadioStartTime
            // 
            resources.ApplyResources(this.m_RadioStartTime, "m_RadioStartTime");
            this.m_RadioStartTime.Name = "m_RadioStartTime";
            this.m_RadioStartTime.UseVisualStyleBackColor = true;
            this.m_RadioStartTime.CheckedChanged += new System.EventHandler(this.OnCheckFromTime);
            // 
            // m_DialogDesigner
            // 
            this.m_DialogDesigner.AllowControlsSelection = true;
            this.m_DialogDesigner.EnableInputOperator = true;
            this.m_DialogDesigner.EnableInputText = false;
            resources.ApplyResources(this.m_DialogDesigner, "m_DialogDesigner");
            this.m_DialogDesigner.Name = "m_DialogDesigner";
            this.m_DialogDesigner.ShowInputOperator = true;
            // 
            // m_btnGenerate
            // 
            resources.ApplyResources(this.m_btnGenerate, "m_btnGenerate");
            this.m_btnGenerate.Name = "m_btnGenerate";
            this.m_btnGenerate.UseVisualStyleBackColor = true;
            this.m_btnGenerate.Click += new System.EventHandler(this.OnButtonGenerate);
            // 
            // m_grpFreeTextSearch
            // 
            this.m_grpFreeTextSearch.Controls.Add(this.m_txtFreeSearch);
            this.m_grpFreeTextSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_grpFreeTextSearch, "m_grpFreeTextSearch");
            this.m_grpFreeTextSearch.Name = "m_grpFreeTextSearch";
            this.m_grpFreeTextSearch.TabStop = false;
            // 
            // m_txtFreeSearch
            // 
            resources.ApplyResources(this.m_txtFreeSearch, "m_txtFreeSearch");
            this.m_txtFreeSearch.Name = "m_txtFreeSearch";
            // 
            // CqwBookmarkReportGenerator
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grpFreeTextSearch);
            this.Controls.Add(this.m_btnGenerate);
            this.Controls.Add(this.m_DialogDesigner);
            this.Controls.Add(this.m_grpTimeFilter);
            this.Name = "CqwBookmarkReportGenerator";
            this.m_grpTimeFilter.ResumeLayout(false);
            this.m_grpEndTime.ResumeLayout(false);
            this.m_grpEndTime.PerformLayout();
            this.m_grpStartTime.ResumeLayout(false);
            this.m_grpStartTime.PerformLayout();
            this.m_grpFreeTextSearch.ResumeLayout(false);
            this.m_grpFreeTextSearch.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
