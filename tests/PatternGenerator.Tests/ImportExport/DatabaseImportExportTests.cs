/*
 * Tests of Project > Export and Import > XML Database. Export hands the tool a project, which
 * shows one tab per table; the test unticks tables, selects grid rows, and then clicks the button.
 * The file dialog that opens is answered by ChooseFile with a temporary path. The written file is
 * read back into a fresh manager to check which rows went out. Import reads a file that
 * OtherProjectFile writes from a changed copy of the fixture. It then merges the chosen rows into
 * a host window's dataset and tree. Both sides use KeyNameResourceManager, so the tool's messages
 * carry their resource keys, which the no-data test looks for.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.Tests.PatternFileManager;
using Xunit;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;

namespace PatternGenerator.Tests.ImportExport
{
    /// <summary>
    /// Project > Export > XML Database and Project > Import > XML Database, as a user works the tool.
    /// </summary>
    [Collection("WinForms")]
    public class DatabaseImportExportTests
    {
        static Manager Project(PalletizationDataSet dataSet)
        {
            var manager = new Manager();
            manager.SetGUIStrings(new KeyNameResourceManager(), CultureInfo.InvariantCulture);
            manager.DataSet = dataSet;
            return manager;
        }

        static DatabaseImportExportTool CreateTool()
        {
            var tool = new DatabaseImportExportTool();
            tool.SetResourceManager(new KeyNameResourceManager(), CultureInfo.InvariantCulture);
            return tool;
        }

        static TabControl Tabs(DatabaseImportExportTool tool)
        {
            return ProgramWindow.Find<TabControl>(tool, "dataTabControl");
        }

        /// <summary>Selects just the grid rows of the table's tab whose data row passes the test.</summary>
        static void Choose(DatabaseImportExportTool tool, string table, Func<DataRow, bool> chosen)
        {
            // Each tab page's Tag holds the control that contains that table's single grid, and
            // each grid row is bound to a DataRowView.
            DataGridView grid = ((Control)Tabs(tool).TabPages[table].Tag).Controls.OfType<DataGridView>().Single();
            // Clearing first drops any rows that were selected by default, so only the rows
            // passing the test end up chosen.
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
            {
                row.Selected = chosen(((DataRowView)row.DataBoundItem).Row);
            }
        }

        /// <summary>Clicks the tool's Import or Export button.</summary>
        static void Click(DatabaseImportExportTool tool)
        {
            // The tool's one action button, whether it imports or exports.
            ProgramWindow.Find<Button>(tool, "button").PerformClick();
        }

        static string TempFile()
        {
            // A GUID name keeps runs apart; each test deletes its own file.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        }

        static Manager ReadFile(string file)
        {
            Manager manager = Project(new PalletizationDataSet());
            manager.InitializeDataset(file, false);
            return manager;
        }

        [Fact]
        public void ExportWritesTheChosenRowsAndACellBringsItsGripper()
        {
            Manager project = Project(PatternFixture.CreateDataSet());
            // As in projects written before stations had a robot position.
            PalletizationDataSet.InfeedStationRow infeed = project.DataSet.InfeedStation.FindByCellIDStationID(PatternFixture.OtherCellId, 1);
            // The null RobotPositionX is checked again below: the file carries 0, while this
            // source row stays null.
            infeed["RobotPositionX"] = System.DBNull.Value;
            string file = TempFile();
            using (DatabaseImportExportTool tool = CreateTool())
            {
                tool.ExportXmlDatabase(project);
                tool.Show();
                Assert.Equal(new[] { "Packages", "Grippers", "Cells" }, Tabs(tool).TabPages.Cast<TabPage>().Select(p => p.Name));

                // Grippers are unticked, yet the chosen cell's gripper is still exported, as the
                // gripper assertion shows.
                ProgramWindow.Find<CheckBox>(tool, "grippersCheckBox").Checked = false;
                ProgramWindow.Find<CheckBox>(tool, "onlySelectedCheckBox").Checked = true;
                Choose(tool, "Packages", row => (string)row["ProductID"] == "B1");
                Choose(tool, "Cells", row => (int)row["CellID"] == PatternFixture.OtherCellId);
                // The file dialog gets only ChooseFile, since its button gives the result; any
                // other window is answered OK.
                Dialogs.Answer(DialogResult.OK, () => Click(tool), Dialogs.ChooseFile(file));
            }

            PalletizationDataSet exported = ReadFile(file).DataSet;
            Assert.Equal(new[] { "B1" }, exported.Package.Select(p => p.ProductID));
            Assert.Equal(new[] { PatternFixture.OtherCellId }, exported.Cell.Select(c => c.CellID));
            // The other cell brings exactly one infeed and one build station.
            Assert.Equal(new[] { PatternFixture.OtherCellId, PatternFixture.OtherCellId }, exported.InfeedStation.Select(s => s.CellID).Concat(exported.BuildStation.Select(s => s.CellID)));
            Assert.Equal(new[] { PatternFixture.GripperId }, exported.Gripper.Select(g => g.GripperID));
            Assert.Equal(0, exported.InfeedStation.Single().RobotPositionX);
            Assert.True(infeed.IsRobotPositionXNull());
            File.Delete(file);
        }

        [Fact]
        public void ExportOfAnEmptyProjectSaysThereIsNothingToExport()
        {
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                program.Dialogs.ExpectMessage();
                program.Click("exportXmlDatabaseToolStripMenuItem");

                // Messages holds exactly the one message box that the queued answer closed.
                Assert.Equal(new[] { "The database is empty: there is no data to export." }, program.Dialogs.Messages);
            }
        }

        [Fact]
        public void ExportWithNoTableTickedSaysThereIsNothingToExport()
        {
            using (DatabaseImportExportTool tool = CreateTool())
            {
                tool.ExportXmlDatabase(Project(PatternFixture.CreateDataSet()));
                tool.Show();
                foreach (string table in new[] { "packagesCheckBox", "grippersCheckBox", "cellsCheckBox" })
                {
                    ProgramWindow.Find<CheckBox>(tool, table).Checked = false;
                }

                // Every window gets OK, and the returned text is searched for the resource key.
                string message = Dialogs.Answer(DialogResult.OK, () => Click(tool));
                Assert.Contains("DatabaseImportExportTool_NoDataToExport", message);
                // The tool hides after the message instead of writing a file.
                Assert.False(tool.Visible);
            }
        }

        /// <summary>
        /// Another project's file: the fixture's project, its box renamed, with a third package
        /// and a sensor in the gripper's first zone.
        /// </summary>
        static string OtherProjectFile()
        {
            Manager other = Project(PatternFixture.CreateDataSet());
            other.DataSet.Package.Single(p => p.ProductID == "B1").Name = "New box";
            other.AddNewPackage("B9", Globals.PackageType.Box, "Third box", 500, 400, 300, 12);
            other.AddNewSensor(PatternFixture.GripperId);
            // Links the new sensor to zone 1 of the fixture's virtual gripper.
            other.DataSet.ZoneSensor.AddZoneSensorRow(PatternFixture.GripperId, PatternFixture.VirtualGripperId, 1, other.DataSet.Sensor.Single().SensorID);
            string file = TempFile();
            other.DataSet.WriteXml(file);
            return file;
        }

        [Fact]
        public void ImportMergesTheChosenPackagesGrippersAndCells()
        {
            Manager open = Project(new PalletizationDataSet());
            // A fresh GUID for the open project, so the file that is imported comes from a
            // different project.
            open.DataSet.GenerateGUID();
            open.AddNewPackage("X1", Globals.PackageType.Box, "Own box", 100, 100, 100, 1);
            open.AddNewPackage("B1", Globals.PackageType.Box, "Old box", 400, 300, 200, 10);
            // X3 has the PackageID (3) that B9 has in the other project.
            open.AddNewPackage("X3", Globals.PackageType.Pallet, "Own pallet", 1000, 1000, 100, 20);
            string file = OtherProjectFile();
            using (var host = new ProgramWindow(open.DataSet))
            using (DatabaseImportExportTool tool = CreateTool())
            {
                bool read = false;
                Dialogs.Answer(DialogResult.OK, () => read = tool.ImportXmlDatabase(host.Manager, host.Tree), Dialogs.ChooseFile(file));
                Assert.True(read);
                tool.Show();
                Assert.Equal(new[] { "Packages", "Grippers", "Cells" }, Tabs(tool).TabPages.Cast<TabPage>().Select(p => p.Name));

                ProgramWindow.Find<CheckBox>(tool, "onlySelectedCheckBox").Checked = true;
                // With index 1 the existing B1 takes the file's name "New box", as the package
                // assertion shows.
                ProgramWindow.Find<ComboBox>(tool, "existingDataComboBox").SelectedIndex = 1;
                // Every package but the file's pallet, so B1 and B9.
                Choose(tool, "Packages", row => (string)row["ProductID"] != "P1");
                Choose(tool, "Grippers", row => true);
                Choose(tool, "Cells", row => (int)row["CellID"] == PatternFixture.OtherCellId);
                string messages = Dialogs.Answer(DialogResult.OK, () => Click(tool));
                // An empty string means that no window opened during the import.
                Assert.Equal(string.Empty, messages);

                PalletizationDataSet merged = host.Manager.DataSet;
                Assert.Equal(new[] { "X1 Own box", "B1 New box", "X3 Own pallet", "B9 Third box" }, merged.Package.Select(p => p.ProductID + " " + p.Name));
                // Counts of the gripper's rows after the merge: grip areas, sensors, virtual
                // grippers, zones, zone grip areas and zone sensors.
                Assert.Equal(new[] { 2, 1, 1, 2, 2, 1 }, new[] { merged.GripArea.Count, merged.Sensor.Count, merged.VirtualGripper.Count, merged.GripperZone.Count, merged.ZoneGripArea.Count, merged.ZoneSensor.Count });
                Assert.Equal(new[] { PatternFixture.OtherCellId }, merged.Cell.Select(c => c.CellID));
                Assert.Equal(2, merged.InfeedStation.Count + merged.BuildStation.Count);
                // The tree is updated too: two groups under the first root node now show "Cell 2".
                Assert.Equal(2, host.Tree.Nodes[0].Nodes.Cast<TreeNode>().Count(group => group.Nodes.Cast<TreeNode>().Any(n => n.Text.Contains("Cell 2"))));
            }
            File.Delete(file);
        }

        [Fact]
        public void ImportOfAFileThatIsNotAProjectGivesItsMessage()
        {
            using (var host = new ProgramWindow(PatternFixture.CreateDataSet()))
            using (DatabaseImportExportTool tool = CreateTool())
            {
                // Starting true lets the assertion prove that the import returned false.
                bool read = true;
                string dialogs = Dialogs.Answer(DialogResult.OK, () => read = tool.ImportXmlDatabase(host.Manager, host.Tree),
                                                Dialogs.ChooseFile(PatternFixture.DataFile("TwoLayers.crf")));

                Assert.False(read);
                // The last window has an empty title and a non-empty message, and it follows the
                // file dialog's line.
                Assert.Matches(@"\n:.+\n$", dialogs);
                // The host keeps its two packages.
                Assert.Equal(2, host.Manager.DataSet.Package.Count);
            }
        }
    }
}
