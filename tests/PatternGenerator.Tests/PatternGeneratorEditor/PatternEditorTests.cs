/*
 * Drives the pattern editor through a ProgramWindow host built over the fixture data set, the way
 * a user would: adding a pattern in a cell, filling its components page, moving across tabs, and
 * renaming, moving, copying and deleting it. xUnit builds one instance of the class per test and
 * calls Dispose after it, so each test gets its own host and no window state carries over.
 * Controls are reached by their designer names through ProgramWindow.Find and changed directly.
 * editor.UpdateData(true) is then called before anything is read back from the PatternFileHelper
 * or the data set. Message boxes raised along the way are answered through Dialogs.Answer or
 * host.Dialogs, and their text is compared with resource strings read through ProgramWindow.Text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.View2DItems;
using Xunit;

namespace PatternGenerator.Tests.PatternGeneratorEditor
{
    /// <summary>
    /// The pattern jobs as a user does them in the explorer and on the first two pages of the
    /// pattern editor.
    /// </summary>
    [Collection("WinForms")]
    public class PatternEditorTests : IDisposable
    {
        /// <summary>
        /// Built anew for every test from the fixture data set, which supplies the cells, box and
        /// pallet that the tests pick by ID or display text.
        /// </summary>
        readonly ProgramWindow host = new ProgramWindow(PatternFixture.CreateDataSet());

        /// <summary>
        /// Releases the host window after each test so that forms left open by one test cannot
        /// reach the next.
        /// </summary>
        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Returns null when no child of the cell group carries the ID, which the tests use to show
        /// a node has gone. SingleOrDefault throws if two children share the ID, and the cast
        /// throws for a child whose Tag is not a ProjectExplorerNodeInfo.
        /// </summary>
        static TreeNode PatternNode(TreeNode cellGroup, int patternId)
        {
            return cellGroup.Nodes.Cast<TreeNode>().SingleOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID == patternId);
        }

        /// <summary>
        /// Matches the item's ToString exactly as the combo box shows it. Single throws when no
        /// item or more than one matches, so a changed display format fails the test here rather
        /// than later.
        /// </summary>
        static void Choose(ComboBox comboBox, string text)
        {
            comboBox.SelectedItem = comboBox.Items.Cast<object>().Single(i => i.ToString() == text);
        }

        /// <summary>The box, the pallet and the cell's first stations chosen on the components page.</summary>
        static PatternComponentsEditor ChooseComponents(PatternEditor editor)
        {
            // The box and pallet are picked by display text, while both stations take index 0, the
            // first entry in each list.
            PatternComponentsEditor components = editor.patternComponentsEditor;
            Choose(ProgramWindow.Find<ComboBox>(components, "comboBoxBox"), "B1 - Box");
            Choose(ProgramWindow.Find<ComboBox>(components, "comboBoxPallet"), "P1 - Pallet");
            ProgramWindow.Find<ComboBox>(components, "comboBoxInfeedStation").SelectedIndex = 0;
            ProgramWindow.Find<ComboBox>(components, "comboBoxBuildStation").SelectedIndex = 0;
            return components;
        }

        [Fact]
        public void AddingAPatternNeedsGripperCellBoxAndPallet()
        {
            // A new data set holding only a GUID is written beside the fixture project, so the
            // project opened from it has no rows at all.
            PalletizationDataSet empty = new PalletizationDataSet();
            empty.GenerateGUID();
            empty.WriteXml(Path.Combine(host.Folder, "Empty.xml"));
            // The current project is closed first, answering No to the question the close raises,
            // and only then is the empty file opened.
            host.Click("closeProjectToolStripMenuItem", DialogResult.No);
            host.Open(Path.Combine(host.Folder, "Empty.xml"));

            // CreateNewPattern is called directly because the refusal comes as an exception. Cell,
            // box and pallet are missing as well, so getting exactly the gripper message shows
            // that the gripper is checked first.
            InvalidOperationException refused = Assert.Throws<InvalidOperationException>(() => host.Editor.CreateNewPattern(0));
            Assert.Equal(ProgramWindow.Text("PatternFileHelper_GripperNotDefined"), refused.Message);
        }

        [Fact]
        public void AddingAPatternInACellOpensItsEditorAndNode()
        {
            // The second cell is used so that the CellId in the helper shows the pattern went to
            // the cell asked for and not to a default one.
            PatternEditor editor = host.AddPattern(PatternFixture.OtherCellId);

            PatternFileHelper pattern = editor.PatternFileHelper;
            Assert.Equal(PatternFixture.OtherCellId, pattern.CellId);
            // The new node must sit under that cell's group, typed as a pattern file and labelled
            // with the pattern name.
            TreeNode node = PatternNode(host.CellGroup(PatternFixture.OtherCellId), pattern.patternInfo.PatternFileID);
            Assert.Equal(Globals.ProjectExplorerNodeType.PatternFile, ((ProjectExplorerNodeInfo)node.Tag).Type);
            Assert.Equal(pattern.patternInfo.PatternName, node.Text);
            // Tab page Names, not their Text, are compared in order with the four resource
            // strings: components, layers design, place sequencing and pallet build.
            Assert.Equal(new[] { "PatternGenerator_PatternComponents", "PatternGenerator_LayersDesign", "PatternGenerator_PlaceSequencing", "PatternGenerator_PalletBuild" }.Select(ProgramWindow.Text),
                         ProgramWindow.Tabs(editor).TabPages.Cast<TabPage>().Select(p => p.Name));
            Assert.Equal(pattern.patternInfo.PatternName, ProgramWindow.Find<TextBox>(editor, "textBoxPatternName").Text);
        }

        [Fact]
        public void MovingForwardThroughTheTabsValidatesEachEarlierStep()
        {
            PatternEditor editor = host.AddPattern(PatternFixture.CellId);
            TabControl tabs = ProgramWindow.Tabs(editor);

            // With no box chosen, asking for tab 1 raises a message, which is answered OK, and the
            // selection stays on tab 0.
            string message = Dialogs.Answer(DialogResult.OK, () => tabs.SelectedIndex = 1);
            Assert.Contains(ProgramWindow.Text("PatternFileHelper_BoxNotDefined"), message);
            Assert.Equal(0, tabs.SelectedIndex);

            // Once the components are chosen, the move to tab 1 passes with no message. Tab 2 is
            // then refused until a layer style exists, so each forward move checks the page before
            // it.
            ChooseComponents(editor);
            tabs.SelectedIndex = 1;
            Assert.Equal(1, tabs.SelectedIndex);
            message = Dialogs.Answer(DialogResult.OK, () => tabs.SelectedIndex = 2);
            Assert.Contains(ProgramWindow.Text("PatternFileHelper_LayerStyleMustBeDefined"), message);
            Assert.Equal(1, tabs.SelectedIndex);
        }

        [Fact]
        public void TheComponentsPageSetsThePattern()
        {
            // The second user-defined value is given a name before the pattern is added. That is
            // the set-up under which textBoxUserDefinedData2 below is expected to carry its text
            // into UserDefinedValue2.
            host.Manager.ProjectConfig.UserDefinedValueName2 = "Customer";
            PatternEditor editor = host.AddPattern(PatternFixture.CellId);
            PatternFileHelper pattern = editor.PatternFileHelper;
            // A fresh pattern has no box, so validation fails with the box message before any
            // choice is made.
            Assert.Equal(ProgramWindow.Text("PatternFileHelper_BoxNotDefined"), editor.patternComponentsEditor.ValidatePatternFileData().Message);

            PatternComponentsEditor components = ChooseComponents(editor);
            ProgramWindow.Find<CheckBox>(components, "checkBoxLabelsOut").Checked = false;
            ProgramWindow.Find<TextBox>(components, "textBoxPalletOverhang").Text = "25";
            ProgramWindow.Find<TextBox>(components, "textBoxInfeedStopperOffset").Text = "12.5";
            ProgramWindow.Find<TextBox>(components, "textBoxApproachVectorMagnitude").Text = "80";
            ProgramWindow.Find<TextBox>(components, "textBoxUserDefinedData2").Text = "ACME";
            // After UpdateData(true), the texts "25", "12.5" and "80" come back as the numbers 25,
            // 12.5 and 80. Both stations come back as ID 1, the entry at index 0.
            editor.UpdateData(true);

            Assert.Equal(new[] { PatternFixture.BoxId, PatternFixture.PalletId, 1, 1 }, new[] { pattern.BoxId, pattern.PalletId, pattern.InfeedStationId, pattern.BuildStationId });
            Assert.Equal(new[] { 25, 12.5, 80 }, new[] { pattern.patternInfo.PalletOverhang, pattern.patternInfo.InfeedStopperOffset, pattern.patternInfo.ApproachVectorMagnitude });
            Assert.Equal("ACME", pattern.patternInfo.UserDefinedValue2);
            Assert.True(editor.patternComponentsEditor.ValidatePatternFileData().Valid);

            // A box added to the project is offered once the page is shown again.
            host.Manager.AddNewPackage("B2", Globals.PackageType.Box, "Other box", 300, 200, 100, 5);
            // Adding the package only sets boxListChanged. The combo box holds the new box, listed
            // as code, dash and name, once UpdateData(false) has run.
            Assert.True(editor.patternComponentsEditor.boxListChanged);
            editor.UpdateData(false);
            Assert.Contains("B2 - Other box", ProgramWindow.Find<ComboBox>(components, "comboBoxBox").Items.Cast<object>().Select(i => i.ToString()));
        }

        [Fact]
        public void RenamingAndMovingAPatternUpdateTabAndTree()
        {
            PatternEditor editor = host.AddPattern(PatternFixture.CellId);
            // The ID is kept because the data row, the tree node and the tab are all looked up by
            // it after the name and the cell change.
            int patternId = editor.PatternFileID;
            int cellChanges = 0;
            // Counts cell-change events so the test can show that the move raises exactly one.
            host.EventAggregator.Subscribe<PatternCellChangedEvent>(e => cellChanges++);

            TextBox name = ProgramWindow.Find<TextBox>(editor, "textBoxPatternName");
            name.Text = "Mixed layers";
            editor.UpdateData(true);
            Assert.Equal("Mixed layers", host.Manager.DataSet.Pattern.FindByPatternFileID(patternId).Name);
            Assert.Equal("Mixed layers", PatternNode(host.CellGroup(PatternFixture.CellId), patternId).Text);
            // The tab text only has to start with the name, since it may carry more text after it.
            Assert.StartsWith("Mixed layers", ProgramWindow.Tabs(host.Editor).SelectedTab.Text);

            // The cell combo box lists cell rows by their ToString, so the other cell's row is
            // looked up to get that display text.
            Choose(ProgramWindow.Find<ComboBox>(editor, "comboBoxCell"), host.Manager.DataSet.Cell.FindByCellID(PatternFixture.OtherCellId).ToString());
            editor.UpdateData(true);
            Assert.Equal(1, cellChanges);
            Assert.Equal(PatternFixture.OtherCellId, host.Manager.DataSet.Pattern.FindByPatternFileID(patternId).CellID);
            // After the move the node has left the first cell's group, and a node with the new
            // name sits under the other cell.
            Assert.Null(PatternNode(host.CellGroup(PatternFixture.CellId), patternId));
            Assert.Equal("Mixed layers", PatternNode(host.CellGroup(PatternFixture.OtherCellId), patternId).Text);

            // Renamed while another pattern's tab is selected, only its own tab takes the name.
            host.AddPattern(PatternFixture.CellId);
            // The second pattern's tab is the selected one. Renaming the first pattern must leave
            // that tab's text alone and rename only the first pattern's tab, found by its ID.
            TabPage otherTab = ProgramWindow.Tabs(host.Editor).SelectedTab;
            string otherText = otherTab.Text;
            name.Text = "Two drops";
            editor.UpdateData(true);
            Assert.Equal(otherText, otherTab.Text);
            Assert.StartsWith("Two drops", host.Editor.FindPatternTabPageByID(patternId).Text);
        }

        [Fact]
        public void CopyingAPatternToAnotherCellMakesANewPatternThere()
        {
            PatternEditor source = host.AddPattern(PatternFixture.CellId);
            ChooseComponents(source);
            int sourceId = source.PatternFileID;

            // The copy command opens a ComboBoxForm. The callback picks index 1, the other cell,
            // before the dialog is closed with OK.
            Dialogs.Answer(DialogResult.OK, () => host.TreeMenu(PatternNode(host.CellGroup(PatternFixture.CellId), sourceId), "TreeNodeContextMenu_CopyPatternToCellClick"),
                dialog => ((PatternGenerator.WinformExtensions.ComboBoxForm)dialog).ComboBox.SelectedIndex = 1);

            // The copy opens as the newest editor, with a new ID, the target cell and the source's
            // box.
            PatternEditor copy = host.NewestPatternEditor();
            Assert.NotEqual(sourceId, copy.PatternFileID);
            Assert.Equal(PatternFixture.OtherCellId, copy.PatternFileHelper.CellId);
            Assert.Equal(PatternFixture.BoxId, copy.PatternFileHelper.BoxId);
            Assert.NotNull(PatternNode(host.CellGroup(PatternFixture.OtherCellId), copy.PatternFileID));
        }

        [Fact]
        public void DeletingAPatternRemovesRowNodeAndTabAndItsFileOnTheNextSave()
        {
            // The folder is given a trailing separator because the pattern file path is built here
            // by appending the ID and ".xml" straight to it.
            string folder = Directory.CreateDirectory(Path.Combine(host.Folder, "Patterns")).FullName + Path.DirectorySeparatorChar;
            host.Editor.PatternsDirectory = folder;
            PatternEditor editor = host.AddPattern(PatternFixture.CellId);
            ChooseComponents(editor);
            int patternId = editor.PatternFileID;
            // The file is written by hand so that its removal on the later save can be seen.
            File.WriteAllText(folder + patternId + ".xml", "saved before");

            // Yes to the question; closing the tab of the edited pattern asks nothing more.
            host.Dialogs.ExpectMessage("Yes");
            host.TreeMenu(PatternNode(host.CellGroup(PatternFixture.CellId), patternId), "TreeNodeContextMenu_RemovePatternClick");

            // The data row, tree node and editor tab go at once, but the file stays on disk until
            // SaveAllPatternFiles runs.
            Assert.Null(host.Manager.DataSet.Pattern.FindByPatternFileID(patternId));
            Assert.Null(PatternNode(host.CellGroup(PatternFixture.CellId), patternId));
            Assert.Null(host.Editor.FindPatternEditorControlByID(patternId));
            Assert.True(File.Exists(folder + patternId + ".xml"));
            host.Editor.SaveAllPatternFiles();
            Assert.False(File.Exists(folder + patternId + ".xml"));
        }
    }
}
