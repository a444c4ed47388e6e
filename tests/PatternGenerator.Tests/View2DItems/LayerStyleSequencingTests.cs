/*
 * Drives the pattern editor's 2D sequencing view through a shown ViewHost, clicking in world
 * millimetres as a user would, and checks the placements, cycles and robot icon that the
 * PatternFileHelper ends up with. The constructor builds one box layer style of four boxes and one
 * cycle on the virtual gripper, then binds the view, its context and the helper together before
 * the first paint. xUnit builds a fresh instance, and so a fresh form and pattern, for each test
 * and disposes it afterwards.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.View2DItems;
using PatternGenerator.WinformExtensions;
using Xunit;

namespace PatternGenerator.Tests.View2DItems
{
    [Collection("WinForms")]
    public class LayerStyleSequencingTests : IDisposable
    {
        readonly ViewHost host = new ViewHost();
        readonly View2DLayerStyleSequencing view = new View2DLayerStyleSequencing();
        readonly PatternFileHelper helper = PatternFixture.CreatePattern(PatternFixture.CreateDataSet());
        /// <summary>
        /// Holds the placement the clicks act on; the tests read its gripper, placementId and robot
        /// icon directly.
        /// </summary>
        readonly View2DContextLayerStyleSequencing context;
        int layerStyleId, cycleId;

        public LayerStyleSequencingTests()
        {
            // Each add moves packageIndex on by ref, so the four boxes get distinct indexes.
            int packageIndex = 0;
            helper.CommandAddNewBoxLayerStyle(ref layerStyleId, null);
            foreach (double y in new[] { 150.0, 450 })
            {
                helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 200, y, 0, 0, 0, 0, 0, 0);
                helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 600, y, 0, 0, 0, 0, 0, 0);
            }
            helper.CommandAddNewCycle(layerStyleId, PatternFixture.VirtualGripperId, ref cycleId);
            context = new View2DContextLayerStyleSequencing(helper);
            // Clicks go to placement 1 of cycle 1 until the handler below moves the context on.
            context.SetPlacementId(layerStyleId, cycleId, 1);
            // As the editor does: the view follows the placement the helper adds.
            helper.LayerStyleChanged += (sender, e) =>
            {
                // Without this, the placement added by a click would not become current:
                // placementId would stay 1 and the second placement's drops would go elsewhere.
                if (e.layerStyleEventType == LayerStyleEventType.PlacementAdded)
                    context.SetPlacementId(e.layerStyleId, e.CycleId, e.PlacementId);
            };
            view.AttachToControl(host.Control);
            view.SetPatternFileHelper(helper);
            view.LoadContextLayerStyleSequencing(context, false);
            // Sets the view's centre and scale after the context is loaded; ViewHost needs the
            // same values to turn world points into pixels.
            host.Look(context, 600, 400, 0.25);
            host.Paint();
        }

        public void Dispose()
        {
            view.Dispose();
            host.Dispose();
        }

        Placement Placement(int cycle, int placement) => helper.FindPlacement(layerStyleId, cycle, placement);

        void Click(View2DItem item)
        {
            // Clicks the centre of the item, such as a zone's drop button.
            host.Click(item.CenterPositionX, item.CenterPositionY);
            host.Paint();
        }

        /// <summary>Answers the approach vector dialog with the button of that vector.</summary>
        static Action<Form> ApproachVector(string vector)
        {
            // Closes the approach vector window by clicking the button captioned with the vector,
            // such as "(1,-1)".
            return dialog => ((PlacementApproachVectorForm)dialog).Controls.OfType<Button>().Single(button => button.Text == vector).PerformClick();
        }

        [Fact]
        public void ClicksPlaceTheGripperDropItsZonesAndOpenPlacementsAndCycles()
        {
            // Cycle 1 picks two 400 x 300 boxes side by side, one per gripper zone; the canvas
            // holds four, in two rows at y 150 and 450.
            host.Click(200, 450);
            host.Paint();
            Assert.Equal(new[] { 0.0, 600 }, new[] { Placement(1, 1).Coordinates.X, Placement(1, 1).Coordinates.Y });

            // Both boxes sit on slots: both zones offer their drop button.
            Assert.True(context.gripper.listOfZoneDropItems.All(button => button.SelectionEnabled));
            Click(context.gripper.listOfZoneDropItems[0]);
            // The dropped zone's box is marked 1; the box still held stays 0.
            Assert.Equal(new[] { 1, 0 }, Placement(1, 1).Packages.Select(package => package.GripperZoneAction));

            // The box left on the gripper goes onto the first row's left slot in a new placement.
            host.Click(200, 60);
            host.Paint();
            Assert.Equal(2, context.placementId);
            Assert.Equal("200,150", string.Join(";", Placement(1, 2).Packages.Select(package => package.PackageCoordinates.X + "," + package.PackageCoordinates.Y)));

            // Dropping the last box starts the next cycle.
            Click(context.gripper.listOfZoneDropItems.Single(button => button.SelectionEnabled));
            Assert.Equal(1, Placement(1, 2).Packages.Single().GripperZoneAction);
            Assert.NotNull(helper.FindCycle(layerStyleId, 2));

            // Right-clicks and takes the menu entry, with the window it opens answered by the
            // vector button.
            Dialogs.Run(() => host.MenuCommand(1500, 1000, View2DStrings.strDefineApproachVector), ApproachVector("(1,-1)"));
            Assert.Equal(new[] { 1.0, -1 }, new[] { Placement(1, 2).ApproachVector.X, Placement(1, 2).ApproachVector.Y });

            // Goes straight through the view's command rather than a menu.
            view.CommandPlacementSetDropHeight(1);
            Assert.Equal(1, Placement(1, 2).HighDrop);
        }

        [Fact]
        public void AtNinetyDegreesTheRobotIconIsPinnedOnTheRobotsSideAndSurvivesRepaints()
        {
            // Turned 90 degrees at scale 0.25 the view shows x -80..1280 and y -400..1200; the
            // icon off the view is 1/20 of 1600 wide.
            context.Orientation = 90;
            helper.buildStationInDataSet.RobotPositionX = -2000;
            helper.buildStationInDataSet.RobotPositionY = 3000;
            host.Paint();
            // The icon is 1600 / 20 = 80 mm wide, so pinned inside the top-left corner its centre
            // is -80 + 40 = -40 and 1200 - 40 = 1160.
            Assert.Equal(new[] { -40.0, 1160 }, new[] { context.robotView2DItem.CenterPositionX, context.robotView2DItem.CenterPositionY });

            helper.buildStationInDataSet.RobotPositionX = 600;
            helper.buildStationInDataSet.RobotPositionY = 400;
            host.Paint();
            // A second paint shows the position holds across repaints.
            host.Paint();
            Assert.Equal(new[] { 600.0, 400 }, new[] { context.robotView2DItem.CenterPositionX, context.robotView2DItem.CenterPositionY });
            // The view draws its own bitmap, and the shared RobotIcon keeps its 16-pixel default
            // width.
            Assert.NotSame(BitmapFactory.RobotIcon, context.robotView2DItem.Bitmap);
            Assert.Equal(16, BitmapFactory.RobotIcon.Bitmap.Width);
        }
    }
}
