using System;
using System.Windows.Forms;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// A small tool window that View2D places next to the selected items.
    /// </summary>
    public class View2DItemForm : Form
    {
        public View2DItemForm()
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new System.Drawing.Size(160, 120);
        }
    }
}
