/*
 * Edits a two-box layer style through the layer style design view, using menu commands, a click, a
 * key and drags, and checks the layer style's canvas after each step. The constructor adds the
 * placed layer style and binds a context to it. It hooks the helper's change event so the context
 * rebuilds its boxes, attaches the view and looks at (600, 400) at scale 0.25. Canvas reads the
 * helper's packages afresh on each use, while Boxes reads the items the view draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.View2DItems;
using Xunit;

namespace PatternGenerator.Tests.View2DItems
{
    [Collection("WinForms")]
    public class LayerStyleDesignTests : IDisposable
    {
        readonly ViewHost host = new ViewHost();
        readonly View2DLayerStyleDesign view = new View2DLayerStyleDesign();
        readonly PatternFileHelper helper = PatternFixture.CreatePattern(PatternFixture.CreateDataSet());
        readonly View2DContextLayerStyleDesign context;
        readonly int layerStyleId;

        public LayerStyleDesignTests()
        {
            // Boxes of 400 x 300 at (200, 150) and (600, 150) on the 1200 x 800 pallet.
            layerStyleId = PatternFixture.AddPlacedLayerStyle(helper);
            context = new View2DContextLayerStyleDesign(helper);
            context.SetLayerStyleId(layerStyleId);
            // As the editor does: the view follows the helper's layer style changes.
            helper.LayerStyleChanged += (sender, e) => context.InvalidateBoxes();
            view.AttachToControl(host.Control);
            view.SetPatternFileHelper(helper);
            view.LoadContextLayerStyleDesign(context, true);
            host.Look(context, 600, 400, 0.25);
        }

        public void Dispose()
        {
            view.Dispose();
            host.Dispose();
        }

        /// <summary>
        /// Packages keep the order they were added in, which the sequence asserts rely on.
        /// </summary>
        List<LayerStyleCanvasPackage> Canvas => helper.FindLayerStyle(layerStyleId).Canvas.ListOfPackages;

        IEnumerable<View2DItemBox> Boxes => context.listOfItems.OfType<View2DItemBox>();

        [Fact]
        public void CommandsOnTheBoxesChangeTheLayerStyleCanvas()
        {
            Assert.Equal(2, Boxes.Count());

            // A right-click on an empty spot adds a box there, at (600, 500).
            host.MenuCommand(600, 500, View2DStrings.strAddBox);
            host.Paint();
            Assert.Equal(new[] { 200.0, 600, 600 }, Canvas.Select(p => p.X));
            Assert.Equal(500, Canvas[2].Y);
            Assert.Equal(3, Boxes.Count());

            // The click selects the box at (200, 150), and Delete removes it, leaving the boxes at
            // y 150 and 500.
            host.Click(200, 150);
            host.Key(Keys.Delete);
            host.Paint();
            Assert.Equal(new[] { 150.0, 500 }, Canvas.Select(p => p.Y));

            // The two boxes span y 0..650 around x 600; the pallet with its overhang is centred on
            // (600, 400).
            view.SelectAllItems();
            host.MenuCommand(600, 150, View2DStrings.strCenterOnPallet);
            // The boxes span 0..650 with a midpoint of 325; moving that midpoint to 400 shifts
            // both boxes by 75, so 150 becomes 225 and 500 becomes 575.
            Assert.Equal(new[] { 225.0, 575 }, Canvas.Select(p => p.Y));

            host.MenuCommand(600, 225, View2DStrings.strFlipInXAxis);
            // x stays 600 while each box turns to 180.
            Assert.Equal(new[] { 600.0, 600 }, Canvas.Select(p => p.X));
            Assert.Equal(new[] { 180.0, 180 }, Canvas.Select(p => p.Orientation));

            host.MenuCommand(600, 225, View2DStrings.strFlipInYAxis);
            // Mirrored about y 400, 225 becomes 575 and 575 becomes 225.
            Assert.Equal(new[] { 575.0, 225 }, Canvas.Select(p => p.Y));
        }

        [Fact]
        public void DraggingABoxMovesItOnTheCanvasAndFlagsItOutsideThePallet()
        {
            // Dragging from (600, 150) to (700, 150) moves the second box 100 mm to the right.
            host.Drag(600, 150, 700, 150);
            host.Paint();
            Assert.Equal(new[] { 200.0, 700 }, Canvas.Select(p => p.X));
            Assert.DoesNotContain(Boxes, box => box.IsInCollision);

            // Nothing refuses the move; the box past the overhang is shown in collision.
            host.Drag(700, 150, 1300, 150);
            host.Paint();
            Assert.Equal(new[] { 200.0, 1300 }, Canvas.Select(p => p.X));
            Assert.Equal(new[] { false, true }, Boxes.Select(box => box.IsInCollision));
        }
    }
}
