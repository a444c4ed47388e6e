/*
 * Builds the grid that edits the infeed stations: the constructor adds every column in display
 * order, the StationTable property names the data set table the grid works on, and SetGUIStrings
 * localizes the headers and fills the combo lists. The column names tie these parts together,
 * since SetGUIStrings finds each column by the name it was given when it was added. Lengths and
 * robot positions are number columns whose headers end with the grid's length unit text. The other
 * columns are text, integer or combo columns.
 */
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
    /// Grid of the infeed stations of one cell, with the help picture that explains their values.
    /// Edits write the cell's InfeedStation rows.
    /// </summary>
    public class InfeedStationEditor : StationEditor
    {
        public InfeedStationEditor()
        {
            // Columns are created once, at construction, so they already exist when SetGUIStrings
            // looks them up by name.
            CreateColumns();
        }

        /// <summary>
        /// Supplies the table whose rows the grid edits.
        /// </summary>
        protected override DataTable StationTable
        {
            // Reads the file manager's data set on every access, so the file manager and its data
            // set must be set before this property is used.
            get { return patternFileManager.DataSet.InfeedStation; }
        }

        /// <summary>
        /// Each name used here must match a name given to an Add...Column call in CreateColumns.
        /// The string indexer of DataGridViewColumnCollection returns null for an unknown name, and
        /// setting HeaderText on that null throws.
        /// </summary>
        public override void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            dataGridView.SetGUIStrings(resources, culture);
            // The unit is read after the grid has been given the resources and culture. It is
            // appended only to headers of columns holding a length or position, not to ID, name,
            // combo or orientation headers.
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

            // Alignment and FeedType entries hold the enum value cast to int, unlike ForkableSide
            // below, each paired with its localized caption.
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
        /// Adds the columns in the order they are shown. Every dimension runs from 0 to
        /// MaximumDimension. The robot position columns alone may go negative, from
        /// -MaximumRobotPosition to MaximumRobotPosition.
        /// </summary>
        private void CreateColumns()
        {
            // The station ID column comes first, ahead of all data columns.
            dataGridView.AddStationIDColumn();
            // Name is a text column and gets a fixed width of 150.
            dataGridView.AddTextColumn("Name", true).Width = 150;
            dataGridView.AddNumberColumn("Width", 0, StationGridView.MaximumDimension, true);
            // The three combo columns get their entries only later, in SetGUIStrings.
            dataGridView.AddComboColumn("Alignment");
            dataGridView.AddComboColumn("FeedType");
            dataGridView.AddComboColumn("ForkableSide");
            // GripperOrientationRestriction is the only integer column, bounded from 0 to
            // MaximumGripperOrientationRestriction.
            dataGridView.AddIntegerColumn("GripperOrientationRestriction", 0, StationGridView.MaximumGripperOrientationRestriction);
            dataGridView.AddNumberColumn("NegativeConstraintX", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("PositiveConstraintX", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("NegativeConstraintY", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("PositiveConstraintY", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("RollDiameter", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("RollPitch", 0, StationGridView.MaximumDimension, true);
            dataGridView.AddNumberColumn("FirstRollOffset", 0, StationGridView.MaximumDimension, true);
            // Symmetric bounds let the robot sit on either side of the origin along X and Y.
            dataGridView.AddNumberColumn("RobotPositionX", -StationGridView.MaximumRobotPosition, StationGridView.MaximumRobotPosition, true);
            dataGridView.AddNumberColumn("RobotPositionY", -StationGridView.MaximumRobotPosition, StationGridView.MaximumRobotPosition, true);
        }
    }
}
