/*
 * Reads package rows from the first worksheet of an Excel workbook, or from the comma-separated
 * lines of a text file, checks each row and collects the rows that pass into a separate data set.
 * It then hands that set to a dialog where the user chooses what to merge. SetDataManager must be
 * called before either import method: it supplies the target manager whose validators judge every
 * row, and it creates the fresh source manager that receives them. Both import paths send every
 * row through AddRowToDataSet and then call ShowImportTool once. Rows that fail a check are
 * dropped without any message.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using System.IO;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    public class PackageImport
    {
        /// <summary>
        /// Receives only the rows accepted by this importer; SetDataManager replaces it with a new
        /// manager, so calling that again discards rows imported earlier.
        /// </summary>
        private PatternFileManager.PatternFileManager sourceDataManager;
        /// <summary>
        /// Its validators decide which rows are accepted, and it is passed on to the dialog as the
        /// destination of the import.
        /// </summary>
        private PatternFileManager.PatternFileManager targetDataManager;

        private ResourceManager resourceManager;
        private CultureInfo culture;

        public PackageImport()
        {

        }

        public void SetResourceManager(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;
        }

        public void SetDataManager(PatternFileManager.PatternFileManager targetDataManager)
        {
            this.targetDataManager = targetDataManager;
            // A separate manager keeps imported rows apart from the target until the user confirms
            // them in the dialog.
            this.sourceDataManager = new PatternFileManager.PatternFileManager();
        }

        public void ImportFromExcel()
        {
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
            OpenFileDialog1.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";

            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Microsoft.Office.Interop.Excel.Application excelApplication = new Microsoft.Office.Interop.Excel.Application();
                Workbook excelWorkbook = excelApplication.Workbooks.Open(OpenFileDialog1.FileName, Type.Missing, Type.Missing, Type.Missing,
                                                              Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                                              Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // Sheets indexing in Excel interop starts at 1, so this is the first worksheet.
                Microsoft.Office.Interop.Excel.Worksheet excelWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)excelWorkbook.Sheets[1];
                Microsoft.Office.Interop.Excel.Range rowrange = excelWorksheet.UsedRange;

                // Every row of the used range is read, including any heading row, which goes
                // through the same validation as data rows.
                foreach (Microsoft.Office.Interop.Excel.Range row in rowrange.Rows)
                {
                    int rowNumber = row.Row;
                    // Always reads the fixed columns A to M, so row 5 gives the range "A5:M5",
                    // thirteen cells before empty ones are dropped.
                    string[] content = GetRow("A" + rowNumber.ToString() + ":M" + rowNumber.ToString(), excelWorksheet);
                    AddRowToDataSet(content);
                }
                ShowImportTool();
            }
        }

        private string[] GetRow(string range, Microsoft.Office.Interop.Excel.Worksheet excelWorksheet)
        {
            Microsoft.Office.Interop.Excel.Range row = excelWorksheet.get_Range(range);
            System.Array rowValues = (System.Array)row.Cells.Value2;
            // OfType skips null cells, so empty cells shorten the array; three empty overlap cells
            // leave 10 values, and an empty cell in the middle shifts later values one column
            // left.
            var values = rowValues.OfType<object>().Select(e => e.ToString()).ToArray();
            return values;
        }

        private void AddRowToDataSet(string[] row)
        {
            // Only 10 columns (no overlaps) or 13 columns (with overlaps) are accepted; a row of
            // any other length is ignored.
            if (row.Length == 10 || row.Length == 13)
            {
                string productidString = row[0];
                // Column order: 0 product id, 1 type, 2 name, 3 to 5 length X, width Y, height Z,
                // 6 weight, 7 acceleration, 8 velocity, 9 label position, 10 to 12 overlap side,
                // top and bottom.
                var productids = targetDataManager.ValidateProductIDFormat(productidString);
                if (!productids.Valid) return;

                string typeString = row[1];
                int type = 0;
                if (!int.TryParse(typeString, out type)) return;
                // Type must be 1, 2, 3 or 4.
                if (type < 1 || type > 4) return;

                if (String.IsNullOrEmpty(row[2])) return;
                string productNameString = row[2];
                var productnames = targetDataManager.ValidatePackageName(productNameString);
                if (!productnames.Valid) return;

                string lengthXString = row[3];
                var lengthXs = targetDataManager.ValidatePackageDimension(lengthXString, false);
                if (!lengthXs.Valid) return;
                // Each number is parsed only after its validator has accepted the text.
                double lengthX = Double.Parse(lengthXString);

                string widthYString = row[4];
                var widthYs = targetDataManager.ValidatePackageDimension(widthYString, false);
                if (!widthYs.Valid) return;
                double widthY = Double.Parse(widthYString);

                string heightZString = row[5];
                bool isbaseplate = false;
                // Type 2 rows have their height checked with the flag set to true; other types,
                // and X and Y for all types, use false.
                if (type == 2)
                {
                    isbaseplate = true;
                }
                var heightZs = targetDataManager.ValidatePackageDimension(heightZString, isbaseplate);
                if (!heightZs.Valid) return;
                double heightZ = Double.Parse(heightZString);

                string weightString = row[6].ToString();
                var weights = targetDataManager.ValidatePackageWeight(weightString);
                if (!weights.Valid) return;
                double weight = Double.Parse(weightString);

                string accelerationString = row[7];
                var accelerations = targetDataManager.ValidatePackageAcceleration(accelerationString);
                if (!accelerations.Valid) return;
                double acceleration = Double.Parse(accelerationString);

                string velocityString = row[8];
                var velocitys = targetDataManager.ValidatePackageVelocity(velocityString);
                if (!velocitys.Valid) return;
                double velocity = Double.Parse(velocityString);

                string labelPositionString = row[9].ToString();
                var labelspositions = targetDataManager.ValidatePackageLabelPosition(labelPositionString);
                if (!labelspositions.Valid) return;
                byte labelPosition = Byte.Parse(labelPositionString);

                // Rows with 10 columns keep all three overlaps at 0.
                byte overlapSide = 0;
                byte overlapTop = 0;
                byte overlapBottom = 0;

                if (row.Length == 13)
                {
                    string overlapSideString = row[10].ToString();
                    var overlapSides = targetDataManager.ValidateOverlapFormat(overlapSideString);
                    // An invalid overlap does not reject the row; for example "abc" is replaced by
                    // 0.
                    if (!overlapSides.Valid)
                    {
                        overlapSideString = "0";
                    }
                    overlapSide = Byte.Parse(overlapSideString);

                    string overlapTopString = row[11].ToString();
                    var overlapTops = targetDataManager.ValidateOverlapFormat(overlapTopString);
                    if (!overlapTops.Valid)
                    {
                        overlapTopString = "0";
                    }
                    overlapTop = Byte.Parse(overlapTopString);

                    string overlapBottomString = row[12].ToString();
                    var overlapBottoms = targetDataManager.ValidateOverlapFormat(overlapBottomString);
                    if (!overlapBottoms.Valid)
                    {
                        overlapBottomString = "0";
                    }
                    overlapBottom = Byte.Parse(overlapBottomString);

                }

                // The label position is passed before the weight here, unlike the column order of
                // the input.
                sourceDataManager.DataSet.Package.AddPackageRow(productidString, type, productNameString, lengthX, widthY, heightZ, labelPosition,
                                                                weight, acceleration, velocity, overlapSide, overlapTop, overlapBottom);
            }
        }

        public void ImportFromCSV()
        {
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
            OpenFileDialog1.Filter = "CSV Files (*.csv)|*.csv";

            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // FileShare.ReadWrite lets the file be read while another program still has it
                // open for writing.
                using (FileStream fs = new FileStream(OpenFileDialog1.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                    {
                        string row;
                        while ((row = sr.ReadLine()) != null)
                        {
                            // Fields are split at every comma with no handling of quotes, so a
                            // value that contains a comma gives extra columns and the row fails
                            // the length check.
                            string[] r = row.Split(new char[] { ',' });
                            AddRowToDataSet(r);
                        }
                    }
                }

                ShowImportTool();
            }
        }

        private void ShowImportTool()
        {
            // The dialog opens only if at least one row was accepted; otherwise a localized
            // message is shown.
            if (sourceDataManager.DataSet.Package.Count > 0)
            {
                PackageImportTool packageImportTool = new PackageImportTool();
                packageImportTool.SetResourceManager(resourceManager, culture);
                packageImportTool.SetDataManager(sourceDataManager, targetDataManager);
                packageImportTool.AddPackagesControl();
                packageImportTool.ShowDialog();
            }
            else
            {
                string message = resourceManager.GetString("PatternGenerator_NoDataToImport", culture);
                MessageBox.Show(message);
            }
        }
    }
}
