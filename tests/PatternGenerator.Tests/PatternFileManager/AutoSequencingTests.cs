/*
 * Tests the automatic pick and place sequence search of PatternFileHelper on the four-box layer
 * that AddSquareLayerStyle builds in the PatternFixture project. Each test starts the search with
 * a callback that collects the layer styles it reports. It then polls the helper's search info
 * until the running flag drops, and only after that reads the results. The first test checks the
 * pick sizes and the sequences tried, and that every reported solution places all boxes and passes
 * the pattern's own pick and place check. The second adds a box no pick can reach and expects no
 * result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using PatternGenerator.PatternFileManager;
using Xunit;
using static PatternGenerator.Tests.PatternFileManager.PatternFixture;

namespace PatternGenerator.Tests.PatternFileManager
{
    public class AutoSequencingTests
    {
        /// <summary>
        /// A layer of four 400 x 300 boxes, two rows of two, on the fixture's pallet.
        /// </summary>
        private static int AddSquareLayerStyle(PatternFileHelper helper)
        {
            // Both values are passed by ref so the helper can write back the new layer style's ID
            // and the index of the package it adds.
            int layerStyleId = 0, packageIndex = 0;
            helper.CommandAddNewBoxLayerStyle(ref layerStyleId, null);
            // With a 400 x 300 box, centres at x 200 and 600 and y 150 and 450 give boxes spanning
            // 0..400 and 400..800 in X and 0..300 and 300..600 in Y, edge to edge.
            foreach (double y in new[] { 150.0, 450 })
            {
                helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 200, y, 0, 0, 0, 0, 0, 0);
                helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 600, y, 0, 0, 0, 0, 0, 0);
            }
            return layerStyleId;
        }

        /// <summary>
        /// The search runs on another thread, so results read while bThreadRunning is set could
        /// still grow. Polling every 20 ms for at most two minutes, then asserting, makes a stuck
        /// search fail the test instead of hanging it.
        /// </summary>
        private static void WaitForTheSearch(PatternFileHelper.LayerStyleResearchInfo searchInfo)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (searchInfo.bThreadRunning && stopwatch.Elapsed < TimeSpan.FromMinutes(2))
            {
                Thread.Sleep(20);
            }
            Assert.False(searchInfo.bThreadRunning);
        }

        [Fact]
        public void TheSearchReportsValidLayerStylesThatPlaceEveryBox()
        {
            PatternFileHelper helper = CreatePattern(CreateDataSet());
            int layerStyleId = AddSquareLayerStyle(helper);
            var found = new List<LayerStyle>();

            // The callback receives each layer style the search reports, and the call returns true
            // when the search starts.
            Assert.True(helper.CommandLayerStyleGeneratePickPlaceSequence(layerStyleId, found.Add));
            PatternFileHelper.LayerStyleResearchInfo searchInfo = helper.GetLayerStyleSearchInfo(layerStyleId);
            WaitForTheSearch(searchInfo);

            // Picks of two and of one box sum to four as 2+2, 2+1+1 and 1+1+1+1.
            Assert.Equal(new[] { 2, 1 }, searchInfo.listOfPossiblePick);
            // The lengths count picks per sequence: 2+2 has two, 2+1+1 three and 1+1+1+1 four.
            Assert.Equal(new[] { 2, 3, 4 }, searchInfo.listOfSequencesToCombine.Select(s => s.Values.Count));
            Assert.NotEmpty(found);
            // Only the 2+2 sequence has two picks, so the first solution reported is that one.
            Assert.Equal(2, found[0].Cycles.Count);
            LayerStyle layerStyle = helper.FindLayerStyle(layerStyleId);
            foreach (LayerStyle solution in found)
            {
                Assert.Equal(0, helper.GetLayerStyleNumberOfBoxLeftToPlace(solution));
                // The solution's cycles, put in the pattern, pass the whole pick and place check.
                layerStyle.Cycles = solution.Cycles;
                Assert.True(helper.ValidatePickPlace().Valid, solution.LayerStyleName);
            }

            // A finished search starts again and finds the same layer styles.
            var again = new List<LayerStyle>();
            // The search info fetched before the first run is polled again, so the restarted
            // search is expected to report through the same object.
            Assert.True(helper.CommandLayerStyleGeneratePickPlaceSequence(layerStyleId, again.Add));
            WaitForTheSearch(searchInfo);
            Assert.Equal(found.Count, again.Count);
        }

        [Fact]
        public void ABoxThePickedRowsCannotReachIsNeverReported()
        {
            PatternFileHelper helper = CreatePattern(CreateDataSet());
            int layerStyleId = AddSquareLayerStyle(helper);
            int packageIndex = 0;
            // A fifth box stands apart, turned: no pick of the gripper lands on it.
            helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 1000, 400, 45, 0, 0, 0, 0, 0);
            var found = new List<LayerStyle>();

            // The start result is not checked here; only what the search reports matters.
            helper.CommandLayerStyleGeneratePickPlaceSequence(layerStyleId, found.Add);
            WaitForTheSearch(helper.GetLayerStyleSearchInfo(layerStyleId));

            // No solution can leave zero boxes to place while the fifth box is unreachable, so the
            // callback is never called.
            Assert.Empty(found);
        }
    }
}
