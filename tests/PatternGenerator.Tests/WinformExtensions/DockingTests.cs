/*
 * Builds a form laid out like the main window, with a Fill editor, a splitter and an explorer
 * panel with its caption, and attaches the panel to a DockExtender. One test hides the panel and
 * shows it again, checking that the editor gives the space back and takes it again. The other
 * drags the caption off to float the panel. It then moves the floating window back over the
 * panel's old place, checking the parent, child index, dock style, caption, window and count of
 * Docking events.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PatternGenerator.WinformExtensions.ControlExtenders;
using Xunit;

namespace PatternGenerator.Tests.WinformExtensions
{
    // Needs a display: run under xvfb-run.
    public class DockingTests : IDisposable
    {
        // Laid out as PatternGeneratorForm: a Fill editor, a splitter and the explorer panel with its caption.
        Form host = new Form { ClientSize = new Size(800, 600), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
        /// <summary>
        /// The editor is added to the host first and the panel last, so WinForms docks the panel at
        /// the left edge, the splitter beside it and the editor in the rest.
        /// </summary>
        Panel editor = new Panel { Dock = DockStyle.Fill };
        Panel panelLeft = new Panel { Dock = DockStyle.Left, Width = 200 };
        Label caption = new Label { Dock = DockStyle.Top, Text = "Explorer" };
        Splitter splitterLeft = new Splitter();
        DockExtender dockExtender;
        Floaty floaty;

        public DockingTests()
        {
            panelLeft.Controls.Add(caption);
            host.Controls.Add(editor);
            host.Controls.Add(splitterLeft);
            host.Controls.Add(panelLeft);
            host.Show();
            dockExtender = new DockExtender(host);
            // The caption is the drag handle, and the splitter is hidden and shown with the panel.
            floaty = (Floaty)dockExtender.Attach(panelLeft, caption, splitterLeft);
            floaty.DockOnHostOnly = true;
            // Processes the layout before any test reads a width.
            Application.DoEvents();
        }

        public void Dispose()
        {
            host.Dispose();
        }

        static void Mouse(Control control, string handler, int x, int y)
        {
            // Calls the protected mouse handler by reflection, as a real mouse event would reach
            // it.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void HideThenShowGivesTheSpaceAwayAndBack()
        {
            // The editor's width while the 200-px panel and the splitter are docked.
            int dockedEditorWidth = editor.Width;

            dockExtender.Hide(panelLeft);
            Application.DoEvents();
            Assert.False(panelLeft.Visible);
            Assert.False(splitterLeft.Visible);
            // With the panel and splitter hidden, the editor takes the whole client width.
            Assert.Equal(host.ClientSize.Width, editor.Width);

            floaty.Show();
            Application.DoEvents();
            Assert.True(panelLeft.Visible);
            Assert.Equal(dockedEditorWidth, editor.Width);
        }

        [Fact]
        public void DraggingTheCaptionOffFloatsAndMovingBackDocks()
        {
            int docking = 0;
            floaty.Docking += (sender, e) => docking++;
            int childIndex = host.Controls.GetChildIndex(panelLeft);

            // Press on the caption and release at (400, 300), far outside the caption, which
            // floats the panel in a form of its own.
            Mouse(caption, "OnMouseDown", 10, 5);
            Mouse(caption, "OnMouseUp", 400, 300);
            Application.DoEvents();
            Form floatForm = panelLeft.FindForm();
            Assert.NotSame(host, floatForm);
            Assert.False(caption.Visible);
            Assert.Equal(host.ClientSize.Width, editor.Width);

            // The user moves the window with the cursor over the place the panel left.
            Cursor.Position = host.PointToScreen(new Point(50, 300));
            floatForm.Location = new Point(30, 280);
            Application.DoEvents();
            Assert.Same(host, panelLeft.Parent);
            // The panel returns at its old child index, so the docking layout is the same as
            // before.
            Assert.Equal(childIndex, host.Controls.GetChildIndex(panelLeft));
            Assert.Equal(DockStyle.Left, panelLeft.Dock);
            Assert.True(caption.Visible);
            Assert.False(floatForm.Visible);
            // Docking is raised once, for this one return.
            Assert.Equal(1, docking);
        }
    }
}
