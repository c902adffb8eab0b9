/*
 * Shows the bookmark database's fields in a nine-column list view and sends the field
 * configuration back to native code through Module1. LoadFieldsFromXml fills m_aDbFields from the
 * more-info structure. It also records which fields were searchable at load time in
 * m_aInitialIndexes, and it lists only fields that are not marked user-invisible.
 * HasIndexesBeenChanged later compares the fields against that snapshot. On save, RequestSetRecord
 * serializes m_aDbFields with BuildConfigXml, copies it into unmanaged ANSI memory and calls
 * either Module1.num or Module1.nul. The reply path then sends m_xDocument's XML through
 * Module1.nnq.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using WinFormEx;
using System.Xml;

namespace ApiWinFormsBase
{
    public partial class CqwBookmarkDatabaseConfiguration : ApiWinFormsBase.CqwBookmarkSettingsDialog
    {


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox m_grpListView;
        /// <summary>
        /// Each item's Tag holds its BookmarkDbField, and SetItemInfo fills the item's sub-items
        /// from it.
        /// </summary>
        private WinFormEx.VelverioListView m_DbFieldsList;
        private System.Windows.Forms.GroupBox m_grpButtons;

        private WinFormEx.VelverioShadeButton m_btnAdd;
        private WinFormEx.VelverioShadeButton m_btnEdit;
        private WinFormEx.VelverioShadeButton m_btnDelete;
        private WinFormEx.VelverioShadeButton m_btnCancel;
        private WinFormEx.VelverioShadeButton m_btnOk;

        /// <summary>
        /// SetItemInfo addresses sub-items by each column's Index, so the column order set in
        /// InitializeComponent decides where each value appears.
        /// </summary>
        private System.Windows.Forms.ColumnHeader m_ColFieldName;
        private System.Windows.Forms.ColumnHeader m_ColFieldType;
        private System.Windows.Forms.ColumnHeader m_ColSearchable;
        private System.Windows.Forms.ColumnHeader m_ColList;
        private System.Windows.Forms.ColumnHeader m_ColPopup;
        private System.Windows.Forms.ColumnHeader m_ColManually;
        private System.Windows.Forms.ColumnHeader m_ColMustEnter;
        private System.Windows.Forms.ColumnHeader m_ColEdited;
        private System.Windows.Forms.ColumnHeader m_ColCaseReport;
        private WinFormEx.VelverioShadeButton m_btnDesignPopup;
        private WinFormEx.VelverioShadeButton m_btnDesignList;
        private System.Windows.Forms.ImageList m_ImageList;
        #region Private Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override unsafe void Dispose(bool disposing)
        {
            // The finally makes base.Dispose run even if disposing the container throws.
            try
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

		#region Member Variables

        /// <summary>
        /// When false, RequestSetRecord skips building XML and SetButtonsState disables Add, Edit
        /// and Delete.
        /// </summary>
        private Boolean m_bEnableDbConfig;
		/// <summary>
		/// Child dialogs; ForceCloseDialog forwards to the first non-null one instead of closing
		/// this dialog.
		/// </summary>
		private CqwNewBookmarkFieldInput m_pNewBookmarkFieldInput;
		private CqwAddBookmarkSetup m_pBookmarkPopupSetup;
        private CqwBookmarkListFieldsSelection m_pBookmarkListFieldsSelection;
		/// <summary>
		/// Holds every field, including user-invisible ones that LoadFieldsFromXml keeps out of the
		/// list view; BuildConfigXml serializes all of them.
		/// </summary>
		private List<BookmarkDbField> m_aDbFields;
		/// <summary>
		/// Fields that were searchable at load time. LoadFieldsFromXml appends to this list without
		/// clearing it, so the list must exist before that runs.
		/// </summary>
		private List<BookmarkDbField> m_aInitialIndexes;
		/// <summary>
		/// Set in OnButtonCancel from HasIndexesBeenChanged; RequestSetRecord reads it to choose
		/// Module1.num over Module1.nul.
		/// </summary>
		private Boolean m_bIndexesChanged;
		private XmlDocument m_xConfigDoc;

        #endregion

        #region Overriden Public Methods
		/// <summary>
		/// Field-settings replies are routed straight to OnSetRecord with the same result.
		/// </summary>
		public override void OnReplySetBookmarkSettings( e_CQ_RESULT eResult )
		{
			OnSetRecord( eResult );
		}

		/// <summary>
		/// Once the configuration call has succeeded, sends the current m_xDocument XML, not the
		/// field list, through Module1.nnq with the last request kind. A failed nnq call is
		/// reported to OnSetRecord as e_CQ_RESULT_Null.
		/// </summary>
		public override unsafe void OnReplySetBookmarkDatabaseConfiguration( e_CQ_RESULT eResult )
		{
			e_CQ_RESULT eSdkResult;
            sbyte* pConfigXml;

			// A failed result short-circuits here, so nnq is never called.
			if( eResult != e_CQ_RESULT.eCQ_SUCCEED )
			{
				this.OnSetRecord( eResult );
				return;
			}

            // StringToHGlobalAnsi allocates unmanaged memory that has to be released with
            // FreeHGlobal after the native call returns, which happens just below.
            IntPtr pXML = Marshal.StringToHGlobalAnsi(this.m_xDocument.InnerXml);
            pConfigXml = (sbyte*)pXML.ToPointer();

			eSdkResult = Module1.nnq(  m_pCqxSettings,
                                            pConfigXml, 
												m_eLastRequest );

            // Rebuilds an IntPtr from the raw pointer only to free the same block; no path returns
            // between the allocation and this free.
            IntPtr pAnsi = new IntPtr(pConfigXml);
            Marshal.FreeHGlobal(pAnsi);
			// On success nothing is reported from here.
			if( eSdkResult != e_CQ_RESULT.eCQ_SUCCEED )
			{
				this.OnSetRecord( e_CQ_RESULT.e_CQ_RESULT_Null );
			}
		}

		public override unsafe void OnReplyIsBookmarkDbAccessible( e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfo )
		{
			Object [] args = null;
	
			// A missing info block or a zero n_Accessible counts as failure just like an error
			// result, so the posted handler only ever sees eCQ_SUCCEED or e_CQ_RESULT_Null.
			if(	eResult != e_CQ_RESULT.eCQ_SUCCEED ||
					pMoreInfo == null || pMoreInfo->n_Accessible == 0 )
			{
				eResult = e_CQ_RESULT.e_CQ_RESULT_Null;
			}
	
			args = new Object[1];
			args[0] = eResult;

			// BeginInvoke queues OnPostIsBookmarkDbAccessible on the thread that owns the form's
			// handle and returns without waiting.
			this.BeginInvoke( new ResultDelegate( OnPostIsBookmarkDbAccessible ), args );

        }

        /// <summary>
        /// Ends the synchronicity of the Bookmark Settings Dialog.
        /// </summary>
        public override void ForceCloseDialog()
        {
			// Forced-closing mode is set first. The close is then forwarded to the first open
			// child dialog, in the order field input, popup setup, list-fields selection; only
			// when none is open does this dialog close itself through the base class.
			base.SetForceClosingMode( true );
            // Make sure any pending MsgBoxes have been disposed
            VelverioMsgBox.DestroyMsgBox(this);

			if( this.m_pNewBookmarkFieldInput != null )
			{
                ((CqwBookmarkDatabase)this.m_pNewBookmarkFieldInput).ForceCloseDialog();
			}
			else if( this.m_pBookmarkPopupSetup != null )
			{
				this.m_pBookmarkPopupSetup.ForceCloseDialog();
			}
			else if( this.m_pBookmarkListFieldsSelection != null )
			{
				this.m_pBookmarkListFieldsSelection.ForceCloseDialog();
			}
			else
				base.ForceCloseDialog();
        }

        #endregion

        #region Initializers

        /// <summary>
        /// Sizes, positions and captions come from the form's resources through ApplyResources.
        /// Layout is suspended while controls are added and resumed with false, so no layout pass
        /// is forced here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarkDatabaseConfiguration));
            this.m_grpListView = new System.Windows.Forms.GroupBox();
            this.m_DbFieldsList = new VelverioListView();
            this.m_ColFieldName = new System.Windows.Forms.ColumnHeader();
            this.m_ColFieldType = new System.Windows.Forms.ColumnHeader();
            this.m_ColSearchable = new System.Windows.Forms.ColumnHeader();
            this.m_ColList = new System.Windows.Forms.ColumnHeader();
            this.m_ColPopup = new System.Windows.Forms.ColumnHeader();
            this.m_ColManually = new System.Windows.Forms.ColumnHeader();
            this.m_ColMustEnter = new System.Windows.Forms.ColumnHeader();
            this.m_ColEdited = new System.Windows.Forms.ColumnHeader();
            this.m_ColCaseReport = new System.Windows.Forms.ColumnHeader();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_grpButtons = new System.Windows.Forms.GroupBox();
            this.m_btnDesignList = new VelverioShadeButton();
            this.m_btnDesignPopup = new VelverioShadeButton();
            this.m_btnDelete = new VelverioShadeButton();
            this.m_btnEdit = new VelverioShadeButton();
            this.m_btnAdd = new VelverioShadeButton();
            this.m_btnCancel = new VelverioShadeButton();
            this.m_btnOk = new VelverioShadeButton();
            this.m_grpListView.SuspendLayout();
            this.m_grpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpListView
            // 
            this.m_grpListView.Controls.Add(this.m_DbFieldsList);
            resources.ApplyResources(this.m_grpListView, "m_grpListView");
            this.m_grpListView.Name = "m_grpListView";
            this.m_grpListView.TabStop = false;
            // 
            // m_DbFieldsList
            // 
            this.m_DbFieldsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColFieldName,
            this.m_ColFieldType,
            this.m_ColSearchable,
            this.m_ColList,
            this.m_ColPopup,
            this.m_ColManually,
            this.m_ColMustEnter,
            this.m_ColEdited,
            this.m_ColCaseReport});
            this.m_DbFieldsList.FullRowSelect = true;
            this.m_DbFieldsList.GridLines = true;
            this.m_DbFieldsList.HideSelection = false;
            resources.ApplyResources(this.m_DbFieldsList, "m_DbFieldsList");
            this.m_DbFieldsList.MaxLabelEditLength = 256;
            this.m_DbFieldsList.MultiSelect = false;
            this.m_DbFieldsList.Name = "m_DbFieldsList";
            this.m_DbFieldsList.OwnerDraw = true;
            this.m_DbFieldsList.SmallImageList = this.m_ImageList;
            this.m_DbFieldsList.UseCompatibleStateImageBehavior = false;
            this.m_DbFieldsList.View = System.Windows.Forms.View.Details;
            this.m_DbFieldsList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnLiveViewMouseDoubleClick);
            this.m_DbFieldsList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.OnListViewAfterLabelEdit);
            this.m_DbFieldsList.SelectedIndexChanged += new System.EventHandler(this.OnListViewSelectedIndexChanged);
            // 
            // m_ColFieldName
            // 
            resources.ApplyResources(this.m_ColFieldName, "m_ColFieldName");
            // 
            // m_ColFieldType
            // 
            resources.ApplyResources(this.m_ColFieldType, "m_ColFieldType");
            // 
            // m_ColSearchable
            // 
            resources.ApplyResources(this.m_ColSearchable, "m_ColSearchable");
            // 
            // m_ColList
            // 
            resources.ApplyResources(this.m_ColList, "m_ColList");
            // 
            // m_ColPopup
            // 
            resources.ApplyResources(this.m_ColPopup, "m_ColPopup");
            // 
            // m_ColManually
            // 
            resources.ApplyResources(this.m_ColManually, "m_ColManually");
            // 
            // m_ColMustEnter
            // 
            resources.ApplyResources(this.m_ColMustEnter, "m_ColMustEnter");
            // 
            // m_ColEdited
            // 
            resources.ApplyResources(this.m_ColEdited, "m_ColEdited");
            // 
            // m_ColCaseReport
            // 
            resources.ApplyResources(this.m_ColCaseReport, "m_ColCaseReport");
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "Database.ico");
            // 
            // m_grpButtons
            // 
            this.m_grpButtons.Controls.Add(this.m_btnDesignList);
            this.m_grpButtons.Controls.Add(this.m_btnDesignPopup);
            this.m_grpButtons.Controls.Add(this.m_btnDelete);
            this.m_grpButtons.Controls.Add(this.m_btnEdit);
            this.m_grpButtons.Controls.Add(this.m_btnAdd);
            resources.ApplyResources(this.m_grpButtons, "m_grpButtons");
            this.m_grpButtons.Name = "m_grpButtons";
            this.m_grpButtons.TabStop = false;
            // 
            // m_btnDesignList
            // 
            resources.ApplyResources(this.m_btnDesignList, "m_btnDesignList");
            this.m_btnDesignList.Name = "m_btnDesignList";
            this.m_btnDesignList.UseVisualStyleBackColor = true;
            this.m_btnDesignList.Click += new System.EventHandler(this.OnButtonListDesigner);
            // 
            // m_btnDesignPopup
            // 
            resources.ApplyResources(this.m_btnDesignPopup, "m_btnDesignPopup");
            this.m_btnDesignPopup.Name = "m_btnDesignPopup";
            this.m_btnDesignPopup.UseVisualStyleBackColor = true;
            this.m_btnDesignPopup.Click += new System.EventHandler(this.OnButtonPopupDesigner);
            // 
            // m_btnDelete
            // 
            resources.ApplyResources(this.m_btnDelete, "m_btnDelete");
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.UseVisualStyleBackColor = true;
            this.m_btnDelete.Click += new System.EventHandler(this.OnButtonDelete);
            // 
            // m_btnEdit
            // 
            resources.ApplyResources(this.m_btnEdit, "m_btnEdit");
            this.m_btnEdit.Name = "m_btnEdit";
            this.m_btnEdit.UseVisualStyleBackColor = true;
            this.m_btnEdit.Click += new System.EventHandler(this.OnButtonEdit);
            // 
            // m_btnAdd
            // 
            resources.ApplyResources(this.m_btnAdd, "m_btnAdd");
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.OnButtonAdd);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.OnButtonOk);
            // 
            // CqwBookmarkDatabaseConfiguration
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_grpButtons);
            this.Controls.Add(this.m_grpListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CqwBookmarkDatabaseConfiguration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.m_grpListView.ResumeLayout(false);
            this.m_grpButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Methods

        #region Protected Methods
		/// <summary>
		/// On failure the dialog tries to deactivate and closes directly only if deactivation also
		/// fails. On success it checks Module1.nut, and if that fails it warns the user and takes
		/// the same deactivate-or-close path. Only when both succeed does it start the wait box.
		/// </summary>
		protected override unsafe void OnActivateBookmarkSettingsDialog( e_CQ_RESULT eResult )
		{
			if( eResult != e_CQ_RESULT.eCQ_SUCCEED )
			{
				if( this.DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED )
				{
					this.Close();
				}
			}
			else if( Module1.nut( this.m_pCqxBookmarkDatabase ) != e_CQ_RESULT.eCQ_SUCCEED )
			{
				WinFormEx.VelverioMsgBox.Show(	CqwStringTable.LoadString( "IDS_DB_NOT_ACCESSIBLE" ), 
												CqwStringTable.LoadString( "IDS_EVENTS_DB_CONFIG" ),
													MessageBoxButtons.OK,
													MessageBoxIcon.Exclamation,
														this );
				if( this.DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED )
				{
					this.Close();
				}
			}
			else
			{
				this.StartWaitBox();
			}
		}

		/// <summary>
		/// Deactivation always closes the form, whatever the result.
		/// </summary>
		protected override void OnDeactivateBookmarkSettingsDialog( e_CQ_RESULT eResult )
		{
			this.Close();
		}

		/// <summary>
		/// With config enabled and the more-info structure present, serializes the field list and
		/// hands it to native code. Otherwise it only runs the reply handler with success.
		/// </summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord( Boolean bPreviousRecord, e_QS_SetRequest eSetRequest )
		{
			sbyte* pConfigXml;
			e_CQ_RESULT eResult = e_CQ_RESULT.eCQ_SUCCEED;
			String sConfigXml = null;

			// Stored first because OnReplySetBookmarkDatabaseConfiguration passes it on to
			// Module1.nnq.
			m_eLastRequest = eSetRequest;
			if( this.m_bEnableDbConfig && m_pMoreInfoGetBookmarkDatabaseConfiguration != null )
			{
				// If dialog is Database Configuration, then get XML.
				sConfigXml = this.BuildConfigXml();


                IntPtr pXML = Marshal.StringToHGlobalAnsi(sConfigXml);
                pConfigXml = (sbyte*)pXML.ToPointer();

				// When indexes changed and the request is not snap, Module1.num is called and the
				// reply handler runs inline. For example, a newly searchable field saved with
				// e_QS_SetRequest_snap still goes through nul.
				if( this.m_bIndexesChanged && eSetRequest != e_QS_SetRequest.e_QS_SetRequest_snap )
				{
					eResult = Module1.num(	this.m_pCqxBookmarkDatabase, 
												eSetRequest,
													pConfigXml );
					this.OnReplySetBookmarkDatabaseConfiguration( eResult );

                    // Freed only after the reply handler, which allocates and frees its own
                    // separate copy.
                    IntPtr pAnsi = new IntPtr(pConfigXml);
                    Marshal.FreeHGlobal(pAnsi);
				}
				else
				{
					// The nul result is returned to the caller as is.
					eResult = Module1.nul(	this.m_pCqxBookmarkDatabase, 
											eSetRequest,
												pConfigXml );

                    IntPtr pAnsi = new IntPtr(pConfigXml);
                    Marshal.FreeHGlobal(pAnsi);

					return eResult;
				}
			}
			else
			{
				this.OnReplySetBookmarkDatabaseConfiguration( e_CQ_RESULT.eCQ_SUCCEED );
			}
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		/// <summary>
		/// Acts only when data was modified. Answering No drops the changes; any other answer
		/// recomputes m_bIndexesChanged, and if searchable fields changed it asks again and drops
		/// the changes unless the user confirms. ModifyCurrentRecord(false) runs on every path.
		/// </summary>
		protected override void OnButtonCancel(Object sender, System.EventArgs e)
		{
			if( this.IsDataModified() )
			{
				DialogResult dlgRes = this.AskSaveChoice();
			    if( dlgRes == DialogResult.No )
				{
					this.DropModification();
				}
				else
				{
					// Recomputed here so RequestSetRecord sees the current searchable-field state.
					m_bIndexesChanged = this.HasIndexesBeenChanged();
					if ( m_bIndexesChanged )
					{
						dlgRes = WinFormEx.VelverioMsgBox.Show(	CqwStringTable.LoadString( "IDS_SEARCHABLE_FIELDS_CHANGED" ), 
																CqwStringTable.LoadString( "IDS_EVENTS_DB_CONFIG" ),
																	MessageBoxButtons.YesNo,
																		MessageBoxIcon.Question,
																			this );
						if ( dlgRes != DialogResult.Yes )
						{
							this.DropModification();
						}
					}
				}
			}
		    this.ModifyCurrentRecord( false );
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Returns true as soon as one field's searchability differs from the load-time snapshot,
		/// matching by sFieldName. Example with initial indexes {A}: if A is no longer searchable,
		/// the first loop returns true; if B is now searchable, B is missing from {A}, so it
		/// returns true; if only A is searchable, it returns false. An empty m_aDbFields gives
		/// false.
		/// </summary>
		private Boolean HasIndexesBeenChanged()
        {
			Boolean bFound;
			foreach( BookmarkDbField pTmpField in this.m_aDbFields )
			{
				if( !pTmpField.bSearchable )
				{
					// This field might have been searchable before so compare to initial index list
					foreach( BookmarkDbField pIndexField in this.m_aInitialIndexes )
					{
						if( pIndexField.sFieldName == pTmpField.sFieldName )
						{
							// This field was searchable but now it isn't
							return true;
						}
					}
				}
				else
				{
					// This field is now searchable so make sure we don't already have it in our list
					bFound = false;
					foreach( BookmarkDbField pIndexField in this.m_aInitialIndexes )
					{
						if( pIndexField.sFieldName == pTmpField.sFieldName )
						{
							bFound = true;
							break;
						}
					}
					if( !bFound )
					{
						// This field isn't currently in our list of searchable indexes
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The item must already have one sub-item per column, as AddItem creates. Any field type
		/// other than AlphaNumeric is shown as numeric, and the flags are written as literal Yes or
		/// No rather than through the string table.
		/// </summary>
		private void SetItemInfo( ListViewItem pItem )
		{
			String sAlphaNumeric = null; 
			String sNumeric = null;

			sAlphaNumeric = CqwStringTable.LoadString( "IDS_ALPHA_NUMERIC" ); 
			sNumeric = CqwStringTable.LoadString( "IDS_NUMERIC" );
			BookmarkDbField pBookmarkDbField = null;

			pBookmarkDbField = (BookmarkDbField)pItem.Tag;
            pItem.SubItems[m_ColFieldName.Index].Text = CqwBookmarkUtil.GetFieldDisplayName(pBookmarkDbField.sFieldName);
			pItem.SubItems[m_ColFieldType.Index].Text = pBookmarkDbField.eFieldType == e_QS_BookmarkDbFieldType.e_QS_BookmarkDbField_Type_AlphaNumeric ? sAlphaNumeric : sNumeric;
			pItem.SubItems[m_ColSearchable.Index].Text = pBookmarkDbField.bSearchable ? "Yes" : "No";
			pItem.SubItems[m_ColList.Index].Text = pBookmarkDbField.bShowInList ? "Yes" : "No";
			pItem.SubItems[m_ColPopup.Index].Text = pBookmarkDbField.bShowInPopup ? "Yes" : "No";
			pItem.SubItems[m_ColManually.Index].Text = pBookmarkDbField.bManuallyEntered ? "Yes" : "No";
			pItem.SubItems[m_ColMustEnter.Index].Text = pBookmarkDbField.bMustEnterData ? "Yes" : "No";
			pItem.SubItems[m_ColEdited.Index].Text = pBookmarkDbField.bEditable ? "Yes" : "No";
			pItem.SubItems[m_ColCaseReport.Index].Text = pBookmarkDbField.bShowInCaseReport ? "Yes" : "No";
		}
		#endregion

		#region Event Handlers

        /// <summary>
        /// Called when [SelectedIndexChanged] event of the <see cref="m_DbFieldsList"/> control.
        /// The enablement of the buttons based on their behaviors during selection/deselection events.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnListViewSelectedIndexChanged(Object sender, System.EventArgs e)
        {
            // Enable disable accordingly
            SetButtonsState();
        }

		/// <summary>
		/// Double-clicking a field row acts like pressing Edit; clicks on empty space and on
		/// header-part fields are ignored.
		/// </summary>
		private void OnLiveViewMouseDoubleClick(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListViewItem pItem = null;
			pItem = this.m_DbFieldsList.GetItemAt( e.X, e.Y );
			if( pItem == null ) 
				return;
			if( CqwBookmarkUtil.IsFieldNamePartToBookmarkHeader( pItem.Text ) )
				return;

			m_btnEdit.PerformClick();
		}
		
		private void OnListViewBeforeLabelEdit(Object sender, LabelEditEventArgs e)
		{
			e.CancelEdit = false;
		}

		private void OnListViewAfterLabelEdit (Object sender, LabelEditEventArgs e)
        {
        }
		#endregion

		#region Utilities

		/// <summary>
		/// Reads the fields through CqwBookmarkUtil, records the searchable ones and adds a list
		/// item for each field not in the user-invisible list. Hidden fields stay in m_aDbFields,
		/// so they are still saved and still count in the index comparison.
		/// </summary>
		private unsafe void LoadFieldsFromXml()
		{
			BookmarkDbField pField = null; 
			bool bFound;
			String[] asUserUnvisibleFields = null;
			String sRecField = null;

			asUserUnvisibleFields = CqwBookmarkUtil.GetUserUnvisibleFields();
			m_aDbFields = CqwBookmarkUtil.ReadDbFieldsFromMoreInfo( m_pMoreInfoGetBookmarkDatabaseConfiguration );

			foreach( BookmarkDbField pTempField in m_aDbFields )
			{
				pField = pTempField;
				if( pField.bSearchable )
					m_aInitialIndexes.Add( pField );

				//if current is not part of User unvisible fields
				bFound = true;
				foreach(string sTmpRecField in asUserUnvisibleFields)
				{
					sRecField = sTmpRecField;
					if (sRecField == pField.sFieldName)
					{
						bFound = false;
						break;
					}
				}

				if( bFound )
				{
					AddItem( pField );
				}
			}
		}

		private ListViewItem AddItem( BookmarkDbField pBookmarkDbField )
		{
			ListViewItem pItem = null; 
            // One empty string per column lets SetItemInfo index any sub-item.
            pItem = new ListViewItem(new String[this.m_DbFieldsList.Columns.Count]);
			pItem.Tag = pBookmarkDbField;

			this.SetItemInfo( pItem );

			this.m_DbFieldsList.Items.Add( pItem );

			return pItem;
		}

		/// <summary>
		/// A column node is appended only for fields shown in the list, and only when m_xDocument's
		/// root has a BookmarkList child. The node is keyed by display name rather than the raw
		/// field name, with a fixed width of 130.
		/// </summary>
		private void AddFieldToList( BookmarkDbField pBookmarkDbField )
		{
			XmlNode pBookmarksPopupDialog = null; 
			XmlNode pControlsPair = null;
			String sFieldDisplayName = null;

			sFieldDisplayName = Module1.GetBookmarkFieldDisplayName( pBookmarkDbField.sFieldName );
			if( pBookmarkDbField.bShowInList )
			{
				pBookmarksPopupDialog = this.m_xDocument.DocumentElement.SelectSingleNode( "BookmarkList" );
				if( pBookmarksPopupDialog != null )
				{
					pControlsPair = Module1.ConvertColumnHeaderToXmlNode( this.m_xDocument, sFieldDisplayName, 130 );
					pBookmarksPopupDialog.AppendChild( pControlsPair );
				}
			}
		}

		/// <summary>
		/// Removes the first PopupControlsPair whose PopupControlsPairName attribute equals the raw
		/// field name. Pairs without that attribute are skipped, and the loop stops after the first
		/// removal.
		/// </summary>
		private void RemoveFieldFromPopupDialog( BookmarkDbField pBookmarkDbField )
		{
            // Search and delete from popup dialog if exists.
            XmlNode itemPopup = null;

            itemPopup = m_xDocument.DocumentElement.SelectSingleNode("PopupDialog");
            if (itemPopup != null)
            {
                XmlNodeList questionNodes = itemPopup.SelectNodes("PopupControlsPair");
                foreach (XmlNode questionNode in questionNodes)
                {
                    System.Xml.XPath.XPathNavigator nav = questionNode.CreateNavigator();
                    if (nav.MoveToAttribute("PopupControlsPairName", ""))
                    {
                        // Now we have a specific attribute
                        if (pBookmarkDbField.sFieldName == nav.Value)
                        {
                            itemPopup.RemoveChild(questionNode);
                            break;
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Copying into a List lets callers remove nodes from the document while they iterate.
		/// </summary>
		private static List<XmlNode> CopyNodeList( XmlNodeList pNodeList )
		{
			List<XmlNode> aNodes = new List<XmlNode>();
			foreach( XmlNode pNode in pNodeList )
			{
				aNodes.Add( pNode );
			}
			return aNodes;
		}

		/// <summary>
		/// Removes every BookmarkCondition whose parsed field name matches, then drops any
		/// QueryDialog left with no child nodes. For example, a QueryDialog with two conditions on
		/// this field loses both and is then removed itself.
		/// </summary>
		private void RemoveFieldFromQueries( BookmarkDbField pBookmarkDbField )
		{
			XmlNodeList pQueryDialogList = null;
			XmlNodeList pConditionList = null;
			BookmarkCondition pBookmarkCondition = null;

			pQueryDialogList = m_xDocument.DocumentElement.SelectNodes( "QueryDialog" );
			foreach( XmlNode pQueryDialog in CopyNodeList( pQueryDialogList ) )
			{
				pConditionList = pQueryDialog.SelectNodes( "BookmarkCondition" );
				foreach( XmlNode pCondition in CopyNodeList( pConditionList ) )
				{
					pBookmarkCondition = new BookmarkCondition();
					pBookmarkCondition.FromXml( pCondition );

					if( pBookmarkCondition.sFieldName == pBookmarkDbField.sFieldName )
					{
						pQueryDialog.RemoveChild( pCondition );
					}
				}

				// Any remaining child node of any kind keeps the QueryDialog.
				if( pQueryDialog.ChildNodes.Count == 0 )
				{
					m_xDocument.DocumentElement.RemoveChild( pQueryDialog );
				}

			}
		}

		private void RenameFieldInQueries( BookmarkDbField pBookmarkDbField )
		{
    }
    /// <summary>
    /// Sets the Button state according to the values in the ListctrlItems.
    /// </summary>
    private void SetButtonsState()
    {
        ListViewItem pItem = null;

        // Add is only disabled here; with config enabled its state is left unchanged. Edit and
        // Delete need config enabled and a selected row that is not a header-part field.
        if (!this.m_bEnableDbConfig)
        {
            this.m_btnAdd.Enabled = false;
            this.m_btnDelete.Enabled = false;
            this.m_btnEdit.Enabled = false;
        }
        else if (this.m_DbFieldsList.SelectedItems.Count > 0)
        {
            // MultiSelect is false, so index 0 is the only selection.
            pItem = this.m_DbFieldsList.SelectedItems[0];

            if (CqwBookmarkUtil.IsFieldNamePartToBookmarkHeader(pItem.Text))
            {
                this.m_btnDelete.Enabled = false;
                this.m_btnEdit.Enabled = false;
            }
            else
            {
                this.m_btnDelete.Enabled = true;
                this.m_btnEdit.Enabled = true;
            }
        }
        else
        {
            this.m_btnDelete.Enabled = false;
            this.m_btnEdit.Enabled = false;
        }
    }
    #endregion

    #region Configuration Save/Load Methods
    /// <summary>
    /// Builds a new document with a BookmarksDatabaseConfiguration root and appends each field's
    /// ToXml node in list order, including fields hidden from the list. When m_aDbFields is null,
    /// the result is just the empty root element.
    /// </summary>
    private String BuildConfigXml()
    {
        XmlDocument pXmlDoc = null;
        XmlNode pNode = null;
        String sConfig = null;
        BookmarkDbField pDbField = null;
        String sTempConfig = null;

        // build XML
        sTempConfig = "<" + "BookmarksDatabaseConfiguration" + "/>";
        pXmlDoc = new XmlDocument();
        pXmlDoc.LoadXml(sTempConfig);

        if (m_aDbFields != null)
        {
            foreach (BookmarkDbField pTempInstance in m_aDbFields)
            {
                pDbField = pTempInstance;
                pNode = pDbField.ToXml(pXmlDoc);
                pXmlDoc.DocumentElement.AppendChild(pNode);
            }
        }

        sConfig = pXmlDoc.InnerXml;
        return sConfig;
    }
    #endregion

    #endregion
}
}
