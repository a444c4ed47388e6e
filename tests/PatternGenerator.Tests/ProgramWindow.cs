using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.WinformExtensions;
using Editor = PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;
using NodeType = PatternGenerator.PatternFileManager.Globals.ProjectExplorerNodeType;

namespace PatternGenerator.Tests
{
    /// <summary>
    /// The program's main window, started as Main starts it and shown, over a user config folder
    /// of its own (XDG_CONFIG_HOME, read by Mono for the application data folder) that holds the
    /// shipped PalletSolver.config, with its modal windows answered by Dialogs. Disposing it
    /// closes the window (giving up unsaved changes) and puts back the config folder, cultures
    /// and units. Needs a display: run under xvfb-run, with MONO_IOMAP=all.
    /// </summary>
    internal sealed class ProgramWindow : IDisposable
    {
        public static readonly ResourceManager Strings = new ResourceManager("PatternGenerator.StringResources.Res", typeof(PatternGeneratorForm).Assembly);
        /// <summary>The test's own folder, deleted at the end.</summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "PatternGeneratorTest" + Guid.NewGuid().ToString("N"));
        public readonly string ConfigFile;
        public readonly Dialogs Dialogs = new Dialogs();
        public readonly PatternGeneratorForm Form;
        /// <summary>The windows shown at start (the missing key's warning).</summary>
        public readonly string StartMessages;

        readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
        readonly CultureInfo oldUICulture = Thread.CurrentThread.CurrentUICulture;
        readonly Precision.DisplayUnits oldUnit = Precision.GetCurrentUnit();

        /// <summary>Starts the program; beforeStart gets the config file first.</summary>
        public ProgramWindow(Action<string> beforeStart = null)
        {
            ConfigFile = Path.Combine(Folder, "config", "Velronix", "PalletSolver", "PalletSolver.config");
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PalletSolver.config"), ConfigFile);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
                beforeStart?.Invoke(ConfigFile);
                Form = new PatternGeneratorForm();
                StartMessages = Dialogs.Answer(DialogResult.OK, Form.Show);
                Dialogs.Messages.Clear();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>Starts the program and opens the project, written in the test's folder, through File, Open.</summary>
        public ProgramWindow(PalletizationDataSet project) : this()
        {
            try
            {
                string file = Path.Combine(Folder, "Project.xml");
                project.WriteXml(file);
                Open(file);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            try
            {
                Dialogs.Answer(DialogResult.No, () => Form?.Dispose());
            }
            finally
            {
                try
                {
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
                    Thread.CurrentThread.CurrentCulture = oldCulture;
                    Thread.CurrentThread.CurrentUICulture = oldUICulture;
                    Precision.SetCurrentUnit(oldUnit);
                    if (Directory.Exists(Folder))
                    {
                        Directory.Delete(Folder, true);
                    }
                }
                finally
                {
                    // Last, as it fails the test when a window was unexpected or left open.
                    Dialogs.Dispose();
                }
            }
        }

        /// <summary>The program's English text of the key.</summary>
        public static string Text(string key)
        {
            return Strings.GetString(key, CultureInfo.GetCultureInfo("en"));
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>A field of the main window.</summary>
        public T Field<T>(string name)
        {
            return Field<T>(Form, name);
        }

        /// <summary>The controls of that type in the parent, itself included.</summary>
        public static IEnumerable<T> All<T>(Control parent)
        {
            return Dialogs.All(parent).OfType<T>();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>The tab pages of an editor, or of the editor area.</summary>
        public static TabControl Tabs(Control host)
        {
            return (TabControl)host.Controls.Cast<Control>().Single(c => c is TabControl);
        }

        public Manager Manager => Field<Manager>("patternFileManager");
        public PalletizationDataSet DataSet => Manager.DataSet;
        public ProjectConfiguration Config => Field<ProjectConfiguration>("projectConfig");
        public ControlsEventAggregator EventAggregator => Field<ControlsEventAggregator>("eventAggregator");
        public Editor Editor => Field<Editor>("patternGeneratorEditor");
        public ProjectExplorerTreeView Tree => Field<ProjectExplorerTreeView>("projectExplorerTreeView");

        /// <summary>The grid of the package editor, or null while its tab is closed.</summary>
        public DataGridView PackageGrid => Editor.Controls.Find("packageDataGridView", true).Cast<DataGridView>().FirstOrDefault();

        /// <summary>The editor on the selected tab of the editor area.</summary>
        public Control SelectedEditor => (Control)Tabs(Editor).SelectedTab.Tag;

        /// <summary>
        /// Clicks the menu or toolbar item (the window's field of that name); the windows it opens
        /// take the expected answers. Returns "title:message\n" of each.
        /// </summary>
        public string Click(string item)
        {
            return Dialogs.Run(Field<ToolStripItem>(item).PerformClick);
        }

        /// <summary>Clicks the item; each window it opens gets the preparation and the result.</summary>
        public string Click(string item, DialogResult result, Action<Form> prepare = null)
        {
            return Dialogs.Answer(result, Field<ToolStripItem>(item).PerformClick, prepare);
        }

        /// <summary>File, New Project, saved as the name given in the test's folder.</summary>
        public string NewProject(string name)
        {
            return Click("newProjectToolStripMenuItem", DialogResult.OK, Dialogs.ChooseFile(Path.Combine(Folder, name + ".xml")));
        }

        /// <summary>File, Open Project, the file chosen in the dialog.</summary>
        public string Open(string projectFile)
        {
            return Click("openProjectToolStripMenuItem", DialogResult.OK, Dialogs.ChooseFile(projectFile));
        }

        /// <summary>
        /// Writes a project as the program keeps it: the fixture's data (two cells, a gripper, a
        /// box and a pallet) in &lt;folder&gt;/&lt;name&gt;.xml, and in the folder &lt;name&gt; the file of
        /// one finished pattern of cell 1: a layer style of two boxes picked and placed in one
        /// cycle, on one layer. Returns the project file.
        /// </summary>
        public string WriteProject(string name, out PatternFileHelper pattern)
        {
            PalletizationDataSet dataSet = PatternFixture.CreateDataSet();
            pattern = PatternFixture.CreatePattern(dataSet);
            int layerIndex = 0;
            pattern.CommandAddLayer(PatternFixture.AddPlacedLayerStyle(pattern), ref layerIndex);
            Directory.CreateDirectory(Path.Combine(Folder, name));
            pattern.Save(Path.Combine(Folder, name, pattern.patternInfo.PatternFileID + ".xml"));
            string projectFile = Path.Combine(Folder, name + ".xml");
            dataSet.WriteXml(projectFile);
            return projectFile;
        }

        /// <summary>Every node of the explorer, depth first.</summary>
        public TreeNode[] Nodes => Tree.Nodes.Cast<TreeNode>().SelectMany(Descendants).ToArray();

        static IEnumerable<TreeNode> Descendants(TreeNode node)
        {
            return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Descendants));
        }

        public TreeNode Node(NodeType type)
        {
            return Nodes.First(n => ((ProjectExplorerNodeInfo)n.Tag).Type == type);
        }

        /// <summary>The node of the cell under Cells, or null.</summary>
        public TreeNode CellNode(int cellId)
        {
            return Tree.cellsTreeNode.Nodes.Cast<TreeNode>().FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID == cellId);
        }

        /// <summary>The group of the cell under Patterns.</summary>
        public TreeNode CellGroup(int cellId)
        {
            return Node(NodeType.Patterns).Nodes.Cast<TreeNode>().Single(n => ((ProjectExplorerNodeInfo)n.Tag).ID == cellId);
        }

        /// <summary>The node of the pattern, or null.</summary>
        public TreeNode PatternNode(int patternId)
        {
            return Nodes.FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).Type == NodeType.PatternFile && ((ProjectExplorerNodeInfo)n.Tag).ID == patternId);
        }

        /// <summary>The user clicks the node in the explorer.</summary>
        public void Click(TreeNode node)
        {
            Tree.Focus();
            Tree.SelectedNode = node;
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
        }

        /// <summary>The user double-clicks the node; returns the windows it opened, as Click does.</summary>
        public string DoubleClick(TreeNode node)
        {
            Tree.SelectedNode = node;
            return Dialogs.Run(() => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tree, new object[] { EventArgs.Empty }));
        }

        /// <summary>Selects the node and clicks the entry of the explorer's contextual menu (its handler's name).</summary>
        public string TreeMenu(TreeNode node, string handler)
        {
            Tree.SelectedNode = node;
            return Dialogs.Run(() => typeof(ProjectExplorerTreeView).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tree, new object[] { null, EventArgs.Empty }));
        }

        /// <summary>Adds a pattern from the cell's group in the explorer; returns its open editor.</summary>
        public PatternEditor AddPattern(int cellId)
        {
            TreeMenu(CellGroup(cellId), "TreeNodeContextMenu_AddNewPatternClick");
            return NewestPatternEditor();
        }

        public PatternEditor NewestPatternEditor()
        {
            return Editor.FindPatternEditorControlByID(DataSet.Pattern.Max(p => p.PatternFileID));
        }

        /// <summary>The open cell editor of the cell, or null.</summary>
        public CellEditor CellEditor(int cellId)
        {
            TabPage page = Editor.FindCellTabPageByID(cellId);
            return page != null ? (CellEditor)page.Tag : null;
        }

        /// <summary>The NewCellForm, answered with these values and OK.</summary>
        public static Action<Form> NewCell(string cellId, string name, int infeed, int build, int pallet, int slipsheet)
        {
            return form =>
            {
                Field<TextBox>(form, "cellIDTextBox").Text = cellId;
                Field<TextBox>(form, "cellNameTextBox").Text = name;
                Stations(infeed, build, pallet, slipsheet)(form);
            };
        }

        /// <summary>
        /// The NewCellForm (or its station numbers alone), answered as a user does it: the numbers
        /// typed into the boxes and Enter pressed in the last one.
        /// </summary>
        public static Action<Form> Stations(int infeed, int build, int pallet, int slipsheet)
        {
            return form =>
            {
                string[] boxes = { "infeedStationsNumericUpDown", "buildStationsNumericUpDown", "palletDispensersNumericUpDown", "slipsheetDispensersNumericUpDown" };
                int[] numbers = { infeed, build, pallet, slipsheet };
                TextBox typed = null;
                for (int i = 0; i < boxes.Length; i++)
                {
                    typed = All<TextBox>(Field<NumericUpDown>(form, boxes[i])).Single();
                    typed.Text = numbers[i].ToString();
                }
                Dialogs.PressEnter(typed);
            };
        }

        /// <summary>The password box, answered with the text and OK.</summary>
        public static Action<Form> Password(string password)
        {
            return form =>
            {
                Field<TextBox>(form, "inputTextBox").Text = password;
                Dialogs.Click(form, "OK");
            };
        }

        /// <summary>The NewGripperForm, answered with the ID and name and OK.</summary>
        public static Action<Form> NewGripper(int id, string name)
        {
            return form =>
            {
                Find<TextBox>(form, "gripperIDTextBox").Text = id.ToString();
                Find<TextBox>(form, "gripperNameTextBox").Text = name;
                Find<Button>(form, "okButton").PerformClick();
            };
        }
    }
}
