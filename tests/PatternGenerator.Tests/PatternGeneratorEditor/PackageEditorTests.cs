/*
 * UI tests of the package editor, run through ProgramWindow on a new project. They click menu
 * items by name and type text into the package grid, then check the Package table of the data set,
 * the grid's rows and the messages the program showed. Dialogs.Messages collects those messages,
 * so an empty list means no error was reported; a test that expects a message registers it first
 * with ExpectMessage. One test binds a PackageGridView straight to a manager, with no program
 * window.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using Xunit;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;

namespace PatternGenerator.Tests.PatternGeneratorEditor
{
    // Needs a display: run under xvfb-run.
    public class PackageEditorTests
    {
        /// <summary>
        /// Types the text into a cell of the package editor and leaves the cell for another row,
        /// as a click elsewhere does.
        /// </summary>
        static void Type(DataGridView grid, string column, int row, string text)
        {
            // BeginEdit(true) opens the cell's editing control with its text selected, and
            // EditingControl is only set while the cell is in edit mode, so these steps must run
            // in this order.
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // Moving to the name cell of the other row commits the edit and runs the row's checks.
            // Row 0 goes to row 1 and row 1 to row 0, so the grid needs at least two rows.
            grid.CurrentCell = grid["nameDataGridViewTextBoxColumn", 1 - row];
            // Pumps the message queue so that work the grid queued during the commit, such as a
            // message box, runs before the caller asserts.
            Application.DoEvents();
        }

        static object[] ProductIDs(DataGridView grid)
        {
            // Values in display order and typed as object, which is why the assertions compare
            // them with object arrays.
            return grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["productIDDataGridViewTextBoxColumn"].Value).ToArray();
        }

        [Fact]
        public void EachPackageTypeIsAddedFromTheMenuTheToolbarAndTheExplorer()
        {
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                program.Click("boxToolStripMenuItem");
                program.Click("bagToolStripMenuItem1");
                TreeView tree = (TreeView)program.Form.Controls.Find("projectExplorerTreeView", true)[0];
                ContextMenu packagesMenu = ProgramWindow.Field<ContextMenu>(tree, "packageContextMenu");
                // Going by the assertions below, the third item of the first submenu adds a
                // pallet, which becomes product 3.
                packagesMenu.MenuItems[0].MenuItems[2].PerformClick();
                program.Click("slipsheetToolStripMenuItem");

                // Product IDs are numbered from 1 in the order the packages were added, whatever
                // their type, and the last added row is the current one.
                Assert.Equal(new[] { "1", "2", "3", "4" }, program.DataSet.Package.Select(p => p.ProductID));
                Assert.Equal(new[] { Globals.PackageType.Box, Globals.PackageType.Bag, Globals.PackageType.Pallet, Globals.PackageType.Slipsheet },
                    program.DataSet.Package.Select(p => (Globals.PackageType)p.Type).ToArray());
                Assert.Equal(new object[] { "1", "2", "3", "4" }, ProductIDs(program.PackageGrid));
                Assert.Equal("4", program.PackageGrid.CurrentRow.Cells["productIDDataGridViewTextBoxColumn"].Value);

                // With the editor filtered to pallets (the explorer's Pallets folder), a new
                // pallet keeps the filter.
                program.Editor.ShowPackagesEditor(Globals.PackageType.Pallet, -1);
                program.Click("palletToolStripMenuItem");
                // Only pallets 3 and 5 are listed: the box, bag and slipsheet stay hidden while
                // the new pallet is added and made current.
                Assert.Equal(new object[] { "3", "5" }, ProductIDs(program.PackageGrid));
                Assert.Equal("5", program.PackageGrid.CurrentRow.Cells["productIDDataGridViewTextBoxColumn"].Value);
                Assert.Empty(program.Dialogs.Messages);
            }
        }

        [Fact]
        public void EditingACellWritesThePackageRow()
        {
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                program.Click("palletToolStripMenuItem");
                program.Click("boxToolStripMenuItem");

                Type(program.PackageGrid, "lengthXDataGridViewTextBoxColumn", 0, "1200");

                PalletizationDataSet.PackageRow pallet = program.DataSet.Package.First();
                Assert.Equal(1200, pallet.LengthX);
                // No proposed version means the row's edit was ended when the cell was left, not
                // kept pending.
                Assert.False(pallet.HasVersion(DataRowVersion.Proposed));
                Assert.Empty(program.Dialogs.Messages);
            }
        }

        [Fact]
        public void ANewProductIdIsStoredAndTheLastRowBecomesCurrent()
        {
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                program.Click("palletToolStripMenuItem");
                program.Click("boxToolStripMenuItem");

                Type(program.PackageGrid, "productIDDataGridViewTextBoxColumn", 0, "CRT-7");

                Assert.Equal(new[] { "CRT-7", "2" }, program.DataSet.Package.Select(p => p.ProductID).ToArray());
                // Type left the name cell of row 1 current, but the assertion expects the product
                // ID cell of that row.
                Assert.Equal(program.PackageGrid["productIDDataGridViewTextBoxColumn", 1], program.PackageGrid.CurrentCell);
                Assert.Empty(program.Dialogs.Messages);
            }
        }

        [Theory]
        [InlineData("productIDDataGridViewTextBoxColumn", "", "Product ID cannot be empty.")]
        [InlineData("productIDDataGridViewTextBoxColumn", "A 1", "Product ID format is invalid. Product ID must be Alphanumeric. Allowed special characters: -!%&()_")]
        [InlineData("productIDDataGridViewTextBoxColumn", "2", "Column 'ProductID' is constrained to be unique.  Value '2' is already present.")]
        [InlineData("lengthXDataGridViewTextBoxColumn", "4001", "Length X (mm) must be greater than 0 and smaller than 4000.000")]
        [InlineData("weightDataGridViewTextBoxColumn", "0", "Weight (kg) must be greater than 0 and smaller than 100.")]
        [InlineData("velocityDataGridViewTextBoxColumn", "101", "Velocity (%) must be greater than 1 and smaller than 100.")]
        public void ACellCheckRefusesTheValueWithItsMessage(string column, string text, string message)
        {
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                program.Click("palletToolStripMenuItem");
                program.Click("boxToolStripMenuItem");
                // A snapshot of the pallet row's values, used afterwards to show that the refused
                // edit changed nothing. For the text "2", the clash is with the box's product ID.
                object[] before = program.DataSet.Package.First().ItemArray;

                // Registered before typing, because the message is shown while the edit is
                // committed.
                program.Dialogs.ExpectMessage();
                Type(program.PackageGrid, column, 0, text);

                Assert.Equal(new[] { message }, program.Dialogs.Messages);
                Assert.Equal(before, program.DataSet.Package.First().ItemArray);
            }
        }

        [Fact]
        public void TheGridBindsToThePackageTableEvenBeforeItIsShown()
        {
            var manager = new Manager();
            manager.AddNewPackage("B1", Globals.PackageType.Box, "Box", 400, 300, 200, 10);
            // The manager holds only the package and has no GUI strings, and the grid is never
            // placed on a shown form.
            using (var packageGrid = new PackageGridView())
            {
                packageGrid.SetPatternFileManager(manager);

                packageGrid.SetGridViewData();

                DataGridView grid = (DataGridView)packageGrid.Controls.Find("packageDataGridView", true)[0];
                Assert.Equal(new object[] { "B1" }, ProductIDs(grid));
            }
        }

        [Fact]
        public void TheLabelSelectorsPositionReachesTheSelectedPackage()
        {
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                program.Click("boxToolStripMenuItem");
                program.Click("boxToolStripMenuItem");

                // What View2DLabelSelector publishes when a label of the box is clicked.
                program.EventAggregator.Publish(new LabelPostionChangedEvent(5));

                // Only the second box, which is the current row, takes position 5; the first box
                // keeps 0.
                Assert.Equal(new byte[] { 0, 5 }, program.DataSet.Package.Select(p => p.LabelPosition).ToArray());
            }
        }

        [Fact]
        public void TheEditMenuSelectsCopiesPastesAndDeletesPackageRows()
        {
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                program.Click("palletToolStripMenuItem");
                program.Click("boxToolStripMenuItem");
                Type(program.PackageGrid, "lengthXDataGridViewTextBoxColumn", 0, "1200");

                program.Click("selectAllToolStripMenuItem");
                program.Click("copyToolStripMenuItem");
                Assert.StartsWith(Globals.ClipboardGuidHeader, Clipboard.GetText());
                program.Click("pasteToolStripMenuItem");

                // Pasting the two selected rows adds them as packages 3 and 4. The copy of the
                // pallet keeps its name, its type and the edited length of 1200.
                Assert.Equal(new object[] { "1", "2", "3", "4" }, ProductIDs(program.PackageGrid));
                PalletizationDataSet.PackageRow copy = program.DataSet.Package.FindByPackageID(3);
                Assert.Equal(new object[] { "Pallet 1", (int)Globals.PackageType.Pallet, 1200.0 }, new object[] { copy.Name, copy.Type, copy.LengthX });

                program.DataSet.Package.AcceptChanges(); // as the rows of a project read from its file
                // Deleting an Added row removes it outright, while an Unchanged one is marked
                // Deleted, so the rows are accepted first. Only row 1, the box with product ID 2,
                // is then selected, and both the grid and the table lose it.
                program.PackageGrid.ClearSelection();
                program.PackageGrid.Rows[1].Selected = true;
                program.Click("deleteToolStripMenuItem");
                Assert.Equal(new object[] { "1", "3", "4" }, ProductIDs(program.PackageGrid));
                Assert.Equal(new[] { "1", "3", "4" }, program.DataSet.Package.Select(p => p.ProductID).ToArray());
                Assert.Empty(program.Dialogs.Messages);
            }
        }
    }
}
