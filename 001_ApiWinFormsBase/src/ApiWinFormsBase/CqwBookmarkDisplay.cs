namespace ApiWinFormsBase
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using WinFormEx;
	using System.Xml;
	using System.Drawing.Imaging;

	/// <summary>
	/// Read-only dialog for one bookmark: the site, device and local time caption, one label per
	/// remaining visible field, and a row of snapshots that slides left when there are more than
	/// three.
	/// </summary>
	public partial class CqwBookmarkDisplay : WinFormEx.VelverioWinForm
	{
		#region Member Variables

		#region Private
		private System.ComponentModel.Container components;
		
		/// <summary>
		/// Bookmark details -  device, site and local time
		/// </summary>
		private Label m_lblBookmarkDetails;

		/// <summary>
		/// Panel containes all the snapshots
		/// </summary>
		private System.Windows.Forms.Panel m_SnapshotsPanel;

		private WinFormEx.VelverioShadeButton m_btnClose;

		/// <summary>
		/// Panel containes bookmark controls (bookmark fields)
		/// </summary>
		private WinFormEx.VelverioUserControl m_FieldsContainer;

		/// <summary>
		/// Timer used to increase window opacitiy on Show
		/// </summary>
		private System.Windows.Forms.Timer m_pOpacityTimer;

		/// <summary>
		/// Timer used to Slide snapshots from one side to another
		/// </summary>
		private System.Windows.Forms.Timer m_pSlidingTimer;

		string m_strBookmarkXml;

		/// <summary>
		/// Array of Unvisible fields
		/// </summary>
		private string[] m_aUserUnvisibleFields;

		#endregion

		#endregion

		#region Interface

		public CqwBookmarkDisplay( WinFormEx.VelverioAttributes hAttributes, string strBookmarkXml )
			: base( hAttributes )
		{
			m_strBookmarkXml = strBookmarkXml;

			// If any step below throws, the partly built form is disposed here, so the caller
			// never gets back a half-initialised window.
			bool bOk = false;
			try
			{
				InitializeComponent();

				// Created before FillBookmarkFields, which starts this timer when there are more
				// than three snapshots.
				m_pSlidingTimer = new System.Windows.Forms.Timer();
				m_pSlidingTimer.Tick += new EventHandler( OnSlidingTimerTick );

				// Must be loaded before FillBookmarkFields, which filters every field through
				// IsFieldDisplayedToTheUser.
				m_aUserUnvisibleFields = CqwBookmarkUtil.GetUserUnvisibleFields();

				FillBookmarkFields();

				// Runs after the labels exist, because it sizes the container to the last label.
				OrganaizeFormLayout();

				// Created after FillBookmarkFields and only started in OnLoad, so the fade begins
				// once the form is shown.
				m_pOpacityTimer = new System.Windows.Forms.Timer();
				m_pOpacityTimer.Interval = 50;
				m_pOpacityTimer.Tick += new EventHandler( OnOpacityTimerTick );

				SetDialogHeader( CqwStringTable.LoadString( "IDS_EVENT_INFORMATION" ), "" );

				bOk = true;
			}
			finally
			{
				if( !bOk )
				{
					base.Dispose( true );
				}
			}
		}

        protected override void OnLoad( EventArgs e )
        {
			base.OnLoad( e );

			//Set window transperency to get fade show effect on load.
			Opacity = 0.4;
			// The designer sets opacity to 0, so without this timer the form would stay nearly
			// transparent.
			m_pOpacityTimer.Start();
        }

		private void OnSlidingTimerTick( object sender, EventArgs e )
		{
			foreach( Control pSnapshot in m_SnapshotsPanel.Controls )
			{
				// Moves every snapshot 5 pixels per tick; a snapshot that leaves the left edge is
				// placed again after the rightmost one, so the row keeps cycling.
				pSnapshot.Left -= 5;
			}

			foreach( Control pSnapshot in m_SnapshotsPanel.Controls )
			{
				if( pSnapshot.Right < 0 )
				{
					int nMaxRight = 0;
					foreach( Control pOther in m_SnapshotsPanel.Controls )
					{
						nMaxRight = Math.Max( nMaxRight, pOther.Right );
					}
					pSnapshot.Left = nMaxRight + 2;
				}
			}
		}

		private void OnOpacityTimerTick( object sender, EventArgs e )
		{
			// Starting from 0.4 in OnLoad, three ticks of 0.2 give 0.6, 0.8 and 1.0, about 150 ms
			// at the 50 ms interval.
			Opacity += 0.2;

			IntPtr hRegion = new IntPtr( 1 );
			IntPtr hDC = Handle;

			PaintNonClientArea( hDC, hRegion );

			// Exact floating-point comparison; the timer stops only if the sum lands on exactly 1.
			if( Opacity == 1 )
			{
				m_pOpacityTimer.Stop();
			}
		}
        #endregion

        #region Helper Functions
		/// <summary>
		/// Fields are compared by exact, case-sensitive name; the list must be loaded before this
		/// is called.
		/// </summary>
		private bool IsFieldDisplayedToTheUser( string strFieldName )
		{
			for( int i = 0; i < m_aUserUnvisibleFields.Length; i++ )
			{
				string strCurUnvisibleField = m_aUserUnvisibleFields[i];
				if( strCurUnvisibleField == strFieldName )
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns last control in Control Container. Used to organize the
		/// controls in the container
		/// </summary>
		/// <returns>Last control in container</returns>
		private Control GetLastControlInContainer()
		{
			int nControlCount = m_FieldsContainer.Controls.Count;
			if( nControlCount == 0 )
			{
				return null;
			}

			// Controls keep the order they were added in, so the last one is the lowest label and
			// new labels stack under it.
			return m_FieldsContainer.Controls[nControlCount - 1];
		}

		private void OnButtonClose( object sender, EventArgs e )
		{
			Close();
		}

		/// <summary>
		/// Reads bookmark fields  and fills the controls
		/// </summary>
		unsafe private void FillBookmarkFields()
		{
			XmlDocument pXml = null;
			XmlDocument pXmlForView = null;

			XmlNodeList pNodeList = null;
			XmlNode pXmlNode = null;

			string strDeviceName = null;
			string strSiteName = null;
			string strLocalTime = null;

			Label pLabel = null;

			pXml = new XmlDocument();
			pXml.LoadXml( m_strBookmarkXml );

			//Get the bookmark from Data Listing element
			pXmlForView = CqwBookmarkUtil.FindBookmarkInXml( pXml );

			// Parse bookmark. Converts all database fields to more
			// human readable.
			pXmlForView = CqwBookmarkUtil.ParseBookmark( pXmlForView );

			pNodeList = pXmlForView.DocumentElement.ChildNodes;

			// Hidden fields are skipped first, so a hidden DeviceName, SiteName or LocalTime also
			// leaves the caption unset.
			foreach( XmlNode pxmlChildNode in pNodeList )
			{
                pXmlNode = pxmlChildNode;

				// Write first device name, site name and local time. The UI design defines 
				// giving them priority over all other fields
				if( !IsFieldDisplayedToTheUser( pXmlNode.Name ) )
				{
					continue;
				}

				if( pXmlNode.Name == "DeviceName" )
				{
					strDeviceName = pXmlNode.InnerText;
				}
				else if( pXmlNode.Name == "SiteName" )
				{
					strSiteName = pXmlNode.InnerText;
				}
				else if( pXmlNode.Name == "LocalTime" )
				{
					strLocalTime = pXmlNode.InnerText;
				}
				else
				{
					// It's not a device, site or time - create label to show it
					pLabel = new Label();

					pLabel.AutoSize = false;

					//Make "Field" : "Value" string.
					string strLabelText = Module1.GetBookmarkFieldDisplayName( pXmlNode.Name ) + " : " + pXmlNode.InnerText;

					Graphics pGraphics = pLabel.CreateGraphics();
					SizeF szSize = pGraphics.MeasureString( strLabelText, pLabel.Font );

					// The extra 5 pixels of width and height keep the measured text from being
					// clipped.
					pLabel.Width = (int)szSize.Width + 5;
					pLabel.Height = (int)szSize.Height + 5;

					// Set label caption
					pLabel.Text = strLabelText;

					// Set new label location
					// Get last control in container. Have to put new label after it
					Control pLastControl = GetLastControlInContainer();
					if( pLastControl == null )
					{
						pLabel.Location = new Point( 10, 10 );
					}
					else
					{
						// Each label is placed 10 pixels below the previous one, so a
						// 20-pixel-high label starting at 10 puts the next one at 40.
						pLabel.Location = new Point( 10, ( pLastControl.Bottom + 10 ) );
					}

					m_FieldsContainer.Controls.Add( pLabel );

					pGraphics.Dispose();
				}
			}

            // Set label caption for device, site and time label
            if( ( strSiteName != null ) && ( strDeviceName != null ) && ( strLocalTime != null ) )
			{
				string strCaption = String.Format( "{0} - {1} - {2}", strSiteName, strDeviceName, strLocalTime );
				Graphics pGraphics = m_lblBookmarkDetails.CreateGraphics();

				// Shortened to the label's width so a long site or device name does not overflow
				// the fixed-size label.
				m_lblBookmarkDetails.Text = VelverioStringTable.MakeShortString( strCaption, pGraphics, m_lblBookmarkDetails.Font, m_lblBookmarkDetails.Width );

				pGraphics.Dispose();
			}

			// Now read and display snapshots
			Point pntNextSnapshotOrigin = new Point( 1, 1 );

			//Get snapshots list
			List<BookmarkSnapshot> snapshotsList = CqwBookmarkUtil.GetBookmarkSnapshots( m_strBookmarkXml );

			foreach( BookmarkSnapshot hSnapshot in snapshotsList )
			{
				// Convert byte array to bitmap
				Bitmap bmpCurSnapshot = VelverioImageResources.ConvertBytesArrayToBitmap( hSnapshot.ImageBytes );
				// Bytes that cannot be decoded are skipped, but the snapshot is still released.
				if( bmpCurSnapshot == null )
				{
					hSnapshot.DestroyBookmarkSnapshot();
					continue;
				}

				// Create photo control
				PictureBox pPhoto = new PictureBox();
				pPhoto.BackgroundImageLayout = ImageLayout.Stretch;
				pPhoto.Size = bmpCurSnapshot.Size;
				pPhoto.BackgroundImage = bmpCurSnapshot;

				if( hSnapshot.SnapshotDevice != null )
				{
					// Attach tool tip to it
					ToolTip pTip = new ToolTip();
					pTip.ShowAlways = true;

					// Reads two null-terminated strings at fixed byte offsets inside the device
					// record; the offsets depend on that record's native layout.
					string strCurToopTipDevice = new string( (sbyte*)( (byte*)hSnapshot.SnapshotDevice + 276 ) ) + " - " + new string( (sbyte*)( (byte*)hSnapshot.SnapshotDevice + 20 ) );
					pTip.SetToolTip( pPhoto, strCurToopTipDevice );
				}

				// Set snapshot origin. It should be offset by 2 pixels from the
				// previous snapshot or by 1 pixel from the top left corner
				pPhoto.Location = pntNextSnapshotOrigin;	

				m_SnapshotsPanel.Controls.Add( pPhoto );

				// Put togather snapshots with offset = 2
				pntNextSnapshotOrigin.X += pPhoto.Width + 2;

				// Released once the bitmap and tooltip have been built from it.
				hSnapshot.DestroyBookmarkSnapshot();
			}

			// If we have more than 3 snapshots, start a timer to slide them on the screen
			if( m_SnapshotsPanel.Controls.Count > 3 )
			{
				m_pSlidingTimer.Start();
			}
		}

		private void OrganaizeFormLayout()
		{
			Control pLastControl = null;

			// Check if need to change bookmarks list control size
			if( m_FieldsContainer.DisplayRectangle == m_FieldsContainer.ClientRectangle )
			{
				// Controls size match - need to shrink the bookmarks container
				pLastControl = GetLastControlInContainer();
				if( pLastControl != null )
				{
					m_FieldsContainer.Height = ( pLastControl.Bottom + 10 );
					m_btnClose.Top = ( m_FieldsContainer.Bottom + 10 );
					this.Height = ( m_btnClose.Bottom + 20 );
				}
			}
		}

		#endregion

		#region Windows Forms Designer generated code
		private void InitializeComponent()
		{
            this.m_btnClose = new WinFormEx.VelverioShadeButton();
            this.m_lblBookmarkDetails = new System.Windows.Forms.Label();
            this.m_FieldsContainer = new WinFormEx.VelverioUserControl();
            this.m_SnapshotsPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_btnClose
            // 
            this.m_btnClose.Location = new System.Drawing.Point(262, 440);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 1;
            this.m_btnClose.Text = "Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.OnButtonClose);
            // 
            // m_lblBookmarkDetails
            // 
            this.m_lblBookmarkDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.m_lblBookmarkDetails.Location = new System.Drawing.Point(10, 10);
            this.m_lblBookmarkDetails.Name = "m_lblBookmarkDetails";
            this.m_lblBookmarkDetails.Size = new System.Drawing.Size(549, 37);
            this.m_lblBookmarkDetails.TabIndex = 2;
            this.m_lblBookmarkDetails.Text = "My Bookmark Details";
            this.m_lblBookmarkDetails.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_FieldsContainer
            // 
            this.m_FieldsContainer.AutoScroll = true;
            this.m_FieldsContainer.BackColor = System.Drawing.SystemColors.Control;
            this.m_FieldsContainer.Location = new System.Drawing.Point(12, 206);
            this.m_FieldsContainer.Name = "m_FieldsContainer";
            this.m_FieldsContainer.Size = new System.Drawing.Size(561, 228);
            this.m_FieldsContainer.TabIndex = 4;
            // 
            // m_SnapshotsPanel
            // 
            this.m_SnapshotsPanel.Location = new System.Drawing.Point(12, 61);
            this.m_SnapshotsPanel.Name = "m_SnapshotsPanel";
            this.m_SnapshotsPanel.Size = new System.Drawing.Size(561, 139);
            this.m_SnapshotsPanel.TabIndex = 5;
            // 
            // CqwBookmarkDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(585, 475);
            this.ControlBox = false;
            this.Controls.Add(this.m_SnapshotsPanel);
            this.Controls.Add(this.m_FieldsContainer);
            this.Controls.Add(this.m_lblBookmarkDetails);
            this.Controls.Add(this.m_btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CqwBookmarkDisplay";
            this.Opacity = 0D;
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
