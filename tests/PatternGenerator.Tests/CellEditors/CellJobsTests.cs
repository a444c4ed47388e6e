/*
 * Adds cells from the main menu and from the explorer's context menu, with the new-cell dialog
 * answered in advance. It then checks what the project data, the tree and the tabs hold
 * afterwards. In the refused cases it checks the message shown and that nothing was added or
 * changed.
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
    public class CellJobsTests
    {
        [Fact]
        public void AddCellIsRefusedWhileTheProjectHasNoGripper()
        {
            // A fresh project with only a GUID has no gripper, and that is why adding a cell is
            // refused here.
            PalletizationDataSet project = new PalletizationDataSet();
            project.GenerateGUID();
            using (ProgramWindow window = new ProgramWindow(project))
            {
                // The message is expected before the click, because the click is what shows it.
                window.Dialogs.ExpectMessage();
                window.Click("cellToolStripMenuItem");

                Assert.Equal("The gripper is not defined.", window.Dialogs.Messages.Last());
                Assert.Equal(0, window.Manager.DataSet.Cell.Count);
            }
        }

        [Fact]
        public void AddCellFromTheMenuAddsItsStationsAndNodesAndOpensItsEditor()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                // The answers are ID 7 given as text, the name Line A, then the station counts for
                // infeed, build, pallet dispensers and slipsheet dispensers; the asserts below
                // check these as 2, 1, 1 and 2.
                window.Dialogs.Expect(ProgramWindow.NewCell("7", "Line A", 2, 1, 1, 2));
                window.Click("cellToolStripMenuItem");

                PalletizationDataSet data = window.Manager.DataSet;
                PalletizationDataSet.CellRow cell = data.Cell.FindByCellID(7);
                Assert.Equal("Line A", cell.Name);
                // The new cell gets the fixture's gripper, although the dialog names none.
                Assert.Equal(PatternFixture.GripperId, cell.GripperID);
                Assert.Equal(2, data.InfeedStation.Count(s => s.CellID == 7));
                Assert.Equal(1, data.BuildStation.Count(s => s.CellID == 7));
                Assert.Equal(1, data.PalletDispensingStation.Count(s => s.CellID == 7));
                Assert.Equal(2, data.SlipsheetDispensingStation.Count(s => s.CellID == 7));
                TreeNode node = window.CellNode(7);
                Assert.Equal("Cell 7 - Line A", node.Text);
                // Each cell node gets these three child nodes in this order, and other tests reach
                // them by index.
                Assert.Equal(new[] { "Infeed Stations", "Build Stations", "Dispensing Stations" }, node.Nodes.Cast<TreeNode>().Select(n => n.Text));
                CellEditor editor = window.CellEditor(7);
                Assert.Same(editor, window.SelectedEditor);
                Assert.Equal(2, ProgramWindow.All<StationGridView>(editor.infeedStationEditor).Single().Rows.Count);
            }
        }

        [Fact]
        public void AddCellFromTheExplorerRefusesADuplicateCellID()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                // The ID given is the fixture's own cell ID, so the refusal message follows the
                // dialog.
                window.Dialogs.Expect(ProgramWindow.NewCell(PatternFixture.CellId.ToString(), "Again", 1, 1, 0, 0));
                window.Dialogs.ExpectMessage();
                window.TreeMenu(window.Tree.cellsTreeNode, "TreeNodeContextMenu_AddCellClick");

                Assert.Equal("A cell with this ID already exists.", window.Dialogs.Messages.Last());
                // The existing cell keeps its name, and the tree still holds only the fixture's
                // two cells.
                Assert.Equal("Cell 1", window.Manager.DataSet.Cell.FindByCellID(PatternFixture.CellId).Name);
                Assert.Equal(2, window.Tree.cellsTreeNode.Nodes.Count);
            }
        }
    }
}
