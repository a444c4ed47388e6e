/*
 * Defines the grid that edits the cell's build stations, one row per station. The constructor lays
 * out the columns once, StationTable names the BuildStation table of the pattern data set as the
 * table behind those rows, and SetGUIStrings fills in the localized column headers and the
 * orientation choices. SetGUIStrings can only find a column by the name CreateColumns gave it, so
 * both must use the same names.
 */
using System.Data;
using System.Globalization;
using System.Resources;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Grid of the build stations of one cell, with the help picture that explains their values.
    /// Edits write the cell's BuildStation rows.
    /// </summary>
    public class BuildStationEditor : StationEditor
    {
        public BuildStationEditor()
        {
            CreateColumns();
        }

        /// <summary>
        /// Points the grid at the BuildStation table of the data set held in patternFileManager.
        /// </summary>
        protected override DataTable StationTable
        {
            get { return patternFileManager.DataSet.BuildStation; }
        }

        /// <summary>
        /// Headers are looked up by column name, so a column renamed in CreateColumns must be
        /// renamed here too. The length unit text is added only to the headers of columns that hold
        /// lengths.
        /// </summary>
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
            // The orientation choices come from the resources, so they are filled in here with the
            // header texts rather than when the column is created.
            dataGridView.SetComboItems("Orientation", StationGridView.OrientationItems(resources, culture));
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
            // The robot position may lie on either side of zero, from -MaximumRobotPosition to
            // MaximumRobotPosition. The four constraint columns above accept values only from zero
            // to MaximumDimension.
            dataGridView.AddNumberColumn("RobotPositionX", -StationGridView.MaximumRobotPosition, StationGridView.MaximumRobotPosition, true);
            dataGridView.AddNumberColumn("RobotPositionY", -StationGridView.MaximumRobotPosition, StationGridView.MaximumRobotPosition, true);
        }
    }
}
