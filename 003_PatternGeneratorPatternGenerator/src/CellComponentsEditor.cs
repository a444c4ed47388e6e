using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// The components of one cell: its ID, name, gripper and numbers of stations. The name and
    /// the gripper are written to the cell's row as they are edited; renaming the cell makes the
    /// manager publish CellNameChangedEvent, which renames the tab and the tree node. The numbers
    /// of stations change only through ChangeStationsNumbersButton, handled by the CellEditor.
    /// </summary>
    public partial class CellComponentsEditor : CommandHandlerControl
    {
        private ResourceManager resources;
        private CultureInfo culture;
        private int cellID;
        private Globals.CellEditorMode mode = Globals.CellEditorMode.Edit;
        private bool permissionValid = true;
        private bool gripperListChanged = false;

        public CellComponentsEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the dialog that changes the cell's numbers of stations; its Click is handled by
        /// the CellEditor
        /// </summary>
        public Button ChangeStationsNumbersButton
        {
            get { return changeStationsNumbersButton; }
        }

        /// <summary>
        /// Set when grippers are added or renamed; the gripper list is read again on the next
        /// UpdateData(false).
        /// </summary>
        public bool GripperListChanged
        {
            get { return gripperListChanged; }
            set { gripperListChanged = value; }
        }

        public override void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            this.resources = resources;
            this.culture = culture;
            cellIDLabel.Text = resources.GetString("CellEditor_CellID", culture);
            cellNameLabel.Text = resources.GetString("CellEditor_CellName", culture);
            gripperLabel.Text = resources.GetString("CellEditor_ProductGripper", culture);
            infeedStationsLabel.Text = resources.GetString("CellEditor_InfeedStationsNumber", culture);
            buildStationsLabel.Text = resources.GetString("CellEditor_BuildStationsNumber", culture);
            palletDispensersLabel.Text = resources.GetString("CellEditor_PalletDispensersNumber", culture);
            slipsheetDispensersLabel.Text = resources.GetString("CellEditor_SlipsheetDispensersNumber", culture);
            changeStationsNumbersButton.Text = resources.GetString("CellEditor_ChangeStationsNumbers", culture);
        }

        /// <summary>
        /// Edit: the name and the gripper can be edited. ChangeNSS: they are shown only.
        /// </summary>
        public void SetMode(Globals.CellEditorMode mode)
        {
            this.mode = mode;
            SetFieldsEditable();
        }

        /// <summary>
        /// Sets the upper limits of the numbers of stations shown. They are those of the
        /// NewCellForm that changes them, the same for every product version.
        /// </summary>
        public void SetMaximumDispensersValues(string productVersion)
        {
            infeedStationsNumericUpDown.Maximum = NewCellForm.MaximumStationsNumber;
            buildStationsNumericUpDown.Maximum = NewCellForm.MaximumStationsNumber;
            palletDispensersNumericUpDown.Maximum = NewCellForm.MaximumDispensersNumber;
            slipsheetDispensersNumericUpDown.Maximum = NewCellForm.MaximumDispensersNumber;
        }

        /// <summary>
        /// Shows the cell's values; an unknown ID leaves the fields as they are
        /// </summary>
        public void SetSelectedCell(int cellID)
        {
            this.cellID = cellID;
            SetGrippers();
            ShowCell();
        }

        /// <summary>
        /// bSave writes the name and the gripper shown to the cell's row. Otherwise the gripper
        /// list is read again when it changed, and the cell's values are shown again.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            if (bSave)
            {
                WriteCellName();
                WriteGripper();
                return;
            }
            if (gripperListChanged)
            {
                SetGrippers();
                gripperListChanged = false;
            }
            ShowCell();
        }

        /// <summary>
        /// While locked the name, the gripper and the station numbers cannot be changed
        /// </summary>
        public override void ValidateSecurityCheck(bool PermissionValid)
        {
            permissionValid = PermissionValid;
            SetFieldsEditable();
        }

        private void SetFieldsEditable()
        {
            bool editable = permissionValid && mode == Globals.CellEditorMode.Edit;
            cellNameTextBox.ReadOnly = !editable;
            gripperComboBox.Enabled = editable;
            changeStationsNumbersButton.Enabled = permissionValid;
        }

        private PalletizationDataSet.CellRow FindCell()
        {
            return patternFileManager != null ? patternFileManager.DataSet.Cell.FindByCellID(cellID) : null;
        }

        private void ShowCell()
        {
            PalletizationDataSet.CellRow cellRow = FindCell();
            if (cellRow == null)
            {
                return;
            }
            cellIDTextBox.Text = cellRow.CellID.ToString(CultureInfo.CurrentCulture);
            cellNameTextBox.Text = cellRow.Name;
            gripperComboBox.SelectedIndex = -1;
            foreach (StationGridView.ComboItem item in gripperComboBox.Items)
            {
                if ((int)item.Value == cellRow.GripperID)
                {
                    gripperComboBox.SelectedItem = item;
                    break;
                }
            }
            SetNumericValue(infeedStationsNumericUpDown, cellRow.NumberOfInfeedStations);
            SetNumericValue(buildStationsNumericUpDown, cellRow.NumberOfBuildStations);
            SetNumericValue(palletDispensersNumericUpDown, cellRow.NumberOfPalletDispensingStations);
            SetNumericValue(slipsheetDispensersNumericUpDown, cellRow.NumberOfSlipsheetDispensingStations);
        }

        /// <summary>
        /// Lists the project's grippers as "ID - name"
        /// </summary>
        private void SetGrippers()
        {
            gripperComboBox.Items.Clear();
            if (patternFileManager == null)
            {
                return;
            }
            foreach (PalletizationDataSet.GripperRow gripperRow in patternFileManager.DataSet.Gripper.Rows)
            {
                if (gripperRow.RowState != DataRowState.Deleted)
                {
                    gripperComboBox.Items.Add(new StationGridView.ComboItem(gripperRow.GripperID, gripperRow.GripperID + " - " + gripperRow.Name));
                }
            }
        }

        /// <summary>
        /// A stored number above the limit raises the limit, so it can be shown
        /// </summary>
        private static void SetNumericValue(NumericUpDown numericUpDown, int value)
        {
            if (value > numericUpDown.Maximum)
            {
                numericUpDown.Maximum = value;
            }
            if (value < numericUpDown.Minimum)
            {
                numericUpDown.Minimum = value;
            }
            numericUpDown.Value = value;
        }

        /// <summary>
        /// Writes a new, not empty name; the manager then publishes CellNameChangedEvent
        /// </summary>
        private void WriteCellName()
        {
            PalletizationDataSet.CellRow cellRow = FindCell();
            string name = cellNameTextBox.Text;
            if (cellRow != null && !cellNameTextBox.ReadOnly && name.Trim().Length > 0 && name != cellRow.Name)
            {
                cellRow.Name = name;
            }
        }

        private void WriteGripper()
        {
            PalletizationDataSet.CellRow cellRow = FindCell();
            StationGridView.ComboItem item = gripperComboBox.SelectedItem as StationGridView.ComboItem;
            if (cellRow != null && gripperComboBox.Enabled && item != null && (int)item.Value != cellRow.GripperID)
            {
                cellRow.GripperID = (int)item.Value;
            }
        }

        /// <summary>
        /// An empty name is refused with its message, and the name keeps the focus
        /// </summary>
        private void cellNameTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (!cellNameTextBox.ReadOnly && cellNameTextBox.Text.Trim().Length == 0)
            {
                MessageBox.Show(cellNameLabel.Text + resources.GetString("PatternFileManager_CannotBeEmpty", culture));
                e.Cancel = true;
            }
        }

        private void cellNameTextBox_Validated(object sender, EventArgs e)
        {
            WriteCellName();
        }

        private void gripperComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            WriteGripper();
        }
    }
}
