/*
 * Tests for PatternFileHelper built on the shared pattern fixture: each test makes a fresh data
 * set and pattern, drives it only through its Command… methods, importers and validators, and
 * checks the resulting canvases, cycles, layers and output file. The tests share no state, except
 * for the process culture, which one test changes and restores. The numbers follow the fixture's
 * box, 400 x 300 x 200, laid on a 1200 x 800 pallet that is 150 high. Expected messages are
 * compared with resource key names, because the resources these tests use give each message as its
 * key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PatternGenerator.PatternFileManager;
using Xunit;
using static PatternGenerator.Tests.PatternFileManager.PatternFixture;

namespace PatternGenerator.Tests.PatternFileManager
{
    public class PatternFileHelperTests
    {
        /// <summary>
        /// Flattens a layer style's canvas into X, Y and orientation triples, so that whole layers
        /// can be compared with one assertion.
        /// </summary>
        private static double[][] Canvas(PatternFileHelper helper, LayerStyle layerStyle)
        {
            return helper.GetLayerStyleCanvas(layerStyle.LayerStyleIndex).Select(p => new[] { p.X, p.Y, p.Orientation }).ToArray();
        }

        [Fact]
        public void CreateMakesAPatternInTheCellAndCreateFromPatternFileCopiesItToAnotherCell()
        {
            var ds = CreateDataSet();
            PatternFileHelper source = CreatePattern(ds);
            AddPlacedLayerStyle(source);

            Assert.Equal(CellId, ds.Pattern.FindByPatternFileID(source.patternInfo.PatternFileID).CellID);
            // The pattern takes its database GUID from the first row of the data set's Database
            // table.
            Assert.Equal(new Guid(ds.Database.Rows[0]["GUID"].ToString()), source.patternInfo.DatabaseGUID);
            Assert.Equal(1, source.BuildStationId);

            PatternFileHelper copy = CreateHelper(ds);
            Assert.True(copy.CreateFromPatternFile(OtherCellId, source));

            // The copy gets a new file ID, and its name is the source name followed by that ID in
            // brackets, for example "Name (7)" when the new ID is 7.
            Assert.NotEqual(source.patternInfo.PatternFileID, copy.patternInfo.PatternFileID);
            Assert.Equal(OtherCellId, ds.Pattern.FindByPatternFileID(copy.patternInfo.PatternFileID).CellID);
            Assert.Equal(source.patternInfo.PatternName + " (" + copy.patternInfo.PatternFileID + ")", copy.patternInfo.PatternName);
            Assert.Equal(BoxId, copy.BoxId);
            // Stations belong to the source's cell and are not carried to the other cell.
            Assert.Equal(0, copy.BuildStationId);
            Assert.Equal(source.listOfLayerStyles.Select(ls => ls.LayerStyleName), copy.listOfLayerStyles.Select(ls => ls.LayerStyleName));
            // The cycles are copied with the layer styles: the last style's first placement still
            // drops both boxes.
            Assert.Equal(2, copy.listOfLayerStyles.Last().Cycles[0].PlacementInformation.Placements[0].Packages.Count);
        }

        [Fact]
        public void SaveAndLoadBringBackTheWholePattern()
        {
            var ds = CreateDataSet();
            PatternFileHelper helper = CreatePattern(ds);
            int layerStyleId = AddPlacedLayerStyle(helper);
            int layerIndex = 0;
            helper.CommandAddLayer(layerStyleId, ref layerIndex);
            // As read from a pattern file that carries an infeed offset.
            helper.patternInfo.InfeedOffsetY = 12.5;
            // Both temporary files are deleted in the finally block, even when an assertion fails.
            string saved = Path.GetTempFileName();
            string savedAgain = Path.GetTempFileName();
            try
            {
                helper.Save(saved);
                PatternFileHelper loaded = CreateHelper(ds);
                Assert.True(loaded.Load(saved));
                // Saving the loaded pattern again must give the same text as the first save, so
                // everything written is read back.
                loaded.Save(savedAgain);

                Assert.Equal(File.ReadAllText(saved), File.ReadAllText(savedAgain));
                LayerStyle layerStyle = loaded.FindLayerStyle(layerStyleId);
                Assert.Equal(Canvas(helper, helper.FindLayerStyle(layerStyleId)), Canvas(loaded, layerStyle));
                LayerBuildCycle cycle = layerStyle.Cycles.Single();
                Assert.Equal(2, cycle.PickInformation.Rows.Single().Packages.Count);
                // Gripper zone action 1 on both packages means that the placement drops both
                // boxes.
                Assert.Equal(new[] { 1, 1 }, cycle.PlacementInformation.Placements.Single().Packages.Select(p => p.GripperZoneAction));
                Assert.Equal(layerStyleId, loaded.listOfLayers.Single().LayerStyleIndex);
                // A single box layer, 200 high, gives a total build height of 200.
                Assert.Equal(200, loaded.TotalBuildHeight);
                Assert.Equal(12.5, loaded.patternInfo.InfeedOffsetY);
            }
            finally
            {
                File.Delete(saved);
                File.Delete(savedAgain);
            }
        }

        [Fact]
        public void CanvasEditsFollowTheCommandsAndRaiseTheirEvents()
        {
            PatternFileHelper helper = CreatePattern(CreateDataSet());
            // Both handlers write into one list, so the assertion at the end checks the order of
            // the events across both event types.
            var events = new List<int>();
            helper.LayerStyleAdded += (sender, e) => events.Add(e.layerStyleEventType);
            helper.LayerStyleChanged += (sender, e) => events.Add(e.layerStyleEventType);

            int layerStyleId = 0, first = 0, second = 0;
            helper.CommandAddNewBoxLayerStyle(ref layerStyleId, null);
            helper.CommandCanvasAddNewPackage(layerStyleId, ref first, 200, 150, 0, 0, 0, 0, 0, 0);
            // The second box is put beside the first: 200 + 400 (the box length) gives X 600 at
            // the same Y of 150.
            helper.CommandCanvasAddNewPackageNextToPackages(layerStyleId, ref second, new[] { first }, 0, 0, 0, 0, 0);
            Assert.Equal(new[] { new[] { 200.0, 150, 0 }, new[] { 600.0, 150, 0 } }, Canvas(helper, helper.FindLayerStyle(layerStyleId)));

            var moved = new LayerStyleCanvasPackage(550, 450, 90, 0, 0, 0, 0, 0);
            helper.CommandCanvasListOfPackageSetPlaceCoordinates(layerStyleId, new List<int> { second }, new List<LayerStyleCanvasPackage> { moved });
            helper.CommandCanvasPackageSetAirGap(layerStyleId, second, 5, 6);
            helper.CommandCanvasPackageSetOverlap(layerStyleId, second, 1, 2, 3);
            // Only the moved box remains, and it keeps its new place, gaps and overlaps.
            helper.CommandCanvasRemovePackage(layerStyleId, first);

            LayerStyleCanvasPackage left = helper.GetLayerStyleCanvas(layerStyleId).Single();
            Assert.Equal(new[] { 550.0, 450, 90, 5, 6, 1, 2, 3 },
                new[] { left.X, left.Y, left.Orientation, left.GapX, left.GapY, left.TopOverlap, left.BottomOverlap, left.SidesOverlap });
            // A single move raises two events, a position change for the package and then one for
            // all the canvas positions.
            Assert.Equal(new[]
            {
                LayerStyleEventType.LayerStyleAdded, LayerStyleEventType.LayerStyleCanvasPackageAdded, LayerStyleEventType.LayerStyleCanvasPackageAdded,
                LayerStyleEventType.LayerStyleCanvasPackagePositionChanged, LayerStyleEventType.CanvasAllPackagePositionChanged,
                LayerStyleEventType.LayerStyleCanvasPackageGapChanged, LayerStyleEventType.LayerStyleCanvasPackageOverlapChanged,
                LayerStyleEventType.LayerStyleCanvasPackageRemoved
            }, events);
        }

        [Fact]
        public void CyclesArePickedAndPlacedUntilTheLayerIsComplete()
        {
            PatternFileHelper helper = CreatePattern(CreateDataSet());
            int layerStyleId = 0, packageIndex = 0, cycleIndex = 0, placementIndex = 0;
            helper.CommandAddNewBoxLayerStyle(ref layerStyleId, null);
            helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 200, 150, 0, 0, 0, 0, 0, 0);
            helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 600, 150, 0, 0, 0, 0, 0, 0);

            // The new cycle takes the best pick of the gripper pick table: both boxes, TCP (0, 300).
            Assert.True(helper.CommandAddNewCycle(layerStyleId, VirtualGripperId, ref cycleIndex));
            // The same cycle object is read again after later commands, so those commands must
            // change it in place.
            LayerBuildCycle cycle = helper.FindCycle(layerStyleId, cycleIndex);
            Assert.Equal(new[] { 0.0, 300, 0 }, new[] { cycle.PickInformation.Coordinates.X, cycle.PickInformation.Coordinates.Y, cycle.PickInformation.Coordinates.Orientation });
            // The last value of each triple is the gripper zone that holds the box: zone 1 for X
            // 200 and zone 2 for X 600.
            Assert.Equal(new[] { new[] { 200.0, 150, 1 }, new[] { 600.0, 150, 2 } },
                cycle.PickInformation.Rows.Single().Packages.Select(p => new[] { p.PackageCoordinates.X, p.PackageCoordinates.Y, p.GripperZoneIndex }));

            // A second row lies behind the first one; turning it lays its boxes across.
            helper.CommandCycleAddRow(layerStyleId, cycleIndex);
            helper.CommandCycleRotatePackagesOfLastRow(layerStyleId, cycleIndex);
            // The first row fills Y 0 to 300; the turned boxes are 300 across and 400 deep, so
            // their centres fall at Y 300 + 200 = 500 and X 150 and 450, and their gripper package
            // numbers continue from 1 and 2 as 3 and 4.
            Assert.Equal(new[] { new[] { 150.0, 500, 90, 3 }, new[] { 450.0, 500, 90, 4 } },
                cycle.PickInformation.Rows[1].Packages.Select(p => new[] { p.PackageCoordinates.X, p.PackageCoordinates.Y, p.PackageCoordinates.Orientation, p.GripperPackageIndex }));
            // With the second row added, the first placement carries all four boxes, and the pick
            // fails validation until that row is removed again.
            Assert.Equal(4, helper.FindPlacement(layerStyleId, cycleIndex, 1).Packages.Count);
            Assert.False(helper.ValidatePick(layerStyleId, cycleIndex).Valid);
            helper.CommandCycleRemoveRow(layerStyleId, cycleIndex);
            Assert.True(helper.ValidatePick(layerStyleId, cycleIndex).Valid);

            // The placement carries the boxes with the gripper: drop the first one, then put the
            // second onto it in a new placement, then onto its own place.
            helper.CommandCyclePlacementSetGripperPosition(layerStyleId, cycleIndex, 1, 0, 300, 0);
            helper.CommandCyclePlacementSetGripperApproach(layerStyleId, cycleIndex, 1, -1, -1);
            helper.CommandCyclePlacementSetDropHeight(layerStyleId, cycleIndex, 1, 1);
            Assert.True(helper.ValidatePlacement(layerStyleId, cycleIndex, 1).Valid);
            // This drops zone 1, the box at X 200, in the first placement and keeps the other box
            // on the gripper.
            Assert.True(helper.CommandCyclePlacementSetGripperZoneAction(layerStyleId, cycleIndex, 1, 1, 1));
            // Dropped 50 off its place on the layer, the box matches no box of the layer.
            helper.CommandCyclePlacementSetGripperPosition(layerStyleId, cycleIndex, 1, 0, 350, 0);
            Assert.Equal("PatternFileHelper_BoxesNotMatchSkeleton", helper.ValidatePlacement(layerStyleId, cycleIndex, 1).Message);
            helper.CommandCyclePlacementSetGripperPosition(layerStyleId, cycleIndex, 1, 0, 300, 0);
            // The new placement is numbered 2, keeps the first placement's approach vector of (-1,
            // -1) and carries only the box that was not dropped, gripper package 2.
            Assert.True(helper.CommandCycleAddNewPlacement(layerStyleId, cycleIndex, out placementIndex));
            // The placement object is read again after the gripper is moved, so the move must
            // change it in place.
            Placement second = helper.FindPlacement(layerStyleId, cycleIndex, placementIndex);
            Assert.Equal(new[] { 2, -1, -1, 2 }, new[] { placementIndex, (int)second.ApproachVector.X, (int)second.ApproachVector.Y, second.Packages.Single().GripperPackageIndex });

            // Moving the gripper by -400 carries the remaining box from X 600 to 200, onto the box
            // that was already dropped, so the validation reports a collision.
            helper.CommandCyclePlacementSetGripperPosition(layerStyleId, cycleIndex, placementIndex, -400, 300, 0);
            Assert.Equal(new[] { 200.0, 150 }, new[] { second.Packages[0].PackageCoordinates.X, second.Packages[0].PackageCoordinates.Y });
            Assert.Equal("PatternFileHelper_BoxesCollisionWithBoxes", helper.ValidatePlacement(layerStyleId, cycleIndex, placementIndex).Message);

            helper.CommandCyclePlacementSetGripperPosition(layerStyleId, cycleIndex, placementIndex, 0, 300, 0);
            // Dropping zone 2 at its own place leaves no box of the layer to place, and the whole
            // pick-and-place validates.
            helper.CommandCyclePlacementSetGripperZoneAction(layerStyleId, cycleIndex, placementIndex, 2, 1);
            Assert.Equal(0, helper.GetLayerStyleNumberOfBoxLeftToPlace(layerStyleId));
            Assert.True(helper.ValidatePickPlace().Valid);
            Assert.True(helper.ValidateLayerStylesInfo().Valid);

            // A box beyond the pallet is refused by the canvas check.
            helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 1500, 150, 0, 0, 0, 0, 0, 0);
            Assert.Equal("PatternFileHelper_LayerStyleCanvasCollision", helper.ValidateLayerStylesInfo().Message);
        }

        [Fact]
        public void PalletBuildLayersAreStackedRemovedAndKeptUnderTheMaximumHeight()
        {
            PatternFileHelper helper = CreatePattern(CreateDataSet());
            int boxStyle = AddPlacedLayerStyle(helper);
            // The pattern already has a pallet layer style when it is created, so the first layer
            // can be the pallet.
            int palletStyle = helper.GetPalletLayerStyle().LayerStyleIndex;
            var removed = new List<int>();
            helper.LayerRemoved += (sender, e) => removed.Add(e.layerId);

            int layerIndex = 0;
            foreach (int layerStyleId in new[] { palletStyle, boxStyle, boxStyle })
            {
                helper.CommandAddLayer(layerStyleId, ref layerIndex);
            }
            // Layers are numbered from 1, and the ref index is left at the last one added: 3 here.
            Assert.Equal(3, layerIndex);
            // 150 for the pallet plus 200 for each of two box layers gives 550.
            Assert.Equal(550, helper.TotalBuildHeight);

            // Removing layer 2 renumbers the remaining box layer from 3 to 2, and the height drops
            // to 150 + 200 = 350.
            helper.CommandRemoveLayer(2);
            Assert.Equal(new[] { new[] { 1, palletStyle }, new[] { 2, boxStyle } }, helper.listOfLayers.Select(l => new[] { l.LayerIndex, l.LayerStyleIndex }));
            Assert.Equal(350, helper.TotalBuildHeight);

            helper.patternInfo.MaxBuildHeight = 500;
            // Another box layer would make 350 + 200 = 550, above the maximum of 500, so adding it
            // throws and changes nothing.
            var tooHigh = Assert.Throws<InvalidOperationException>(() => helper.CommandAddLayer(boxStyle, ref layerIndex));
            Assert.Equal("PatternFileHelper_LayersExceedMaxHeight", tooHigh.Message);

            // Removing the box layer style also removes layer 2, which uses it, so LayerRemoved is
            // raised twice with ID 2: once here and once for the layer removed above.
            helper.CommandRemoveLayerStyle(boxStyle);
            Assert.Equal(palletStyle, helper.listOfLayers.Single().LayerStyleIndex);
            Assert.Equal(new[] { 2, 2 }, removed);
        }

        [Fact]
        public void OutputFileIsValidatedRenumberedFromOneAndRounded()
        {
            PatternFileHelper helper = CreatePattern(CreateDataSet());
            int layerStyleId = AddPlacedLayerStyle(helper);
            // Without any build layer the output file is refused, even though the layer style is
            // complete.
            var noLayer = Assert.Throws<InvalidOperationException>(() => helper.ProduceOutputFile());
            Assert.Equal("PatternFileHelper_NoLayer", noLayer.Message);

            int layerIndex = 0;
            helper.CommandAddLayer(layerStyleId, ref layerIndex);
            Assert.True(helper.ValidateAll().Valid);
            XmlPatternFile output = helper.ProduceOutputFile();

            // The box (ID 2) comes first in the file and becomes package 1, the pallet (ID 1) package 2.
            Assert.Equal(new[] { 1, 2 }, output.PackagesInfo.Packages.Select(p => p.PackageIndex));
            Assert.Equal(new[] { 1, 2 }, output.StationsInfo.Stations.Select(s => s.StationIndex));
            // The output links its layer styles to packages and its build layer to a layer style
            // only through the renumbered indexes, so the box style is found by package index 1.
            LayerStyle box = output.LayerStylesInfo.LayerStyles.Single(ls => ls.PackageIndex == 1);
            Assert.Equal(2, output.LayerStylesInfo.LayerStyles.Single(ls => ls != box).PackageIndex);
            Assert.Equal(box.LayerStyleIndex, output.BuildInfo.Layers.Single().LayerStyleIndex);
            Assert.Equal(1, output.GripperInfo.VirtualGrippers.Single().VirtualGripperIndex);
            LayerBuildCycle cycle = box.Cycles.Single();
            Assert.Equal(1, cycle.VirtualGripperIndex);
            // The pick moves onto the infeed conveyor (stopper offset, centered rows) and is rounded.
            Assert.Equal(new[] { 10.1235, 400 }, new[] { cycle.PickInformation.Coordinates.X, cycle.PickInformation.Coordinates.Y });
            Assert.Equal(new[] { 1, 2 }, cycle.PlacementInformation.Placements.Single().Packages.Select(p => p.GripperPackageIndex));

            // Two drops in one cycle: the gripper package numbers run on from one placement to the next.
            int secondZone = helper.FindPlacement(layerStyleId, 1, 1).Packages.Last().GripperZoneIndex;
            helper.CommandCyclePlacementSetGripperZoneAction(layerStyleId, 1, 1, secondZone, 0);
            Assert.True(helper.CommandCycleAddNewPlacement(layerStyleId, 1, out int secondPlacement));
            helper.CommandCyclePlacementSetGripperZoneAction(layerStyleId, 1, secondPlacement, secondZone, 1);
            Assert.True(helper.ValidateAll().Valid);
            cycle = helper.ProduceOutputFile().LayerStylesInfo.LayerStyles.Single(ls => ls.PackageIndex == 1).Cycles.Single();
            // Across both placements the gripper package numbers are 1 and 2, not restarted at 1
            // for the second placement.
            Assert.Equal(new[] { 1, 2 }, cycle.PlacementInformation.Placements.SelectMany(p => p.Packages).Select(p => p.GripperPackageIndex));
        }

        [Fact]
        public void CapeAndTopsImportsGiveALayerStylePerLayer()
        {
            var expected = new[]
            {
                new[] { new[] { 200.0, 150, 0 }, new[] { 600.0, 150, 0 } },
                new[] { new[] { 150.0, 200, 90 }, new[] { 450.0, 200, 90 } }
            };
            var resources = new KeyNameResourceManager();

            var capeParser = new CapeParser();
            capeParser.SetGUIStrings(resources, CultureInfo.InvariantCulture);
            CapeCrfFile capeFile = capeParser.ParseCapeCrfFile(DataFile("TwoLayers.crf"));
            // The file holds four box locations, two for each of its two layers.
            Assert.Equal(new[] { 1, 2, 3, 4 }, capeFile.BoxLocations.Keys);
            PatternFileHelper cape = CreatePattern(CreateDataSet());
            cape.ImportCapeData(capeFile);
            Assert.Equal(expected, cape.listOfLayerStyles.Where(cape.IsBoxOrBagLayerStyle).Select(ls => Canvas(cape, ls)));
            // The maximum build height of 1500 is taken from the Cape file.
            Assert.Equal(1500, cape.patternInfo.MaxBuildHeight);

            // The file's decimal point is read as such where the culture writes a decimal comma.
            CultureInfo current = CultureInfo.CurrentCulture;
            string decimals = Path.GetTempFileName();
            try
            {
                File.WriteAllText(decimals, File.ReadAllText(DataFile("TwoLayers.crf")).Replace("SPODLength=400", "SPODLength=400.5"));
                // The culture of the whole thread is changed, so the finally block restores it for
                // the other tests.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                var germanParser = new CapeParser();
                germanParser.SetGUIStrings(resources, CultureInfo.InvariantCulture);
                Assert.Equal(400.5, germanParser.ParseCapeCrfFile(decimals).SpInfo.SPODLength);
            }
            finally
            {
                CultureInfo.CurrentCulture = current;
                File.Delete(decimals);
            }

            var topsParser = new TopsParser();
            topsParser.SetGUIStrings(resources, CultureInfo.InvariantCulture);
            TopsFile topsFile = topsParser.ParseTopsFile(DataFile("TwoLayers.txt"));
            PatternFileHelper tops = CreatePattern(CreateDataSet());
            tops.ImportTopsData(topsFile);
            Assert.Equal(expected, tops.listOfLayerStyles.Where(tops.IsBoxOrBagLayerStyle).Select(ls => Canvas(tops, ls)));

            var noPallet = new TopsParser();
            noPallet.SetGUIStrings(resources, CultureInfo.InvariantCulture);
            // A Tops file without a pallet is refused when it is parsed, before any pattern is
            // touched.
            var refused = Assert.Throws<InvalidDataException>(() => noPallet.ParseTopsFile(DataFile("NoPallet.txt")));
            Assert.Equal("PatternGenerator_InvalidFileFormat", refused.Message);
        }

        [Fact]
        public void GripperPickTableListsTheVirtualGripperPicksBestFirst()
        {
            PatternFileHelper helper = CreatePattern(CreateDataSet());
            // The pick given to the table has X 12, and the assertion below checks that building
            // the table leaves it unchanged.
            var pick = new PickInformation { Coordinates = new PackageCoordinates(), Rows = new List<Row>() };
            pick.Coordinates.X = 12;

            List<GripperPickTableEntry> table = helper.GetPatternGripperPickTable(VirtualGripperId, pick);

            Assert.Equal(12, pick.Coordinates.X);
            Assert.All(table, entry => Assert.Equal(VirtualGripperId, entry.virtualGripperId));
            // Each entry compares as less than or equal to the next one, so the table is sorted in
            // CompareTo order with the best entry first.
            Assert.All(table.Zip(table.Skip(1), (a, b) => a.CompareTo(b)), order => Assert.True(order <= 0));
            GripperPickTableEntry best = table.First();
            // The best entry takes both boxes at orientation 0 with its centre at (0, 300), the
            // same TCP that a new cycle takes in the pick-and-place test.
            Assert.Equal(new[] { 2.0, 0, 0, 300 }, new[] { best.nbBox, best.orientation, best.rectOfValidPosition.centerX, best.rectOfValidPosition.centerY });
            Assert.Equal(new[] { 1, 2 }, best.listOfBoxGripperZoneId);
            // The table also lists picks of a single box after the two-box pick.
            Assert.Contains(table, entry => entry.nbBox == 1);
        }
    }
}
