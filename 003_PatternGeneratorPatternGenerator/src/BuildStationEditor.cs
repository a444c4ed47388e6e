using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Grid of the build stations of one cell, with the help picture that explains their values.
    /// Edits write the cell's BuildStation rows.
    /// </summary>
    public partial class BuildStationEditor : CommandHandlerControl
    {
        /// <summary>
        /// Picture shown under the grid; set before the editor is shown
        /// </summary>
        public Image helpImage;

        private int cellID;

        public BuildStationEditor()
        {
            InitializeComponent();
            CreateColumns();
        }

        private void BuildStationEditor_Load(object sender, EventArgs e)
        {
            helpPictureBox.Image = helpImage;
            ResizeDataGridView();
        }

        public bool DataGridViewPopulated
        {
            set { dataGridView.Populated = value; }
        }

        public override void SetPatternFileManager(PatternFileManager.PatternFileManager patternFileManager)
        {
            base.SetPatternFileManager(patternFileManager);
            dataGridView.SetPatternFileManager(patternFileManager);
        }

        public override void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            dataGridView.SetGUIStrings(resources, culture);
            string unit = dataGridView.LengthUnitText();
            dataGridView.Columns["StationID"].HeaderText = resources.GetString("CellEditor_StationID", culture);
            dataGridView.Columns["Name"].HeaderText = resources.GetString("PatternGenerator_Name", culture);
            dataGridView.Columns["Orientation"].HeaderText = resources.GetString("CellEditor_Orientation", culture);
            dataGridView.Columns["GripperOrientationRestriction"].HeaderText = resources.GetString("CellEditor_GripperOrientationRestriction", culture);
            dataGridView.Columns["NegativeConstraintX"].HeaderText = resources.GetString("InfeedStationEditor_NegXInterference", culture) + unit;
            dataGridView.Columns["PositiveConstraintX"].HeaderText = resources.GetString("InfeedStationEditor_PosXInterference", culture) + unit;
            dataGridView.Columns["NegativeConstraintY"].HeaderText = resources.GetString("InfeedStationEditor_NegYInterference", culture) + unit;
            dataGridView.Columns["PositiveConstraintY"].HeaderText = resources.GetString("InfeedStationEditor_PosYInterference", culture) + unit;
            dataGridView.Columns["RobotPositionX"].HeaderText = resources.GetString("CellEditor_RobotPositionX", culture) + unit;
            dataGridView.Columns["RobotPositionY"].HeaderText = resources.GetString("CellEditor_RobotPositionY", culture) + unit;
            dataGridView.SetComboItems("Orientation", StationGridView.OrientationItems(resources, culture));
        }

        /// <summary>
        /// Shows the build stations of the cell
        /// </summary>
        public void SetSelectedCellID(int cellID)
        {
            this.cellID = cellID;
            SetGridViewData();
            ResizeDataGridView();
        }

        public void SetGridViewData()
        {
            dataGridView.SetRows(patternFileManager.DataSet.BuildStation, cellID);
        }

        /// <summary>
        /// Fits the grid to its columns and rows and puts the help picture under it
        /// </summary>
        public void ResizeDataGridView()
        {
            dataGridView.FitToContent();
            helpPictureBox.Location = new Point(dataGridView.Left, dataGridView.Bottom + 10);
        }

        /// <summary>
        /// bSave ends the edit in progress, so its value is written to the row; otherwise the
        /// grid shows the rows again.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            if (bSave)
            {
                dataGridView.EndEdits();
            }
            else
            {
                dataGridView.Refresh();
            }
        }

        public override void ValidateSecurityCheck(bool PermissionValid)
        {
            dataGridView.SetLocked(!PermissionValid);
        }

        private void CreateColumns()
        {
            dataGridView.AddStationIDColumn();
            dataGridView.AddTextColumn("Name", true).Width = 150;
            dataGridView.AddComboColumn("Orientation");
            dataGridView.AddIntegerColumn("GripperOrientationRestriction", 0, StationGridView.MaximumGripperOrientationRestriction);
            dataGridView.AddNumberColumn("NegativeConstraintX", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("PositiveConstraintX", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("NegativeConstraintY", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("PositiveConstraintY", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("RobotPositionX", -StationGridView.MaximumRobotPosition, StationGridView.MaximumRobotPosition, true);
            dataGridView.AddNumberColumn("RobotPositionY", -StationGridView.MaximumRobotPosition, StationGridView.MaximumRobotPosition, true);
        }
    }
}
