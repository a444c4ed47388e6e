using System;
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using Xunit;

namespace PatternGenerator.Tests.ImportExport
{
    /// <summary>
    /// Project > Import > Pattern > Cape (CRF) / Tops, and "Import pattern" on a cell's group under
    /// Patterns: after the file dialog the main form parses the file, has the editor import it
    /// and adds the pattern's node, which opens its editor. The fixture's project has the box
    /// "Box" 400 x 300 x 200, 10 kg and the pallet "Pallet" 1200 x 800 x 150, 25 kg.
    /// </summary>
    [Collection("WinForms")]
    public class PatternImportTests : IDisposable
    {
        readonly ProgramWindow host = new ProgramWindow(PatternFixture.CreateDataSet());

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Chooses the file, answers the question to import packages with OK, then types the
        /// product IDs; returns the dialogs' texts and the package names shown.
        /// </summary>
        static string AddPackages(Action import, string file, string boxId, string palletId)
        {
            string names = string.Empty;
            return Dialogs.Answer(DialogResult.OK, import, dialog =>
            {
                Dialogs.ChooseFile(file)(dialog);
                if (dialog is PackagesImport)
                {
                    TextBox palletName = ProgramWindow.Find<TextBox>(dialog, "palletNameTextBox");
                    names = ProgramWindow.Find<TextBox>(dialog, "boxNameTextBox").Text + "/" + palletName.Text;
                    // The fields shown lie above the buttons, inside the dialog.
                    Control ok = ProgramWindow.Find<Button>(dialog, "okButton");
                    names += palletName.Bottom < ok.Top && ok.Bottom < dialog.ClientSize.Height ? string.Empty : " overlapped";
                    ProgramWindow.Find<TextBox>(dialog, "boxIDTextBox").Text = boxId;
                    ProgramWindow.Find<TextBox>(dialog, "palletIDTextBox").Text = palletId;
                }
            }) + names;
        }

        /// <summary>The pattern's box layer styles, each as its packages' X, Y and orientation.</summary>
        static double[][][] Layers(PatternFileHelper pattern)
        {
            return pattern.listOfLayerStyles.Where(pattern.IsBoxOrBagLayerStyle)
                          .Select(ls => pattern.GetLayerStyleCanvas(ls.LayerStyleIndex).Select(p => new[] { p.X, p.Y, p.Orientation }).ToArray()).ToArray();
        }

        static readonly double[][][] TwoLayers =
        {
            new[] { new[] { 200.0, 150, 0 }, new[] { 600.0, 150, 0 } },
            new[] { new[] { 150.0, 200, 90 }, new[] { 450.0, 200, 90 } }
        };

        void AssertOpened(PatternFileHelper pattern, int cellId)
        {
            Assert.Equal(cellId, pattern.CellId);
            TreeNode node = host.CellGroup(cellId).Nodes.Cast<TreeNode>().Single(n => ((ProjectExplorerNodeInfo)n.Tag).ID == pattern.patternInfo.PatternFileID);
            Assert.Same(node, host.Tree.SelectedNode);
            Assert.Same(pattern, host.Editor.FindPatternEditorControlByID(pattern.patternInfo.PatternFileID).PatternFileHelper);
            Assert.Equal(TwoLayers, Layers(pattern));
        }

        [Fact]
        public void CapeImportMatchesTheBoxAddsTheMissingPalletAndOpensThePattern()
        {
            string dialogs = AddPackages(() => host.TreeMenu(host.CellGroup(PatternFixture.OtherCellId), "TreeNodeContextMenu_ImportCapePatternClick"), PatternFixture.DataFile("TwoLayers.crf"), "", "P2");

            Assert.Contains(ProgramWindow.Text("PatternGenerator_ImportPackagesQuestion"), dialogs);
            Assert.EndsWith("\nBox/Pallet A", dialogs);
            PalletizationDataSet.PackageRow pallet = host.Manager.DataSet.Package.Single(p => p.ProductID == "P2");
            Assert.Equal(new object[] { "Pallet A", 1200.0, 800.0, 150.0, 25.0 }, new object[] { pallet.Name, pallet.LengthX, pallet.WidthY, pallet.HeightZ, pallet.Weight });
            Assert.Equal(3, host.Manager.DataSet.Package.Count);
            PatternFileHelper pattern = host.Editor.GetPatternFileHelper(host.Manager.DataSet.Pattern.Single().PatternFileID);
            Assert.Equal(new[] { PatternFixture.BoxId, pallet.PackageID }, new[] { pattern.BoxId, pattern.PalletId });
            Assert.Equal(new[] { 1500.0, 400 }, new[] { pattern.patternInfo.MaxBuildHeight, pattern.patternInfo.MaxBuildWeight });
            AssertOpened(pattern, PatternFixture.OtherCellId);
        }

        [Fact]
        public void CapeImportOfAFileThatIsNotCapeGivesItsMessage()
        {
            string dialogs = host.Click("capeCRFToolStripMenuItem", DialogResult.OK, Dialogs.ChooseFile(PatternFixture.DataFile("TwoLayers.txt")));
            Assert.Contains(":" + ProgramWindow.Text("PatternGenerator_InvalidFileFormat") + "\n", dialogs);
            Assert.Empty(host.Manager.DataSet.Pattern);
        }

        [Fact]
        public void TopsImportFromTheMenuAddsTheMissingPackagesAndEveryLayer()
        {
            AddPackages(host.Field<ToolStripItem>("topsToolStripMenuItem").PerformClick, PatternFixture.DataFile("TwoLayers.txt"), "B2", "P2");
            PatternFileHelper pattern = host.Editor.GetPatternFileHelper(host.Manager.DataSet.Pattern.Single().PatternFileID);

            PalletizationDataSet.PackageRow box = host.Manager.DataSet.Package.Single(p => p.ProductID == "B2");
            PalletizationDataSet.PackageRow pallet = host.Manager.DataSet.Package.Single(p => p.ProductID == "P2");
            Assert.Equal(new object[] { "BOX1", 400.0, 300.0, 200.0, "PAL1", 1200.0, 800.0, 150.0 },
                         new object[] { box.Name, box.LengthX, box.WidthY, box.HeightZ, pallet.Name, pallet.LengthX, pallet.WidthY, pallet.HeightZ });
            // The file gives no weight; the speeds are full, as for every other new package.
            Assert.All(new[] { box, pallet }, p => Assert.Equal(new[] { 0.0, 100, 100 }, new[] { p.Weight, p.Acceleration, p.Velocity }));
            Assert.Equal(new[] { box.PackageID, pallet.PackageID }, new[] { pattern.BoxId, pattern.PalletId });
            AssertOpened(pattern, PatternFixture.CellId);
        }

        [Fact]
        public void DecliningToImportThePackagesAddsNoPattern()
        {
            host.Click("topsToolStripMenuItem", DialogResult.Cancel, Dialogs.ChooseFile(PatternFixture.DataFile("TwoLayers.txt")));

            Assert.Empty(host.Manager.DataSet.Pattern);
            Assert.Empty(host.CellGroup(PatternFixture.CellId).Nodes);
        }
    }
}
