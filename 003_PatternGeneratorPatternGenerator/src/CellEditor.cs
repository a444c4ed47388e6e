/*
 * Builds a tabbed editor for one cell from four sub-editors: cell components, infeed stations,
 * build stations and dispensing stations. CreateCellControls must run first, because
 * SetCellControlsData, UpdateData and ValidateSecurityCheck all call into the four editors it
 * creates. Each of those calls goes to the four editors in tab order. The station-count button
 * refuses to act while any pattern editor is open for this cell. Otherwise it collects new counts
 * in a dialog, writes them through patternFileManager, and rebinds every tab.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    public class CellEditor : BaseTabControl
    {
        /// <summary>
        /// Used by the station-count button handler through CellID. SetCellControlsData does not
        /// change it.
        /// </summary>
        private int cellID;

        public CellComponentsEditor cellComponentsEditor;
        public InfeedStationEditor infeedStationEditor;
        public BuildStationEditor BuildStationEditor;
        public DispensingStationsEditor dispensingStationsEditor;

        private PatternGeneratorEditor parentPatternGeneratorEditor = null;
        /// <summary>
        /// The English default shows only if SetGUIStrings is never called; otherwise the localized
        /// resource text replaces it.
        /// </summary>
        private string msgPatternOpened = "Some opened patterns are using this cell. " +
                                  "Please close these patterns before changing the number of stations.";
        private IContainer components = null;

        public CellEditor(int cellID, PatternGeneratorEditor parentPatternGeneratorEditor)
        {
            InitializeComponent();
            this.cellID = cellID;
            this.tabControl.CloseButtonEnabled = false;
            this.parentPatternGeneratorEditor = parentPatternGeneratorEditor;
        }

        private void CellEditor_Load(object sender, EventArgs e)
        {
            // The false argument has no effect, because ValidateSecurityCheck takes each editor's
            // permission from ProjectConfig.Authenticated. The editors must already exist when
            // Load fires.
            ValidateSecurityCheck(false);
        }

        public override void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            base.SetGUIStrings(resources, culture);
            // The lookup uses resourceManager rather than the resources parameter, so it comes
            // after the base call.
            this.msgPatternOpened = resourceManager.GetString("CellEditor_MessagePatternOpened", culture);
        }

        public int CellID
        {
            get { return cellID; }
            set { cellID = value; }
        }

        /// <summary>
        /// Adds the four editors in a fixed order that sets the tab order: components, infeed,
        /// build, dispensing. Each editor receives patternFileManager before its GUI strings, and
        /// tab titles come from resources.
        /// </summary>
        public void CreateCellControls()
        {
            // The control stays hidden and its layout suspended while the tabs are built, then is
            // shown and resumed at the end.
            this.Visible = false;
            this.SuspendLayout();

            // Cell components
            this.cellComponentsEditor = new CellComponentsEditor();
            this.cellComponentsEditor.Name = resourceManager.GetString("CellEditor_CellComponents",culture);            
            this.cellComponentsEditor.SetPatternFileManager(patternFileManager);
            this.cellComponentsEditor.SetEventAggregator(this.eventAggregator);
            this.cellComponentsEditor.SetGUIStrings(resourceManager, culture);

            // Cell components - set maximum cell values
            this.cellComponentsEditor.SetMode(Globals.CellEditorMode.Edit);
            // Only the cell components editor gets the event aggregator, Edit mode and the
            // dispenser maxima derived from Application.ProductVersion.
            cellComponentsEditor.SetMaximumDispensersValues(Application.ProductVersion);
            this.AddControl(this.cellComponentsEditor);
            // The handler runs ChangeStationsNumbersButton_Click, which checks for open patterns
            // and then changes station counts.
            cellComponentsEditor.ChangeStationsNumbersButton.Click += new EventHandler(ChangeStationsNumbersButton_Click);

            // In Feeding Conveyor
            this.infeedStationEditor = new InfeedStationEditor();
            this.infeedStationEditor.Name = resourceManager.GetString("PatternGenerator_InfeedStations", culture);            
            this.infeedStationEditor.SetPatternFileManager(patternFileManager);
            this.infeedStationEditor.SetGUIStrings(resourceManager, culture);
            this.infeedStationEditor.helpImage = PatternGenerator.View2DItems.BitmapFactory.InfeedStationHelp;        
            this.AddControl(this.infeedStationEditor);
            // The flag is set after AddControl, once the editor is on its tab.
            this.infeedStationEditor.DataGridViewPopulated = true;

            // Build Station
            this.BuildStationEditor = new BuildStationEditor();
            this.BuildStationEditor.Name = resourceManager.GetString("PatternGenerator_BuildStations", culture);            
            this.BuildStationEditor.SetPatternFileManager(patternFileManager);
            this.BuildStationEditor.SetGUIStrings(resourceManager, culture);
            this.BuildStationEditor.helpImage = PatternGenerator.View2DItems.BitmapFactory.BuildStationHelp;
            this.AddControl(this.BuildStationEditor);
            this.BuildStationEditor.DataGridViewPopulated = true;

            // Dispensing Stations
            this.dispensingStationsEditor = new DispensingStationsEditor();
            this.dispensingStationsEditor.Name = resourceManager.GetString("PatternGenerator_DispensingStations", culture);            
            this.dispensingStationsEditor.SetPatternFileManager(patternFileManager);
            this.dispensingStationsEditor.SetGUIStrings(resourceManager, culture);
            this.AddControl(dispensingStationsEditor);

            // Selects the first tab, which is the cell components editor.
            this.TabControl.SelectedIndex = 0;
            this.Visible = true;
            this.ResumeLayout();
        }

        /// <summary>
        /// The cellID argument only goes to the editors; the CellID field keeps its own value, and
        /// the station-count button uses that field.
        /// </summary>
        public void SetCellControlsData(int cellID)
        {
            this.cellComponentsEditor.SetSelectedCell(cellID);
            this.infeedStationEditor.SetSelectedCellID(cellID);
            this.BuildStationEditor.SetSelectedCellID(cellID);
            this.dispensingStationsEditor.SetSelectedCellID(cellID);
        }

        /// <summary>
        /// Maps each sub-editor type to its control-type value; the order of the tests matters only
        /// if one editor type derives from another.
        /// </summary>
        public override Globals.EditorControlType GetControlType(CommandHandlerControl control)
        {
            if (control is CellComponentsEditor)
            {
                return Globals.EditorControlType.Cell;
            }
            else if (control is InfeedStationEditor)
            {
                return Globals.EditorControlType.InfeedStation;
            }
            else if (control is BuildStationEditor)
            {
                return Globals.EditorControlType.BuildStation;
            }
            else if (control is DispensingStationsEditor)
            {
                return Globals.EditorControlType.DispensingStation;
            }
            else
            {
                // Any other control type throws, with a localized message.
                string errMsg = resourceManager.GetString("CellEditor_UndefinedControlType", culture);
                throw new Exception(errMsg);
            }
        }

        /// <summary>
        /// The save flag goes unchanged to all four editors in tab order.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            this.cellComponentsEditor.UpdateData(bSave);
            this.infeedStationEditor.UpdateData(bSave);
            this.BuildStationEditor.UpdateData(bSave);
            this.dispensingStationsEditor.UpdateData(bSave);
        }

        private void ChangeStationsNumbersButton_Click(object sender, EventArgs e)
        {            
            // Is there a pattern editor open for this cell?
            if (parentPatternGeneratorEditor.FindNextPatternEditorControlByCellID(CellID, null) != null)
            {
                MessageBox.Show(msgPatternOpened);
                return;
            }
            NewCellForm frm = new NewCellForm(patternFileManager);
            frm.SetGUIStrings(resourceManager, culture);
            // ChangeNSS mode and the selected cell set up the dialog to edit the counts of this
            // existing cell.
            frm.SetMode(Globals.CellEditorMode.ChangeNSS);
            frm.SetMaximumDispensersValues();
            frm.SetSelectedCell(CellID);
            // Nothing changes unless the dialog returns OK.
            if (frm.ShowDialog().Equals(DialogResult.OK))
            {                
                // The dispensing grids lose their data source before UpdateCellStations rewrites
                // the station rows, and regain it through SetGridViewData afterwards.
                dispensingStationsEditor.ClearDataSource();

                patternFileManager.UpdateCellStations(CellID,
                                                      frm.InfeedStationsNumber,
                                                      frm.BuildStationsNumber,
                                                      frm.PalletDispensersNumber,
                                                      frm.SlipsheetDispensersNumber);

                // Every tab is then refreshed from the new data. The dispensing editor takes its
                // new station count before rebinding, then resizes, relocates and repaints its
                // grids, because the number of grids can change.
                cellComponentsEditor.SetSelectedCell(CellID);
                this.BuildStationEditor.SetGridViewData();
                this.BuildStationEditor.ResizeDataGridView();
                this.infeedStationEditor.SetGridViewData();
                this.infeedStationEditor.ResizeDataGridView();
                this.dispensingStationsEditor.SetDispensingStationsNumber();
                this.dispensingStationsEditor.SetGridViewData();
                this.dispensingStationsEditor.ResizeDataGridViews();
                this.dispensingStationsEditor.RelocateGridViews();
                this.dispensingStationsEditor.RefreshGridViews();                
            }            
        }

        /// <summary>
        /// PermissionValid is ignored; all four editors receive ProjectConfig.Authenticated
        /// instead.
        /// </summary>
        public override void ValidateSecurityCheck(bool PermissionValid)
        {
            cellComponentsEditor.ValidateSecurityCheck(patternFileManager.ProjectConfig.Authenticated);
            infeedStationEditor.ValidateSecurityCheck(patternFileManager.ProjectConfig.Authenticated);
            this.BuildStationEditor.ValidateSecurityCheck(patternFileManager.ProjectConfig.Authenticated);
            this.dispensingStationsEditor.ValidateSecurityCheck(patternFileManager.ProjectConfig.Authenticated);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CellEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "CellEditor";
            this.Load += new EventHandler(this.CellEditor_Load);
            this.ResumeLayout(false);
        }
    }
}
