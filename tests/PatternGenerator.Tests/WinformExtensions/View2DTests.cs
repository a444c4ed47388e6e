/*
 * Tests for a 2D view attached to a docked control on a shown form, driven the way a user would:
 * the control's protected mouse and key handlers and a context-menu entry's mouse-up are invoked
 * by reflection. Each test adds items to a shared context, loads it into the view, acts, and then
 * checks item positions, orientations and gaps. The same fields and setup also cover rendering to
 * a bitmap. xUnit builds a new instance for each test, so the constructor's setup and Dispose run
 * around every test, and the "WinForms" collection keeps these tests from running in parallel.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PatternGenerator.WinformExtensions;
using Xunit;

namespace PatternGenerator.Tests.WinformExtensions
{
    /// <summary>
    /// The 2D view on its host control in a shown form, driven through the control's events and
    /// the contextual menu's items, as a user drives it.
    /// </summary>
    [Collection("WinForms")]
    public class View2DTests : IDisposable
    {
        /// <summary>
        /// A 400 x 340 client area puts the middle at (200, 170), which the tests use as world (0,
        /// 0).
        /// </summary>
        readonly Form form = new Form { ClientSize = new Size(400, 340) };
        readonly View2DControl control = new View2DControl { Dock = DockStyle.Fill };
        readonly View2D view = new View2D();
        readonly View2DContext context = new View2DContext();

        public View2DTests()
        {
            // The unit is set before anything is loaded, because the expected values below are
            // metric.
            Precision.SetCurrentUnit(Precision.DisplayUnits.Metric);
            form.Controls.Add(control);
            // Showing the form creates the control's handle and applies the Fill docking before
            // the view is attached.
            form.Show();
            view.AttachToControl(control);
        }

        public void Dispose()
        {
            view.Dispose();
            form.Dispose();
        }

        View2DItem AddItem(double lx, double ly, double x, double y)
        {
            // The first two arguments are the item's sizes (LX, LY) and the next two its centre.
            // Moving and 90° rotation are enabled so that drags and the rotate command act on the
            // item. The view sees the item only after LoadContext.
            View2DItem item = new View2DItem(lx, ly, x, y, 0, 0) { MoveEnabled = true, RotateEnabled90CW = true };
            context.listOfItems.Add(item);
            return item;
        }

        static void Raise(Control target, string method, EventArgs args)
        {
            // Finds a non-public instance method with this name that takes exactly the runtime
            // type of the arguments, and calls it on the control as if Windows had raised the
            // event.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                .Invoke(target, new object[] { args });
        }

        void Mouse(string method, MouseButtons button, int x, int y)
        {
            Raise(control, method, new MouseEventArgs(button, 1, x, y, 0));
        }

        /// <summary>Right-clicks at (x, y) and clicks the contextual menu's entry with that text.</summary>
        void MenuCommand(int x, int y, string text)
        {
            // A right press and release at the point opens the control's contextual menu. Its
            // entries are then searched by text, and Single throws unless exactly one entry
            // matches.
            Mouse("OnMouseDown", MouseButtons.Right, x, y);
            Mouse("OnMouseUp", MouseButtons.Right, x, y);
            ToolStripItem entry = control.ContextualMenu.Items.Cast<ToolStripItem>().Single(it => it.Text == text);
            control.ContextualMenu.Close();
            // Reflection on the base ToolStripItem still dispatches to any override, so the entry
            // handles the left mouse-up as if it had been clicked.
            typeof(ToolStripItem).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(entry, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
        }

        /// <summary>Answers the View2DItemXYValueForm with OK after setting its values.</summary>
        static Action<Form> XYValues(double x, double y)
        {
            // The handler casts the form to the XY dialog, so it throws if a different form opens.
            // On a modal dialog, setting DialogResult closes it.
            return form =>
            {
                View2DItemXYValueForm box = (View2DItemXYValueForm)form;
                box.ValueX = x;
                box.ValueY = y;
                box.DialogResult = DialogResult.OK;
            };
        }

        [Fact]
        public void DragMovesTheItemUnderTheCursorInWorldUnitsAtZoomAndOrientation()
        {
            View2DItem item = AddItem(100, 50, 30, -20);
            View2DItem other = AddItem(100, 50, -100, 100);
            context.Scale = 2;
            context.Orientation = 90;
            view.LoadContext(context);
            // The zoom box shows the scale as a percentage: 2 becomes "200%".
            Assert.Equal("200%", control.zoomTextBox.Text);

            // At 90 degrees world +X points up and +Y to the left: (30, -20) is 60 px above and
            // 40 px right of the middle (200, 170).
            Mouse("OnMouseDown", MouseButtons.Left, 240, 110);
            // The first move, made at the press point, adds nothing. The second is +20 px right
            // and 20 px up, which at scale 2 is 10 world units each: up is +X (30 to 40) and right
            // is -Y (-20 to -30).
            Mouse("OnMouseMove", MouseButtons.Left, 240, 110);
            Mouse("OnMouseMove", MouseButtons.Left, 260, 90);
            Mouse("OnMouseUp", MouseButtons.Left, 260, 90);

            Assert.Equal(40, item.CenterPositionX, 6);
            Assert.Equal(-30, item.CenterPositionY, 6);
            // Only the item under the cursor moves.
            Assert.Equal(-100, other.CenterPositionX, 6);
            Assert.False(item.IsMoving);
        }

        [Fact]
        public void DroppedItemSnapsToTheAirGapOfATurnedItem()
        {
            View2DItem fixedItem = AddItem(100, 50, 0, 0);
            View2DItem dropped = AddItem(100, 50, -59, 100);
            fixedItem.Orientation = 90;
            fixedItem.AirGapY = 10;
            dropped.Orientation = 90;
            fixedItem.SnapEnabled = dropped.SnapEnabled = true;
            view.LoadContext(context);

            // Turned, the fixed item spans x -25..25 and its gap reaches x = -35 on its left. The
            // dropped item's right edge (x = -34, at scale 1 world (-59, 100) is at (141, 70)) is
            // 1 mm from that gap line and 9 mm from the item itself.
            Mouse("OnMouseDown", MouseButtons.Left, 141, 70);
            // Press, moves and release all happen at one point, so only the drop shifts the item.
            // It moves 1 mm left to x = -60, which puts its right edge on the gap line at -35,
            // while its Y stays 100.
            Mouse("OnMouseMove", MouseButtons.Left, 141, 70);
            Mouse("OnMouseMove", MouseButtons.Left, 141, 70);
            Mouse("OnMouseUp", MouseButtons.Left, 141, 70);

            Assert.Equal(-60, dropped.CenterPositionX, 6);
            Assert.Equal(100, dropped.CenterPositionY, 6);
        }

        [Fact]
        public void ContextMenuAlignsToTheRightClickedItemAndRotatesTheSelection()
        {
            View2DItem a = AddItem(100, 50, 0, 0);
            View2DItem b = AddItem(100, 50, 150, 30);
            view.LoadContext(context);
            view.SelectAllItems();

            // Scale 1, orientation 0: world (0, 0) is at the middle (200, 170).
            MenuCommand(200, 170, NortaZaStrings.strAlignItemTop);
            // Both items are 50 high, so aligning b's top to a's top at y = 25 moves b's centre
            // from 30 to 0.
            Assert.Equal(0, a.CenterPositionY, 6);
            Assert.Equal(0, b.CenterPositionY, 6);

            // Clockwise about the middle of the selection's bounds, (75, 0).
            MenuCommand(200, 170, NortaZaStrings.strRotateItems);
            // The bounds span x -50..200 and y -25..25. Turning clockwise about (75, 0) maps
            // offset (dx, dy) to (dy, -dx), so a's offset (-75, 0) becomes (0, 75) and b's (75, 0)
            // becomes (0, -75). Each item turns to 270 and a's sizes swap.
            Assert.Equal(new[] { 75.0, 75.0, 270, 50, 100 }, new[] { a.CenterPositionX, a.CenterPositionY, a.Orientation, a.LX, a.LY });
            Assert.Equal(new[] { 75.0, -75.0, 270 }, new[] { b.CenterPositionX, b.CenterPositionY, b.Orientation });
        }

        [Fact]
        public void ContextMenuSetsTheGapAndPositionOfTheSelectionThroughTheDialog()
        {
            View2DItem a = AddItem(100, 50, 0, 0);
            View2DItem b = AddItem(100, 50, 150, 0);
            view.ItemGapEnabled = true;
            view.LoadContext(context);
            view.SelectAllItems();

            Dialogs.Run(() => MenuCommand(200, 170, NortaZaStrings.strSetItemGapX), XYValues(7.5, 99));

            // Only the X gap is set; the dialog's Y value of 99 leaves AirGapY at 0.
            Assert.Equal(new[] { 7.5, 7.5, 0, 0 }, new[] { a.AirGapX, b.AirGapX, a.AirGapY, b.AirGapY });

            // World (0, 100), at (200, 70), is beside both items, and the selection stays.
            view.AutomaticMultipleSelectionEnabled = true;
            Dialogs.Run(() => MenuCommand(200, 70, NortaZaStrings.strMoveItems), XYValues(10, 5));
            // The move is relative: (10, 5) is added to each selected item.
            Assert.Equal(new[] { 10.0, 160, 5, 5 }, new[] { a.CenterPositionX, b.CenterPositionX, a.CenterPositionY, b.CenterPositionY });

            // The position offered is that of the first selected item; the selection moves with it.
            Dialogs.Run(() => MenuCommand(200, 70, NortaZaStrings.strSetItemPosition), form =>
            {
                View2DItemXYValueForm box = (View2DItemXYValueForm)form;
                box.ValueX += 20;
                box.DialogResult = DialogResult.OK;
            });
            // The offered X is a's 10, so 30 is entered. b keeps its 150 offset and goes to 180,
            // while Y is unchanged.
            Assert.Equal(new[] { 30.0, 180, 5, 5 }, new[] { a.CenterPositionX, b.CenterPositionX, a.CenterPositionY, b.CenterPositionY });
        }

        [Fact]
        public void ArrowKeyMovesEachSelectedItemOnceOnTheAxesItMayMoveOn()
        {
            View2DItem first = AddItem(100, 50, 0, 0);
            View2DItem lockedX = AddItem(100, 50, 150, 0);
            View2DItem last = AddItem(100, 50, 300, 0);
            lockedX.MoveEnabledX = false;
            view.LoadContext(context);
            view.SelectAllItems();
            view.DetachFromControl();
            // The view is detached and attached again after the selection, and the keys below then
            // act on every selected item.
            view.AttachToControl(control);

            Raise(control, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Right));
            Raise(control, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Up));

            // Right adds 1 to X for each item except lockedX, which still takes the Up step of +1
            // on Y.
            Assert.Equal(new[] { 1.0, 150, 301 }, new[] { first.CenterPositionX, lockedX.CenterPositionX, last.CenterPositionX });
            Assert.Equal(new[] { 1.0, 1, 1 }, new[] { first.CenterPositionY, lockedX.CenterPositionY, last.CenterPositionY });
        }

        static ExtendedBitmap Plain(Color color)
        {
            Bitmap bitmap = new Bitmap(4, 4, PixelFormat.Format32bppArgb);
            // The Graphics is disposed before the bitmap is wrapped; the 4 x 4 picture is one
            // solid colour.
            using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
            return new ExtendedBitmap(bitmap);
        }

        [Fact]
        public void ExtendedBitmapViewDrawsLinkedItemsAndTheCollisionPicture()
        {
            View2DItemStaticImage a = new View2DItemStaticImage(100, 100, 50, 50, 0, 0) { Bitmap = Plain(Color.Red), InCollisionBitmap = Plain(Color.Blue), CollisionLayerMask = 1 };
            View2DItemStaticImage b = new View2DItemStaticImage(100, 100, 130, 50, 0, 0) { Bitmap = Plain(Color.Red), CollisionLayerMask = 3 };
            View2DItemStaticImage free = new View2DItemStaticImage(100, 100, 50, 150, 0, 0) { Bitmap = Plain(Color.Red), CollisionLayerMask = 2 };
            View2DItemStaticImage linked = new View2DItemStaticImage(100, 100, 130, 150, 0, 0) { Bitmap = Plain(Color.Lime) };
            // The linked item is reached only through b, not through the context's list, yet it is
            // still drawn.
            b.AddLinkedItem(linked);
            context.listOfItems.AddRange(new View2DItem[] { a, b, free });
            ExtendedBitmap image = new ExtendedBitmap(new Bitmap(180, 200, PixelFormat.Format32bppArgb));

            using (View2DExtendedBitmap renderer = new View2DExtendedBitmap())
            {
                renderer.AttachToExtendedBitmap(image);
                renderer.LoadContext(context, true);
                renderer.UpdateExtendedBitmap();
            }

            // The items fill 180 x 200 mm at scale 1; screen Y runs downward.
            Assert.Equal(Color.Blue.ToArgb(), image.Bitmap.GetPixel(20, 170).ToArgb());
            // Pixel (20, 170) is world (20, 30), inside a, which overlaps b on x 80..100 and is
            // drawn with its in-collision picture. Pixel (20, 30) is world (20, 170), inside free,
            // and pixel (160, 30) is world (160, 170), inside the linked item.
            Assert.Equal(Color.Red.ToArgb(), image.Bitmap.GetPixel(20, 30).ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), image.Bitmap.GetPixel(160, 30).ToArgb());
            // free touches b only along y = 100 and reports no collision.
            Assert.False(free.IsInCollision);
        }
    }
}
