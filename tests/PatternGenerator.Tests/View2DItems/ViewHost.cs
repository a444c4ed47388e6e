using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PatternGenerator.View2DItems;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.Tests.View2DItems
{
    /// <summary>
    /// A shown form holding a View2DControl, with the program's images loaded from the blank
    /// default bitmap (no image files), and the user's mouse, keys and contextual menu on the
    /// control. Mouse positions are given in world millimetres for a view looking at
    /// (centerX, centerY) at the given scale, orientation 0.
    /// </summary>
    internal sealed class ViewHost : IDisposable
    {
        public readonly Form Form = new Form { ClientSize = new Size(400, 340) };
        public readonly View2DControl Control = new View2DControl { Dock = DockStyle.Fill };
        double centerX, centerY, scale = 1;

        public ViewHost()
        {
            Precision.SetCurrentUnit(Precision.DisplayUnits.Metric);
            BitmapFactory.Initialize(new Bitmap(16, 16, PixelFormat.Format32bppArgb), "en");
            Form.Controls.Add(Control);
            Form.Show();
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        public void Look(View2DContext context, double centerX, double centerY, double scale)
        {
            context.CenterPositionX = this.centerX = centerX;
            context.CenterPositionY = this.centerY = centerY;
            context.Scale = this.scale = scale;
        }

        /// <summary>Paints the control now, so the view brings its context up to date.</summary>
        public void Paint()
        {
            Control.Refresh();
        }

        static void Raise(object target, Type type, string method, EventArgs args)
        {
            type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                .Invoke(target, new object[] { args });
        }

        public void Mouse(string method, MouseButtons button, double worldX, double worldY)
        {
            int x = (int)Math.Round(Control.Width / 2.0 + (worldX - centerX) * scale);
            int y = (int)Math.Round(Control.Height / 2.0 - (worldY - centerY) * scale);
            Raise(Control, typeof(Control), method, new MouseEventArgs(button, 1, x, y, 0));
        }

        public void Click(double worldX, double worldY)
        {
            Mouse("OnMouseDown", MouseButtons.Left, worldX, worldY);
            Mouse("OnMouseUp", MouseButtons.Left, worldX, worldY);
        }

        public void Drag(double fromX, double fromY, double toX, double toY)
        {
            Mouse("OnMouseDown", MouseButtons.Left, fromX, fromY);
            Mouse("OnMouseMove", MouseButtons.Left, fromX, fromY);
            Mouse("OnMouseMove", MouseButtons.Left, toX, toY);
            Mouse("OnMouseUp", MouseButtons.Left, toX, toY);
        }

        public void Key(Keys key)
        {
            Raise(Control, typeof(Control), "OnKeyUp", new KeyEventArgs(key));
        }

        /// <summary>Right-clicks at the world point and clicks the contextual menu's entry with that text.</summary>
        public void MenuCommand(double worldX, double worldY, string text)
        {
            Mouse("OnMouseDown", MouseButtons.Right, worldX, worldY);
            Mouse("OnMouseUp", MouseButtons.Right, worldX, worldY);
            ToolStripItem entry = Control.ContextualMenu.Items.Cast<ToolStripItem>().Single(it => it.Text == text);
            Control.ContextualMenu.Close();
            Raise(entry, typeof(ToolStripItem), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }
    }
}
