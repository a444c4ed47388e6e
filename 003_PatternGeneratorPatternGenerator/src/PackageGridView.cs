/*
 * Hosts a grid bound to the Package table of the shared patternFileManager's data set, for
 * viewing, filtering and editing packages. Lengths and weight are stored in one unit:
 * CellFormatting multiplies them into the project's imperial or pound units for display, and after
 * an edit CellValueChanged divides the typed value by the same factor before it reaches the row.
 * CellValidating checks typed text while the grid is in edit. The constructor builds the package
 * type dictionary, SetGUIStrings fills its localized names and binds the Type column to it, and
 * the Load handler binds the table. Validation and unit conversion of edits run only after a
 * caller sets DataGridViewPopulated to true. Copy, paste, delete and select-all commands work on
 * whole selected rows and exchange packages as tab-separated clipboard text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;
using System.Resources;
using System.Globalization;
using PatternGenerator.PatternFileManager;
using static PatternGenerator.PatternFileManager.Globals;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternGeneratorEditor
{
    public partial class PackageGridView : CommandHandlerControl
    {
        /// <summary>
        /// Maps each package type to its localized name; All is kept for filtering but left out of
        /// the Type column's choices.
        /// </summary>
        Dictionary<PackageType, string> packageTypes;
        /// <summary>
        /// Last value passed to UpdateLabelPositionValue, stored even when it is outside 0–15.
        /// </summary>
        byte labelPosition ;

        /// <summary>
        /// Gates validation, unit conversion of edits and the label position read-only rule, so
        /// values written while binding or before setup pass through untouched.
        /// </summary>
        bool dataGridViewPopulated = false;
        /// <summary>
        /// Starts at All, matching a grid with no row filter.
        /// </summary>
        int packageTypeFilter = (int)PackageType.All;
        /// <summary>
        /// Set while CellValueChanged writes a converted value back into the cell, so the change
        /// that write raises is not converted a second time.
        /// </summary>
        bool bCellValueChanged = false;

        // Cell selection / unselection is enabled by default
        bool cellSelectionEnabled = true;

        /// <summary>
        /// Initializes a new instance of the PackageGridView class.
        /// </summary>
        public PackageGridView()
        {            
            InitializeComponent();
            // The dictionary must exist before SetGUIStrings assigns names; until then every name
            // is an empty string.
            CreatePackageTypes();
        }

        /// <summary>
        /// Performs specific cell formatting on PackageEditor load.
        /// </summary>
        private void PackageEditor_Load(object sender, EventArgs e)
        {
            // Binding comes first so the width, label choices and formats apply to the grid's
            // final columns and rows.
            SetGridViewData();
            SetLabelPositionComboBox();
            ResizeDataGridView();  
      
            SetColumnsFormat();
        
            packageDataGridView.AllowUserToAddRows = false;


        }
        /// <summary>
        /// Header texts combine a localized caption with a unit suffix chosen from the project
        /// configuration as it is at call time, so a unit change shows only after this runs again.
        /// </summary>
        public override void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            productIDDataGridViewTextBoxColumn.HeaderText = resources.GetString("PackageEditor_ProductID", culture);
            typeDataGridViewTextBoxColumn.HeaderText = resources.GetString("PatternGenerator_Type", culture);
            nameDataGridViewTextBoxColumn.HeaderText = resources.GetString("PatternGenerator_Name", culture);
            string sLenValue = string.Empty;
            // Any length unit other than Metric gets the inch suffix, matching CellFormatting,
            // which converts when the unit is Imperial.
            if (patternFileManager.ProjectConfig.Units[Quantity.Length] == Unit.Metric)
            {
                sLenValue = resources.GetString("PatternGenerator_Millimeter", culture);
            }
            else
            {
                sLenValue = resources.GetString("PatternGenerator_Inch", culture);
            }
            string sWeightValue = string.Empty;
            // Any mass unit other than Kilogram gets the pound suffix.
            if (patternFileManager.ProjectConfig.Units[Quantity.Mass] == Unit.Kilogram)
            {
                sWeightValue = resources.GetString("PatternGenerator_Kilogram", culture);
            }
            else
            {
                sWeightValue = resources.GetString("PatternGenerator_Pound", culture);
            }
            lengthXDataGridViewTextBoxColumn.HeaderText = resources.GetString("PatternGenerator_Length", culture)+sLenValue;
            widthYDataGridViewTextBoxColumn.HeaderText = resources.GetString("PatternGenerator_Width", culture)+sLenValue;
            heightZDataGridViewTextBoxColumn.HeaderText = resources.GetString("PatternGenerator_Height", culture)+sLenValue;
            weightDataGridViewTextBoxColumn.HeaderText = resources.GetString("PatternGenerator_Weight", culture) + sWeightValue;
            labelPositionDataGridViewTextBoxColumn.HeaderText = resources.GetString("PackageEditor_LabelPosition", culture);
            accelerationDataGridViewTextBoxColumn.HeaderText = resources.GetString("PackageEditor_PackageAcceleration", culture)+ resources.GetString("PatternGenerator_percentage", culture);
            velocityDataGridViewTextBoxColumn.HeaderText = resources.GetString("PackageEditor_PackageVelocity", culture) + resources.GetString("PatternGenerator_percentage", culture);
            // The dictionary indexer overwrites the empty names set in CreatePackageTypes.
            packageTypes[PackageType.All] = resources.GetString("PatternGenerator_All", culture);
            packageTypes[PackageType.Box] = resources.GetString("PatternGenerator_Box", culture);
            packageTypes[PackageType.Bag] = resources.GetString("PatternGenerator_Bag", culture);
            packageTypes[PackageType.Pallet] = resources.GetString("PatternGenerator_Pallet", culture);
            packageTypes[PackageType.Slipsheet] = resources.GetString("PatternGenerator_Slipsheet", culture);
            // Rebinds the Type column so its cells show the names just loaded.
            SetPackageTypeComboBox();
        }
        /// <summary>
        /// The package type (a PackageType value) that FilterPackageType last applied.
        /// </summary>
        public int PackageTypeFilter
        {
            get
            {
                return packageTypeFilter;
            }
        }
        /// <summary>
        /// Write-only; the owner sets it to true once the grid holds its data, which turns on
        /// validation and edit conversion.
        /// </summary>
        public bool DataGridViewPopulated
        {
            set
            {
                dataGridViewPopulated = value;
            }
        }
        /// <summary>
        /// N3 shows three decimals and N0 none; the format is applied after CellFormatting converts
        /// the value, so 254 stored in an imperial project shows as 10.000.
        /// </summary>
        private void SetColumnsFormat()
        {
            lengthXDataGridViewTextBoxColumn.DefaultCellStyle.Format = "N3";
            widthYDataGridViewTextBoxColumn.DefaultCellStyle.Format = "N3";
            heightZDataGridViewTextBoxColumn.DefaultCellStyle.Format = "N3";
            weightDataGridViewTextBoxColumn.DefaultCellStyle.Format = "N3";
            accelerationDataGridViewTextBoxColumn.DefaultCellStyle.Format = "N0";
            velocityDataGridViewTextBoxColumn.DefaultCellStyle.Format = "N0";
        }

        private void CreatePackageTypes()
        {
            // One entry per type, with All included so FilterPackageType and SetGUIStrings share
            // the same keys.
            packageTypes = new Dictionary<PackageType, string>();
            packageTypes.Add(PackageType.All, "");
            packageTypes.Add(PackageType.Box, "");
            packageTypes.Add(PackageType.Bag, "");
            packageTypes.Add(PackageType.Pallet, "");
            packageTypes.Add(PackageType.Slipsheet, "");
        }
 
        /// <summary>
        /// Binds packageType data from the dictionary packageTypes to the packageTypeColumn ComboBox.
        /// </summary>
        private void SetPackageTypeComboBox()
        {
            // Keys become int so they match the integer Type values in the table, letting each
            // cell show the name for its number.
            var temp = packageTypes.Where(i => i.Key != PackageType.All).ToDictionary(k => (int)k.Key, v => v.Value);
            // The data source is detached and the items emptied before the new list is bound, so
            // the rebuilt dictionary becomes the only set of choices.
            typeDataGridViewTextBoxColumn.DataSource = null;
            typeDataGridViewTextBoxColumn.Items.Clear();
            typeDataGridViewTextBoxColumn.DataSource = new BindingSource(temp, null);
            // A BindingSource over a dictionary lists KeyValuePair items, whose Key and Value
            // properties serve as the stored value and the shown text.
            typeDataGridViewTextBoxColumn.ValueMember = "Key";
            typeDataGridViewTextBoxColumn.DisplayMember = "Value";
        }

        /// <summary>
        /// Sets LabelPosition ComboBox.
        /// </summary>
        private void SetLabelPositionComboBox()
        {
            // Sixteen choices, 0 to 15, the same range UpdateLabelPositionValue accepts.
            object[] nums = new object[16];

            for (byte i = 0; i < nums.Length; ++i)
            {
                // The loop variable is a byte, so each item is boxed as byte, the type the
                // package's LabelPosition holds.
                nums[i] = i;
            }
            labelPositionDataGridViewTextBoxColumn.Items.AddRange(nums);
        }

        /// <summary>
        /// Sets up the grid with settings and column styles.
        /// </summary>
        public void SetGridViewData()
        {
            // The source is reset to null before DataMember is cleared: the new source is the
            // Package table itself, so the grid binds to it with no member.
            packageDataGridView.DataSource = null;
            packageDataGridView.DataMember = "";
            // Binding the table itself, not the data set with a member as the designer does, is
            // what lets FilterPackageType find a DataTable in DataSource.
            packageDataGridView.DataSource = patternFileManager.DataSet.Package;
        }

        /// <summary>
        /// Automatically resizes the datagridview to not have any white lines visible and activates horizontal scrolling if not all columns are visible.
        /// </summary>
        public void ResizeDataGridView()
        {
            // The 2 pixels cover the grid border, so the width exactly fits the visible columns
            // plus the row header. The widths are summed here because Mono's
            // DataGridViewColumnCollection.GetColumnsWidth always returns 0.
            packageDataGridView.Width = packageDataGridView.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).Sum(column => column.Width) + packageDataGridView.RowHeadersWidth + 2;
        }

        /// <summary>
        /// Filters the datagrid view by package type.
        /// </summary>
        public void FilterPackageType(int index)
        {
            // Before SetGridViewData runs, DataSource is the data set, the cast yields null and
            // the call does nothing.
            DataTable dgvDataSource = packageDataGridView.DataSource as DataTable;

            if (dgvDataSource != null)
            {
                // Filtering goes through the table's DefaultView, which is the view the grid
                // shows.
                switch (index)
                {
                    case (int)PackageType.All:
                        dgvDataSource.DefaultView.RowFilter = null;
                        break;    
                    case (int)PackageType.Box:
                        // The filter quotes the enum's integer value, so Box is matched against
                        // the same number the Type column stores.
                        dgvDataSource.DefaultView.RowFilter = string.Format("Type = '{0}'", (int)PackageType.Box);
                        break;
                    case (int)PackageType.Bag:
                        dgvDataSource.DefaultView.RowFilter = string.Format("Type = '{0}'", (int)PackageType.Bag);
                        break;
                    case (int)PackageType.Pallet:
                        dgvDataSource.DefaultView.RowFilter = string.Format("Type = '{0}'", (int)PackageType.Pallet);
                        break;
                    case (int)PackageType.Slipsheet:
                        dgvDataSource.DefaultView.RowFilter = string.Format("Type = '{0}'", (int)PackageType.Slipsheet);
                        break;
                }
                // An index that is not a PackageType value leaves both the filter and the recorded
                // filter unchanged.
                if (Enum.IsDefined(typeof(PackageType), index))
                {
                    packageTypeFilter = index;
                }
            }
        }

        /// <summary>
        /// Makes the ProductID cell of the package's row the current cell. Package IDs count from
        /// 1, so an ID that no row holds (0 after a package is added) selects the newest package.
        /// </summary>
        public void SetSelectedProductIdCell(int PackageID)
        {
            DataGridViewRow selectedRow = null;
            // Stops at the row with the requested ID; until then it keeps the row with the highest
            // ID seen, so for rows with IDs 3, 7 and 5 a request for 9 selects the row with ID 7.
            foreach (DataGridViewRow row in packageDataGridView.Rows)
            {
                int rowPackageID = Convert.ToInt32(row.Cells[0].Value);
                if (rowPackageID == PackageID)
                {
                    selectedRow = row;
                    break;
                }
                if (selectedRow == null || rowPackageID > Convert.ToInt32(selectedRow.Cells[0].Value))
                {
                    selectedRow = row;
                }
            }
            if (selectedRow != null)
            {
                // Clearing CurrentCell first makes the following assignment move focus even when
                // that cell is already current.
                packageDataGridView.CurrentCell = null;
                packageDataGridView.CurrentCell = selectedRow.Cells["productIDDataGridViewTextBoxColumn"];
                packageDataGridView.Focus();
            }
        }

        private void PackageDataGridView_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void PackageDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
        }

        private void PackageDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
      
        {
           
            // Checks are skipped until the owner marks the grid as populated.
            if (dataGridViewPopulated)
            {
                // Column indexes follow the order the designer adds the columns in: 1 is
                // ProductID, 4 to 6 the dimensions, 7 weight, 8 and 9 acceleration and velocity,
                // 10 label position; reordering the columns requires changing these numbers.
                if (e.ColumnIndex == 1)
                {
                    if (string.IsNullOrEmpty(e.FormattedValue.ToString()))
                    {
                        MessageBox.Show("Product ID cannot be empty.");
                        // Moving back to the cell and cancelling keeps the user editing the
                        // ProductID until a value is given.
                        packageDataGridView.CurrentCell = packageDataGridView.Rows[e.RowIndex].Cells["productIDDataGridViewTextBoxColumn"];
                        e.Cancel = true;
                    }
                    else
                    {
                        Regex regEx;

                        // The allowed characters depend on the project's ProductIDType: letters,
                        // digits and -!%&()_ for Alphanumeric, digits only for any other setting,
                        // so "AB-12" passes only the first.
                        if (patternFileManager.ProjectConfig.ProductIDType == "Alphanumeric")
                        {
                            regEx = new Regex(@"^[a-zA-Z0-9\-!%&()_]*$");
                        }
                        else
                        {
                            regEx = new Regex(@"^[0-9]*$");
                        }

                        // The 16-character limit is tested only after the format passes, so one
                        // invalid entry shows one message.
                        if (!regEx.IsMatch(e.FormattedValue.ToString()))
                        {
                            e.Cancel = true;

                            if (patternFileManager.ProjectConfig.ProductIDType == "Alphanumeric")
                            {
                                MessageBox.Show("Product ID format is invalid. Product ID must be " + patternFileManager.ProjectConfig.ProductIDType + ". Allowed special characters: -!%&()_");
                            }
                            else
                            {
                                MessageBox.Show("Product ID format is invalid. Product ID must be " + patternFileManager.ProjectConfig.ProductIDType);
                            }
                            
                        }
                        else if (e.FormattedValue.ToString().Length > 16)
                        {
                            e.Cancel = true;
                            MessageBox.Show("Product ID cannot exceed 16 characters.");
                        }
                    }
                }
                else if (e.ColumnIndex == 4 || e.ColumnIndex == 5 || e.ColumnIndex == 6) // x y z
                {
                    // Text is checked in the unit shown in the cell, before CellValueChanged
                    // converts it back.
                    if (string.IsNullOrEmpty(e.FormattedValue.ToString()))
                    {
                        MessageBox.Show(packageDataGridView.Columns[e.ColumnIndex].HeaderText + " cannot be empty.");
                        e.Cancel = true;
                    }
                    else
                    {
                        double resultVal;

                        if (!double.TryParse(e.FormattedValue.ToString(), out resultVal))
                        {
                            MessageBox.Show(packageDataGridView.Columns[e.ColumnIndex].HeaderText + " must be a double.");
                            e.Cancel = true;
                        }

                        // 157.48031496062993 equals 4000 times the display factor
                        // 0.03937007874015748, so both limits describe the same stored size; an
                        // imperial entry of 160 is rejected.
                        double maxVal = 0;

                        if (patternFileManager.ProjectConfig.Units[Quantity.Length] == Unit.Metric)
                        {
                            maxVal = 4000.0;
                        }
                        else if (patternFileManager.ProjectConfig.Units[Quantity.Length] == Unit.Imperial)
                        {
                            maxVal = 157.48031496062993;
                        }

                        // The bounds are exclusive at 0 and inclusive at the maximum, so 4000 is
                        // accepted in a metric project and 0 is not.
                        if (resultVal <= 0 || resultVal > maxVal)
                        {
                            MessageBox.Show(packageDataGridView.Columns[e.ColumnIndex].HeaderText + " must be greater than 0 and smaller than " + maxVal.ToString("0.000"));
                            e.Cancel = true;
                        }                        
                    }
                }
                else if (e.ColumnIndex == 7) // weight
                {
                    // The weight limit of 100 applies to the typed number whatever mass unit the
                    // project uses.
                    if (string.IsNullOrEmpty(e.FormattedValue.ToString()))
                    {
                        MessageBox.Show(packageDataGridView.Columns[e.ColumnIndex].HeaderText + " cannot be empty.");
                        e.Cancel = true;
                    }
                    else
                    {
                        double resultVal;

                        if (!double.TryParse(e.FormattedValue.ToString(), out resultVal))
                        {
                            MessageBox.Show(packageDataGridView.Columns[e.ColumnIndex].HeaderText + " must be a double.");
                            e.Cancel = true;
                        }

                        if (resultVal <= 0 || resultVal > 100)
                        {
                            MessageBox.Show(packageDataGridView.Columns[e.ColumnIndex].HeaderText + " must be greater than 0 and smaller than 100.");
                            e.Cancel = true;
                        }
                    }
                }
                else if (e.ColumnIndex == 8 || e.ColumnIndex == 9) // acceleration velocity
                {
                    // Acceleration and velocity are percentages; 1 and 100 are both accepted.
                    if (string.IsNullOrEmpty(e.FormattedValue.ToString()))
                    {
                        MessageBox.Show(packageDataGridView.Columns[e.ColumnIndex].HeaderText + " cannot be empty.");
                        e.Cancel = true;
                    }
                    else
                    {
                        double resultVal;

                        if (!double.TryParse(e.FormattedValue.ToString(), out resultVal))
                        {
                            MessageBox.Show(packageDataGridView.Columns[e.ColumnIndex].HeaderText + " must be a double.");
                            e.Cancel = true;
                        }

                        if (resultVal < 1 || resultVal > 100)
                        {
                            MessageBox.Show(packageDataGridView.Columns[e.ColumnIndex].HeaderText + " must be greater than 1 and smaller than 100.");
                            e.Cancel = true;
                        }
                    }
                }

                else if (e.ColumnIndex == 10)
                {
                    var printLabelValue = packageDataGridView[e.ColumnIndex, e.RowIndex].Value;
                }

            }
        }

        private void PackageDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any ProductID edit moves focus to the ProductID cell of the last row, not the edited
            // one.
            if (e.ColumnIndex == 1)
            {
                if (packageDataGridView.Rows.Count > 0)
                {
                    // CurrentCell is cleared first so that setting it again actually moves focus
                    // to the ProductID cell of the last row after a ProductID edit. Both wait until
                    // the grid has finished committing the edit: set during the commit, Mono's grid
                    // commits it again and raises this event without end.
                    packageDataGridView.BeginInvoke((MethodInvoker)delegate
                    {
                        packageDataGridView.CurrentCell = null;
                        packageDataGridView.CurrentCell = packageDataGridView.Rows[packageDataGridView.Rows.Count - 1].Cells["productIDDataGridViewTextBoxColumn"];
                        packageDataGridView.Focus();
                    });
                }
            }

            // Runs only after the grid is populated, so values loaded from the table are not
            // converted.
            if ( dataGridViewPopulated  && (patternFileManager.ProjectConfig.Units[Quantity.Length] == Unit.Imperial) )
            {
                // The guard skips the change raised by this handler's own write below.
                if ( (e.ColumnIndex == 4 || e.ColumnIndex == 5 || e.ColumnIndex == 6) && !bCellValueChanged )  // x y z
                {
                    if (packageDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
                    {
                        bCellValueChanged = true;
                        // A cleared cell is stored as 0, which lets the next CellFormatting pass
                        // show it without parsing null.
                        packageDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
                        bCellValueChanged = false;
                    }
                    else
                    {
                        double dCellValue = double.Parse(packageDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
                        bCellValueChanged = true;
                        // The typed inch value is divided by the display factor, so 2 is stored as
                        // 50.8 and CellFormatting shows it again as 2.000.
                        packageDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = dCellValue / 0.03937007874015748;
                        bCellValueChanged = false;
                    }
                }
            } 

            if (dataGridViewPopulated && (patternFileManager.ProjectConfig.Units[Quantity.Mass] == Unit.Pound))
            {
                if (e.ColumnIndex == 7 && !bCellValueChanged)  // weight
                {
                    if (packageDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
                    {
                        bCellValueChanged = true;
                        packageDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
                        bCellValueChanged = false;
                    }
                    else
                    {
                        double dCellValue = double.Parse(packageDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
                        bCellValueChanged = true;
                        // Same pattern as the lengths: 10 typed in pounds is stored as about
                        // 4.536, which displays as 10.000.
                        packageDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = dCellValue / 2.204622507095337;
                        bCellValueChanged = false;
                    }
                }
            }  
        }

        private void PackageDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        { 
            // Handling DataError replaces the grid's default error dialog with the exception's
            // message, for example when typed text cannot be converted to the column's type.
            MessageBox.Show(e.Exception.Message);
        }

        private void packageDataGridView_Enter(object sender, EventArgs e)
        {

        }

        private void packageDataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void packageDataGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridViewPopulated)
            {
                // Column 10 is label position and column 2 the package type; a label position can
                // only be chosen for boxes and bags.
                if (e.ColumnIndex == 10)
                {
                    var booklet = packageDataGridView[2, e.RowIndex].Value;
                    if (booklet != null)
                    {
                        // For any other type the cell is made read-only as it is entered, so no
                        // edit starts.
                        if (Convert.ToInt32(booklet) != (int)PackageType.Box && Convert.ToInt32(booklet) != (int)PackageType.Bag)
                        {
                            packageDataGridView[10, e.RowIndex].ReadOnly = true;
                        }
                    }
                }
            }
        }

        private void packageDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridViewPopulated)
            {
                if (e.ColumnIndex == 10)
                {
                    var label = packageDataGridView[10, e.RowIndex].Value;
                }
            }
        }

        private void packageDataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
        }

        private void packageDataGridView_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void packageDataGridView_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void packageDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Code in CellMouseDown method
        }

        private void packageDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Code in CellMouseDown method
        }

        private void packageDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // After SetGridViewRowMultiSelect turns this flag off the grid stays in row
                // selection whatever is clicked.
                if (cellSelectionEnabled)
                {
                    DataGridView dgv = sender as DataGridView;

                    // Column index -1 is the row header: clicking it selects whole rows, clicking
                    // a cell returns to single-cell selection.
                    if (e.ColumnIndex == -1)
                        dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    else
                        dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
                }
            }
                
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }

           
        }

        private void packageDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (cellSelectionEnabled)
                {
                    // The right arrow leaves row selection so keyboard navigation moves between
                    // cells.
                    if (e.KeyValue == (int)Keys.Right)
                    {
                        DataGridView dgv = sender as DataGridView;

                        dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
                    }
                }
            }
            catch (Exception ex) 
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void packageDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Conversion changes only the displayed value; the table keeps the stored number.
            if (patternFileManager.ProjectConfig.Units[Quantity.Length] == Unit.Imperial)
            {
                if ((e.ColumnIndex == 4 || e.ColumnIndex == 5 || e.ColumnIndex == 6) && e.Value != null)  // x y z
                {
                    if (e.Value.ToString() != String.Empty)
                    {
                        // A stored 100 becomes 3.937 on screen once the N3 format applies.
                        e.Value = double.Parse(e.Value.ToString()) * 0.03937007874015748;
                    }
                }
            }
            if (patternFileManager.ProjectConfig.Units[Quantity.Mass] == Unit.Pound)
            {
                if (e.ColumnIndex == 7 && e.Value != null)  // weight
                {
                    if (e.Value.ToString() != String.Empty)
                    {
                        // A stored 1 becomes 2.205 on screen.
                        e.Value = double.Parse(e.Value.ToString()) * 2.204622507095337;
                    }
                }
            }
        }

        private void packageDataGridView_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
        }
        #region labelPosition
        private void UpdateLabelPositionValue(byte labelPosition)
        {
            this.labelPosition = labelPosition;
            // Only values within the 0–15 range of the label position choices are written to the
            // grid.
            if (labelPosition >= 0 && labelPosition <= 15)
            {
                // In row selection the first selected row is updated; in cell selection
                // SelectedRows is empty, so the row of the first selected cell is used instead.
                if (packageDataGridView.SelectedRows.Count > 0)
                {
                    packageDataGridView.SelectedRows[0].Cells["labelPositionDataGridViewTextBoxColumn"].Value = labelPosition;
                }
                else if (packageDataGridView.SelectedCells.Count > 0)
                {
                    packageDataGridView.SelectedCells[0].OwningRow.Cells["labelPositionDataGridViewTextBoxColumn"].Value = labelPosition;
                }
            }
        }
        private void LabelPostionChangedEvent(LabelPostionChangedEvent e)
        {
            // Same target choice as UpdateLabelPositionValue, but the event's value is written
            // without a range check.
            if (packageDataGridView.SelectedRows.Count > 0)
            {
                packageDataGridView.SelectedRows[0].Cells["labelPositionDataGridViewTextBoxColumn"].Value = e.LabelPosition;
            }
            else if (packageDataGridView.SelectedCells.Count > 0)
            {
                packageDataGridView.SelectedCells[0].OwningRow.Cells["labelPositionDataGridViewTextBoxColumn"].Value = e.LabelPosition;
            }
        }
        #endregion labelPosition
        /// <summary>
        /// The label selector's LabelPostionChangedEvent reaches the selected row through this
        /// aggregator.
        /// </summary>
        public override void SetEventAggregator(ControlsEventAggregator eventAggregator)
        {
            base.SetEventAggregator(eventAggregator);
            eventAggregator.Subscribe<LabelPostionChangedEvent>(LabelPostionChangedEvent);
        }
        #region Edit commands
        /// <summary>
        /// First line of the clipboard text of copied packages; each further line holds one
        /// package, its fields separated by tabs in the order of the package import.
        /// </summary>
        private const string PackagesClipboardHeader = Globals.ClipboardGuidHeader + "Package";

        public override bool CanCopy()
        {
            // Only whole selected rows count, so a single selected cell in cell selection mode
            // cannot be copied.
            return packageDataGridView.SelectedRows.Count > 0;
        }
        public override bool CanDelete()
        {
            return packageDataGridView.SelectedRows.Count > 0;
        }
        public override bool CanPaste()
        {
            // GetText gives an empty string when the clipboard holds no text, which does not start
            // with the header.
            return Clipboard.GetText().StartsWith(PackagesClipboardHeader);
        }
        public override bool CanSelectAll()
        {
            return packageDataGridView.Rows.Count > 0;
        }
        public override void OnCommandCopy()
        {
            if (CanCopy())
            {
                // The header line marks the text as packages so CanPaste accepts it.
                StringBuilder text = new StringBuilder(PackagesClipboardHeader);
                // Rows are copied top to bottom, whatever order they were selected in.
                foreach (PalletizationDataSet.PackageRow package in GetPackagesID(true))
                {
                    // Thirteen fields; PackageID is left out so a paste creates fresh rows, and
                    // ProductID in field 0 is ignored on paste.
                    object[] fields = { package.ProductID, package.Type, package.Name, package.LengthX, package.WidthY, package.HeightZ, package.Weight,
                                        package.Acceleration, package.Velocity, package.LabelPosition, package.OverlapSides, package.OverlapTop, package.OverlapBottom };
                    text.AppendLine();
                    // Invariant culture keeps the decimal separator a dot, so text copied under
                    // one UI culture parses under another.
                    text.Append(string.Join("\t", fields.Select(field => Convert.ToString(field, CultureInfo.InvariantCulture))));
                }
                Clipboard.SetText(text.ToString());
            }
        }
        /// <summary>
        /// Adds each copied package as a new package of its type, with a new product ID.
        /// </summary>
        public override void OnCommandPaste()
        {
            if (CanPaste())
            {
                // Splitting on both line endings and dropping empty entries accepts text whose
                // line breaks were changed on the way.
                string[] lines = Clipboard.GetText().Split(new string[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in lines.Skip(1))
                {
                    string[] fields = line.Split('\t');
                    // A new package of the copied type is created first, and then its fields are
                    // filled from fields 2 to 12.
                    patternFileManager.AddNewPackage((PackageType)int.Parse(fields[1], CultureInfo.InvariantCulture));
                    // The new package is taken as the table's last row, which holds only if
                    // AddNewPackage appends it at the end. A line with fewer than 13 fields or a
                    // field that does not parse throws here and stops the paste, leaving packages
                    // already pasted in place.
                    PalletizationDataSet.PackageRow package = (PalletizationDataSet.PackageRow)patternFileManager.DataSet.Package.Rows[patternFileManager.DataSet.Package.Rows.Count - 1];
                    package.Name = fields[2];
                    package.LengthX = double.Parse(fields[3], CultureInfo.InvariantCulture);
                    package.WidthY = double.Parse(fields[4], CultureInfo.InvariantCulture);
                    package.HeightZ = double.Parse(fields[5], CultureInfo.InvariantCulture);
                    package.Weight = double.Parse(fields[6], CultureInfo.InvariantCulture);
                    package.Acceleration = double.Parse(fields[7], CultureInfo.InvariantCulture);
                    package.Velocity = double.Parse(fields[8], CultureInfo.InvariantCulture);
                    package.LabelPosition = byte.Parse(fields[9], CultureInfo.InvariantCulture);
                    package.OverlapSides = byte.Parse(fields[10], CultureInfo.InvariantCulture);
                    package.OverlapTop = byte.Parse(fields[11], CultureInfo.InvariantCulture);
                    package.OverlapBottom = byte.Parse(fields[12], CultureInfo.InvariantCulture);
                }
            }
        }
        public override void OnCommandDelete()
        {
            // The rows are gathered before any is deleted, so removing rows does not disturb the
            // walk over the grid. A row added since the last commit is detached by Delete and
            // skips the RowState check.
            foreach (PalletizationDataSet.PackageRow package in GetPackagesID(true))
            {
                package.Delete();
                // Committed at once, as the manager's deletes are, so no deleted row is left for
                // the table's readers to trip on.
                if (package.RowState == DataRowState.Deleted)
                {
                    package.AcceptChanges();
                }
            }
        }
        public override void OnCommandSelectAll()
        {
            // Whole rows are selected, as after a click on a row header.
            packageDataGridView.MultiSelect = true;
            // SelectAll then marks every row as selected, which CanCopy and CanDelete need.
            packageDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            packageDataGridView.SelectAll();
        }
        #endregion Edit commands
        public void SetGridViewReadOnly()
        {
            // Every column becomes read-only, which also blocks the editable ProductID, dimension
            // and rate columns.
            foreach (DataGridViewColumn Column in packageDataGridView.Columns)
            {
                Column.ReadOnly = true;
            }
        }
        /// <summary>
        /// Enables multiple row selection and disables cell (un)selection.
        /// </summary>
        public void SetGridViewRowMultiSelect()
        {
            packageDataGridView.MultiSelect = true;
            // Clearing the flag stops the mouse and key handlers from switching back to cell
            // selection.
            cellSelectionEnabled = false;
            packageDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }
        /// <summary>
        /// Sets visiblity of overlap columns.
        /// </summary>
        public void SetOverlapColumnVisible(bool visible)
        {
            // Columns are found by their designer names, and they start hidden. Width is
            // recalculated only when ResizeDataGridView runs again.
            packageDataGridView.Columns["OverlapSides"].Visible = visible;
            packageDataGridView.Columns["OverlapTop"].Visible = visible;
            packageDataGridView.Columns["OverlapBottom"].Visible = visible;
        }

        public void UnselectAll()
        {
            packageDataGridView.ClearSelection();
        }
        /// <summary>
        /// Checks if all rows are selected.
        /// </summary>
        /// <returns>true if all rows are selected, else false</returns>
        public bool AllRowsSelected()
        {
            // Check if all rows are selected
            return packageDataGridView.SelectedRows.Count == packageDataGridView.Rows.Count;
        }
        /// <summary>
        /// Gets the PackageIDs of the selected rows if onlySelected is true, else returns all PackageIDs.
        /// </summary>
        /// <returns>list of PackageRows</returns>
        public List<PalletizationDataSet.PackageRow> GetPackagesID(bool onlySelected)
        {
            // Rows come back in grid order, top to bottom, and only those the current filter
            // shows.
            List<PalletizationDataSet.PackageRow> rowIDs = new List<PalletizationDataSet.PackageRow>();

            // Selection is read from the grid rows, so in cell selection mode no row counts as
            // selected.
            foreach (DataGridViewRow row in packageDataGridView.Rows)
            {
                if (onlySelected)
                {
                    if (!row.Selected)
                    {
                        continue;
                    }
                }
                // Column 0 is the hidden PackageID column, the key used to find the table row.
                object packageIDObj = row.Cells[0].Value;
                if (packageIDObj != null)
                {
                    // Grid rows with no ID or an ID the table no longer holds are skipped.
                    PalletizationDataSet.PackageRow packageRow = patternFileManager.DataSet.Package.FindByPackageID(Convert.ToInt32(packageIDObj));
                    if (packageRow != null)
                    {
                        rowIDs.Add(packageRow);
                    }
                }
            }
            return rowIDs;
        }
    }
}
