using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;
using ProgramEditor = PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor;

namespace PatternGenerator.Tests.CellEditors
{
    /// <summary>
    /// Answers the modal windows the program opens, one answer per window in order, from a timer
    /// that runs inside their message loops. Message box texts are kept.
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 30 };
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private readonly HashSet<Form> answered = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();

        public DialogAnswerer()
        {
            timer.Tick += (sender, e) => Answer();
            timer.Start();
        }

        public int Pending { get { return answers.Count; } }

        public void Expect(Action<Form> answer)
        {
            answers.Enqueue(answer);
        }

        /// <summary>
        /// A message box, answered with the button of the text
        /// </summary>
        public void ExpectMessage(string button = "OK")
        {
            Expect(form => { Messages.Add(MessageText(form)); Click(form, button); });
        }

        /// <summary>
        /// Clicks the button once the answer is over: a window the click opens can only be
        /// answered by the next tick of the timer.
        /// </summary>
        public static void Click(Form form, string buttonText)
        {
            Button button = All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == buttonText);
            form.BeginInvoke((Action)button.PerformClick);
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static string MessageText(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text != null ? (string)text.GetValue(form) : form.Text;
        }

        private void Answer()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.Visible && form.Modal && !answered.Contains(form))
                {
                    answered.Add(form);
                    if (answers.Count > 0)
                    {
                        answers.Dequeue()(form);
                    }
                    else
                    {
                        // A window the test did not expect is kept in the messages and closed,
                        // so the test fails instead of waiting
                        Messages.Add("Unexpected: " + MessageText(form));
                        form.Close();
                    }
                    return;
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// The program's main window with a project of the test open, opened as the user does it
    /// (File, Open Project, the file chosen in the dialog), over a config folder of its own
    /// (XDG_CONFIG_HOME, read by Mono for the application data folder).
    /// </summary>
    internal sealed class CellTestWindow : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "CellEditorsTest" + Guid.NewGuid().ToString("N"));
        private readonly string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        public readonly DialogAnswerer Dialogs = new DialogAnswerer();
        public readonly PatternGeneratorForm Form;

        public CellTestWindow(PalletizationDataSet project)
        {
            string configFolder = Path.Combine(folder, "config", "Velronix", "PalletSolver");
            Directory.CreateDirectory(configFolder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PalletSolver.config"), Path.Combine(configFolder, "PalletSolver.config"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
            Form = new PatternGeneratorForm();
            // The start-up hardware key warning
            Dialogs.ExpectMessage();
            Form.Show();
            Application.DoEvents();
            string projectFile = Path.Combine(folder, "Project.xml");
            project.WriteXml(projectFile);
            Dialogs.Expect(dialog => { All<ComboBox>(dialog).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = projectFile; DialogAnswerer.Click(dialog, "Open"); });
            Field<ToolStripMenuItem>("openProjectToolStripMenuItem").PerformClick();
            Application.DoEvents();
        }

        public T Field<T>(string name)
        {
            return DialogAnswerer.Field<T>(Form, name);
        }

        public Manager Manager
        {
            get { return Field<Manager>("patternFileManager"); }
        }

        public ProjectExplorerTreeView Tree
        {
            get { return Field<ProjectExplorerTreeView>("projectExplorerTreeView"); }
        }

        public ProgramEditor Editor
        {
            get { return Field<ProgramEditor>("patternGeneratorEditor"); }
        }

        /// <summary>
        /// The open cell editor of the cell, or null
        /// </summary>
        public CellEditor CellEditor(int cellID)
        {
            TabPage page = Editor.FindCellTabPageByID(cellID);
            return page != null ? (CellEditor)page.Tag : null;
        }

        /// <summary>
        /// The editor on the selected tab of the editor area
        /// </summary>
        public Control SelectedEditor
        {
            get { return (Control)DialogAnswerer.Field<TabControl>(Editor, "tabControl").SelectedTab.Tag; }
        }

        /// <summary>
        /// The explorer node of the cell under Cells
        /// </summary>
        public TreeNode CellNode(int cellID)
        {
            return Tree.cellsTreeNode.Nodes.Cast<TreeNode>().FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID == cellID);
        }

        /// <summary>
        /// Selects the node and double-clicks it
        /// </summary>
        public void DoubleClick(TreeNode node)
        {
            Tree.SelectedNode = node;
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tree, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// Selects the node and clicks the item of its context menu (Add Cell, Delete, Unlock)
        /// </summary>
        public void ContextMenuClick(TreeNode node, string itemText)
        {
            Tree.SelectedNode = node;
            ContextMenu menu = DialogAnswerer.Field<ContextMenu>(Tree, "cellContextMenu");
            menu.MenuItems.Cast<MenuItem>().First(item => item.Text == itemText).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// The NewCellForm in ChangeNSS mode, answered with these numbers of stations and OK
        /// </summary>
        public static Action<Form> Stations(int infeed, int build, int pallet, int slipsheet)
        {
            return form =>
            {
                DialogAnswerer.Field<NumericUpDown>(form, "infeedStationsNumericUpDown").Value = infeed;
                DialogAnswerer.Field<NumericUpDown>(form, "buildStationsNumericUpDown").Value = build;
                DialogAnswerer.Field<NumericUpDown>(form, "palletDispensersNumericUpDown").Value = pallet;
                DialogAnswerer.Field<NumericUpDown>(form, "slipsheetDispensersNumericUpDown").Value = slipsheet;
                DialogAnswerer.Click(form, "OK");
            };
        }

        /// <summary>
        /// The password box, answered with the text and OK
        /// </summary>
        public static Action<Form> Password(string password)
        {
            return form =>
            {
                DialogAnswerer.Field<TextBox>(form, "inputTextBox").Text = password;
                DialogAnswerer.Click(form, "OK");
            };
        }

        /// <summary>
        /// The NewCellForm, answered with these values and OK
        /// </summary>
        public static Action<Form> NewCell(string cellID, string name, int infeed, int build, int pallet, int slipsheet)
        {
            return form =>
            {
                DialogAnswerer.Field<TextBox>(form, "cellIDTextBox").Text = cellID;
                DialogAnswerer.Field<TextBox>(form, "cellNameTextBox").Text = name;
                Stations(infeed, build, pallet, slipsheet)(form);
            };
        }

        public static IEnumerable<T> All<T>(Control parent)
        {
            return DialogAnswerer.All(parent).OfType<T>();
        }

        public void Dispose()
        {
            Form.Dispose();
            Dialogs.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            Directory.Delete(folder, true);
        }
    }
}
