using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.Tests.PatternGeneratorEditor;

namespace PatternGenerator.Tests.ImportExport
{
    /// <summary>
    /// Drives the database import/export tool as the main form opens it and a user works it: the
    /// tables' tabs, the rows chosen in their grids, and the file typed into the file dialogs.
    /// </summary>
    internal static class ImportExportTool
    {
        public static DatabaseImportExportTool Create()
        {
            var tool = new DatabaseImportExportTool();
            tool.SetResourceManager(new KeyNameResourceManager(), CultureInfo.InvariantCulture);
            return tool;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static TabControl Tabs(DatabaseImportExportTool tool)
        {
            return Find<TabControl>(tool, "dataTabControl");
        }

        /// <summary>The grid on a table's tab.</summary>
        public static DataGridView Grid(DatabaseImportExportTool tool, string table)
        {
            Control view = (Control)Tabs(tool).TabPages[table].Tag;
            return view.Controls.OfType<DataGridView>().Single();
        }

        /// <summary>Selects just the grid rows whose data row passes the test.</summary>
        public static void Choose(DatabaseImportExportTool tool, string table, Func<DataRow, bool> chosen)
        {
            DataGridView grid = Grid(tool, table);
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
            {
                row.Selected = chosen(((DataRowView)row.DataBoundItem).Row);
            }
        }

        /// <summary>Clicks the tool's Import or Export button.</summary>
        public static void Click(DatabaseImportExportTool tool)
        {
            Find<Button>(tool, "button").PerformClick();
        }

        /// <summary>
        /// Types the path into an open or save file dialog and confirms it; other dialogs are left
        /// alone.
        /// </summary>
        public static void ChooseFile(Form dialog, string path)
        {
            ComboBox fileName = ProgramWindow.All(dialog).OfType<ComboBox>().FirstOrDefault(box => box.DropDownStyle == ComboBoxStyle.DropDown);
            if (fileName != null)
            {
                fileName.Text = path;
                ProgramWindow.All(dialog).OfType<Button>().First(button => button.Text.Contains("Open") || button.Text.Contains("Save")).PerformClick();
            }
        }

        public static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }
    }
}
