/*
 * Saves a project opened in the main window, deletes a pattern and saves again, then closes and
 * reopens the project. It checks that the setting, the data rows, the explorer's pattern nodes and
 * the pattern's content come back as they were saved. The constructor writes a "Demo" project
 * through the host window and opens it. The test edits through the UI, then calls Save, which
 * repeats SaveProject's steps after the key check in their order. The helpers build pattern file
 * paths, pick the explorer's pattern nodes and reduce a pattern to a comparable shape.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using Xunit;

namespace PatternGenerator.Tests.SaveAndGenerate
{
    /// <summary>
    /// Saving a project opened in the program, behind the key check: the steps SaveProject takes
    /// once the key is found, on the main form's own manager and editors.
    /// </summary>
    public sealed class SaveProjectTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own window and
        /// project, which Dispose closes.
        /// </summary>
        readonly ProgramWindow host = new ProgramWindow();
        readonly string projectFile;
        readonly PatternFileHelper written;
        readonly int patternId;

        public SaveProjectTests()
        {
            // WriteProject returns the project file's path and hands back, through out, the
            // pattern it wrote, kept here to compare with the reopened pattern.
            projectFile = host.WriteProject("Demo", out written);
            patternId = written.patternInfo.PatternFileID;
            host.Open(projectFile);
        }

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>What SaveProject does after the key check, for the project's own file.</summary>
        void Save()
        {
            // The settings go into the data set before WriteXml; in the other order the file would
            // carry the old settings.
            host.Manager.SetProjectConfigToDataSet();
            host.Manager.DataSet.WriteXml(projectFile);
            // Pattern files go to the Demo folder next to the project, the same folder PatternFile
            // looks in.
            host.Editor.PatternsDirectory = Path.Combine(host.Folder, "Demo") + "\\";
            host.Editor.UpdatePatternsData();
            host.Editor.SaveAllPatternFiles();
            // Marking the editors as saved comes after the files are written, and it is what
            // clears the "*" on the tab titles that the test checks.
            host.Editor.SetPatternEditorsAsSaved();
        }

        string PatternFile(int id)
        {
            // For id 3 this gives <Folder>/Demo/3.xml.
            return Path.Combine(host.Folder, "Demo", id + ".xml");
        }

        IEnumerable<TreeNode> PatternNodes()
        {
            // The cast expects every explorer node to carry a ProjectExplorerNodeInfo tag; only
            // pattern file nodes are kept.
            return host.Nodes.Where(n => ((ProjectExplorerNodeInfo)n.Tag).Type == Globals.ProjectExplorerNodeType.PatternFile);
        }

        static IEnumerable<string> Shape(PatternFileHelper pattern)
        {
            // Each layer style becomes "index:N boxes, cycles a,b", with one placement count per
            // cycle, followed by one "layer of i" per layer. For example, style 1 with two boxes
            // and one cycle of 2 placements gives "1:2 boxes, cycles 2". Comparing the sequences
            // checks their order as well.
            return pattern.listOfLayerStyles.Select(ls => ls.LayerStyleIndex + ":" + ls.Canvas.ListOfPackages.Count + " boxes, cycles " + string.Join(",", ls.Cycles.Select(c => c.PlacementInformation.Placements.Count)))
                          .Concat(pattern.listOfLayers.Select(l => "layer of " + l.LayerStyleIndex));
        }

        [Fact]
        public void SavingWritesTheProjectAndEveryPatternAndTheProjectOpensAgainTheSame()
        {
            // A setting, a value typed on the open pattern's page, and a new pattern.
            host.Config.UserDefinedValueName1 = "Customer";
            PatternEditor editor = host.Editor.ShowSelectedPatternEditor(patternId);
            ProgramWindow.Find<TextBox>(editor.patternComponentsEditor, "textBoxPalletOverhang").Text = "25";
            // The new pattern takes the highest PatternFileID, which the next line reads back.
            host.Click("addPatternToolStripMenuItem", DialogResult.OK);
            int added = host.Manager.DataSet.Pattern.Max(p => p.PatternFileID);
            // Kept to compare rows after reopening, and to show that reopening loads a new data
            // set instead of keeping this one.
            PalletizationDataSet before = host.Manager.DataSet;

            Save();
            Assert.True(File.Exists(PatternFile(added)));
            Assert.True(editor.IsSaved);
            Assert.DoesNotContain(ProgramWindow.Tabs(host.Editor).TabPages.Cast<TabPage>(), page => page.Text.Contains("*"));

            // The new pattern deleted: its file goes with the next save.
            Dialogs.Answer(DialogResult.Yes, () => host.TreeMenu(host.PatternNode(added), "TreeNodeContextMenu_RemovePatternClick"));
            Save();
            Assert.False(File.Exists(PatternFile(added)));

            // The setting is cleared after closing, so the later check on "Customer" can only pass
            // if reopening reads it from the saved file.
            host.Click("closeProjectToolStripMenuItem", DialogResult.No);
            host.Config.UserDefinedValueName1 = string.Empty;
            host.Open(projectFile);
            PalletizationDataSet after = host.Manager.DataSet;
            Assert.NotSame(before, after);
            Assert.Equal("Customer", host.Config.UserDefinedValueName1);
            Assert.Equal(before.Package.Select(p => p.ProductID), after.Package.Select(p => p.ProductID));
            Assert.Equal(before.Gripper.Select(g => g.GripperID), after.Gripper.Select(g => g.GripperID));
            Assert.Equal(before.Cell.Select(c => c.CellID + " " + c.Name), after.Cell.Select(c => c.CellID + " " + c.Name));
            // Only the first pattern's node remains; the deleted one is gone from the reopened
            // project.
            Assert.Equal(new[] { written.patternInfo.PatternName }, PatternNodes().Select(n => n.Text));
            PatternFileHelper reopened = host.Editor.ShowSelectedPatternEditor(patternId).PatternFileHelper;
            // The overhang typed before the first save is read back from the pattern file.
            Assert.Equal(25, reopened.patternInfo.PalletOverhang);
            Assert.Equal(Shape(written), Shape(reopened));
        }
    }
}
