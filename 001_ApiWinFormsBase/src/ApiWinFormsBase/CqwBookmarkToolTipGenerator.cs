/*
 * A borderless popup form shows bookmark snapshots in a row with a fixed-height panel and, when
 * more than four are present, scrolls them sideways with timer-driven left and right buttons. It
 * stays invisible at zero opacity until OnActivateEx gets a successful result from the native
 * bookmark database and a non-empty XML document, then sizes itself around the snapshots. Moving
 * the cursor out starts a closing timer, and its tick calls Deactivate on the native object; a
 * nonzero return closes the form at once, and the asynchronous deactivate reply is marshalled back
 * through BeginInvoke to OnDeactivateEx, which also closes it. Double-clicking a snapshot opens a
 * modal display for the file name stored in its Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ManagedUtil;
using WinFormEx;
using CqxUtils;
using static CqxBookmarkDatabase;
using System.Xml;
using System.ComponentModel;

namespace ApiWinFormsBase
{
	public partial class CqwBookmarkToolTipGenerator : System.Windows.Forms.Form, IBookmarkDatabase
	{
		#region C'tor D'tor, Methods
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel m_pSnapshotsPanel = null;
		private System.Windows.Forms.ImageList m_pImageList = null;
		private System.Windows.Forms.Button m_btnSlideLeft = null;
		private System.Windows.Forms.Button m_btnSlideRight = null;
		private System.Windows.Forms.Timer m_pSlideLeftTimer = null;
		private System.Windows.Forms.Timer m_pSlideRightTimer = null;
		private System.Windows.Forms.Timer m_pClosingTimer = null;
		private System.Windows.Forms.Timer m_pCreatingTimer = null;
		/// <summary>
		/// Native database object owned by this form: Dispose deletes it through Module1 and nulls
		/// the pointer, so a second Dispose does not delete it again.
		/// </summary>
		private unsafe CqxBookmarkDatabase * m_pCqxBookmarkDatabase = null;
		/// <summary>
		/// Set true only at the end of OnActivateEx and false in Deactivate; HandleMouseLeave
		/// starts the closing timer only while this is true.
		/// </summary>
		private bool m_bActivated = false;
		/// <summary>
		/// True while the left slide button is held down; a slide tick restarts its stopped timer
		/// while this flag stays set, which gives continuous scrolling.
		/// </summary>
		private bool m_bSlideLeft = false;
		private bool m_bSlideRight = false;
		/// <summary>
		/// Shared by both slide directions; every third tick stops the running slide timer, so one
		/// click moves three steps.
		/// </summary>
		private uint m_nSlideOnceCounter = 0;
		private Bitmap m_pSlideLeftBitmap = null;
		/// <summary>
		/// Grey copy of the arrow made by CreateBitmaps and shown while the button is disabled.
		/// </summary>
		private Bitmap m_pSlideLeftDisbaledBitmap = null;
		private Bitmap m_pSlideRightBitmap = null;
		private Bitmap m_pSlideRightDisbaledBitmap = null;

		/// <summary>
		/// May run off the UI thread, so the result is posted with BeginInvoke and OnDeactivateEx
		/// closes the form on the thread that owns its handle.
		/// </summary>
		public virtual void OnReplyDeactivateBookmarkDatabase(e_CQ_RESULT result)
		{
			object [] aArgs = new object [1];
			aArgs[0] = result;
			this.BeginInvoke( new ResultDelegate( OnDeactivateEx ), aArgs );
		}

		/// <summary>
		/// These replies are not used by this form and are left empty; being virtual, a derived
		/// form can override them.
		/// </summary>
		public virtual unsafe void OnReplyGetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration *pMoreInfo)
		{
		}
		
		public virtual void OnReplySetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult)
		{
		}

		public virtual void OnReplyDeleteBookmarks(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyAddBookmark(e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark *pMoreInfoAddBookmark)
		{
		}

		public virtual void OnReplyModifyBookmarks(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetCurrentBitmap(e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap *pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetBookmarkCurrentFields(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields *pMoreInfoGetBookmarkCurrentFields)
		{
		}

		public virtual void OnReplyBackupBookmarksDB(e_CQ_RESULT eResult)
		{
		}

		public virtual void OnReplyRestoreBookmarksDB(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyIsBookmarkDbAccessible(e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible *pMoreInfoIsBookmarkDBAccessible)
		{
		}

		//Clean up any resources being used.
		unsafe protected override void Dispose( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing )
		{
			// The native object is deleted only on the disposing path; the finally block makes
			// sure the base form is still disposed if the delete or the container dispose throws.
			if( disposing )//Managed objects
			{
				try
				{
					if( m_pCqxBookmarkDatabase != null )
					{
						Module1.CqxBookmarkDatabase_Delete( m_pCqxBookmarkDatabase );			
						m_pCqxBookmarkDatabase = null;			
					}

					if( components != null )
					{
						((IDisposable)components).Dispose();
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
	
		#region Event handling
		/// <summary>
		/// m_xDocument's root element must have children for the popup to be shown; m_hAttributes
		/// is passed on to each CqwBookmarkDisplay opened by a double-click.
		/// </summary>
		private string m_strXPathQuery = null;
		private XmlDocument m_xDocument = null;
		private VelverioAttributes m_hAttributes = null;

		protected override void OnMouseEnter( EventArgs e )
		{
			base.OnMouseEnter( e );

			// Moving back onto the form cancels a pending close, so briefly leaving and
			// re-entering keeps the popup open.
			if( m_pClosingTimer.Enabled )
			{
				m_pClosingTimer.Stop();
			}
		}

		protected override void OnMouseLeave( EventArgs e )
		{
			HandleMouseLeave();
			base.OnMouseLeave( e );
		}

		/// <summary>
		/// Child controls consume the mouse, so their leave events are routed here as well;
		/// otherwise moving from a snapshot straight off the form would never start the closing
		/// timer.
		/// </summary>
		protected void OnChildControlMouseLeave( System.Object sender, System.EventArgs e )
		{
			HandleMouseLeave();
		}
		
		protected void HandleMouseLeave()
		{
			System.Drawing.Point ptMousePos = Control.MousePosition;
			Rectangle rectBounds = this.DesktopBounds;
			
			// A child's leave event also fires when the cursor moves onto the form itself, so the
			// cursor is checked against the form's screen rectangle before a close is scheduled.
			if( rectBounds.Contains( ptMousePos ) )
			{
				return;
			}
			
			if( m_bActivated && !m_pClosingTimer.Enabled )
			{
				m_pClosingTimer.Start();
			}
		}

		unsafe protected void Deactivate()
		{
			m_bActivated = false;
			// A nonzero result closes the form immediately; on zero it stays open, and
			// OnDeactivateEx, posted from OnReplyDeactivateBookmarkDatabase, is the other path
			// that closes it.
			int i = Module1.CqxBookmarkDatabase_Deactivate( m_pCqxBookmarkDatabase );
			
			if( i != 0 )
			{
				Close();
			}
		}

		protected void OnActivateEx( e_CQ_RESULT eResult )
		{
			Point ptCenterPos = new Point();
			Point ptNewLocation = new Point();

			// do not try to display the window if we got an unsuccessful result or the
			// bookmark DB is empty
			if( eResult != e_CQ_RESULT.eCQ_SUCCEED )
			{
				Deactivate();
				return;
			}
			else if ( m_xDocument.DocumentElement.ChildNodes.Count == 0 )
			{
				Deactivate();
				return;
			}
		
			// The current desktop location is treated as the intended centre, and the form is
			// moved so its middle falls on it using the size it has at that moment.
			ptCenterPos = this.DesktopLocation;

			// populate bookmark information
			if ( FillBookmarksInfo() )
			{
				ReorganaizeLayout();

				ptNewLocation.X = ptCenterPos.X - this.Width/2;
				ptNewLocation.Y = ptCenterPos.Y - this.Height/2;

				this.DesktopLocation = ptNewLocation;

				// Opacity was set to 0 in InitializeComponent, so this is the point where the
				// popup first becomes visible.
				this.Opacity = 1d;

				// The width is the right edge of the last control plus a 3-pixel margin: the right
				// slide button when sliding is enabled, otherwise the panel.
				if( m_btnSlideRight != null )
					this.Width = m_btnSlideRight.Right + 3;
				else
					this.Width = m_pSnapshotsPanel.Right + 3;

				this.Height = m_pSnapshotsPanel.Bottom + 3;
			}
			


			m_bActivated = true;
		}
	
		protected void OnDeactivateEx( e_CQ_RESULT eResult )
		{
			Close();
		}
	
		protected void ReorganaizeLayout()
		{
			int i;
			CqwBookmarkSnapshot pSnapshot = null;

			// At most four snapshots are visible at once; the panel is sized for that many with a
			// 3-pixel gap on each side of each one.
			if( m_pSnapshotsPanel.Controls.Count < 4 )
			{
				i = m_pSnapshotsPanel.Controls.Count;
			}
			else
			{
				i = 4;
			}


			// The panel must hold at least one snapshot here, since the last one supplies the
			// width. With 93-pixel snapshots and six bookmarks, i is 4 and the panel width is 4*93
			// + 5*3 = 387; with two it is 2*93 + 3*3 = 195.
			int j = m_pSnapshotsPanel.Controls.Count - 1;		
			pSnapshot = (CqwBookmarkSnapshot)m_pSnapshotsPanel.Controls[j];

			m_pSnapshotsPanel.Width = i*pSnapshot.Width + (i+1)*3;

			if( m_pSnapshotsPanel.Controls.Count > 4 )
			{
				// The bitmaps must exist before the buttons, because the EnabledChanged handlers
				// hooked up in CreateSlidingButtons swap in these bitmaps.
				CreateBitmaps();
				CreateSlidingButtons();
			}
		}

		protected void CreateSlidingButtons()
		{
			Point ptLocation1 = new Point();
			Point ptLocation = new Point();
			m_btnSlideLeft = new System.Windows.Forms.Button();
			m_btnSlideRight = new System.Windows.Forms.Button();

			m_btnSlideLeft.FlatStyle = FlatStyle.Popup;
			m_btnSlideRight.FlatStyle = FlatStyle.Popup;

			m_btnSlideLeft.BackColor = this.BackColor;
			m_btnSlideRight.BackColor = this.BackColor;

			m_btnSlideLeft.BackgroundImage = m_pImageList.Images[ "SlideLeft" ];
			m_btnSlideRight.BackgroundImage = m_pImageList.Images[ "SlideRight" ];

			m_btnSlideLeft.BackgroundImageLayout = ImageLayout.Center;
			m_btnSlideRight.BackgroundImageLayout = ImageLayout.Center;


			m_btnSlideLeft.MouseDown	+= new MouseEventHandler( OnSlideLeftMouseDown );
			m_btnSlideLeft.MouseUp		+= new MouseEventHandler( OnSlideLeftMouseUp );
			m_btnSlideLeft.Click += new EventHandler( OnButtonSlideLeft );
			m_btnSlideLeft.EnabledChanged += new EventHandler( OnButtonSlideLeftEnabledChanged );
			m_btnSlideLeft.MouseLeave		+= new EventHandler( OnChildControlMouseLeave );

			m_btnSlideRight.MouseDown	+= new MouseEventHandler( OnSlideRightMouseDown );
			m_btnSlideRight.MouseUp		+= new MouseEventHandler( OnSlideRightMouseUp );
			m_btnSlideRight.Click += new EventHandler( OnButtonSlideRight );
			m_btnSlideRight.EnabledChanged += new EventHandler( OnButtonSlideRightEnabledChanged );
			m_btnSlideRight.MouseLeave		+= new EventHandler( OnChildControlMouseLeave );

			// The left button takes x 3 to 33, the panel moves to x 36, and the right button sits
			// 3 pixels past the panel. With a 387-pixel panel it spans 426 to 456, so the form
			// becomes 459 wide.
			ptLocation.X = 3;
			ptLocation.Y = m_pSnapshotsPanel.Top;

			m_btnSlideLeft.Location = ptLocation;
			m_btnSlideLeft.Width = 30;
			m_btnSlideLeft.Height = m_pSnapshotsPanel.Height;
			
			m_pSnapshotsPanel.Left = m_btnSlideLeft.Right + 3;
			ptLocation1.X = m_pSnapshotsPanel.Right + 3;
			ptLocation1.Y = m_pSnapshotsPanel.Top;

			m_btnSlideRight.Location = ptLocation1;
			m_btnSlideRight.Width = 30;
			m_btnSlideRight.Height = m_pSnapshotsPanel.Height;

			Controls.Add( m_btnSlideLeft );
			Controls.Add( m_btnSlideRight );
		}

		protected void CreateBitmaps()
		{
			Color ColorOfPixel = new Color();

			// Both the normal and disabled arrows are copied from the image list. The disabled
			// copy replaces every pixel with nonzero alpha by one opaque flat colour, so partly
			// transparent edge pixels become solid while fully transparent ones are kept.
			m_pSlideLeftBitmap = new Bitmap( (Image)m_pImageList.Images[ "SlideLeft" ] );
			m_pSlideLeftDisbaledBitmap = new Bitmap( m_pSlideLeftBitmap );

			for(int iWidth = 0; iWidth < m_pSlideLeftDisbaledBitmap.Width; iWidth++)
			{
				for(int iHeight = 0; iHeight < m_pSlideLeftDisbaledBitmap.Height; iHeight++)
				{
					ColorOfPixel =  m_pSlideLeftDisbaledBitmap.GetPixel( iWidth, iHeight );

					if( ColorOfPixel.A != 0 )
					{
						Color NewPixelColor = Color.FromArgb( 153, 145, 134 );

						m_pSlideLeftDisbaledBitmap.SetPixel( iWidth, iHeight, NewPixelColor );
					}
				}
			}

			m_pSlideRightBitmap = new Bitmap( (Image)m_pImageList.Images[ "SlideRight" ] );
			m_pSlideRightDisbaledBitmap = new Bitmap( m_pSlideRightBitmap );

			for(int iWidth = 0; iWidth < m_pSlideRightDisbaledBitmap.Width; iWidth++)
			{
				for(int iHeight = 0; iHeight < m_pSlideRightDisbaledBitmap.Height; iHeight++)
				{
					ColorOfPixel =  m_pSlideRightDisbaledBitmap.GetPixel( iWidth, iHeight );

					if( ColorOfPixel.A != 0 )
					{
						Color NewPixelColor = Color.FromArgb( 153, 145, 134 );

						m_pSlideRightDisbaledBitmap.SetPixel( iWidth, iHeight, NewPixelColor );
					}
				}
			}
		}

		protected void OnSlideLeftMouseDown( System.Object sender, System.Windows.Forms.MouseEventArgs e )
		{
			m_bSlideLeft = true;

			// The Enabled check stops a second Start while a three-step slide is already running.
			if( !m_pSlideLeftTimer.Enabled )
				m_pSlideLeftTimer.Start();
		}
		
		protected void OnSlideLeftMouseUp( System.Object sender, System.Windows.Forms.MouseEventArgs e )
		{
			m_bSlideLeft = false;
		}
		
		protected void OnSlideRightMouseDown( System.Object sender, System.Windows.Forms.MouseEventArgs e )
		{
			m_bSlideRight = true;

			if( !m_pSlideRightTimer.Enabled )
				m_pSlideRightTimer.Start();
		}
		
		protected void OnSlideRightMouseUp( System.Object sender, System.Windows.Forms.MouseEventArgs e )
		{
			m_bSlideRight = false;
		}
		
		protected void OnButtonSlideLeft( System.Object sender, System.EventArgs e )
		{
			m_pSlideLeftTimer.Start();
		}

		protected void OnButtonSlideRight( System.Object sender, System.EventArgs e )
		{
			m_pSlideRightTimer.Start();
		}

		/// <summary>
		/// Each call moves every snapshot right by Width/3 + 1; for a 93-pixel snapshot that is 32
		/// pixels, and three ticks give 96 pixels, one snapshot plus its 3-pixel gap.
		/// </summary>
		protected void OnSlideLeftTick( System.Object sender, System.EventArgs e )
		{
			Control pLeftControl = null;
			Control pControl = null;

			// Any move to the left reveals room to slide back right, so the opposite button is
			// always re-enabled.
			m_btnSlideRight.Enabled = true;
			
			foreach( Control pControltemp in m_pSnapshotsPanel.Controls )
			{
				pControl = pControltemp;

				if( pLeftControl == null )
				{
					pLeftControl = pControl;
				}
			
				pControl.Left += pControl.Width/3 + 1;
			}

			m_nSlideOnceCounter++;
			if( m_nSlideOnceCounter%3 == 0 )
			{
				m_pSlideLeftTimer.Stop();
			}
			
			// Once the first snapshot's left edge passes the panel's left edge, nothing remains
			// hidden on the left, so sliding stops and the button is disabled; otherwise a
			// still-held button restarts the timer that the modulo check just stopped.
			if( pLeftControl != null && pLeftControl.Left > 0 )
			{
				m_btnSlideLeft.Enabled = false;
				m_pSlideLeftTimer.Stop();
				m_bSlideLeft = false;
			}
			else if( m_bSlideLeft && !m_pSlideLeftTimer.Enabled )
			{
				m_pSlideLeftTimer.Start();
			}
		}
		
		protected void OnSlideRightTick( System.Object sender, System.EventArgs e )
		{
			Control pLastControl = null;
			Control pControl = null;

			m_btnSlideLeft.Enabled = true;
			
			foreach( Control pControltemp in m_pSnapshotsPanel.Controls )
			{
				pControl = pControltemp;
				pLastControl = pControl;

				pControl.Left -= pControl.Width/3 + 1;
			}
			
			m_nSlideOnceCounter++;
			if( m_nSlideOnceCounter%3 == 0 )
			{
				m_pSlideRightTimer.Stop();
			}
		
			// Sliding stops when the last snapshot's right edge is inside the panel width, meaning
			// the rightmost bookmark is fully in view.
			if( pLastControl != null && pLastControl.Left + pLastControl.Width < m_pSnapshotsPanel.Width )
			{
				m_btnSlideRight.Enabled = false;
				m_pSlideRightTimer.Stop();
				m_bSlideRight = false;
			}
			else if( m_bSlideRight && !m_pSlideRightTimer.Enabled )
			{
				m_pSlideRightTimer.Start();
			}
		}

		protected void OnButtonSlideLeftEnabledChanged( object sender, System.EventArgs e )
		{
			// The initial images come straight from the image list; these handlers switch between
			// the normal and grey bitmaps made in CreateBitmaps.
			if( m_btnSlideLeft.Enabled )
			{
				m_btnSlideLeft.BackgroundImage = m_pSlideLeftBitmap;
			}
			else
			{
				m_btnSlideLeft.BackgroundImage = m_pSlideLeftDisbaledBitmap;
			}
		}

		protected void OnButtonSlideRightEnabledChanged( object sender, System.EventArgs e )
		{
			if( m_btnSlideRight.Enabled )
			{
				m_btnSlideRight.BackgroundImage = m_pSlideRightBitmap;
			}
			else
			{
				m_btnSlideRight.BackgroundImage = m_pSlideRightDisbaledBitmap;
			}
		}

		protected void OnClosingTimerTick( System.Object sender, System.EventArgs e )
		{
			m_pClosingTimer.Stop();
			Deactivate();
		}

		/// <summary>
		/// Grows the form by 25 pixels per tick until it reaches the last control's right edge plus
		/// 3. For a target of 456, the width becomes 459: from 440, 440 + 25 = 465 exceeds 459, so
		/// the width snaps to 459 and the timer stops.
		/// </summary>
		protected void OnCreatingTimerTick( System.Object sender, System.EventArgs e )
		{
			Control pControl = null;
			if( m_btnSlideRight != null )
				pControl = m_btnSlideRight;
			else
				pControl = m_pSnapshotsPanel;

			if( this.Width + 25 > pControl.Right + 3 )
			{
				this.Width = pControl.Right + 3; 
				m_pCreatingTimer.Stop();
			}
			else
			{
				this.Width += 25;
			}
		}

		protected void OnPictureBoxDoubleClick( System.Object sender, MouseEventArgs e )
		{
			CqwBookmarkDisplay pBookmarkDisplay = null;
			String strFileName = null;
			CqwBookmarkSnapshot pBookmarkSnapshot = null;
						
			// The sender is the snapshot itself, because CqwBookmarkSnapshot forwards its
			// children's double-clicks to its own MouseDoubleClick; its Tag must hold the file
			// name string.
			pBookmarkSnapshot = (CqwBookmarkSnapshot)sender;
			strFileName = (String)pBookmarkSnapshot.Tag;
			
			pBookmarkDisplay = new CqwBookmarkDisplay( m_hAttributes, strFileName );
			pBookmarkDisplay.ShowDialog( this );
		}
		#endregion
		
		#region Windows generated code
		/// <summary>
		/// Keys SlideLeft and SlideRight name the first two images, which CreateBitmaps and
		/// CreateSlidingButtons look up by key; Opacity 0 keeps the form hidden until activation
		/// succeeds.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarkToolTipGenerator));
			this.m_pSnapshotsPanel = new System.Windows.Forms.Panel();
			this.m_pImageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// m_pSnapshotsPanel
			// 
			this.m_pSnapshotsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_pSnapshotsPanel.Location = new System.Drawing.Point(5, 5);
			this.m_pSnapshotsPanel.Name = "m_pSnapshotsPanel";
			this.m_pSnapshotsPanel.Size = new System.Drawing.Size(100, 78);
			this.m_pSnapshotsPanel.TabIndex = 0;
			this.m_pSnapshotsPanel.MouseLeave	+= new EventHandler( OnChildControlMouseLeave );
			// 
			// m_pImageList
			// 
			this.m_pImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_pImageList.ImageStream")));
			this.m_pImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_pImageList.Images.SetKeyName(0, "SlideLeft");
			this.m_pImageList.Images.SetKeyName(1, "SlideRight");
			this.m_pImageList.Images.SetKeyName(2, "ValnebexLogo");
			// 
			// CqwBookmarkToolTipGenerator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(226)));
			this.ClientSize = new System.Drawing.Size(110, 88);
			this.ControlBox = false;
			this.Controls.Add(this.m_pSnapshotsPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CqwBookmarkToolTipGenerator";
			this.Opacity = 0;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);
		}
		#endregion
	}
	
	/// <summary>
	/// A single bookmark tile stacks a date label, a 90x68 stretched picture and a time label, each
	/// at x 1 with 1-pixel gaps. The tile ends up 93x96, and the constructor disposes it if any
	/// step throws.
	/// </summary>
	internal class CqwBookmarkSnapshot : System.Windows.Forms.UserControl
	{
		public CqwBookmarkSnapshot(string strTime, string strDate, System.Drawing.Image pImage)
		{
			bool bSuccessfulConstruction = false;
			System.Drawing.Font pFont = null;

			try
			{
				pFont = this.Font;

				m_pPictureBox = new PictureBox();
				m_pPictureBox.Width = 90;
				m_pPictureBox.Height = 68;
				m_pPictureBox.BackgroundImageLayout = ImageLayout.Stretch;
				m_pPictureBox.BackgroundImage = pImage;

				m_pTimeLabel = new Label();
				m_pTimeLabel.AutoSize = false;
				m_pTimeLabel.Text = strTime;
				m_pTimeLabel.TextAlign = ContentAlignment.MiddleCenter;
				m_pTimeLabel.Size = new Size( m_pPictureBox.Width, 12 );
				m_pTimeLabel.Font = new Font( pFont.FontFamily, (float)7 );
			
				m_pDateLabel = new Label();
				m_pDateLabel.AutoSize = false;
				m_pDateLabel.Text = strDate;
				m_pDateLabel.TextAlign = ContentAlignment.MiddleCenter;
				m_pDateLabel.Font = new Font( pFont.FontFamily, (float)7 );
				m_pDateLabel.Size = new Size( m_pPictureBox.Width, 12 );
				m_pDateLabel.Location = new Point( 1, 1 );
			
				m_pPictureBox.Location = new Point(1, m_pDateLabel.Bottom + 1); 
				m_pTimeLabel.Location = new Point( 1, m_pPictureBox.Bottom + 1);
			
				// The labels have the same width as the picture, so this centring offset is 90/2 -
				// 90/2 = 0 and they stay at x 1.
				m_pDateLabel.Left += m_pPictureBox.Width/2 - m_pDateLabel.Width/2;
				m_pTimeLabel.Left += m_pPictureBox.Width/2 - m_pTimeLabel.Width/2;
			
				m_pPictureBox.MouseDoubleClick					+= new MouseEventHandler( OnChildDoubleClick );
				m_pDateLabel.MouseDoubleClick						+= new MouseEventHandler( OnChildDoubleClick );
				m_pTimeLabel.MouseDoubleClick						+= new MouseEventHandler( OnChildDoubleClick );

				this.Controls.Add( m_pDateLabel );
				this.Controls.Add( m_pTimeLabel );
				this.Controls.Add( m_pPictureBox );

				// The picture's right edge is 91 and the time label's bottom is 95, which gives a
				// 93x96 tile including the single border.
				this.Width = m_pPictureBox.Right + 2;
				this.Height = m_pTimeLabel.Bottom + 1;

				this.BorderStyle = BorderStyle.FixedSingle;
				bSuccessfulConstruction = true;
			}
			finally
			{
				if( !bSuccessfulConstruction )
				{
					this.Dispose( true );
				}
			}
		}

		/// <summary>
		/// Re-raising the child's double-click on the tile makes the tile the sender seen by
		/// subscribers such as OnPictureBoxDoubleClick.
		/// </summary>
		private void OnChildDoubleClick( System.Object sender, MouseEventArgs e )
		{
			this.OnMouseDoubleClick( e );
		}

		private PictureBox m_pPictureBox = null;
		private Label m_pDateLabel = null;
		private Label m_pTimeLabel = null;
	}
}
