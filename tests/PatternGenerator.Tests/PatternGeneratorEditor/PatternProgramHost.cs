using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.View2DItems;
using PatternGenerator.WinformExtensions;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;
using Editor = PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor;

namespace PatternGenerator.Tests.PatternGeneratorEditor
{
    /// <summary>
    /// The program's explorer tree and editor area on a shown form, joined through one event
    /// aggregator as the main form joins them, over the fixture's project (two cells, a box and a
    /// pallet). Adding a pattern does what the main form's AddNewPattern does.
    /// </summary>
    internal sealed class PatternProgramHost : IDisposable
    {
        public readonly Form Form = new Form { ClientSize = new Size(1000, 700) };
        public readonly ControlsEventAggregator Aggregator = new ControlsEventAggregator();
        public readonly Manager Manager = new Manager();
        public readonly ProjectExplorerTreeView Tree = new ProjectExplorerTreeView { Dock = DockStyle.Left, Width = 250 };
        public readonly Editor Editor = new Editor { Dock = DockStyle.Fill };

        public PatternProgramHost(PalletizationDataSet dataSet = null)
        {
            Precision.SetCurrentUnit(Precision.DisplayUnits.Metric);
            BitmapFactory.Initialize(new Bitmap(16, 16, PixelFormat.Format32bppArgb), "en");
            KeyNameResourceManager strings = new KeyNameResourceManager();
            View2DStrings.SetActiveCulture(strings, CultureInfo.InvariantCulture);
            Manager.SetGUIStrings(strings, CultureInfo.InvariantCulture);
            Manager.SetEventAggregator(Aggregator);
            Manager.SetProjectConfig(new ProjectConfiguration());
            Manager.DataSet = dataSet ?? PatternFixture.CreateDataSet();
            Tree.Initialize(strings, CultureInfo.InvariantCulture);
            Tree.SetEventAggregator(Aggregator);
            Editor.SetGUIStrings(strings, CultureInfo.InvariantCulture);
            Editor.SetEventAggregator(Aggregator);
            Editor.SubscribreToEvents();
            Aggregator.Subscribe<AddNewPatternEvent>(AddNewPattern);
            Form.Controls.Add(Editor);
            Form.Controls.Add(Tree);
            Tree.CreateProjectTree();
            Tree.SetPatternFileManager(Manager);
            Editor.SetPatternFileManager(Manager);
            Form.Show();
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        void AddNewPattern(AddNewPatternEvent e)
        {
            PatternFileHelper pattern = e.CopyFromPatternFileID == 0 ? Editor.CreateNewPattern(e.CellID)
                                                                     : Editor.CreateNewPatternFrom(e.CellID, e.CopyFromPatternFileID);
            Tree.AddNewPatternNode(pattern.patternInfo.PatternFileID, pattern.patternInfo.PatternName, pattern.patternInfo.CellID);
        }

        /// <summary>The group of the cell under Patterns in the tree.</summary>
        public TreeNode CellGroup(int cellId)
        {
            return Tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => ((ProjectExplorerNodeInfo)n.Tag).Type == Globals.ProjectExplorerNodeType.Patterns)
                       .Nodes.Cast<TreeNode>().Single(n => ((ProjectExplorerNodeInfo)n.Tag).ID == cellId);
        }

        /// <summary>Selects the node and clicks the entry of the tree's contextual menu.</summary>
        public void TreeMenu(TreeNode node, string handler)
        {
            Tree.SelectedNode = node;
            typeof(ProjectExplorerTreeView).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tree, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Adds a pattern from the cell's group in the tree; returns its open editor.</summary>
        public PatternEditor AddPattern(int cellId)
        {
            TreeMenu(CellGroup(cellId), "TreeNodeContextMenu_AddNewPatternClick");
            return NewestPatternEditor();
        }

        public PatternEditor NewestPatternEditor()
        {
            return Editor.FindPatternEditorControlByID(Manager.DataSet.Pattern.Max(p => p.PatternFileID));
        }

        /// <summary>The editor's tab pages: the main ones, or those of an inner tab host.</summary>
        public static TabControl Tabs(Control host)
        {
            return (TabControl)host.Controls.Cast<Control>().Single(c => c is TabControl);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs the action while a timer answers each dialog it opens with the result given, after
        /// the preparation; returns the texts of the dialogs answered (a message box's message is
        /// painted, not a control's text, so it is read from the box).
        /// </summary>
        public static string Answer(DialogResult result, Action action, Action<Form> prepare = null)
        {
            string texts = string.Empty;
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Except(before).Where(f => f.Modal).ToArray())
                    {
                        FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        texts += dialog.Text + ":" + (message != null ? message.GetValue(dialog) : null) + "\n";
                        prepare?.Invoke(dialog);
                        dialog.DialogResult = result;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }
    }
}
