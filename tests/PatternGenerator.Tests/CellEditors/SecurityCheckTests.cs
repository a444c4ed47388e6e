/*
 * Tests of the project's security check, driven through the program window. The check is either
 * switched on in Options or already saved in the project that LockedProject builds.
 * Double-clicking a cell node then opens password prompts. Their answers are queued with
 * Dialogs.Expect before the action that opens them, and each window takes the next answer in the
 * order the windows open. A wrong password brings a message box, after which the next prompt takes
 * the right one. While the session is not authenticated, the cell editors' fields stay read-only,
 * and they become editable in place once the password is given.
 */
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using Xunit;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;

namespace PatternGenerator.Tests.CellEditors
{
    // Needs a display: run under xvfb-run. Each test opens the program's window with a project.
    public class SecurityCheckTests
    {
        /// <summary>
        /// The fixture's project, kept with a security check whose password is "secret"
        /// </summary>
        static PalletizationDataSet LockedProject()
        {
            Manager manager = new Manager();
            manager.DataSet = PatternFixture.CreateDataSet();
            manager.ProjectConfig.SecurityCheck = true;
            manager.ProjectConfig.SecurityCheckPassword = "secret";
            // Copies the config into the dataset, since only the dataset is returned and handed to
            // the window.
            manager.SetProjectConfigToDataSet();
            return manager.DataSet;
        }

        /// <summary>
        /// The Options dialog, answered on its security page
        /// </summary>
        static void Options(ProgramWindow window, System.Action<Form> answer)
        {
            // The answer is queued before the menu click because the Options dialog is modal and
            // is answered from the Dialogs timer while it is open.
            window.Dialogs.Expect(form =>
            {
                TreeView pages = ProgramWindow.Field<TreeView>(form, "optionsTreeView");
                // Selects the security page as a user would before the answer fills its fields.
                pages.SelectedNode = pages.Nodes["ProjectNode"].Nodes["SecurityCheckNode"];
                answer(form);
            });
            window.Click("optionsToolStripMenuItem");
        }

        [Fact]
        public void SwitchedOnInOptionsTheCheckAsksForThePasswordUntilItIsRight()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                Options(window, form =>
                {
                    ProgramWindow.Field<CheckBox>(form, "SecurityCheckCheckBox").Checked = true;
                    ProgramWindow.Field<TextBox>(form, "SecurityCheckPasswordTextBox").Text = "secret";
                    ProgramWindow.Field<TextBox>(form, "SecurityCheckPasswordReconfirmationTextBox").Text = "secret";
                    Dialogs.Click(form, "OK");
                });
                // After OK the check is on but the session is not yet authenticated, so the next
                // cell opening must ask.
                Assert.True(window.Manager.ProjectConfig.SecurityCheck);
                Assert.False(window.Manager.ProjectConfig.Authenticated);

                // Three answers for three windows in order: the first prompt gets "wrong", the
                // message box it causes gets OK, and the second prompt gets "secret".
                window.Dialogs.Expect(ProgramWindow.Password("wrong"));
                window.Dialogs.ExpectMessage();
                window.Dialogs.Expect(ProgramWindow.Password("secret"));
                window.DoubleClick(window.CellNode(PatternFixture.CellId));

                // Messages holds each message box's text, collected as its window opened, so the
                // last one is the refusal.
                Assert.Equal("The password is not valid.", window.Dialogs.Messages.Last());
                Assert.True(window.Manager.ProjectConfig.Authenticated);
                CellEditor editor = window.CellEditor(PatternFixture.CellId);
                Assert.False(ProgramWindow.Field<TextBox>(editor.cellComponentsEditor, "cellNameTextBox").ReadOnly);
            }
        }

        [Fact]
        public void CancelLeavesTheCellNodeLocked()
        {
            using (ProgramWindow window = new ProgramWindow(LockedProject()))
            {
                // A single answer: the prompt is cancelled.
                window.Dialogs.Expect(form => Dialogs.Click(form, "Cancel"));
                window.DoubleClick(window.CellNode(PatternFixture.CellId).Nodes[1]);

                // Zero pending shows that the prompt did open and took its answer; no editor
                // opened after the cancel.
                Assert.Equal(0, window.Dialogs.Pending);
                Assert.False(window.Manager.ProjectConfig.Authenticated);
                Assert.Null(window.CellEditor(PatternFixture.CellId));
            }
        }

        [Fact]
        public void WhileLockedTheCellEditorsFieldsAreReadOnlyUntilThePasswordIsGiven()
        {
            using (ProgramWindow window = new ProgramWindow(LockedProject()))
            {
                // The new cell's editor opens with no password answers queued, so it opens locked.
                window.Dialogs.Expect(ProgramWindow.NewCell("9", "Locked", 1, 1, 1, 0));
                window.Click("cellToolStripMenuItem");

                CellEditor editor = window.CellEditor(9);
                Assert.True(ProgramWindow.Field<TextBox>(editor.cellComponentsEditor, "cellNameTextBox").ReadOnly);
                Assert.False(editor.cellComponentsEditor.ChangeStationsNumbersButton.Enabled);
                // Single requires exactly one infeed station grid, and its Width column is checked
                // again after unlocking.
                StationGridView infeed = ProgramWindow.All<StationGridView>(editor.infeedStationEditor).Single();
                Assert.True(infeed.Columns["Width"].ReadOnly);
                Assert.True(ProgramWindow.All<StationGridView>(editor.dispensingStationsEditor).First().Columns["PalletPackageID"].ReadOnly);

                // The hash that the project file holds is no password.
                window.Dialogs.Expect(ProgramWindow.Password(window.Manager.ProjectConfig.SecurityCheckPassword));
                window.Dialogs.ExpectMessage();
                window.Dialogs.Expect(ProgramWindow.Password("secret"));
                window.DoubleClick(window.CellNode(9));
                Assert.Equal("The password is not valid.", window.Dialogs.Messages.Last());
                // The same editor object is checked again, so the fields unlock without the editor
                // being reopened.
                Assert.False(ProgramWindow.Field<TextBox>(editor.cellComponentsEditor, "cellNameTextBox").ReadOnly);
                Assert.False(infeed.Columns["Width"].ReadOnly);
            }
        }

        [Fact]
        public void OptionsCancelledAfterARefusedValueLeaveTheCheckOff()
        {
            using (ProgramWindow window = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                Options(window, form =>
                {
                    // A path that does not exist, so OK is refused with a message.
                    ProgramWindow.Field<TextBox>(form, "patternsOutputTextBox").Text = "/no/such/folder";
                    // Queued from inside the Options answer, so the message box that OK opens
                    // takes it.
                    window.Dialogs.Expect(message =>
                    {
                        window.Dialogs.Messages.Add(Dialogs.MessageText(message));
                        Dialogs.Click(message, "OK");
                        // Click posts its press, so Cancel on the Options form runs after the
                        // message box's OK.
                        Dialogs.Click(form, "Cancel");
                    });
                    Dialogs.Click(form, "OK");
                });

                Assert.Equal("The pattern files output directory does not exist.", window.Dialogs.Messages.Last());
                // The check was never ticked and the form was cancelled, so it stays off.
                Assert.False(window.Manager.ProjectConfig.SecurityCheck);
            }
        }
    }
}
