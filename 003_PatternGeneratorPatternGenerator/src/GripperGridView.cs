using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Grid of the grippers of the data set, one row per gripper: ID, type, name and the four
    /// interference limits. The gripper twin of PackageGridView and CellDataGridView. The limits
    /// are stored in millimetres and shown and typed in the project's length unit. ID and type are
    /// set when the gripper is added and cannot be edited here.
    /// </summary>
    public partial class GripperGridView : CommandHandlerControl
    {
        /// <summary>
        /// First and last column holding a length (the interference limits)
        /// </summary>
        private const int FirstLengthColumn = 3;

        private const int LastLengthColumn = 6;

        private ResourceManager resources;
        private CultureInfo culture;

        /// <summary>
        /// The grid's own view of the Gripper table, so that filtering it leaves the table's
        /// DefaultView (bound elsewhere, e.g. to gripper lists) alone
        /// </summary>
        private DataView gripperView;

        /// <summary>
        /// Set while a length typed in inches is written back in millimetres
        /// </summary>
        private bool convertingValue;

        private readonly Dictionary<Globals.GripperType, string> gripperTypeNames = new Dictionary<Globals.GripperType, string>();

        /// <summary>
        /// Raised when the selected gripper changes
        /// </summary>
        public event EventHandler SelectedGripperChanged;

        public GripperGridView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Localized names of the gripper types (All and the seven types), filled by SetGUIStrings
        /// </summary>
        public Dictionary<Globals.GripperType, string> GripperTypeNames
        {
            get { return gripperTypeNames; }
        }

        /// <summary>
        /// ID of the gripper of the current row, or 0 when no row is current
        /// </summary>
        public int SelectedGripperID
        {
            get
            {
                DataGridViewRow row = gripperDataGridView.CurrentRow;
                if (row == null && gripperDataGridView.SelectedRows.Count > 0)
                {
                    row = gripperDataGridView.SelectedRows[0];
                }
                return row != null && row.Cells[0].Value != null ? Convert.ToInt32(row.Cells[0].Value) : 0;
            }
        }

        /// <summary>
        /// True while a cell is being edited
        /// </summary>
        public bool IsEditing
        {
            get { return gripperDataGridView.IsCurrentCellInEditMode; }
        }

        public override void SetPatternFileManager(PatternFileManager.PatternFileManager patternFileManager)
        {
            base.SetPatternFileManager(patternFileManager);
            SetGridViewData();
        }

        public override void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            this.resources = resources;
            this.culture = culture;
            string lengthUnit = resources.GetString(IsImperial() ? "PatternGenerator_Inch" : "PatternGenerator_Millimeter", culture);
            gripperIDDataGridViewTextBoxColumn.HeaderText = resources.GetString("GripperEditor_GripperID", culture);
            typeDataGridViewTextBoxColumn.HeaderText = resources.GetString("PatternGenerator_Type", culture);
            nameDataGridViewTextBoxColumn.HeaderText = resources.GetString("PatternGenerator_Name", culture);
            negativeConstraintXDataGridViewTextBoxColumn.HeaderText = resources.GetString("InfeedStationEditor_NegXInterference", culture) + lengthUnit;
            positiveConstraintXDataGridViewTextBoxColumn.HeaderText = resources.GetString("InfeedStationEditor_PosXInterference", culture) + lengthUnit;
            negativeConstraintYDataGridViewTextBoxColumn.HeaderText = resources.GetString("InfeedStationEditor_NegYInterference", culture) + lengthUnit;
            positiveConstraintYDataGridViewTextBoxColumn.HeaderText = resources.GetString("InfeedStationEditor_PosYInterference", culture) + lengthUnit;

            gripperTypeNames[Globals.GripperType.All] = resources.GetString("PatternGenerator_All", culture);
            gripperTypeNames[Globals.GripperType.SuctionCup] = resources.GetString("PatternGenerator_Vacuum", culture);
            gripperTypeNames[Globals.GripperType.ClampFixedEdge] = resources.GetString("PatternGenerator_ClampFixedEdge", culture);
            gripperTypeNames[Globals.GripperType.ClampMovingEdge] = resources.GetString("PatternGenerator_ClampMovingEdge", culture);
            gripperTypeNames[Globals.GripperType.FixedFork] = resources.GetString("PatternGenerator_FixedFork", culture);
            gripperTypeNames[Globals.GripperType.RetractableFork] = resources.GetString("PatternGenerator_RetractableFork", culture);
            gripperTypeNames[Globals.GripperType.VariableStrokeFork] = resources.GetString("PatternGenerator_VariableStrokeFork", culture);
            gripperTypeNames[Globals.GripperType.BagGripper] = resources.GetString("PatternGenerator_BagGripper", culture);
        }

        private void GripperGridView_Load(object sender, EventArgs e)
        {
            for (int column = FirstLengthColumn; column <= LastLengthColumn; column++)
            {
                gripperDataGridView.Columns[column].DefaultCellStyle.Format = "N3";
            }
        }

        /// <summary>
        /// Binds the grid to the grippers of the file manager's data set
        /// </summary>
        public void SetGridViewData()
        {
            gripperDataGridView.DataSource = null;
            gripperView = patternFileManager.DataSet == null ? null : new DataView(patternFileManager.DataSet.Gripper);
            gripperDataGridView.DataSource = gripperView;
        }

        /// <summary>
        /// Shows only the grippers of one type; Globals.GripperType.All (None, Standard) shows all
        /// </summary>
        public void FilterGripperType(int gripperType)
        {
            if (gripperView != null)
            {
                gripperView.RowFilter = gripperType == (int)Globals.GripperType.All ? null : string.Format(CultureInfo.InvariantCulture, "Type = {0}", gripperType);
            }
        }

        /// <summary>
        /// Selects the last row (the gripper added last) and makes it current
        /// </summary>
        public void SelectLast()
        {
            if (gripperDataGridView.Rows.Count > 0)
            {
                SelectRow(gripperDataGridView.Rows.Count - 1);
            }
        }

        /// <summary>
        /// Selects the row of a gripper and makes it current; false when the gripper is not shown
        /// </summary>
        public bool SelectGripper(int gripperID)
        {
            foreach (DataGridViewRow row in gripperDataGridView.Rows)
            {
                if (row.Cells[0].Value != null && Convert.ToInt32(row.Cells[0].Value) == gripperID)
                {
                    SelectRow(row.Index);
                    return true;
                }
            }
            return false;
        }

        private void SelectRow(int rowIndex)
        {
            gripperDataGridView.ClearSelection();
            gripperDataGridView.CurrentCell = gripperDataGridView.Rows[rowIndex].Cells[nameDataGridViewTextBoxColumn.Index];
            gripperDataGridView.Rows[rowIndex].Selected = true;
        }

        public void SetGridViewReadOnly()
        {
            foreach (DataGridViewColumn column in gripperDataGridView.Columns)
            {
                column.ReadOnly = true;
            }
        }

        /// <summary>
        /// Enables the selection of several whole rows
        /// </summary>
        public void SetGridViewRowMultiSelect()
        {
            gripperDataGridView.MultiSelect = true;
            gripperDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Gets the gripper rows of the selected grid rows if onlySelected is true, else of all
        /// grid rows
        /// </summary>
        public List<PalletizationDataSet.GripperRow> GetGrippersID(bool onlySelected)
        {
            List<PalletizationDataSet.GripperRow> grippers = new List<PalletizationDataSet.GripperRow>();
            foreach (DataGridViewRow row in gripperDataGridView.Rows)
            {
                if ((!onlySelected || row.Selected) && row.Cells[0].Value != null)
                {
                    PalletizationDataSet.GripperRow gripperRow = patternFileManager.DataSet.Gripper.FindByGripperID(Convert.ToInt32(row.Cells[0].Value));
                    if (gripperRow != null)
                    {
                        grippers.Add(gripperRow);
                    }
                }
            }
            return grippers;
        }

        private bool IsImperial()
        {
            return patternFileManager != null && patternFileManager.ProjectConfig.Units[Globals.Quantity.Length] == Globals.Unit.Imperial;
        }

        private static bool IsLengthColumn(int columnIndex)
        {
            return columnIndex >= FirstLengthColumn && columnIndex <= LastLengthColumn;
        }

        /// <summary>
        /// The type is shown by its name. Lengths are kept in millimetres and only shown in
        /// inches.
        /// </summary>
        private void gripperDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            string typeName;
            if (e.ColumnIndex == typeDataGridViewTextBoxColumn.Index && e.Value is int && gripperTypeNames.TryGetValue((Globals.GripperType)(int)e.Value, out typeName))
            {
                e.Value = typeName;
                e.FormattingApplied = true;
            }
            else if (IsLengthColumn(e.ColumnIndex) && e.Value is double && IsImperial())
            {
                e.Value = (double)e.Value * Globals.MillimeterToInch;
            }
        }

        /// <summary>
        /// A length typed in inches is stored in millimetres. Writing the converted value raises
        /// this event again, which the flag lets through unconverted.
        /// </summary>
        private void gripperDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (IsLengthColumn(e.ColumnIndex) && e.RowIndex >= 0 && IsImperial() && !convertingValue)
            {
                DataGridViewCell cell = gripperDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (cell.Value is double)
                {
                    convertingValue = true;
                    cell.Value = (double)cell.Value / Globals.MillimeterToInch;
                    convertingValue = false;
                }
            }
        }

        private void gripperDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (resources == null || gripperDataGridView.Columns[e.ColumnIndex].ReadOnly || !gripperDataGridView.IsCurrentCellInEditMode)
            {
                return;
            }

            string text = e.FormattedValue == null ? string.Empty : e.FormattedValue.ToString();
            string header = gripperDataGridView.Columns[e.ColumnIndex].HeaderText;
            double value;
            if (string.IsNullOrEmpty(text))
            {
                MessageBox.Show(header + resources.GetString("PatternFileManager_CannotBeEmpty", culture));
                e.Cancel = true;
            }
            else if (IsLengthColumn(e.ColumnIndex) && !double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, culture ?? CultureInfo.CurrentCulture, out value))
            {
                MessageBox.Show(header + resources.GetString("PatternFileManager_MustBeNumber", culture));
                e.Cancel = true;
            }
        }

        private void gripperDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        private void gripperDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectedGripperChanged != null)
            {
                SelectedGripperChanged(this, EventArgs.Empty);
            }
        }
    }
}
