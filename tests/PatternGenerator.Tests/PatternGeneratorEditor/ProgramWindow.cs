using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;

namespace PatternGenerator.Tests.PatternGeneratorEditor
{
    /// <summary>
    /// The program's main window with a new, empty project, for tests that go through its menus.
    /// The modal dialogs it opens are answered from a timer: each message box is closed (its text
    /// kept in Messages), and each other dialog goes to the next answer queued with Answer, or is
    /// cancelled when none is left.
    /// Needs a display: run under xvfb-run, with MONO_IOMAP=all.
    /// </summary>
    internal sealed class ProgramWindow : IDisposable
    {
        public readonly PatternGeneratorForm Form;
        public readonly List<string> Messages = new List<string>();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private readonly HashSet<Form> answered = new HashSet<Form>();
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ProgramWindow()
        {
            // The program reads its settings from <application data>/Velronix/PalletSolver.
            Directory.CreateDirectory(Path.Combine(Folder, "Velronix", "PalletSolver"));
            File.WriteAllText(Path.Combine(Folder, "Velronix", "PalletSolver", "PalletSolver.config"), "<configuration />");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            timer.Tick += AnswerDialogs;
            timer.Start();

            Form = new PatternGeneratorForm();
            Form.Show();
            Application.DoEvents();
            ChooseFile(Path.Combine(Folder, "Project.xml"));
            Click("newProjectToolStripMenuItem");
            // Only the start-up warning about the missing hardware key has been shown.
            Messages.Clear();
        }

        public PalletizationDataSet DataSet
        {
            get { return ((Manager)Field(Form, "patternFileManager")).DataSet; }
        }

        public ControlsEventAggregator EventAggregator
        {
            get { return (ControlsEventAggregator)Field(Form, "eventAggregator"); }
        }

        public PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor Editor
        {
            get { return (PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor)Form.Controls.Find("patternGeneratorEditor", true)[0]; }
        }

        /// <summary>
        /// The grid of the package editor tab, or null while the tab is closed.
        /// </summary>
        public DataGridView PackageGrid
        {
            get { return Editor.Controls.Find("packageDataGridView", true).Cast<DataGridView>().FirstOrDefault(); }
        }

        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Clicks an item of the main menu or the toolbar, found by name.
        /// </summary>
        public void Click(string itemName)
        {
            ((ToolStripItem)Field(Form, itemName)).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Queues the answer to the next dialog that opens.
        /// </summary>
        public void Answer(Action<Form> answer)
        {
            answers.Enqueue(answer);
        }

        /// <summary>
        /// Answers the next file dialog with this file.
        /// </summary>
        public void ChooseFile(string path)
        {
            Answer(dialog =>
            {
                ComboBox fileName = All(dialog).OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown);
                fileName.Text = path;
                All(dialog).OfType<Button>().First(button => button.Text.Contains("Open") || button.Text.Contains("Save")).PerformClick();
            });
        }

        /// <summary>
        /// A control and all the controls inside it.
        /// </summary>
        public static IEnumerable<Control> All(Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(All));
        }

        private void AnswerDialogs(object sender, EventArgs e)
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form.Modal && form.Visible && !answered.Contains(form)).ToArray())
            {
                answered.Add(dialog);
                if (dialog.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add((string)Field(dialog, "msgbox_text"));
                    dialog.Close();
                }
                else if (answers.Count > 0)
                {
                    answers.Dequeue()(dialog);
                }
                else
                {
                    // An unexpected dialog is cancelled rather than left to block the test.
                    dialog.Close();
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
            Form.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            Directory.Delete(Folder, true);
        }
    }
}
