/*
 * Edits a single macro: a header with name, description, owner and priority sits above a tree of
 * the macro's commands, and pause, display-on-monitor and display-text sub-editors are embedded in
 * the control. SetMacroData reads a native macro structure into the controls and into
 * m_commandArray, GetMacroData writes them back, and CheckForIncorrectness reports the first rule
 * the header or command list breaks. The command list and the tree's top-level nodes are kept in
 * the same order. m_iCurrentCommand, m_iCurrentSubCommand and m_eEditMode carry the selection and
 * the pending operation between tree events, button handlers and the Save methods. Each Save
 * method validates its sub-editor, applies the result to both the list and the tree, then restores
 * the buttons and resets the edit mode.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class MacroCommand: VelverioUserControl
	{
		//This is the class where macro commands are shows, added and deleted

		//callback invoked when the display editors have terminated
		public delegate void CallbackTerminate();
		/// <summary>
		/// Multicast callback: every delegate passed to SetDelegateForTerminate is combined into
		/// it, and all of them run when the sub-editors report termination.
		/// </summary>
		CallbackTerminate callbackTerminate;

		/// <summary>
		/// Byte offsets into the native macro structure, used by SetMacroData and GetMacroData to
		/// read and write fields through a raw byte pointer; UserDetailsPriorityOffset indexes the
		/// current-user details structure in SetCurrentUserDetails instead.
		/// </summary>
		private const int MacroNameOffset = 8;
		private const int MacroDescrOffset = 40;
		private const int MacroUserNameOffset = 296;
		private const int MacroPriorityOffset = 328;
		private const int MacroCommandCountOffset = 352;
		private const int MacroCommandsOffset = 356;
		private const int UserDetailsPriorityOffset = 32;

		/// <summary>
		/// Created in the constructor and disposed in ReleaseResources if it implements
		/// IDisposable.
		/// </summary>
		private CwsSettings m_hSettingsService;
		/// <summary>
		/// Filled once by GetMonitorsSettings in the constructor and set to null on release.
		/// </summary>
		private CwsMonitorSettings[] m_hMonitorSettings;
		private System.Windows.Forms.GroupBox m_grpCommands;
		private System.Windows.Forms.TextBox m_edMacroName;
		private System.Windows.Forms.TextBox m_edMacroDescr;
		private System.Windows.Forms.Label m_lblMacroName;
		private System.Windows.Forms.Label m_lblMacroDescr;
		private System.Windows.Forms.Label m_lblUserName;
		private System.Windows.Forms.Label m_txtUserName;
		private System.Windows.Forms.Label m_lblUserPriority;
		private System.Windows.Forms.ComboBox m_cboPriority;
		private WinFormEx.VelverioCheckBox m_btnDisplay;
		private WinFormEx.VelverioCheckBox m_btnRecordDisplay;
		private WinFormEx.VelverioCheckBox m_btnDisplayText;
		private WinFormEx.VelverioCheckBox m_btnDisplayAlarmText;
		private System.Windows.Forms.GroupBox m_grpCommon;
		private WinFormEx.VelverioCheckBox m_btnAddDevice;
		private WinFormEx.VelverioCheckBox m_btnEdit;
		private WinFormEx.VelverioShadeButton m_btnDelete;
		private WinFormEx.VelverioShadeButton m_btnCancel;
		private WinFormEx.VelverioShadeButton m_btnSave;
		private WinFormEx.VelverioTreeView m_commandView;
		private WinFormEx.VelverioCheckBox m_btnPause;
		private System.Windows.Forms.Label m_lblHelp;
		private MacroPause m_macroPause;
		private MacroDisplayOnMonitor m_macroDisplayOnMonitor;
		private MacroDisplayTextOnMonitor m_macroDisplayTextOnMonitor;
		/// <summary>
		/// Regular-weight copy of the tree font, assigned as NodeFont to sub-command nodes so that
		/// they stand apart from the bold, underlined top-level command nodes.
		/// </summary>
		private System.Drawing.Font m_hTreeFontRegular;
		private System.ComponentModel.Container components;

		public MacroCommand (VelverioAttributes hAttributes) : base (hAttributes)
		{
			// Set to true only after every setup step has completed, so the finally block can tell
			// whether an exception left the control half built.
			bool bSucceeded = false;
			try
			{
				InitializeComponent ();
				this.m_hSettingsService = new CwsSettings ();
				// Each sub-editor's Apply, Cancel and terminate events are routed back into this
				// control, which owns the command list those editors change.
				this.m_macroPause.SetDelegateForCancel (new EventHandler (this.OnMacroPauseCancel));
				this.m_macroPause.SetDelegateForApply (new EventHandler (this.OnMacroPauseApply));
				this.m_macroDisplayOnMonitor.SetDelegateForCancel (new EventHandler (this.OnMacroDisplayCancel));
				this.m_macroDisplayOnMonitor.SetDelegateForApply (new EventHandler (this.OnMacroDisplayApply));
				this.m_macroDisplayOnMonitor.SetDelegateForTerminate (new MacroDisplayOnMonitor.CallbackTerminate (this.OnMacroDisplayTerminated));
				this.m_macroDisplayOnMonitor.SetDelegateForCheckRelatedMonitorChanged (new MacroDisplayOnMonitor.CallbackCheckRelatedMonitorChanged (this.OnMacroDisplayCheckRelatedMonitorChanged));
				this.m_macroDisplayTextOnMonitor.SetDelegateForCancel (new EventHandler (this.OnMacroDisplayTextCancel));
				this.m_macroDisplayTextOnMonitor.SetDelegateForApply (new EventHandler (this.OnMacroDisplayTextApply));
				this.m_macroDisplayTextOnMonitor.SetDelegateForTerminate (new MacroDisplayTextOnMonitor.CallbackTerminate (this.OnMacroDisplayTextTerminated));
				// Starts with no commands, no selection (-1) and no pending edit, which is the
				// state the Save methods and tree handlers expect before any user action.
				this.m_commandArray = new ArrayList ();
				this.m_eEditMode = EditMode.eNone;
				this.m_iCurrentCommand = -1;
				this.m_iCurrentSubCommand = -1;
				// The alarm-text button is created but hidden, so it cannot be clicked.
				this.m_btnDisplayAlarmText.Visible = false;
				// These limits are one less than the 32 and 256 byte buffers GetMacroData writes
				// the name and description into.
				this.m_edMacroName.MaxLength = 31;
				this.m_edMacroDescr.MaxLength = 255;
				Font hTreeFont = this.m_commandView.Font;
				// The tree's own font becomes bold and underlined, so top-level command nodes that
				// have no NodeFont draw bold; sub-command nodes override it with
				// m_hTreeFontRegular.
				Font hTreeFontBold = new Font (hTreeFont, FontStyle.Bold | FontStyle.Underline);
				this.m_hTreeFontRegular = new Font (hTreeFont, FontStyle.Regular);
				this.m_commandView.Font = hTreeFontBold;
				this.m_hSettingsService.GetMonitorsSettings (ref this.m_hMonitorSettings);
				bSucceeded = true;
			}
			finally
			{
				// On failure the base control is disposed before the exception propagates, so the
				// partly created child controls are released.
				if (!bSucceeded)
				{
					base.Dispose (true);
				}
			}
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualMatrixWinFormsLibrary.MacroCommand));
			this.m_grpCommands = new System.Windows.Forms.GroupBox();
			this.m_btnDisplay = new WinFormEx.VelverioCheckBox(m_hAttributes);
			this.m_btnRecordDisplay = new WinFormEx.VelverioCheckBox(m_hAttributes);
			this.m_btnDisplayText = new WinFormEx.VelverioCheckBox(m_hAttributes);
			this.m_btnDisplayAlarmText = new WinFormEx.VelverioCheckBox(m_hAttributes);
			this.m_btnPause = new WinFormEx.VelverioCheckBox(m_hAttributes);
			this.m_edMacroName = new System.Windows.Forms.TextBox();
			this.m_edMacroDescr = new System.Windows.Forms.TextBox();
			this.m_lblMacroName = new System.Windows.Forms.Label();
			this.m_lblMacroDescr = new System.Windows.Forms.Label();
			this.m_lblUserName = new System.Windows.Forms.Label();
			this.m_txtUserName = new System.Windows.Forms.Label();
			this.m_lblUserPriority = new System.Windows.Forms.Label();
			this.m_cboPriority = new System.Windows.Forms.ComboBox();
			this.m_grpCommon = new System.Windows.Forms.GroupBox();
			this.m_btnCancel = new WinFormEx.VelverioShadeButton(m_hAttributes);
			this.m_btnSave = new WinFormEx.VelverioShadeButton(m_hAttributes);
			this.m_btnDelete = new WinFormEx.VelverioShadeButton(m_hAttributes);
			this.m_btnEdit = new WinFormEx.VelverioCheckBox(m_hAttributes);
			this.m_btnAddDevice = new WinFormEx.VelverioCheckBox(m_hAttributes);
			this.m_commandView = new WinFormEx.VelverioTreeView(m_hAttributes);
			this.m_lblHelp = new System.Windows.Forms.Label();
			this.m_macroPause = new global::VirtualMatrixWinFormsLibrary.MacroPause(m_hAttributes);
			this.m_macroDisplayOnMonitor = new global::VirtualMatrixWinFormsLibrary.MacroDisplayOnMonitor(m_hAttributes);
			this.m_macroDisplayTextOnMonitor = new global::VirtualMatrixWinFormsLibrary.MacroDisplayTextOnMonitor(m_hAttributes);
			this.m_grpCommands.SuspendLayout();
			this.m_grpCommon.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_grpCommands
			// 
			this.m_grpCommands.Controls.Add(this.m_btnDisplay);
			this.m_grpCommands.Controls.Add(this.m_btnRecordDisplay);
			this.m_grpCommands.Controls.Add(this.m_btnDisplayText);
			this.m_grpCommands.Controls.Add(this.m_btnDisplayAlarmText);
			this.m_grpCommands.Controls.Add(this.m_btnPause);
			resources.ApplyResources(this.m_grpCommands, "m_grpCommands");
			this.m_grpCommands.Name = "m_grpCommands";
			this.m_grpCommands.TabStop = false;
			// 
			// m_btnDisplay
			// 
			resources.ApplyResources(this.m_btnDisplay, "m_btnDisplay");
			this.m_btnDisplay.AutoCheck = false;
			this.m_btnDisplay.Name = "m_btnDisplay";
			this.m_btnDisplay.UseVisualStyleBackColor = true;
			this.m_btnDisplay.Click += new System.EventHandler(this.OnDisplay);
			// 
			// m_btnRecordDisplay
			// 
			resources.ApplyResources(this.m_btnRecordDisplay, "m_btnRecordDisplay");
			this.m_btnRecordDisplay.AutoCheck = false;
			this.m_btnRecordDisplay.Name = "m_btnRecordDisplay";
			this.m_btnRecordDisplay.UseMnemonic = false;
			this.m_btnRecordDisplay.UseVisualStyleBackColor = true;
			this.m_btnRecordDisplay.Click += new System.EventHandler(this.OnRecordDisplay);
			// 
			// m_btnDisplayText
			// 
			resources.ApplyResources(this.m_btnDisplayText, "m_btnDisplayText");
			this.m_btnDisplayText.AutoCheck = false;
			this.m_btnDisplayText.Name = "m_btnDisplayText";
			this.m_btnDisplayText.UseVisualStyleBackColor = true;
			this.m_btnDisplayText.Click += new System.EventHandler(this.OnDisplayText);
			// 
			// m_btnDisplayAlarmText
			// 
			resources.ApplyResources(this.m_btnDisplayAlarmText, "m_btnDisplayAlarmText");
			this.m_btnDisplayAlarmText.AutoCheck = false;
			this.m_btnDisplayAlarmText.Name = "m_btnDisplayAlarmText";
			this.m_btnDisplayAlarmText.TabStop = false;
			this.m_btnDisplayAlarmText.UseVisualStyleBackColor = true;
			// 
			// m_btnPause
			// 
			resources.ApplyResources(this.m_btnPause, "m_btnPause");
			this.m_btnPause.AutoCheck = false;
			this.m_btnPause.Name = "m_btnPause";
			this.m_btnPause.UseVisualStyleBackColor = true;
			this.m_btnPause.Click += new System.EventHandler(this.OnPause);
			// 
			// m_edMacroName
			// 
			resources.ApplyResources(this.m_edMacroName, "m_edMacroName");
			this.m_edMacroName.Name = "m_edMacroName";
			// 
			// m_edMacroDescr
			// 
			resources.ApplyResources(this.m_edMacroDescr, "m_edMacroDescr");
			this.m_edMacroDescr.Name = "m_edMacroDescr";
			// 
			// m_lblMacroName
			// 
			resources.ApplyResources(this.m_lblMacroName, "m_lblMacroName");
			this.m_lblMacroName.Name = "m_lblMacroName";
			// 
			// m_lblMacroDescr
			// 
			resources.ApplyResources(this.m_lblMacroDescr, "m_lblMacroDescr");
			this.m_lblMacroDescr.Name = "m_lblMacroDescr";
			// 
			// m_lblUserName
			// 
			resources.ApplyResources(this.m_lblUserName, "m_lblUserName");
			this.m_lblUserName.Name = "m_lblUserName";
			// 
			// m_txtUserName
			// 
			this.m_txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.m_txtUserName, "m_txtUserName");
			this.m_txtUserName.Name = "m_txtUserName";
			// 
			// m_lblUserPriority
			// 
			resources.ApplyResources(this.m_lblUserPriority, "m_lblUserPriority");
			this.m_lblUserPriority.Name = "m_lblUserPriority";
			// 
			// m_cboPriority
			// 
			this.m_cboPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cboPriority.FormattingEnabled = true;
			resources.ApplyResources(this.m_cboPriority, "m_cboPriority");
			this.m_cboPriority.Name = "m_cboPriority";
			// 
			// m_grpCommon
			// 
			resources.ApplyResources(this.m_grpCommon, "m_grpCommon");
			this.m_grpCommon.Controls.Add(this.m_btnCancel);
			this.m_grpCommon.Controls.Add(this.m_btnSave);
			this.m_grpCommon.Controls.Add(this.m_btnDelete);
			this.m_grpCommon.Controls.Add(this.m_btnEdit);
			this.m_grpCommon.Controls.Add(this.m_btnAddDevice);
			this.m_grpCommon.Name = "m_grpCommon";
			this.m_grpCommon.TabStop = false;
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			// 
			// m_btnSave
			// 
			resources.ApplyResources(this.m_btnSave, "m_btnSave");
			this.m_btnSave.Name = "m_btnSave";
			this.m_btnSave.UseVisualStyleBackColor = true;
			// 
			// m_btnDelete
			// 
			resources.ApplyResources(this.m_btnDelete, "m_btnDelete");
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.UseVisualStyleBackColor = true;
			this.m_btnDelete.Click += new System.EventHandler(this.OnDelete);
			// 
			// m_btnEdit
			// 
			resources.ApplyResources(this.m_btnEdit, "m_btnEdit");
			this.m_btnEdit.AutoCheck = false;
			this.m_btnEdit.Name = "m_btnEdit";
			this.m_btnEdit.TabStop = false;
			this.m_btnEdit.UseVisualStyleBackColor = true;
			this.m_btnEdit.Click += new System.EventHandler(this.OnEdit);
			// 
			// m_btnAddDevice
			// 
			resources.ApplyResources(this.m_btnAddDevice, "m_btnAddDevice");
			this.m_btnAddDevice.AutoCheck = false;
			this.m_btnAddDevice.Name = "m_btnAddDevice";
			this.m_btnAddDevice.TabStop = false;
			this.m_btnAddDevice.UseVisualStyleBackColor = true;
			this.m_btnAddDevice.Click += new System.EventHandler(this.OnAddDevice);
			// 
			// m_commandView
			// 
			this.m_commandView.FullRowSelect = true;
			this.m_commandView.HideSelection = true;
			this.m_commandView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			resources.ApplyResources(this.m_commandView, "m_commandView");
			this.m_commandView.Name = "m_commandView";
			this.m_commandView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeCommandsAfterSelect);
			this.m_commandView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnTreeCommandsBeforeSelect);
			this.m_commandView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTreeCommandsKeyDown);
			this.m_commandView.DoubleClick += new System.EventHandler(this.OnTreeCommandsDoubleClick);
			this.m_commandView.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.OnTreeCommandsDrawNode);
			// 
			// m_lblHelp
			// 
			this.m_lblHelp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.m_lblHelp, "m_lblHelp");
			this.m_lblHelp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.m_lblHelp.Name = "m_lblHelp";
			// 
			// m_macroPause
			// 
			resources.ApplyResources(this.m_macroPause, "m_macroPause");
			this.m_macroPause.Name = "m_macroPause";
			// 
			// m_macroDisplayOnMonitor
			// 
			resources.ApplyResources(this.m_macroDisplayOnMonitor, "m_macroDisplayOnMonitor");
			this.m_macroDisplayOnMonitor.Name = "m_macroDisplayOnMonitor";
			// 
			// m_macroDisplayTextOnMonitor
			// 
			resources.ApplyResources(this.m_macroDisplayTextOnMonitor, "m_macroDisplayTextOnMonitor");
			this.m_macroDisplayTextOnMonitor.Name = "m_macroDisplayTextOnMonitor";
			// 
			// MacroCommand
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_macroPause);
			this.Controls.Add(this.m_macroDisplayOnMonitor);
			this.Controls.Add(this.m_macroDisplayTextOnMonitor);
			this.Controls.Add(this.m_lblHelp);
			this.Controls.Add(this.m_commandView);
			this.Controls.Add(this.m_grpCommon);
			this.Controls.Add(this.m_cboPriority);
			this.Controls.Add(this.m_lblUserPriority);
			this.Controls.Add(this.m_txtUserName);
			this.Controls.Add(this.m_lblUserName);
			this.Controls.Add(this.m_lblMacroDescr);
			this.Controls.Add(this.m_lblMacroName);
			this.Controls.Add(this.m_edMacroDescr);
			this.Controls.Add(this.m_edMacroName);
			this.Controls.Add(this.m_grpCommands);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "MacroCommand";
			this.m_grpCommands.ResumeLayout(false);
			this.m_grpCommon.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();		
		}

		[HandleProcessCorruptedStateExceptions ]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Finalizer path: only the base class is told; managed members are not touched.
			if (disposing == false)
			{
				base.Dispose(false);
				return;
			}
			// The finally block ensures the base disposal runs even if releasing this class's
			// resources throws.
			try
			{
			    ReleaseResources();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		private void ReleaseResources()
		{
			// Releases designer components, the settings service and the command list; fields are
			// nulled so that later use meets null instead of disposed objects.
			if (this.components != null)
			{
				this.components.Dispose();
			}
			this.m_hMonitorSettings = null;
			IDisposable disposableSettings = this.m_hSettingsService as IDisposable;
			if (disposableSettings != null)
			{
				disposableSettings.Dispose();
			}
			this.m_hSettingsService = null;
			if (this.m_commandArray != null)
			{
				this.m_commandArray.Clear();
				IDisposable disposableCommands = this.m_commandArray as IDisposable;
				if (disposableCommands != null)
				{
					disposableCommands.Dispose();
				}
			}
		}

		//-----------------------------------functions---------------------------------------
		//------------------------------------public-----------------------------------------

		[return: MarshalAs (UnmanagedType.U1)]
		public unsafe bool SetMacroData (s_QS_Macro* pMacro, uint nCurrentUserPriority)
		{
			// Remains -1 (no selection) unless the macro's stored priority appears among the
			// offered priorities.
			int iSelectedIndex = -1;
			byte* pMacroBytes = (byte*) pMacro;
			// Text fields are read as ANSI strings at fixed offsets in the native structure.
			this.m_edMacroName.Text = Marshal.PtrToStringAnsi (new IntPtr (pMacroBytes + MacroNameOffset));
			// The name box is disabled when a macro is loaded; ClearMacroData enables it again.
			this.m_edMacroName.Enabled = false;
			this.m_edMacroDescr.Text = Marshal.PtrToStringAnsi (new IntPtr (pMacroBytes + MacroDescrOffset));
			this.m_txtUserName.Text = Marshal.PtrToStringAnsi (new IntPtr (pMacroBytes + MacroUserNameOffset));
			this.m_cboPriority.Items.Clear ();
			// The list offers priorities from the current user's priority up to 10. For example, a
			// user priority of 3 lists 3 to 10, and a stored priority of 5 selects index 2. A
			// stored priority of 2 matches nothing and leaves no selection, and a user priority of
			// 0 leaves the list empty.
			if (nCurrentUserPriority > 0U)
			{
				for (uint nPriority = nCurrentUserPriority; nPriority < 11U; nPriority++)
				{
					int iIndex = this.m_cboPriority.Items.Add ((object) nPriority);
					// The stored priority is read as a 32-bit int and compared with each candidate
					// priority as it is added.
					if ((int) nPriority == *(int*) (pMacroBytes + MacroPriorityOffset))
					{
						iSelectedIndex = iIndex;
					}
				}
			}
		    this.m_cboPriority.SelectedIndex = iSelectedIndex;
			// The native command pointer and count are read from their offsets and converted into
			// the managed MacroCmd list that the tree and the Save methods work on.
			this.m_commandArray = Module1.PLAYLIST_FromLorraVelNative (*(s_QS_MacroCmd**) (pMacroBytes + MacroCommandsOffset), (uint) (*(int*) (pMacroBytes + MacroCommandCountOffset)));
			// ShowMacroData also resets the selection to none.
			this.ShowMacroData ();
			// With nothing selected, the buttons that act on a selection start disabled.
			this.m_btnAddDevice.Enabled = false;
			this.m_btnEdit.Enabled = false;
			this.m_btnDelete.Enabled = false;
			return true;
		}

		[return: MarshalAs (UnmanagedType.U1)]
		public unsafe bool GetMacroData (s_QS_Macro* pMacro)
		{
			byte* pMacroBytes = (byte*) pMacro;
			*(int*) pMacro = 352;
			// The buffer sizes 32, 256 and 32 bound how many bytes each string conversion may
			// write into the structure.
			VelverioStringTable.ConvertToCharArray (this.m_edMacroName.Text, (sbyte*) (pMacroBytes + MacroNameOffset), 32U);
			VelverioStringTable.ConvertToCharArray (this.m_edMacroDescr.Text, (sbyte*) (pMacroBytes + MacroDescrOffset), 256U);
			VelverioStringTable.ConvertToCharArray (this.m_txtUserName.Text, (sbyte*) (pMacroBytes + MacroUserNameOffset), 32U);
			// With no priority selected, the priority field is not written and keeps whatever the
			// caller's structure held.
			if (this.m_cboPriority.SelectedItem != null)
			{
				*(int*) (pMacroBytes + MacroPriorityOffset) = int.Parse (this.m_cboPriority.SelectedItem.ToString ());
			}
			// The method's result comes from the command conversion, which writes both the command
			// pointer and the count into the structure.
			return MacroConversion.CommandsToNative (this.m_commandArray, (s_QS_MacroCmd**) (pMacroBytes + MacroCommandsOffset), (uint*) (pMacroBytes + MacroCommandCountOffset));
		}

		/// <summary>
		/// Resets the control for a new macro. The priority list is not touched here;
		/// SetCurrentUserDetails fills it.
		/// </summary>
		public void ClearMacroData ()
		{
			this.m_edMacroName.Enabled = true;
			this.m_edMacroName.Text = "";
			this.m_edMacroDescr.Text = "";
			this.m_txtUserName.Text = "";
			this.m_lblHelp.Text = "";
			this.m_iCurrentCommand = -1;
			this.m_iCurrentSubCommand = -1;
			// The list and the tree are cleared together so that their indices stay aligned.
			this.m_commandArray.Clear ();
			this.m_commandView.Nodes.Clear ();
			this.m_macroPause.ClearCommandData ();
			this.m_macroDisplayOnMonitor.ClearCommandData ();
			this.m_macroDisplayTextOnMonitor.ClearCommandData ();
		}

		public unsafe void SetCurrentUserDetails (s_QS_MoreInfoGetCurrentUserDetails* pUserDetails)
		{
			// The user name is read as an ANSI string from the start of the details structure.
			this.m_txtUserName.Text = Marshal.PtrToStringAnsi (new IntPtr ((void*) pUserDetails));
			this.m_cboPriority.Items.Clear ();
			uint nUserPriority = (uint) (*(int*) ((byte*) pUserDetails + UserDetailsPriorityOffset));
			// A priority of 4 lists 4 to 10 and selects the first entry (4); any value outside 1
			// to 10 leaves the list empty with no selection.
			if (nUserPriority > 0U && nUserPriority < 11U)
			{
				for (uint nPriority = nUserPriority; nPriority < 11U; nPriority++)
				{
					this.m_cboPriority.Items.Add ((object) nPriority);
				}
				this.m_cboPriority.SelectedIndex = 0;
			}
			else
			{
				this.m_cboPriority.SelectedIndex = -1;
			}
		}

		public void SetRecordingSitesList (List<MacroSite> recordingSites)
		{
			this.m_macroDisplayOnMonitor.SetRecordingSitesList (recordingSites);
		}

		public unsafe void SetRecorder (CqRecorder* pRecorder)
		{
			this.m_macroDisplayOnMonitor.SetRecorder (pRecorder);
			this.m_macroDisplayTextOnMonitor.SetRecorder (pRecorder);
			// The same recorder pointer is handed to both display editors and also kept in
			// m_pRecorder.
			this.m_pRecorder = pRecorder;
		}

		public void SetSiteVersion (uint nVersion)
		{
			this.m_macroDisplayOnMonitor.SetSiteVersion (nVersion);
			this.m_macroDisplayTextOnMonitor.SetSiteVersion (nVersion);
		}

		public void SetDelegateForCancel (EventHandler callback)
		{
			// Handlers are added, not replaced, so calling this twice attaches both.
			this.m_btnCancel.Click += callback;
		}

		public void SetDelegateForSave (EventHandler callback)
		{
			this.m_btnSave.Click += callback;
		}

		public void SetDelegateForTerminate (CallbackTerminate callback)
		{
			this.callbackTerminate = (CallbackTerminate) Delegate.Combine
				((Delegate) this.callbackTerminate, (Delegate) callback);
		}

		public void SetDelegateForPtzInfo (MacroDisplayOnMonitor.PtzInfoRequester callback)
		{
			this.m_macroDisplayOnMonitor.SetDelegateForPtzInfo (callback);
		}

		/// <summary>
		/// Checks run in a fixed order and the first failure's message is returned; null means
		/// every check passed. Trailing whitespace is ignored when testing the name, so a name of
		/// only spaces counts as empty.
		/// </summary>
		public string CheckForIncorrectness ()
		{
			string strError;
			string strTrimmedName = this.m_edMacroName.Text.TrimEnd ((char[]) null);
			if (string.IsNullOrEmpty (strTrimmedName))
			{
				strError = StringTable.LoadString ("IDS_MACRO_NAME_EMPTY");
			}
			else if (this.m_edMacroName.Text.IndexOfAny (new char[9]
			                                             {'\\', '/', ':', '*', '?', '"', '<', '>', '|'}) != -1)
			{
				strError = StringTable.LoadString ("IDS_INVALID_MACRO_NAME");
			}
			else if (this.m_cboPriority.SelectedIndex == -1)
			{
				strError = StringTable.LoadString ("IDS_MACRO_NO_PRIORITY");
			}
			else if (this.m_commandArray.Count == 0)
			{
				strError = StringTable.LoadString ("IDS_MACRO_NO_COMMANDS");
			}
			else
			{
				// At least one display, record or display-text command is required; a macro made
				// only of pauses fails this check.
				bool bHasDisplayCommand = false;
				foreach (MacroCmd cmd1 in this.m_commandArray)
				{
					if ((cmd1.eType == e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR) ||
					    (cmd1.eType == e_QS_MacroCmdType.QS_MACROCMD_RECORD) ||
					    (cmd1.eType == e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR))
					{
						bHasDisplayCommand = true;
					}
				}
				if (!bHasDisplayCommand)
				{
					strError = StringTable.LoadString ("IDS_MACRO_ONLY_PAUSE");
				}
				else
				{
					bool bConsecutiveTexts = false;
					// Each command is compared with the one after it, so the loop stops at Count -
					// 1. For example, [Pause, Text, Text] fails, while [Text, Pause, Text] passes.
					for (int iCommand = 0; iCommand < (this.m_commandArray.Count - 1); iCommand++)
					{
						MacroCmd cmd2 = this.m_commandArray[iCommand] as MacroCmd;
						if ((cmd2.eType == e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR) &&
						    ((this.m_commandArray[iCommand + 1] as MacroCmd).eType == e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR))
						{
							bConsecutiveTexts = true;
						}
					}
					if (bConsecutiveTexts)
					{
						strError = StringTable.LoadString ("IDS_MACRO_2DISPLAYTEXT");
					}
					else
					{
						// The trimmed name is written back to the name box only when every check
						// passes; for example, "Cam 1  " becomes "Cam 1".
						this.m_edMacroName.Text = strTrimmedName;
						strError = null;
					}
				}
			}
			return strError;
		}

		[return: MarshalAs (UnmanagedType.U1)]
		public bool Terminate ()
		{
			// The display editor is asked first; if it returns true, the text editor's Terminate
			// is not called at all.
			if (this.m_macroDisplayOnMonitor.Terminate ())
			{
				return true;
			}
		    if (this.m_macroDisplayTextOnMonitor.Terminate ())
			{
				return true;
			}
			return false;
		}


		public void OnReplyGetPtzInformation (MQS_RESULT iRes, uint nPresets, uint nAuxiliaries)
		{
			m_macroDisplayOnMonitor.OnReplyGetPtzInformation (iRes, nPresets, nAuxiliaries);
		}

		//-----------------------------------functions---------------------------------------
		//--------------------------------------private-------------------------------------
		private void ShowMacroData ()
		{
			// Rebuilds the tree from m_commandArray: one top-level node per command, tagged with
			// the command, so the node order matches the list order.
			this.m_commandView.Nodes.Clear ();
			this.m_iCurrentCommand = -1;
			this.m_iCurrentSubCommand = -1;
			this.m_lblHelp.Text = StringTable.LoadString ("IDS_ME_NOTENOSELECT");
			foreach (MacroCmd cmd1 in this.m_commandArray)
			{
				TreeNode node = new TreeNode ();
				node.Text = this.CommandToString (cmd1);
				node.Tag = cmd1;
				this.m_commandView.Nodes.Add (node);
				// Display and record commands get one child per device, each tagged with its
				// DisplayOnMonitor so that selection can find the sub-command index.
				if ((cmd1.eType == e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR) || 
				    (cmd1.eType == e_QS_MacroCmdType.QS_MACROCMD_RECORD))
				{
					MacroCmdRecordDisplayOnMonitor monitor1 = cmd1 as MacroCmdRecordDisplayOnMonitor;
					if (monitor1 == null)
					{
						return;
					}
					TreeNode node1 = node;
					if (monitor1.deviceList != null)
					{
						foreach (DisplayOnMonitor monitor2 in monitor1.deviceList)
						{
							node = new TreeNode ();
							node.NodeFont = this.m_hTreeFontRegular;
							node.Text = this.SubCommandToString (monitor2);
							node.Tag = monitor2;
							node1.Nodes.Add (node);
						}
					}
				}
				else if (cmd1.eType == e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR)
				{
					MacroCmdDisplayTextOnMonitor monitor3 = cmd1 as MacroCmdDisplayTextOnMonitor;
					if (monitor3 == null)
					{
						return;
					}
					TreeNode node2 = node;
					node = new TreeNode ();
					node.NodeFont = this.m_hTreeFontRegular;
					node.Text = this.SubCommandToString (monitor3);
					node2.Nodes.Add (node);
				}
			}
			// All nodes are expanded so that every device row is visible after loading.
			this.m_commandView.ExpandAll ();
		}

		/// <summary>
		/// Builds the label for a top-level node as the command type text plus a duration in
		/// brackets. Null is returned for any other type, or when the object is not of the class
		/// its type implies.
		/// </summary>
		private string CommandToString (MacroCmd command)
		{
			switch (command.eType)
			{
			case e_QS_MacroCmdType.QS_MACROCMD_PAUSE:
			{
				MacroCmdPause macroCmd1 = command as MacroCmdPause;
				if (macroCmd1 == null)
				{
					return null;
				}
				// Pause durations are divided by 1000 before formatting, while the other types
				// pass nDuration unchanged; for example, a pause nDuration of 5000 is formatted as
				// 5.
				return Module1.GetCmdSubTypeString (command.eType) + " (" + Module1.GetDurationString (macroCmd1.nDuration / 1000) + ")";
			}
			case e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR:
			case e_QS_MacroCmdType.QS_MACROCMD_RECORD:
			{
				MacroCmdRecordDisplayOnMonitor recordDisplayMacroCmd = command as MacroCmdRecordDisplayOnMonitor;
				if (recordDisplayMacroCmd == null)
				{
					return null;
				}
				return Module1.GetCmdSubTypeString (command.eType) + " (" + Module1.GetDurationString (recordDisplayMacroCmd.nDuration) + ")";
			}
			case e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR:
			{
				MacroCmdDisplayTextOnMonitor displayTextMacroCmd = command as MacroCmdDisplayTextOnMonitor;
				if (displayTextMacroCmd == null)
				{
					return null;
				}
				return Module1.GetCmdSubTypeString (command.eType) + " (" + Module1.GetDurationString (displayTextMacroCmd.nDuration) + ")";
			}
			}
			return null;
		}

		/// <summary>
		/// Enables or disables every editing control together. Edit needs a selected command and,
		/// for display and record commands, a selected device row; Delete needs only a selected
		/// command. For example, with a display command selected but no device row, Edit stays off
		/// while Delete is on.
		/// </summary>
		private void EnableControls ([MarshalAs (UnmanagedType.U1)] bool bEnable)
        {
            bool flag = true;
            if (m_iCurrentCommand == -1)
            {
                flag = false;
            }
            else
            {
                switch ((m_commandArray[m_iCurrentCommand] as MacroCmd).eType)
                {
                    case e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR:
                    case e_QS_MacroCmdType.QS_MACROCMD_RECORD:
                        if (m_iCurrentSubCommand == -1)
                        {
                            flag = false;
                        }
                        break;
                }
            }

            m_btnSave.Enabled = bEnable;
            m_btnCancel.Enabled = bEnable;
            m_btnAddDevice.Enabled = bEnable;
            m_btnDelete.Enabled = bEnable && (m_iCurrentCommand != -1);
            m_btnEdit.Enabled = bEnable && flag;
            m_btnPause.Enabled = bEnable;
            m_btnDisplay.Enabled = bEnable;
            m_btnRecordDisplay.Enabled = bEnable;
            m_btnDisplayText.Enabled = bEnable;
            m_btnDisplayAlarmText.Enabled = bEnable;
            m_commandView.Enabled = bEnable;
        }

		/// <summary>
		/// Searches only the direct children of parentNode and matches a node whose Tag is the very
		/// same object as display.
		/// </summary>
		private TreeNode FindTreeNode (TreeNode parentNode, DisplayOnMonitor display)
		{
			if ((null == parentNode) || (null == display))
			{
				return null;
			}
			foreach (TreeNode node in parentNode.Nodes)
			{
				if ((object) display == node.Tag)
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Searches only the top-level nodes and matches by reference on Tag.
		/// </summary>
		private TreeNode FindTreeNode (MacroCmd command)
		{
			if (null == command)
			{
				return null;
			}
			foreach (TreeNode node in m_commandView.Nodes)
			{
				if ((object) command == node.Tag)
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the list position of the first entry that compares equal to command, or -1 for
		/// null or no match.
		/// </summary>
		private int FindCommandIndex (MacroCmd command)
		{
            if (null == command)
            {
                return -1;
            }
            foreach (MacroCmd cmd in m_commandArray)
            {
                if (command == cmd)
                {
                    return m_commandArray.IndexOf(cmd);
                }
            }
            return -1;
		}

		/// <summary>
		/// Gives the position of display inside the command's device list, or -1 when either
		/// argument or the list is null, or when there is no match.
		/// </summary>
		private int FindSubcommandIndex (MacroCmdRecordDisplayOnMonitor cmdDisplay, DisplayOnMonitor display)
		{
			if (((null == cmdDisplay) || (null == display)) || (null == cmdDisplay.deviceList))
			{
				return -1;
			}
			foreach (DisplayOnMonitor monitor in cmdDisplay.deviceList)
			{
				if (display == monitor)
				{
					return cmdDisplay.deviceList.IndexOf(monitor);
				}
			}
			return -1;
		}

        [return: MarshalAs(UnmanagedType.U1)]
		private bool IsPreviousCommandUnlimited (int iCommandIndex)
		{
		    // Only runs when the list is not empty and iCommandIndex is not below Count; it then
		    // inspects the entry at iCommandIndex - 1.
		    if (m_commandArray.Count != 0 && m_commandArray.Count <= iCommandIndex)
		    {
		        MacroCmd previousCommand = m_commandArray[iCommandIndex - 1] as MacroCmd;
		        if (previousCommand != null)
		        {
		            switch (previousCommand.eType)
		            {
		                case e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR:
		                case e_QS_MacroCmdType.QS_MACROCMD_RECORD:
		                    MacroCmdRecordDisplayOnMonitor display1 = previousCommand as MacroCmdRecordDisplayOnMonitor;
		                    // A duration of 0 is what makes the method return true; pause commands
		                    // always yield false.
		                    if (display1 != null && display1.nDuration == 0U)
		                    {
		                        return true;
		                    }
		                    return false;
		                case e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR:
		                    MacroCmdDisplayTextOnMonitor display2 = previousCommand as MacroCmdDisplayTextOnMonitor;
		                    if (display2 != null && display2.nDuration == 0U)
		                    {
		                        return true;
		                    }
		                    return false;
		            }
		        }
		    }
		    return false;
		}

		private void OnTreeCommandsBeforeSelect (object sender, TreeViewCancelEventArgs e)
		{
			// Selection changes that come from neither mouse nor keyboard (action Unknown) are
			// cancelled. A null node is not blocked by this check.
			if (e.Action == TreeViewAction.Unknown && e.Node != null)
			{
				e.Cancel = true;
			}
		}

		private void OnTreeCommandsAfterSelect (object sender, TreeViewEventArgs e)
		{
			// A node with no parent is a command; a node with a parent is a device or text detail
			// row, and its command is taken from the parent's tag.
			TreeNode node = e.Node.Parent;
			this.m_lblHelp.Text = StringTable.LoadString ("IDS_ME_NOTESELECTED");
			if (node == null)
			{
				// The selected command index is looked up from the node's tag, and the sub-command
				// is cleared.
				MacroCmd cmd2 = e.Node.Tag as MacroCmd;
				this.m_iCurrentCommand = this.FindCommandIndex (cmd2);
				this.m_iCurrentSubCommand = -1;
				switch (cmd2.eType)
				{
				case e_QS_MacroCmdType.QS_MACROCMD_PAUSE:
					MacroCmdPause pause = cmd2 as MacroCmdPause;
					if (pause == null)
					{
						return;
					}
					this.m_iCurrentSubCommand = -1;
					this.m_btnAddDevice.Enabled = false;
					this.m_btnDelete.Enabled = true;
					this.m_btnEdit.Enabled = true;
					return;
				case e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR:
				case e_QS_MacroCmdType.QS_MACROCMD_RECORD:
					MacroCmdRecordDisplayOnMonitor display = cmd2 as MacroCmdRecordDisplayOnMonitor;
					if (display == null)
					{
						return;
					}
					// A display or record command accepts new devices, but Edit waits until a
					// specific device row is chosen.
					this.m_btnAddDevice.Enabled = true;
					this.m_btnDelete.Enabled = true;
					this.m_btnEdit.Enabled = false;
					return;
				case e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR:
					MacroCmdDisplayTextOnMonitor monitor4 = cmd2 as MacroCmdDisplayTextOnMonitor;
					if (monitor4 == null)
					{
						return;
					}
					this.m_iCurrentSubCommand = -1;
					this.m_btnAddDevice.Enabled = false;
					this.m_btnDelete.Enabled = true;
					this.m_btnEdit.Enabled = true;
					return;
				}
			}
			else
			{
				MacroCmd cmd1 = node.Tag as MacroCmd;
				switch (cmd1.eType)
				{
				case e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR:
				case e_QS_MacroCmdType.QS_MACROCMD_RECORD:
					MacroCmdRecordDisplayOnMonitor display2 = cmd1 as MacroCmdRecordDisplayOnMonitor;
					if (display2 == null)
					{
						return;
					}
					// A device row sets both the command index and the sub-command index, which
					// SaveMacroDisplay uses to replace that device.
					this.m_iCurrentCommand = this.FindCommandIndex (display2);
					if (this.m_iCurrentCommand != -1)
					{
						DisplayOnMonitor monitor = e.Node.Tag as DisplayOnMonitor;
						this.m_iCurrentSubCommand = this.FindSubcommandIndex (display2, monitor);
						this.m_btnAddDevice.Enabled = true;
						this.m_btnDelete.Enabled = true;
						this.m_btnEdit.Enabled = true;
					}
					return;
				case e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR:
					MacroCmdDisplayTextOnMonitor monitor5 = cmd1 as MacroCmdDisplayTextOnMonitor;
					if (monitor5 == null)
					{
						return;
					}
					this.m_iCurrentCommand = this.FindCommandIndex (monitor5);
					if (this.m_iCurrentCommand != -1)
					{
						this.m_btnAddDevice.Enabled = false;
						this.m_btnDelete.Enabled = true;
						this.m_btnEdit.Enabled = true;
					}
					return;
				}
			}
		}

		private void OnTreeCommandsKeyDown (object sender, KeyEventArgs e)
		{
			// Space clears the selection. With m_iCurrentCommand at -1, the next added command is
			// appended at the end instead of inserted.
			if (e.KeyCode == Keys.Space)
			{
				this.m_commandView.SelectedNode = null;
				e.Handled = true;
				this.m_lblHelp.Text = StringTable.LoadString ("IDS_ME_NOTENOSELECT");
				this.m_iCurrentCommand = -1;
				this.m_iCurrentSubCommand = -1;
				this.m_btnAddDevice.Enabled = false;
				this.m_btnDelete.Enabled = false;
				this.m_btnEdit.Enabled = false;
			}
		}

		private void OnTreeCommandsDoubleClick (object sender, EventArgs e)
		{
			// A double-click opens the same edit path as the Edit button, but only when a command
			// is selected.
			if (this.m_iCurrentCommand != -1)
			{
				this.OnEdit (sender, e);
			}
		}

		/// <summary>
		/// Owner-draws node text in three styles. While the tree is disabled, nodes are grey,
		/// except the selected node during an edit. A selected node uses the system highlight
		/// colours. All other nodes use the tree's own colours.
		/// </summary>
		private void OnTreeCommandsDrawNode (object sender, DrawTreeNodeEventArgs e)
		{
			//this treeview display the command of macro
			Font font;
			Rectangle area = new Rectangle (e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
			StringFormat format = new StringFormat ();
			SolidBrush brush = new SolidBrush (this.m_commandView.BackColor);
			SolidBrush brush2 = new SolidBrush (this.m_commandView.ForeColor);
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Center;
			if ((!this.m_commandView.Enabled) && ((this.m_eEditMode != EditMode.eEdit) || (!e.Node.IsSelected)))
			{
				e.Graphics.FillRectangle (brush, area);
				// Nodes without their own NodeFont fall back to the tree font, which is the bold
				// one set in the constructor.
				font = e.Node.NodeFont;
				if (font == null)
				{
					font = this.m_commandView.Font;
				}
				e.Graphics.DrawString (e.Node.Text, font, Brushes.Gray, (RectangleF) area, format);
			}
			else if (e.Node.IsSelected)
			{
				e.Graphics.FillRectangle (SystemBrushes.Highlight, area);
				font = e.Node.NodeFont;
				if (font == null)
				{
					font = this.m_commandView.Font;
				}
				e.Graphics.DrawString (e.Node.Text, font, SystemBrushes.HighlightText, (RectangleF) area, format);
			}
			else
			{
				e.Graphics.FillRectangle (brush, area);
				font = e.Node.NodeFont;
				if (font == null)
				{
					font = this.m_commandView.Font;
				}
				e.Graphics.DrawString (e.Node.Text, font, brush2, (RectangleF) area, format);
			}
			// Only the objects created in this handler are disposed; the shared system brushes are
			// left alone.
			format.Dispose ();
			brush.Dispose ();
			brush2.Dispose ();
		}

		private void OnMacroDisplayCheckRelatedMonitorChanged ([MarshalAs (UnmanagedType.U1)] bool bChecked)
		{
			if (bChecked)
			{
				this.m_lblHelp.Text = StringTable.LoadString ("IDS_ME_NOTE_RELATED_MONITOR");
			}
			else
			{
				this.m_lblHelp.Text = "";
			}
		}

		/// <summary>
		/// When the display editor terminates, the text editor is asked to terminate too. Callbacks
		/// fire here only if that call returns false; OnMacroDisplayTextTerminated fires them when
		/// the text editor reports its own termination.
		/// </summary>
		private void OnMacroDisplayTerminated ()
		{
			bool flag1 = true;
			if (this.m_macroDisplayTextOnMonitor.Terminate () != flag1)
			{
				if (callbackTerminate != null)
				{
					callbackTerminate ();
				}
			}
		}

		private void OnMacroDisplayTextTerminated ()
		{
			if (callbackTerminate != null)
			{
				callbackTerminate ();
			}
		}

		/// <summary>
		/// Applies the pause editor's result. If validation fails, a message is shown and the
		/// method returns with the editor still open and the edit mode unchanged.
		/// </summary>
		private void SaveMacroPause ()
		{
			MacroCmd cmd1;
			MacroCmdPause cmd2 = null;
			TreeNode node = null;
			TreeNode node2 = null;
			String str;
			str = m_macroPause.CheckForIncorrectness();
			if (null != str)
			{
				VelverioMsgBox.Show (str, StringTable.LoadString ("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm ());
				this.m_commandView.Focus ();
				return;
			}
			cmd2 = this.m_macroPause.GetCommandData();
			if (cmd2 != null)
			{
				// In add mode the new command goes before the selected one; with no selection it
				// is appended.
				if (this.m_eEditMode == EditMode.eAddCommand)
				{
					node = new TreeNode ();
					node.Text = this.CommandToString (cmd2);
					node.Tag = cmd2;
					if (-1 == this.m_iCurrentCommand)
					{
						this.m_commandArray.Add (cmd2);
						this.m_commandView.Nodes.Add (node);
					}
					else
					{
						// Inserting shifts the selected command down one place, so the index is
						// incremented to keep pointing at it; for example, with 2 selected, the
						// new pause takes index 2 and the old command moves to 3.
						this.m_commandArray.Insert (this.m_iCurrentCommand, cmd2);
						this.m_commandView.Nodes.Insert (this.m_iCurrentCommand, node);
						this.m_iCurrentCommand++;
					}
				}
				else
				{
					if (this.m_eEditMode == EditMode.eEdit)
					{
						// In edit mode the list entry is replaced at the same index, and the
						// existing tree node is retagged and relabelled.
						cmd1 = this.m_commandArray[this.m_iCurrentCommand] as MacroCmd;
						node2 = this.FindTreeNode (cmd1);
						if (node2 != null)
						{
							this.m_commandArray.RemoveAt (this.m_iCurrentCommand);
							this.m_commandArray.Insert (this.m_iCurrentCommand, cmd2);
							node2.Tag = cmd2;
							node2.Text = this.CommandToString (cmd2);
						}
					}
				}
			}
			// The shared controls are restored, the toggle buttons are unchecked and the edit mode
			// is reset, so the next button press starts from eNone.
			this.EnableControls (true);
			this.m_btnAddDevice.Enabled = false;
			this.m_btnPause.Checked = false;
			this.m_btnEdit.Checked = false;
			this.m_btnAddDevice.Checked = false;
			this.m_commandView.Focus ();
			if (-1 != this.m_iCurrentCommand)
			{
				this.m_lblHelp.Text = StringTable.LoadString ("IDS_ME_NOTESELECTED");
			}
			else
			{
				this.m_lblHelp.Text = StringTable.LoadString ("IDS_ME_NOTENOSELECT");
			}
			this.m_eEditMode = EditMode.eNone;
			this.m_macroPause.Visible = false;
		}

		/// <summary>
		/// Applies the display or record editor's result. The editor returns a command whose first
		/// device is the one just edited. eEdit replaces the selected device, eAddCommand inserts a
		/// new command, and any other mode adds the device to the selected command.
		/// </summary>
		private void SaveMacroDisplay ()
		{
			MacroCmdRecordDisplayOnMonitor cmd1;
			MacroCmdRecordDisplayOnMonitor cmd2 = null;
			MacroCmdRecordDisplayOnMonitor cmd3 = null;
			TreeNode node = null;
			TreeNode node2 = null;
			DisplayOnMonitor monitor3 = null;
			String str = null;
			TreeNode node3 = null;
			TreeNode node4 = null;
			DisplayOnMonitor monitor5 = null;
			DisplayOnMonitor monitor6 = null;
			DisplayOnMonitor monitor7 = null;
			String str2 = null;
			DisplayOnMonitor monitor8 = null;
			TreeNode node5 = null;
			str = m_macroDisplayOnMonitor.CheckForIncorrectness();
			if (null != str)
			{
				VelverioMsgBox.Show (str, StringTable.LoadString ("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm ());
				this.m_commandView.Focus ();
				return;
			}
			cmd2 = this.m_macroDisplayOnMonitor.GetCommandData();
			if (cmd2 != null)
			{
				if (this.m_eEditMode == EditMode.eEdit)
				{
					cmd3 = this.m_commandArray[this.m_iCurrentCommand] as MacroCmdRecordDisplayOnMonitor;
					node2 = this.FindTreeNode (cmd3);
					if ((node2 != null) && (cmd3 != null))
					{
						monitor3 = cmd2.deviceList[0] as DisplayOnMonitor;
						// Checks run in order and any failure returns with the editor still open.
						// The monitor-layout check only warns, and the save continues after it.
						if (!this.CheckRelatedDevices (monitor3, cmd3))
						{
							VelverioMsgBox.Show (StringTable.LoadString ("IDS_MACRO_NOTUNIQUE_RELDEV"), StringTable.LoadString ("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm ());
							this.m_commandView.Focus ();
							return;
						}
						if (!this.CheckAndUpdateMonitors (monitor3, cmd3))
						{
							this.m_commandView.Focus ();
							return;
						}
						if (!this.CheckUnique (monitor3, cmd3))
						{
							str2 = StringTable.LoadFormattedString ("IDS_ME_NOTUNIQUE", monitor3.sourceDevice.strDevName, monitor3.Tx.strSiteName);
							VelverioMsgBox.Show (str2, StringTable.LoadString ("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm ());
							this.m_commandView.Focus ();
							return;
						}
						if (!this.CheckMonitorsLayout (monitor3.monitorDevice))
						{
							VelverioMsgBox.Show (StringTable.LoadString ("IDS_MACRO_NOTDEFINED_MONITOR"), StringTable.LoadString ("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm ());
						}
						// Duration and alarm-text settings apply to the whole command, so they are
						// copied onto the existing command; when alarm text is off, its related
						// fields are zeroed.
						cmd3.nDuration = cmd2.nDuration;
						cmd3.bDisplayAlarmText = cmd2.bDisplayAlarmText;
						if (cmd3.bDisplayAlarmText != 0)
						{
							cmd3.nAlarmTextDuration = cmd2.nAlarmTextDuration;
							cmd3.bBlink = cmd2.bBlink;
							cmd3.nPositionX = cmd2.nPositionX;
							cmd3.nPositionY = cmd2.nPositionY;
						}
						else
						{
							cmd3.nAlarmTextDuration = 0U;
							cmd3.bBlink = 0;
							cmd3.nPositionX = 0U;
							cmd3.nPositionY = 0U;
						}
						node2.Text = this.CommandToString (cmd2);
						// The device at m_iCurrentSubCommand is swapped for the edited one in both
						// the device list and its tree node.
						node3 = this.FindTreeNode (node2, cmd3.deviceList[this.m_iCurrentSubCommand] as DisplayOnMonitor);
						if (node3 != null)
						{
							monitor5 = cmd2.deviceList[0] as DisplayOnMonitor;
							cmd3.deviceList.RemoveAt (this.m_iCurrentSubCommand);
							cmd3.deviceList.Insert (this.m_iCurrentSubCommand, monitor5);
							node3.Tag = monitor5;
							node3.Text = this.SubCommandToString (monitor5);
						}
					}
				}
				else
				{
					if (this.m_eEditMode == EditMode.eAddCommand)
					{
						monitor6 = cmd2.deviceList[0] as DisplayOnMonitor;
						if (!this.CheckMonitorsLayout (monitor6.monitorDevice))
						{
							VelverioMsgBox.Show (StringTable.LoadString ("IDS_MACRO_NOTDEFINED_MONITOR"), StringTable.LoadString ("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm ());
						}
						node = new TreeNode ();
						node.Text = this.CommandToString (cmd2);
						node.Tag = cmd2;
						// Same insertion rule as for pauses: append when nothing is selected,
						// otherwise insert before the selection and advance the index.
						if (this.m_iCurrentCommand == -1)
						{
							this.m_commandView.Nodes.Add (node);
							this.m_commandArray.Add (cmd2);
						}
						else
						{
							this.m_commandArray.Insert (this.m_iCurrentCommand, cmd2);
							this.m_commandView.Nodes.Insert (this.m_iCurrentCommand, node);
							this.m_iCurrentCommand++;
						}
						node4 = node;
					}
					else
					{
						// Adding a device: the selected command receives the editor's first device
						// and its shared settings, after the same checks as in edit mode.
						cmd1 = this.m_commandArray[this.m_iCurrentCommand] as MacroCmdRecordDisplayOnMonitor;
						node2 = this.FindTreeNode (cmd1);
						if ((node2 != null) && (cmd1 != null))
						{
							monitor7 = cmd2.deviceList[0] as DisplayOnMonitor;
							if (!this.CheckRelatedDevices (monitor7, cmd1))
							{
								VelverioMsgBox.Show (StringTable.LoadString ("IDS_MACRO_NOTUNIQUE_RELDEV"), StringTable.LoadString ("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm ());
								this.m_commandView.Focus ();
								return;
							}
							if (!this.CheckAndUpdateMonitors (monitor7, cmd1))
							{
								this.m_commandView.Focus ();
								return;
							}
							if (!this.CheckUnique (monitor7, cmd1))
							{
								monitor8 = cmd2.deviceList[0] as DisplayOnMonitor;
								str2 = StringTable.LoadFormattedString ("IDS_ME_NOTUNIQUE", monitor8.sourceDevice.strDevName, monitor8.Tx.strSiteName);
								VelverioMsgBox.Show (str2, StringTable.LoadString ("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm ());
								this.m_commandView.Focus ();
								return;
							}
							if (!this.CheckMonitorsLayout (monitor7.monitorDevice))
							{
								VelverioMsgBox.Show (StringTable.LoadString ("IDS_MACRO_NOTDEFINED_MONITOR"), StringTable.LoadString ("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm ());
							}
							cmd1.nDuration = cmd2.nDuration;
							cmd1.bDisplayAlarmText = cmd2.bDisplayAlarmText;
							if (cmd1.bDisplayAlarmText != 0)
							{
								cmd1.nAlarmTextDuration = cmd2.nAlarmTextDuration;
								cmd1.bBlink = cmd2.bBlink;
								cmd1.nPositionX = cmd2.nPositionX;
								cmd1.nPositionY = cmd2.nPositionY;
							}
							else
							{
								cmd1.nAlarmTextDuration = 0U;
								cmd1.bBlink = 0;
								cmd1.nPositionX = 0U;
								cmd1.nPositionY = 0U;
							}
							node2.Text = this.CommandToString (cmd2);
							node4 = node2;
							cmd1.deviceList.Add (cmd2.deviceList[0]);
						}
					}
					// Child nodes for the editor's devices are added under the new or updated
					// command node, which is then expanded.
					if (cmd2.deviceList != null)
					{
						foreach (DisplayOnMonitor monitor1 in cmd2.deviceList)
						{
							node5 = new TreeNode();
							node5.NodeFont = this.m_hTreeFontRegular;
							node5.Text = this.SubCommandToString(monitor1);
							node5.Tag = monitor1;
							node4.Nodes.Add(node5);
						}
						node4.Expand ();
					}
				}
			}
			this.EnableControls (true);
			// This reads the edit mode before it is reset below, so Add Device stays off only
			// after a new command was added.
			this.m_btnAddDevice.Enabled = (EditMode.eAddCommand != this.m_eEditMode);
			this.m_btnDisplay.Checked = false;
			this.m_btnRecordDisplay.Checked = false;
			this.m_btnEdit.Checked = false;
			this.m_btnAddDevice.Checked = false;
			this.m_commandView.Focus ();
			if (-1 != this.m_iCurrentCommand)
			{
				this.m_lblHelp.Text = StringTable.LoadString ("IDS_ME_NOTESELECTED");
			}
			else
			{
				this.m_lblHelp.Text = StringTable.LoadString ("IDS_ME_NOTENOSELECT");
			}
			this.m_eEditMode = EditMode.eNone;
			this.m_macroDisplayOnMonitor.Visible = false;
		}

        /// <summary>
        /// Applies the display-text editor's result. Add mode creates a tagged command node with
        /// one untagged detail child; edit mode replaces the list entry and updates both labels. An
        /// undefined monitor only triggers a warning.
        /// </summary>
        private void SaveMacroDisplayText()
        {
            MacroCmdDisplayTextOnMonitor cmd1;
            TreeNode node1;
            TreeNode node2;
            TreeNode node3 = null;
            string strError;
            cmd1 = null;
            node1 = null;
            node3 = null;
            node2 = null;
            strError = m_macroDisplayTextOnMonitor.CheckForIncorrectness();
            if (null != strError)
            {
                VelverioMsgBox.Show(strError, StringTable.LoadString("IDS_MACRO_EDITOR"), MessageBoxButtons.OK,
                               MessageBoxIcon.Exclamation, base.FindForm());
                this.m_commandView.Focus();
                return;
            }
            cmd1 = this.m_macroDisplayTextOnMonitor.GetCommandData();
            if (cmd1 != null)
            {
                if (this.m_eEditMode == EditMode.eAddCommand)
                {
                    if (!this.CheckMonitorsLayout(cmd1.monitorDevice))
                    {
                        VelverioMsgBox.Show(StringTable.LoadString("IDS_MACRO_NOTDEFINED_MONITOR"),
                                       StringTable.LoadString("IDS_MACRO_EDITOR"), MessageBoxButtons.OK,
                                       MessageBoxIcon.Exclamation, base.FindForm());
                    }
                    node1 = new TreeNode();
                    node1.Text = this.CommandToString(cmd1);
                    node1.Tag = cmd1;
                    // node3 keeps the command node while node1 is reused for its detail child; the
                    // child is attached after the parent is in the tree.
                    node3 = node1;
                    node1 = new TreeNode();
                    node1.NodeFont = this.m_hTreeFontRegular;
                    node1.Text = this.SubCommandToString(cmd1);
                    if (-1 == this.m_iCurrentCommand)
                    {
                        this.m_commandArray.Add(cmd1);
                        this.m_commandView.Nodes.Add(node3);
                    }
                    else
                    {
                        this.m_commandArray.Insert(this.m_iCurrentCommand, cmd1);
                        this.m_commandView.Nodes.Insert(this.m_iCurrentCommand, node3);
                        this.m_iCurrentCommand++;
                    }
                    node3.Nodes.Add(node1);
                    node3.Expand();
                }
                else if (this.m_eEditMode == EditMode.eEdit)
                {
                    node2 = this.FindTreeNode(this.m_commandArray[this.m_iCurrentCommand] as MacroCmd);
                    if (node2 != null)
                    {
                        if (!this.CheckMonitorsLayout(cmd1.monitorDevice))
                        {
                            VelverioMsgBox.Show(StringTable.LoadString("IDS_MACRO_NOTDEFINED_MONITOR"),
                                           StringTable.LoadString("IDS_MACRO_EDITOR"), MessageBoxButtons.OK,
                                           MessageBoxIcon.Exclamation, base.FindForm());
                        }
                        this.m_commandArray.RemoveAt(this.m_iCurrentCommand);
                        this.m_commandArray.Insert(this.m_iCurrentCommand, cmd1);
                        node2.Tag = cmd1;
                        node2.Text = this.CommandToString(cmd1);
                        // The detail row is the first child, which is relabelled from the new
                        // command.
                        if ((node2.Nodes.Count != 0))
                        {
                            TreeNode node4=node2.Nodes[0];
                            node4.Text = this.SubCommandToString(cmd1);
                        }
                    }
                }
            }
			this.EnableControls (true);
			// Text commands never take extra devices, so Add Device is turned off after saving.
			this.m_btnAddDevice.Enabled = false;
			this.m_btnDisplayText.Checked = false;
			this.m_btnDisplayAlarmText.Checked = false;
			this.m_btnEdit.Checked = false;
			this.m_btnAddDevice.Checked = false;
			this.m_commandView.Focus ();
			if (-1 != this.m_iCurrentCommand)
			{
				this.m_lblHelp.Text = StringTable.LoadString ("IDS_ME_NOTESELECTED");
			}
			else
			{
				this.m_lblHelp.Text = StringTable.LoadString ("IDS_ME_NOTENOSELECT");
			}
			this.m_eEditMode = EditMode.eNone;
			this.m_macroDisplayTextOnMonitor.Visible = false;
		}
		//--------------------------------------private-------------------------------------
		//---------------------------------member var-------------------------------
		protected ArrayList m_commandArray;
		/// <summary>
		/// Recorder pointer stored by SetRecorder, the same one handed to both display editors.
		/// </summary>
		protected unsafe CqRecorder* m_pRecorder;
		/// <summary>
		/// Selects what the open sub-editor's Save will do; eNone means no edit is pending.
		/// </summary>
		protected EditMode m_eEditMode;
		/// <summary>
		/// Index into m_commandArray and the top-level tree nodes, which share one order; -1 means
		/// no command is selected, so the next added command is appended.
		/// </summary>
		protected int m_iCurrentCommand;
		/// <summary>
		/// Index into the selected display or record command's device list; -1 when no device row
		/// is selected.
		/// </summary>
		protected int m_iCurrentSubCommand;
		protected enum EditMode
		{
			eNone,
			eEdit,
			eAddCommand,
			eAddSubCommand
		}
		//---------------------------------member var-------------------------------
	};
}
