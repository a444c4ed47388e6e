using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.View2DItems;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// The "Grippers" tab. The table of grippers (filtered by type) on top; below it the
    /// properties of the selected gripper, limited to those of its type, with a help picture; its
    /// virtual grippers and their zones; and its definition seen from below, where grip areas and
    /// sensors are added, moved and removed. Edit → Delete, Copy and Paste act on the grippers
    /// selected in the table.
    /// </summary>
    public partial class GripperEditor : CommandHandlerControl
    {
        /// <summary>
        /// Properties every gripper type has
        /// </summary>
        private static readonly string[] CommonProperties = { "Name", "NegativeConstraintX", "PositiveConstraintX", "NegativeConstraintY", "PositiveConstraintY",
            "PackageCenterControlX", "PackageCenterControlY", "GripZoneFullCoverage", "GripAreaSinglePackageCoverage" };

        private static readonly string[] ClampProperties = { "Paddle1StrokeY", "Paddle1ThicknessY", "Paddle1PositionY", "Paddle2StrokeY", "Paddle2ThicknessY", "Paddle2PositionY" };

        private static readonly string[] ForkProperties = { "SidewallPositionY", "ForkMaxStrokeY", "ForkLengthY", "ForkPitchX", "ForkWidthX", "BoxMaxHeightZ", "BoxMinHeightZ" };

        /// <summary>
        /// Only a variable-stroke fork opens to a minimum stroke
        /// </summary>
        private static readonly string[] VariableStrokeForkProperties = { "ForkMinStrokeY" };

        /// <summary>
        /// The bag gripper's second fork set, with its own side wall
        /// </summary>
        private static readonly string[] SecondForkSetProperties = { "Sidewall2PositionY", "Fork2MaxStrokeY", "Fork2LengthY" };

        /// <summary>
        /// Percentages, not lengths: shown as stored
        /// </summary>
        private static readonly string[] PercentageProperties = { "PackageCenterControlX", "PackageCenterControlY" };

        private ResourceManager resources;
        private CultureInfo culture;
        private GripperPropertyGrid gripperProperties;
        private View2DGripperDefinition gripperDefinitionView;
        private View2DContextGripperDefinition gripperDefinitionContext;
        private readonly List<Globals.GripperType> filterTypes = new List<Globals.GripperType>();
        private int selectedGripperID;
        private bool settingFilter;

        public GripperEditor()
        {
            InitializeComponent();
            gripperProperties = new GripperPropertyGrid();
            gripperDefinitionContext = new View2DContextGripperDefinition();
            gripperDefinitionView = new View2DGripperDefinition();
            gripperDefinitionView.AttachToControl(view2DControl);
        }

        #region Setup

        public override void SetPatternFileManager(PatternFileManager.PatternFileManager patternFileManager)
        {
            base.SetPatternFileManager(patternFileManager);
            virtualGripperTreeView.SetDataManager(patternFileManager);
            gripperDefinitionView.SetDataSetManager(patternFileManager);
            gripperDefinitionContext.Initialize(patternFileManager.DataSet);
            // Last, since binding the table selects a gripper, which the other parts then show
            gripperGridView.SetPatternFileManager(patternFileManager);
        }

        public override void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            this.resources = resources;
            this.culture = culture;
            gripperGridView.SetGUIStrings(resources, culture);
            virtualGripperTreeView.Initialize(resources, culture);
            bool imperial = patternFileManager != null && patternFileManager.ProjectConfig.Units[Globals.Quantity.Length] == Globals.Unit.Imperial;
            gripperProperties.SetPropertiesStrings(resources, culture, resources.GetString(imperial ? "PatternGenerator_Inch" : "PatternGenerator_Millimeter", culture));
            filterToolStripLabel.Text = resources.GetString("PatternGenerator_Type", culture);

            settingFilter = true;
            int filterIndex = Math.Max(filterToolStripComboBox.SelectedIndex, 0);
            filterTypes.Clear();
            filterToolStripComboBox.Items.Clear();
            foreach (KeyValuePair<Globals.GripperType, string> gripperType in gripperGridView.GripperTypeNames.OrderBy(t => (int)t.Key))
            {
                filterTypes.Add(gripperType.Key);
                filterToolStripComboBox.Items.Add(gripperType.Value);
            }
            filterToolStripComboBox.SelectedIndex = filterIndex;
            settingFilter = false;
        }

        /// <summary>
        /// The editor follows the data set through the manager's table-change events
        /// </summary>
        public override void SetEventAggregator(ControlsEventAggregator eventAggregator)
        {
            base.SetEventAggregator(eventAggregator);
            eventAggregator.Subscribe<GripperTableChangeEvent>(GripperTableChanged);
            eventAggregator.Subscribe<GripAreaTableChangeEvent>(GripAreaTableChanged);
            eventAggregator.Subscribe<SensorTableChangeEvent>(SensorTableChanged);
        }

        private void GripperEditor_Load(object sender, EventArgs e)
        {
            ShowSelectedGripper();
        }

        #endregion

        #region Filter and selection

        /// <summary>
        /// Shows only the grippers of one type; Globals.GripperType.None (All, Standard) shows all
        /// </summary>
        public void FilterGripperType(int gripperType)
        {
            int index = filterTypes.IndexOf((Globals.GripperType)gripperType);
            if (index >= 0 && index != filterToolStripComboBox.SelectedIndex)
            {
                settingFilter = true;
                filterToolStripComboBox.SelectedIndex = index;
                settingFilter = false;
            }
            gripperGridView.FilterGripperType(gripperType);
            ShowSelectedGripper();
        }

        /// <summary>
        /// Selects the gripper added last
        /// </summary>
        public void SelectLast()
        {
            gripperGridView.SelectLast();
            ShowSelectedGripper();
        }

        private void filterToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!settingFilter && filterToolStripComboBox.SelectedIndex >= 0)
            {
                FilterGripperType((int)filterTypes[filterToolStripComboBox.SelectedIndex]);
            }
        }

        private void gripperGridView_SelectedGripperChanged(object sender, EventArgs e)
        {
            ShowSelectedGripper();
        }

        private void ShowSelectedGripper()
        {
            if (patternFileManager != null)
            {
                ShowGripper(gripperGridView.SelectedGripperID);
            }
        }

        /// <summary>
        /// Shows the properties, help picture, virtual grippers and definition of one gripper, or
        /// clears them when the gripper does not exist
        /// </summary>
        private void ShowGripper(int gripperID)
        {
            PalletizationDataSet.GripperRow gripperRow = patternFileManager.DataSet.Gripper.FindByGripperID(gripperID);
            selectedGripperID = gripperRow == null ? 0 : gripperID;
            virtualGripperTreeView.SelectedGripperID = selectedGripperID;
            if (gripperRow == null)
            {
                gripperPropertyGrid.SelectedObject = null;
                helpPictureBox.Image = null;
                virtualGripperTreeView.ClearNodes();
            }
            else
            {
                LoadGripperProperties(gripperRow);
                gripperProperties.SetAllPropertiesVisibility(false);
                gripperProperties.SetPropertiesVisibility(GetTypeProperties(gripperRow.Type), true);
                // Assigned again so that the grid reads the new visibility
                gripperPropertyGrid.SelectedObject = null;
                gripperPropertyGrid.SelectedObject = gripperProperties;
                helpPictureBox.Image = GetTypeHelp(gripperRow.Type);
                virtualGripperTreeView.UpdateVirtualGrippersList(selectedGripperID);
            }

            gripperDefinitionContext.SetGripperId(selectedGripperID);
            gripperDefinitionContext.Invalidate();
            gripperDefinitionView.LoadContextGripperDefinition(gripperDefinitionContext, view2DControl.Width > 0 && view2DControl.Height > 0);
        }

        /// <summary>
        /// The properties of a gripper type, in the order of the property grid
        /// </summary>
        private static string[] GetTypeProperties(int gripperType)
        {
            IEnumerable<string> properties = CommonProperties;
            switch ((Globals.GripperType)gripperType)
            {
                case Globals.GripperType.ClampFixedEdge:
                case Globals.GripperType.ClampMovingEdge:
                    properties = properties.Concat(ClampProperties);
                    break;
                case Globals.GripperType.FixedFork:
                case Globals.GripperType.RetractableFork:
                    properties = properties.Concat(ForkProperties);
                    break;
                case Globals.GripperType.VariableStrokeFork:
                    properties = properties.Concat(ForkProperties).Concat(VariableStrokeForkProperties);
                    break;
                case Globals.GripperType.BagGripper:
                    properties = properties.Concat(ForkProperties).Concat(SecondForkSetProperties);
                    break;
            }
            return properties.ToArray();
        }

        private static Image GetTypeHelp(int gripperType)
        {
            switch ((Globals.GripperType)gripperType)
            {
                case Globals.GripperType.SuctionCup:
                    return BitmapFactory.SuctionCupGripperHelp;
                case Globals.GripperType.ClampFixedEdge:
                    return BitmapFactory.FixedEdgeClampGripperHelp;
                case Globals.GripperType.ClampMovingEdge:
                    return BitmapFactory.MovingEdgeClampGripperHelp;
                case Globals.GripperType.FixedFork:
                    return BitmapFactory.FixedForkGripperHelp;
                case Globals.GripperType.RetractableFork:
                    return BitmapFactory.RetractableForkGripperHelp;
                case Globals.GripperType.VariableStrokeFork:
                    return BitmapFactory.VariableStrokeForkGripperHelp;
                case Globals.GripperType.BagGripper:
                    return BitmapFactory.BagGripperHelp;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The package centre control has its own help picture, shown while one of its values is
        /// selected
        /// </summary>
        private void gripperPropertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            PalletizationDataSet.GripperRow gripperRow = patternFileManager.DataSet.Gripper.FindByGripperID(selectedGripperID);
            if (gripperRow != null)
            {
                bool centerControl = e.NewSelection != null && e.NewSelection.PropertyDescriptor != null && PercentageProperties.Contains(e.NewSelection.PropertyDescriptor.Name);
                helpPictureBox.Image = centerControl ? BitmapFactory.GripperPackageCenterControlHelp : GetTypeHelp(gripperRow.Type);
            }
        }

        #endregion

        #region Gripper values

        /// <summary>
        /// The Gripper column a property of GripperPropertyGrid stands for
        /// </summary>
        private static string GetColumnName(string propertyName)
        {
            return propertyName.Replace("Sidewall", "SideWall");
        }

        /// <summary>
        /// Factor from millimetres to the displayed length unit
        /// </summary>
        private double GetLengthFactor()
        {
            return patternFileManager.ProjectConfig.Units[Globals.Quantity.Length] == Globals.Unit.Imperial ? Globals.MillimeterToInch : 1.0;
        }

        private static bool IsLength(PropertyInfo property)
        {
            return property.PropertyType == typeof(double) && !PercentageProperties.Contains(property.Name);
        }

        private void LoadGripperProperties(PalletizationDataSet.GripperRow gripperRow)
        {
            foreach (PropertyInfo property in typeof(GripperPropertyGrid).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = gripperRow[GetColumnName(property.Name)];
                if (value != DBNull.Value)
                {
                    property.SetValue(gripperProperties, IsLength(property) ? (double)value * GetLengthFactor() : value, null);
                }
            }
        }

        /// <summary>
        /// A value edited in the property grid is written to the Gripper row, lengths in
        /// millimetres. An empty name is refused.
        /// </summary>
        private void gripperPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            PalletizationDataSet.GripperRow gripperRow = patternFileManager.DataSet.Gripper.FindByGripperID(selectedGripperID);
            PropertyInfo property = typeof(GripperPropertyGrid).GetProperty(e.ChangedItem.PropertyDescriptor.Name);
            if (gripperRow == null || property == null)
            {
                return;
            }

            object value = property.GetValue(gripperProperties, null);
            if (value is string && string.IsNullOrEmpty((string)value))
            {
                MessageBox.Show(e.ChangedItem.Label + resources.GetString("PatternFileManager_CannotBeEmpty", culture));
                LoadGripperProperties(gripperRow);
                gripperPropertyGrid.Refresh();
                return;
            }
            gripperRow[GetColumnName(property.Name)] = IsLength(property) ? (double)value / GetLengthFactor() : value;
        }

        #endregion

        #region Table change events

        /// <summary>
        /// A change of the shown gripper (from the table, the property grid or elsewhere) is shown
        /// in the property grid and the definition view. An editor dropped with its project (no
        /// longer on a form) ignores the events.
        /// </summary>
        private void GripperTableChanged(GripperTableChangeEvent e)
        {
            if (FindForm() == null || e.RowID != selectedGripperID || e.Action != DataRowAction.Change)
            {
                return;
            }
            PalletizationDataSet.GripperRow gripperRow = patternFileManager.DataSet.Gripper.FindByGripperID(selectedGripperID);
            if (gripperRow != null)
            {
                LoadGripperProperties(gripperRow);
                gripperPropertyGrid.Refresh();
                RefreshDefinitionView();
            }
        }

        /// <summary>
        /// Grip areas and sensors added or removed (in the definition view or elsewhere) are
        /// drawn; moves and resizes are drawn by the view itself
        /// </summary>
        private void GripAreaTableChanged(GripAreaTableChangeEvent e)
        {
            if (FindForm() != null && e.RowID == selectedGripperID && e.Action != DataRowAction.Change)
            {
                RefreshDefinitionView();
            }
        }

        private void SensorTableChanged(SensorTableChangeEvent e)
        {
            if (FindForm() != null && e.RowID == selectedGripperID && e.Action != DataRowAction.Change)
            {
                RefreshDefinitionView();
            }
        }

        private void RefreshDefinitionView()
        {
            gripperDefinitionContext.Invalidate();
            gripperDefinitionView.InvalidateControl();
        }

        #endregion

        #region Commands

        /// <summary>
        /// The edit commands act on the gripper table, unless a cell of it is being edited or the
        /// keyboard is in one of the other parts of the editor
        /// </summary>
        private bool CommandsGoToGripperTable()
        {
            return !(gripperGridView.IsEditing || gripperPropertyGrid.ContainsFocus || virtualGripperTreeView.ContainsFocus || view2DControl.ContainsFocus || filterToolStrip.ContainsFocus);
        }

        public override bool CanDelete()
        {
            return CommandsGoToGripperTable() && gripperGridView.GetGrippersID(true).Count > 0;
        }

        public override bool CanCopy()
        {
            return CanDelete();
        }

        public override bool CanPaste()
        {
            return CommandsGoToGripperTable() && Clipboard.ContainsText() && Clipboard.GetText().StartsWith(Globals.ClipboardGuidHeader);
        }

        /// <summary>
        /// Deletes the selected grippers, with their grip areas, sensors and virtual grippers,
        /// after the user confirms
        /// </summary>
        public override void OnCommandDelete()
        {
            if (!CanDelete())
            {
                return;
            }
            List<PalletizationDataSet.GripperRow> grippers = gripperGridView.GetGrippersID(true);
            string message = resources.GetString("PatternGenerator_DeleteItemConfirmation", culture) + string.Join(", ", grippers.Select(g => g.Name)) + " ?";
            if (MessageBox.Show(message, resources.GetString("PatternGenerator_Delete", culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                foreach (int gripperID in grippers.Select(g => g.GripperID).ToList())
                {
                    patternFileManager.DeleteGripper(gripperID);
                }
                ShowSelectedGripper();
            }
        }

        /// <summary>
        /// Puts the selected grippers, with their grip areas, sensors, virtual grippers and zones,
        /// on the clipboard: Globals.ClipboardGuidHeader followed by the XML of a data set holding
        /// only those rows
        /// </summary>
        public override void OnCommandCopy()
        {
            if (!CanCopy())
            {
                return;
            }
            PalletizationDataSet copy = new PalletizationDataSet();
            foreach (PalletizationDataSet.GripperRow gripper in gripperGridView.GetGrippersID(true))
            {
                foreach (DataTable table in GripperTables(patternFileManager.DataSet))
                {
                    foreach (DataRow row in GripperRows(table, gripper.GripperID))
                    {
                        copy.Tables[table.TableName].ImportRow(row);
                    }
                }
            }
            using (StringWriter writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                copy.WriteXml(writer);
                Clipboard.SetText(Globals.ClipboardGuidHeader + writer.ToString());
            }
        }

        /// <summary>
        /// Adds the grippers on the clipboard under new IDs, following the highest ID in use, and
        /// selects the last one
        /// </summary>
        public override void OnCommandPaste()
        {
            if (!CanPaste())
            {
                return;
            }
            PalletizationDataSet pasted = new PalletizationDataSet();
            using (StringReader reader = new StringReader(Clipboard.GetText().Substring(Globals.ClipboardGuidHeader.Length)))
            {
                pasted.ReadXml(reader);
            }

            int newGripperID = GripperRows(patternFileManager.DataSet.Gripper).Select(g => (int)g["GripperID"]).DefaultIfEmpty(0).Max();
            foreach (int copiedGripperID in pasted.Gripper.Select(g => g.GripperID).ToList())
            {
                newGripperID++;
                foreach (DataTable table in GripperTables(pasted))
                {
                    DataTable target = patternFileManager.DataSet.Tables[table.TableName];
                    foreach (DataRow row in GripperRows(table, copiedGripperID))
                    {
                        object[] values = row.ItemArray;
                        values[table.Columns["GripperID"].Ordinal] = newGripperID;
                        target.Rows.Add(values);
                    }
                }
            }
            if (!gripperGridView.SelectGripper(newGripperID))
            {
                gripperGridView.SelectLast();
            }
            ShowSelectedGripper();
        }

        /// <summary>
        /// The tables holding a gripper and its parts, the gripper first
        /// </summary>
        private static DataTable[] GripperTables(PalletizationDataSet dataSet)
        {
            return new DataTable[] { dataSet.Gripper, dataSet.GripArea, dataSet.Sensor, dataSet.VirtualGripper, dataSet.GripperZone, dataSet.ZoneGripArea, dataSet.ZoneSensor };
        }

        /// <summary>
        /// The rows of a table not deleted, of one gripper when an ID is given
        /// </summary>
        private static List<DataRow> GripperRows(DataTable table, int? gripperID = null)
        {
            return table.Rows.Cast<DataRow>().Where(row => row.RowState != DataRowState.Deleted && (gripperID == null || (int)row["GripperID"] == gripperID)).ToList();
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (eventAggregator != null)
                {
                    eventAggregator.Unsubscribe<GripperTableChangeEvent>(GripperTableChanged);
                    eventAggregator.Unsubscribe<GripAreaTableChangeEvent>(GripAreaTableChanged);
                    eventAggregator.Unsubscribe<SensorTableChangeEvent>(SensorTableChanged);
                }
                gripperDefinitionView.Dispose();
                gripperDefinitionContext.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
