/*
 * Shows the pallet build view on two layer styles of one pattern in turn, and checks the boxes
 * drawn for each by centre and orientation. It then checks that the delete layer command raises
 * the view's delete handler. The view is loaded once; switching layer style only takes
 * SetLayerStyleId followed by a paint.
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
    public class PalletBuildTests : IDisposable
    {
        readonly ViewHost host = new ViewHost();
        readonly View2DPalletBuild view = new View2DPalletBuild();

        public void Dispose()
        {
            view.Dispose();
            host.Dispose();
        }

        [Fact]
        public void ShowsTheBoxesOfEachLayerStyleOfThePattern()
        {
            PatternFileHelper helper = PatternFixture.CreatePattern(PatternFixture.CreateDataSet());
            int twoBoxes = PatternFixture.AddPlacedLayerStyle(helper);
            int oneBox = 0, packageIndex = 0;
            helper.CommandAddNewBoxLayerStyle(ref oneBox, null);
            // The one-box style holds a single box at (600, 400) turned 90.
            helper.CommandCanvasAddNewPackage(oneBox, ref packageIndex, 600, 400, 90, 0, 0, 0, 0, 0);
            var context = new View2DContextPalletBuild(helper);
            view.AttachToControl(host.Control);
            view.SetPatternFileHelper(helper);
            bool deleteAsked = false;
            // The flag shows whether the view raised its delete request.
            view.deleteLayerHandler += (sender, e) => deleteAsked = true;

            context.SetLayerStyleId(twoBoxes);
            view.LoadContextPalletBuild(context, true);
            host.Look(context, 600, 400, 0.25);
            host.Paint();
            // Each drawn item is read as "x,y,orientation".
            Assert.Equal(new[] { "200,150,0", "600,150,0" }, context.listOfItems.Select(box => box.CenterPositionX + "," + box.CenterPositionY + "," + box.Orientation));

            context.SetLayerStyleId(oneBox);
            // Painting rebuilds the items from the newly selected layer style without loading the
            // context again.
            host.Paint();
            Assert.Equal(new[] { "600,400,90" }, context.listOfItems.Select(box => box.CenterPositionX + "," + box.CenterPositionY + "," + box.Orientation));

            // The right-click lands on the single box at the view's centre.
            host.MenuCommand(600, 400, View2DStrings.strDeleteLayer);
            Assert.True(deleteAsked);
        }
    }
}
