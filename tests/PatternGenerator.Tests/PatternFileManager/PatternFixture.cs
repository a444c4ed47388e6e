using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using PatternGenerator.PatternFileManager;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;

namespace PatternGenerator.Tests.PatternFileManager
{
    /// <summary>
    /// Test stand-in for the program's string resources: every string is its key name.
    /// </summary>
    internal sealed class KeyNameResourceManager : ResourceManager
    {
        public override string GetString(string name) => name;

        public override string GetString(string name, CultureInfo culture) => name;
    }

    /// <summary>
    /// A small project made through the PatternFileManager: a pallet (ID 1) and a 400 x 300 box
    /// (ID 2); a suction gripper, 800 x 300 from its TCP, with two 400 x 300 grip areas side by
    /// side, each the only area of one zone of virtual gripper 5; two cells with that gripper, each
    /// with a centered 500 wide infeed and a build station, and no dispensers.
    /// </summary>
    internal static class PatternFixture
    {
        public const int CellId = 1;
        public const int OtherCellId = 2;
        public const int GripperId = 3;
        public const int VirtualGripperId = 5;
        public const int PalletId = 1;
        public const int BoxId = 2;
        public const double StopperOffset = 10.123456;

        public static PalletizationDataSet CreateDataSet()
        {
            var manager = new Manager();
            manager.SetGUIStrings(new KeyNameResourceManager(), CultureInfo.InvariantCulture);
            PalletizationDataSet ds = manager.DataSet;
            ds.GenerateGUID();
            manager.AddNewPackage("P1", Globals.PackageType.Pallet, "Pallet", 1200, 800, 150, 25);
            manager.AddNewPackage("B1", Globals.PackageType.Box, "Box", 400, 300, 200, 10);

            manager.AddNewGripper(GripperId, Globals.GripperType.SuctionCup, "Suction");
            PalletizationDataSet.GripperRow gripper = ds.Gripper.FindByGripperID(GripperId);
            gripper.PositiveConstraintX = 800;
            gripper.PositiveConstraintY = 300;
            ds.VirtualGripper.AddVirtualGripperRow(VirtualGripperId, gripper, "Both zones");
            for (int area = 1; area <= 2; area++)
            {
                // A new grip area covers the gripper; it is then narrowed to its half.
                manager.AddNewGripArea(GripperId);
                PalletizationDataSet.GripAreaRow gripArea = ds.GripArea.Single(a => a.GripAreaID == area);
                gripArea.CenterPositionX = 400 * area - 200;
                gripArea.LX = 400;
                ds.GripperZone.AddGripperZoneRow(area, GripperId, VirtualGripperId);
                ds.ZoneGripArea.AddZoneGripAreaRow(GripperId, VirtualGripperId, area, area);
            }

            foreach (int cell in new[] { CellId, OtherCellId })
            {
                manager.AddNewCell(cell, "Cell " + cell, GripperId, 1, 1, 0, 0);
                PalletizationDataSet.InfeedStationRow infeed = ds.InfeedStation.FindByCellIDStationID(cell, 1);
                infeed.Width = 500;
                infeed.Alignment = (int)Globals.InfeedStationAlignment.Center;
                infeed.NegativeConstraintX = 500;
                infeed.PositiveConstraintX = 2000;
                infeed.NegativeConstraintY = 500;
                infeed.PositiveConstraintY = 1000;
                PalletizationDataSet.BuildStationRow build = ds.BuildStation.FindByCellIDStationID(cell, 1);
                build.NegativeConstraintX = 500;
                build.PositiveConstraintX = 2000;
                build.NegativeConstraintY = 500;
                build.PositiveConstraintY = 1500;
            }
            return ds;
        }

        public static PatternFileHelper CreateHelper(PalletizationDataSet ds)
        {
            var helper = new PatternFileHelper(ds, new ProjectConfiguration());
            helper.SetGUIStrings(new KeyNameResourceManager(), CultureInfo.InvariantCulture);
            return helper;
        }

        /// <summary>
        /// A new pattern in the cell with the box, the pallet and the cell's stations.
        /// </summary>
        public static PatternFileHelper CreatePattern(PalletizationDataSet ds, int cellId = CellId)
        {
            PatternFileHelper helper = CreateHelper(ds);
            helper.Create(cellId);
            helper.CommandSetBoxPackage(BoxId);
            helper.CommandSetPalletPackage(PalletId);
            helper.CommandSetInfeedStation(1);
            helper.CommandSetBuildStation(1);
            helper.CommandSetInfeedStopperOffset(StopperOffset);
            return helper;
        }

        /// <summary>
        /// A box layer style of two boxes side by side on the pallet, picked in one cycle and both
        /// dropped in its one placement, the gripper at the same TCP (0, 300) on both stations.
        /// </summary>
        public static int AddPlacedLayerStyle(PatternFileHelper helper)
        {
            int layerStyleId = 0, packageIndex = 0, cycleIndex = 0;
            helper.CommandAddNewBoxLayerStyle(ref layerStyleId, null);
            helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 200, 150, 0, 0, 0, 0, 0, 0);
            helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 600, 150, 0, 0, 0, 0, 0, 0);
            helper.CommandAddNewCycle(layerStyleId, VirtualGripperId, ref cycleIndex);
            while (helper.CommandCycleAddPackage(layerStyleId, cycleIndex))
            {
            }
            helper.CommandCycleSetPickGripperPosition(layerStyleId, cycleIndex, 0, 300, 0);
            helper.CommandCyclePlacementSetGripperPosition(layerStyleId, cycleIndex, 1, 0, 300, 0);
            foreach (int zone in helper.FindPlacement(layerStyleId, cycleIndex, 1).Packages.Select(p => p.GripperZoneIndex).ToList())
            {
                helper.CommandCyclePlacementSetGripperZoneAction(layerStyleId, cycleIndex, 1, zone, 1);
            }
            return layerStyleId;
        }

        public static string DataFile(string name, [CallerFilePath] string sourceFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(sourceFile), "..", "Data", name);
        }
    }
}
