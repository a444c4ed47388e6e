using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// The pallet dispensers and the slipsheet dispensers of one cell, one grid each. Each
    /// dispenser holds the pallet or slipsheet package it gives out, chosen from the project's
    /// packages of that type. A kind of dispenser the cell has none of is not shown.
    /// </summary>
    public partial class DispensingStationsEditor : CommandHandlerControl
    {
        private int cellID;
        private int palletDispensersNumber;
        private int slipsheetDispensersNumber;
        private bool palletListChanged = false;
        private bool slipsheetListChanged = false;

        public DispensingStationsEditor()
        {
            InitializeComponent();
            CreateColumns();
        }

        private void DispensingStationsEditor_Load(object sender, EventArgs e)
        {
            ResizeDataGridViews();
            RelocateGridViews();
        }

        /// <summary>
        /// Set when pallets are added or renamed; the pallet list is read again on the next
        /// UpdateData(false).
        /// </summary>
        public bool PalletListChanged
        {
            get { return palletListChanged; }
            set { palletListChanged = value; }
        }

        /// <summary>
        /// Set when slipsheets are added or renamed; the slipsheet list is read again on the next
        /// UpdateData(false).
        /// </summary>
        public bool SlipsheetListChanged
        {
            get { return slipsheetListChanged; }
            set { slipsheetListChanged = value; }
        }

        public override void SetPatternFileManager(PatternFileManager.PatternFileManager patternFileManager)
        {
            base.SetPatternFileManager(patternFileManager);
            palletDispensersGridView.SetPatternFileManager(patternFileManager);
            slipsheetDispensersGridView.SetPatternFileManager(patternFileManager);
        }

        public override void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            palletDispensersGridView.SetGUIStrings(resources, culture);
            slipsheetDispensersGridView.SetGUIStrings(resources, culture);
            palletDispensersLabel.Text = resources.GetString("DispensingStationsEditor_PalletDispensers", culture);
            slipsheetDispensersLabel.Text = resources.GetString("DispensingStationsEditor_SlipsheetDispensers", culture);
            foreach (StationGridView grid in new StationGridView[] { palletDispensersGridView, slipsheetDispensersGridView })
            {
                grid.Columns["StationID"].HeaderText = resources.GetString("CellEditor_StationID", culture);
                grid.Columns["Name"].HeaderText = resources.GetString("PatternGenerator_Name", culture);
            }
            palletDispensersGridView.Columns["PalletPackageID"].HeaderText = resources.GetString("PatternGenerator_Pallet", culture);
            palletDispensersGridView.Columns["PalletOrientation"].HeaderText = resources.GetString("CellEditor_Orientation", culture);
            slipsheetDispensersGridView.Columns["SlipsheetPackageID"].HeaderText = resources.GetString("PatternGenerator_Slipsheet", culture);
            slipsheetDispensersGridView.Columns["SlipsheetOrientation"].HeaderText = resources.GetString("CellEditor_Orientation", culture);
            palletDispensersGridView.SetComboItems("PalletOrientation", StationGridView.OrientationItems(resources, culture));
            slipsheetDispensersGridView.SetComboItems("SlipsheetOrientation", StationGridView.OrientationItems(resources, culture));
        }

        /// <summary>
        /// Shows the dispensers of the cell
        /// </summary>
        public void SetSelectedCellID(int cellID)
        {
            this.cellID = cellID;
            SetDispensingStationsNumber();
            SetGridViewData();
            ResizeDataGridViews();
            RelocateGridViews();
        }

        /// <summary>
        /// Unbinds both grids, so they hold no rows while the cell's stations are replaced
        /// </summary>
        public void ClearDataSource()
        {
            palletDispensersGridView.ClearRows();
            slipsheetDispensersGridView.ClearRows();
        }

        /// <summary>
        /// Reads the cell's numbers of dispensers; a kind the cell has none of is hidden
        /// </summary>
        public void SetDispensingStationsNumber()
        {
            PalletizationDataSet.CellRow cellRow = patternFileManager.DataSet.Cell.FindByCellID(cellID);
            palletDispensersNumber = cellRow != null ? cellRow.NumberOfPalletDispensingStations : 0;
            slipsheetDispensersNumber = cellRow != null ? cellRow.NumberOfSlipsheetDispensingStations : 0;
            palletDispensersLabel.Visible = palletDispensersGridView.Visible = palletDispensersNumber > 0;
            slipsheetDispensersLabel.Visible = slipsheetDispensersGridView.Visible = slipsheetDispensersNumber > 0;
        }

        /// <summary>
        /// Reads the package lists and binds each grid to the cell's dispensers
        /// </summary>
        public void SetGridViewData()
        {
            SetPackageItems(Globals.PackageType.Pallet);
            SetPackageItems(Globals.PackageType.Slipsheet);
            palletDispensersGridView.SetRows(patternFileManager.DataSet.PalletDispensingStation, cellID);
            slipsheetDispensersGridView.SetRows(patternFileManager.DataSet.SlipsheetDispensingStation, cellID);
        }

        public void ResizeDataGridViews()
        {
            palletDispensersGridView.FitToContent();
            slipsheetDispensersGridView.FitToContent();
        }

        /// <summary>
        /// Puts the slipsheet dispensers under the pallet dispensers, or at the top when the cell
        /// has no pallet dispenser
        /// </summary>
        public void RelocateGridViews()
        {
            // The numbers tell which grids are shown: Visible reads false for both while the tab
            // of this editor is not the selected one.
            int top = palletDispensersLabel.Top;
            if (palletDispensersNumber > 0)
            {
                palletDispensersGridView.Top = palletDispensersLabel.Bottom + 3;
                top = palletDispensersGridView.Bottom + 15;
            }
            slipsheetDispensersLabel.Top = top;
            slipsheetDispensersGridView.Top = slipsheetDispensersLabel.Bottom + 3;
        }

        public void RefreshGridViews()
        {
            palletDispensersGridView.Refresh();
            slipsheetDispensersGridView.Refresh();
        }

        /// <summary>
        /// bSave ends the edits in progress, so their values are written to the rows; otherwise
        /// the package lists that changed are read again and the grids show the rows again.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            if (bSave)
            {
                palletDispensersGridView.EndEdits();
                slipsheetDispensersGridView.EndEdits();
                return;
            }
            if (palletListChanged)
            {
                SetPackageItems(Globals.PackageType.Pallet);
                palletListChanged = false;
            }
            if (slipsheetListChanged)
            {
                SetPackageItems(Globals.PackageType.Slipsheet);
                slipsheetListChanged = false;
            }
            RefreshGridViews();
        }

        public override void ValidateSecurityCheck(bool PermissionValid)
        {
            palletDispensersGridView.SetLocked(!PermissionValid);
            slipsheetDispensersGridView.SetLocked(!PermissionValid);
        }

        /// <summary>
        /// Lists the packages of the type as "product ID - name", after an empty entry for a
        /// dispenser that has no package yet (package ID 0)
        /// </summary>
        private void SetPackageItems(Globals.PackageType type)
        {
            List<StationGridView.ComboItem> items = new List<StationGridView.ComboItem>();
            items.Add(new StationGridView.ComboItem(0, string.Empty));
            foreach (PalletizationDataSet.PackageRow packageRow in patternFileManager.DataSet.Package.Rows)
            {
                if (packageRow.RowState != DataRowState.Deleted && packageRow.Type == (int)type)
                {
                    items.Add(new StationGridView.ComboItem(packageRow.PackageID, packageRow.ProductID + " - " + packageRow.Name));
                }
            }
            if (type == Globals.PackageType.Pallet)
            {
                palletDispensersGridView.SetComboItems("PalletPackageID", items);
            }
            else
            {
                slipsheetDispensersGridView.SetComboItems("SlipsheetPackageID", items);
            }
        }

        private void CreateColumns()
        {
            palletDispensersGridView.AddStationIDColumn();
            palletDispensersGridView.AddTextColumn("Name", true).Width = 150;
            palletDispensersGridView.AddComboColumn("PalletPackageID").Width = 200;
            palletDispensersGridView.AddComboColumn("PalletOrientation");
            slipsheetDispensersGridView.AddStationIDColumn();
            slipsheetDispensersGridView.AddTextColumn("Name", true).Width = 150;
            slipsheetDispensersGridView.AddComboColumn("SlipsheetPackageID").Width = 200;
            slipsheetDispensersGridView.AddComboColumn("SlipsheetOrientation");
        }
    }
}
