/*
 * Lets the user choose where bookmarks are stored and drives the dialog's asynchronous shutdown.
 * Every exit path follows the same order: DeactivateEx first, then TerminateTree, then Close. When
 * a step starts a background operation, the method returns early and a later callback resumes the
 * sequence. OnReplyCheckBookmarkDB turns a database check result into user warnings. When a save
 * is pending and the check succeeded, it also saves the record and then runs the shutdown
 * sequence.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using WinFormEx;


namespace ApiWinFormsBase
{
public partial class CqwBookmarkDatabaseSelection : CqwBookmarkSettingsDialog
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	private System.Windows.Forms.GroupBox m_grpSelection;
	private WinFormEx.VelverioShadeButton m_btnOk;
	private WinFormEx.VelverioShadeButton m_btnCancel;
	private System.Windows.Forms.RadioButton m_radioSaveLocally;
	private System.Windows.Forms.RadioButton m_radioDefineDB;
	private System.Windows.Forms.GroupBox m_grpSiteTree;
	private CqwSiteTree m_SiteTree;
	/// <summary>
	/// Set when a save waits on the database check; OnReplyCheckBookmarkDB clears it before saving
	/// so a repeated reply does not save twice.
	/// </summary>
	private bool m_bOnCheckReplySave;

	public override void ForceCloseDialog()
	{
		// Forced mode is set and any message box owned by this dialog is destroyed before shutdown
		// begins, so no modal prompt blocks the close.
		SetForceClosingMode( true );
		VelverioMsgBox.DestroyMsgBox( this );
		if( DeactivateEx() == e_CQ_RESULT.eCQ_SUCCEED )
		{
			if( ! TerminateTree() )
			{
				// event e_QE_BookmarkSettingsDialogTerminated generated: inform parent
				Close(); 
			}
		}
		// else: event DeactivateEx generated -> waiting for a reply
		return; 
	}

	protected override void OnActivateBookmarkSettingsDialog( e_CQ_RESULT eResult )
	{
		// A failed activation shuts the dialog down like a forced close; only success loads the
		// data.
		if( eResult != e_CQ_RESULT.eCQ_SUCCEED )
		{
			if( DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED )
			{
				// event DeactivateEx has been generated -> waiting for a reply
				return; 
			}

			if( ! TerminateTree() )
			{
				// event e_QE_BookmarkSettingsDialogTerminated generated: inform parent
				Close(); 
				return; 
			}
			return;
		}
		LoadData();
	}

	protected override void OnDeactivateBookmarkSettingsDialog( e_CQ_RESULT eResult )
	{
		if( ! TerminateTree() )
		{
			// event e_QE_BookmarkSettingsDialogTerminated generated: inform parent
			Close(); 
			return; 
		}
	}

	protected override e_CQ_RESULT RequestSetRecord( bool bPreviousRecord, e_QS_SetRequest eSetRequest )
	{
		// Saves the controls' values before the base class changes the record, so edits are not
		// lost on navigation.
		SaveData();
		e_CQ_RESULT eResult = base.RequestSetRecord( bPreviousRecord, eSetRequest );
		// function base generates e_QE_SetDone or not ...
		return eResult;
	}

	private bool TerminateTree()
	{
		// True means tree termination continues in the background and OnSiteTreeTerminated will
		// close the dialog, so callers must not Close; false means nothing is pending.
		if( m_SiteTree.TerminateStarted() )
		{
			StartWaitBox( VelverioWaitBox.Kind.WB_DISCONNECT );
			return true;
		}
		return false;
	}

	private unsafe void OnSiteTreeItemSelected( CqwSiteTree pSiteTree,
			TreeItemSelectedParams* pItemSelectedParams )
	{
		DataHasBeenModified( false );
	}

	private void OnSiteTreeTerminated( CqwSiteTree pSiteTree, MQS_RESULT eResult )
	{
		// Closes whatever eResult is, ending the path that TerminateTree started.
		Close(); 
	}

	private void OnReplyCheckBookmarkDB( e_CQ_RESULT eResult )
	{
		string sTitle = null;

		// Warnings appear only for eCQ_UNSUPPORTED and eCQ_UNAVAILABLE; other results close the
		// wait box silently.
		StopWaitBox();
		sTitle = CqwStringTable.LoadString( "IDS_EVENTS_DB_SELECTION" );
		switch( eResult )
		{
		case e_CQ_RESULT.eCQ_UNSUPPORTED:
			VelverioMsgBox.Show(
				CqwStringTable.LoadString( "IDS_SELECTED_DB_DOESNT_SUPPORT_BOOKMARKS" ),
				sTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Warning, this );
			break;
		case e_CQ_RESULT.eCQ_UNAVAILABLE:
			VelverioMsgBox.Show(
				CqwStringTable.LoadString( "IDS_SELECTED_DB_OFFLINE" ),
				sTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Warning, this );
			break;
		}
		// A failed check leaves m_bOnCheckReplySave set, so a later successful check can still
		// complete the save.
		if( eResult == e_CQ_RESULT.eCQ_SUCCEED && m_bOnCheckReplySave )
		{
			m_bOnCheckReplySave = false;
			// event ModifyCurrentRecord generated or not ...
			if( ModifyCurrentRecord( false ) == e_CQ_RESULT.eCQ_SUCCEED )
			{
				// event DeactivateBookmarkDatabase generated 
				// or not ... end of the process
				if( DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED )
				{
					// event DeactivateEx has been generated -> waiting for a reply
					return; 
				}
				if( ! TerminateTree() )
				{
					// event e_QE_BookmarkSettingsDialogTerminated generated: inform parent
					Close(); 
					return; 
				}
			}
		}
	}
	
	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarkDatabaseSelection));
		this.m_grpSelection = new System.Windows.Forms.GroupBox();
		this.m_grpSiteTree = new System.Windows.Forms.GroupBox();
		this.m_radioDefineDB = new System.Windows.Forms.RadioButton();
		this.m_radioSaveLocally = new System.Windows.Forms.RadioButton();
		this.m_btnOk = new WinFormEx.VelverioShadeButton();
		this.m_btnCancel = new WinFormEx.VelverioShadeButton();
		this.m_SiteTree = new ApiWinFormsBase.CqwSiteTree();
		this.m_grpSelection.SuspendLayout();
		this.m_grpSiteTree.SuspendLayout();
		this.SuspendLayout();
		// 
		// m_grpSelection
		// 
		this.m_grpSelection.Controls.Add(this.m_radioDefineDB);
		this.m_grpSelection.Controls.Add(this.m_radioSaveLocally);
		this.m_grpSelection.Controls.Add(this.m_grpSiteTree);
		this.m_grpSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
		resources.ApplyResources(this.m_grpSelection, "m_grpSelection");
		this.m_grpSelection.Name = "m_grpSelection";
		this.m_grpSelection.TabStop = false;
		// 
		// m_grpSiteTree
		// 
		this.m_grpSiteTree.Controls.Add(this.m_SiteTree);
		this.m_grpSiteTree.FlatStyle = System.Windows.Forms.FlatStyle.System;
		resources.ApplyResources(this.m_grpSiteTree, "m_grpSiteTree");
		this.m_grpSiteTree.Name = "m_grpSiteTree";
		this.m_grpSiteTree.TabStop = false;
		// 
		// m_radioDefineDB
		// 
		resources.ApplyResources(this.m_radioDefineDB, "m_radioDefineDB");
		this.m_radioDefineDB.Name = "m_radioDefineDB";
		this.m_radioDefineDB.UseVisualStyleBackColor = true;
		this.m_radioDefineDB.Click += new System.EventHandler(this.OnCheckDefineDB);
		// 
		// m_radioSaveLocally
		// 
		this.m_radioSaveLocally.Checked = true;
		resources.ApplyResources(this.m_radioSaveLocally, "m_radioSaveLocally");
		this.m_radioSaveLocally.Name = "m_radioSaveLocally";
		this.m_radioSaveLocally.TabStop = true;
		this.m_radioSaveLocally.UseVisualStyleBackColor = true;
		this.m_radioSaveLocally.Click += new System.EventHandler(this.OnCheckSaveLocally);
		// 
		// m_btnOk
		// 
		resources.ApplyResources(this.m_btnOk, "m_btnOk");
		this.m_btnOk.Name = "m_btnOk";
		this.m_btnOk.UseVisualStyleBackColor = true;
		this.m_btnOk.Click += new System.EventHandler(this.OnButtonOk);
		// 
		// m_btnCancel
		// 
		resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
		this.m_btnCancel.Name = "m_btnCancel";
		this.m_btnCancel.UseVisualStyleBackColor = true;
		this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
		// 
		// m_SiteTree
		// 
		this.m_SiteTree.AllowDrop = true;
		resources.ApplyResources(this.m_SiteTree, "m_SiteTree");
		this.m_SiteTree.CameraCursor = null;
		this.m_SiteTree.Name = "m_SiteTree";
		// 
		// $this
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ControlBox = false;
		this.Controls.Add(this.m_btnCancel);
		this.Controls.Add(this.m_btnOk);
		this.Controls.Add(this.m_grpSelection);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Name = "CqwBookmarkDatabaseSelection";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.m_grpSelection.ResumeLayout(false);
		this.m_grpSelection.PerformLayout();
		this.m_grpSiteTree.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	protected override void Dispose( bool disposing )
	{
		// Disposes the designer components and the site tree before the base dialog; the finally
		// block runs base disposal even if either call throws.
		if( disposing )
		{
			try
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (m_SiteTree != null)
				{ 
					m_SiteTree.Dispose(); 
				}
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

}
}
