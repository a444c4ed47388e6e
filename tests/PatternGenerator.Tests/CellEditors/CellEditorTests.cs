/*
 * Drives the cell editor through the program's window as a user would, then checks the project
 * data, the explorer tree and the tabs against what was typed. Each test builds a fresh project
 * from PatternFixture, and the window is disposed at the end of its using block. Grid edits go
 * through Type, which commits a value by leaving the cell. Text-box edits are committed by moving
 * focus to another control. Message boxes are expected in advance and read back from
 * Dialogs.Messages.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using Xunit;

namespace PatternGenerator.Tests.CellEditors
{
    // Needs a display: run under xvfb-run. Each test opens the program's window with a project.
    public class CellEditorTests
    {
        /// <summary>
        /// Types the text into the grid's cell and leaves the cell, as the user does
        /// </summary>
        static void Type(DataGridView grid, string column, int row, string text)
        {
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // Marks the cell as changed, as typing would, so that leaving it is treated as an edit
            // to commit.
            grid.NotifyCurrentCellDirty(true);
            // Moving to StationID on the same row ends the edit, and that is when the grid
            // validates and commits the value. Because of this, the typed column must not be
            // StationID, or the cell would never be left.
            grid.CurrentCell = grid["StationID", row];
            // Lets the window handle its pending messages from the commit before the caller reads
            // the results.
            Application.DoEvents();
        }

        [Fact]
        public void RenamingTheCellWritesItsNameAndTheTabAndNodeFollow()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                // Opens the cell's editor on a tab; the asserts below find that editor again by
                // cell ID.
                window.DoubleClick(window.CellNode(PatternFixture.CellId));
                CellEditor editor = window.CellEditor(PatternFixture.CellId);
                TextBox name = ProgramWindow.Field<TextBox>(editor.cellComponentsEditor, "cellNameTextBox");
                // The form is activated first so the Focus calls take effect; moving focus to the
                // gripper combo box leaves the name box and commits the new name.
                window.Form.Activate();
                name.Focus();
                name.Text = "Palletizer";
                ProgramWindow.Field<ComboBox>(editor.cellComponentsEditor, "gripperComboBox").Focus();
                Application.DoEvents();

                Assert.Equal("Palletizer", window.Manager.DataSet.Cell.FindByCellID(PatternFixture.CellId).Name);
                // The node text is "Cell " plus the ID plus " - " plus the name, here 1 and
                // Palletizer; the tab text only has to start with it.
                Assert.Equal("Cell 1 - Palletizer", window.CellNode(PatternFixture.CellId).Text);
                Assert.StartsWith("Cell 1 - Palletizer", window.Editor.FindCellTabPageByID(PatternFixture.CellId).Text);
                // Opening the other cell and then coming back must select the same editor object,
                // not a newly built one.
                window.DoubleClick(window.CellNode(PatternFixture.OtherCellId));
                window.DoubleClick(window.CellNode(PatternFixture.CellId));
                Assert.Same(editor, window.SelectedEditor);
            }
        }

        [Fact]
        public void StationGridEditsWriteTheRowsAndOutOfRangeValuesAreRefused()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                // Node 0 under a cell is the infeed stations node, in the child order checked in
                // CellJobsTests.
                window.DoubleClick(window.CellNode(PatternFixture.CellId).Nodes[0]);
                CellEditor editor = window.CellEditor(PatternFixture.CellId);
                StationGridView grid = ProgramWindow.All<StationGridView>(editor.infeedStationEditor).Single();

                Type(grid, "Width", 0, "650");
                // Only the RollPitch edit is out of range, so the message is expected between the
                // two edits.
                window.Dialogs.ExpectMessage();
                Type(grid, "RollPitch", 0, "5000");

                PalletizationDataSet.InfeedStationRow infeed = window.Manager.DataSet.InfeedStation.FindByCellIDStationID(PatternFixture.CellId, 1);
                Assert.Equal(650, infeed.Width);
                // No Proposed version means the row's edit was ended after the refused value, not
                // left pending.
                Assert.False(infeed.HasVersion(DataRowVersion.Proposed));
                Assert.Equal("Roll Pitch (mm) must be between 0 and 4000.", window.Dialogs.Messages.Last());
                // The refused 5000 leaves the stored value, here 0, unchanged.
                Assert.Equal(0, infeed.RollPitch);
            }
        }
    
        [Fact]
        public void LengthsAreTypedAndShownInTheProjectsUnitAndKeptInMillimetres()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                // The length unit is switched to inches before the editor is opened, so the grid
                // is built with inch headers and conversions.
                window.Manager.ProjectConfig.Units[Globals.Quantity.Dimensions] = Globals.Unit.Inch;
                window.DoubleClick(window.CellNode(PatternFixture.CellId).Nodes[1]);
                StationGridView grid = ProgramWindow.All<StationGridView>(window.CellEditor(PatternFixture.CellId).BuildStationEditor).Single();

                Type(grid, "PositiveConstraintX", 0, "10");

                Assert.Equal("Positive X Interference (in)", grid.Columns["PositiveConstraintX"].HeaderText);
                // Typing 10 in keeps 10 × 25.4 = 254 mm in the row; the last argument compares to
                // 6 decimal places.
                Assert.Equal(254, window.Manager.DataSet.BuildStation.FindByCellIDStationID(PatternFixture.CellId, 1).PositiveConstraintX, 6);
                // Stored millimetres are shown in inches to three decimals. Formatting the
                // expected value in the current culture makes its decimal separator match the
                // grid's.
                Assert.Equal(19.685.ToString("0.000"), grid["NegativeConstraintX", 0].FormattedValue);
            }
        }

        [Fact]
        public void DispensersTakeTheirPackageFromTheListOfTheirType()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                // Gives the cell one station of each kind, so that both dispenser grids have a row
                // to edit.
                window.Manager.UpdateCellStations(PatternFixture.CellId, 1, 1, 1, 1);
                window.DoubleClick(window.CellNode(PatternFixture.CellId).Nodes[2]);
                CellEditor editor = window.CellEditor(PatternFixture.CellId);
                StationGridView[] grids = ProgramWindow.All<StationGridView>(editor.dispensingStationsEditor).ToArray();

                grids[0].CurrentCell = grids[0]["PalletPackageID", 0];
                grids[0].BeginEdit(true);
                ((ComboBox)grids[0].EditingControl).SelectedIndex = 1;
                grids[0].CurrentCell = grids[0]["StationID", 0];
                // A slipsheet package is added after the choice. Reopening the cell must then list
                // it in the slipsheet grid only.
                window.Manager.AddNewPackage("S1", Globals.PackageType.Slipsheet, "Sheet", 1200, 800, 2, 1);
                window.DoubleClick(window.CellNode(PatternFixture.OtherCellId));
                window.DoubleClick(window.CellNode(PatternFixture.CellId));

                // The pallet list holds only pallet packages, and the earlier choice survives the
                // reopening both on screen and in the data row.
                Assert.Equal(new[] { "", "P1 - Pallet" }, grids[0].GetComboItems("PalletPackageID").Select(i => i.Text));
                Assert.Equal("P1 - Pallet", grids[0]["PalletPackageID", 0].FormattedValue);
                Assert.Equal(PatternFixture.PalletId, window.Manager.DataSet.PalletDispensingStation.Single(s => s.CellID == PatternFixture.CellId).PalletPackageID);
                Assert.Equal(new[] { "", "S1 - Sheet" }, grids[1].GetComboItems("SlipsheetPackageID").Select(i => i.Text));
            }
        }
    }
}
