/*
 * Lets the user copy packages, grippers and cells between the open project's data set and an XML
 * file, in either direction. ExportXmlDatabase or ImportXmlDatabase sets the mode and decides
 * which PatternFileManager is the source and which is the target. Only the source is shown, in
 * read-only grid views on tab pages that the three table checkboxes add and remove. The button
 * then walks the checked tables in the order packages, grippers, cells and copies the chosen rows,
 * with the rows that depend on them, into the target. SetResourceManager has to come first,
 * because every caption and message is read through the stored ResourceManager and culture.
 */
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;

namespace PatternGenerator
{
    public partial class DatabaseImportExportTool : Form
    {
        /// <summary>
        /// The values start at 1, so the field's default of 0 matches neither mode, and
        /// button_Click does nothing until ExportXmlDatabase or ImportXmlDatabase has run.
        /// </summary>
        private enum Tool { Import = 1, Export = 2 };

        /// <summary>
        /// The data set whose rows are listed in the grids and read from. On export it is the
        /// caller's manager; on import it is a new manager loaded from the chosen XML file.
        /// </summary>
        private PatternFileManager.PatternFileManager sourceDataManager;
        /// <summary>
        /// The data set that receives copied rows. On export it is a new manager whose DataSet is
        /// replaced by an empty one at each export click; on import it is the caller's manager.
        /// </summary>
        private PatternFileManager.PatternFileManager targetDataManager;

        /// <summary>
        /// Set by SetResourceManager and read by SetToolView, the Add*Control methods and the
        /// message paths, so it must be set before either entry point is called or those lookups
        /// throw.
        /// </summary>
        private ResourceManager resourceManager;
        private CultureInfo culture;
        /// <summary>
        /// Chosen by the entry point and read by SetToolView and button_Click to pick the captions
        /// and the export or import path.
        /// </summary>
        private Tool tool;

        /// <summary>
        /// Only assigned on import and only used by ImportCells, which adds a tree node for each
        /// newly added cell; it stays null on export.
        /// </summary>
        private ProjectExplorerTreeView projectExplorerTreeView;

        public DatabaseImportExportTool()
        {
            InitializeComponent();
        }

        private void DatabaseImportExportTool_Load(object sender, EventArgs e)
        {
            // Runs LoadAllControls, which cycles through the tab pages that exist when the form
            // loads.
            LoadAllControls();
        }

        /// <summary>
        /// Stores the lookup pair used for every caption; both entry points also pass it on to the
        /// managers they create, so call this before either of them.
        /// </summary>
        public void SetResourceManager(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;
        }

        /// <summary>
        /// Export mode: the caller's manager becomes the source and a new, empty manager the
        /// target. SetToolView sets the captions and InitDataSelection checks each non-empty source
        /// table, which through CheckedChanged opens its tab. Any exception, such as one from a
        /// missing resource manager, is shown in a message box, and whatever was set before it
        /// stays as it is.
        /// </summary>
        public void ExportXmlDatabase(PatternFileManager.PatternFileManager sourceDataManager)
        {
            try
            {
                this.tool = Tool.Export;
                this.targetDataManager = new PatternFileManager.PatternFileManager();
                this.targetDataManager.SetGUIStrings(this.resourceManager, this.culture);
                this.sourceDataManager = sourceDataManager;
                SetToolView();
                InitDataSelection();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Import mode: the caller's manager is the target, and a new manager, given the target's
        /// ProjectConfig, becomes the source for the XML file the user picks. Returns true only
        /// when a file was chosen and loaded without an exception. On cancel nothing is loaded, no
        /// tab is opened and false is returned; an exception is shown and also gives false.
        /// </summary>
        public bool ImportXmlDatabase(PatternFileManager.PatternFileManager targetDataManager, ProjectExplorerTreeView projectExplorerTreeView)
        {
            try
            {
                this.tool = Tool.Import;
                this.targetDataManager = targetDataManager;
                this.sourceDataManager = new PatternFileManager.PatternFileManager();
                this.sourceDataManager.SetGUIStrings(this.resourceManager, this.culture);
                this.sourceDataManager.SetProjectConfig(targetDataManager.ProjectConfig);
                this.projectExplorerTreeView = projectExplorerTreeView;
                SetToolView();

                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "XML files (*.xml)|*.xml";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    sourceDataManager.InitializeDataset(openFileDialog.FileName, false);
                    // InitDataSelection comes after InitializeDataset because it checks the row
                    // counts of the tables just loaded.
                    InitDataSelection();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Sets the captions from resource strings for the current mode. Only import shows the
        /// existing-data choice, and its two items fix the index meaning that ImportPackages,
        /// ImportGrippers and ImportCells test: 0 leaves rows already in the target untouched, 1
        /// replaces them.
        /// </summary>
        private void SetToolView()
        {
            if (this.tool == Tool.Export)
            {
                this.tablesGroupBox.Text = this.resourceManager.GetString("DatabaseImportExportTool_TablesToExport", this.culture);
                this.existingDataLabel.Visible = false;
                this.onlySelectedCheckBox.Text = this.resourceManager.GetString("PatternGenerator_ExportOnlySelected", this.culture);
                this.existingDataComboBox.Visible = false;
                this.button.Text = this.resourceManager.GetString("PatternGenerator_Export", this.culture);
                this.Text = this.resourceManager.GetString("DatabaseImportExportTool_ExportDatabase", this.culture);
            }
            else if (this.tool == Tool.Import)
            {
                this.tablesGroupBox.Text = this.resourceManager.GetString("DatabaseImportExportTool_TablesToImport", this.culture);
                this.existingDataLabel.Visible = true;
                this.onlySelectedCheckBox.Text = this.resourceManager.GetString("PatternGenerator_ImportOnlySelected", this.culture);
                this.existingDataComboBox.Visible = true;
                this.existingDataLabel.Text = this.packagesCheckBox.Text = this.resourceManager.GetString("DatabaseImportExportTool_ExistingData", this.culture);
                object[] values = { this.resourceManager.GetString("DatabaseImportExportTool_DoNotAdd", this.culture), this.resourceManager.GetString("DatabaseImportExportTool_Replace", this.culture) };
                this.existingDataComboBox.Items.Clear();
                this.existingDataComboBox.Items.AddRange(values);
                // Index 0 (do not add) is the default, so existing target rows are left alone
                // unless the user picks the second item.
                this.existingDataComboBox.SelectedIndex = 0;
                this.button.Text = this.resourceManager.GetString("PatternGenerator_Import", this.culture);
                this.Text = this.resourceManager.GetString("DatabaseImportExportTool_ImportDatabase", this.culture);
            }
            // These run after either branch, so in both modes the three checkbox captions end up
            // as the table names.
            this.packagesCheckBox.Text = this.resourceManager.GetString("PatternGenerator_Packages", this.culture);
            this.grippersCheckBox.Text = this.resourceManager.GetString("PatternGenerator_Grippers", this.culture);
            this.cellsCheckBox.Text = this.resourceManager.GetString("PatternGenerator_Cells", this.culture);
        }

        /// <summary>
        /// Checks the box of each source table that has rows; setting Checked raises
        /// CheckedChanged, which builds the tab. An empty table leaves its box unchecked and gets
        /// no tab. A box that is already checked raises no event when set to true again. Example: a
        /// file with 4 packages, 0 grippers and 2 cells opens only the Packages and Cells tabs.
        /// </summary>
        private void InitDataSelection()
        {
            if (this.sourceDataManager != null)
            {
                if (this.sourceDataManager.DataSet.Package.Count > 0)
                {
                    this.packagesCheckBox.Checked = true;
                }
                if (this.sourceDataManager.DataSet.Gripper.Count > 0)
                {
                    this.grippersCheckBox.Checked = true;
                }
                if (this.sourceDataManager.DataSet.Cell.Count > 0)
                {
                    this.cellsCheckBox.Checked = true;
                }
            }
        }

        #region checkbox behavior
        /// <summary>
        /// Unchecking removes the tab page by its Name key; checking calls AddPackagesControl
        /// again, which builds a new grid view. ExportSelectedData and ImportSelectedData skip a
        /// table whose box is unchecked, and they find the grid only through its page.
        /// </summary>
        private void packageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.packagesCheckBox.Checked)
            {
                if (this.dataTabControl.Controls.ContainsKey("Packages"))
                {
                    this.dataTabControl.Controls.Remove(this.dataTabControl.Controls["Packages"]);
                }
            }
            else
            {
                AddPackagesControl();
            }
        }

        /// <summary>
        /// Same add-or-remove rule as the packages box, keyed on the page name "Grippers".
        /// </summary>
        private void grippersCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.grippersCheckBox.Checked)
            {
                if (this.dataTabControl.Controls.ContainsKey("Grippers"))
                {
                    this.dataTabControl.Controls.Remove(this.dataTabControl.Controls["Grippers"]);
                }
            }
            else
            {
                AddGrippersControl();
            }
        }

        /// <summary>
        /// Same add-or-remove rule as the packages box, keyed on the page name "Cells".
        /// </summary>
        private void cellsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.cellsCheckBox.Checked)
            {
                if (this.dataTabControl.Controls.ContainsKey("Cells"))
                {
                    this.dataTabControl.Controls.Remove(this.dataTabControl.Controls["Cells"]);
                }
            }
            else
            {
                AddCellsControl();
            }
        }
        #endregion

        #region Load Selected Controls
        /// <summary>
        /// Builds the Packages page: a read-only, multi-select PackageGridView bound to the source
        /// manager, with the overlap column shown. The grid is kept in the page's Tag as well as in
        /// its controls. The page Name must stay "Packages", because the removal handler,
        /// ExportSelectedPackages and ImportPackages look the page up by that key. Because of the
        /// ContainsKey test, a repeated call adds no second page.
        /// </summary>
        private void AddPackagesControl()
        {
            if (!this.dataTabControl.Controls.ContainsKey("Packages"))
            {
                PackageGridView packagesGridView = new PackageGridView();
                packagesGridView.SetOverlapColumnVisible(true);
                packagesGridView.Dock = DockStyle.Fill;
                packagesGridView.SetPatternFileManager(this.sourceDataManager);
                packagesGridView.SetGUIStrings(this.resourceManager, this.culture);
                packagesGridView.SetGridViewReadOnly();
                packagesGridView.SetGridViewRowMultiSelect();
                packagesGridView.ResizeDataGridView();
                TabPage packagesTabPage = new TabPage();
                packagesTabPage.Name = "Packages";
                packagesTabPage.Text = this.resourceManager.GetString("PatternGenerator_Packages", this.culture);
                packagesTabPage.Tag = packagesGridView;
                packagesTabPage.Controls.Add(packagesGridView);
                this.dataTabControl.Controls.Add(packagesTabPage);
                this.dataTabControl.SelectedTab = this.dataTabControl.TabPages["Packages"];
            }
        }

        /// <summary>
        /// Same layout for grippers, keyed on "Grippers", the name that ExportSelectedGrippers and
        /// ImportGrippers use to find the GripperGridView in Tag. The new page is selected, so the
        /// table just opened is the one in view.
        /// </summary>
        private void AddGrippersControl()
        {
            GripperGridView gripperGridView = new GripperGridView();
            gripperGridView.Dock = DockStyle.Fill;
            gripperGridView.SetPatternFileManager(this.sourceDataManager);
            gripperGridView.SetGUIStrings(this.resourceManager, this.culture);
            gripperGridView.SetGridViewReadOnly();
            gripperGridView.SetGridViewRowMultiSelect();
            TabPage gripperTabPage = new TabPage();
            gripperTabPage.Name = "Grippers";
            gripperTabPage.Text = this.resourceManager.GetString("PatternGenerator_Grippers", this.culture);
            gripperTabPage.Tag = gripperGridView;
            gripperTabPage.Controls.Add(gripperGridView);
            this.dataTabControl.Controls.Add(gripperTabPage);
            this.dataTabControl.SelectedTab = this.dataTabControl.TabPages["Grippers"];
        }

        /// <summary>
        /// Same layout for cells, keyed on "Cells", the name that ExportSelectedCells and
        /// ImportCells use to find the CellDataGridView in Tag; the grid is resized after binding,
        /// as the packages grid is.
        /// </summary>
        private void AddCellsControl()
        {
            CellDataGridView cellGridView = new CellDataGridView();
            cellGridView.Dock = DockStyle.Fill;
            cellGridView.SetPatternFileManager(sourceDataManager);
            cellGridView.SetGUIStrings(this.resourceManager, this.culture);
            cellGridView.SetGridViewReadOnly();
            cellGridView.SetGridViewRowMultiSelect();
            cellGridView.ResizeDataGridView();
            TabPage cellTabPage = new TabPage();
            cellTabPage.Name = "Cells";
            cellTabPage.Text = this.resourceManager.GetString("PatternGenerator_Cells", this.culture);
            cellTabPage.Tag = cellGridView;
            cellTabPage.Controls.Add(cellGridView);
            this.dataTabControl.Controls.Add(cellTabPage);
            this.dataTabControl.SelectedTab = this.dataTabControl.TabPages["Cells"];
        }

        /// <summary>
        /// Selects each tab page in turn and then returns to the first, so every page has been the
        /// selected one once; with no pages it does nothing.
        /// </summary>
        public void LoadAllControls()
        {
            if (this.dataTabControl.TabPages.Count > 0)
            {
                for (int i = 0; i < this.dataTabControl.TabPages.Count; i++)
                {
                    this.dataTabControl.SelectedTab = this.dataTabControl.TabPages[i];
                }
                this.dataTabControl.SelectedTab = this.dataTabControl.TabPages[0];
            }
        }
        #endregion

        // handler method for export or import database event
        private void button_Click(object sender, EventArgs e)
        {
            // The mode set by the entry point decides the action; if neither entry point has run,
            // tool is 0 and a click has no effect.
            if (this.tool == Tool.Export)
            {
                ExportData();
            }
            else if (this.tool == Tool.Import)
            {
                ImportData();
            }
        }

        #region export data
        /// <summary>
        /// Runs only when at least one tab is open. The target data set is recreated before
        /// filling, so a cancelled save followed by another click starts from empty instead of
        /// adding the same rows twice. With no tabs a message is shown and the form closes.
        /// </summary>
        private void ExportData()
        {
            if (this.dataTabControl.TabPages.Count > 0)
            {
                this.targetDataManager.DataSet = new PalletizationDataSet();
                ExportSelectedData();
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "XML files (*.xml)|*.xml";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The form closes only after a file was written; cancelling the save leaves it
                    // open with its selections.
                    this.targetDataManager.DataSet.WriteXml(saveFileDialog.FileName);
                    this.Close();
                }
            }
            else
            {
                string strMessage = this.resourceManager.GetString("DatabaseImportExportTool_NoDataToExport", this.culture);
                MessageBox.Show(strMessage);
                this.Close();
            }
        }
        #endregion

        #region import data
        /// <summary>
        /// Copies straight into the caller's data set and closes. The only prompt on the way is the
        /// package dimension question in ImportPackages, and answering No there stops only the
        /// package copy.
        /// </summary>
        private void ImportData()
        {
            if (this.dataTabControl.TabPages.Count > 0)
            {
                ImportSelectedData();
                this.Close();
            }
            else
            {
                string strMessage = this.resourceManager.GetString("PatternGenerator_NoDataToImport", this.culture);
                MessageBox.Show(strMessage);
                this.Close();
            }
        }
        #endregion

        #region export selected data
        /// <summary>
        /// Tables are handled in the order packages, grippers, cells. Cells come last so that the
        /// gripper lookup in ExportSelectedCells finds grippers that ExportSelectedGrippers has
        /// already copied and does not import them again.
        /// </summary>
        private void ExportSelectedData()
        {
            if (this.packagesCheckBox.Checked)
            {
                ExportSelectedPackages();
            }
            if (this.grippersCheckBox.Checked)
            {
                ExportSelectedGrippers();
            }
            if (this.cellsCheckBox.Checked)
            {
                ExportSelectedCells();
            }
        }

        /// <summary>
        /// If the grid reports all rows selected, the whole source Package table is merged in one
        /// step. Otherwise GetPackagesID, with its flag taken from onlySelectedCheckBox, returns
        /// rows, and each is copied by its PackageID. A missing page, or a Tag of another type,
        /// exports no packages.
        /// </summary>
        private void ExportSelectedPackages()
        {
            if (this.dataTabControl.TabPages["Packages"] != null)
            {
                if (this.dataTabControl.TabPages["Packages"].Tag is PackageGridView)
                {
                    PackageGridView packagesGridView = (PackageGridView)this.dataTabControl.TabPages["Packages"].Tag;
                    if (packagesGridView.AllRowsSelected())
                    {
                        this.targetDataManager.DataSet.Package.Merge(this.sourceDataManager.DataSet.Package);
                    }
                    else
                    {
                        List<PalletizationDataSet.PackageRow> packages = new List<PalletizationDataSet.PackageRow>();
                        if (this.onlySelectedCheckBox.Checked)
                        {
                            packages = packagesGridView.GetPackagesID(true);
                        }
                        else
                        {
                            packages = packagesGridView.GetPackagesID(false);
                        }
                        if (packages.Count > 0)
                        {
                            foreach (PalletizationDataSet.PackageRow package in packages)
                            {
                                CopyPackages(package.PackageID);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each gripper the grid returns, the gripper row is imported first, then the rows
        /// keyed by its GripperID: grip areas, sensors and virtual grippers. The virtual grippers
        /// bring their zones and zone links with them. The grippers keep their source IDs.
        /// </summary>
        private void ExportSelectedGrippers()
        {
            if (this.dataTabControl.TabPages["Grippers"] != null)
            {
                if (this.dataTabControl.TabPages["Grippers"].Tag is GripperGridView)
                {
                    GripperGridView gripperGridView = (GripperGridView)this.dataTabControl.TabPages["Grippers"].Tag;
                    List<PalletizationDataSet.GripperRow> grippers = new List<PalletizationDataSet.GripperRow>();
                    if (this.onlySelectedCheckBox.Checked)
                    {
                        grippers = gripperGridView.GetGrippersID(true);
                    }
                    else
                    {
                        grippers = gripperGridView.GetGrippersID(false);
                    }
                    if (grippers.Count > 0)
                    {
                        foreach (PalletizationDataSet.GripperRow gripper in grippers)
                        {
                            this.targetDataManager.DataSet.Gripper.ImportRow(gripper);
                            CopyGripsAreas(gripper.GripperID);
                            CopySensors(gripper.GripperID);
                            CopyVirtualGrippers(gripper.GripperID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies each source Package row whose PackageID matches into the target through
        /// ImportRow, which adds a copy of the row's values.
        /// </summary>
        private void CopyPackages(int PackagesID)
        {
            foreach (PalletizationDataSet.PackageRow package in this.sourceDataManager.DataSet.Package.Where(e => e.PackageID == PackagesID))
            {
                this.targetDataManager.DataSet.Package.ImportRow(package);
            }
        }

        /// <summary>
        /// Copies each virtual gripper of the gripper and then its zones, found by the pair
        /// (GripperID, VirtualGripperID); a gripper with no virtual grippers copies nothing further
        /// here.
        /// </summary>
        private void CopyVirtualGrippers(int gripperID)
        {
            foreach (PalletizationDataSet.VirtualGripperRow vGripper in this.sourceDataManager.DataSet.VirtualGripper.Where(e => e.GripperID == gripperID))
            {
                this.targetDataManager.DataSet.VirtualGripper.ImportRow(vGripper);
                CopyGripperZones(vGripper.GripperID, vGripper.VirtualGripperID);
            }
        }

        /// <summary>
        /// Copies the zones of one (GripperID, VirtualGripperID) pair and then each zone's link
        /// rows. Example: gripper 3 whose virtual gripper 1 has zones 1 and 2 leads to
        /// CopyZoneItems(3, 1, 1) and CopyZoneItems(3, 1, 2).
        /// </summary>
        private void CopyGripperZones(int gripperID, int virtualGripperID)
        {
            foreach (PalletizationDataSet.GripperZoneRow gripperZone in this.sourceDataManager.DataSet.GripperZone.Where(e => e.GripperID == gripperID && e.VirtualGripperID == virtualGripperID))
            {
                this.targetDataManager.DataSet.GripperZone.ImportRow(gripperZone);
                CopyZoneItems(gripperZone.GripperID, gripperZone.VirtualGripperID, gripperZone.GripperZoneID);
            }
        }

        /// <summary>
        /// Copies the two link tables of one zone, ZoneGripArea and ZoneSensor, matched on the full
        /// three-part key. These rows carry a GripAreaID or SensorID, and both gripper paths copy
        /// grip areas and sensors before they call CopyVirtualGrippers.
        /// </summary>
        private void CopyZoneItems(int gripperID, int virtualGripperID, int zoneID)
        {
            foreach (PalletizationDataSet.ZoneGripAreaRow zoneGripArea in this.sourceDataManager.DataSet.ZoneGripArea.Where(e => e.GripperID == gripperID && e.VirtualGripperID == virtualGripperID && e.GripperZoneID == zoneID))
            {
                this.targetDataManager.DataSet.ZoneGripArea.ImportRow(zoneGripArea);
            }
            foreach (PalletizationDataSet.ZoneSensorRow zoneSensor in this.sourceDataManager.DataSet.ZoneSensor.Where(e => e.GripperID == gripperID && e.VirtualGripperID == virtualGripperID && e.GripperZoneID == zoneID))
            {
                this.targetDataManager.DataSet.ZoneSensor.ImportRow(zoneSensor);
            }
        }

        /// <summary>
        /// Copies every grip area whose GripperID matches, keeping the source IDs.
        /// </summary>
        private void CopyGripsAreas(int gripperID)
        {
            foreach (PalletizationDataSet.GripAreaRow gripArea in this.sourceDataManager.DataSet.GripArea.Where(e => e.GripperID == gripperID))
            {
                this.targetDataManager.DataSet.GripArea.ImportRow(gripArea);
            }
        }

        /// <summary>
        /// Copies every sensor whose GripperID matches, keeping the source IDs.
        /// </summary>
        private void CopySensors(int gripperID)
        {
            foreach (PalletizationDataSet.SensorRow sensor in this.sourceDataManager.DataSet.Sensor.Where(e => e.GripperID == gripperID))
            {
                this.targetDataManager.DataSet.Sensor.ImportRow(sensor);
            }
        }

        /// <summary>
        /// For each cell the grid returns, the gripper it names is copied from the source if the
        /// target lacks it, so the cell's GripperID has a matching gripper row in the file. Only
        /// that gripper row is copied here, not its grip areas, sensors or virtual grippers. A
        /// GripperID that the source lacks as well copies no gripper, and the cell is still added.
        /// The cell row and its stations follow.
        /// </summary>
        private void ExportSelectedCells()
        {
            if (this.dataTabControl.TabPages["Cells"] != null)
            {
                if (this.dataTabControl.TabPages["Cells"].Tag is CellDataGridView)
                {
                    CellDataGridView cellsGridView = (CellDataGridView)this.dataTabControl.TabPages["Cells"].Tag;
                    List<PalletizationDataSet.CellRow> cells = new List<PalletizationDataSet.CellRow>();
                    if (this.onlySelectedCheckBox.Checked)
                    {
                        cells = cellsGridView.GetCellsID(true);
                    }
                    else
                    {
                        cells = cellsGridView.GetCellsID(false);
                    }
                    if (cells.Count > 0)
                    {
                        foreach (PalletizationDataSet.CellRow cell in cells)
                        {
                            if (this.targetDataManager.DataSet.Gripper.FindByGripperID(cell.GripperID) == null)
                            {
                                PalletizationDataSet.GripperRow gripper = this.sourceDataManager.DataSet.Gripper.FindByGripperID(cell.GripperID);
                                if (gripper != null)
                                {
                                    this.targetDataManager.DataSet.Gripper.ImportRow(gripper);
                                }

                            }
                            this.targetDataManager.DataSet.Cell.ImportRow(cell);
                            CopyStations(cell.CellID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies every infeed, build, pallet-dispensing and slipsheet-dispensing station with the
        /// given CellID. ExportSelectedCells and ImportCells both call it right after importing the
        /// cell row.
        /// </summary>
        private void CopyStations(int cellID)
        {
            foreach (PalletizationDataSet.InfeedStationRow infeed in this.sourceDataManager.DataSet.InfeedStation.Where(e => e.CellID == cellID))
            {
                // The copy, not the source row, gets the robot position that older files lack: on
                // export the source is the open project.
                this.targetDataManager.DataSet.InfeedStation.ImportRow(infeed);
                // ImportRow returns nothing, so the new target row is looked up again by its
                // (CellID, StationID) key. A null RobotPositionX or RobotPositionY is set to 0,
                // and values already present are kept.
                PalletizationDataSet.InfeedStationRow copy = this.targetDataManager.DataSet.InfeedStation.FindByCellIDStationID(infeed.CellID, infeed.StationID);
                if (copy.IsRobotPositionXNull())
                {
                    copy.RobotPositionX = 0;
                }
                if (copy.IsRobotPositionYNull())
                {
                    copy.RobotPositionY = 0;
                }
            }
            foreach (PalletizationDataSet.BuildStationRow build in this.sourceDataManager.DataSet.BuildStation.Where(e => e.CellID == cellID))
            {
                this.targetDataManager.DataSet.BuildStation.ImportRow(build);
            }
            foreach (PalletizationDataSet.PalletDispensingStationRow palletDispensing in this.sourceDataManager.DataSet.PalletDispensingStation.Where(e => e.CellID == cellID))
            {
                this.targetDataManager.DataSet.PalletDispensingStation.ImportRow(palletDispensing);
            }
            foreach (PalletizationDataSet.SlipsheetDispensingStationRow slipDispensing in this.sourceDataManager.DataSet.SlipsheetDispensingStation.Where(e => e.CellID == cellID))
            {
                this.targetDataManager.DataSet.SlipsheetDispensingStation.ImportRow(slipDispensing);
            }
        }
        #endregion

        #region import selected data
        /// <summary>
        /// Same order as export. If the user declines the dimension prompt, only ImportPackages
        /// returns, and grippers and cells are still imported.
        /// </summary>
        private void ImportSelectedData()
        {
            if (this.packagesCheckBox.Checked)
            {
                ImportPackages();
            }
            if (this.grippersCheckBox.Checked)
            {
                ImportGrippers();
            }
            if (this.cellsCheckBox.Checked)
            {
                ImportCells();
            }
        }

        /// <summary>
        /// Makes two passes over the rows the grid returns. The first pass only warns: for each
        /// package whose ProductID is not yet in the target and whose LengthX is below its WidthY,
        /// the user is asked whether to go on, and No returns before anything is added. Packages
        /// already in the target are not checked, even when Replace will overwrite them. The second
        /// pass adds or replaces by ProductID, never by PackageID.
        /// </summary>
        private void ImportPackages()
        {
            if (this.dataTabControl.TabPages["Packages"] != null)
            {
                if (this.dataTabControl.TabPages["Packages"].Tag is PackageGridView)
                {
                    PackageGridView packagesGridView = (PackageGridView)this.dataTabControl.TabPages["Packages"].Tag;
                    List<PalletizationDataSet.PackageRow> packages = new List<PalletizationDataSet.PackageRow>();
                    if (this.onlySelectedCheckBox.Checked)
                    {
                        packages = packagesGridView.GetPackagesID(true);
                    }
                    else
                    {
                        packages = packagesGridView.GetPackagesID(false);
                    }
                    if (packages.Count > 0)
                    {
                        foreach (PalletizationDataSet.PackageRow package in packages)
                        {
                            // check if a package with the same product ID already exists in database
                            var packageCount = this.targetDataManager.DataSet.Package.Where(e => e.ProductID == package.ProductID);
                            if (packageCount.Count() <= 0)
                            {
                                // check for Length must be greater than width in package convention
                                if (package.LengthX < package.WidthY)
                                {
                                    // This string is looked up without the culture and only
                                    // decides whether the prompt appears; the prompt text itself
                                    // is fixed. If the key is missing, the prompt is skipped and
                                    // the import goes on. The question is asked once for each such
                                    // package, so two of them can bring it up twice.
                                    string strMessage = this.resourceManager.GetString("PatternGenerator_PackageLengthMustBeGreaterThanWidth");
                                    if (strMessage != null)
                                    {
                                        DialogResult answer = MessageBox.Show("One or many package(s) your are importing now have their length value lower that their width which is not the convention. Would you like to import anyway?",
                                        "Package dimension warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                                        if (answer == DialogResult.No)
                                        {
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        foreach (PalletizationDataSet.PackageRow package in packages)
                        {
                            // packageCount is a deferred query, evaluated anew at Count() and at
                            // each First(), so it sees rows added earlier in this loop. Example:
                            // two file rows with the same ProductID go into a target without it.
                            // The first is added; the second then counts 1, so with Replace it
                            // overwrites the row just added, and with do not add it is skipped.
                            var packageCount = this.targetDataManager.DataSet.Package.Where(e => e.ProductID == package.ProductID);
                            if (packageCount.Count() <= 0)
                            {
                                // A new package takes the next free PackageID: its own may belong
                                // to another product in the target.
                                this.targetDataManager.DataSet.Package.AddPackageRow(package.ProductID, package.Type, package.Name, package.LengthX, package.WidthY, package.HeightZ,
                                    package.LabelPosition, package.Weight, package.Acceleration, package.Velocity, package.OverlapSides, package.OverlapTop, package.OverlapBottom);
                            }
                            else
                            {
                                // check if user wants to overwrite package with the same product ID in database
                                if (this.existingDataComboBox.SelectedIndex == 1)
                                {
                                    // Replace keeps the target row's PackageID and ProductID and
                                    // overwrites only the fields listed here. Example: target
                                    // product P with PackageID 5 and a file row P with PackageID 9
                                    // leave row 5 holding the file's dimensions. If several target
                                    // rows share the ProductID, only the first is changed.
                                    packageCount.First().Type = package.Type;
                                    packageCount.First().Name = package.Name;
                                    packageCount.First().LengthX = package.LengthX;
                                    packageCount.First().WidthY = package.WidthY;
                                    packageCount.First().HeightZ = package.HeightZ;
                                    packageCount.First().Weight = package.Weight;
                                    packageCount.First().Acceleration = package.Acceleration;
                                    packageCount.First().Velocity = package.Velocity;
                                    packageCount.First().LabelPosition = package.LabelPosition;
                                    packageCount.First().OverlapSides = package.OverlapSides;
                                    packageCount.First().OverlapTop = package.OverlapTop;
                                    packageCount.First().OverlapBottom = package.OverlapBottom;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches by GripperID, so grippers keep their file IDs. A new ID is imported with its
        /// grip areas, sensors and virtual grippers. An ID already in the target is left as it is
        /// when do not add is selected. With Replace, the ID is passed to the target manager's
        /// DeleteGripper, and then the file's gripper and its dependent rows are imported under the
        /// same ID.
        /// </summary>
        private void ImportGrippers()
        {
            if (this.dataTabControl.TabPages["Grippers"] != null)
            {
                if (this.dataTabControl.TabPages["Grippers"].Tag is GripperGridView)
                {
                    GripperGridView gripperGridView = (GripperGridView)this.dataTabControl.TabPages["Grippers"].Tag;
                    List<PalletizationDataSet.GripperRow> grippers = new List<PalletizationDataSet.GripperRow>();
                    if (this.onlySelectedCheckBox.Checked)
                    {
                        grippers = gripperGridView.GetGrippersID(true);
                    }
                    else
                    {
                        grippers = gripperGridView.GetGrippersID(false);
                    }
                    if (grippers.Count > 0)
                    {
                        foreach (PalletizationDataSet.GripperRow gripper in grippers)
                        {
                            var importedRow = this.targetDataManager.DataSet.Gripper.FindByGripperID(gripper.GripperID);
                            if (importedRow == null)
                            {
                                this.targetDataManager.DataSet.Gripper.ImportRow(gripper);
                                CopyGripsAreas(gripper.GripperID);
                                CopySensors(gripper.GripperID);
                                CopyVirtualGrippers(gripper.GripperID);
                            }
                            else
                            {
                                if (this.existingDataComboBox.SelectedIndex == 1)
                                {
                                    this.targetDataManager.DeleteGripper(gripper.GripperID);
                                    this.targetDataManager.DataSet.Gripper.ImportRow(gripper);
                                    CopyGripsAreas(gripper.GripperID);
                                    CopySensors(gripper.GripperID);
                                    CopyVirtualGrippers(gripper.GripperID);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies oldGripper's virtual grippers from the source under newGripper. Each row is built
        /// through AddVirtualGripperRow with the new parent row, so it takes newGripper's GripperID
        /// even when that differs from the old one. AddGripperZones then does the same one level
        /// down. This Add* family re-parents rows, while the Copy* family keeps the source IDs
        /// through ImportRow.
        /// </summary>
        private void AddVirtualGrippers(PalletizationDataSet.GripperRow oldGripper, PalletizationDataSet.GripperRow newGripper)
        {
            foreach (PalletizationDataSet.VirtualGripperRow virtualGripper in this.sourceDataManager.DataSet.VirtualGripper.Where(e => e.GripperID == oldGripper.GripperID))
            {
                PalletizationDataSet.VirtualGripperRow newVirtualGripper = this.targetDataManager.DataSet.VirtualGripper.AddVirtualGripperRow(virtualGripper.VirtualGripperID, newGripper, virtualGripper.Name);
                AddGripperZones(virtualGripper, newVirtualGripper);
            }
        }

        /// <summary>
        /// Re-adds the zones of the old virtual gripper with the new virtual gripper's GripperID,
        /// keeping each zone's own GripperZoneID and VirtualGripperID, then re-adds their link
        /// rows.
        /// </summary>
        private void AddGripperZones(PalletizationDataSet.VirtualGripperRow oldVirtualGripper, PalletizationDataSet.VirtualGripperRow newVirtualGripper)
        {
            foreach (PalletizationDataSet.GripperZoneRow gripperZone in this.sourceDataManager.DataSet.GripperZone.Where(e => e.GripperID == oldVirtualGripper.GripperID && e.VirtualGripperID == oldVirtualGripper.VirtualGripperID))
            {
                PalletizationDataSet.GripperZoneRow newGripperZone = this.targetDataManager.DataSet.GripperZone.AddGripperZoneRow(gripperZone.GripperZoneID, newVirtualGripper.GripperID, gripperZone.VirtualGripperID);
                AddZoneItems(gripperZone, newGripperZone);
            }
        }

        /// <summary>
        /// Re-adds the zone's grip-area and sensor links with the new zone's GripperID; the virtual
        /// gripper, zone, grip area and sensor IDs are taken from the source rows.
        /// </summary>
        private void AddZoneItems(PalletizationDataSet.GripperZoneRow oldzone, PalletizationDataSet.GripperZoneRow newZone)
        {
            foreach (PalletizationDataSet.ZoneGripAreaRow zoneGripArea in this.sourceDataManager.DataSet.ZoneGripArea.Where(e => e.GripperID == oldzone.GripperID && e.VirtualGripperID == oldzone.VirtualGripperID && e.GripperZoneID == oldzone.GripperZoneID))
            {
                this.targetDataManager.DataSet.ZoneGripArea.AddZoneGripAreaRow(newZone.GripperID, zoneGripArea.VirtualGripperID, zoneGripArea.GripperZoneID, zoneGripArea.GripAreaID);
            }
            foreach (PalletizationDataSet.ZoneSensorRow zoneSensor in this.sourceDataManager.DataSet.ZoneSensor.Where(e => e.GripperID == oldzone.GripperID && e.VirtualGripperID == oldzone.VirtualGripperID && e.GripperZoneID == oldzone.GripperZoneID))
            {
                this.targetDataManager.DataSet.ZoneSensor.AddZoneSensorRow(newZone.GripperID, zoneSensor.VirtualGripperID, zoneSensor.GripperZoneID, zoneSensor.SensorID);
            }
        }

        /// <summary>
        /// Re-adds each grip area of oldGripper under the newGripper row, keeping its GripAreaID,
        /// centre position and sizes.
        /// </summary>
        private void AddGripsAreas(PalletizationDataSet.GripperRow oldGripper, PalletizationDataSet.GripperRow newGripper)
        {
            foreach (PalletizationDataSet.GripAreaRow gripArea in this.sourceDataManager.DataSet.GripArea.Where(e => e.GripperID == oldGripper.GripperID))
            {
                this.targetDataManager.DataSet.GripArea.AddGripAreaRow(gripArea.GripAreaID, newGripper, gripArea.CenterPositionX, 
                    gripArea.CenterPositionY, gripArea.LX, gripArea.LY);
            }
        }

        /// <summary>
        /// Re-adds each sensor of oldGripper under the newGripper row, keeping its SensorID, centre
        /// position and sizes.
        /// </summary>
        private void AddSensors(PalletizationDataSet.GripperRow oldGripper, PalletizationDataSet.GripperRow newGripper)
        {
            foreach (PalletizationDataSet.SensorRow sensor in this.sourceDataManager.DataSet.Sensor.Where(e => e.GripperID == oldGripper.GripperID))
            {
                this.targetDataManager.DataSet.Sensor.AddSensorRow(sensor.SensorID, newGripper, sensor.CenterPositionX,
                    sensor.CenterPositionY, sensor.LX, sensor.LY);
            }
        }

        /// <summary>
        /// Matches by CellID, so cells keep their file IDs. A new cell is imported with its
        /// stations and added to the project explorer tree. With Replace, an existing cell goes to
        /// DeleteCell, then the file's cell and its stations are imported, and no tree node is
        /// added on that path. Unlike ExportSelectedCells, no gripper row is copied for the cell
        /// here.
        /// </summary>
        private void ImportCells()
        {
            if (this.dataTabControl.TabPages["Cells"] != null)
            {
                if (this.dataTabControl.TabPages["Cells"].Tag is CellDataGridView)
                {
                    CellDataGridView cellsGridView = (CellDataGridView)this.dataTabControl.TabPages["Cells"].Tag;
                    List<PalletizationDataSet.CellRow> cells = new List<PalletizationDataSet.CellRow>();
                    if (this.onlySelectedCheckBox.Checked)
                    {
                        cells = cellsGridView.GetCellsID(true);
                    }
                    else
                    {
                        cells = cellsGridView.GetCellsID(false);
                    }
                    if (cells.Count > 0)
                    {
                        foreach (PalletizationDataSet.CellRow cell in cells)
                        {
                            var importedRow = this.targetDataManager.DataSet.Cell.FindByCellID(cell.CellID);
                            if (importedRow == null)
                            {
                                this.targetDataManager.DataSet.Cell.ImportRow(cell);
                                CopyStations(cell.CellID);

                                this.projectExplorerTreeView.AddNewCellNode(cell.CellID, cell.Name, false);
                            }
                            else
                            {
                                if (this.existingDataComboBox.SelectedIndex == 1)
                                {
                                    this.targetDataManager.DeleteCell(cell.CellID);
                                    this.targetDataManager.DataSet.Cell.ImportRow(cell);
                                    CopyStations(cell.CellID);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
