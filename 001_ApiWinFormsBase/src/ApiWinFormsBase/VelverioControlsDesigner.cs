using System.Drawing;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// A panel whose child controls the user lays out: in design mode a press on a child selects it
	/// (OnDesignerControlSelected) and dragging moves it.
	/// </summary>
	public class VelverioControlsDesigner : VelverioUserControl
	{
		private Control m_pDragged;
		private Point m_ptDragStart;

		public bool IsInDesignMode { get; set; }

		protected virtual void OnDesignerControlSelected(Control c)
		{
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			// These are unhooked again in OnControlRemoved, so a removed child no longer drives a
			// drag on this panel.
			e.Control.MouseDown += OnChildMouseDown;
			e.Control.MouseMove += OnChildMouseMove;
			e.Control.MouseUp += OnChildMouseUp;
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			e.Control.MouseDown -= OnChildMouseDown;
			e.Control.MouseMove -= OnChildMouseMove;
			e.Control.MouseUp -= OnChildMouseUp;
			base.OnControlRemoved(e);
		}

		private void OnChildMouseDown(object sender, MouseEventArgs e)
		{
			if (!IsInDesignMode)
				return;
			m_pDragged = (Control)sender;
			// Stored in the child's own coordinates; OnChildMouseMove measures from this point.
			m_ptDragStart = e.Location;
			OnDesignerControlSelected(m_pDragged);
		}

		private void OnChildMouseMove(object sender, MouseEventArgs e)
		{
			// e.X and e.Y are relative to the child, which moves with the cursor, so the press
			// point stays under the cursor. For example, a press at (10,5) and a move to (14,5)
			// shift the child 4 px right. Moves happen only with the left button held on the
			// pressed child.
			if (m_pDragged == sender && e.Button == MouseButtons.Left)
				m_pDragged.Location = new Point(m_pDragged.Left + e.X - m_ptDragStart.X, m_pDragged.Top + e.Y - m_ptDragStart.Y);
		}

		private void OnChildMouseUp(object sender, MouseEventArgs e)
		{
			// Ends the drag even outside design mode.
			m_pDragged = null;
		}
	}
}
