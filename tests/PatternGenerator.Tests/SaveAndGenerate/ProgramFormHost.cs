using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.Tests.PatternGeneratorEditor;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;

namespace PatternGenerator.Tests.SaveAndGenerate
{
    /// <summary>
    /// The program's main form, shown, reading its PalletSolver.config (the one shipped beside the
    /// program) from a folder of its own, with the program's strings.
    /// </summary>
    internal sealed class ProgramFormHost : IDisposable
    {
        public static readonly ResourceManager Strings = new ResourceManager("PatternGenerator.StringResources.Res", typeof(PatternGeneratorForm).Assembly);
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly PatternGeneratorForm Form;
        readonly string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ProgramFormHost([CallerFilePath] string sourceFile = "")
        {
            string configFolder = Path.Combine(Folder, "config", "Velronix", "PalletSolver");
            Directory.CreateDirectory(configFolder);
            File.Copy(Path.Combine(Path.GetDirectoryName(sourceFile), "..", "..", "..", "001_PatternGenerator", "PalletSolver.config"), Path.Combine(configFolder, "PalletSolver.config"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            Form = new PatternGeneratorForm();
            // The missing key is reported once the form is shown.
            PatternProgramHost.Answer(DialogResult.OK, Form.Show);
        }

        public void Dispose()
        {
            Config.OpenedProjectFile = string.Empty;
            Form.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            // rm, as Mono would follow the link that a test may leave.
            Run("rm", "-rf " + Folder);
        }

        public T Field<T>(string name)
        {
            return (T)typeof(PatternGeneratorForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public Manager Manager => Field<Manager>("patternFileManager");
        public PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor Editor => Field<PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor>("patternGeneratorEditor");
        public string OpenedProjectFile => Config.OpenedProjectFile;

        /// <summary>Clicks the menu item; each dialog it opens gets the answer. Returns their texts.</summary>
        public string Click(string menuItem, DialogResult answer, Action<Form> prepare = null)
        {
            return PatternProgramHost.Answer(answer, () => Field<ToolStripMenuItem>(menuItem).PerformClick(), prepare);
        }

        /// <summary>Clicks the entry of the explorer's contextual menu, for its selected node.</summary>
        public void TreeMenu(string handler)
        {
            ProjectExplorerTreeView tree = Field<ProjectExplorerTreeView>("projectExplorerTreeView");
            typeof(ProjectExplorerTreeView).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Answers a file dialog with the path, as a user types it and presses its button.</summary>
        public static Action<Form> FileName(string path)
        {
            return dialog =>
            {
                ComboBox fileName = dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (fileName != null)
                {
                    fileName.Text = path;
                    ((Button)dialog.AcceptButton).PerformClick();
                }
            };
        }

        /// <summary>Opens the project through File, Open.</summary>
        public void Open(string projectFile)
        {
            Click("openProjectToolStripMenuItem", DialogResult.OK, FileName(projectFile));
        }

        public ProjectConfiguration Config => Field<ProjectConfiguration>("projectConfig");

        /// <summary>
        /// Writes a program in the folder, bin/&lt;name&gt;, that keeps the argument it is started
        /// with in bin/&lt;name&gt;.out.
        /// </summary>
        public string Recorder(string name)
        {
            string program = Path.Combine(Folder, "bin", name);
            Directory.CreateDirectory(Path.GetDirectoryName(program));
            File.WriteAllText(program, "#!/bin/sh\nprintf '%s' \"$1\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.out\"\n");
            Run("chmod", "+x " + program);
            return program;
        }

        /// <summary>Runs the command in the folder and waits for it.</summary>
        public void Run(string command, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, WorkingDirectory = Folder }))
            {
                process.WaitForExit();
            }
        }

        /// <summary>The argument the recorder was started with, once it has run.</summary>
        public static string Recorded(string program)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (!File.Exists(program + ".out") && stopwatch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Thread.Sleep(50);
            }
            return File.ReadAllText(program + ".out");
        }

        /// <summary>
        /// Writes a project as the program keeps it: the fixture's data in &lt;folder&gt;/&lt;name&gt;.xml, and
        /// in the folder &lt;name&gt; the file of one finished pattern in its first cell: a layer style of
        /// two boxes picked and placed in one cycle, on one layer. Returns the project file.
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
    }
}
