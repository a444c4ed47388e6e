using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Grid of the station rows of one cell, shared by the infeed, build and dispensing station
    /// editors. Edits write the rows through the binding. Number columns hold a range: a typed
    /// value outside it, an empty value or one that is not a number is refused with its message.
    /// Length columns are kept in millimetres and shown in the project's length unit.
    /// </summary>
    public class StationGridView : DataGridView
    {
        /// <summary>
        /// Largest width, interference and roll value of a station, in millimetres, as for a
        /// package dimension
        /// </summary>
        public const double MaximumDimension = 4000.0;

        /// <summary>
        /// Largest distance of the robot from a station on each axis, in millimetres
        /// </summary>
        public const double MaximumRobotPosition = 10000.0;

        /// <summary>
        /// Gripper orientation restrictions are a bit mask: 1 forbids 0 degrees, 2 forbids 90, 4
        /// forbids 180 and 8 forbids 270
        /// </summary>
        public const int MaximumGripperOrientationRestriction = 15;

        /// <summary>
        /// Range of a number column, in millimetres for a length column
        /// </summary>
        private class NumberRange
        {
            public double Minimum;
            public double Maximum;
            public bool IsLength;
            public bool IsInteger;
        }

        /// <summary>
        /// Entry of a combo box column: the stored value, of the column's type, and its text
        /// </summary>
        public class ComboItem
        {
            public ComboItem(object value, string text)
            {
                Value = value;
                Text = text;
            }

            public object Value { get; private set; }

            public string Text { get; private set; }
        }

        /// <summary>
        /// A combo box column's entries and the hidden column that holds the chosen value
        /// </summary>
        private class ComboColumn
        {
            public DataGridViewColumn ValueColumn;
            public List<ComboItem> Items;
        }

        private readonly Dictionary<DataGridViewComboBoxColumn, ComboColumn> comboColumns = new Dictionary<DataGridViewComboBoxColumn, ComboColumn>();
        private bool showingComboTexts = false;
        private readonly Dictionary<DataGridViewColumn, NumberRange> numberRanges = new Dictionary<DataGridViewColumn, NumberRange>();
        private readonly List<DataGridViewColumn> fixedReadOnlyColumns = new List<DataGridViewColumn>();
        private readonly List<DataGridViewColumn> requiredColumns = new List<DataGridViewColumn>();
        private PatternFileManager.PatternFileManager patternFileManager;
        private bool convertingLength = false;
        private ResourceManager resources;
        private CultureInfo culture;

        public StationGridView()
        {
            this.AutoGenerateColumns = false;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CellValidating += new DataGridViewCellValidatingEventHandler(StationGridView_CellValidating);
            this.CellFormatting += new DataGridViewCellFormattingEventHandler(StationGridView_CellFormatting);
            this.CellValueChanged += new DataGridViewCellEventHandler(StationGridView_CellValueChanged);
            this.CellEndEdit += new DataGridViewCellEventHandler(StationGridView_CellEndEdit);
            this.DataBindingComplete += (sender, e) => ShowComboTexts();
            this.DataError += new DataGridViewDataErrorEventHandler(StationGridView_DataError);
        }

        /// <summary>
        /// Values are checked only once the grid is populated, so binding never shows messages.
        /// </summary>
        public bool Populated { get; set; }

        public void SetPatternFileManager(PatternFileManager.PatternFileManager patternFileManager)
        {
            this.patternFileManager = patternFileManager;
        }

        public void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            this.resources = resources;
            this.culture = culture;
        }

        /// <summary>
        /// The station ID column: bound to StationID and never editable
        /// </summary>
        public DataGridViewTextBoxColumn AddStationIDColumn()
        {
            DataGridViewTextBoxColumn column = AddTextColumn("StationID", false);
            fixedReadOnlyColumns.Add(column);
            column.ReadOnly = true;
            return column;
        }

        public DataGridViewTextBoxColumn AddTextColumn(string dataPropertyName, bool required)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = dataPropertyName;
            column.DataPropertyName = dataPropertyName;
            column.HeaderText = dataPropertyName;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            if (required)
            {
                requiredColumns.Add(column);
            }
            this.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// A number column whose values lie from minimum to maximum (millimetres for a length)
        /// </summary>
        public DataGridViewTextBoxColumn AddNumberColumn(string dataPropertyName, double minimum, double maximum, bool isLength)
        {
            DataGridViewTextBoxColumn column = AddTextColumn(dataPropertyName, true);
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (isLength)
            {
                column.DefaultCellStyle.Format = "0.000";
            }
            numberRanges.Add(column, new NumberRange { Minimum = minimum, Maximum = maximum, IsLength = isLength });
            return column;
        }

        /// <summary>
        /// A whole number column whose values lie from minimum to maximum
        /// </summary>
        public DataGridViewTextBoxColumn AddIntegerColumn(string dataPropertyName, int minimum, int maximum)
        {
            DataGridViewTextBoxColumn column = AddTextColumn(dataPropertyName, true);
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            numberRanges.Add(column, new NumberRange { Minimum = minimum, Maximum = maximum, IsInteger = true });
            return column;
        }

        /// <summary>
        /// A column whose value is chosen from a list. The list shows texts and the row keeps the
        /// value of the chosen text, in a hidden column bound to the data: the combo box column
        /// itself holds only the texts, because Mono's combo box cells do not turn a text into its
        /// value.
        /// </summary>
        public DataGridViewComboBoxColumn AddComboColumn(string dataPropertyName)
        {
            DataGridViewTextBoxColumn valueColumn = AddTextColumn(dataPropertyName + "Value", false);
            valueColumn.DataPropertyName = dataPropertyName;
            valueColumn.Visible = false;
            DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
            column.Name = dataPropertyName;
            column.HeaderText = dataPropertyName;
            column.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            column.FlatStyle = FlatStyle.Flat;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Columns.Add(column);
            comboColumns.Add(column, new ComboColumn { ValueColumn = valueColumn, Items = new List<ComboItem>() });
            return column;
        }

        /// <summary>
        /// Gives a combo box column its entries; their values must have the type of the column's
        /// data, and their texts must differ.
        /// </summary>
        public void SetComboItems(string columnName, List<ComboItem> items)
        {
            DataGridViewComboBoxColumn column = (DataGridViewComboBoxColumn)this.Columns[columnName];
            comboColumns[column].Items = items;
            column.Items.Clear();
            column.Items.AddRange(items.Select(item => (object)item.Text).ToArray());
            ShowComboTexts();
        }

        /// <summary>
        /// The entries of a combo box column
        /// </summary>
        public List<ComboItem> GetComboItems(string columnName)
        {
            return comboColumns[(DataGridViewComboBoxColumn)this.Columns[columnName]].Items;
        }

        /// <summary>
        /// The entries of a pallet or slipsheet orientation column (a byte). The pattern helper
        /// turns the pallet or slipsheet by 90 degrees only for Globals.Orientation.LengthOnY (2);
        /// a new station holds 0, which lies along X.
        /// </summary>
        public static List<ComboItem> OrientationItems(ResourceManager resources, CultureInfo culture)
        {
            return new List<ComboItem> {
                new ComboItem((byte)0, resources.GetString("CellEditor_LengthOnX", culture)),
                new ComboItem((byte)Globals.Orientation.LengthOnY, resources.GetString("CellEditor_LengthOnY", culture)) };
        }

        /// <summary>
        /// Shows the rows of the table that belong to the cell, in station order
        /// </summary>
        public void SetRows(DataTable table, int cellID)
        {
            this.DataSource = new DataView(table, "CellID = " + cellID.ToString(CultureInfo.InvariantCulture), "StationID", DataViewRowState.CurrentRows);
            ShowComboTexts();
        }

        /// <summary>
        /// Shows the rows' values again, the chosen entries included
        /// </summary>
        public override void Refresh()
        {
            ShowComboTexts();
            base.Refresh();
        }

        /// <summary>
        /// Each combo box cell shows the entry of its row's value; a value no entry holds (for
        /// example a deleted package) is shown empty.
        /// </summary>
        private void ShowComboTexts()
        {
            showingComboTexts = true;
            foreach (KeyValuePair<DataGridViewComboBoxColumn, ComboColumn> combo in comboColumns)
            {
                foreach (DataGridViewRow row in this.Rows)
                {
                    object value = row.Cells[combo.Value.ValueColumn.Index].Value;
                    ComboItem item = combo.Value.Items.FirstOrDefault(entry => entry.Value.Equals(value));
                    row.Cells[combo.Key.Index].Value = item != null ? item.Text : null;
                }
            }
            showingComboTexts = false;
        }

        public void ClearRows()
        {
            this.DataSource = null;
        }

        /// <summary>
        /// Ends the edit in progress and writes the edited row, so the data set holds its values
        /// </summary>
        public void EndEdits()
        {
            this.EndEdit();
            EndRowEdit();
        }

        /// <summary>
        /// Sizes the grid to its columns and rows, so no empty area is shown
        /// </summary>
        public void FitToContent()
        {
            // The widths and heights are added up here: Mono's GetColumnsWidth and GetRowsHeight
            // count no column or row as visible.
            int width = this.RowHeadersVisible ? this.RowHeadersWidth : 0;
            foreach (DataGridViewColumn column in this.Columns)
            {
                width += column.Visible ? column.Width : 0;
            }
            int height = this.ColumnHeadersVisible ? this.ColumnHeadersHeight : 0;
            foreach (DataGridViewRow row in this.Rows)
            {
                height += row.Visible ? row.Height : 0;
            }
            this.Width = width + 2;
            this.Height = height + 2;
        }

        /// <summary>
        /// While locked every column is read-only; unlocked, only the station ID stays read-only.
        /// </summary>
        public void SetLocked(bool locked)
        {
            foreach (DataGridViewColumn column in this.Columns)
            {
                column.ReadOnly = locked || fixedReadOnlyColumns.Contains(column);
            }
        }

        /// <summary>
        /// The message for a typed value of the column, or null when it is accepted
        /// </summary>
        public string CheckValue(int columnIndex, string text)
        {
            DataGridViewColumn column = this.Columns[columnIndex];
            NumberRange range;
            bool isNumber = numberRanges.TryGetValue(column, out range);
            if (!isNumber && !requiredColumns.Contains(column))
            {
                return null;
            }
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
            {
                return column.HeaderText + GetString("PatternFileManager_CannotBeEmpty");
            }
            if (isNumber)
            {
                double value;
                int integer;
                if (range.IsInteger && !int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out integer))
                {
                    return column.HeaderText + GetString("PatternGenerator_MustBeUnsignedInteger");
                }
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    return column.HeaderText + GetString("PatternFileManager_MustBeNumber");
                }
                double factor = LengthFactor(range);
                double minimum = Math.Round(range.Minimum * factor, 3);
                double maximum = Math.Round(range.Maximum * factor, 3);
                if (value < minimum || value > maximum)
                {
                    return column.HeaderText + string.Format(GetString("PatternGenerator_ValueRangeError"), minimum, maximum);
                }
            }
            return null;
        }

        private void StationGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only a value the user has changed is checked: a cell left unchanged (for example an
            // empty robot position of an older project) is not refused.
            if (!Populated || e.ColumnIndex < 0 || e.RowIndex < 0
                || Convert.ToString(e.FormattedValue) == Convert.ToString(this[e.ColumnIndex, e.RowIndex].FormattedValue))
            {
                return;
            }
            string message = CheckValue(e.ColumnIndex, Convert.ToString(e.FormattedValue));
            if (message != null)
            {
                MessageBox.Show(message);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A length is shown in inches when the project's length unit is the inch
        /// </summary>
        private void StationGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            NumberRange range;
            if (e.ColumnIndex < 0 || !numberRanges.TryGetValue(this.Columns[e.ColumnIndex], out range) || !(e.Value is double))
            {
                return;
            }
            double factor = LengthFactor(range);
            if (factor != 1.0)
            {
                e.Value = ((double)e.Value * factor).ToString(e.CellStyle.Format, CultureInfo.CurrentCulture);
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// A length typed in inches is stored in millimetres. The value is converted once it is
        /// in the cell, as the package grid does, because Mono raises no CellParsing.
        /// </summary>
        private void StationGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewComboBoxColumn comboColumn = e.ColumnIndex >= 0 ? this.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn : null;
            if (comboColumn != null && comboColumns.ContainsKey(comboColumn))
            {
                WriteComboValue(comboColumn, e.RowIndex);
                return;
            }
            NumberRange range;
            if (!Populated || convertingLength || e.ColumnIndex < 0 || e.RowIndex < 0
                || !numberRanges.TryGetValue(this.Columns[e.ColumnIndex], out range) || LengthFactor(range) == 1.0)
            {
                return;
            }
            object value = this[e.ColumnIndex, e.RowIndex].Value;
            if (value is double)
            {
                // Writing the cell raises CellValueChanged again; the flag keeps that call from
                // converting the value a second time.
                convertingLength = true;
                this[e.ColumnIndex, e.RowIndex].Value = (double)value / LengthFactor(range);
                convertingLength = false;
            }
        }

        /// <summary>
        /// The value of the chosen entry goes to the row
        /// </summary>
        private void WriteComboValue(DataGridViewComboBoxColumn column, int rowIndex)
        {
            if (showingComboTexts || rowIndex < 0)
            {
                return;
            }
            ComboColumn combo = comboColumns[column];
            string text = this[column.Index, rowIndex].Value as string;
            ComboItem item = combo.Items.FirstOrDefault(entry => entry.Text == text);
            if (item != null && !item.Value.Equals(this[combo.ValueColumn.Index, rowIndex].Value))
            {
                this[combo.ValueColumn.Index, rowIndex].Value = item.Value;
            }
        }

        /// <summary>
        /// Each edited value is written to the row at once: a row left in edit holds it only as a
        /// proposed value, which the project file does not get.
        /// </summary>
        private void StationGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            EndRowEdit();
        }

        private void EndRowEdit()
        {
            if (this.DataSource != null)
            {
                this.BindingContext[this.DataSource].EndCurrentEdit();
            }
        }

        /// <summary>
        /// A stored value that no entry of a combo box shows (for example a deleted package) is
        /// shown empty; other errors are shown.
        /// </summary>
        private void StationGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
            if ((e.Context & (DataGridViewDataErrorContexts.Display | DataGridViewDataErrorContexts.Formatting)) == 0)
            {
                MessageBox.Show(e.Exception.Message);
            }
        }

        /// <summary>
        /// The unit text that follows the header of a length column, e.g. " (mm)"
        /// </summary>
        public string LengthUnitText()
        {
            bool inch = patternFileManager != null && patternFileManager.ProjectConfig.Units[Globals.Quantity.Length] == Globals.Unit.Inch;
            return GetString(inch ? "PatternGenerator_Inch" : "PatternGenerator_Millimeter");
        }

        private double LengthFactor(NumberRange range)
        {
            if (range.IsLength && patternFileManager != null
                && patternFileManager.ProjectConfig.Units[Globals.Quantity.Length] == Globals.Unit.Inch)
            {
                return Globals.MillimeterToInch;
            }
            return 1.0;
        }

        private string GetString(string name)
        {
            return resources != null ? resources.GetString(name, culture) : name;
        }
    }
}
