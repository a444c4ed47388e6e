/*
 * Shows the cells of the shared pattern data as a grid of seven fixed columns: ID, name, gripper
 * and the four station counts. On Load the grid is rebound from its locally built data set to the
 * Cell table of patternFileManager, then narrowed to fit its visible columns. Callers can make the
 * grid read-only, allow multi-row selection, or read back the CellRow objects behind all rows or
 * only the selected ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor {
    public class CellDataGridView : CommandHandlerControl {
        private ResourceManager resources = null;
        private CultureInfo culture;
        private DataGridView dataGridView;
        private PalletizationDataSet palletizationDataSet;
        private DataGridViewTextBoxColumn cellIDDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn gripperIDDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn numberOfInfeedStationsDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn numberOfBuildStationsDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn numberOfPalletDispensingStationsDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn numberOfSlipsheetDispensingStationsDataGridViewTextBoxColumn;
        private bool dataGridViewPopulated = false;
        private IContainer components = null;

        public CellDataGridView()
        {
            InitializeComponent();
        }

        private void CellDataGridView_Load(object sender, EventArgs e)
        {
            // Binding has to come before resizing, so the grid already shows the shared Cell table
            // when its width is fitted.
            this.SetGridViewData();
            this.ResizeDataGridView();
        }

        /// <summary>
        /// The resources and culture are stored as well as applied, and each column header gets its
        /// own resource key in place of the designer's default header text.
        /// </summary>
        public override void SetGUIStrings(ResourceManager resources, CultureInfo culture) 
        {
            this.resources = resources;
            this.culture = culture;
            cellIDDataGridViewTextBoxColumn.HeaderText = this.resources.GetString("CellEditor_CellID", culture);
            nameDataGridViewTextBoxColumn.HeaderText = this.resources.GetString("CellEditor_CellName", culture);
            gripperIDDataGridViewTextBoxColumn.HeaderText = this.resources.GetString("CellEditor_ProductGripper", culture);
            numberOfInfeedStationsDataGridViewTextBoxColumn.HeaderText = this.resources.GetString("CellEditor_InfeedStationsNumber", culture);
            numberOfBuildStationsDataGridViewTextBoxColumn.HeaderText = this.resources.GetString("CellEditor_BuildStationsNumber", culture);
            numberOfPalletDispensingStationsDataGridViewTextBoxColumn.HeaderText = this.resources.GetString("CellEditor_PalletDispensersNumber", culture);
            numberOfSlipsheetDispensingStationsDataGridViewTextBoxColumn.HeaderText = this.resources.GetString("CellEditor_SlipsheetDispensersNumber", culture);
        }

        public bool DataGridViewPopulated
        {
            set { dataGridViewPopulated = value;  }
        }

        public void ResizeDataGridView()
        {
            // Width is the visible column widths plus the row header plus 2 pixels of border, e.g.
            // 700 + 41 + 2 = 743. The widths are summed here because Mono's
            // DataGridViewColumnCollection.GetColumnsWidth always returns 0.
            this.dataGridView.Width =  this.dataGridView.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).Sum(column => column.Width) + this.dataGridView.RowHeadersWidth + 2; 
        }

        private void SetGridViewData()
        {
            // DataSource is cleared first, then DataMember: the new source is the Cell table
            // itself, so the grid binds to it with no member.
            dataGridView.DataSource = null;
            dataGridView.DataMember = "";
            dataGridView.DataSource = patternFileManager.DataSet.Cell;
        }

        /// <summary>
        /// Flags each column on its own, so columns stay read-only even if ValidateSecurityCheck
        /// later clears the grid-level ReadOnly flag.
        /// </summary>
        public void SetGridViewReadOnly()
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                column.ReadOnly = true;
            }
        }

        public void SetGridViewRowMultiSelect()
        {
            this.dataGridView.MultiSelect = true;
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Walks the grid rows in display order and looks each cell ID up in the shared Cell table,
        /// so the list follows the grid's current sort. With onlySelected false every row is taken;
        /// with true and nothing selected the list is empty.
        /// </summary>
        public List<PalletizationDataSet.CellRow> GetCellsID(bool onlySelected)
        {
            List<PalletizationDataSet.CellRow> cells = new List<PalletizationDataSet.CellRow>();
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                if (!onlySelected || row.Selected)
                {
                    // Index 0 is the CellID column, because it is the first column added in
                    // InitializeComponent. A value that Convert.ToInt32 cannot parse throws here.
                    var cellvalue = row.Cells[0].Value;
                    if (cellvalue != null)
                    {
                        // Get the Cell row based on ID and add it to the list
                        PalletizationDataSet.CellRow temp = patternFileManager.DataSet.Cell.FindByCellID(Convert.ToInt32(cellvalue));
                        // An ID with no matching row in the Cell table is skipped without error,
                        // as is a null cell value.
                        if (temp != null)
                        {
                            cells.Add(temp);
                        }
                    }
                }
            }
            return cells;
        }

        /// <summary>
        /// A false permission locks the whole grid against editing; a true one lifts only the
        /// grid-level lock and leaves column flags set by SetGridViewReadOnly in place.
        /// </summary>
        public override void ValidateSecurityCheck(bool PermissionValid)
        {
            this.dataGridView.ReadOnly = !PermissionValid;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With AutoGenerateColumns off, only the seven declared columns appear, each tied to a
        /// Cell field through its DataPropertyName. Users cannot add rows or resize rows, and the
        /// grid fills the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView = new DataGridView();
            this.palletizationDataSet = new PalletizationDataSet();
            this.cellIDDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.gripperIDDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.numberOfInfeedStationsDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.numberOfBuildStationsDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.numberOfPalletDispensingStationsDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.numberOfSlipsheetDispensingStationsDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.dataGridView).BeginInit();
            ((ISupportInitialize)this.palletizationDataSet).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.AutoGenerateColumns = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.cellIDDataGridViewTextBoxColumn,
                this.nameDataGridViewTextBoxColumn,
                this.gripperIDDataGridViewTextBoxColumn,
                this.numberOfInfeedStationsDataGridViewTextBoxColumn,
                this.numberOfBuildStationsDataGridViewTextBoxColumn,
                this.numberOfPalletDispensingStationsDataGridViewTextBoxColumn,
                this.numberOfSlipsheetDispensingStationsDataGridViewTextBoxColumn});
            this.dataGridView.DataMember = "Cell";
            this.dataGridView.DataSource = this.palletizationDataSet;
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Location = new Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new Size(748, 329);
            this.dataGridView.TabIndex = 0;
            // 
            // palletizationDataSet
            // 
            this.palletizationDataSet.DataSetName = "PalletizationDataSet";
            this.palletizationDataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // cellIDDataGridViewTextBoxColumn
            // 
            this.cellIDDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.cellIDDataGridViewTextBoxColumn.DataPropertyName = "CellID";
            this.cellIDDataGridViewTextBoxColumn.HeaderText = "CellID";
            this.cellIDDataGridViewTextBoxColumn.Name = "cellIDDataGridViewTextBoxColumn";
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // gripperIDDataGridViewTextBoxColumn
            // 
            this.gripperIDDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.gripperIDDataGridViewTextBoxColumn.DataPropertyName = "GripperID";
            this.gripperIDDataGridViewTextBoxColumn.HeaderText = "GripperID";
            this.gripperIDDataGridViewTextBoxColumn.Name = "gripperIDDataGridViewTextBoxColumn";
            // 
            // numberOfInfeedStationsDataGridViewTextBoxColumn
            // 
            this.numberOfInfeedStationsDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.numberOfInfeedStationsDataGridViewTextBoxColumn.DataPropertyName = "NumberOfInfeedStations";
            this.numberOfInfeedStationsDataGridViewTextBoxColumn.HeaderText = "NumberOfInfeedStations";
            this.numberOfInfeedStationsDataGridViewTextBoxColumn.Name = "numberOfInfeedStationsDataGridViewTextBoxColumn";
            // 
            // numberOfBuildStationsDataGridViewTextBoxColumn
            // 
            this.numberOfBuildStationsDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.numberOfBuildStationsDataGridViewTextBoxColumn.DataPropertyName = "NumberOfBuildStations";
            this.numberOfBuildStationsDataGridViewTextBoxColumn.HeaderText = "NumberOfBuildStations";
            this.numberOfBuildStationsDataGridViewTextBoxColumn.Name = "numberOfBuildStationsDataGridViewTextBoxColumn";
            // 
            // numberOfPalletDispensingStationsDataGridViewTextBoxColumn
            // 
            this.numberOfPalletDispensingStationsDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.numberOfPalletDispensingStationsDataGridViewTextBoxColumn.DataPropertyName = "NumberOfPalletDispensingStations";
            this.numberOfPalletDispensingStationsDataGridViewTextBoxColumn.HeaderText = "NumberOfPalletDispensingStations";
            this.numberOfPalletDispensingStationsDataGridViewTextBoxColumn.Name = "numberOfPalletDispensingStationsDataGridViewTextBoxColumn";
            // 
            // numberOfSlipsheetDispensingStationsDataGridViewTextBoxColumn
            // 
            this.numberOfSlipsheetDispensingStationsDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.numberOfSlipsheetDispensingStationsDataGridViewTextBoxColumn.DataPropertyName = "NumberOfSlipsheetDispensingStations";
            this.numberOfSlipsheetDispensingStationsDataGridViewTextBoxColumn.HeaderText = "NumberOfSlipsheetDispensingStations";
            this.numberOfSlipsheetDispensingStationsDataGridViewTextBoxColumn.Name = "numberOfSlipsheetDispensingStationsDataGridViewTextBoxColumn";
            // 
            // CellDataGridView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Name = "CellDataGridView";
            this.Size = new Size(748, 329);
            this.Load += new EventHandler(this.CellDataGridView_Load);
            ((ISupportInitialize)this.dataGridView).EndInit();
            ((ISupportInitialize)this.palletizationDataSet).EndInit();
            this.ResumeLayout(false);
        }
    }
}
