/*
 * UI tests of the package import from the CSV and Excel menu items, run through ProgramWindow on a
 * project that holds box 1. WritePackages writes the same four packages either way. Dialogs
 * answers the file chooser with that file and then drives the import tool. The tests check which
 * rows the tool offers and which packages end up in the project.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PatternGenerator.Tests.PatternGeneratorEditor
{
    // Needs a display: run under xvfb-run.
    public class PackageImportTests
    {
        /// <summary>
        /// Writes package lines in the import's field order (product ID, type, name, length,
        /// width, height, weight, acceleration, velocity, label position and, optionally, the
        /// three overlaps): box 1 again, a pallet base plate of height 0, a box too long and a box
        /// of height 0.
        /// </summary>
        static string WritePackages(ProgramWindow program, string fileName, string separator)
        {
            // Written into the program's folder; the .xlsx name gets the same text lines, joined
            // by tabs.
            string file = Path.Combine(program.Folder, fileName);
            File.WriteAllLines(file, new[]
            {
                string.Join(separator, "1", "1", "Box A", "400", "300", "200", "10", "100", "100", "0"),
                string.Join(separator, "7", "2", "Pallet B", "1200", "800", "0", "25", "100", "100", "0", "0", "0", "0"),
                string.Join(separator, "8", "1", "Box C", "5000", "300", "200", "10", "100", "100", "0"),
                string.Join(separator, "9", "1", "Box D", "400", "300", "0", "10", "100", "100", "0"),
            });
            return file;
        }

        static DataGridView Grid(Form importTool)
        {
            // Single() expects the import tool to hold exactly one grid.
            return Dialogs.All(importTool).OfType<DataGridView>().Single();
        }

        [Theory]
        [InlineData("csvToolStripMenuItem", "Packages.csv", ",")]
        [InlineData("excelToolStripMenuItem", "Packages.xlsx", "\t")]
        public void ImportAddsTheValidPackagesThatAreNotInTheProject(string menuItem, string fileName, string separator)
        {
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                program.Click("boxToolStripMenuItem");
                List<object> offered = null;
                // The file chooser is answered first, then the import tool, whose offered product
                // IDs are read while the tool is still open.
                program.Dialogs.Expect(Dialogs.ChooseFile(WritePackages(program, fileName, separator)));
                program.Dialogs.Expect(importTool =>
                {
                    offered = Grid(importTool).Rows.Cast<DataGridViewRow>().Select(row => row.Cells["productIDDataGridViewTextBoxColumn"].Value).ToList();
                    ((Button)importTool.Controls.Find("importButton", true)[0]).PerformClick();
                });

                program.Click(menuItem);

                // Boxes 8 and 9 are not offered, the first being too long and the second having
                // height 0, while the pallet with height 0 is offered. Product 1 is offered even
                // though the project already has it.
                Assert.Equal(new object[] { "1", "7" }, offered);
                // With the default choice, the project's box 1 keeps its name "Box 1", and only
                // pallet 7 is added.
                Assert.Equal(new[] { "1 Box 1", "7 Pallet B" }, program.DataSet.Package.Select(p => p.ProductID + " " + p.Name));
                Assert.Empty(program.Dialogs.Messages);
            }
        }

        [Fact]
        public void OnlyTheSelectedPackagesAreImportedAndReplaceOverwritesTheProjectsPackage()
        {
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                program.Click("boxToolStripMenuItem");
                program.Dialogs.Expect(Dialogs.ChooseFile(WritePackages(program, "Packages.csv", ",")));
                program.Dialogs.Expect(importTool =>
                {
                    ((CheckBox)importTool.Controls.Find("onlySelectedCheckBox", true)[0]).Checked = true;
                    ((ComboBox)importTool.Controls.Find("existingDataComboBox", true)[0]).SelectedIndex = 1;
                    // Only the first row, product 1, is selected, and index 1 of the existing-data
                    // combo box is the replace option.
                    Grid(importTool).ClearSelection();
                    Grid(importTool).Rows[0].Selected = true;
                    ((Button)importTool.Controls.Find("importButton", true)[0]).PerformClick();
                });

                program.Click("csvToolStripMenuItem");

                // Pallet 7 is not selected and stays out, while box 1 takes the file's name and
                // length.
                Assert.Equal(new[] { "1 Box A 400" }, program.DataSet.Package.Select(p => p.ProductID + " " + p.Name + " " + p.LengthX));
            }
        }
    }
}
