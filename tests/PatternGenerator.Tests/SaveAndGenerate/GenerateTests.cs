/*
 * Tests of generating a pattern's output file, over a project written by WriteProject and opened
 * through File, Open, with the config's output directory set to an empty "out" folder in the
 * test's folder. Most facts call the editor's GeneratePatternFile through Generate, with Dialogs
 * answering each window with one result, and check the returned path, the window texts and what
 * lands under "out". The post-processor and the folder opener are stood in for by Recorder, a
 * shell script that writes its first argument to a file beside itself, and read back through
 * Recorded, which waits for that file. These need /bin/sh and chmod.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace PatternGenerator.Tests.SaveAndGenerate
{
    /// <summary>
    /// Generating the robot's file of a finished pattern of a project opened in the program, and
    /// opening its folder. From the explorer the key check refuses it; behind the check the
    /// editor's GeneratePatternFile does the work, as the main form calls it.
    /// </summary>
    public sealed class GenerateTests : IDisposable
    {
        readonly ProgramWindow host = new ProgramWindow();
        readonly PatternFileHelper written;
        readonly int patternId;
        readonly string output;
        readonly string outputName;

        public GenerateTests()
        {
            host.Open(host.WriteProject("Demo", out written));
            patternId = written.patternInfo.PatternFileID;
            // Box product, pattern ID, cell ID and build station, joined by commas: were the
            // pattern ID 3 and the cell 2, the name would be "B1,3,2,1".
            outputName = "B1," + written.patternInfo.PatternID + "," + PatternFixture.CellId + ",1";
            output = Path.Combine(host.Folder, "out");
            Directory.CreateDirectory(output);
            // Set on the program's config after opening, so generation writes here.
            host.Config.PatternsOutputDirectory = output;
        }

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>Runs the command in the test's folder and waits for it.</summary>
        void Run(string command, string arguments)
        {
            // Started directly, not through the shell, and waited for, so chmod has finished
            // before the script is run.
            using (Process process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, WorkingDirectory = host.Folder }))
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Writes a program in the folder, bin/&lt;name&gt;, that keeps the argument it is started
        /// with in bin/&lt;name&gt;.out.
        /// </summary>
        string Recorder(string name)
        {
            string program = Path.Combine(host.Folder, "bin", name);
            Directory.CreateDirectory(Path.GetDirectoryName(program));
            // The argument goes to a temporary file that is then renamed, so the .out file appears
            // only complete; printf '%s' adds no newline, so the text equals a path.
            File.WriteAllText(program, "#!/bin/sh\nprintf '%s' \"$1\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.out\"\n");
            Run("chmod", "+x " + program);
            return program;
        }

        /// <summary>The argument the recorder was started with, once it has run.</summary>
        static string Recorded(string program)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            // The recorder runs in its own process and may finish after the call returns; polled
            // every 50 ms for up to 20 s, after which the read throws and fails the test.
            while (!File.Exists(program + ".out") && stopwatch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Thread.Sleep(50);
            }
            return File.ReadAllText(program + ".out");
        }

        string Generate(DialogResult answer, int id, out string texts)
        {
            string file = null;
            // The path is caught in the lambda because Answer returns the window texts.
            texts = Dialogs.Answer(answer, () => file = host.Editor.GeneratePatternFile(id));
            return file;
        }

        [Fact]
        public void GeneratingFromTheExplorerWithoutTheKeyShowsTheKeyMessageAndWritesNothing()
        {
            // Through the explorer's menu the key check runs first and refuses.
            string texts = Dialogs.Answer(DialogResult.OK, () => host.TreeMenu(host.PatternNode(patternId), "TreeNodeContextMenu_GeneratePatternClick"));
            Assert.Contains(ProgramWindow.Text("PatternGenerator_HardKeyError"), texts);
            Assert.Empty(Directory.GetFileSystemEntries(output));
        }

        [Fact]
        public void GeneratingWritesThePatternsFileAndImagesAndRunsThePostProcessor()
        {
            host.Config.Output2DViewFiles = true;
            host.Config.Output3DViewFile = true;
            host.Config.RunPostProcessorAfterPatternGeneration = true;
            host.Config.PostProcessorFilePath = Recorder("post");
            // A value typed on the components page, not yet taken by the pattern.
            PatternEditor editor = host.Editor.ShowSelectedPatternEditor(patternId);
            ProgramWindow.Find<TextBox>(editor.patternComponentsEditor, "textBoxPalletOverhang").Text = "25";

            string texts;
            string file = Generate(DialogResult.OK, patternId, out texts);

            // Project and cell subfolders are made under the output folder unless the config turns
            // them off.
            Assert.Equal(Path.Combine(output, "Demo", "Cell" + PatternFixture.CellId, outputName + ".xml"), file);
            Assert.Contains(string.Format(ProgramWindow.Text("PatternGenerator_PatternGeneratedSuccessfully"), outputName), texts);
            object read = new XmlPatternFile();
            XmlSerializerTool.DeserializeXmlFileToObject(file, ref read);
            XmlPatternFile pattern = (XmlPatternFile)read;
            // The overhang typed but not yet taken is in the file, as 25.0, and build station 1
            // matches the name's last part.
            Assert.Equal(new object[] { "B1", PatternFixture.CellId, 1, 25.0 }, new object[] { pattern.PatternInfo.ProductID, pattern.PatternInfo.CellID, pattern.PatternInfo.BuildStationID, pattern.PatternInfo.PalletOverhang });
            Assert.Equal(new[] { "B1", "P1" }, pattern.PackagesInfo.Packages.Select(p => p.ProductID));
            LayerStyle boxes = pattern.LayerStylesInfo.LayerStyles.Single(ls => ls.PackageIndex == 1);
            Assert.Equal(new[] { 2 }, boxes.Cycles.Single().PlacementInformation.Placements.Select(p => p.Packages.Count));
            Assert.Equal(new[] { boxes.LayerStyleIndex }, pattern.BuildInfo.Layers.Select(l => l.LayerStyleIndex));

            string folder = Path.GetDirectoryName(file);
            // Sorted ordinally: the 3D image, the XML file, then the box layer style's 2D image,
            // numbered from 1 by its place in the list.
            Assert.Equal(new[] { outputName + ".png", outputName + ".xml", outputName + "_LS" + (pattern.LayerStylesInfo.LayerStyles.IndexOf(boxes) + 1) + ".png" },
                         Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            // The post-processor got the generated file's full path as its argument.
            Assert.Equal(file, Recorded(host.Config.PostProcessorFilePath));
            // The pattern carries the name of its output and is saved with the value typed.
            Assert.Equal(written.patternInfo.PatternName + " (" + outputName + ")", host.Manager.DataSet.Pattern.FindByPatternFileID(patternId).Name);
            Assert.True(editor.IsSaved);
            Assert.Contains("<PalletOverhang>25</PalletOverhang>", File.ReadAllText(Path.Combine(host.Folder, "Demo", patternId + ".xml")));
        }

        [Fact]
        public void GeneratingAgainAsksBeforeOverwriting()
        {
            string texts;
            string file = Generate(DialogResult.OK, patternId, out texts);
            File.WriteAllText(file, "before");

            // No to the overwrite warning gives an empty path and leaves the file as it was.
            Assert.Equal(string.Empty, Generate(DialogResult.No, patternId, out texts));
            Assert.Contains(string.Format(ProgramWindow.Text("PatternGenerator_PatternAlreadyExistsWarning"), outputName), texts);
            Assert.Equal("before", File.ReadAllText(file));

            // Yes writes it again, so the file is XML once more.
            Assert.Equal(file, Generate(DialogResult.Yes, patternId, out texts));
            Assert.StartsWith("<?xml", File.ReadAllText(file));
        }

        [Fact]
        public void AWarningAsksAndAnInvalidPatternIsReportedAndNeitherWrites()
        {
            // The cell gets a pallet dispenser, and the pattern another pallet, chosen on its
            // components page, that no dispenser of the pattern holds.
            host.Manager.UpdateCellStations(PatternFixture.CellId, 1, 1, 1, 0);
            host.Manager.AddNewPackage("P2", Globals.PackageType.Pallet, "Other pallet", 1200, 800, 150, 25);
            PatternEditor editor = host.Editor.ShowSelectedPatternEditor(patternId);
            ComboBox pallets = ProgramWindow.Find<ComboBox>(editor.patternComponentsEditor, "comboBoxPallet");
            pallets.SelectedItem = pallets.Items.Cast<object>().Single(i => i.ToString() == "P2 - Other pallet");
            string texts;
            // No to the dispenser warning stops generation with an empty path.
            Assert.Equal(string.Empty, Generate(DialogResult.No, patternId, out texts));
            Assert.Contains(ProgramWindow.Text("PatternFileHelper_PalletDispenserNotDefinedWarning"), texts);

            // A new pattern has no box yet.
            host.Click("addPatternToolStripMenuItem", DialogResult.OK);
            // The newest pattern has the highest file ID; OK dismisses the error.
            Assert.Equal(string.Empty, Generate(DialogResult.OK, host.Manager.DataSet.Pattern.Max(p => p.PatternFileID), out texts));
            Assert.Contains(ProgramWindow.Text("PatternFileHelper_BoxNotDefined"), texts);
            // Nothing was written for either pattern, in any subfolder.
            Assert.Empty(Directory.GetFiles(output, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void OpeningTheOutputFolderStartsExplorerOnTheFolderOfTheFiles()
        {
            // The generated file then lies directly in the output folder.
            host.Config.CreateProjectAndCellSubdirectories = false;
            string texts;
            string file = Generate(DialogResult.OK, patternId, out texts);
            // Explorer is the Windows file browser; here a program of that name keeps its argument.
            string explorer = Recorder("Explorer");
            string path = Environment.GetEnvironmentVariable("PATH");
            // The recorder's folder goes first in PATH, so a program named Explorer is found
            // there; the finally block restores PATH for the tests after this one.
            Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(explorer) + Path.PathSeparator + path);
            try
            {
                host.TreeMenu(host.PatternNode(patternId), "TreeNodeContextMenu_OpenPatternFileLocationClick");
                Assert.Equal(Path.GetDirectoryName(file), Recorded(explorer));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
