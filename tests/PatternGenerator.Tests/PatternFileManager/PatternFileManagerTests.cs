/*
 * Tests PatternFileManager against its own data set. The tests cover saving and reopening a
 * project with its settings carried through ProjectConfiguration, adding a GUID and default
 * settings on load, package IDs and lookup, keeping cell stations in step with their counts,
 * cascading gripper deletes, input validation, the prerequisites for cells and patterns, output
 * paths, and row-change events. NewManager gives each test a manager whose GUI strings return
 * their own key, so messages are compared as key names. StationIDs lists one cell's station IDs
 * from any station table, sorted so the comparisons ignore row order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using PatternGenerator.PatternFileManager;
using Xunit;
using FileManager = PatternGenerator.PatternFileManager.PatternFileManager;

namespace PatternGenerator.Tests.PatternFileManager
{
    public class PatternFileManagerTests
    {
        /// <summary>Stand-in for the program's strings: each text is its key.</summary>
        private sealed class KeyStrings : ResourceManager
        {
            /// <summary>
            /// Returning the key lets the tests compare messages with resource key names such as
            /// PatternFileHelper_GripperNotDefined.
            /// </summary>
            public override string GetString(string name, CultureInfo culture)
            {
                return name;
            }
        }

        private static FileManager NewManager()
        {
            var manager = new FileManager();
            manager.SetGUIStrings(new KeyStrings(), CultureInfo.InvariantCulture);
            return manager;
        }

        private static int[] StationIDs(DataTable table, int cellID)
        {
            // The casts require CellID and StationID to hold ints. Sorting makes the result
            // independent of the order rows were added.
            return table.Rows.Cast<DataRow>().Where(r => (int)r["CellID"] == cellID).Select(r => (int)r["StationID"]).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void NewProjectComesBackFromItsFile()
        {
            // Settings left from another project give way to the defaults.
            var config = new ProjectConfiguration { ProductIDType = "Numeric", SecurityCheck = true };
            var manager = NewManager();
            manager.DataSet = new PalletizationDataSet();
            manager.DataSet.GenerateGUID();
            // The order matters here. The config is handed to the manager, default settings are
            // written into the data set, and those settings are then copied back over the config,
            // so the leftover Numeric and security values are replaced.
            manager.SetProjectConfig(config);
            manager.InitializeDefaultSettings();
            manager.SetProjectInformationToProjectConfig(config);
            Assert.Equal("Alphanumeric", config.ProductIDType);
            // After the defaults are applied the new project counts as authenticated, even though
            // the config came in with SecurityCheck set.
            Assert.True(config.Authenticated);

            manager.AddNewPackage(Globals.PackageType.Box);
            manager.AddNewPackage(Globals.PackageType.Pallet);
            // Gripper 5 is the one the grip area and the cell below refer to.
            manager.AddNewGripper(5, Globals.GripperType.FixedFork, "Forks");
            manager.AddNewGripArea(5);
            // After the gripper come the counts of infeed, build, pallet dispensing and slipsheet
            // stations: here 1, 2, 1 and 1.
            manager.AddNewCell(2, "Line", 5, 1, 2, 1, 1);
            manager.DataSet.Pattern.AddPatternRow(manager.DataSet.Cell.FindByCellID(2), "Pattern", @".\Patterns1");
            config.PatternIDType = "Numeric";
            config.MaxBuildHeight = 1500;
            config.SecurityCheck = true;
            config.SecurityCheckPassword = "secret";
            config.UserDefinedValueName2 = "Lot";
            config.UserDefinedValueType2 = Globals.UserDefinedDataType.Integer;
            // Config changes made after the defaults reach the saved file only through
            // SetProjectConfigToDataSet, so it must run before WriteXml.
            manager.SetProjectConfigToDataSet();
            string file = Path.GetTempFileName();
            manager.DataSet.WriteXml(file);

            var reopened = NewManager();
            var reopenedConfig = new ProjectConfiguration();
            reopened.SetProjectConfig(reopenedConfig);
            // With true the load may add a GUID and settings that the file lacks; this file has
            // both, so the saved ones are kept and the GUID matches.
            reopened.InitializeDataset(file, true);
            reopened.SetProjectInformationToProjectConfig(reopenedConfig);
            File.Delete(file);

            foreach (DataTable table in manager.DataSet.Tables)
            {
                Assert.Equal(table.Rows.Cast<DataRow>().Select(r => r.ItemArray), reopened.DataSet.Tables[table.TableName].Rows.Cast<DataRow>().Select(r => r.ItemArray));
            }
            // One cell, one infeed, two build and one slipsheet station make 5; pallet dispensing
            // stations are left out of the sum.
            Assert.Equal(5, reopened.DataSet.Cell.Count + reopened.DataSet.InfeedStation.Count + reopened.DataSet.BuildStation.Count + reopened.DataSet.SlipsheetDispensingStation.Count);
            Assert.Equal(manager.GetGUID(), reopened.GetGUID());
            Assert.Equal("Numeric", reopenedConfig.PatternIDType);
            Assert.Equal(1500, reopenedConfig.MaxBuildHeight);
            Assert.Equal("Lot", reopenedConfig.UserDefinedValueName2);
            Assert.Equal(Globals.UserDefinedDataType.Integer, reopenedConfig.UserDefinedValueType2);
            Assert.True(reopenedConfig.SecurityCheck);
            // A reopened project with SecurityCheck set starts out unauthenticated.
            Assert.False(reopenedConfig.Authenticated);
            // The project file keeps the password's hash, which the unlock compares with.
            Assert.Equal(Globals.ShaHash("secret"), reopenedConfig.SecurityCheckPassword);
        }

        [Fact]
        public void OnlyAProjectFileGetsAGuidAndSettingsWhenItLacksThem()
        {
            // An empty data set written to file has no GUID and no ProjectInformation row.
            string file = Path.GetTempFileName();
            new PalletizationDataSet().WriteXml(file);
            var manager = NewManager();

            // With false nothing is added: the GUID stays empty and ProjectInformation stays
            // without rows.
            manager.InitializeDataset(file, false);
            Assert.Equal(string.Empty, manager.GetGUID());
            Assert.Equal(0, manager.DataSet.ProjectInformation.Count);

            // Loading the same file with true adds a GUID and the default settings.
            manager.InitializeDataset(file, true);
            File.Delete(file);
            Assert.NotEqual(string.Empty, manager.GetGUID());
            var config = new ProjectConfiguration { MaxBuildHeight = 1 };
            manager.SetProjectInformationToProjectConfig(config);
            // MaxBuildHeight set to 1 is overwritten with the default, which shows a settings row
            // now exists.
            Assert.Equal(new ProjectConfiguration().MaxBuildHeight, config.MaxBuildHeight);
        }

        [Fact]
        public void NewPackagesGetTheirTypeAndTheNextProductID()
        {
            var manager = NewManager();
            // The existing ProductID 41 is numeric, so the new packages continue the sequence as
            // 42 to 45.
            manager.DataSet.Package.AddPackageRow("41", 1, "Old", 1, 1, 1, 0, 1, 1, 1, 0, 0, 0);
            foreach (var type in new[] { Globals.PackageType.Box, Globals.PackageType.Pallet, Globals.PackageType.Slipsheet, Globals.PackageType.Bag })
            {
                manager.AddNewPackage(type);
            }
            // The stored types follow the order the packages were added: the existing row's 1,
            // then Box 1, Pallet 2, Slipsheet 3 and Bag 4.
            Assert.Equal(new[] { 1, 1, 2, 3, 4 }, manager.DataSet.Package.Select(p => p.Type));
            Assert.Equal(new[] { "41", "42", "43", "44", "45" }, manager.DataSet.Package.Select(p => p.ProductID));

            // This overload returns the new package's ID, which the lookup below is checked
            // against.
            int caseID = manager.AddNewPackage("C1", Globals.PackageType.BoxExtra, "Case", 400, 300, 200, 12);
            Assert.Same(manager.DataSet.Package.FindByPackageID(caseID), manager.FindPackageByProperties(Globals.PackageType.BoxExtra, "Case", 400, 300, 200, 12));
            // A match needs every value to agree: 13 instead of 12 finds nothing.
            Assert.Null(manager.FindPackageByProperties(Globals.PackageType.BoxExtra, "Case", 400, 300, 200, 13));
            // The same name and sizes under another package type find nothing either.
            Assert.Null(manager.FindPackageByProperties(Globals.PackageType.Box, "Case", 400, 300, 200));
        }

        [Fact]
        public void CellStationsFollowTheCountsAndGoWithTheCell()
        {
            var manager = NewManager();
            var ds = manager.DataSet;
            manager.AddNewGripper(1, Globals.GripperType.SuctionCup, "Cups");
            manager.AddNewCell(1, "A", 1, 2, 2, 1, 2);
            manager.AddNewCell(2, "B", 1, 1, 1, 1, 1);
            // A second cell with ID 1 breaks the Cell table's key, and the data set throws
            // ConstraintException.
            Assert.Throws<ConstraintException>(() => manager.AddNewCell(1, "Again", 1, 1, 1, 0, 0));
            ds.AcceptChanges();
            // Cell 1 was added with two infeed stations and one pallet dispenser, numbered from 1
            // within the cell.
            Assert.Equal(new[] { 1, 2 }, StationIDs(ds.InfeedStation, 1));
            Assert.Equal(new[] { 1 }, StationIDs(ds.PalletDispensingStation, 1));

            // The infeed count grows from 2 to 3, build shrinks from 2 to 1, pallet dispensers go
            // from 1 to 0 and slipsheet stays at 2. The cell row's count columns are updated to
            // match.
            manager.UpdateCellStations(1, 3, 1, 0, 2);
            Assert.Equal(new[] { 1, 2, 3 }, StationIDs(ds.InfeedStation, 1));
            Assert.Equal(new[] { 1 }, StationIDs(ds.BuildStation, 1));
            Assert.Empty(StationIDs(ds.PalletDispensingStation, 1));
            Assert.Equal(new[] { 1, 2 }, StationIDs(ds.SlipsheetDispensingStation, 1));
            Assert.Equal(3, ds.Cell.FindByCellID(1).NumberOfInfeedStations);

            ds.Pattern.AddPatternRow(ds.Cell.FindByCellID(2), "Pattern", @".\Patterns1");
            // A cell counts as used only when a pattern row refers to it.
            Assert.True(manager.CellIsUsedInPatterns(2));
            Assert.False(manager.CellIsUsedInPatterns(1));

            // Deleting cell 1 removes its stations from all four tables and leaves cell 2's in
            // place.
            manager.DeleteCell(1);
            Assert.Null(ds.Cell.FindByCellID(1));
            foreach (DataTable table in new DataTable[] { ds.InfeedStation, ds.BuildStation, ds.PalletDispensingStation, ds.SlipsheetDispensingStation })
            {
                Assert.Empty(StationIDs(table, 1));
                Assert.Equal(new[] { 1 }, StationIDs(table, 2));
            }
        }

        [Fact]
        public void DeleteGripperTakesItsAreasSensorsAndVirtualGrippers()
        {
            var manager = NewManager();
            var ds = manager.DataSet;
            // Both grippers are built the same way, so the check after the delete can tell which
            // gripper's rows went.
            foreach (int id in new[] { 1, 2 })
            {
                manager.AddNewGripper(id, Globals.GripperType.FixedFork, "Forks");
                manager.AddNewGripArea(id);
                manager.AddNewGripArea(id);
                manager.AddNewSensor(id);
                ds.VirtualGripper.AddVirtualGripperRow(1, ds.Gripper.FindByGripperID(id), "VG");
                ds.GripperZone.AddGripperZoneRow(1, id, 1);
                // The zone links refer to grip area 2 of each gripper.
                ds.ZoneGripArea.AddZoneGripAreaRow(id, 1, 1, 2);
                ds.ZoneSensor.AddZoneSensorRow(id, 1, 1, 1);
            }
            ds.AcceptChanges();
            // Gripper 1's two grip areas are numbered 1 and 2.
            Assert.Equal(new[] { 1, 2 }, ds.GripArea.Where(a => a.GripperID == 1).Select(a => a.GripAreaID));

            // Assert.All reads GripperID from every row, and reading a row marked deleted throws,
            // so no row of gripper 1 may remain in Rows even in the deleted state. NotEmpty shows
            // that gripper 2's rows were kept.
            manager.DeleteGripper(1);
            foreach (DataTable table in new DataTable[] { ds.Gripper, ds.GripArea, ds.Sensor, ds.VirtualGripper, ds.GripperZone, ds.ZoneGripArea, ds.ZoneSensor })
            {
                Assert.NotEmpty(table.Rows);
                Assert.All(table.Rows.Cast<DataRow>(), row => Assert.Equal(2, (int)row["GripperID"]));
            }
        }

        [Fact]
        public void ImportChecksRefuseDuplicatesWrongFormatsAndOutOfRangeValues()
        {
            var manager = NewManager();
            // A product ID that exists already, so the same ID must be refused below.
            manager.DataSet.Package.AddPackageRow("A-1", 1, "Box", 1, 1, 1, 0, 1, 1, 1, 0, 0, 0);
            Assert.True(manager.ValidateNewProductID("A-2").Valid);
            Assert.False(manager.ValidateNewProductID("A-1").Valid);
            // A product ID of 17 characters is refused.
            Assert.False(manager.ValidateNewProductID(new string('1', 17)).Valid);
            // A space is refused under the default Alphanumeric ID type.
            ValidationResult wrongFormat = manager.ValidateNewProductID("A 2");
            Assert.False(wrongFormat.Valid);
            // The message is a format string with the placeholder before the key, so formatting
            // with the field name gives the field name followed by the key.
            Assert.Equal("Product IDPatternFileManager_InvalidProductIDFormat", string.Format(wrongFormat.Message, "Product ID"));
            // Once the ID type is Numeric, IDs with letters are refused.
            manager.ProjectConfig.ProductIDType = "Numeric";
            Assert.False(manager.ValidateNewProductID("A2").Valid);

            // Dimensions are accepted up to 4000. Zero is refused unless the second argument
            // allows it, and text that is not a number is refused.
            Assert.True(manager.ValidatePackageDimension("4000", false).Valid);
            Assert.False(manager.ValidatePackageDimension("4001", false).Valid);
            Assert.False(manager.ValidatePackageDimension("0", false).Valid);
            Assert.True(manager.ValidatePackageDimension("0", true).Valid);
            Assert.False(manager.ValidatePackageDimension("wide", false).Valid);
            // The limits shown: weight up to 100, acceleration at least 1; velocity 101, label
            // position 16 and overlap 256 are out of range.
            Assert.True(manager.ValidatePackageWeight("100").Valid);
            Assert.False(manager.ValidatePackageWeight("101").Valid);
            Assert.True(manager.ValidatePackageAcceleration("1").Valid);
            Assert.False(manager.ValidatePackageAcceleration("0").Valid);
            Assert.False(manager.ValidatePackageVelocity("101").Valid);
            Assert.False(manager.ValidatePackageLabelPosition("16").Valid);
            Assert.False(manager.ValidateOverlapFormat("256").Valid);
        }

        [Fact]
        public void NewCellAndPatternNeedAGripperACellABoxAndAPallet()
        {
            var manager = NewManager();
            // The prerequisites are checked in this order: gripper, then cell, box and pallet,
            // each failing with an InvalidOperationException whose message is the key. A new cell
            // needs only the gripper.
            Assert.Equal("PatternFileHelper_GripperNotDefined", Assert.Throws<InvalidOperationException>(() => manager.CheckNewCellRequirements()).Message);
            Assert.Equal("PatternFileHelper_GripperNotDefined", Assert.Throws<InvalidOperationException>(() => manager.CheckNewPatternRequirements()).Message);
            manager.AddNewGripper(1, Globals.GripperType.SuctionCup, "Cups");
            manager.CheckNewCellRequirements();
            Assert.Equal("PatternFileHelper_CellNotDefined", Assert.Throws<InvalidOperationException>(() => manager.CheckNewPatternRequirements()).Message);
            manager.AddNewCell(1, "A", 1, 1, 1, 0, 0);
            Assert.Equal("PatternFileHelper_BoxNotDefined", Assert.Throws<InvalidOperationException>(() => manager.CheckNewPatternRequirements()).Message);
            // A bag satisfies the box requirement; the check then moves on to the pallet.
            manager.AddNewPackage(Globals.PackageType.Bag);
            Assert.Equal("PatternFileHelper_PalletNotDefined", Assert.Throws<InvalidOperationException>(() => manager.CheckNewPatternRequirements()).Message);
            manager.AddNewPackage(Globals.PackageType.Pallet);
            manager.CheckNewPatternRequirements();
        }

        [Fact]
        public void OutputFilePathUsesProjectAndCellSubdirectoriesWhenAsked()
        {
            var manager = NewManager();
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The project file name without its extension, Plant, becomes the project
            // subdirectory.
            manager.ProjectConfig.OpenedProjectFile = Path.Combine(root, "Plant.xml");

            // With both flags false, the file name is joined directly onto the root.
            Assert.Equal(Path.Combine(root, "P1,7,3,1"), manager.GetOutputFilePath(root, "3", "P1,7,3,1", false, false));
            // With both flags true, the project directory and a Cell directory carrying the cell
            // number are added, and the directory is created on disk.
            string path = manager.GetOutputFilePath(root, "3", "P1,7,3,1", true, true);
            Assert.Equal(Path.Combine(root, "Plant", "Cell3", "P1,7,3,1"), path);
            Assert.True(Directory.Exists(Path.GetDirectoryName(path)));
            Directory.Delete(root, true);
        }

        [Fact]
        public void RowChangesArePublishedForTheCurrentDataSet()
        {
            var manager = NewManager();
            var aggregator = new ControlsEventAggregator();
            var packageEvents = new List<PackageTableChangeEvent>();
            var virtualGripperEvents = new List<VirtualGripperTableChangeEvent>();
            aggregator.Subscribe<PackageTableChangeEvent>(packageEvents.Add);
            aggregator.Subscribe<VirtualGripperTableChangeEvent>(virtualGripperEvents.Add);
            // The manager publishes row changes through this aggregator.
            manager.SetEventAggregator(aggregator);
            PalletizationDataSet replaced = manager.DataSet;
            manager.DataSet = new PalletizationDataSet();
            // A row added to the data set that was replaced raises no event, because only three
            // package events are expected below.
            replaced.Package.AddPackageRow("X", 1, "Box", 1, 1, 1, 0, 1, 1, 1, 0, 0, 0);

            int id = manager.AddNewPackage("P1", Globals.PackageType.Pallet, "Pallet", 1200, 800, 150, 25);
            manager.DataSet.AcceptChanges();
            manager.DataSet.Package.FindByPackageID(id).Name = "Euro";
            manager.DataSet.Package.FindByPackageID(id).Delete();

            // Add, change and delete are each published once. Every event carries the row's ID and
            // package type, and the delete does too.
            Assert.Equal(new[] { DataRowAction.Add, DataRowAction.Change, DataRowAction.Delete }, packageEvents.Select(e => e.Action).ToArray());
            Assert.All(packageEvents, e => Assert.Equal(id, e.RowID));
            Assert.All(packageEvents, e => Assert.Equal(Globals.PackageType.Pallet, e.PackageType));
            // The change event names the column that changed.
            Assert.Same(manager.DataSet.Package.NameColumn, packageEvents[1].Column);

            // Editors match a virtual gripper's event with their gripper's ID.
            manager.AddNewGripper(7, Globals.GripperType.SuctionCup, "Cups");
            manager.DataSet.VirtualGripper.AddVirtualGripperRow(1, manager.DataSet.Gripper.FindByGripperID(7), "VG");
            // The virtual gripper's event carries gripper ID 7, not the virtual gripper's own ID
            // 1.
            Assert.Equal(7, virtualGripperEvents.Single().RowID);

            var cellNames = new List<CellNameChangedEvent>();
            aggregator.Subscribe<CellNameChangedEvent>(cellNames.Add);
            manager.AddNewCell(3, "Line", 7, 1, 1, 0, 0);
            manager.DataSet.Cell.FindByCellID(3).Name = "Line B";
            // Single requires exactly one name event for cell 3, so adding the cell publishes none
            // and only the rename does.
            Assert.Equal("Line B", cellNames.Single(e => e.CellID == 3).CellName);
        }
    }
}
