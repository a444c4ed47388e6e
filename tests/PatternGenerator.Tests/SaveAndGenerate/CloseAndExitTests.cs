/*
 * Tests of saving, closing and leaving the program, each starting from the state the constructor
 * builds: a project written by WriteProject, opened through File, Open, and changed by adding a
 * box. Each fact clicks a menu item, closes the window or closes a tab, with Dialogs giving every
 * window it opens one DialogResult and returning their "title:message" lines. Yes tries a save,
 * which ends in the key message and leaves the window or tab open. Cancel keeps everything, and No
 * gives up the changes and closes. The assertions read those texts, the config's opened project
 * file and the files' write times.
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
    /// Saving, closing and leaving the program from its menus, with a project opened through File,
    /// Open and changed. The hardware key is missing, so each save ends in the key message.
    /// </summary>
    public sealed class CloseAndExitTests : IDisposable
    {
        /// <summary>
        /// A field initializer, so each fact gets its own program window, config folder and test
        /// folder; Dispose closes the window and deletes them.
        /// </summary>
        readonly ProgramWindow host = new ProgramWindow();
        readonly string projectFile;
        readonly int patternId;
        /// <summary>
        /// The project file's write time before anything is done; an equal time later shows that no
        /// save reached the file.
        /// </summary>
        readonly DateTime written;
        /// <summary>
        /// The program's English text, so it matches what the windows show whatever the machine's
        /// culture.
        /// </summary>
        readonly string question = ProgramWindow.Text("PatternGenerator_SaveProjectQuestion");
        readonly string keyMessage = ProgramWindow.Text("PatternGenerator_HardKeyError");

        public CloseAndExitTests()
        {
            PatternFileHelper pattern;
            projectFile = host.WriteProject("Demo", out pattern);
            patternId = pattern.patternInfo.PatternFileID;
            written = File.GetLastWriteTimeUtc(projectFile);
            host.Open(projectFile);
            // Opening must have worked, since the facts compare the opened project file against
            // it.
            Assert.Equal(projectFile, host.Config.OpenedProjectFile);
            // A box added through Project, Add New.
            host.Click("boxToolStripMenuItem", DialogResult.OK);
            // The "*" marks unsaved changes, which is what makes closing and leaving ask the save
            // question.
            Assert.EndsWith("*", host.Form.Text);
        }

        public void Dispose()
        {
            host.Dispose();
        }

        int Questions(string texts)
        {
            // Each window gives one "title:message" line, so for "Save:Save changes?\nKey:...\n"
            // the split gives three parts, one holding the question, and the count is 1.
            return texts.Split('\n').Count(t => t.Contains(question));
        }

        [Fact]
        public void SavingWithoutTheKeyShowsTheKeyMessageAndWritesNothing()
        {
            // OK only dismisses the key message; the title still ending in "*" shows the changes
            // were not taken as saved.
            Assert.Contains(keyMessage, host.Click("saveProjectToolStripMenuItem", DialogResult.OK));
            Assert.Equal(written, File.GetLastWriteTimeUtc(projectFile));
            Assert.EndsWith("*", host.Form.Text);
        }

        [Fact]
        public void SavingAsWithoutTheKeyShowsTheKeyMessageAndMakesNoCopy()
        {
            string copy = Path.Combine(host.Folder, "Copy.xml");
            // ChooseFile fills the save dialog with the copy's path; a save would also make the
            // pattern folder "Copy" beside it, so both are checked.
            Assert.Contains(keyMessage, host.Click("saveProjectAsToolStripMenuItem", DialogResult.OK, Dialogs.ChooseFile(copy)));
            Assert.False(File.Exists(copy));
            Assert.False(Directory.Exists(Path.Combine(host.Folder, "Copy")));
            Assert.Equal(projectFile, host.Config.OpenedProjectFile);
        }

        [Fact]
        public void ClosingTheProjectAsksAndOnlyNoClosesIt()
        {
            // Yes starts a save, the key message stops it, and the project stays open.
            string texts = host.Click("closeProjectToolStripMenuItem", DialogResult.Yes);
            Assert.Equal(1, Questions(texts));
            Assert.Contains(keyMessage, texts);
            Assert.Equal(projectFile, host.Config.OpenedProjectFile);

            Assert.Equal(1, Questions(host.Click("closeProjectToolStripMenuItem", DialogResult.Cancel)));
            Assert.Equal(projectFile, host.Config.OpenedProjectFile);

            // Only No closes: the opened file is cleared, the explorer emptied, and the project
            // file keeps its old write time.
            Assert.Equal(1, Questions(host.Click("closeProjectToolStripMenuItem", DialogResult.No)));
            Assert.Equal(string.Empty, host.Config.OpenedProjectFile);
            Assert.Empty(host.Field<ProjectExplorerTreeView>("projectExplorerTreeView").Nodes);
            Assert.Equal(written, File.GetLastWriteTimeUtc(projectFile));

            // The changes given up, a new project made next is untouched: leaving asks nothing.
            host.NewProject("Next");
            Assert.Equal(0, Questions(host.Click("exitToolStripMenuItem", DialogResult.No)));
            Assert.True(host.Form.IsDisposed);
        }

        [Fact]
        public void ExitAsksOnceAndOnlyNoLeaves()
        {
            string texts = host.Click("exitToolStripMenuItem", DialogResult.Yes);
            Assert.Equal(1, Questions(texts));
            Assert.Contains(keyMessage, texts);
            Assert.False(host.Form.IsDisposed);

            host.Click("exitToolStripMenuItem", DialogResult.Cancel);
            Assert.False(host.Form.IsDisposed);

            Assert.Equal(1, Questions(host.Click("exitToolStripMenuItem", DialogResult.No)));
            Assert.True(host.Form.IsDisposed);
            Assert.Equal(written, File.GetLastWriteTimeUtc(projectFile));
        }

        [Fact]
        public void ClosingTheWindowAsksAndStaysOpenWhenTheSaveFails()
        {
            // Closing the form directly asks the same question as Exit, and a failed save keeps
            // the window.
            string texts = Dialogs.Answer(DialogResult.Yes, host.Form.Close);
            Assert.Contains(keyMessage, texts);
            Assert.False(host.Form.IsDisposed);

            Dialogs.Answer(DialogResult.Cancel, host.Form.Close);
            Assert.False(host.Form.IsDisposed);

            Dialogs.Answer(DialogResult.No, host.Form.Close);
            Assert.True(host.Form.IsDisposed);
        }
    
        [Fact]
        public void ClosingAChangedPatternTabAsksAndOnlyNoClosesIt()
        {
            PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor editors = host.Editor;
            PatternEditor editor = editors.ShowSelectedPatternEditor(patternId);
            ProgramWindow.Find<TextBox>(editor.patternComponentsEditor, "textBoxPalletOverhang").Text = "25";
            // Moves the typed overhang into the pattern so its tab counts as changed and asks on
            // closing.
            editor.UpdateData(true);
            Assert.False(editor.IsSaved);
            string file = Path.Combine(host.Folder, "Demo", patternId + ".xml");
            DateTime patternWritten = File.GetLastWriteTimeUtc(file);
            string patternQuestion = ProgramWindow.Text("PatternGenerator_SavePatternConfirmation");

            // The tab index is looked up again before each close, from the pattern's ID.
            string texts = Dialogs.Answer(DialogResult.Yes, () => editors.CloseTab(editors.GetControlTabIndex(patternId, Globals.ProjectExplorerNodeType.PatternFile)));
            Assert.Contains(patternQuestion, texts);
            Assert.Contains(keyMessage, texts);
            // The very same editor stays open after the failed save.
            Assert.Same(editor, editors.FindPatternEditorControlByID(patternId));

            Dialogs.Answer(DialogResult.Cancel, () => editors.CloseTab(editors.GetControlTabIndex(patternId, Globals.ProjectExplorerNodeType.PatternFile)));
            Assert.Same(editor, editors.FindPatternEditorControlByID(patternId));

            Dialogs.Answer(DialogResult.No, () => editors.CloseTab(editors.GetControlTabIndex(patternId, Globals.ProjectExplorerNodeType.PatternFile)));
            Assert.Null(editors.FindPatternEditorControlByID(patternId));
            // No closes the tab without writing its pattern file.
            Assert.Equal(patternWritten, File.GetLastWriteTimeUtc(file));
        }

        [Fact]
        public void AClosedProjectsUnsavedAndDeletedPatternsStayOutOfTheNextProject()
        {
            // A new pattern, never saved, and the saved one deleted, before closing with No.
            host.Click("addPatternToolStripMenuItem", DialogResult.OK);
            // Yes answers the removal's confirmation.
            Dialogs.Answer(DialogResult.Yes, () => host.TreeMenu(host.PatternNode(patternId), "TreeNodeContextMenu_RemovePatternClick"));
            Assert.Null(host.Manager.DataSet.Pattern.FindByPatternFileID(patternId));
            host.Click("closeProjectToolStripMenuItem", DialogResult.No);

            PatternFileHelper other;
            // Built from the same fixture, its one pattern has the same file ID as patternId, so
            // that file name is the only one expected.
            host.Open(host.WriteProject("Other", out other));
            // What SaveProject does with the pattern files once the key is found.
            host.Editor.UpdatePatternsData();
            host.Editor.SaveAllPatternFiles();
            // Only the new project's own pattern is written; the closed project's unsaved new
            // pattern is not carried over.
            Assert.Equal(new[] { patternId + ".xml" }, Directory.GetFiles(Path.Combine(host.Folder, "Other")).Select(Path.GetFileName));
        }
    }
}
