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
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.Tests.PatternGeneratorEditor;
using PatternGenerator.Tests.SaveAndGenerate;
using PatternGenerator.WinformExtensions;
using Explorer = PatternGenerator.PatternGeneratorEditor.ProjectExplorerTreeView;

namespace PatternGenerator.Tests.Program
{
    /// <summary>
    /// The program's main window, started as Main starts it and shown, over a user config folder
    /// of its own (XDG_CONFIG_HOME, read by Mono for the application data folder) that holds the
    /// shipped PalletSolver.config. The warnings shown at start are kept.
    /// </summary>
    internal sealed class ProgramHost : IDisposable
    {
        public static readonly ResourceManager Strings = new ResourceManager("PatternGenerator.StringResources.Res", typeof(PatternGeneratorForm).Assembly);
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "PatternGeneratorProgram" + Guid.NewGuid().ToString("N"));
        public readonly string ConfigFile;
        public readonly string StartMessages;
        public PatternGeneratorForm Form;

        readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
        readonly CultureInfo oldUICulture = Thread.CurrentThread.CurrentUICulture;
        readonly Precision.DisplayUnits oldUnit = Precision.GetCurrentUnit();

        public ProgramHost(Action<string> beforeStart = null)
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            ConfigFile = Path.Combine(Folder, "Velronix", "PalletSolver", "PalletSolver.config");
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PalletSolver.config"), ConfigFile);
            beforeStart?.Invoke(ConfigFile);
            StartMessages = PatternProgramHost.Answer(DialogResult.OK, () => { Form = new PatternGeneratorForm(); Form.Show(); });
        }

        public void Dispose()
        {
            // Closing asks about unsaved changes; they are given up.
            PatternProgramHost.Answer(DialogResult.No, () => Form.Dispose());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
            Thread.CurrentThread.CurrentCulture = oldCulture;
            Thread.CurrentThread.CurrentUICulture = oldUICulture;
            Precision.SetCurrentUnit(oldUnit);
            Directory.Delete(Folder, true);
        }

        public static string Text(string key)
        {
            return Strings.GetString(key, CultureInfo.GetCultureInfo("en"));
        }

        public T Field<T>(string name)
        {
            return (T)typeof(PatternGeneratorForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public Explorer Tree
        {
            get { return Field<Explorer>("projectExplorerTreeView"); }
        }

        public TreeNode[] Nodes
        {
            get { return Tree.Nodes.Cast<TreeNode>().SelectMany(Descendants).ToArray(); }
        }

        static IEnumerable<TreeNode> Descendants(TreeNode node)
        {
            return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Descendants));
        }

        public TreeNode Node(Globals.ProjectExplorerNodeType type)
        {
            return Nodes.First(n => ((ProjectExplorerNodeInfo)n.Tag).Type == type);
        }

        /// <summary>The user clicks the node in the explorer.</summary>
        public void Click(TreeNode node)
        {
            Tree.Focus();
            Tree.SelectedNode = node;
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
        }

        /// <summary>The user double-clicks the node in the explorer.</summary>
        public void DoubleClick(TreeNode node)
        {
            Tree.SelectedNode = node;
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tree, new object[] { EventArgs.Empty });
        }

        public ToolStripMenuItem MenuItem(string name)
        {
            return Items(Field<MenuStrip>("menuStrip").Items).Single(i => i.Name == name);
        }

        static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            return items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Items(i.DropDownItems)));
        }

        /// <summary>Clicks the menu item while a timer answers each window it opens; returns the texts of those.</summary>
        public string Click(string menuItem, DialogResult answer = DialogResult.OK, Action<Form> prepare = null)
        {
            return PatternProgramHost.Answer(answer, () => MenuItem(menuItem).PerformClick(), prepare);
        }

        /// <summary>File > New Project, saved under the name given in this host's folder.</summary>
        public string NewProject(string name)
        {
            return Click("newProjectToolStripMenuItem", DialogResult.OK, ProgramFormHost.FileName(Path.Combine(Folder, name + ".xml")));
        }

        public string OpenProject(string path)
        {
            return Click("openProjectToolStripMenuItem", DialogResult.OK, ProgramFormHost.FileName(path));
        }

        /// <summary>
        /// A project file of the fixture (two cells, a gripper, a box and a pallet) with one saved
        /// pattern in cell 1, in its pattern folder beside it.
        /// </summary>
        public string WriteProject(string name)
        {
            PalletizationDataSet dataSet = PatternFixture.CreateDataSet();
            PatternFileHelper pattern = new PatternFileHelper(dataSet, new ProjectConfiguration());
            pattern.SetGUIStrings(new KeyNameResourceManager(), CultureInfo.InvariantCulture);
            pattern.Create(PatternFixture.CellId);
            Directory.CreateDirectory(Path.Combine(Folder, name));
            pattern.Save(Path.Combine(Folder, name, pattern.patternInfo.PatternFileID + ".xml"));
            string file = Path.Combine(Folder, name + ".xml");
            dataSet.WriteXml(file);
            return file;
        }
    }
}
