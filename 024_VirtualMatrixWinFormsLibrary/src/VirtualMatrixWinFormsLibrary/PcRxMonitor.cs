/*
 * A borderless black window that shows a small close button in its top-right corner while the
 * pointer is over it; the button opens the options dialog and raises one of three request events
 * depending on the choice. Mouse enter and real mouse moves call ShowCloseButton, which places and
 * shows the button and starts a 3000 ms timer. Mouse leave and each timer tick call
 * HideCloseButton only when the pointer is outside the button's bounds, so the button stays up
 * while hovered. m_bEnablePcrxOptions gates the showing path only.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
	public class PcrxMonitor : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raised from OnCloseClick after the options dialog returns, always with empty EventArgs;
		/// with no subscriber the choice is dropped.
		/// </summary>
		public event EventHandler OnRestartRequest;
		public event EventHandler OnShutdownRequest;
		public event EventHandler OnLoadVmcRequest;

		/// <summary>
		/// A black borderless window; its close button is a small owned window that shows while the
		/// pointer is over the display and hides when the timer finds the pointer gone.
		/// </summary>
		public PcrxMonitor()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			BackColor = Color.Black;
			// On by default; when false ShowCloseButton does nothing, so the button never appears,
			// while the hide path still runs.
			m_bEnablePcrxOptions = true;

			m_CloseForm = new Form();
			m_CloseForm.FormBorderStyle = FormBorderStyle.None;
			m_CloseForm.ShowInTaskbar = false;
			m_CloseForm.StartPosition = FormStartPosition.Manual;
			m_CloseForm.MinimumSize = new Size(16, 16);
			// 16x16 is the area the X in OnClosePaint is drawn for, with its lines running from 3
			// to 12.
			m_CloseForm.Size = new Size(16, 16);
			m_CloseForm.Paint += OnClosePaint;
			m_CloseForm.Click += OnCloseClick;

			m_HideCloseTimer = new System.Windows.Forms.Timer();
			// The timer repeats every 3000 ms until HideCloseButton stops it.
			m_HideCloseTimer.Interval = 3000;
			m_HideCloseTimer.Tick += OnHideCloseTick;
		}
		
		public bool EnablePcrxOptions
		{
			get	
			{ 
				return m_bEnablePcrxOptions; 
			}

			set	
			{ 
				m_bEnablePcrxOptions = value; 
			}
		}

		public MQS_DeviceAddressBuffer DeviceAddress
		{
			get	
			{ 
				return m_deviceAddress; 
			}

			set	
			{ 
				m_deviceAddress = value; 
			}
		}

		override protected void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			System.Diagnostics.Debug.WriteLine("OnMouseEnter: Calling ShowCloseButton()");

			ShowCloseButton();
		}

		override protected void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
            
			// Repeated move events at the same point are ignored, so only a real change of
			// position calls ShowCloseButton.
			if (m_lastMousePos != e.Location)
			{
				m_lastMousePos = e.Location;
				System.Diagnostics.Debug.WriteLine("OnMouseMove: Calling ShowCloseButton(). Location - " + e.Location.ToString());
				ShowCloseButton();
			}
		}

		override protected void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);

			// Moving from this window onto the button also raises MouseLeave, because the button
			// is a separate window; the bounds check keeps it shown in that case.
			if (m_CloseForm.Visible)
			{
				Point mousePos = Control.MousePosition;
				
				Rectangle rect = m_CloseForm.DesktopBounds;
				if (rect.Contains(mousePos) == false)
				{
					HideCloseButton();
				}
			}
		}

		override protected void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);

			// Do not call repaint on this form... we don't need to.
		}

		private void ShowCloseButton()
		{
			// Acts only when the button is hidden, so moves while it is shown neither reposition
			// it nor restart the timer.
			if (m_CloseForm.Visible == false && m_bEnablePcrxOptions)
			{
				Point formLocation = new Point();

				// The button sits 6 pixels in from the top-right corner: with a right edge of 1920
				// and width 16, X is 1920 - 16 - 6 = 1898.
				formLocation.X = DesktopBounds.Right - m_CloseForm.Width - 6;
				formLocation.Y = DesktopBounds.Top + 6;
				m_CloseForm.DesktopLocation = formLocation;
				
				// Showing it with this form as owner keeps the button above the monitor window.
				m_CloseForm.Show(this);

				// Stopping first makes the countdown begin again from the full interval.
				if (m_HideCloseTimer.Enabled)
				{
					m_HideCloseTimer.Stop();
				}

				m_HideCloseTimer.Start();
			}
		}

		private void HideCloseButton()
		{
			// Both checks let this run when the button is already hidden or the timer already
			// stopped.
			if (m_CloseForm.Visible)
			{
				m_CloseForm.Hide();
			}

			if (m_HideCloseTimer.Enabled)
			{
				m_HideCloseTimer.Stop();
			}
		}

		private void OnClosePaint (System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			GraphicsPath drawingPath = null;
			Pen borderPen = null;

			// The clip rectangle is taken as the whole button; the border copy is one pixel
			// smaller because DrawRectangle covers Width+1 by Height+1 pixels, which would push
			// the right and bottom edges out of view.
			Rectangle rect = e.ClipRectangle;
			e.Graphics.FillRectangle(Brushes.DarkRed, e.ClipRectangle);

			rect.Width  -= 1;
			rect.Height -= 1;
			e.Graphics.DrawRectangle(Pens.WhiteSmoke, rect);


			// Each diagonal is widened by a 2-pixel pen into an outline and filled white, the two
			// together forming an X.
			borderPen = new Pen(Color.Black, 2);
			drawingPath = new GraphicsPath();
			drawingPath.StartFigure();
			drawingPath.AddLine(3, 3, 12, 12);
			drawingPath.Widen(borderPen);
			drawingPath.CloseFigure();

			e.Graphics.FillPath(Brushes.White, drawingPath);
			drawingPath.Dispose();

			drawingPath = new GraphicsPath();
			drawingPath.StartFigure();
			drawingPath.AddLine(12, 3, 3, 12);
			drawingPath.Widen(borderPen);
			drawingPath.CloseFigure();

			e.Graphics.FillPath(Brushes.White, drawingPath);
			drawingPath.Dispose();

			borderPen.Dispose();
		}

		private void OnCloseClick (System.Object sender, System.EventArgs e)
		{
			// Hidden before the modal dialog so the button is not left showing while it is open.
			HideCloseButton();
			// m_OptionsForm is non-null only while the dialog is open, so a second click then is
			// ignored.
			if (m_OptionsForm == null)
			{
				m_OptionsForm = new PcrxMonitorOptions();
				PcrxMonitorOptions.PcrxMonitorOption option = m_OptionsForm.ShowDialog(this);
				m_OptionsForm = null;
				
				// Cancel matches no case and raises nothing.
				switch (option)
				{
					case PcrxMonitorOptions.PcrxMonitorOption.Restart:
						if (OnRestartRequest != null)
							OnRestartRequest(this, new EventArgs());
						break;
					case PcrxMonitorOptions.PcrxMonitorOption.Shutdown:
						if (OnShutdownRequest != null)
							OnShutdownRequest(this, new EventArgs());
						break;
					case PcrxMonitorOptions.PcrxMonitorOption.LoadVmc:
						if (OnLoadVmcRequest != null)
							OnLoadVmcRequest(this, new EventArgs());
						break;
				}
			}
		}

		private void OnHideCloseTick (System.Object sender, System.EventArgs e)
		{
			System.Diagnostics.Debug.WriteLine("OnHideCloseTick()");
			// While the pointer is over the button it stays shown and the timer keeps ticking,
			// checking again each interval.
			if (m_CloseForm.Visible)
			{
				Point mousePos = Control.MousePosition;
				
				Rectangle rect = m_CloseForm.Bounds;
				if (rect.Contains(mousePos) == false)
				{
					HideCloseButton();
				}
			}
		}
		
		/// <summary>
		/// The last pointer position seen by OnMouseMove, in this window's client coordinates.
		/// </summary>
		private System.Drawing.Point		m_lastMousePos;
		private System.Windows.Forms.Timer	m_HideCloseTimer;

		private System.Windows.Forms.Form			m_CloseForm;
		private PcrxMonitorOptions					m_OptionsForm;
		private LorraVel.ManagedUtil.MQS_DeviceAddressBuffer		m_deviceAddress;

		private System.Drawing.Bitmap m_lorraVelLogo;
		private bool m_bEnablePcrxOptions;
	}
}
