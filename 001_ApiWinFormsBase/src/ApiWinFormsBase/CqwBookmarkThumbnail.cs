/*
 * Shows one bookmark as a thumbnail with a device and site caption, a snapshot picture and a time
 * caption. The constructor parses the bookmark XML at once, keeping the site, device and time
 * strings and a snapshot object in fields. Those values reach the child controls only in
 * OnHandleCreated. Clicks on the child controls are raised again as this control's own mouse
 * events, and setting Selected repaints it with an orange frame. The snapshot is destroyed when
 * the handle is destroyed or the control is disposed, whichever comes first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using WinFormEx;
using ApiWinFormsBase;

using ManagedUtil;

namespace ApiWinFormsBase
{
	public class CqwBookmarkThumbnail : UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox m_pictureBox;
		private System.Windows.Forms.Label m_lblDeviceInfo;
		private System.Windows.Forms.Label m_lblBookmarkTime;

		private string m_strBookmarkText;
		private string m_strDeviceName;
		private string m_strSiteName;
		private string m_strBookmarkTime;
		private BookmarkSnapshot m_pSnapshot;
		private bool m_bSelected;

		/// <summary>
		/// If InitializeComponent or InitializeControl throws (for example LoadXml on malformed
		/// text), bLive stays false, so the finally block disposes the half-built control before
		/// the exception leaves the constructor.
		/// </summary>
		public CqwBookmarkThumbnail(string strBookmarkXml)
		{
			m_strBookmarkText = strBookmarkXml;
			m_strDeviceName = null;
			m_strSiteName = null;
			m_strBookmarkTime = null;
			m_pSnapshot = null;
			m_bSelected = false;

			bool bLive = false;
			try
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();

				InitializeControl();
				
				bLive = true;
			}
			finally
			{
				if (!bLive)
				{
					Dispose(true);
				}
			}
		}

		/// <summary>
		/// The setter only stores the text; it does not parse it again, so the captions and
		/// snapshot keep the values read at construction.
		/// </summary>
		public string BookmarkXml
		{
			get
			{
				return m_strBookmarkText;
			}
			set
			{
				m_strBookmarkText = value;
			}
		}
		/// <summary>
		/// Invalidate makes OnPaint run again, which draws or drops the border.
		/// </summary>
		public bool Selected
		{
			get
			{
				return m_bSelected;
			}
			set
			{
				m_bSelected = value;

				Invalidate();
			}
		}

		/// <summary>
		/// Setting m_pSnapshot to null lets this and OnHandleDestroyed run in either order without
		/// destroying the snapshot twice.
		/// </summary>
		private void DisposeManagedResources()
		{
			if (components != null)
			{
				components.Dispose();
			}

			if (m_pSnapshot != null)
			{
				m_pSnapshot.DestroyBookmarkSnapshot();
				m_pSnapshot = null;
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			Graphics pGraphics = null;
			string strText = null;
			string strFullText = null;

			base.OnHandleCreated(e);

			// Both names are needed; if either is missing, the label keeps its designer text.
			if (m_strDeviceName != null && 
				m_strSiteName != null)
			{
				strFullText = m_strDeviceName + " - " + m_strSiteName;

				pGraphics = m_lblDeviceInfo.CreateGraphics();

				// The caption is fitted to the label width using a Graphics taken from the label
				// itself.
				strText = VelverioStringTable.MakeShortString(
					strFullText,
					pGraphics,
					m_lblDeviceInfo.Font,
					m_lblDeviceInfo.Width);

				pGraphics.Dispose();

				// A shortened caption is switched to left alignment; an unchanged one stays
				// centred.
				if (strFullText != strText)
				{
					m_lblDeviceInfo.TextAlign = ContentAlignment.MiddleLeft;
				}

				m_lblDeviceInfo.Text = strText;
			}

			if (m_strBookmarkTime != null)
			{
				m_lblBookmarkTime.Text = m_strBookmarkTime;
			}

			if (m_pSnapshot != null)
			{
				m_pictureBox.BackgroundImage = VelverioImageResources.ConvertBytesArrayToBitmap(m_pSnapshot.ImageBytes);
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);

			if (m_pSnapshot != null)
			{
				m_pSnapshot.DestroyBookmarkSnapshot();
				m_pSnapshot = null;
			}
		}

		/// <summary>
		/// When selected, four 3-pixel orange bands are drawn along the edges. At the default 191
		/// by 202 size, the right band starts at x = 191 - 3 - 1 = 187 and the bottom band at y =
		/// 202 - 3 - 1 = 198.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rcBorder = new Rectangle();
			Graphics gr = null;

			gr = e.Graphics;

			base.OnPaint(e);

			if (m_bSelected == true)
			{
				Brush brush = Brushes.Orange;
				int nBorderThickness = 3;

				// top border
				rcBorder = new Rectangle(0, 0, 
					this.Width, nBorderThickness);

				gr.FillRectangle(brush, rcBorder);

				// right
				rcBorder = new Rectangle(
					this.Width - nBorderThickness - 1, 0,
					nBorderThickness, this.Height);

				gr.FillRectangle(brush, rcBorder);

				// bottom
				rcBorder = new Rectangle(0, this.Height - nBorderThickness - 1,
					this.Width, nBorderThickness);

				gr.FillRectangle(brush, rcBorder);

				// left
				rcBorder = new Rectangle(0, 0,
					nBorderThickness, this.Height);

				gr.FillRectangle(brush, rcBorder);

			}

		}

		/// <summary>
		/// The snapshot is read from the located bookmark before ParseBookmark replaces xdoc. The
		/// three text fields are read from the parsed document.
		/// </summary>
		private void InitializeControl()
		{
			XmlDocument xdoc = null;
			XPathNavigator pnav = null;

			xdoc = new XmlDocument();
			xdoc.LoadXml(m_strBookmarkText);

			xdoc = CqwBookmarkUtil.FindBookmarkInXml(xdoc);

			// first get the snapshot portion of the file
			m_pSnapshot = CqwBookmarkUtil.GetBookmarkSnapshot(xdoc.OuterXml);
			xdoc = CqwBookmarkUtil.ParseBookmark(xdoc);

			pnav = xdoc.DocumentElement.CreateNavigator();

			// get the site name
			m_strSiteName = CqwBookmarkUtil.GetFieldValueFromXml(xdoc.OuterXml, "SiteName");

			// get the device data
			m_strDeviceName = CqwBookmarkUtil.GetFieldValueFromXml(xdoc.OuterXml, "DeviceName");

			// get the bookmark time
			m_strBookmarkTime = CqwBookmarkUtil.GetFieldValueFromXml(xdoc.OuterXml, "LocalTime");
		}

		private void OnPictureBoxMouseClick(object sender, MouseEventArgs e)
		{
			OnMouseClick(e);
		}

		/// <summary>
		/// MouseEventArgs coordinates here are relative to the child control, not to the thumbnail.
		/// </summary>
		private void OnChildControlClick(object sender, MouseEventArgs e)
		{
			OnMouseClick(e);
		}
		private void OnChildControlDoubleClick(object sender, MouseEventArgs e)
		{
			OnMouseDoubleClick(e);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarkThumbnail));
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_lblDeviceInfo = new System.Windows.Forms.Label();
			this.m_lblBookmarkTime = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.BackColor = System.Drawing.Color.White;
			this.m_pictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pictureBox.BackgroundImage")));
			this.m_pictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_pictureBox.Location = new System.Drawing.Point(6, 33);
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.Size = new System.Drawing.Size(181, 136);
			this.m_pictureBox.TabIndex = 0;
			this.m_pictureBox.TabStop = false;
			this.m_pictureBox.MouseDoubleClick += new MouseEventHandler(OnChildControlDoubleClick);
			this.m_pictureBox.MouseClick += new MouseEventHandler(OnChildControlClick);
			// 
			// m_lblDeviceInfo
			// 
			this.m_lblDeviceInfo.BackColor = System.Drawing.Color.White;
			this.m_lblDeviceInfo.ForeColor = System.Drawing.Color.Black;
			this.m_lblDeviceInfo.Location = new System.Drawing.Point(3, 7);
			this.m_lblDeviceInfo.Name = "m_lblDeviceInfo";
			this.m_lblDeviceInfo.Size = new System.Drawing.Size(181, 23);
			this.m_lblDeviceInfo.TabIndex = 1;
			this.m_lblDeviceInfo.Text = "My Device Name";
			this.m_lblDeviceInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblDeviceInfo.MouseDoubleClick += new MouseEventHandler(OnChildControlDoubleClick);
			this.m_lblDeviceInfo.MouseClick += new MouseEventHandler(OnChildControlClick);
			// 
			// m_lblBookmarkTime
			// 
			this.m_lblBookmarkTime.BackColor = System.Drawing.Color.White;
			this.m_lblBookmarkTime.ForeColor = System.Drawing.Color.Black;
			this.m_lblBookmarkTime.Location = new System.Drawing.Point(6, 172);
			this.m_lblBookmarkTime.Name = "m_lblBookmarkTime";
			this.m_lblBookmarkTime.Size = new System.Drawing.Size(181, 23);
			this.m_lblBookmarkTime.TabIndex = 2;
			this.m_lblBookmarkTime.Text = "My Bookmark Time";
			this.m_lblBookmarkTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblBookmarkTime.MouseDoubleClick += new MouseEventHandler(OnChildControlDoubleClick);
			this.m_lblBookmarkTime.MouseClick += new MouseEventHandler(OnChildControlClick);
			// 
			// CqwBookmarkThumbnail
			// 
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.m_lblBookmarkTime);
			this.Controls.Add(this.m_lblDeviceInfo);
			this.Controls.Add(this.m_pictureBox);
			this.Name = "CqwBookmarkThumbnail";
			this.Size = new System.Drawing.Size(191, 202);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// When disposing, base.Dispose(true) sits in finally so it still runs if destroying the
		/// snapshot throws.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool bDisposing )
		{
			if ( bDisposing == true )
			{
				try
				{
					DisposeManagedResources();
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
	}
}
