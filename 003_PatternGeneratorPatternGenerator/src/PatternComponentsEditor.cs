/*
 * Binds one pattern's basic parts to WinForms controls. Combo boxes list the live rows of the
 * shared dataset, and text boxes hold the name, three lengths and up to four user-defined values.
 * SetPatternFileHelper fills every list and then shows the pattern. UpdateData(false), also run
 * each time the control becomes visible, refills only the flagged lists and shows the pattern
 * again, while UpdateData(true) writes typed values back. The loading flag is raised around every
 * fill so that events fired by code write nothing, and a combo choice goes straight to a
 * patternFileHelper command before the page is shown again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// First page of the pattern editor: the pattern's name and cell, the packages it stacks, the
    /// stations of the cell it uses, and its settings. Each choice is written to the pattern as
    /// soon as it is made; a typed value when its box is left, or by UpdateData(true).
    /// The ...ListChanged flags are set by PatternGeneratorEditor when the dataset changes; the
    /// lists they name are filled again the next time the page is shown or reloaded.
    /// </summary>
    public partial class PatternComponentsEditor : CommandHandlerControl, IPatternEditorComponent
    {
        /// <summary>
        /// FillLists reads and clears these list flags; a set cellListChanged also refills all four
        /// station lists, because those lists are filtered by cell.
        /// </summary>
        public bool boxListChanged = false;
        public bool palletListChanged = false;
        public bool slipsheetListChanged = false;
        public bool cellListChanged = false;
        public bool infeedStationListChanged = false;
        /// <summary>
        /// FillLists neither reads nor clears this flag; ShowPattern clears it after it reads the
        /// infeed station's alignment again.
        /// </summary>
        public bool infeedAlignmentChanged = false;
        public bool buildStationListChanged = false;
        public bool palletDispenserListChanged = false;
        public bool slipsheetDispenserListChanged = false;
        /// <summary>
        /// ShowPattern clears this flag after it recomputes whether the labels checkbox is enabled.
        /// </summary>
        public bool BoxLabelPositionChanged = false;

        /// <summary>
        /// Stays null until SetPatternFileHelper is called; UpdateData, ShowPattern and the event
        /// handlers return early while it is null.
        /// </summary>
        private PatternFileHelper patternFileHelper = null;
        private ResourceManager resourceManager = null;
        private CultureInfo culture = null;

        /// <summary>
        /// True while the controls are filled from the pattern, so that their change events write
        /// nothing back.
        /// </summary>
        private bool loading = false;

        /// <summary>
        /// True when a value was typed that is not yet in the pattern.
        /// </summary>
        private bool changed = false;

        /// <summary>
        /// An entry of a list: the row's ID and its text. ID 0 is the empty choice.
        /// </summary>
        private class ListItem
        {
            /// <summary>
            /// The key of the row the item came from. SelectID matches on it and SelectedID returns
            /// it.
            /// </summary>
            public int ID;
            public string Text;

            public ListItem(int id, string text)
            {
                ID = id;
                Text = text;
            }

            /// <summary>
            /// ComboBox shows an item through ToString, so this decides the text the user sees.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }

        public PatternComponentsEditor()
        {
            InitializeComponent();
        }

        public override void SetGUIStrings(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;

            labelPatternName.Text = resourceManager.GetString("PatternComponentsEditor_PatternName", culture);
            labelCell.Text = resourceManager.GetString("PatternGenerator_Cell", culture);
            labelGripper.Text = resourceManager.GetString("PatternGenerator_Gripper", culture);
            labelBox.Text = resourceManager.GetString("PatternComponentsEditor_BoxOrBag", culture);
            labelPallet.Text = resourceManager.GetString("PatternGenerator_Pallet", culture);
            labelSlipsheet1.Text = resourceManager.GetString("PatternComponentsEditor_Slipsheet1", culture);
            labelSlipsheet2.Text = resourceManager.GetString("PatternComponentsEditor_Slipsheet2", culture);
            labelInfeedStation.Text = resourceManager.GetString("PatternComponentsEditor_InfeedStation", culture);
            labelInfeedAlignment.Text = resourceManager.GetString("PatternComponentsEditor_InfeedAlignment", culture);
            labelBuildStation.Text = resourceManager.GetString("PatternComponentsEditor_BuildStation", culture);
            labelPalletDispenser.Text = resourceManager.GetString("PatternComponentsEditor_PalletDispenser", culture);
            labelSlipsheetDispenser1.Text = resourceManager.GetString("PatternComponentsEditor_SlipsheetDispenser1", culture);
            labelSlipsheetDispenser2.Text = resourceManager.GetString("PatternComponentsEditor_SlipsheetDispenser2", culture);
            checkBoxLabelsOut.Text = resourceManager.GetString("PatternComponentsEditor_LabelsOut", culture);
            labelPalletOverhang.Text = resourceManager.GetString("PatternComponentsEditor_PalletOverhang", culture);
            labelInfeedStopperOffset.Text = resourceManager.GetString("PatternComponentsEditor_InfeedStopperOffset", culture);
            labelApproachVectorMagnitude.Text = resourceManager.GetString("PatternComponentsEditor_ApproachVectorMagnitude", culture);
        }

        /// <summary>
        /// Shows the pattern; the lists are filled for it first.
        /// </summary>
        public void SetPatternFileHelper(PatternFileHelper patternFileHelper)
        {
            this.patternFileHelper = patternFileHelper;
            // The lists must be filled before ShowPattern, because SelectID can select only items
            // that already exist; in the other order every combo would show nothing selected.
            FillLists(true);
            ShowPattern();
        }

        /// <summary>
        /// bSave true writes the page's values to the pattern; false fills the lists that changed
        /// and shows the pattern's values.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            // With no pattern loaded, nothing is saved or shown and changed keeps its value.
            if (patternFileHelper == null || patternFileHelper.patternInfo == null)
            {
                return;
            }
            if (bSave)
            {
                SavePatternName();
                SaveNumbers();
                SaveUserDefinedData();
                // Cleared after saving so that a later Validated event does not save the same
                // values again.
                changed = false;
            }
            else
            {
                // Only flagged lists are refilled; the other lists keep their items and get their
                // selection back from ShowPattern.
                FillLists(false);
                ShowPattern();
            }
        }

        public bool HasChanged()
        {
            return changed;
        }

        /// <summary>
        /// The pattern's name, packages, cell and stations: the first check that fails, with this
        /// page's name as its sender. A missing dispenser is a warning.
        /// </summary>
        public ValidationResult ValidatePatternFileData()
        {
            // With no helper the result stays valid with an empty message, and only Sender is set.
            ValidationResult result = new ValidationResult(true, string.Empty);
            if (patternFileHelper != null)
            {
                // The checks run in this order and stop at the first failure. If
                // ValidatePackagesInfo fails, the cell and station checks are skipped. If all
                // pass, the result of ValidateStationsInfo is returned.
                Func<ValidationResult>[] checks = { patternFileHelper.ValidatePatternInfo, patternFileHelper.ValidatePackagesInfo,
                                                    patternFileHelper.ValidateCellInfo, patternFileHelper.ValidateStationsInfo };
                foreach (Func<ValidationResult> check in checks)
                {
                    result = check();
                    if (!result.Valid)
                    {
                        break;
                    }
                }
            }
            result.Sender = this.Name;
            return result;
        }

        #region Lists

        /// <summary>
        /// Fills every list when all is true, else only those whose flag is set; the flags are
        /// cleared.
        /// </summary>
        private void FillLists(bool all)
        {
            // This returns before the flags are cleared, so pending flags survive until both a
            // helper and a manager exist.
            if (patternFileHelper == null || patternFileManager == null)
            {
                return;
            }
            PalletizationDataSet dataSet = patternFileManager.DataSet;
            // Read once. The station lists are filtered to this cell, so the helper must already
            // hold the new cell when a cell change refills them.
            int cellID = patternFileHelper.CellId;
            // Clearing and refilling Items can raise SelectedIndexChanged; with loading set,
            // ComboBox_SelectedIndexChanged returns at once.
            loading = true;
            try
            {
                if (all || cellListChanged)
                {
                    // Cell rows use the row's own ToString as their text, and the list has no
                    // empty choice.
                    FillList(comboBoxCell, false, Live(dataSet.Cell).Select(r => new ListItem((int)r["CellID"], r.ToString())));
                }
                if (all || boxListChanged)
                {
                    FillList(comboBoxBox, false, Packages(dataSet, Globals.PackageType.Box, Globals.PackageType.Bag));
                }
                if (all || palletListChanged)
                {
                    FillList(comboBoxPallet, false, Packages(dataSet, Globals.PackageType.Pallet));
                }
                if (all || slipsheetListChanged)
                {
                    // Both slip sheet lists and both slip sheet dispenser lists, plus the pallet
                    // dispenser, start with an empty ID 0 entry so they can be unset. The cell,
                    // box, pallet, infeed and build lists have none.
                    FillList(comboBoxSlipsheet1, true, Packages(dataSet, Globals.PackageType.Slipsheet));
                    FillList(comboBoxSlipsheet2, true, Packages(dataSet, Globals.PackageType.Slipsheet));
                }
                if (all || cellListChanged || infeedStationListChanged)
                {
                    FillList(comboBoxInfeedStation, false, Stations(dataSet.InfeedStation, cellID));
                }
                if (all || cellListChanged || buildStationListChanged)
                {
                    FillList(comboBoxBuildStation, false, Stations(dataSet.BuildStation, cellID));
                }
                if (all || cellListChanged || palletDispenserListChanged)
                {
                    FillList(comboBoxPalletDispenser, true, Stations(dataSet.PalletDispensingStation, cellID));
                }
                if (all || cellListChanged || slipsheetDispenserListChanged)
                {
                    FillList(comboBoxSlipsheetDispenser1, true, Stations(dataSet.SlipsheetDispensingStation, cellID));
                    FillList(comboBoxSlipsheetDispenser2, true, Stations(dataSet.SlipsheetDispensingStation, cellID));
                }
            }
            finally
            {
                loading = false;
            }
            // These lines run only when no exception left the try block. infeedAlignmentChanged
            // and BoxLabelPositionChanged are not cleared here.
            cellListChanged = boxListChanged = palletListChanged = slipsheetListChanged = false;
            infeedStationListChanged = buildStationListChanged = palletDispenserListChanged = slipsheetDispenserListChanged = false;
        }

        private static IEnumerable<DataRow> Live(DataTable table)
        {
            // Deleted rows are skipped because reading their fields throws in ADO.NET; detached
            // rows no longer belong to the table.
            return table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached);
        }

        private static IEnumerable<ListItem> Packages(PalletizationDataSet dataSet, params Globals.PackageType[] types)
        {
            // The Type column is read as int and cast to the enum. Packages stay in table order.
            // ProductID 12 with Name "Carton" gives the text "12 - Carton".
            return Live(dataSet.Package).Where(r => types.Contains((Globals.PackageType)(int)r["Type"]))
                                        .Select(r => new ListItem((int)r["PackageID"], r["ProductID"] + " - " + r["Name"]));
        }

        private static IEnumerable<ListItem> Stations(DataTable table, int cellID)
        {
            // Stations are sorted by StationID. StationID 3 with Name "Left" gives "3 - Left".
            return Live(table).Where(r => (int)r["CellID"] == cellID)
                              .OrderBy(r => (int)r["StationID"])
                              .Select(r => new ListItem((int)r["StationID"], r["StationID"] + " - " + r["Name"]));
        }

        private static void FillList(ComboBox comboBox, bool withEmptyChoice, IEnumerable<ListItem> items)
        {
            // Clearing also drops the selection, which ShowPattern must set again.
            comboBox.Items.Clear();
            if (withEmptyChoice)
            {
                comboBox.Items.Add(new ListItem(0, string.Empty));
            }
            // ToArray runs the query now, so the list holds the rows as they are at fill time.
            comboBox.Items.AddRange(items.ToArray());
        }

        private static void SelectID(ComboBox comboBox, int id)
        {
            // If no item has the ID, FirstOrDefault gives null and the selection is cleared, for
            // example for a station of another cell. The Cast holds because FillList adds only
            // ListItem objects.
            comboBox.SelectedItem = comboBox.Items.Cast<ListItem>().FirstOrDefault(i => i.ID == id);
        }

        private static int SelectedID(ComboBox comboBox)
        {
            ListItem item = comboBox.SelectedItem as ListItem;
            // No selection gives 0, the same ID as the empty choice.
            return item == null ? 0 : item.ID;
        }

        #endregion

        #region Show

        private void ShowPattern()
        {
            if (patternFileHelper == null || patternFileHelper.patternInfo == null)
            {
                return;
            }
            PatternInfo patternInfo = patternFileHelper.patternInfo;
            // Raised so that the selection, text and checkbox events fired below write nothing
            // back to the pattern.
            loading = true;
            try
            {
                textBoxPatternName.Text = patternInfo.PatternName;
                SelectID(comboBoxCell, patternFileHelper.CellId);
                SelectID(comboBoxBox, patternFileHelper.BoxId);
                SelectID(comboBoxPallet, patternFileHelper.PalletId);
                SelectID(comboBoxSlipsheet1, patternFileHelper.SlipsheetId1);
                SelectID(comboBoxSlipsheet2, patternFileHelper.SlipsheetId2);
                SelectID(comboBoxInfeedStation, patternFileHelper.InfeedStationId);
                SelectID(comboBoxBuildStation, patternFileHelper.BuildStationId);
                // Dispensers are read from their dataset rows; a null row gives 0 and selects the
                // empty choice.
                SelectID(comboBoxPalletDispenser, StationID(patternFileHelper.palletDispenserInDataSet));
                SelectID(comboBoxSlipsheetDispenser1, StationID(patternFileHelper.slipsheetDispenserInDataSet1));
                SelectID(comboBoxSlipsheetDispenser2, StationID(patternFileHelper.slipsheetDispenserInDataSet2));

                PalletizationDataSet.CellRow cellRow = patternFileHelper.cellInDataSet;
                // The gripper is shown as text from the cell's gripper row, as "GripperID - Name",
                // and is empty when there is no cell or gripper.
                textBoxGripper.Text = (cellRow != null && cellRow.GripperRow != null) ? cellRow.GripperRow["GripperID"] + " - " + cellRow.GripperRow["Name"] : string.Empty;
                // The stored Alignment number is cast to the enum and shown by its enum name.
                textBoxInfeedAlignment.Text = patternFileHelper.infeedStationInDataSet != null ?
                    ((Globals.InfeedStationAlignment)patternFileHelper.infeedStationInDataSet.Alignment).ToString() : string.Empty;
                infeedAlignmentChanged = false;

                // Labels can be turned out only for a box that has labels.
                checkBoxLabelsOut.Enabled = patternFileHelper.boxPackageRow != null && patternFileHelper.boxPackageRow.LabelPosition != 0;
                // Checked follows the pattern even when the box is disabled.
                checkBoxLabelsOut.Checked = patternInfo.ConsiderProductLabels != 0;
                BoxLabelPositionChanged = false;

                textBoxPalletOverhang.Text = FormatLength(patternInfo.PalletOverhang);
                textBoxInfeedStopperOffset.Text = FormatLength(patternInfo.InfeedStopperOffset);
                textBoxApproachVectorMagnitude.Text = FormatLength(patternInfo.ApproachVectorMagnitude);

                ShowUserDefinedData();
            }
            finally
            {
                loading = false;
            }
            // Cleared after showing, so any typed value that was not yet saved is replaced by the
            // pattern's value and forgotten.
            changed = false;
        }

        private static int StationID(DataRow row)
        {
            // A null row maps to 0 so that the empty choice is selected.
            return row == null ? 0 : (int)row["StationID"];
        }

        /// <summary>
        /// One box per user-defined data that the project names; the others are hidden.
        /// </summary>
        private void ShowUserDefinedData()
        {
            ProjectConfiguration config = patternFileManager != null ? patternFileManager.ProjectConfig : null;
            // Without a project configuration every name is null, so all four boxes and labels are
            // hidden.
            string[] names = config == null ? new string[4] :
                new[] { config.UserDefinedValueName1, config.UserDefinedValueName2, config.UserDefinedValueName3, config.UserDefinedValueName4 };
            string[] values = { patternFileHelper.patternInfo.UserDefinedValue1, patternFileHelper.patternInfo.UserDefinedValue2,
                                patternFileHelper.patternInfo.UserDefinedValue3, patternFileHelper.patternInfo.UserDefinedValue4 };
            // The loop always uses four entries, so both control arrays need at least four
            // elements.
            for (int i = 0; i < 4; i++)
            {
                bool used = !string.IsNullOrEmpty(names[i]);
                labelsUserDefinedData[i].Text = names[i];
                labelsUserDefinedData[i].Visible = used;
                textBoxesUserDefinedData[i].Visible = used;
                // The value is set even in a hidden box; SaveUserDefinedData ignores hidden boxes,
                // so this text is never written back.
                textBoxesUserDefinedData[i].Text = values[i];
            }
        }

        private static string FormatLength(double millimeters)
        {
            // Stored millimetres are multiplied by the display factor, rounded to the unit's
            // digits, and formatted with the current culture, so a comma culture shows a comma
            // decimal separator.
            return Precision.Round(millimeters * Precision.GetCurrentDisplayFactor(), Precision.GetUnitsRoundDigits()).ToString(CultureInfo.CurrentCulture);
        }

        #endregion

        #region Save

        private void SavePatternName()
        {
            // The text is compared after trimming: a pattern named "A" and a box holding " A "
            // count as unchanged.
            string name = textBoxPatternName.Text.Trim();
            if (patternFileHelper.patternInfo.PatternName != name)
            {
                patternFileHelper.patternInfo.PatternName = name;
                patternFileHelper.NotifyPatternChanged();
                // The event carries the file ID, the new name and the cell ID; it is published
                // only after the helper has been notified.
                if (eventAggregator != null)
                {
                    eventAggregator.Publish(new PatternNameChangedEvent(patternFileHelper.patternInfo.PatternFileID, name, patternFileHelper.CellId));
                }
            }
        }

        /// <summary>
        /// A box whose text is no number shows the pattern's value again.
        /// </summary>
        private void SaveNumbers()
        {
            double value;
            // Each length is parsed on its own, so one bad box does not stop the other two from
            // saving.
            if (ParseLength(textBoxPalletOverhang, out value))
            {
                patternFileHelper.CommandSetPalletOverhang(value);
            }
            if (ParseLength(textBoxInfeedStopperOffset, out value))
            {
                patternFileHelper.CommandSetInfeedStopperOffset(value);
            }
            if (ParseLength(textBoxApproachVectorMagnitude, out value))
            {
                patternFileHelper.CommandSetAppraochVectorMagnitude(value);
            }
            // The boxes are rewritten from the pattern under loading so that TextChanged does not
            // set changed again. Invalid text goes back to the stored value, and valid text is
            // shown rounded.
            loading = true;
            textBoxPalletOverhang.Text = FormatLength(patternFileHelper.patternInfo.PalletOverhang);
            textBoxInfeedStopperOffset.Text = FormatLength(patternFileHelper.patternInfo.InfeedStopperOffset);
            textBoxApproachVectorMagnitude.Text = FormatLength(patternFileHelper.patternInfo.ApproachVectorMagnitude);
            loading = false;
        }

        private static bool ParseLength(TextBox textBox, out double millimeters)
        {
            // NumberStyles.Float accepts a sign, a decimal point and an exponent but no group
            // separators: in an English culture "1,000" fails and the old value is shown again.
            if (double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out millimeters))
            {
                // Division is the inverse of FormatLength, so a shown value parsed back gives the
                // stored millimetres up to rounding.
                millimeters = millimeters / Precision.GetCurrentDisplayFactor();
                return true;
            }
            return false;
        }

        private void SaveUserDefinedData()
        {
            PatternInfo patternInfo = patternFileHelper.patternInfo;
            // A hidden box gives null, and ?? then keeps the pattern's current value. A visible
            // empty box gives an empty string, which does overwrite the value.
            string[] values = textBoxesUserDefinedData.Select(t => t.Visible ? t.Text : null).ToArray();
            patternFileHelper.CommandSetUserDefinedData(values[0] ?? patternInfo.UserDefinedValue1, values[1] ?? patternInfo.UserDefinedValue2,
                                                        values[2] ?? patternInfo.UserDefinedValue3, values[3] ?? patternInfo.UserDefinedValue4);
        }

        #endregion

        #region Control events

        private void PatternComponentsEditor_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Every time the page becomes visible it reloads, which also drops typed values
                // that were not yet saved.
                UpdateData(false);
            }
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (!loading)
            {
                // Only edits made by the user mark the page; text set by code while loading is
                // ignored.
                changed = true;
            }
        }

        private void TextBox_Validated(object sender, EventArgs e)
        {
            if (!loading && changed)
            {
                // Leaving any one box saves the whole page, including the name, all lengths and
                // the user-defined values.
                UpdateData(true);
            }
        }

        private void TextBoxPatternName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && patternFileHelper != null)
            {
                // Enter saves only the name; changed stays set, so leaving the box later still
                // saves the other values.
                SavePatternName();
            }
        }

        private void CheckBoxLabelsOut_CheckedChanged(object sender, EventArgs e)
        {
            if (!loading && patternFileHelper != null)
            {
                // The checkbox writes its state at once and does not go through changed.
                patternFileHelper.CommandSetProductLabelsOut(checkBoxLabelsOut.Checked);
            }
        }

        /// <summary>
        /// Each list writes its choice at once. A new cell brings its own stations and gripper.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null after Items are cleared or when SelectID found no match, and
            // this case writes nothing.
            if (loading || patternFileHelper == null || ((ComboBox)sender).SelectedItem == null)
            {
                return;
            }
            int id = SelectedID((ComboBox)sender);
            if (sender == comboBoxCell)
            {
                // The cell is set and synced first, then the flag forces FillLists to rebuild the
                // station lists for the new cell. ShowPattern then selects the pattern's stations,
                // showing none where they do not belong to that cell.
                patternFileHelper.CommandSetCell(id);
                patternFileHelper.SyncWithDataset();
                cellListChanged = true;
                FillLists(false);
            }
            else if (sender == comboBoxBox)
            {
                patternFileHelper.CommandSetBoxPackage(id);
            }
            else if (sender == comboBoxPallet)
            {
                patternFileHelper.CommandSetPalletPackage(id);
            }
            else if (sender == comboBoxSlipsheet1)
            {
                patternFileHelper.CommandSetSlipsheetPackage1(id, true);
                // Setting slip sheet 1 clears the row of slip sheet 2 as well.
                patternFileHelper.SyncSlipsheet2WithDataset(false);
                // The slip sheet and slip sheet dispenser branches notify the helper explicitly
                // after their commands; the other branches do not.
                patternFileHelper.NotifyPatternChanged();
            }
            else if (sender == comboBoxSlipsheet2)
            {
                patternFileHelper.CommandSetSlipsheetPackage2(id, true);
                patternFileHelper.NotifyPatternChanged();
            }
            else if (sender == comboBoxInfeedStation)
            {
                patternFileHelper.CommandSetInfeedStation(id);
            }
            else if (sender == comboBoxBuildStation)
            {
                patternFileHelper.CommandSetBuildStation(id);
            }
            else if (sender == comboBoxPalletDispenser)
            {
                patternFileHelper.CommandSetPalletDispenser(id, true);
            }
            else if (sender == comboBoxSlipsheetDispenser1)
            {
                patternFileHelper.CommandSetSlipsheetDispenser1(id, true);
                patternFileHelper.NotifyPatternChanged();
            }
            else if (sender == comboBoxSlipsheetDispenser2)
            {
                patternFileHelper.CommandSetSlipsheetDispenser2(id, true);
                patternFileHelper.NotifyPatternChanged();
            }
            // The page is shown again after every choice so that dependent fields, such as the
            // gripper, the alignment and whether the labels box is enabled, follow it. Typed
            // values that were not yet saved are reset by the same call.
            ShowPattern();
        }

        #endregion
    }
}
