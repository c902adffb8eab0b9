using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// CqwBookmarkDialogDesigner:
	/// control displayed inside the bookmark definition dialog
	/// must not be instanced directly
	/// </summary>
	public class CqwBookmarkDialogDesigner : VelverioUserControl
	{
		#region embededcontrols
		//--------------------------------------
		// includes for embeded controls
		//--------------------------------------
		private System.Windows.Forms.GroupBox m_grpDbFields;

		private VelverioUserControl m_FieldsPanel;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		private VelverioUserControlBuilder m_UserControlBuilder;

		private VelverioInputControl m_pSelectedInputControl;
		private List<BookmarkDbField> m_listDbFields;
		private List<string> m_listMustFields;
		
		private Point m_InitialUserControlLocation = new Point();
		private string m_sOperatorBetweenInputControls;
		
		// Control properties
		private bool m_bHasDataBeenModified;
		private bool m_bEnableInputText;
		private bool m_bEnableInputOperator;
		private bool m_bShowInputOperator;
		private bool m_bAllowControlsSelection;
		private int m_cDefaultGap;

		public delegate void DataModifiedEventHandler();

		private DataModifiedEventHandler m_DataModifiedHandler;

		/// <summary>
		/// The add and remove handlers are synchronized, so subscribers can be changed from other
		/// threads.
		/// </summary>
		public event DataModifiedEventHandler OnDataModified
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_DataModifiedHandler = (DataModifiedEventHandler)Delegate.Combine(m_DataModifiedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_DataModifiedHandler = (DataModifiedEventHandler)Delegate.Remove(m_DataModifiedHandler, value); }
		}

		protected void raise_OnDataModified()
		{
			// Copying the delegate first means a handler removed during the call does not cause a
			// null call.
			DataModifiedEventHandler handler = null;
			handler = this.m_DataModifiedHandler;
			if (handler == null) { }
			else
			{
				handler();
			}
		}

		/// <summary>
		/// Builds the field checkboxes right away from listDbFields. The must-field list is still
		/// null at this point, so no must checkboxes are created; use SetDbFields with two lists to
		/// get them.
		/// </summary>
		public CqwBookmarkDialogDesigner(List<BookmarkDbField> listDbFields, VelverioAttributes hAttributes) : base(hAttributes)
		{
			this.m_pSelectedInputControl = null;
			this.m_listDbFields = listDbFields;
			this.m_listMustFields = null;
			this.m_bHasDataBeenModified = false;
			this.m_bEnableInputText = true;
			this.m_bEnableInputOperator = true;
			this.m_bShowInputOperator = true;
			this.m_bAllowControlsSelection = true;
			this.m_cDefaultGap = 5;
			// Required designer support
			this.InitializeComponent();
			// Add DB fields
			this.AddDbFields();
			// Save the initial location of the user control builder
			Point p = this.m_UserControlBuilder.Location;
			this.m_InitialUserControlLocation = p;
			// register for builder events
			this.m_UserControlBuilder.MouseDown += new MouseEventHandler(this.OnBuilderMouseClick);
			this.m_UserControlBuilder.MouseClick += new MouseEventHandler(this.OnBuilderMouseClick);
			this.m_UserControlBuilder.ControlAdded += new ControlEventHandler(this.OnControlAddedToUserControl);
			this.m_UserControlBuilder.ControlRemoved += new ControlEventHandler(this.OnControlRemovedFromUserControl);
		}

		/// <summary>
		/// Leaves the field list empty; call SetDbFields before the user can tick fields.
		/// AddFieldToUserControl walks m_listDbFields without a null check.
		/// </summary>
		public CqwBookmarkDialogDesigner(VelverioAttributes hAttributes) : base(hAttributes)
		{
			this.m_pSelectedInputControl = null;
			this.m_listDbFields = null;
			this.m_listMustFields = null;
			this.m_bHasDataBeenModified = false;
			this.m_bEnableInputText = true;
			this.m_bEnableInputOperator = true;
			this.m_bShowInputOperator = true;
			this.m_bAllowControlsSelection = true;
			this.m_cDefaultGap = 5;
			// Required designer support
			this.InitializeComponent();
			// Save the initial location of the user control builder
			Point p = this.m_UserControlBuilder.Location;
			this.m_InitialUserControlLocation = p;
			// register for builder events
			this.m_UserControlBuilder.MouseDown += new MouseEventHandler(this.OnBuilderMouseClick);
			this.m_UserControlBuilder.MouseClick += new MouseEventHandler(this.OnBuilderMouseClick);
			this.m_UserControlBuilder.ControlAdded += new ControlEventHandler(this.OnControlAddedToUserControl);
			this.m_UserControlBuilder.ControlRemoved += new ControlEventHandler(this.OnControlRemovedFromUserControl);
		}

		/// <summary>
		/// Parameterless constructor, also used by the forms designer. The DB field list stays null
		/// until SetDbFields is called.
		/// </summary>
		public CqwBookmarkDialogDesigner() : base()
		{
			this.m_pSelectedInputControl = null;
			this.m_listDbFields = null;
			this.m_listMustFields = null;
			this.m_bHasDataBeenModified = false;
			this.m_bEnableInputText = true;
			this.m_bEnableInputOperator = true;
			this.m_bShowInputOperator = true;
			this.m_bAllowControlsSelection = true;
			this.m_cDefaultGap = 5;
			// Required designer support
			this.InitializeComponent();
			// Save the initial location of the user control builder
			Point p = this.m_UserControlBuilder.Location;
			this.m_InitialUserControlLocation = p;
			// register for builder events
			this.m_UserControlBuilder.MouseDown += new MouseEventHandler(this.OnBuilderMouseClick);
			this.m_UserControlBuilder.MouseClick += new MouseEventHandler(this.OnBuilderMouseClick);
			this.m_UserControlBuilder.ControlAdded += new ControlEventHandler(this.OnControlAddedToUserControl);
			this.m_UserControlBuilder.ControlRemoved += new ControlEventHandler(this.OnControlRemovedFromUserControl);
		}

		/// <summary>
		/// Accessors
		/// </summary>
		public bool IsUserControlBuilderEmpty()
		{
			bool RESULT = (this.m_UserControlBuilder.Controls.Count == 0 ? true : false);
			return (RESULT);
		}

		public bool HasDataBeenModified()
		{
			bool RESULT = this.m_bHasDataBeenModified;
			return (RESULT);
		}

		/// <summary>
		/// DropModifications
		/// </summary>
		public void DropModifications()
		{
			// simply set the modification flag to false
			this.m_bHasDataBeenModified = false;
		}

		/// <summary>
		/// Reset(): drop every changes: remove input controls and change db fields buttons state
		/// </summary>
		public void Reset()
		{
			IEnumerator eb = null;
			CheckBox cip, pcheckboxField;
			Control cLoop = null;
			pcheckboxField = null;
			cip = null;
			eb = this.m_FieldsPanel.Controls.GetEnumerator();
			try
			{
				while (eb.MoveNext())
				{
					cLoop = (Control)eb.Current;
					// Only checkboxes exist in m_FieldsPanel. A field box is unchecked while must
					// boxes have no Tag; each must box is disabled through its field box. Ticks on
					// must boxes are kept.
					if (cLoop.GetType() != typeof(CheckBox))
					{ }
					else
					{
						pcheckboxField = (CheckBox)cLoop;
						// While the handle exists, this raises OnButtonCheckedChanged, which
						// removes input controls and sets the dirty flag. The flag is cleared
						// again at the end of this method.
						pcheckboxField.Checked = false;
						cip = pcheckboxField.Tag as CheckBox;
						if (cip == null)
						{ }
						else
						{
							cip.Enabled = false;
						}
					}
				}
			}
			finally
			{
				IDisposable tDispose = eb as IDisposable;
				if (tDispose == null)
				{ }
				else
				{
					tDispose.Dispose();
				}
			}
			// clear the controlbuilder
			this.m_UserControlBuilder.Controls.Clear();
			// Reset dirty flag
			this.m_bHasDataBeenModified = false;
		}

		/// <summary>
		/// AddInputControl
		/// </summary>
		public void AddInputControl(VelverioInputControl pInputControl)
		{
			IEnumerator eb = null;
			CheckBox cip;
			Control cLoop = null;
			IDisposable tDispose;
			Point pPoint;
			string sFieldname = null;
			eb = null;
			cLoop = null;
			cip = null;
			pPoint = new Point();
			if ((object)pInputControl == null)
			{ }
			else
			{
				// Adding a control that is already present does nothing, so calling this twice
				// does not stack copies.
				if (this.m_UserControlBuilder.Controls.Contains(pInputControl))
				{ }
				else
				{
					sFieldname = CqwBookmarkUtil.GetFieldDatabaseName(pInputControl.FieldName);
					pInputControl.AllowedInput = CqwBookmarkUtil.GetAllowedInputForDbField(sFieldname, this.m_listDbFields);
					pPoint = this.GetLowestInputControl();
					pPoint.X = this.m_cDefaultGap;
					// Same spacing rule as AddFieldToUserControl: the lowest point already
					// includes one gap, and one more gap is added unless Y equals the gap.
					if (pPoint.Y == this.m_cDefaultGap)
					{ }
					else
					{
						pPoint.Y = pPoint.Y + this.m_cDefaultGap;
					}
					pInputControl.Location = pPoint;
					this.m_UserControlBuilder.Controls.Add(pInputControl);
					this.RegisterInputControlEvents(pInputControl);
					// Check the corresponding button in the db fields panel
					eb = this.m_FieldsPanel.Controls.GetEnumerator();
					try
					{
						while (eb.MoveNext())
						{
							cLoop = (Control)eb.Current;
							if (cLoop.GetType() != typeof(CheckBox))
							{ }
							else
							{
								cip = (CheckBox)cLoop;
								// The checkbox text holds the display name, so this comparison
								// expects FieldName to be the display name too. The box is checked
								// before the handle exists as well, but OnButtonCheckedChanged
								// only acts once the handle is created.
								if (cip.Text != pInputControl.FieldName)
								{ }
								else
								{
									cip.Checked = true;
									break;
								}
							}
						}
					}
					finally
					{
						tDispose = eb as IDisposable;
						if (tDispose == null)
						{ }
						else
						{
							tDispose.Dispose();
						}
					}
				}
			}
			return;
		}

		//------------------------------------------------------------------
		// DbFields management
		//------------------------------------------------------------------

		/// <summary>
		/// SetDbFields
		/// </summary>
		public void SetDbFields(List<BookmarkDbField> listDbFields, List<string> listMustFields)
		{
			// Must be stored before the overload below runs AddDbFields, which reads the must
			// list.
			this.m_listMustFields = listMustFields;
			this.SetDbFields(listDbFields);
			return;
		}

		/// <summary>
		/// SetDbFields
		/// </summary>
		public void SetDbFields(List<BookmarkDbField> listDbFields)
		{
			if (listDbFields == null)
			{ }
			else
			{
				// Clean the db fields panel to prepare for possible next insertion
				this.m_FieldsPanel.Controls.Clear();
				// Save in this control
				this.m_listDbFields = listDbFields;
				// and display them
				this.AddDbFields();
			}
			return;
		}

		//------------------------------------------------------------------
		// input fields management
		//------------------------------------------------------------------

		/// <summary>
		/// GetInputControls
		/// </summary>
		public List<VelverioInputControl> GetInputControls()
		{
			IEnumerator eb = null;
			Control cLoop = null;
			List<VelverioInputControl> listControls = null;
			eb = null;
			cLoop = null;
			listControls = new List<VelverioInputControl>();
			eb = this.m_UserControlBuilder.Controls.GetEnumerator();
			try
			{
				while (eb.MoveNext())
				{
					cLoop = (Control)eb.Current;
					// The exact type test skips operator labels and also skips any class derived
					// from VelverioInputControl.
					if (cLoop.GetType() != typeof(VelverioInputControl))
					{ }
					else
					{
						VelverioInputControl pInput = (VelverioInputControl)cLoop;
						listControls.Add(pInput);
					}
				}
			}
			finally
			{
				IDisposable tDispose = eb as IDisposable;
				if (tDispose == null)
				{ }
				else
				{
					tDispose.Dispose();
				}
			}
			return listControls;
		}

		/// <summary>
		/// GetMustFields
		/// </summary>
		public List<string> GetMustFields()
		{
			IEnumerator eb = null;
			CheckBox pbField;
			CheckBox pbMustField, pbmNULL;
			Control cLoop = null;
			List<string> listMustFields = null;
			pbmNULL = null;
			eb = null;
			pbField = null;
			pbMustField = null;
			cLoop = null;
			listMustFields = new List<string>();
			eb = this.m_FieldsPanel.Controls.GetEnumerator();
			try
			{
				while (eb.MoveNext())
				{
					cLoop = (Control)eb.Current;
					pbmNULL = cLoop as CheckBox;
					if (pbmNULL == null)
					{ }
					else
					{
						pbField = (CheckBox)cLoop;
						pbMustField = pbField.Tag as CheckBox;
						if ((object)pbMustField == null)
						{ }
						else if (!pbMustField.Checked)
						{ }
						else
						{
							// Reports the display text of each field whose must box is ticked, not
							// the database name.
							listMustFields.Add(pbField.Text);
						}
					}
				}
			}
			finally
			{
				IDisposable tDispose = eb as IDisposable;
				if (tDispose == null)
				{ }
				else
				{
					tDispose.Dispose();
				}
			}
			return listMustFields;
		}

		/// <summary>
		/// EnableInputText
		/// </summary>
		public bool EnableInputText
		{
			get
			{
				bool RESULT = this.m_bEnableInputText;
				return (RESULT);
			}
			set
			{
				IEnumerator eb = null;
				Control cLoop = null;
				this.m_bEnableInputText = value;
				// display or hide controls in the attribute controls content panel
				eb = this.m_UserControlBuilder.Controls.GetEnumerator();
				try
				{
					while (eb.MoveNext())
					{
						cLoop = (Control)eb.Current;
						if (cLoop.GetType() != typeof(VelverioInputControl))
						{ }
						else
						{
							VelverioInputControl ctrlAttr = (VelverioInputControl)cLoop;
							ctrlAttr.EnableTextBox = this.m_bEnableInputText;
						}
					}
				}
				finally
				{
					IDisposable tDispose = eb as IDisposable;
					if (tDispose == null)
					{ }
					else
					{
						tDispose.Dispose();
					}
				}
				return;
			}
		}

		/// <summary>
		/// EnableInputOperator
		/// </summary>
		public bool EnableInputOperator
		{
			get
			{
				bool RESULT = this.m_bEnableInputOperator;
				return (RESULT);
			}
			set
			{
				IEnumerator eb = null;
				Control cLoop = null;
				this.m_bEnableInputOperator = value;
				// display or hide controls in the attribute controls content panel
				eb = this.m_UserControlBuilder.Controls.GetEnumerator();
				try
				{
					while (eb.MoveNext())
					{
						cLoop = (Control)eb.Current;
						if (cLoop.GetType() != typeof(VelverioInputControl))
						{ }
						else
						{
							VelverioInputControl ctrlAttr = (VelverioInputControl)cLoop;
							ctrlAttr.EnableOperator = this.m_bEnableInputOperator;
						}
					}
				}
				finally
				{
					IDisposable tDispose = eb as IDisposable;
					if (tDispose == null)
					{ }
					else
					{
						tDispose.Dispose();
					}
				}
				return;
			}
		}

		/// <summary>
		/// ShowInputOperator
		/// </summary>
		public bool ShowInputOperator
		{
			get
			{
				bool RESULT = this.m_bShowInputOperator;
				return (RESULT);
			}
			set
			{
				IEnumerator eb = null;
				Control cLoop = null;
				this.m_bShowInputOperator = value;
				// display or hide controls in the attribute controls content panel
				eb = this.m_UserControlBuilder.Controls.GetEnumerator();
				try
				{
					while (eb.MoveNext())
					{
						cLoop = (Control)eb.Current;
						if (cLoop.GetType() != typeof(VelverioInputControl))
						{ }
						else
						{
							VelverioInputControl ctrlAttr = (VelverioInputControl)cLoop;
							ctrlAttr.ShowOperator = this.m_bShowInputOperator;
						}
					}
				}
				finally
				{
					IDisposable tDispose = eb as IDisposable;
					if (tDispose == null)
					{ }
					else
					{
						tDispose.Dispose();
					}
				}
				return;
			}
		}

		/// <summary>
		/// AllowControlsSelection
		/// </summary>
		public bool AllowControlsSelection
		{
			get
			{
				bool RESULT = this.m_bAllowControlsSelection;
				return (RESULT);
			}
			set
			{
				this.m_bAllowControlsSelection = value;
				// Turning selection off clears any current highlight, so no control stays marked
				// as selected.
				if ((this.m_bAllowControlsSelection == true) || (this.m_pSelectedInputControl == null))
				{ }
				else
				{
					this.m_pSelectedInputControl.IsSelected = false;
					this.m_pSelectedInputControl = null;
				}
			}
		}

		/// <summary>
		/// OperatorBetweenInputControls
		/// </summary>
		public string OperatorBetweenInputControls
		{
			get
			{
				return this.m_sOperatorBetweenInputControls;
			}
			set
			{
				this.m_sOperatorBetweenInputControls = value;
				return;
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void _Dispose()
		{
			IDisposable tDispose;
			if( components != null )
			{
				tDispose = components;
				if (tDispose == null)
				{ }
				else
				{
					tDispose.Dispose();
				}
			}
		}

		//------------------------------------------------------------------
		// Overrides
		//------------------------------------------------------------------

		/// <summary>
		/// OnSizeChanged
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// change user control builder width
			this.m_UserControlBuilder.Width = Width - 5 - this.m_UserControlBuilder.Left;
			return;
		}

		#region Private functions

		/// <summary>
		/// AddDbFields
		/// </summary>
		private void AddDbFields()
		{
			CheckBox pbtnField, pbtnFieldIsMust;
			BookmarkDbField dbfield;
			int nTop;
			string sColumnTitle = null;
			pbtnField = null;
			dbfield = null;
			pbtnFieldIsMust = null;
			Point p, p2;
			nTop = 5;
			WinFormEx.VelverioUserControl cp;
			int nLeft = 5;
			nTop = 5;
			// first load must columns title
			sColumnTitle = CqwStringTable.LoadString("IDS_MUST_FIELD");
			pbtnField = null;
			// create and add new buttons representing each db attributes
			if (this.m_listDbFields != null && this.m_listDbFields.Count > 0)
			{
				IEnumerator<BookmarkDbField> dbfieldLoop = this.m_listDbFields.GetEnumerator();
				while (dbfieldLoop.MoveNext())
				{
					dbfield = dbfieldLoop.Current;
					pbtnField = new CheckBox();
					pbtnField.Text = CqwBookmarkUtil.GetFieldDisplayName(dbfield.sFieldName);
					pbtnField.Checked = false;
					cp = this.m_FieldsPanel;
					pbtnField.Width = cp.Width - 10;
					p = new Point(nLeft, nTop);
					pbtnField.Location = p;
					pbtnField.CheckedChanged += new EventHandler(this.OnButtonCheckedChanged);
					this.m_FieldsPanel.Controls.Add(pbtnField);
					// Rows are stacked with a 5-pixel gap below the previous checkbox.
					nTop = pbtnField.Bottom + 5;
					// if a MUST columns was passed to this control, add a MUST marking control right to the added db field button
					if (this.m_listMustFields != null)
					{
						pbtnFieldIsMust = new CheckBox();
						pbtnFieldIsMust.Text = sColumnTitle;
						pbtnFieldIsMust.Top = pbtnField.Top;
						pbtnFieldIsMust.Left = pbtnField.Right + 2;
						// Starts disabled because the field is not ticked yet. Its checked state
						// still comes from the must list.
						pbtnFieldIsMust.Enabled = false;
						this.m_FieldsPanel.Controls.Add(pbtnFieldIsMust);
						// The field checkbox keeps a link to its must checkbox through Tag. Reset,
						// GetMustFields and OnButtonCheckedChanged all depend on this link.
						pbtnField.Tag = pbtnFieldIsMust;
						if (this.m_listMustFields.Contains(dbfield.sFieldName))
						{
							pbtnFieldIsMust.Checked = true;
						}
						else
						{
							pbtnFieldIsMust.Checked = false;
						}
					}
				}
				// compute the width of the fields panel and so of the builder control: depends if a MUST column is displayed or not
				if (pbtnFieldIsMust != null)
				{
					this.m_FieldsPanel.Width = pbtnFieldIsMust.Right + this.m_cDefaultGap * 2;
					this.m_grpDbFields.Width = this.m_FieldsPanel.Right + this.m_cDefaultGap;
					// Adjust position of builder
					this.m_UserControlBuilder.Left = this.m_grpDbFields.Right + 2;
					// updated it's initial position
					p2 = this.m_UserControlBuilder.Location;
					this.m_InitialUserControlLocation = p2;
				}
			}
		}

		/// <summary>
		/// AddFieldToUserControl
		/// </summary>
		private void AddFieldToUserControl(String sFieldName)
		{
			VelverioInputControl ipc;
			IEnumerator cEnum = null;
			BookmarkDbField dbField;
			Control cLoop = null;
			IDisposable cDisp;
			string sDBName = null;
			bool bAlreadyExists = false;
			cEnum = null;
			cLoop = null;
			ipc = null;
			dbField = null;
			Point p;
			Point pLowestInput = new Point();
			sDBName = CqwBookmarkUtil.GetFieldDatabaseName(sFieldName);
			// check if field exists in UserControl
			cEnum = this.m_UserControlBuilder.Controls.GetEnumerator();
			try
			{
				while (cEnum.MoveNext())
				{
					cLoop = (Control)cEnum.Current;
					if (cLoop.GetType() != typeof(VelverioInputControl))
					{ }
					else
					{
						ipc = (VelverioInputControl)cLoop;
						// Matching uses the display text from the checkbox, while m_listDbFields
						// is matched on the database name taken from sDBName.
						if (ipc.FieldName != sFieldName)
						{ }
						else
						{
							// control already exists
							bAlreadyExists = true;
							break;
						}
					}
				}
			}
			finally
			{
				cDisp = cEnum as IDisposable;
				if (cDisp == null)
				{ }
				else
				{
					cDisp.Dispose();
				}
			}
			// exit the function if the control already exists in the UserControl
			if (bAlreadyExists)
			{
				return;
			}

			// Lookup control with lowest position in UserControl
			pLowestInput = this.GetLowestInputControl();
			// A returned Y equal to the gap is used unchanged; any other value gets one more gap.
			// An empty builder returns Y 0, so the first control lands at Y 0.
			if (pLowestInput.Y == this.m_cDefaultGap)
			{ }
			else
			{
				pLowestInput.Y = pLowestInput.Y + this.m_cDefaultGap;
			}
			// a field control with that name is created
			ipc = new VelverioInputControl(m_hAttributes);
			ipc.FieldName = sFieldName;
			ipc.EnableTextBox = this.m_bEnableInputText;
			ipc.ShowOperator = this.m_bShowInputOperator;
			// enable the operator and set the allowed input according to the db field type
			IEnumerator<BookmarkDbField> dbFieldLoop = this.m_listDbFields.GetEnumerator();
			while (dbFieldLoop.MoveNext())
			{
				dbField = dbFieldLoop.Current;
				// If no DB field matches, the control keeps its default operator state and allowed
				// input.
				if (dbField.sFieldName == sDBName)
				{
					ipc.EnableOperator = this.m_bEnableInputOperator;
					// set allowed input depending on db field type
					switch (dbField.eFieldType)
					{
						// Numeric fields accept only values; every other field type also accepts
						// free text.
						case BookmarkDbFieldType.BookmarkDbFieldTypeNumeric:
							ipc.AllowedInput = VelverioInputControl.InputType.eNumeric;
							break;
						default:
							ipc.AllowedInput = VelverioInputControl.InputType.eAll;
							break;
					}
					break;
				}
			}
			this.RegisterInputControlEvents(ipc);
			// display it in the user control builder at the bottom
			p = new Point(m_cDefaultGap, pLowestInput.Y);
			ipc.Location = p;
			this.m_UserControlBuilder.Controls.Add(ipc);
			return;
		}

		/// <summary>
		/// RemoveFieldToUserControl
		/// </summary>
		private void RemoveFieldToUserControl(string sFieldName)
		{
			VelverioInputControl pInput;
			VelverioInputControl pControlToRemove = null;
			IEnumerator cEnum = null;
			IEnumerator eb = null;
			Control cLoop;
			pInput = null;
			cEnum = null;
			cLoop = null;
			pControlToRemove = null;
			eb = this.m_UserControlBuilder.Controls.GetEnumerator();
			try
			{
				while (eb.MoveNext())
				{
					cLoop = (Control)eb.Current;
					if (cLoop.GetType() != typeof(VelverioInputControl))
					{ }
					else
					{
						pInput = (VelverioInputControl)cLoop;
						if (pInput.FieldName != sFieldName)
						{ }
						else
						{
							// The loop does not stop at a match, so if several controls share the
							// name, the last one is removed.
							pControlToRemove = pInput;
						}
					}
				}
			}
			finally
			{
				IDisposable tDispose = eb as IDisposable;
				if (tDispose == null)
				{ }
				else
				{
					tDispose.Dispose();
				}
			}
			// Now remove pControlToRemove if found
			if ((object)pControlToRemove == null)
			{ }
			else
			{
				// if the current mode doesn't allow to select controls then all control position need to be updated
				if (this.AllowControlsSelection == false)
				{
					IEnumerator eb2 = null;
					IDisposable tDispose;
					eb2 = this.m_UserControlBuilder.Controls.GetEnumerator();
					try
					{
						while (eb2.MoveNext())
						{
							cLoop = (Control)eb2.Current;
							if (cLoop.GetType() != typeof(VelverioInputControl))
							{ }
							else
							{
								pInput = (VelverioInputControl)cLoop;
								// Controls that start at or above the removed control's bottom
								// edge keep their place.
								if ((pInput == pControlToRemove) || (pInput.Top <= pControlToRemove.Bottom))
								{ }
								else
								{
									// Moves each control below the removed one up by its height
									// plus two gaps. This keeps the column packed when the user
									// cannot select and drag controls themselves.
									pInput.Top = pInput.Top - (pControlToRemove.Height + this.m_cDefaultGap * 2);
								}
							}
						}
					}
					finally
					{
						tDispose = eb2 as IDisposable;
						if (tDispose == null)
						{ }
						else
						{
							tDispose.Dispose();
						}
					}
				}
				// Remove the control from the user control builder
				this.m_UserControlBuilder.Controls.Remove(pControlToRemove);
			}
			return;
		}

		/// <summary>
		/// OnButtonCheckedChanged
		/// </summary>
		private void OnButtonCheckedChanged(object sender, EventArgs e)
		{
			CheckBox chk = null;
			CheckBox pmust;
			pmust = null;
			// Ignore when parent is not attached to a window, usefull when loading table descriptors
			if (this.IsHandleCreated == false)
			{ }
			else
			{
				chk = (CheckBox)sender;
				// Checking a box adds the matching input control, and unchecking removes it. Both
				// paths mark the panel as modified and notify the host.
				if (chk.Checked)
				{
					// add/update input control  in the user control builder according to the checked of the field associated button
					this.AddFieldToUserControl(chk.Text);
				}
				else
				{
					// add/update input control  in the user control builder according to the unchecked of the field associated button
					this.RemoveFieldToUserControl(chk.Text);
				}
				if (chk.Tag == null)
				{ }
				else
				{
					// Tag holds the must-field checkbox only when a must list was given. That box
					// can be used only while its field is ticked.
					pmust = (CheckBox)chk.Tag;
					// enable/disable check button for it's associated db field if must button
					pmust.Enabled = chk.Checked;
				}
				this.m_bHasDataBeenModified = true;
				this.raise_OnDataModified();
			}
		}

		/// <summary>
		/// OnInputControlClick
		/// </summary>
		private void OnInputControlClick(object sender, MouseEventArgs e)
		{
			VelverioInputControl input = null;
			input = (VelverioInputControl)sender;
			if (this.m_bAllowControlsSelection == false)
			{ }
			else
			{
				// unselect the previously selected control
				if ((object)this.m_pSelectedInputControl == null)
				{ }
				else
				{
					this.m_pSelectedInputControl.IsSelected = false;
				}
				// highlight the input control
				input.IsSelected = true;
				// save the selected input control
				this.m_pSelectedInputControl = input;
			}
		}

		/// <summary>
		/// OnInputControlSizeChanged
		/// </summary>
		private void OnInputControlSizeChanged(object sender, EventArgs e)
		{
			// Ignore when parent is not attached to a window, usefull when loading table descriptors
			if (this.IsHandleCreated == false)
			{ }
			else
			{
				// HasDataBeenModified() will return true as the input control has changed
				this.m_bHasDataBeenModified = true;
				this.raise_OnDataModified();
			}
		}

		/// <summary>
		/// OnInputControlLocationChanged
		/// </summary>
		private void OnInputControlLocationChanged(object sender, EventArgs e)
		{
			VelverioInputControl input = null;
			Label operatorLabel = null;
			// Ignore when parent is not attached to a window, usefull when loading table descriptors
			if (this.IsHandleCreated == false)
			{ }
			else
			{
				input = (VelverioInputControl)sender;
				if (input.Tag == null)
				{ }
				else
				{
					operatorLabel = (Label)input.Tag;
					// Moves the operator label along with its input control.
					this.SetLabelInfoForInput(input, operatorLabel);
				}
				// HasDataBeenModified() will return true as the input control has changed
				this.m_bHasDataBeenModified = true;
				this.raise_OnDataModified();
			}
		}

		/// <summary>
		/// OnInputControlFieldValueChanged
		/// </summary>
		private void OnInputControlFieldValueChanged(object sender, EventArgs e)
		{
			// Ignore when parent is not attached to a window, usefull when loading table descriptors
			if (this.IsHandleCreated == false)
			{ }
			else
			{
				// HasDataBeenModified() will return true as the input control has changed
				this.m_bHasDataBeenModified = true;
				this.raise_OnDataModified();
			}
		}

		/// <summary>
		/// OnBuilderMouseClick
		/// </summary>
		private void OnBuilderMouseClick(object sender, MouseEventArgs e)
		{
			// we are on builder mouse down or click: unselect the current input control and reset this value to null
			if ((object)this.m_pSelectedInputControl == null)
			{ }
			else
			{
				// A click on the empty builder area clears the selection. MouseDown and MouseClick
				// both call this.
				this.m_pSelectedInputControl.IsSelected = false;
				this.m_pSelectedInputControl = null;
			}
		}

		/// <summary>
		/// OnControlAddedToUserControl
		/// </summary>
		private void OnControlAddedToUserControl(object sender, ControlEventArgs e)
		{
			Label lblOperator;
			Graphics gLabel;
			VelverioInputControl input = null;
			lblOperator = null;
			gLabel = null;
			if (e.Control.GetType() != typeof(VelverioInputControl))
			{ }
			else
			{
				input = (VelverioInputControl)e.Control;
				// Add the control for a label for operator between controls
				if (string.IsNullOrEmpty(this.m_sOperatorBetweenInputControls))
				{ }
				else
				{
					lblOperator = new Label();
					lblOperator.AutoSize = false;
					lblOperator.Text = this.m_sOperatorBetweenInputControls;
					gLabel = lblOperator.CreateGraphics();
					// Adding 2 pixels to the measured text size keeps the text from being clipped,
					// because AutoSize is off.
					lblOperator.Width = (int)(double)gLabel.MeasureString(lblOperator.Text, lblOperator.Font).Width + 2;
					lblOperator.Height = (int)(double)gLabel.MeasureString(lblOperator.Text, lblOperator.Font).Height + 2;
					// Tag now holds the operator label, which OnControlRemovedFromUserControl and
					// OnInputControlLocationChanged read back. No label is created while the
					// operator text is null or empty.
					input.Tag = lblOperator;
					this.SetLabelInfoForInput(input, lblOperator);
					// Add the label in the user control builder
					this.m_UserControlBuilder.Controls.Add(lblOperator);
					IDisposable tDispose = gLabel as IDisposable;
					if (tDispose == null)
					{ }
					else
					{
						tDispose.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// OnControlRemovedFromUserControl
		/// </summary>
		private void OnControlRemovedFromUserControl(object sender, ControlEventArgs e)
		{
			VelverioInputControl pInput = null;
			Label lblOperator = null;
			if (e.Control.GetType() != typeof(VelverioInputControl))
			{ }
			else
			{
				// When an input control is removed, we need to remove the operator between controls, if necessesary
				pInput = (VelverioInputControl)e.Control;
				if (pInput.Tag == null)
				{ }
				else
				{
					lblOperator = (Label)pInput.Tag;
					// Removes the operator label when its input control is removed, so no label is
					// left behind.
					this.m_UserControlBuilder.Controls.Remove(lblOperator);
				}
			}
		}

		/// <summary>
		/// SetLabelInfoForInput
		/// </summary>
		private void SetLabelInfoForInput(VelverioInputControl pInput, Label lbl)
		{
			lbl.Left = pInput.Right + 2;
			// Places the label just right of the input and centres it vertically. Example: input
			// Top 10, Height 20 and label Height 14 give label Top 13.
			lbl.Top = pInput.Top + (pInput.Height / 2 - lbl.Height / 2);
		}

		/// <summary>
		/// GetLowestInputControl
		/// </summary>
		private Point GetLowestInputControl()
		{
			IEnumerator eb = null;
			VelverioInputControl pInput = null;
			Control cLoop = null;
			Point pLowestInput;
			pInput = null;
			cLoop = null;
			pLowestInput = new Point(0, 0);
			// first lookup for the input control at lowest position
			eb = this.m_UserControlBuilder.Controls.GetEnumerator();
			try
			{
				while (eb.MoveNext())
				{
					cLoop = (Control)eb.Current;
					if (cLoop.GetType() != typeof(VelverioInputControl))
					{ }
					else
					{
						pInput = (VelverioInputControl)cLoop;
						Point ppi = pInput.Location;
						// A control whose Top is equal to or lower than the best one so far
						// replaces it, so the result follows the control placed furthest down.
						// With no input controls the result stays (0,0).
						if (ppi.Y < pLowestInput.Y)
						{ }
						else
						{
							// The returned point is already one gap below the lowest control's
							// bottom. Example: Top 5, Height 20 gives Bottom 25, so Y is 30.
							Point p = new Point(pInput.Left, pInput.Bottom + this.m_cDefaultGap);
							pLowestInput = p;
						}
					}
				}
			}
			finally
			{
				IDisposable tDispose = eb as IDisposable;
				if (tDispose == null)
				{ }
				else
				{
					tDispose.Dispose();
				}
			}
			return pLowestInput;
		}

		/// <summary>
		/// RegisterInputControlEvents
		/// </summary>
		private void RegisterInputControlEvents(VelverioInputControl pControlToRegister)
		{
			pControlToRegister.MouseClick += new MouseEventHandler(this.OnInputControlClick);
			pControlToRegister.LocationChanged += new EventHandler(this.OnInputControlLocationChanged);
			pControlToRegister.SizeChanged += new EventHandler(this.OnInputControlSizeChanged);
			pControlToRegister.FieldValueChanged += new EventHandler(this.OnInputControlFieldValueChanged);
		}

		#endregion

		//------------------------------------------------------------------
		// INTERNAL FUNCTIONS
		//------------------------------------------------------------------

		#region C# codes

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources;
			resources = new ComponentResourceManager(typeof(CqwBookmarkDialogDesigner));
			// controls creation
			this.m_grpDbFields = new System.Windows.Forms.GroupBox();
			this.m_FieldsPanel = new WinFormEx.VelverioUserControl();
			this.m_UserControlBuilder = new WinFormEx.VelverioUserControlBuilder();
			// suspend layouts
			this.m_grpDbFields.SuspendLayout();
			this.SuspendLayout();
			// m_grpDbFields
			resources.ApplyResources(this.m_grpDbFields, "m_grpDbFields");
			this.m_grpDbFields.Controls.Add(this.m_FieldsPanel);
			this.m_grpDbFields.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_grpDbFields.Name = "m_grpDbFields";
			this.m_grpDbFields.TabStop = false;
			// m_FieldsPanel
			resources.ApplyResources(this.m_FieldsPanel, "m_FieldsPanel");
			this.m_FieldsPanel.Name = "m_FieldsPanel";
			// m_UserControlBuilder
			resources.ApplyResources(this.m_UserControlBuilder, "m_UserControlBuilder");
			this.m_UserControlBuilder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_UserControlBuilder.Name = "m_UserControlBuilder";
			// this
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_UserControlBuilder);
			this.Controls.Add(this.m_grpDbFields);
			this.Name = "CqwBookmarkDialogDesigner";
			// resume layout
			this.m_grpDbFields.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Releases this control's own components first. base.Dispose(true) then runs in
				// the finally block even after the early return.
				try
				{
					this._Dispose();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
			return;
		}
	}
}
