/*
 * Tests editor plumbing shared by the program's editors: a BaseTabControl passing Edit commands to
 * its selected tab, a NewCellForm loading a cell in ChangeNSS mode, and a PatternGeneratorEditor
 * dropping unsaved patterns on Clear. CreateProject builds the small project that the last two
 * tests use: a pallet, a box, grippers 3 and 4, and cell 5.
 */
using System.Globalization;
using System.IO;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using Xunit;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;

namespace PatternGenerator.Tests.PatternGeneratorEditor
{
    public class EditorBaseTests
    {
        /// <summary>
        /// A tab whose copy handler only counts calls, so the test can tell whether a command
        /// reached it. The plain CommandHandlerControl beside it is expected to refuse copying.
        /// </summary>
        private class CopyingEditor : CommandHandlerControl
        {
            public int Copies;

            public override void OnCommandCopy()
            {
                Copies++;
            }

            public override bool CanCopy()
            {
                return true;
            }
        }

        /// <summary>
        /// Cell 5 uses gripper 4, and its last four arguments are the station counts that the
        /// ChangeNSS test reads back as 2, 3, 1 and 2.
        /// </summary>
        private static Manager CreateProject()
        {
            var manager = new Manager();
            manager.SetGUIStrings(new KeyNameResourceManager(), CultureInfo.InvariantCulture);
            manager.SetProjectConfig(new ProjectConfiguration());
            manager.DataSet.GenerateGUID();
            manager.AddNewPackage("P1", Globals.PackageType.Pallet, "Pallet", 1200, 800, 150, 25);
            manager.AddNewPackage("B1", Globals.PackageType.Box, "Box", 400, 300, 200, 10);
            manager.AddNewGripper(3, Globals.GripperType.SuctionCup, "Suction");
            manager.AddNewGripper(4, Globals.GripperType.SuctionCup, "Other");
            manager.AddNewCell(5, "Cell 5", 4, 2, 3, 1, 2);
            return manager;
        }

        [Fact]
        public void EditCommandsReachTheEditorOnTheSelectedTab()
        {
            var tabs = new BaseTabControl();
            tabs.SetEventAggregator(new ControlsEventAggregator());
            var plain = new CommandHandlerControl { Name = "Plain" };
            var copying = new CopyingEditor { Name = "Copying" };
            tabs.AddControl(plain);
            tabs.AddControl(copying);

            // No tab is selected explicitly here, so these first assertions rely on the last added
            // control, the copying one, being the selected tab.
            Assert.True(tabs.CanCopy());
            tabs.OnCommandCopy();
            Assert.Equal(1, copying.Copies);

            // After switching to the plain tab the count stays at 1, so the command goes only to
            // the selected tab and not to every tab.
            tabs.SetSelectedControlByName("Plain");
            Assert.False(tabs.CanCopy());
            tabs.OnCommandCopy();
            Assert.Equal(1, copying.Copies);
        }

        [Fact]
        public void ChangingStationNumbersStartsFromTheCellsValues()
        {
            Manager manager = CreateProject();
            var form = new NewCellForm(manager);
            form.SetMode(Globals.CellEditorMode.ChangeNSS);
            // SetMaximumDispensersValues runs before SetSelectedCell, and the test then expects
            // every field to show cell 5's stored values instead of defaults.
            form.SetMaximumDispensersValues();
            form.SetSelectedCell(5);

            Assert.Equal("5", form.CellID);
            Assert.Equal("Cell 5", form.CellName);
            Assert.Equal(4, form.GripperID);
            Assert.Equal(new[] { 2, 3, 1, 2 }, new[] { form.InfeedStationsNumber, form.BuildStationsNumber, form.PalletDispensersNumber, form.SlipsheetDispensersNumber });
        }

        [Fact]
        public void ClosingTheProjectDropsItsUnsavedPatterns()
        {
            // A fresh temporary directory ending in a separator; the finally block deletes it with
            // its contents even when an assertion fails.
            string patternsDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(patternsDirectory);
            try
            {
                var editor = new PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor();
                editor.SetGUIStrings(new KeyNameResourceManager(), CultureInfo.InvariantCulture);
                editor.SetEventAggregator(new ControlsEventAggregator());
                editor.SetPatternFileManager(CreateProject());
                editor.PatternsDirectory = patternsDirectory;
                editor.CreateNewPattern(5);

                // Clear comes before saving, so an empty directory shows that the pattern created
                // for cell 5 was dropped and not written.
                editor.Clear();
                editor.SaveAllPatternFiles();

                Assert.Empty(Directory.GetFiles(patternsDirectory));
            }
            finally
            {
                Directory.Delete(patternsDirectory, true);
            }
        }
    }
}
