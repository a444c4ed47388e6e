// Stand-in for the Excel host program's automation API (Microsoft.Office.Interop.Excel): a workbook is read from a tab-separated text file, one sheet row per line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The spreadsheet program. Excel can't run here, so workbooks are read by this stand-in.
    /// </summary>
    public class Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks
        {
            get { return this.workbooks; }
        }
    }

    /// <summary>
    /// The workbooks open in the application.
    /// </summary>
    public class Workbooks
    {
        /// <summary>
        /// Opens a file as a workbook with one sheet. Each line of the file is a sheet row and
        /// its cells are separated by tabs. The other open options are ignored.
        /// </summary>
        public Workbook Open(string fileName, params object[] options)
        {
            List<object[]> rows = new List<object[]>();
            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] texts = line.Split('\t');
                object[] cells = new object[texts.Length];
                for (int i = 0; i < texts.Length; i++)
                {
                    cells[i] = Worksheet.CellValue(texts[i]);
                }
                rows.Add(cells);
            }
            return new Workbook(new Worksheet(rows));
        }
    }

    public class Workbook
    {
        private readonly Sheets sheets;

        internal Workbook(Worksheet worksheet)
        {
            this.sheets = new Sheets(new List<Worksheet> { worksheet });
        }

        public Sheets Sheets
        {
            get { return this.sheets; }
        }
    }

    /// <summary>
    /// The sheets of a workbook, numbered from 1.
    /// </summary>
    public class Sheets
    {
        private readonly List<Worksheet> worksheets;

        internal Sheets(List<Worksheet> worksheets)
        {
            this.worksheets = worksheets;
        }

        public object this[int index]
        {
            get { return this.worksheets[index - 1]; }
        }
    }

    /// <summary>
    /// A sheet of cells. Rows and columns are numbered from 1; column 1 is "A".
    /// </summary>
    public class Worksheet
    {
        // rows[row - 1][column - 1]; a missing cell is empty.
        private readonly List<object[]> rows;

        internal Worksheet(List<object[]> rows)
        {
            this.rows = rows;
        }

        /// <summary>
        /// The value a cell holds for its text: nothing when empty, a double when the text is a
        /// number, else the text.
        /// </summary>
        internal static object CellValue(string text)
        {
            if (text.Length == 0)
            {
                return null;
            }
            double number;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && !double.IsNaN(number) && !double.IsInfinity(number))
            {
                return number;
            }
            return text;
        }

        internal object GetCell(int row, int column)
        {
            if (row < 1 || row > this.rows.Count || column < 1 || column > this.rows[row - 1].Length)
            {
                return null;
            }
            return this.rows[row - 1][column - 1];
        }

        /// <summary>
        /// The smallest block of rows and columns that holds every non-empty cell; cell A1 when
        /// the sheet is empty.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int firstRow = 0, lastRow = 0, firstColumn = 0, lastColumn = 0;
                for (int row = 1; row <= this.rows.Count; row++)
                {
                    for (int column = 1; column <= this.rows[row - 1].Length; column++)
                    {
                        if (this.rows[row - 1][column - 1] != null)
                        {
                            if (firstRow == 0)
                            {
                                firstRow = row;
                            }
                            lastRow = row;
                            firstColumn = firstColumn == 0 ? column : Math.Min(firstColumn, column);
                            lastColumn = Math.Max(lastColumn, column);
                        }
                    }
                }
                if (firstRow == 0)
                {
                    return new Range(this, 1, 1, 1, 1);
                }
                return new Range(this, firstRow, firstColumn, lastRow, lastColumn);
            }
        }

        /// <summary>
        /// The cells of an address such as "B3" or "A1:M1".
        /// </summary>
        public Range get_Range(string address)
        {
            string[] corners = address.Split(':');
            int firstRow, firstColumn, lastRow, lastColumn;
            ParseCell(corners[0], out firstRow, out firstColumn);
            ParseCell(corners[corners.Length - 1], out lastRow, out lastColumn);
            return new Range(this, Math.Min(firstRow, lastRow), Math.Min(firstColumn, lastColumn), Math.Max(firstRow, lastRow), Math.Max(firstColumn, lastColumn));
        }

        private static void ParseCell(string cell, out int row, out int column)
        {
            int i = 0;
            column = 0;
            while (i < cell.Length && char.IsLetter(cell[i]))
            {
                column = column * 26 + (char.ToUpperInvariant(cell[i]) - 'A' + 1);
                i++;
            }
            row = int.Parse(cell.Substring(i), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A block of cells on a sheet.
    /// </summary>
    public class Range
    {
        private readonly Worksheet worksheet;
        private readonly int firstRow;
        private readonly int firstColumn;
        private readonly int lastRow;
        private readonly int lastColumn;

        internal Range(Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            this.worksheet = worksheet;
            this.firstRow = firstRow;
            this.firstColumn = firstColumn;
            this.lastRow = lastRow;
            this.lastColumn = lastColumn;
        }

        /// <summary>
        /// The number of the block's first row.
        /// </summary>
        public int Row
        {
            get { return this.firstRow; }
        }

        public Range Cells
        {
            get { return this; }
        }

        /// <summary>
        /// Each row of the block, as a block of its own.
        /// </summary>
        public IEnumerable<Range> Rows
        {
            get
            {
                for (int row = this.firstRow; row <= this.lastRow; row++)
                {
                    yield return new Range(this.worksheet, row, this.firstColumn, row, this.lastColumn);
                }
            }
        }

        /// <summary>
        /// A single cell's value, or for a larger block an object[rows, columns] numbered from 1.
        /// Empty cells are null, numbers are doubles and text is a string.
        /// </summary>
        public object Value2
        {
            get
            {
                if (this.firstRow == this.lastRow && this.firstColumn == this.lastColumn)
                {
                    return this.worksheet.GetCell(this.firstRow, this.firstColumn);
                }
                int rowCount = this.lastRow - this.firstRow + 1;
                int columnCount = this.lastColumn - this.firstColumn + 1;
                Array values = Array.CreateInstance(typeof(object), new int[] { rowCount, columnCount }, new int[] { 1, 1 });
                for (int row = 1; row <= rowCount; row++)
                {
                    for (int column = 1; column <= columnCount; column++)
                    {
                        values.SetValue(this.worksheet.GetCell(this.firstRow + row - 1, this.firstColumn + column - 1), row, column);
                    }
                }
                return values;
            }
        }
    }
}
