/*
 * Dialog that lets the user edit one bookmark item's editable fields and reports how saving went.
 * OnActivateEx receives the activation result, loads the field descriptions and calls
 * InitializePanel. InitializePanel shows the mandatory fields as plain labels and builds one input
 * control for each editable field. GetUpdatedXml writes the control values back into the item XML.
 * The modify reply reaches OnPostEditBookmark on the UI thread; it reports the outcome and starts
 * deactivation. GetUpdatedBookmarkItem then splices the updated bookmark back into the item, while
 * m_dlgResult carries the outcome to whichever path closes the form.
 */
namespace ApiWinFormsBase
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using WinFormEx;
	using System.Xml;
	using System.Xml.XPath;
	using System.Collections.Generic;

	public partial class CqwEditBookmark : CqwBookmarkDatabase
	{
		#region Member Variables

		#region Private
		private System.ComponentModel.Container components;

		private WinFormEx.VelverioShadeButton m_btnOk;
		private WinFormEx.VelverioShadeButton m_btnCancel;

		private WinFormEx.VelverioUserControl m_ControlsPanel;

		/// <summary>
		/// Filled in OnActivateEx from the database configuration, and it must be set before
		/// InitializePanel runs, because that method loops over it.
		/// </summary>
		private List<BookmarkDbField> m_listOfDbFields;

		// List of the fields that must be diplayed
		private List<string> m_listMustFields;

		/// <summary>
		/// Bookmark item from XML layout
		/// </summary>
		private string m_strBookmarkItem;

		/// <summary>
		/// updated bookmark <Bookmark> element
		/// </summary>
		string m_strUpdatedBookmark;

		/// <summary>
		/// Dialog result
		/// </summary>
		private DialogResult m_dlgResult;

		#endregion

		#endregion

		#region Interface
        /// <summary>
        /// Activation is the point where the edit panel is built, so a failed activation closes the
        /// dialog before any controls exist.
        /// </summary>
        public unsafe override void OnActivateEx( e_CQ_RESULT eResult )
        {
			StopWaitBox();

			if( eResult != e_CQ_RESULT.CQ_SUCCESS )
			{
				VelverioMsgBox.Show( CqwStringTable.LoadString( "IDS_FAILED_INIT_EDIT_BOOKMARK" ), CqwStringTable.LoadString( "IDS_EDIT_EVENT" ),
              			MessageBoxButtons.OK, MessageBoxIcon.Error, this);

				// Nothing has set m_dlgResult yet on this path, so the form closes with
				// DialogResult.None.
				DialogResult = m_dlgResult;

				Close();

				return;
			}

			m_listOfDbFields = CqwBookmarkUtil.ReadDbFieldsFromMoreInfo( m_pMoreInfoGetBookmarkDatabaseConfiguration );

			InitializePanel();
        }

		public override void OnDeactivateEx( e_CQ_RESULT eResult )
        {
			DialogResult = m_dlgResult;
			Close();
		}

		#region Modify Bookmark

		public override void OnReplyModifyBookmarks( e_CQ_RESULT eResult )
		{
			// The reply may arrive on a thread other than the form's, so BeginInvoke queues
			// OnPostEditBookmark onto the UI thread instead of touching controls here.
			this.BeginInvoke( new ResultDelegate( OnPostEditBookmark ), new object[] { eResult } );
		}

		#endregion
        
		/// <summary>
		/// Replaces the item's Bookmark child with the contents of m_strUpdatedBookmark. The new
		/// element is appended last, so it can change position among the item's children.
		/// </summary>
		public string GetUpdatedBookmarkItem()
		{
			XmlDocument pXmlItem = null;

			pXmlItem = new XmlDocument();
			pXmlItem.LoadXml( m_strBookmarkItem );

			XmlDocument pXmlNewBookmark = new XmlDocument();
			pXmlNewBookmark.LoadXml( m_strUpdatedBookmark );

			XmlNode pOldBookmarkNode = pXmlItem.DocumentElement.SelectSingleNode( "Bookmark");
			if( pOldBookmarkNode == null )
			{
				// The item has no Bookmark child, so there is nothing to replace.
				return null;
			}

			// Remove old Bookmark element
			pXmlItem.DocumentElement.RemoveChild( pOldBookmarkNode );

			// Create new node for new bookmark and fill it with the bookmark xml
			pOldBookmarkNode = pXmlItem.CreateElement( "Bookmark" );
			// Only the children of the updated document's root element are copied; the root's own
			// attributes are not carried over.
			pOldBookmarkNode.InnerXml = pXmlNewBookmark.DocumentElement.InnerXml;

			// Append Bookmark element to old xml
			pXmlItem.DocumentElement.AppendChild( pOldBookmarkNode );

			return pXmlItem.InnerXml;
		}

		#endregion

		#region Helper Functions

		private string GetBookmarkId()
		{
			return CqwBookmarkUtil.GetItemId( m_strBookmarkItem );
		}

		/// <summary>
		/// Creates updated xml and returns it. 
		/// </summary>
		/// <returns>null on error, updated xml on success</returns>
		private XmlDocument GetUpdatedXml()
		{
			VelverioInputControl pCurControl = null;

			// Get the xml of the Bookmark item
			XmlDocument pXmlUpdated  = new XmlDocument();
			pXmlUpdated.LoadXml( CqwBookmarkUtil.GetItemXml( m_strBookmarkItem ) );

			// Create navigator for the Bookmark. The xml should be updated with new values.
			XPathNavigator pBookmarkNavigator = pXmlUpdated.DocumentElement.CreateNavigator();

			//Iterate all controls in panel
			foreach( Control pControl in m_ControlsPanel.Controls )
			{
				// An exact type match, so labels and any subclasses of VelverioInputControl are
				// ignored.
				if( pControl.GetType() != typeof( VelverioInputControl ) )
				{
					// This control doesn't really represend the bookmark field
					continue;
				}

				pCurControl = ( pControl as VelverioInputControl );
				if( pCurControl == null )
				{
					continue;
				}

				string strFieldDatabaseName = CqwBookmarkUtil.GetFieldDatabaseName( pCurControl.FieldName );

				// The empty string means the child is matched only when it has no namespace.
				if( pBookmarkNavigator.MoveToChild( strFieldDatabaseName, "") )
				{
					//Field already exist - update it
					pBookmarkNavigator.SetValue( pCurControl.FieldValue );

					// Going back to the bookmark element is needed so the next MoveToChild
					// searches from the bookmark again and not from inside this field.
					pBookmarkNavigator.MoveToParent();
				}
				else
				{
					//New field - append it
					if( ( pCurControl.FieldValue != null ) && ( pCurControl.FieldValue != "" ) )
					{
						// An existing field is always overwritten, even with an empty value, but a
						// missing field is created only when the control holds text.
						XmlNode pField = pXmlUpdated.CreateElement( strFieldDatabaseName );
						pField.InnerText = pCurControl.FieldValue;

						pXmlUpdated.DocumentElement.AppendChild( pField );
					}
				}
			}
			return pXmlUpdated;
		}

		/// <summary>
		/// Initialize controls panel - correctly display all bookmark's fields
		/// </summary>
		private void InitializePanel()
		{
			VelverioInputControl pControl = null;
			Label pLabel = null;
			Label pValueLabel = null;

			// Define strings for Mandatory fields that always have to be displayed
			string[] aMustFields = new string[4] { "DeviceName", "SiteName", "LocalTime", "GMTime" };

			XmlDocument pXmlItem = new XmlDocument();
			pXmlItem.LoadXml( CqwBookmarkUtil.GetItemXml( m_strBookmarkItem ) );

			pXmlItem = CqwBookmarkUtil.ParseBookmark( pXmlItem );

			Point pntNextOrigin = new Point( 5, 5 );

			// Diplay mandatory fields
			foreach( string strCurMustField in aMustFields )
			{
				// Write field name + value
				pLabel = new Label();
				pLabel.Text = CqwBookmarkUtil.GetFieldDisplayName( strCurMustField ) + " : ";
				pLabel.Location = pntNextOrigin;

				m_ControlsPanel.Controls.Add( pLabel );

				// Set next controls origin
				pntNextOrigin.X = pLabel.Right + 5;

				pValueLabel = new Label();
				pValueLabel.Text = CqwBookmarkUtil.GetFieldValueFromXml( pXmlItem.InnerXml, strCurMustField );
				// Only the width is measured here; the height stays at the label's default.
				pValueLabel.AutoSize = false;
				Graphics pGraphics = pValueLabel.CreateGraphics();

				SizeF szMeasuredSize = pGraphics.MeasureString( pValueLabel.Text, pValueLabel.Font );

				pValueLabel.Width = (int)( szMeasuredSize.Width + 5 );
				pValueLabel.Location = pntNextOrigin;

				m_ControlsPanel.Controls.Add( pValueLabel );

				// A new label keeps its default 100 by 23 size, so starting at (5,5) its value
				// sits at X 110 and the next row begins at (5,33).
				pntNextOrigin.X = pLabel.Left;
				pntNextOrigin.Y = ( ( pLabel.Bottom ) + 5 );

				pGraphics.Dispose();
			}

			// Move to other controls
			foreach( BookmarkDbField pCurField in m_listOfDbFields )
			{
				// Read-only fields get no control at all, so GetUpdatedXml never writes them back.
				if( !pCurField.bEditable )
				{
					// This field is read only. Shouldn't be displayed
					continue;
				}

				// Create control and set add it to the controls panel
				pControl = new VelverioInputControl( m_hAttributes );
				// The control stores the display name; GetUpdatedXml maps it back with
				// GetFieldDatabaseName, so the two lookups must round-trip.
				pControl.FieldName = CqwBookmarkUtil.GetFieldDisplayName( pCurField.sFieldName );

				// Set correct input control
				pControl.ShowOperator = false;
				if( pCurField.eFieldType == BookmarkDbFieldType.BOOKMARK_TYPE_NUMERIC )
				{
					pControl.AllowedInput = VelverioInputControl.InputType.eNumeric;
				}
				else
				{
					pControl.AllowedInput = VelverioInputControl.InputType.eAll;
				}

				// Set bookmark field value
				pControl.FieldValue = CqwBookmarkUtil.GetFieldValueFromXml( pXmlItem.InnerXml, pCurField.sFieldName );

				// Input controls continue the same column below the mandatory rows, each placed 5
				// pixels under the previous one.
				pControl.Location = pntNextOrigin;

				// Set next controls origin
				pntNextOrigin.Y = ( pControl.Bottom + 5 );

				m_ControlsPanel.Controls.Add( pControl );
			}
		}

		private void OnPostEditBookmark( e_CQ_RESULT eResult )
		{
			StopWaitBox();

			if( eResult != e_CQ_RESULT.CQ_SUCCESS )
			{
				VelverioMsgBox.Show( CqwStringTable.LoadString( "IDS_FAILED_EDIT_BOOKMARK" ), CqwStringTable.LoadString( "IDS_EDIT_EVENT" ),
						MessageBoxButtons.OK, MessageBoxIcon.Error, this);
			}
			else
			{
				// Only a successful modify sets OK; after a failure the stored result stays as it
				// was.
				m_dlgResult = DialogResult.OK;

				VelverioMsgBox.Show( CqwStringTable.LoadString( "IDS_BOOKMARK_EDITED" ), CqwStringTable.LoadString( "IDS_EDIT_EVENT" ),
						MessageBoxButtons.OK, MessageBoxIcon.Information, this);
			}

			// If deactivation cannot start, the form closes here with the stored result; otherwise
			// closing is left to OnDeactivateEx.
			if( Deactivate() != e_CQ_RESULT.CQ_SUCCESS )
			{
				DialogResult = m_dlgResult;
				Close();
			}
		}
        #endregion

		#region Windows Forms Designer generated code
		private void InitializeComponent()
		{
            this.m_btnOk = new WinFormEx.VelverioShadeButton();
            this.m_btnCancel = new WinFormEx.VelverioShadeButton();
            this.m_ControlsPanel = new WinFormEx.VelverioUserControl();
            this.SuspendLayout();
            // 
            // m_btnOk
            // 
            this.m_btnOk.Location = new System.Drawing.Point(196, 425);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 1;
            this.m_btnOk.Text = "Save";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.OnButtonOk);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Location = new System.Drawing.Point(277, 425);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // m_ControlsPanel
            // 
            this.m_ControlsPanel.AutoScroll = true;
            this.m_ControlsPanel.Location = new System.Drawing.Point(12, 12);
            this.m_ControlsPanel.Name = "m_ControlsPanel";
            this.m_ControlsPanel.Size = new System.Drawing.Size(526, 407);
            this.m_ControlsPanel.TabIndex = 3;
            // 
            // CqwEditBookmark
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 459);
            this.ControlBox = false;
            this.Controls.Add(this.m_ControlsPanel);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CqwEditBookmark";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

		}
		#endregion

		#region Dispose
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				try
				{
					if( components != null )
					{
						components.Dispose();
					}
				}
				finally
				{
					// The base disposal runs in finally so it still happens even if disposing the
					// components throws.
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}
		#endregion
	}
}
