/*
 * Builds a layer style of four boxes, adds a cycle with the fixture's virtual gripper, and shows
 * that cycle's pick in the gripper zoning pick view. It checks the infeed items drawn and the
 * boxes waiting to be picked. It also checks that the feed command adds a package to the pick rows
 * and to the view, and that the pick selection command raises the view's event with the view as
 * sender.
 */
using System;
using System.Linq;
using PatternGenerator.PatternFileManager;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.View2DItems;
using Xunit;

namespace PatternGenerator.Tests.View2DItems
{
    [Collection("WinForms")]
    public class GripperZoningPickTests : IDisposable
    {
        readonly ViewHost host = new ViewHost();
        readonly View2DGripperZoningPick view = new View2DGripperZoningPick();

        public void Dispose()
        {
            view.Dispose();
            host.Dispose();
        }

        [Fact]
        public void ShowsTheInfeedWithTheBoxesToPickAndRaisesPickSelection()
        {
            PatternFileHelper helper = PatternFixture.CreatePattern(PatternFixture.CreateDataSet());
            // The helper's Command methods hand the new ids back through these ref variables.
            int layerStyleId = 0, packageIndex = 0, cycleId = 0;
            helper.CommandAddNewBoxLayerStyle(ref layerStyleId, null);
            for (int box = 0; box < 4; box++)
            {
                // Boxes are centred at x 200, 600, 1000 and 1400, all at y 150.
                helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 200 + 400 * box, 150, 0, 0, 0, 0, 0, 0);
            }
            // A new cycle picks one box per gripper zone.
            helper.CommandAddNewCycle(layerStyleId, PatternFixture.VirtualGripperId, ref cycleId);
            var context = new View2DContextGripperZoningPick(helper);
            context.SetCyclePick(layerStyleId, cycleId);
            // As the editor does: the view follows the helper's changes of the layer style.
            helper.LayerStyleChanged += (sender, e) => context.Invalidate();
            view.AttachToControl(host.Control);
            view.SetPatternFileHelper(helper);
            view.LoadContextGripperZoningPick(context, true);
            object pickSelectionSender = null;
            view.PickSelectionEvent += (sender, e) => pickSelectionSender = sender;
            // The camera looks at (400, 150) at scale 0.25, so the menu commands below right-click
            // at the view's centre.
            host.Look(context, 400, 150, 0.25);
            host.Paint();

            // The conveyor, its two side strips and the four constraint strips.
            Assert.Equal(7, context.listOfInfeedStationItems.Count);
            // The gripper is drawn among the items, next to the boxes the cycle picks.
            Assert.Equal(2, context.listOfItems.OfType<View2DItemBox>().Count());
            Assert.Contains(context.gripper, context.listOfItems);

            host.MenuCommand(400, 150, View2DStrings.strFeedBox);
            host.Paint();
            // Feeding a box raises the package count of the cycle's pick rows to 3.
            Assert.Equal(3, helper.GetRowsPackageCount(helper.FindCycle(layerStyleId, cycleId).PickInformation.Rows));
            Assert.Equal(3, context.listOfItems.OfType<View2DItemBox>().Count());

            host.MenuCommand(400, 150, View2DStrings.strPickSelections);
            Assert.Same(view, pickSelectionSender);
        }
    }
}
