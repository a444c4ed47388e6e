using System;
using System.Drawing;
using System.Windows.Forms;

namespace PatternGenerator.WinformExtensions.ControlExtenders
{
	/// <summary>
	/// One panel under a DockExtender. Releasing the mouse outside the panel after pressing on its
	/// caption moves the panel into a tool window at that point and hides the caption; moving that
	/// window so the cursor is over the place the panel left docks it back. Closing the window
	/// hides the panel.
	/// </summary>
	public class Floaty : IFloaty
	{
		Form m_Host;
		Control m_Panel;
		Control m_Handle;
		Splitter m_Splitter;
		Form m_FloatForm;
		bool m_DockOnHostOnly = false;
		bool m_Dragging = false;
		bool m_Placing = false;
		Point m_GrabOffset;
		DockStyle m_DockStyle;
		Size m_DockedSize;
		int m_ChildIndex;
		Rectangle m_DockedBounds;

		public event EventHandler Docking;

		public Floaty(Form host, Control panel, Control handle, Splitter splitter)
		{
			m_Host = host;
			m_Panel = panel;
			m_Handle = handle;
			m_Splitter = splitter;
			m_Handle.MouseDown += new MouseEventHandler(Handle_MouseDown);
			m_Handle.MouseUp += new MouseEventHandler(Handle_MouseUp);
		}

		public Control Panel
		{
			get { return m_Panel; }
		}

		public bool DockOnHostOnly
		{
			get { return m_DockOnHostOnly; }
			set { m_DockOnHostOnly = value; }
		}

		public bool IsFloating
		{
			get { return m_FloatForm != null && m_Panel.Parent == m_FloatForm; }
		}

		/// <summary>
		/// Shows the panel again where it was: docked, or in its floating window.
		/// </summary>
		public void Show()
		{
			if (IsFloating)
			{
				m_FloatForm.Show();
				return;
			}
			m_Panel.Visible = true;
			m_Splitter.Visible = true;
		}

		public void Hide()
		{
			if (IsFloating)
			{
				m_FloatForm.Hide();
				return;
			}
			m_Panel.Visible = false;
			m_Splitter.Visible = false;
		}

		void Handle_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				m_Dragging = true;
				m_GrabOffset = e.Location;
				m_Handle.Cursor = Cursors.SizeAll;
			}
		}

		void Handle_MouseUp(object sender, MouseEventArgs e)
		{
			if (!m_Dragging)
			{
				return;
			}
			m_Dragging = false;
			m_Handle.Cursor = Cursors.Default;
			Point screenPoint = m_Handle.PointToScreen(e.Location);
			if (!IsFloating && !m_Panel.RectangleToScreen(m_Panel.ClientRectangle).Contains(screenPoint))
			{
				Float(new Point(screenPoint.X - m_GrabOffset.X, screenPoint.Y - m_GrabOffset.Y));
			}
		}

		/// <summary>
		/// Moves the panel off the host into the floating window, whose top-left corner goes to
		/// screenLocation.
		/// </summary>
		void Float(Point screenLocation)
		{
			m_DockStyle = m_Panel.Dock;
			m_DockedSize = m_Panel.Size;
			m_ChildIndex = m_Host.Controls.GetChildIndex(m_Panel);
			m_DockedBounds = m_Panel.Bounds;
			if (m_FloatForm == null)
			{
				m_FloatForm = new Form();
				m_FloatForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				m_FloatForm.ShowInTaskbar = false;
				m_FloatForm.StartPosition = FormStartPosition.Manual;
				m_FloatForm.Owner = m_Host;
				m_FloatForm.Move += new EventHandler(FloatForm_Move);
				m_FloatForm.FormClosing += new FormClosingEventHandler(FloatForm_FormClosing);
			}
			m_Placing = true;
			m_FloatForm.Text = m_Handle.Text;
			m_FloatForm.ClientSize = m_DockedSize;
			m_FloatForm.Location = screenLocation;
			m_Host.Controls.Remove(m_Panel);
			m_Splitter.Visible = false;
			m_Handle.Visible = false;
			m_Panel.Dock = DockStyle.Fill;
			m_FloatForm.Controls.Add(m_Panel);
			m_FloatForm.Show();
			m_Placing = false;
		}

		/// <summary>
		/// Puts the panel back on the host with its dock, size and z-order, then raises Docking.
		/// </summary>
		void Dock()
		{
			m_FloatForm.Hide();
			m_FloatForm.Controls.Remove(m_Panel);
			m_Panel.Dock = m_DockStyle;
			m_Panel.Size = m_DockedSize;
			m_Host.Controls.Add(m_Panel);
			m_Host.Controls.SetChildIndex(m_Panel, m_ChildIndex);
			m_Handle.Visible = true;
			m_Splitter.Visible = true;
			m_Panel.Visible = true;
			if (Docking != null)
			{
				Docking(this, EventArgs.Empty);
			}
		}

		void FloatForm_Move(object sender, EventArgs e)
		{
			if (!m_Placing && IsFloating && m_FloatForm.Visible && m_Host.RectangleToScreen(m_DockedBounds).Contains(Cursor.Position))
			{
				Dock();
			}
		}

		void FloatForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				m_FloatForm.Hide();
			}
		}
	}
}
