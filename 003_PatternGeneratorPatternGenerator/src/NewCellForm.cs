using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Asks for a new cell: its ID, name, gripper and the numbers of infeed, build, pallet
    /// dispensing and slipsheet dispensing stations. In ChangeNSS mode it shows an existing cell
    /// and only the station numbers can be changed. The caller adds or updates the cell; a
    /// duplicate ID is refused there.
    /// </summary>
    public class NewCellForm : Form
    {
        /// <summary>
        /// Upper limit of the infeed and build station numbers.
        /// </summary>
        public const int MaximumStationsNumber = 10;
        /// <summary>
        /// Upper limit of the pallet and slipsheet dispenser numbers.
        /// </summary>
        public const int MaximumDispensersNumber = 10;

        public enum GUIMode
        {
            NewCell
        }

        private ResourceManager resources;
        private CultureInfo culture;
        private PatternFileManager.PatternFileManager patternFileManager;

        private Label cellIDLabel;
        private Label cellNameLabel;
        private Label gripperLabel;
        private Label infeedStationsLabel;
        private Label buildStationsLabel;
        private Label palletDispensersLabel;
        private Label slipsheetDispensersLabel;
        private TextBox cellIDTextBox;
        private TextBox cellNameTextBox;
        private ComboBox gripperComboBox;
        private NumericUpDown infeedStationsNumericUpDown;
        private NumericUpDown buildStationsNumericUpDown;
        private NumericUpDown palletDispensersNumericUpDown;
        private NumericUpDown slipsheetDispensersNumericUpDown;
        private Button okButton;
        private Button cancelButton;

        public NewCellForm(PatternFileManager.PatternFileManager patternFileManager)
        {
            InitializeComponent();
            this.patternFileManager = patternFileManager;
            SetMaximumDispensersValues();
            SetGrippers();
        }

        #region Properties
        /// <summary>
        /// The text as typed; in NewCell mode OK is only accepted when it is an integer of at least
        /// 1 (an ID of 0 or less stands for "the first cell" elsewhere).
        /// </summary>
        public string CellID
        {
            get { return cellIDTextBox.Text.Trim(); }
        }

        public string CellName
        {
            get { return cellNameTextBox.Text; }
        }

        /// <summary>
        /// ID of the selected gripper, 0 when the project has none.
        /// </summary>
        public int GripperID
        {
            get
            {
                GripperItem item = gripperComboBox.SelectedItem as GripperItem;
                return item != null ? item.GripperID : 0;
            }
        }

        public int InfeedStationsNumber
        {
            get { return (int)infeedStationsNumericUpDown.Value; }
        }

        public int BuildStationsNumber
        {
            get { return (int)buildStationsNumericUpDown.Value; }
        }

        public int PalletDispensersNumber
        {
            get { return (int)palletDispensersNumericUpDown.Value; }
        }

        public int SlipsheetDispensersNumber
        {
            get { return (int)slipsheetDispensersNumericUpDown.Value; }
        }
        #endregion Properties

        #region Public Methods
        public void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            this.resources = resources;
            this.culture = culture;

            this.Text = resources.GetString("NewCellForm_NewCell", culture);
            cellIDLabel.Text = resources.GetString("CellEditor_CellID", culture);
            cellNameLabel.Text = resources.GetString("CellEditor_CellName", culture);
            gripperLabel.Text = resources.GetString("CellEditor_ProductGripper", culture);
            infeedStationsLabel.Text = resources.GetString("CellEditor_InfeedStationsNumber", culture);
            buildStationsLabel.Text = resources.GetString("CellEditor_BuildStationsNumber", culture);
            palletDispensersLabel.Text = resources.GetString("CellEditor_PalletDispensersNumber", culture);
            slipsheetDispensersLabel.Text = resources.GetString("CellEditor_SlipsheetDispensersNumber", culture);
            okButton.Text = resources.GetString("PatternGenerator_OK", culture);
            cancelButton.Text = resources.GetString("PatternGenerator_Cancel", culture);
        }

        /// <summary>
        /// NewCell: every field can be edited.
        /// </summary>
        public void SetMode(GUIMode mode)
        {
            SetIdentityFieldsEnabled(true, true);
            if (resources != null)
            {
                this.Text = resources.GetString("NewCellForm_NewCell", culture);
            }
        }

        /// <summary>
        /// ChangeNSS: only the station numbers can be edited. Edit: everything but the ID.
        /// </summary>
        public void SetMode(Globals.CellEditorMode mode)
        {
            bool changeStationsOnly = mode == Globals.CellEditorMode.ChangeNSS;
            SetIdentityFieldsEnabled(false, !changeStationsOnly);
            if (resources != null && changeStationsOnly)
            {
                this.Text = resources.GetString("NewCellForm_ChangeStationsNumbers", culture);
            }
        }

        /// <summary>
        /// Sets the upper limits of the two dispenser numbers. The constructor applies them too,
        /// so a form that never calls this has the same limits.
        /// </summary>
        public void SetMaximumDispensersValues()
        {
            palletDispensersNumericUpDown.Maximum = MaximumDispensersNumber;
            slipsheetDispensersNumericUpDown.Maximum = MaximumDispensersNumber;
        }

        /// <summary>
        /// Shows the cell's current values. An unknown ID leaves the fields as they are. A stored
        /// number above the limit raises that field's limit, so opening and confirming never
        /// changes it.
        /// </summary>
        public void SetSelectedCell(int cellID)
        {
            PalletizationDataSet.CellRow cellRow = patternFileManager.DataSet.Cell.FindByCellID(cellID);
            if (cellRow == null)
            {
                return;
            }
            cellIDTextBox.Text = Convert.ToString(cellRow["CellID"]);
            cellNameTextBox.Text = Convert.ToString(cellRow["Name"]);
            if (!cellRow.IsNull("GripperID"))
            {
                int gripperID = Convert.ToInt32(cellRow["GripperID"]);
                foreach (GripperItem item in gripperComboBox.Items)
                {
                    if (item.GripperID == gripperID)
                    {
                        gripperComboBox.SelectedItem = item;
                        break;
                    }
                }
            }
            SetNumericValue(infeedStationsNumericUpDown, cellRow["NumberOfInfeedStations"]);
            SetNumericValue(buildStationsNumericUpDown, cellRow["NumberOfBuildStations"]);
            SetNumericValue(palletDispensersNumericUpDown, cellRow["NumberOfPalletDispensingStations"]);
            SetNumericValue(slipsheetDispensersNumericUpDown, cellRow["NumberOfSlipsheetDispensingStations"]);
        }
        #endregion Public Methods

        #region Private Methods
        private void SetIdentityFieldsEnabled(bool cellIDEnabled, bool nameAndGripperEnabled)
        {
            cellIDTextBox.ReadOnly = !cellIDEnabled;
            cellNameTextBox.ReadOnly = !nameAndGripperEnabled;
            gripperComboBox.Enabled = nameAndGripperEnabled;
        }

        /// <summary>
        /// Lists the project's grippers as "ID - name" and selects the first one.
        /// </summary>
        private void SetGrippers()
        {
            gripperComboBox.Items.Clear();
            foreach (PalletizationDataSet.GripperRow gripperRow in patternFileManager.DataSet.Gripper.Rows)
            {
                if (gripperRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                gripperComboBox.Items.Add(new GripperItem(Convert.ToInt32(gripperRow["GripperID"]), Convert.ToString(gripperRow["Name"])));
            }
            if (gripperComboBox.Items.Count > 0)
            {
                gripperComboBox.SelectedIndex = 0;
            }
        }

        private static void SetNumericValue(NumericUpDown numericUpDown, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return;
            }
            decimal number = Convert.ToDecimal(value);
            if (number > numericUpDown.Maximum)
            {
                numericUpDown.Maximum = number;
            }
            if (number < numericUpDown.Minimum)
            {
                numericUpDown.Minimum = number;
            }
            numericUpDown.Value = number;
        }

        /// <summary>
        /// OK takes the numbers typed into the boxes. OK with an ID that is not an integer of at
        /// least 1 shows a message and keeps the dialog open. Cancel, and a read-only ID, close
        /// without checks.
        /// </summary>
        private void NewCellForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                return;
            }
            // Mono takes a typed number into Value only when its box loses the focus or gets the
            // Enter key itself (Enter goes to the OK button first), and not always then.
            foreach (NumericUpDown numericUpDown in new[] { infeedStationsNumericUpDown, buildStationsNumericUpDown, palletDispensersNumericUpDown, slipsheetDispensersNumericUpDown })
            {
                TakeTypedNumber(numericUpDown);
            }
            if (cellIDTextBox.ReadOnly)
            {
                return;
            }
            int cellID;
            string message = null;
            if (!int.TryParse(CellID, out cellID))
            {
                message = cellIDLabel.Text + GetString("PatternGenerator_MustBeUnsignedInteger");
            }
            else if (cellID < 1)
            {
                message = cellIDLabel.Text + string.Format(GetString("PatternGenerator_ValueRangeError"), 1, int.MaxValue);
            }
            if (message != null)
            {
                MessageBox.Show(message);
                cellIDTextBox.Focus();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sets the box's value to the number its text shows, within its limits, as the box does
        /// when it is left; a text that is no number leaves the value.
        /// </summary>
        private static void TakeTypedNumber(NumericUpDown numericUpDown)
        {
            decimal typed;
            if (decimal.TryParse(numericUpDown.Text, out typed))
            {
                numericUpDown.Value = Math.Min(Math.Max(typed, numericUpDown.Minimum), numericUpDown.Maximum);
            }
        }

        private string GetString(string name)
        {
            return resources != null ? resources.GetString(name, culture) : name;
        }

        private void InitializeComponent()
        {
            this.cellIDLabel = new Label();
            this.cellNameLabel = new Label();
            this.gripperLabel = new Label();
            this.infeedStationsLabel = new Label();
            this.buildStationsLabel = new Label();
            this.palletDispensersLabel = new Label();
            this.slipsheetDispensersLabel = new Label();
            this.cellIDTextBox = new TextBox();
            this.cellNameTextBox = new TextBox();
            this.gripperComboBox = new ComboBox();
            this.infeedStationsNumericUpDown = new NumericUpDown();
            this.buildStationsNumericUpDown = new NumericUpDown();
            this.palletDispensersNumericUpDown = new NumericUpDown();
            this.slipsheetDispensersNumericUpDown = new NumericUpDown();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            // One row per field: the label on the left, the input at x = 200.
            Label[] labels = { cellIDLabel, cellNameLabel, gripperLabel, infeedStationsLabel,
                               buildStationsLabel, palletDispensersLabel, slipsheetDispensersLabel };
            Control[] inputs = { cellIDTextBox, cellNameTextBox, gripperComboBox, infeedStationsNumericUpDown,
                                 buildStationsNumericUpDown, palletDispensersNumericUpDown, slipsheetDispensersNumericUpDown };
            string[] texts = { "Cell ID", "Cell name", "Gripper", "Infeed stations", "Build stations",
                               "Pallet dispensers", "Slipsheet dispensers" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new Point(12, 18 + i * 30);
                labels[i].Text = texts[i];
                labels[i].TabIndex = 2 * i;
                inputs[i].Location = new Point(200, 15 + i * 30);
                inputs[i].Size = new Size(160, 20);
                inputs[i].TabIndex = 2 * i + 1;
                this.Controls.Add(labels[i]);
                this.Controls.Add(inputs[i]);
            }
            this.gripperComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            this.infeedStationsNumericUpDown.Minimum = 1;
            this.infeedStationsNumericUpDown.Maximum = MaximumStationsNumber;
            this.infeedStationsNumericUpDown.Value = 1;
            this.buildStationsNumericUpDown.Minimum = 1;
            this.buildStationsNumericUpDown.Maximum = MaximumStationsNumber;
            this.buildStationsNumericUpDown.Value = 1;
            this.palletDispensersNumericUpDown.Minimum = 0;
            this.palletDispensersNumericUpDown.Value = 0;
            this.slipsheetDispensersNumericUpDown.Minimum = 0;
            this.slipsheetDispensersNumericUpDown.Value = 0;

            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(204, 230);
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 14;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;

            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(285, 230);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 15;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;

            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(374, 266);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewCellForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New cell";
            this.FormClosing += new FormClosingEventHandler(this.NewCellForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Private Methods

        /// <summary>
        /// Combo box entry for one gripper row.
        /// </summary>
        private class GripperItem
        {
            public readonly int GripperID;
            private readonly string name;

            public GripperItem(int gripperID, string name)
            {
                this.GripperID = gripperID;
                this.name = name;
            }

            public override string ToString()
            {
                return GripperID + " - " + name;
            }
        }
    }
}
