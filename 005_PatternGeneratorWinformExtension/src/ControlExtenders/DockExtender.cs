using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PatternGenerator.WinformExtensions.ControlExtenders
{
	/// <summary>
	/// Lets docked panels of a form be hidden, shown again, floated by dragging their caption off
	/// the panel, and docked back by moving the floating window over the place they left.
	/// </summary>
	public class DockExtender
	{
		Form m_Host;
		List<Floaty> m_Floaties = new List<Floaty>();

		public DockExtender(Form host)
		{
			m_Host = host;
		}

		/// <summary>
		/// panel is a docked child of the host, handle its caption (dragged to float) and splitter
		/// the splitter that resizes it.
		/// </summary>
		public IFloaty Attach(Control panel, Control handle, Splitter splitter)
		{
			Floaty floaty = new Floaty(m_Host, panel, handle, splitter);
			m_Floaties.Add(floaty);
			return floaty;
		}

		/// <summary>
		/// Hides an attached panel, docked or floating; Floaty.Show brings it back.
		/// </summary>
		public void Hide(Control panel)
		{
			m_Floaties.Find(floaty => floaty.Panel == panel).Hide();
		}
	}
}
