/*
 * Runs the main window's own jobs end to end through ProgramWindow, and each test builds its own
 * window in a using block so it is disposed when the test ends. Private fields are read by name
 * through program.Field, and menu commands are run by item name through program.Click. The text of
 * each message box shown is collected and compared with resource strings, and an empty string
 * means no message was shown. Where the window offers no public way in, the tests call non-public
 * methods by reflection. Settings written by the options dialog and by the installer are read back
 * from the config file with Setting.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.WinformExtensions;
using Xunit;
using Editor = PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;
using NodeType = PatternGenerator.PatternFileManager.Globals.ProjectExplorerNodeType;

namespace PatternGenerator.Tests.Program
{
    /// <summary>
    /// The program's own jobs, done as a user does them in the main window: start, projects,
    /// explorer, options, help, the installer's language and the editors opened from the explorer.
    /// </summary>
    [Collection("WinForms")]
    public class ProgramTests
    {
        /// <summary>
        /// The file is loaded again on every call, so it shows what was last saved. Single throws
        /// if the key is missing or appears twice.
        /// </summary>
        static string Setting(string configFile, string key)
        {
            return XDocument.Load(configFile).Descendants("add").Single(a => (string)a.Attribute("key") == key).Attribute("value").Value;
        }

        /// <summary>
        /// A closed project means an empty opened-file path, the bare title, an empty explorer,
        /// only File, View, Tools and Help visible in that order, and Save disabled.
        /// </summary>
        static void AssertNoProjectOpen(ProgramWindow program)
        {
            Assert.Equal(string.Empty, program.Field<ProjectConfiguration>("projectConfig").OpenedProjectFile);
            Assert.Equal(ProgramWindow.Text("PatternGenerator_PalletSolver"), program.Form.Text);
            Assert.Empty(program.Nodes);
            Assert.Equal(new[] { "fileToolStripMenuItem", "menuView", "toolsToolStripMenuItem1", "helpToolStripMenuItem" },
                         program.Field<MenuStrip>("menuStrip").Items.Cast<ToolStripItem>().Where(i => i.Visible).Select(i => i.Name));
            Assert.False(program.Field<ToolStripMenuItem>("saveProjectToolStripMenuItem").Enabled);
        }

        [Fact]
        public void StartOpensTheMainWindowWithTheExplorerAndWarnsOnceOfTheMissingKey()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                // The missing hardware key gives exactly one line: caption, colon, text and
                // newline. A second warning would add a second line and fail the equality.
                Assert.Equal(ProgramWindow.Text("PatternGenerator_ApplicationWarning") + ":" + ProgramWindow.Text("PatternGenerator_HardKeyWarning") + "\n", program.StartMessages);
                AssertNoProjectOpen(program);
                Assert.True(program.Field<Panel>("panelLeft").Visible);
                Assert.True(program.Tree.Visible);
            }
        }

        [Fact]
        public void NewProjectWritesItsFileAndPatternFolderAndASecondIsRefused()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                program.NewProject("Plant");

                // The project file is checked only by its root element, which must carry the data
                // set's name.
                Assert.Equal("PalletizationDataSet", XDocument.Load(Path.Combine(program.Folder, "Plant.xml")).Root.Name.LocalName);
                Assert.True(Directory.Exists(Path.Combine(program.Folder, "Plant")));
                // A new project shows exactly these nine nodes, in this order.
                Assert.Equal(new[] { "Plant", "Packages", "Boxes", "Bags", "Pallets", "Slipsheets", "Grippers", "Cells", "Patterns" }, program.Nodes.Select(n => n.Text));
                Assert.Equal(ProgramWindow.Text("PatternGenerator_PalletSolver") + " - Plant", program.Form.Text);
                Assert.True(program.Field<ToolStripMenuItem>("projectToolStripMenuItem").Visible);
                Assert.False(program.Field<ToolStripMenuItem>("newProjectToolStripMenuItem").Enabled);

                // CreateNewProject is non-public, so it is invoked by reflection to reach the
                // refusal that the disabled menu item would otherwise block. The message has an
                // empty caption, and the first project stays open.
                string refused = Dialogs.Answer(DialogResult.OK, () => typeof(PatternGeneratorForm).GetMethod("CreateNewProject", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(program.Form, null));
                Assert.Equal(":" + ProgramWindow.Text("PatternGenerator_ProjectOpenedError") + "\n", refused);
                Assert.Equal(Path.Combine(program.Folder, "Plant.xml"), program.Field<ProjectConfiguration>("projectConfig").OpenedProjectFile);
            }
        }

        [Fact]
        public void OpenProjectShowsItsCellsAndPatterns()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                // WriteProject returns the path of the project it wrote, which Open then loads;
                // the out value is not needed here.
                program.Open(program.WriteProject("Plant", out _));

                Assert.Equal(ProgramWindow.Text("PatternGenerator_PalletSolver") + " - Plant", program.Form.Text);
                PalletizationDataSet dataSet = program.Field<Manager>("patternFileManager").DataSet;
                // Each cell node reads "Cell", its ID, a dash and its name, in the data set's row
                // order.
                Assert.Equal(dataSet.Cell.Select(c => "Cell " + c.CellID + " - " + c.Name),
                             program.Nodes.Where(n => ((ProjectExplorerNodeInfo)n.Tag).Type == NodeType.Cell).Select(n => n.Text));
                TreeNode pattern = program.Node(NodeType.PatternFile);
                Assert.Equal(dataSet.Pattern.Single().Name, pattern.Text);
                // The single pattern hangs under the cell node, compared by text.
                Assert.Equal(program.Node(NodeType.Cell).Text, pattern.Parent.Text);
            }
        }

        [Fact]
        public void OpeningAFileThatIsNotAProjectGivesTheInvalidFormatMessage()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                string text = Path.Combine(program.Folder, "notes.xml");
                // Two kinds of bad input: text that is not XML at all, and well-formed XML with a
                // foreign root. Both must give the invalid-format message and leave no project
                // open.
                File.WriteAllText(text, "not a project");
                string otherXml = Path.Combine(program.Folder, "shopping.xml");
                File.WriteAllText(otherXml, "<?xml version=\"1.0\"?><shopping><item>milk</item></shopping>");

                foreach (string file in new[] { text, otherXml })
                {
                    Assert.Contains(":" + ProgramWindow.Text("PatternGenerator_InvalidFileFormat"), program.Open(file));
                    AssertNoProjectOpen(program);
                }
            }
        }

        [Fact]
        public void CloseProjectThenExit()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                program.NewProject("Plant");

                // Closing and exiting raise no message box, so both return an empty string.
                Assert.Equal(string.Empty, program.Click("closeProjectToolStripMenuItem"));
                AssertNoProjectOpen(program);

                Assert.Equal(string.Empty, program.Click("exitToolStripMenuItem"));
                Assert.True(program.Form.IsDisposed);
            }
        }

        [Fact]
        public void TheExplorerClosedByItsButtonComesBackFromTheViewMenu()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                Panel explorer = program.Field<Panel>("panelLeft");
                program.Field<Button>("projectExplorerCloseButton").PerformClick();
                Assert.False(explorer.Visible);

                // The View menu's explorer item is triggered by invoking its protected OnMouseUp
                // with a left-button event, as a real mouse release would.
                typeof(ToolStripItem).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(program.Field<ToolStripMenuItem>("explorerToolStripMenuItem"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Assert.True(explorer.Visible);
            }
        }

        [Fact]
        public void OptionsWritesTheOutputDirectoryUnitsAndImageSizeToTheConfig()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                string output = Directory.CreateDirectory(Path.Combine(program.Folder, "Output")).FullName;

                // The callback fills the dialog and presses OK itself. Units index 1 is saved as
                // "Inch" and also switches Precision's current unit to inches at once.
                program.Click("optionsToolStripMenuItem", DialogResult.OK, dialog =>
                {
                    ProgramWindow.Find<TextBox>(dialog, "patternsOutputTextBox").Text = output;
                    ProgramWindow.Find<ComboBox>(dialog, "dimensionsComboBox").SelectedIndex = 1;
                    ProgramWindow.Find<NumericUpDown>(dialog, "outputImageWidthNumericUpDown").Value = 640;
                    ProgramWindow.Find<Button>(dialog, "okButton").PerformClick();
                });

                Assert.Equal(output, Setting(program.ConfigFile, "PatternsOutputDirectory"));
                Assert.Equal("Inch", Setting(program.ConfigFile, "Dimensions"));
                Assert.Equal("640", Setting(program.ConfigFile, "OutputImageWidth"));
                Assert.Equal(Precision.DisplayUnits.Inches, Precision.GetCurrentUnit());
            }
        }

        [Fact]
        public void OptionsNamesAnEmptyUserDataNameAndRefusesOtherCharacters()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                program.NewProject("Project");
                // Holds the dialog's result just after OK is pressed; None means the dialog
                // refused to close.
                DialogResult closing = DialogResult.None;
                // Builds a callback that sets an integer-typed user-data name and presses OK. It
                // skips any other dialog the click shows.
                Func<string, Action<Form>> named = name => dialog =>
                {
                    if (!(dialog is OptionsForm))
                    {
                        return;
                    }
                    ProgramWindow.Find<ComboBox>(dialog, "UserDefinedDataType1ComboBox").Text = ProgramWindow.Text("OptionsForm_UserDefinedData_Type_Integer");
                    ProgramWindow.Find<TextBox>(dialog, "UserDefinedDataName1TextBox").Text = name;
                    ProgramWindow.Find<Button>(dialog, "okButton").PerformClick();
                    closing = dialog.DialogResult;
                };

                // A refused name keeps the dialog open; the user then cancels it.
                Assert.Contains(string.Format(ProgramWindow.Text("OptionsForm_UserDefinedData_CannotBeEmpty"), "User Data 1") + "\n",
                                program.Click("optionsToolStripMenuItem", DialogResult.Cancel, named("")));
                // The empty-name message is formatted with the label "User Data 1", and the result
                // stays None because OK was refused.
                Assert.Equal(DialogResult.None, closing);
                // "@" and "#" give the invalid-data-type message instead of the empty-name one.
                Assert.Contains(ProgramWindow.Text("OptionsForm_UserDefinedData_InvalidDataType") + "\n",
                                program.Click("optionsToolStripMenuItem", DialogResult.Cancel, named("Lot@No#1")));
                Assert.Equal(DialogResult.None, closing);
                // Spaces and a hyphen are accepted: no invalid-type message appears, and OK closes
                // the dialog.
                Assert.DoesNotContain(ProgramWindow.Text("OptionsForm_UserDefinedData_InvalidDataType"),
                                      program.Click("optionsToolStripMenuItem", DialogResult.OK, named("Lot No-1")));
                Assert.Equal(DialogResult.OK, closing);
            }
        }

        [Fact]
        public void AboutShowsNoHardwareKeyWithoutAKey()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                string hardwareKey = null;
                program.Click("aboutToolStripMenuItem", DialogResult.OK, dialog => hardwareKey = ProgramWindow.Find<Label>(dialog, "hardwareKeyLabel").Text);

                // Without a key the label holds only its caption text, with no key ID added after
                // it.
                Assert.Equal(ProgramWindow.Text("AboutForm_HardwareKeyID"), hardwareKey);
            }
        }

        [Fact]
        public void TheUserGuideInTheWorkingDirectoryIsHandedToTheSystem()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                // The working directory belongs to the whole process, so it is restored in finally
                // to avoid leaking into later tests.
                string directory = Environment.CurrentDirectory;
                try
                {
                    // Mono hands a document to the system by running it. With no opener for PDF
                    // files here, the system refuses the guide it found, and the program says so.
                    string notFound = program.Form.Text + ":" + new Win32Exception(2).Message + "\n";
                    // From the test folder no guide is found, so the message is error 2's text
                    // under the window title. From the base directory a different message comes
                    // back under the same title.
                    Environment.CurrentDirectory = program.Folder;
                    Assert.Equal(notFound, program.Click("userGuideToolStripMenuItem", DialogResult.OK));
                    Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    string handed = program.Click("userGuideToolStripMenuItem", DialogResult.OK);
                    Assert.StartsWith(program.Form.Text + ":", handed);
                    Assert.NotEqual(notFound, handed);
                }
                finally
                {
                    Environment.CurrentDirectory = directory;
                }
            }
        }

        [Fact]
        public void TheLanguageChosenAtSetupIsUsedAtTheNextStart()
        {
            // A throwaway event log folder with a 32-digit unique name is set through
            // MONO_EVENTLOG_TYPE. Anything logged during install lands there, and the variable and
            // folder are cleared in finally.
            string eventLog = Path.Combine(Path.GetTempPath(), "PatternGeneratorEventLog" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + eventLog);
            try
            {
                // The installer step gets the config file path and must write Language there. The
                // window then has to come up with de-DE on both its culture field and the thread's
                // UI culture.
                using (ProgramWindow program = new ProgramWindow(configFile =>
                {
                    // As the setup program hands it over ("/Language=German" on Windows).
                    PatternGenerator.Installer installer = new PatternGenerator.Installer { Context = new InstallContext() };
                    installer.Context.Parameters["Language"] = "German";
                    // Install gets an empty saved-state table, so the language comes only from the
                    // Language context parameter.
                    installer.Install(new Hashtable());
                    Assert.Equal("German", Setting(configFile, "Language"));
                }))
                {
                    Assert.Equal("de-DE", program.Field<CultureInfo>("culture").Name);
                    Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
                if (Directory.Exists(eventLog))
                {
                    Directory.Delete(eventLog, true);
                }
            }
        }

        [Fact]
        public void DoubleClickingEachExplorerNodeOpensItsEditorAndAPatternCanBeDeleted()
        {
            using (ProgramWindow program = new ProgramWindow())
            {
                program.Open(program.WriteProject("Plant", out _));
                TabControl tabs = ProgramWindow.Tabs(program.Field<Editor>("patternGeneratorEditor"));
                // Double-clicks a node, fails with the shown text if any message box appeared, and
                // returns the control kept in the selected tab's Tag.
                Func<NodeType, Control> open = type =>
                {
                    string shown = Dialogs.Answer(DialogResult.OK, () => program.DoubleClick(program.Node(type)));
                    Assert.True(shown.Length == 0, shown);
                    return (Control)tabs.SelectedTab.Tag;
                };

                // Each package node opens a PackageGridView filtered to its own type, and the
                // Packages node uses All.
                Assert.Equal((int)Globals.PackageType.All, ((PackageGridView)open(NodeType.Packages)).PackageTypeFilter);
                Assert.Equal((int)Globals.PackageType.Box, ((PackageGridView)open(NodeType.Boxes)).PackageTypeFilter);
                Assert.Equal((int)Globals.PackageType.Bag, ((PackageGridView)open(NodeType.Bags)).PackageTypeFilter);
                Assert.Equal((int)Globals.PackageType.Pallet, ((PackageGridView)open(NodeType.Pallets)).PackageTypeFilter);
                Assert.Equal((int)Globals.PackageType.Slipsheet, ((PackageGridView)open(NodeType.Slipsheets)).PackageTypeFilter);
                Assert.IsType<GripperEditor>(open(NodeType.Grippers));
                NodeType[] cellNodes = { NodeType.Cell, NodeType.InfeedStations, NodeType.BuildStations, NodeType.DispensingStations };
                // The cell, infeed, build and dispensing nodes open a CellEditor on pages 0 to 3
                // in that order, so the loop index is the expected page.
                for (int page = 0; page < cellNodes.Length; page++)
                {
                    Assert.Equal(page, ProgramWindow.Tabs((CellEditor)open(cellNodes[page])).SelectedIndex);
                }

                TreeNode pattern = program.Node(NodeType.PatternFile);
                // The pattern node opens the PatternEditor whose ID matches the node's tag.
                Assert.Equal(((ProjectExplorerNodeInfo)pattern.Tag).ID, ((PatternEditor)open(NodeType.PatternFile)).PatternFileID);

                // Clicking a pattern enables the toolbar's Delete, which deletes it.
                ToolStripButton delete = program.Field<ToolStripButton>("deleteToolStripButton");
                // Selecting the Cells node leaves Delete disabled, and selecting the pattern
                // enables it.
                program.Click(program.Node(NodeType.Cells));
                Assert.False(delete.Enabled);
                program.Click(pattern);
                Assert.True(delete.Enabled);
                // The question is the confirmation text, then the node text, then " ?". Yes
                // removes the node and the pattern's tab, and leaves no pattern row that is not
                // marked Deleted.
                string asked = Dialogs.Answer(DialogResult.Yes, delete.PerformClick);
                Assert.Contains(ProgramWindow.Text("PatternGenerator_DeleteItemConfirmation") + pattern.Text + " ?", asked);
                Assert.DoesNotContain(pattern, program.Nodes);
                Assert.Empty(program.Field<Manager>("patternFileManager").DataSet.Pattern.Where(p => p.RowState != DataRowState.Deleted));
                Assert.DoesNotContain(tabs.TabPages.Cast<TabPage>(), p => p.Tag is PatternEditor);
            }
        }
    }
}
