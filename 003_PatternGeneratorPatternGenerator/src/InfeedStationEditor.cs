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
    /// Grid of the infeed stations of one cell, with the help picture that explains their values.
    /// Edits write the cell's InfeedStation rows.
    /// </summary>
    public partial class InfeedStationEditor : CommandHandlerControl
    {
        /// <summary>
        /// Picture shown under the grid; set before the editor is shown
        /// </summary>
        public Image helpImage;

        private int cellID;

        public InfeedStationEditor()
        {
            InitializeComponent();
            CreateColumns();
        }

        private void InfeedStationEditor_Load(object sender, EventArgs e)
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
            dataGridView.Columns["Width"].HeaderText = resources.GetString("PatternGenerator_Width", culture) + unit;
            dataGridView.Columns["Alignment"].HeaderText = resources.GetString("InfeedStationEditor_Alignment", culture);
            dataGridView.Columns["FeedType"].HeaderText = resources.GetString("InfeedStationEditor_FeedType", culture);
            dataGridView.Columns["ForkableSide"].HeaderText = resources.GetString("InfeedStationEditor_ForkableSide", culture);
            dataGridView.Columns["GripperOrientationRestriction"].HeaderText = resources.GetString("CellEditor_GripperOrientationRestriction", culture);
            dataGridView.Columns["NegativeConstraintX"].HeaderText = resources.GetString("InfeedStationEditor_NegXInterference", culture) + unit;
            dataGridView.Columns["PositiveConstraintX"].HeaderText = resources.GetString("InfeedStationEditor_PosXInterference", culture) + unit;
            dataGridView.Columns["NegativeConstraintY"].HeaderText = resources.GetString("InfeedStationEditor_NegYInterference", culture) + unit;
            dataGridView.Columns["PositiveConstraintY"].HeaderText = resources.GetString("InfeedStationEditor_PosYInterference", culture) + unit;
            dataGridView.Columns["RollDiameter"].HeaderText = resources.GetString("InfeedStationEditor_RollDiameter", culture) + unit;
            dataGridView.Columns["RollPitch"].HeaderText = resources.GetString("InfeedStationEditor_RollPitch", culture) + unit;
            dataGridView.Columns["FirstRollOffset"].HeaderText = resources.GetString("InfeedStationEditor_FirstRollOffset", culture) + unit;
            dataGridView.Columns["RobotPositionX"].HeaderText = resources.GetString("CellEditor_RobotPositionX", culture) + unit;
            dataGridView.Columns["RobotPositionY"].HeaderText = resources.GetString("CellEditor_RobotPositionY", culture) + unit;

            dataGridView.SetComboItems("Alignment", new List<StationGridView.ComboItem> {
                new StationGridView.ComboItem((int)Globals.InfeedStationAlignment.Left, resources.GetString("InfeedStationEditor_AlignmentLeft", culture)),
                new StationGridView.ComboItem((int)Globals.InfeedStationAlignment.Right, resources.GetString("InfeedStationEditor_AlignmentRight", culture)),
                new StationGridView.ComboItem((int)Globals.InfeedStationAlignment.Center, resources.GetString("InfeedStationEditor_AlignmentCenter", culture)) });
            dataGridView.SetComboItems("FeedType", new List<StationGridView.ComboItem> {
                new StationGridView.ComboItem((int)Globals.InfeedFeedType.SingleLengthwiseRow, resources.GetString("InfeedStationEditor_SingleLengthwiseRow", culture)),
                new StationGridView.ComboItem((int)Globals.InfeedFeedType.MultipleLengthwiseRow, resources.GetString("InfeedStationEditor_MultipleLengthwiseRow", culture)),
                new StationGridView.ComboItem((int)Globals.InfeedFeedType.MultipleWidthwiseRow, resources.GetString("InfeedStationEditor_MultipleWidthwiseRow", culture)) });
            // The forkable side is stored as a byte, so the entries hold bytes.
            dataGridView.SetComboItems("ForkableSide", new List<StationGridView.ComboItem> {
                new StationGridView.ComboItem((byte)Globals.InfeedStationForkableSide.None, resources.GetString("InfeedStationEditor_ForkableSideNone", culture)),
                new StationGridView.ComboItem((byte)Globals.InfeedStationForkableSide.Left, resources.GetString("InfeedStationEditor_ForkableSideLeft", culture)),
                new StationGridView.ComboItem((byte)Globals.InfeedStationForkableSide.Right, resources.GetString("InfeedStationEditor_ForkableSideRight", culture)),
                new StationGridView.ComboItem((byte)Globals.InfeedStationForkableSide.Both, resources.GetString("InfeedStationEditor_ForkableSideBoth", culture)) });
        }

        /// <summary>
        /// Shows the infeed stations of the cell
        /// </summary>
        public void SetSelectedCellID(int cellID)
        {
            this.cellID = cellID;
            SetGridViewData();
            ResizeDataGridView();
        }

        public void SetGridViewData()
        {
            dataGridView.SetRows(patternFileManager.DataSet.InfeedStation, cellID);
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
            dataGridView.AddNumberColumn("Width", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddComboColumn("Alignment");
            dataGridView.AddComboColumn("FeedType");
            dataGridView.AddComboColumn("ForkableSide");
            dataGridView.AddIntegerColumn("GripperOrientationRestriction", 0, StationGridView.MaximumGripperOrientationRestriction);
            dataGridView.AddNumberColumn("NegativeConstraintX", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("PositiveConstraintX", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("NegativeConstraintY", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("PositiveConstraintY", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("RollDiameter", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("RollPitch", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("FirstRollOffset", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("RobotPositionX", -StationGridView.MaximumRobotPosition, StationGridView.MaximumRobotPosition, true);
            dataGridView.AddNumberColumn("RobotPositionY", -StationGridView.MaximumRobotPosition, StationGridView.MaximumRobotPosition, true);
        }
    }
}
