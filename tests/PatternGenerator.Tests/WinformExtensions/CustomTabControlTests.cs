/*
 * Clicks on a CustomTabControl's tab headers and checks the results: a click on a header selects
 * that tab, and a click on its close box raises OnClose with that tab's index. A small subclass
 * reaches the protected OnMouseDown.
 */
using System.Drawing;
using System.Windows.Forms;
using PatternGenerator.WinformExtensions;
using Xunit;

namespace PatternGenerator.Tests.WinformExtensions
{
    // Needs a display: run under xvfb-run.
    public class CustomTabControlTests
    {
        class ClickableTabControl : CustomTabControl
        {
            public void Click(Point p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
        }

        [Fact]
        public void ClickOnATabHeaderSelectsItAndItsCloseBoxClosesIt()
        {
            using (Form form = new Form())
            {
                ClickableTabControl tabs = new ClickableTabControl { Dock = DockStyle.Fill, CloseButtonEnabled = true };
                tabs.TabPages.Add("first", "First page");
                tabs.TabPages.Add("second", "Second page");
                // -1 means OnClose has not been raised.
                int closed = -1;
                tabs.OnClose += (sender, e) => closed = e.TabIndex;
                form.Controls.Add(tabs);
                form.Show();
                // Lets the control lay out, so GetTabRect returns the real header rectangles.
                Application.DoEvents();

                Rectangle second = tabs.GetTabRect(1);
                // 5 px in from the header's left edge, at mid-height, away from the close box.
                tabs.Click(new Point(second.X + 5, second.Y + second.Height / 2));
                Assert.Equal(1, tabs.SelectedIndex);
                Assert.Equal(-1, closed);

                // 10 px in from the second header's right edge, at y 8, where its close box lies.
                tabs.Click(new Point(second.Right - 10, 8));
                Assert.Equal(1, closed);
            }
        }
    }
}
