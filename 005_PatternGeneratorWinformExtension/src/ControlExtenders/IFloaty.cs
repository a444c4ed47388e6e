using System;

namespace PatternGenerator.WinformExtensions.ControlExtenders
{
	/// <summary>
	/// A panel attached to a DockExtender: docked on its host form, floating in a small window of
	/// its own, or hidden.
	/// </summary>
	public interface IFloaty
	{
		/// <summary>
		/// The panel docks back only on the form it was attached to.
		/// </summary>
		bool DockOnHostOnly { get; set; }

		/// <summary>
		/// Raised after a floating panel is docked back on its host.
		/// </summary>
		event EventHandler Docking;
	}
}
