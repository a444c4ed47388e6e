using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PatternGenerator.Tests.PatternFileManager;

namespace PatternGenerator.Tests.ImportExport
{
    /// <summary>
    /// Drives the database import/export tool as the main form opens it and a user works it: the
    /// tables' tabs, the rows chosen in their grids, and the file chosen in the program's file
    /// dialogs (Mono's file dialog, filled in and confirmed).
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
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            FieldInfo owner = dialog.GetType().GetField("owner", field);
            FileDialog fileDialog = owner == null ? null : owner.GetValue(dialog) as FileDialog;
            if (fileDialog == null)
            {
                return;
            }
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", field).GetValue(fileDialog)).Text = path;
            ((Button)typeof(FileDialog).GetField("openSaveButton", field).GetValue(fileDialog)).PerformClick();
        }

        public static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }
    }
}
