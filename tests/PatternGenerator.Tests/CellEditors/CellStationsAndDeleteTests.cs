/*
 * Checks changing a cell's station counts and deleting a cell. Each action has a guard that
 * refuses it while a pattern depends on the cell. Button clicks that open dialogs are run through
 * Dialogs.Run after the answers have been registered. The asserts compare the project's station
 * rows with what the grids, the spin boxes and the tree show.
 */
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using Xunit;

namespace PatternGenerator.Tests.CellEditors
{
    // Needs a display: run under xvfb-run. Each test opens the program's window with a project.
    public class CellStationsAndDeleteTests
    {
        [Fact]
        public void ChangingTheNumberOfStationsReplacesTheRowsShownByTheGrids()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                window.DoubleClick(window.CellNode(PatternFixture.CellId));
                CellEditor editor = window.CellEditor(PatternFixture.CellId);
                // The counts are infeed 3, build 2, pallet dispensers 1 and slipsheet dispensers
                // 2. The asserts check the infeed and pallet rows in the data and the row count of
                // all four grids.
                window.Dialogs.Expect(ProgramWindow.Stations(3, 2, 1, 2));
                Dialogs.Run(editor.cellComponentsEditor.ChangeStationsNumbersButton.PerformClick);

                PalletizationDataSet data = window.Manager.DataSet;
                Assert.Equal(3, data.InfeedStation.Count(s => s.CellID == PatternFixture.CellId));
                Assert.Equal(1, data.PalletDispensingStation.Count(s => s.CellID == PatternFixture.CellId));
                Assert.Equal(3, ProgramWindow.All<StationGridView>(editor.infeedStationEditor).Single().Rows.Count);
                Assert.Equal(2, ProgramWindow.All<StationGridView>(editor.BuildStationEditor).Single().Rows.Count);
                StationGridView[] dispensers = ProgramWindow.All<StationGridView>(editor.dispensingStationsEditor).ToArray();
                Assert.Equal(1, dispensers[0].Rows.Count);
                Assert.Equal(2, dispensers[1].Rows.Count);
                // After growing, the slipsheet grid must be laid out below the pallet grid, not
                // over it.
                Assert.True(dispensers[1].Top > dispensers[0].Bottom);
                // The first spin box shows the infeed count, which is now 3.
                Assert.Equal("3", ProgramWindow.All<NumericUpDown>(editor.cellComponentsEditor).First().Text);
            }
        }

        [Fact]
        public void ChangingTheNumberOfStationsIsRefusedWhileAPatternOfTheCellIsOpen()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                // Adding a pattern leaves it open, and it uses this cell, which the refusal below
                // depends on.
                window.Click("addPatternToolStripMenuItem");
                window.DoubleClick(window.CellNode(PatternFixture.CellId));
                window.Dialogs.ExpectMessage();
                Dialogs.Run(window.CellEditor(PatternFixture.CellId).cellComponentsEditor.ChangeStationsNumbersButton.PerformClick);

                Assert.Equal("Some opened patterns are using this cell. Please close these patterns before changing the number of stations.", window.Dialogs.Messages.Last());
                // The infeed rows stay at 1, the count before the refused change.
                Assert.Equal(1, window.Manager.DataSet.InfeedStation.Count(s => s.CellID == PatternFixture.CellId));
            }
        }

        [Fact]
        public void DeletingACellIsRefusedWhileAPatternUsesIt()
        {
            PalletizationDataSet project = PatternFixture.CreateDataSet();
            // The pattern row is added before the window opens, so the project is loaded with the
            // cell already in use.
            project.Pattern.AddPatternRow(project.Cell.FindByCellID(PatternFixture.CellId), "Pattern", string.Empty);
            using (ProgramWindow window = new ProgramWindow(project))
            {
                window.Dialogs.ExpectMessage();
                window.TreeMenu(window.CellNode(PatternFixture.CellId), "TreeNodeContextMenu_DeleteCellClick");

                Assert.Equal("This cell is used by one or more patterns and cannot be deleted.", window.Dialogs.Messages.Last());
                Assert.NotNull(window.Manager.DataSet.Cell.FindByCellID(PatternFixture.CellId));
                Assert.NotNull(window.CellNode(PatternFixture.CellId));
            }
        }

        [Fact]
        public void DeletingACellAfterConfirmationRemovesItsRowsNodeAndTab()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                window.DoubleClick(window.CellNode(PatternFixture.OtherCellId));
                // Answering Yes confirms the deletion. The other cell's editor was opened first,
                // so the removal of its tab can be checked.
                window.Dialogs.ExpectMessage("Yes");
                window.TreeMenu(window.CellNode(PatternFixture.OtherCellId), "TreeNodeContextMenu_DeleteCellClick");

                PalletizationDataSet data = window.Manager.DataSet;
                Assert.Null(data.Cell.FindByCellID(PatternFixture.OtherCellId));
                Assert.DoesNotContain(data.InfeedStation, s => s.CellID == PatternFixture.OtherCellId);
                Assert.Null(window.CellNode(PatternFixture.OtherCellId));
                // A null editor means the cell's tab was closed along with it, while the first
                // cell and its node stay in place.
                Assert.Null(window.CellEditor(PatternFixture.OtherCellId));
                Assert.NotNull(window.CellNode(PatternFixture.CellId));
            }
        }
    }
}
