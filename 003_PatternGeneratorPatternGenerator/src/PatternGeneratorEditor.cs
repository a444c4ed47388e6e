/*
 * Hosts the tabbed editors for one palletizing project: a package grid, a gripper editor, one
 * editor per cell and one per pattern file, opened by project explorer double clicks and found
 * again by tab name or by the ID they hold. Pattern data lives in PatternFileHelper objects held
 * in one of three places, searched in this order: the open editors, helpers created or imported
 * but not yet written, and XML files named "<ID>.xml" under the patterns directory. Saving writes
 * helpers to those files, while deleted IDs wait in a list until the next full save removes their
 * files. Once SubscribreToEvents has run, data set table changes reach the open editors, which get
 * flags or re-sync calls on their helpers. Generation saves a pattern, writes its output XML and
 * optional images, and can launch a post processor; saving from a tab close needs a HASP hardware
 * key login.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Resources;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Aladdin.HASP;
using PatternGenerator.WinformExtensions;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Uses tabControl, TabControl, eventAggregator, patternFileManager, resourceManager and
    /// culture without declaring them, so they come from BaseTabControl, as do AddControl,
    /// FindControlByName, CloseTab and the tab naming helpers.
    /// </summary>
    public class PatternGeneratorEditor : BaseTabControl
    {
        /// <summary>
        /// Passed to both the HASP login in CheckHardwareKey and the info query in
        /// GetHardwareKeyInfo.
        /// </summary>
        private const string HaspVendorCode = "<HASP_VENDOR_CODE>";

        /// <summary>
        /// Only one package grid exists at a time. ShowPackagesEditor creates it on first use, and
        /// CloseTab disposes it and sets this back to null. While it is null,
        /// PackageEditorFilterType reports All.
        /// </summary>
        PackageGridView packageEditor = null;
        /// <summary>
        /// Only one gripper editor exists at a time. ShowGrippersEditor creates it on first use,
        /// and CloseTab disposes it and sets this back to null.
        /// </summary>
        GripperEditor gripperEditor = null;
        Dictionary<int, CellEditor> cellEditors = null;
        /// <summary>
        /// Maps a PatternFileID to its open editor. ShowSelectedPatternEditor adds an entry only
        /// after AddControl succeeds. CloseTab and DeletePattern remove entries.
        /// GetPatternFileHelper looks here before anywhere else.
        /// </summary>
        Dictionary<int, PatternEditor> patternEditors = null;
        /// <summary>
        /// Holds helpers made by CreateNewPattern, CreateNewPatternFrom and the Cape and Tops
        /// imports, keyed by PatternFileID, until they are written. SaveAllPatternFiles and
        /// SetPatternEditorsAsSaved empty it, SetPatternEditorAsSaved removes one entry, and
        /// DeletePattern drops the entry of a deleted pattern.
        /// </summary>
        Dictionary<int, PatternFileHelper> unsavedPatternFileHelpers = null;
        /// <summary>
        /// IDs queued by DeletePattern. SaveAllPatternFiles skips them when writing and then
        /// deletes their files, so a deleted pattern keeps its file on disk until the next full
        /// save.
        /// </summary>
        List<int> patternsToDelete = null;

        /// <summary>
        /// Path usado para armazenar os patterns (*.xml) durante a sessão de edição do projeto
        /// </summary>
        string patternsDir = string.Empty;

        /// <summary>
        /// Designer container; Dispose releases it when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The dictionaries and the list are created before InitializeComponent, so every member
        /// that reads them finds them non-null.
        /// </summary>
        public PatternGeneratorEditor()
        {
            cellEditors = new Dictionary<int, CellEditor>();
            patternEditors = new Dictionary<int, PatternEditor>();
            unsavedPatternFileHelpers = new Dictionary<int, PatternFileHelper>();
            patternsToDelete = new List<int>();

            InitializeComponent();
            // Tabs close without the base class asking first; CloseTab asks its own Yes/No/Cancel
            // question, and only for pattern editors with unsaved changes.
            TabControl.CloseButtonEnabled = true;
            TabControl.ConfirmOnTabClose = false;
        }

        #region Get/Set Functions

        /// <summary>
        /// Every pattern path is built by plain concatenation, patternsDir + ID + ".xml", so the
        /// value needs a trailing separator: "C:\p\" with ID 7 gives "C:\p\7.xml", while "C:\p"
        /// would give "C:\p7.xml".
        /// </summary>
        public string PatternsDirectory
        {
            get
            {
                return patternsDir;
            }
            set
            {
                patternsDir = value;
            }
        }

        /// <summary>
        /// Casts the grid's integer filter back to the package type enum. It returns All when no
        /// grid has been opened, or when the grid's tab was closed, because CloseTab sets the field
        /// to null.
        /// </summary>
        public PatternGenerator.PatternFileManager.Globals.PackageType PackageEditorFilterType
        {
            get
            {
                if (packageEditor == null)
                    return PatternGenerator.PatternFileManager.Globals.PackageType.All;
                else
                    return (PatternGenerator.PatternFileManager.Globals.PackageType)packageEditor.PackageTypeFilter;
            }
        }

        #endregion

        #region Ui Functions

        /// <summary>
        /// Connects each data set table change event and the explorer events to a handler in this
        /// class. Until this has run, the open editors do not react to edits in those tables.
        /// </summary>
        public void SubscribreToEvents()
        {
            eventAggregator.Subscribe<PackageTableChangeEvent>(PackageTableChanged);
            eventAggregator.Subscribe<GripperTableChangeEvent>(GripperTableChanged);
            eventAggregator.Subscribe<GripAreaTableChangeEvent>(GripAreaTableChanged);
            eventAggregator.Subscribe<SensorTableChangeEvent>(SensorTableChanged);
            eventAggregator.Subscribe<VirtualGripperTableChangeEvent>(VirtualGripperTableChanged);
            eventAggregator.Subscribe<VirtualGripperZoneTableChangeEvent>(VirtualGripperZoneTableChanged);
            eventAggregator.Subscribe<VirtualGripperZoneGripAreaTableChangeEvent>(VirtualGripperZoneGripAreaTableChanged);
            eventAggregator.Subscribe<VirtualGripperZoneSensorTableChangeEvent>(VirtualGripperZoneSensorTableChanged);
            eventAggregator.Subscribe<CellTableChangeEvent>(CellTableChanged);
            eventAggregator.Subscribe<InfeedStationTableChangeEvent>(InfeedStationTableChanged);
            eventAggregator.Subscribe<BuildStationTableChangeEvent>(BuildStationTableChanged);
            eventAggregator.Subscribe<PalletDispenserTableChangeEvent>(PalletDispenserTableChanged);
            eventAggregator.Subscribe<SlipsheetDispenserTableChangeEvent>(SlipsheetDispenserTableChanged);

            //subscribe project explorer events
            eventAggregator.Subscribe<ProjectExplorerDoubleClickEvent>(ShowSelectedNodeEditor);
            eventAggregator.Subscribe<PatternNameChangedEvent>(PatternNameChangedEvent);
            eventAggregator.Subscribe<CellNameChangedEvent>(CellNameChangedEvent);            
        }

        /// <summary>
        /// Turns a double-clicked explorer node into the matching editor. Package folders pass a
        /// type filter and -1 for "select no row". Cell and station nodes open the same cell
        /// editor, and the last argument picks its inner page: 0 cell, 1 infeed, 2 build, 3
        /// dispensing. Node types not listed here do nothing.
        /// </summary>
        private void ShowSelectedNodeEditor(ProjectExplorerDoubleClickEvent e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            { 
                if (e.Node.Type == Globals.ProjectExplorerNodeType.PackageFolder)
                    ShowPackagesEditor(Globals.PackageType.All, -1);
                else if (e.Node.Type == Globals.ProjectExplorerNodeType.BoxPackageFolder)
                    ShowPackagesEditor(Globals.PackageType.Box, -1);
                else if (e.Node.Type == Globals.ProjectExplorerNodeType.BoxPackageExtra)
                    ShowPackagesEditor(Globals.PackageType.BoxExtra, -1);
                else if (e.Node.Type == Globals.ProjectExplorerNodeType.PalletPackageFolder)
                    ShowPackagesEditor(Globals.PackageType.Pallet, -1);
                else if (e.Node.Type == Globals.ProjectExplorerNodeType.SlipsheetPackageFolder)
                    ShowPackagesEditor(Globals.PackageType.Slipsheet, -1);
                else if (e.Node.Type == Globals.ProjectExplorerNodeType.GripperFolder)
                    ShowGrippersEditor(Globals.GripperType.Standard);
                else if (e.Node.Type == Globals.ProjectExplorerNodeType.Cell)
                    ShowSelectedCellEditor(e.Node.ID, e.Node.Name, 0);
                else if (e.Node.Type == Globals.ProjectExplorerNodeType.InfeedStation)
                    ShowSelectedCellEditor(e.Node.ID, e.Node.Name, 1);
                else if (e.Node.Type == Globals.ProjectExplorerNodeType.BuildStation)
                    ShowSelectedCellEditor(e.Node.ID, e.Node.Name, 2);
                else if (e.Node.Type == Globals.ProjectExplorerNodeType.DispensingStationFolder)
                    ShowSelectedCellEditor(e.Node.ID, e.Node.Name, 3);
                else if (e.Node.Type == Globals.ProjectExplorerNodeType.PatternFile)
                    ShowSelectedPatternEditor(e.Node.ID);
            }
            catch (FileNotFoundException fileNotFoundEx)
            {
                // Missing files and invalid operations, such as the exception GetPatternFileHelper
                // throws when the patterns directory is missing, are shown with their message
                // only.
                MessageBox.Show(fileNotFoundEx.Message);
            }
            catch (InvalidOperationException invalidOpEx)
            {
                MessageBox.Show(invalidOpEx.Message);
            }
            catch (Exception ex)
            {
                // Other exceptions also show the stack trace. Because this last catch takes every
                // exception, control always reaches the cursor reset below.
                MessageBox.Show(ex.Message + ex.StackTrace);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Handles renames of a cell by retitling the selected tab. It goes through
        /// SetSelectedControlName, so it acts on whichever tab is selected when the event arrives.
        /// </summary>
        private void CellNameChangedEvent(CellNameChangedEvent e)
        {
            // The tab keeps the name of the cell's explorer node, "Cell <ID> - <name>", by which
            // ShowSelectedCellEditor finds it again.
            SetSelectedControlName(resourceManager.GetString("PatternGenerator_Cell", culture) + " " + e.CellID + " - " + e.CellName, true);
        }

        /// <summary>
        /// Handles the rename event from outside and also the one UpdatePatternName publishes after
        /// generation. It keeps the tab's saved state, so an edited tab stays marked as edited
        /// after the rename. With no tab open, isSaved stays true and a null page is passed.
        /// </summary>
        private void PatternNameChangedEvent(PatternNameChangedEvent e)
        {
            bool isSaved = true;
            TabPage findPage = FindPatternTabPageByID(e.PatternID);

            if (findPage != null)
            {
                isSaved = ((PatternEditor)findPage.Tag).IsSaved;
            }

            SetSelectedControlName(e.PatternName, isSaved, findPage);
            // The pattern manager's copy of the name is updated whether or not a tab is open for
            // this pattern.
            this.patternFileManager.SetPatternName(e.PatternID, e.PatternName);
        }

        /// <summary>
        /// Save the pattern file secified by the patternFileID (to File).
        /// So that de generator can use it to generate the pattern 
        /// <para>part of the pattern generation step</para>
        /// </summary>
        /// <param name="patternFileID">unique pattern file identifier</param>
        public void SavePatternFile(int patternFileID)
        {
            // Only a pattern with an open editor is written here. A helper that sits in the
            // unsaved dictionary without an editor is left alone, and then the method does
            // nothing.
            PatternEditor patternEditor = FindPatternEditorControlByID(patternFileID);
            
            if(patternEditor != null)
            {
                patternEditor.UpdateData(true);
                try
                {
                    // The file name is the bare ID, so saving overwrites the same file the loader
                    // in GetPatternFileHelper reads.
                    string patternFilePath = patternsDir + patternEditor.PatternFileID.ToString() + ".xml";
                    patternEditor.PatternFileHelper.Save(patternFilePath);
                    this.SetPatternEditorAsSaved(patternEditor);
                }
                catch (Exception ex)
                {
                    string strSavePatternError = this.resourceManager.GetString("PatternGenerator_SavePatternError", this.culture);
                    // The failure is rethrown as a plain Exception whose message is the localized
                    // prefix followed by the original message. A caller therefore cannot catch the
                    // original exception type.
                    throw new Exception(strSavePatternError + ex.Message);
                }
                patternEditor.IsSaved = true;
            }
        }

        /// <summary>
        /// Save a patternFileHelper to a file, and generates a output file in a specified location (patterns output directory)
        /// </summary>
        /// <param name="patternFileID">unique pattern file identifier</param>
        public string GeneratePatternFile(int patternFileID)
        {
            // Returns the path of the output XML. It stays empty when the pattern row is missing,
            // when the helper produces no output, when the user declines to overwrite, or when an
            // exception is thrown before the path is built. An exception after that point still
            // returns the path.
            string filePath = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The output directory is checked before anything is written. A null, empty or
                // missing directory throws InvalidOperationException, and the catch below shows
                // it.
                string outputPath = this.patternFileManager.ProjectConfig.PatternsOutputDirectory;
                this.ValidateOutputPath(outputPath);

                string postProcessorPath = this.patternFileManager.ProjectConfig.PostProcessorFilePath;
                // The post processor file is checked only when it is set to run, so a stale path
                // does not block generation otherwise.
                if (this.patternFileManager.ProjectConfig.RunPostProcessorAfterPatternGeneration)
                {
                    this.ValidatePostProcessorPath(postProcessorPath);
                }

                string tempString = this.patternFileManager.ProjectConfig.PatternsOutputDirectory;
                // The last character of the configured path is compared with the system's directory
                // separator (a backslash on Windows). Only when it differs is one appended to
                // outputPath.
                string separator = Path.DirectorySeparatorChar.ToString();
                // Worked case: for "C:\out", Math.Min(1, 6) is 1 and Substring(5) is "t", which is
                // not "\", so outputPath becomes "C:\out\". For "C:\out\" the last character
                // matches and outputPath keeps the configured value.
                if (tempString.Substring(tempString.Length - Math.Min(1, tempString.Length)) != separator)
                {
                    outputPath = this.patternFileManager.ProjectConfig.PatternsOutputDirectory + separator;
                }

                // An open editor's values on screen go into its helper and its file first, before
                // showing the editor refreshes it from the helper, so the output is made from what
                // the user sees.
                this.SavePatternFile(patternFileID);

                // The editor has to be open because the 2D and 3D images further down are taken
                // from its pallet build view. When the pattern row is missing this returns null,
                // and nothing is generated.
                PatternEditor patternEditor = this.ShowSelectedPatternEditor(patternFileID);
                if (patternEditor != null)
                {
                    // With the editor now registered in patternEditors, this returns the helper
                    // that editor holds, not a fresh copy loaded from disk.
                    PatternFileHelper patternFileHelper = this.GetPatternFileHelper(patternFileID);
                    PatternFileManager.XmlPatternFile patternFile = patternFileHelper.ProduceOutputFile();
                    if (patternFile != null)
                    {
                        String outputFileName = patternFileHelper.GetOutputFileName();

                        // Builds the output path without an extension from the output directory,
                        // the cell ID as text, the output name and the project/cell subdirectory
                        // setting. The XML, the PNG and the layer images all share this base.
                        String extraSubdir = this.patternFileManager.GetOutputFilePath(outputPath,
                                                                                   Convert.ToString(patternFileHelper.patternInfo.CellID),
                                                                                   outputFileName,
                                                                                   this.patternFileManager.ProjectConfig.CreateProjectAndCellSubdirectories,
                                                                                   true);
                        filePath = extraSubdir + ".xml";

                        string strGeneratePattern = this.resourceManager.GetString("ProjectExplorerTreeView_GeneratePattern", this.culture);
                        // An existing output asks Yes/No. No returns an empty string before
                        // anything is written, so the earlier output stays as it was.
                        if (File.Exists(filePath))
                        {
                           string messageqString = String.Format(this.resourceManager.GetString("PatternGenerator_PatternAlreadyExistsWarning", this.culture), outputFileName);
                           
                           DialogResult result = MessageBox.Show(messageqString, strGeneratePattern, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                           if (result == DialogResult.No)
                           {
                              return string.Empty;
                           }
                        }
                        // Stores the output name in the pattern info and publishes a rename, which
                        // PatternNameChangedEvent in this class handles by retitling the tab to
                        // "name (output)".
                        UpdatePatternName(patternFileHelper, outputFileName);

                        // The XML output is written before any images, so a later image failure
                        // still leaves the XML on disk.
                        XmlSerializerTool.SerializeObjectToXmlFile(filePath, patternFile);

                        int outputImageWidth = this.patternFileManager.ProjectConfig.OutputImageWidth;
               int outputImageHeight = this.patternFileManager.ProjectConfig.OutputImageHeight;
               // Both sizes are clamped to the range 10 to 4000: a configured 5000 becomes 4000,
               // and 0 or a negative value becomes 10.
               outputImageWidth = Math.Max(10, Math.Min(4000, outputImageWidth));
               outputImageHeight = Math.Max(10, Math.Min(4000, outputImageHeight));

               // The 2D layer-style images are written from the base path by the pallet build
               // editor itself, one call for all layer styles.
               if (this.patternFileManager.ProjectConfig.Output2DViewFiles)
               {
                  this.patternEditors[patternFileID].palletBuildEditor.SaveLayerStylesImages(extraSubdir, outputImageWidth, outputImageHeight);
               }

                        // The 3D view is rendered at the clamped size and saved next to the XML
                        // with the same base name and a .png extension.
                        if (this.patternFileManager.ProjectConfig.Output3DViewFile)
                        {
                            Bitmap bitmap = patternEditor.palletBuildEditor.Get3DViewImage(outputImageWidth, outputImageHeight);
                            string bitmapPath = extraSubdir + ".png";
                            bitmap.Save(bitmapPath);
                        }

                        // Runs last, after all files exist, and is called with the post processor
                        // path and the generated XML path.
                        if (this.patternFileManager.ProjectConfig.RunPostProcessorAfterPatternGeneration)
                        {
                            WinFormTool.LunchCommand(postProcessorPath, filePath);
                        }
                        string strPatternGeneratedSuccessfully = String.Format(this.resourceManager.GetString("PatternGenerator_PatternGeneratedSuccessfully", this.culture), outputFileName);
                        MessageBox.Show(strPatternGeneratedSuccessfully, strGeneratePattern, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (FileNotFoundException fileNotFoundEx)
            {
                // FileNotFoundException derives from IOException, so it has to be caught first. In
                // the other order the IOException catch would take it and the compiler rejects the
                // unreachable catch.
                MessageBox.Show(fileNotFoundEx.Message);
            }
            catch (IOException ioEx)
            {
                // Other I/O failures, such as a locked output file, show only their message.
                MessageBox.Show(ioEx.Message);
            }
            catch (InvalidOperationException invalidOpEx)
            {
                MessageBox.Show(invalidOpEx.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }

            Cursor.Current = Cursors.Default;

            return filePath;
        }

        /// <summary>
        /// Throws InvalidOperationException with a localized message when the path is null, empty,
        /// or names no existing file. GeneratePatternFile catches that type and shows only the
        /// message.
        /// </summary>
        private void ValidatePostProcessorPath(string path)
        {
            if(String.IsNullOrEmpty(path))
            {
                string strPostProcessorEmptyFilePath = this.resourceManager.GetString("PatternGenerator_PostProcessorEmptyFilePath", this.culture);
                throw new InvalidOperationException(strPostProcessorEmptyFilePath);
            }
            if(!File.Exists(path))
            {
                string strInvalidPostProcessorFilePath = this.resourceManager.GetString("PatternGenerator_InvalidPostProcessorFilePath", this.culture);
                throw new InvalidOperationException(strInvalidPostProcessorFilePath);
            }
        }

        /// <summary>
        /// Same check as ValidatePostProcessorPath, but for a directory: a null, empty or missing
        /// path throws InvalidOperationException.
        /// </summary>
        private void ValidateOutputPath(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                string strGeneratePatternEmptyDirectory = this.resourceManager.GetString("PatternGenerator_GeneratePatternEmptyDirectory", this.culture);
                throw new InvalidOperationException(strGeneratePatternEmptyDirectory);
            }
            if (!Directory.Exists(path))
            {
                string strGeneratePatternDirectoryDoesNotExist = this.resourceManager.GetString("PatternGenerator_GeneratePatternDirectoryDoesNotExist", this.culture);
                throw new InvalidOperationException(strGeneratePatternDirectoryDoesNotExist);
            }
        }

        /// <summary>
        /// Example: pattern "Layer A" with output "PAT01" publishes "Layer A (PAT01)" and stores
        /// "PAT01" as OutputFileName. With an empty output name, the plain pattern name is
        /// published and OutputFileName is left unchanged.
        /// </summary>
        private void UpdatePatternName(PatternFileHelper patternFileHelper, string outputFileName)
        {
            string patternName = patternFileHelper.patternInfo.PatternName;            
            // Only a non-empty output name changes OutputFileName and the displayed name.
            if (!string.IsNullOrEmpty(outputFileName))
            {
                patternFileHelper.patternInfo.OutputFileName = outputFileName;
                patternName += " (" + outputFileName + ")";                
            }

            int patternFileID = patternFileHelper.patternInfo.PatternFileID;
            int cellId = patternFileHelper.patternInfo.CellID;
            PatternNameChangedEvent pce = new PatternNameChangedEvent(patternFileID, patternName, cellId);
            // The event carries the pattern ID, the displayed name and the cell ID, so every
            // subscriber can find the tab and the explorer node.
            eventAggregator.Publish<PatternNameChangedEvent>(pce);            
        }

        /// <summary>
        /// Reuses the current filter of the open grid and only changes which row is selected. The
        /// grid must already exist, because this reads packageEditor without a null check.
        /// </summary>
        public void ShowPackagesEditor(int iSelectedPackageID)
        {
            Globals.PackageType packageTypeFilter = (Globals.PackageType)this.packageEditor.PackageTypeFilter;
            this.ShowPackagesEditor(packageTypeFilter, iSelectedPackageID);
        }

        /// <summary>
        /// The grid's tab is found by the localized "Packages" string. The grid is built and wired
        /// to the manager, the strings and the aggregator only when no tab has that name, so
        /// repeated calls reuse one grid.
        /// </summary>
        public void ShowPackagesEditor(PatternFileManager.Globals.PackageType packageTypeFilter, int iSelectedPackageID)
        {
            string strPackages = this.resourceManager.GetString("PatternGenerator_Packages", this.culture);
            CommandHandlerControl searchControl = this.FindControlByName(strPackages);
            if (searchControl == null)
            {
                packageEditor = new PackageGridView();
                packageEditor.Name = strPackages;
                packageEditor.Dock = DockStyle.Fill;
                packageEditor.SetPatternFileManager(patternFileManager);
                packageEditor.SetGUIStrings(this.resourceManager, this.culture);
                packageEditor.SetEventAggregator(this.eventAggregator);
                AddControl(packageEditor);
                // Set after AddControl, once the grid is in its tab.
                packageEditor.DataGridViewPopulated = true;
                searchControl = packageEditor;
            }
            SetSelectedControlByName(strPackages);
            // The filter is applied on every call, so a second double-click on another package
            // folder switches the existing grid's filter.
            packageEditor.FilterPackageType((int)packageTypeFilter);
            // -1 means no particular package row is to be selected.
            if (iSelectedPackageID != -1)
            {
                packageEditor.SetSelectedProductIdCell(iSelectedPackageID);
            }
        }

        /// <summary>
        /// Same lazy single-instance scheme as the package grid, keyed by the localized "Grippers"
        /// string. On every call the type filter is applied and the last row is selected.
        /// </summary>
        public void ShowGrippersEditor(Globals.GripperType gripperTypeFilter)
        {
            string strGrippers = this.resourceManager.GetString("PatternGenerator_Grippers", this.culture);
            CommandHandlerControl searchControl = FindControlByName(strGrippers);
            if (searchControl == null)
            {
                gripperEditor = new GripperEditor();
                gripperEditor.Name = strGrippers;
                gripperEditor.Dock = DockStyle.Fill;
                gripperEditor.SetPatternFileManager(patternFileManager);
                gripperEditor.SetGUIStrings(this.resourceManager, this.culture);
                gripperEditor.SetEventAggregator(this.eventAggregator);
                AddControl(gripperEditor);
                searchControl = gripperEditor;
            }
            SetSelectedControlByName(strGrippers);
            gripperEditor.FilterGripperType((int)gripperTypeFilter);
            gripperEditor.SelectLast();
        }

        /// <summary>
        /// The tab is keyed by cellName, which CellNameChangedEvent keeps equal to the explorer
        /// node's name, so a renamed cell is still found. Whatever control has that name is treated
        /// as a CellEditor.
        /// </summary>
        public void ShowSelectedCellEditor(int cellID, string cellName, int tabIndex)
        {
            // The same name always finds the same tab, so double-clicking a cell node and one of
            // its station nodes opens one editor and only switches its inner page.
            CommandHandlerControl searchControl = FindControlByName(cellName);
            if (searchControl == null)
            {
                CellEditor cellEditor = new CellEditor(cellID, this);
                cellEditor.Name = cellName;
                cellEditor.Dock = DockStyle.Fill;
                cellEditor.SetGUIStrings(this.resourceManager, this.culture);
                cellEditor.SetPatternFileManager(patternFileManager);
                cellEditor.SetEventAggregator(this.eventAggregator);
                cellEditor.CreateCellControls();

                // Cell data is loaded only when AddControl reports the tab was added. The controls
                // must already exist through CreateCellControls before SetCellControlsData fills
                // them.
                if (AddControl(cellEditor) == true)
                {
                    cellEditor.SetCellControlsData(cellID);
                }
                searchControl = cellEditor;
            }
            SetSelectedControlByName(cellName);
            ((CellEditor)searchControl).SetSelectedControlByIndex(tabIndex);
            // An editor opened while the project was locked becomes editable once the node is
            // opened again with the password.
            ((CellEditor)searchControl).ValidateSecurityCheck(false);
        }

        /// <summary>
        /// Returns null when the data set has no Pattern row for the ID. It also returns null,
        /// without opening a tab, when no helper can be found. An editor that is already open is
        /// refreshed and focused instead of being created again.
        /// </summary>
        public PatternEditor ShowSelectedPatternEditor(int patternFileID)
        {
            // The tab title comes from the row's Name, but lookups use the ID because the name can
            // change.
            PalletizationDataSet.PatternRow row = patternFileManager.DataSet.Pattern.FindByPatternFileID(patternFileID);

            if (row != null)
            {
                String patternName = row.Name;

                PatternEditor patternEditor = FindPatternEditorControlByID(patternFileID);
                if (patternEditor == null)
                {
                    // The helper may be the one held in the unsaved dictionary, which is shared by
                    // reference with the new editor, or a fresh one loaded from the file.
                    PatternFileHelper patternFileHelper = GetPatternFileHelper(patternFileID);
                    if (patternFileHelper != null)
                    {
                        patternEditor = new PatternEditor(patternFileID);
                        patternEditor.Name = patternName;
                        patternEditor.Dock = DockStyle.Fill;
                        patternEditor.SetGUIStrings(this.resourceManager, this.culture);
                        patternEditor.SetPatternFileManager(this.patternFileManager);
                        patternEditor.SetEventAggregator(this.eventAggregator);

                        if (AddControl(patternEditor) == true)
                        {
                            patternEditor.SetPatternFileHelper(patternFileHelper);
                            // Each edit to the helper now marks this tab with an asterisk through
                            // PatternFileHelper_PatternChanged.
                            patternEditor.PatternFileHelper.PatternChanged += new EventHandler<EventArgs>(PatternFileHelper_PatternChanged);

                            // Adding the entry here makes later GetPatternFileHelper calls return
                            // this editor's helper. Dictionary.Add throws if the ID is already a
                            // key.
                            patternEditors.Add(patternFileID, patternEditor);

                            // A non-empty warning from the helper is shown once, when the editor
                            // is opened.
                            if (!String.IsNullOrEmpty(patternEditor.PatternFileHelper.packagesInfoChangedWarning))
                            {
                                string strApplicationWarning = this.resourceManager.GetString("PatternGenerator_ApplicationWarning", this.culture);
                                MessageBox.Show(patternEditor.PatternFileHelper.packagesInfoChangedWarning, strApplicationWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
                else
                {
                    // An editor that is already open keeps its helper and is refreshed rather than
                    // rebuilt.
                    patternEditor.UpdateData(false);
                }
                // When no editor was created, no tab holds this ID, so nothing is selected.
                SetSelectedPatternEditorByID(patternFileID);
                return patternEditor;
            }
            return null;
        }

        /// <summary>
        /// Linear scan of the tabs in order. A tag that is not a CommandHandlerControl becomes null
        /// through as, and null fails the is test, so such tabs are skipped.
        /// </summary>
        public PatternEditor FindPatternEditorControlByID(int patternFileID)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                // Matching goes through the tab's Tag, not through the patternEditors dictionary,
                // so an editor that DeletePattern removed from the dictionary can still be found
                // while its tab is open.
                if (page.Tag as CommandHandlerControl is PatternEditor)
                {
                    if (((PatternEditor)page.Tag).PatternFileID == patternFileID)
                    {
                        return ((PatternEditor)page.Tag);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first pattern editor, in tab order, whose helper's CellId matches the given
        /// cell ID. Null is returned when no editor matches.
        /// </summary>
        public PatternEditor FindNextPatternEditorControlByCellID(int CellId, PatternEditor lastPatternEditor = null)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag as CommandHandlerControl is PatternEditor)
                {
                    if (((PatternEditor)page.Tag).PatternFileHelper.CellId == CellId)
                    {
                        // Only the one editor passed is skipped, so with tabs A and B for the same
                        // cell, passing A returns B and passing B returns A.
                        if(lastPatternEditor != null && ((PatternEditor)page.Tag) == lastPatternEditor)
                            continue;
                        return ((PatternEditor)page.Tag);
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Returns the TabPage, not the editor, for callers that change the tab itself. Null means
        /// no cell editor for that ID is open.
        /// </summary>
        public TabPage FindCellTabPageByID(int cellID)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag as CommandHandlerControl is CellEditor)
                {
                    if (((CellEditor)page.Tag).CellID == cellID)
                    {
                        return page;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Like FindPatternEditorControlByID, but returns the page, so callers can change its Text
        /// or read its Tag.
        /// </summary>
        public TabPage FindPatternTabPageByID(int patternFileID)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag as CommandHandlerControl is PatternEditor)
                {
                    if (((PatternEditor)page.Tag).PatternFileID == patternFileID)
                    {
                        return page;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false when no tab holds that pattern, and the selection is then left as it was.
        /// </summary>
        public bool SetSelectedPatternEditorByID(int patternFileID)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag as CommandHandlerControl is PatternEditor)
                {
                    if (((PatternEditor)page.Tag).PatternFileID == patternFileID)
                    {
                        this.tabControl.SelectedTab = page;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Acts only when the selected tab is a pattern editor whose inner selection is the pallet
        /// build view, and then refreshes that view's maximum build boxes.
        /// </summary>
        public void RefreshSelectedEditor()
        {
            if(this.tabControl.SelectedTab != null)
            {
                if (this.tabControl.SelectedTab.Tag is PatternEditor)
                {
                    PatternEditor patternEditor = (PatternEditor)this.tabControl.SelectedTab.Tag;
                    if(patternEditor.SelectedControl is PalletBuildEditor)
                    {
                        ((PalletBuildEditor)patternEditor.SelectedControl).UpdateMaxBuildTextBoxes();
                    }
                }
            }
        }

        /// <summary>
        /// Gets pattern file helper
        /// First searches in opened pattern editors, if not found then in the unsaved pattern file list, if not found then searches in pattern file, if not found in file, returns null
        /// </summary>
        /// <param name="patternFileID">Pattern file ID</param>
        public PatternFileHelper GetPatternFileHelper(int patternFileID)
        {
            try
            {
                // first seach in opened pattern editors
                if (this.patternEditors.ContainsKey(patternFileID))
                {
                    return this.patternEditors[patternFileID].PatternFileHelper;
                }
                // not found, now search in unsave files;
                else if (this.unsavedPatternFileHelpers.ContainsKey(patternFileID))
                {
                    return unsavedPatternFileHelpers[patternFileID];
                }
                // neither, search in saved file
                else
                {
                    // The new helper is tied to the manager's current data set and project
                    // configuration.
                    PatternFileHelper patternFileHelper = new PatternFileHelper(this.patternFileManager.DataSet, this.patternFileManager.ProjectConfig);
                    patternFileHelper.SetGUIStrings (this.resourceManager, this.culture);
                    // An existing directory with a missing or unloadable file gives null. A
                    // missing directory throws instead, so callers cannot treat the two cases
                    // alike.
                    if (Directory.Exists(this.patternsDir) == true)
                    {
                        // The load path has the same "<dir><ID>.xml" form as the save paths, so it
                        // finds what SavePatternFile and SaveAllPatternFiles wrote.
                        if (patternFileHelper.Load(this.patternsDir + patternFileID.ToString() + ".xml") == true)
                        {
                            return patternFileHelper;
                        }
                    }
                    else
                    {
                        // The localized message is formatted with the pattern ID as {0} and the
                        // directory as {1}.
                        string strPatternDoesNotExist = String.Format (this.resourceManager.GetString("PatternGenerator_PatternDoesNotExist", this.culture), patternFileID, this.patternsDir);
                        throw new InvalidOperationException(strPatternDoesNotExist);
                    }
                }

                // if we got here, this pattern was not found anywhere, return null
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds the newly selected editor through the selected tab's Name. A cell editor gets
        /// UpdateData(false). A pattern editor is handled only when its inner selection is a
        /// pattern table, tree, generic or graphic control.
        /// </summary>
        protected override void SelectedControlChanged()
        {
            // A selected tab is required here, because SelectedTab is read without a null check.
            CommandHandlerControl editor = FindControlByName(((TabControl)this.TabControl).SelectedTab.Name);
            if (editor != null)
            {
                Globals.EditorControlType controlType;
                // The package grid and the gripper editor get no extra work on selection.
                if (editor is PackageGridView)
                    controlType = Globals.EditorControlType.Table;
                else if (editor is GripperEditor)
                    controlType = Globals.EditorControlType.GripperTable;
                else if (editor is CellEditor)
                {
                    controlType = Globals.EditorControlType.Table;
                    ((CellEditor)editor).UpdateData(false);
                }
                else if (editor is PatternEditor)
                {
                    // A pattern editor with no inner control selected is left untouched.
                    if (((PatternEditor)editor).SelectedControl != null)
                    {
                        controlType = ((PatternEditor)editor).GetControlType(((PatternEditor)editor).SelectedControl);
                        // For these four types, the inner control becomes the base class's
                        // selected control, the editor's data is checked, and the inner control is
                        // refreshed, in that order.
                        if (controlType == Globals.EditorControlType.PatternTable 
                         || controlType == Globals.EditorControlType.Tree 
                         || controlType == Globals.EditorControlType.Generic 
                         || controlType == Globals.EditorControlType.Graphic)
                        {
                            SetSelectedControl(((PatternEditor)editor).SelectedControl, controlType);
                            ((PatternEditor)editor).CheckData();
                            ((IPatternEditorComponent)((PatternEditor)editor).SelectedControl).UpdateData (false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The type argument decides which kind of tab may match, so a cell and a pattern that
        /// share a numeric ID are kept apart. Types other than Cell and PatternFile always give -1.
        /// </summary>
        public int GetControlTabIndex(int controlID, Globals.ProjectExplorerNodeType type)
        {
            for(int i = 0; i < this.tabControl.TabPages.Count; i++)
            {
                // Returns the index, not the page, because CloseTab and the base class work by
                // index.
                if(this.tabControl.TabPages[i].Tag is CellEditor && type == Globals.ProjectExplorerNodeType.Cell)
                {
                    if(((CellEditor)this.tabControl.TabPages[i].Tag).CellID == controlID)
                    {
                        return i;
                    }

                }
                else if (this.tabControl.TabPages[i].Tag is PatternEditor && type == Globals.ProjectExplorerNodeType.PatternFile)
                {
                    if (((PatternEditor)this.tabControl.TabPages[i].Tag).PatternFileID == controlID)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Logs into feature 1 of the hardware key with the vendor code and returns true only for
        /// StatusOk; any other status, including no key present, gives false. The cursor is reset
        /// before the result is returned.
        /// </summary>
        public bool CheckHardwareKey()
        {          
            Cursor.Current = Cursors.WaitCursor;
            //Create a feature object.  feature in the view has id=1
            HaspFeature feature = HaspFeature.FromFeature(1);

            //Create a session object
            Hasp hasp = new Hasp(feature);

            //Log into the protected memory.
            HaspStatus status = hasp.Login(HaspVendorCode);

            Cursor.Current = Cursors.Default;
            // Only this exact status counts, so a login that reports any other success-like code
            // is still refused.
            if(status == HaspStatus.StatusOk)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Queries the attached key's information through the static GetInfo call and builds "id
        /// type" from the first hasp element. For example, id "123" and type "HL" give "123 HL". A
        /// missing id leaves a leading space, and any failure or an empty reply gives an empty
        /// string.
        /// </summary>
        public string GetHardwareKeyInfo()
        {
            //Create a feature object.  feature in the view has id=1
            HaspFeature feature = HaspFeature.FromFeature(1);

            //Create a session object
            Hasp hasp = new Hasp(feature);

            // The scope element places no filter of its own on the query.
            string scope = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope/>";
            // The format template names what the reply should hold: the id and type attributes of
            // each key and the id of each feature.
            string format = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspformat root=\"hasp_info\">" +
                            "    <hasp>" +
                            "        <attribute name=\"id\" />" +
                            "        <attribute name=\"type\" />" +
                            "        <feature>" +
                            "            <attribute name=\"id\" />" +
                            "        </feature>" +
                            "    </hasp>" +
                            "</haspformat>";
            string infoBuffer = null;

            // The static call fills infoBuffer by reference, and it is read only when the status
            // is StatusOk.
            HaspStatus status = Hasp.GetInfo(scope, format, HaspVendorCode, ref infoBuffer);

            if (status == HaspStatus.StatusOk)
            {
                if (!String.IsNullOrEmpty(infoBuffer))
                {
                    XDocument doc = XDocument.Parse(infoBuffer);
                    if (doc != null)
                    {
                        // Only the first hasp element is used, so with several keys attached only
                        // one is reported.
                        XElement haspElement = doc.Descendants("hasp").FirstOrDefault();

                        if (haspElement != null)
                        {
                            String info = string.Empty;

                            // Each attribute is added only when present, so an element without
                            // attributes still returns an empty string.
                            if (haspElement.Attribute("id") != null)
                            {
                                info += haspElement.Attribute("id").Value;
                            }

                            // The type is always preceded by a space, even when no id was added
                            // before it.
                            if (haspElement.Attribute("type") != null)
                            {
                                info += " " + haspElement.Attribute("type").Value;
                            }
                            return info;
                        }
                    }
                }


            }

            return string.Empty;
        }
        
        /// <summary>
        /// Cleans up by tab type before the base class removes the tab. Returning early keeps the
        /// tab open: this happens on Cancel in the save prompt, and when the user chose Yes but no
        /// hardware key is present.
        /// </summary>
        public override void  CloseTab(int tabIndex)
        {
 	        // Guards only against an empty tab control; tabIndex itself is assumed to be in range.
 	        if(TabControl.TabPages.Count > 0)
            {
                // Each tag here is taken to be a CommandHandlerControl; the cast does not test it.
                CommandHandlerControl tabControl = (CommandHandlerControl)TabControl.TabPages[tabIndex].Tag;
                if(tabControl is PackageGridView)
                {
                    packageEditor.Dispose();
                    packageEditor = null;
                }
                else if(tabControl is GripperEditor)
                {
                    gripperEditor.Dispose();
                    gripperEditor = null;
                }
                else if(tabControl is CellEditor)
                {
                    int cellID = ((CellEditor)tabControl).CellID;

                    cellEditors.Remove(cellID);
                }
                else if(tabControl is PatternEditor)
                {
                    // Only edited pattern editors ask. The choice No closes the tab and drops the
                    // edits from the open editors, although a helper for this ID that is still in
                    // the unsaved dictionary keeps them.
                    if (((PatternEditor)tabControl).IsSaved == false)
                    {
                        string confirmQuestion = resourceManager.GetString("PatternGenerator_SavePatternConfirmation", culture);
                        string title = resourceManager.GetString("PatternGenerator_SavePattern", culture);
                        // Yes saves and closes, No closes without saving, and Cancel keeps the
                        // tab.
                        DialogResult result = MessageBox.Show(confirmQuestion, title, MessageBoxButtons.YesNoCancel);
                        if (result == DialogResult.Yes)
                        {
                            // check the hardware key and if is not accessible we can't save
                            if(this.CheckHardwareKey() == false)
                            {
                                string strHardKeyError = resourceManager.GetString("PatternGenerator_HardKeyError", culture);
                                MessageBox.Show(strHardKeyError);
                                return;
                            }

                            // Unlike SavePatternFile, this path creates the patterns directory if
                            // it is missing before writing.
                            if (!Directory.Exists(this.patternsDir))
                            {
                                Directory.CreateDirectory(this.patternsDir);
                            }
                            string path = this.patternsDir + ((PatternEditor)tabControl).PatternFileID.ToString() + ".xml";
                            // The values on screen go into the helper before it is written.
                            ((PatternEditor)tabControl).UpdateData(true);
                            ((PatternEditor)tabControl).PatternFileHelper.Save(path);
                        }
                        else if(result == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    // After removal, GetPatternFileHelper for this ID falls back to the unsaved
                    // dictionary and then to the file.
                    int patternFileID = ((PatternEditor)tabControl).PatternFileID;
                    this.patternEditors.Remove(patternFileID);
                }

                // Runs for every tab type once its cleanup is done.
                base.CloseTab(tabIndex);
            }
        }

        /// <summary>
        /// Closes the tab of a cell or pattern by ID. When no such tab is open, the index is -1 and
        /// nothing happens.
        /// </summary>
        public void CloseControl (int controlID, Globals.ProjectExplorerNodeType type)
        {
            int tabIndex = GetControlTabIndex(controlID, type);
            if (tabIndex > -1)
            {
                CloseTab(tabIndex);
            }
        }

        /// <summary>
        /// Walks every open tab once per package change. The event's RowID is compared with the IDs
        /// each pattern uses, and the package type decides which fields are checked.
        /// ProjectChangedEvent is published at the end even when no tab was affected.
        /// </summary>
        void PackageTableChanged(PackageTableChangeEvent e)
        {
            PalletizationDataSet.PackageDataTable table = this.patternFileManager.DataSet.Package;

            foreach (TabPage page in this.tabControl.TabPages)
            {
                // A cell editor only cares about added packages and changes to the ID or name
                // column, and only pallets and slipsheets flag its dispensing station lists.
                if (page.Tag is CellEditor)
                {
                    // The column test does not look at the action, so any event carrying one of
                    // these columns also flags the lists.
                    if ((e.Action == DataRowAction.Add || e.Column == table.ProductIDColumn) || e.Column == table.NameColumn)
                    {
                        if (e.PackageType == Globals.PackageType.Pallet)
                        {
                            ((CellEditor)page.Tag).dispensingStationsEditor.PalletListChanged = true;
                        }
                        else if (e.PackageType == Globals.PackageType.Slipsheet)
                        {
                            ((CellEditor)page.Tag).dispensingStationsEditor.SlipsheetListChanged = true;
                        }
                    }
                }
                else if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    // Box and BoxExtra are handled together, because a pattern's single box may be
                    // of either type.
                    if (e.PackageType == Globals.PackageType.Box || e.PackageType == Globals.PackageType.BoxExtra)
                    {
                        // Adding, deleting or renaming a package changes the choices in the box
                        // list, so only the list flag is set. A dimension change is handled by the
                        // next branch instead.
                        if ((e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete) ||
                            (e.Action == DataRowAction.Change && (e.Column == table.ProductIDColumn || e.Column == table.NameColumn)))
                        {
                            editor.patternComponentsEditor.boxListChanged = true;

                            //package was deleted, set box package to 0
                            if (e.Action == DataRowAction.Delete && editor.PatternFileHelper.BoxId == e.RowID)
                            {
                                editor.PatternFileHelper.CommandSetBoxPackage(0);
                            }
                        }
                        else if (e.Action == DataRowAction.Change && editor.PatternFileHelper.BoxId == e.RowID && 
                                 (e.Column == table.LengthXColumn ||
                                  e.Column == table.WidthYColumn ||
                                  e.Column == table.HeightZColumn ||
                                  e.Column == table.LabelPositionColumn ||
                                  e.Column == table.OverlapTopColumn ||
                                  e.Column == table.OverlapBottomColumn ||
                                  e.Column == table.OverlapSidesColumn))
                        {
                            // A label position change sets its own flag as well, and then falls
                            // through to the general box update.
                            if (e.Column == table.LabelPositionColumn)
                                editor.patternComponentsEditor.BoxLabelPositionChanged = true;
                            // Only changes to size, label position or overlap of the pattern's own
                            // box get here. Other columns, such as weight, do not trigger this.
                            editor.PatternFileHelper.NotifyBoxChanged();
                        }
                    }
                    else if (e.PackageType == Globals.PackageType.Pallet)
                    {
                        // Same scheme as for boxes: list changes flag the pallet list, and
                        // deleting the used pallet resets it to 0.
                        if ((e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete) ||
                            (e.Action == DataRowAction.Change && (e.Column == table.ProductIDColumn || e.Column == table.NameColumn)))
                        {
                            editor.patternComponentsEditor.palletListChanged = true;

                            //package was deleted, set pallet to 0
                            if (e.Action == DataRowAction.Delete && editor.PatternFileHelper.PalletId == e.RowID)
                            {
                                editor.PatternFileHelper.CommandSetPalletPackage(0);
                            }
                        }
                        else if (e.Action == DataRowAction.Change && editor.PatternFileHelper.PalletId == e.RowID &&
                                 (e.Column == table.LengthXColumn ||
                                  e.Column == table.WidthYColumn ||
                                  e.Column == table.HeightZColumn))
                        {
                            editor.PatternFileHelper.PalletChanged();
                        }
                    }
                    else if (e.PackageType == Globals.PackageType.Slipsheet)
                    {
                        // A pattern has two slipsheet slots, and a deleted package is checked
                        // against both.
                        if ((e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete) ||
                            (e.Action == DataRowAction.Change && (e.Column == table.ProductIDColumn || e.Column == table.NameColumn)))
                        {
                            editor.patternComponentsEditor.slipsheetListChanged = true;

                            //package was deleted, set slipsheet to 0
                            if (e.Action == DataRowAction.Delete)
                            {
                                // Both slots are tested independently, so a package used in both
                                // slots clears both.
                                if (editor.PatternFileHelper.SlipsheetId1 == e.RowID)
                                {
                                    editor.PatternFileHelper.SlipsheetId1 = 0;
                                }

                                if (editor.PatternFileHelper.SlipsheetId2 == e.RowID)
                                {
                                    editor.PatternFileHelper.SlipsheetId2 = 0;
                                }
                            }
                        }
                        else if (e.Action == DataRowAction.Change &&
                                 (e.Column == table.LengthXColumn ||
                                  e.Column == table.WidthYColumn ||
                                  e.Column == table.HeightZColumn))
                        {
                            // Unlike boxes and pallets, the slipsheet size check tests the changed
                            // row against both slots.
                            if (editor.PatternFileHelper.SlipsheetId1 == e.RowID || editor.PatternFileHelper.SlipsheetId2 == e.RowID)
                            {
                                editor.PatternFileHelper.SlipsheetChanged();
                            }
                        }
                    }
                }
            }
            // The null payload only signals that the project changed; subscribers get no detail.
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }

        /// <summary>
        /// Cell editors refresh their gripper list on added grippers and on changes to the ID or
        /// name column. Pattern editors re-sync only when the gripper they use is deleted or has a
        /// column other than name or type changed.
        /// </summary>
        public void GripperTableChanged(GripperTableChangeEvent e)
        {
            PalletizationDataSet.GripperDataTable table = this.patternFileManager.DataSet.Gripper;

            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is CellEditor)
                {
                    // As in PackageTableChanged, the column test ignores the action.
                    if ((e.Action == DataRowAction.Add || e.Column == table.GripperIDColumn) || e.Column == table.NameColumn)
                    {
                        ((CellEditor)page.Tag).cellComponentsEditor.GripperListChanged = true;
                    }
                }
                else if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    // Name and type edits leave the pattern's gripper geometry unchanged, so they
                    // are skipped.
                    if (e.Action == DataRowAction.Delete || 
                        (e.Action == DataRowAction.Change && e.Column != table.NameColumn && e.Column != table.TypeColumn))
                    {
                        // Each pattern is checked against its own GripperId, so only the patterns
                        // that use the changed gripper re-sync.
                        if (editor.PatternFileHelper.GripperId == e.RowID)
                        {
                            editor.PatternFileHelper.GripperChanged();

                            // GripperChanged runs before the ID is reset, then the helper is
                            // re-synced with ID 0.
                            if (e.Action == DataRowAction.Delete)
                            {
                                editor.PatternFileHelper.GripperId = 0;
                                editor.PatternFileHelper.SyncGripperInfoWithDataset();
                            }
                        }
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }

        /// <summary>
        /// Every action counts. A pattern re-syncs its gripper when the event's RowID equals its
        /// GripperId.
        /// </summary>
        public void GripAreaTableChanged(GripAreaTableChangeEvent e)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    // Matching uses RowID against GripperId, the same test as in the sensor and
                    // virtual gripper handlers.
                    if (editor.PatternFileHelper.GripperId == e.RowID)
                    {
                        editor.PatternFileHelper.GripperChanged();
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }

        /// <summary>
        /// Same scheme as GripAreaTableChanged, for sensor rows.
        /// </summary>
        public void SensorTableChanged(SensorTableChangeEvent e)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    if (editor.PatternFileHelper.GripperId == e.RowID)
                    {
                        editor.PatternFileHelper.GripperChanged();
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }

        /// <summary>
        /// Only added, deleted and changed rows count; any other row action is ignored. The match
        /// is RowID against the pattern's GripperId, as for the zone tables below.
        /// </summary>
        public void VirtualGripperTableChanged(VirtualGripperTableChangeEvent e)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    // Add, Delete and Change are the three actions accepted; commits or rollbacks
                    // do not trigger a re-sync.
                    if ((e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete) ||
                        (e.Action == DataRowAction.Change))
                    {
                        if (editor.PatternFileHelper.GripperId == e.RowID)
                        {
                            editor.PatternFileHelper.VirtualGripperChanged();
                        }
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }
        /// <summary>
        /// Zone, zone grip area and zone sensor changes all call VirtualGripperChanged on patterns
        /// whose GripperId equals the event's RowID, for every action.
        /// </summary>
        public void VirtualGripperZoneTableChanged(VirtualGripperZoneTableChangeEvent e)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    if (editor.PatternFileHelper.GripperId == e.RowID)
                    {
                        editor.PatternFileHelper.VirtualGripperChanged();
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }
        public void VirtualGripperZoneGripAreaTableChanged(VirtualGripperZoneGripAreaTableChangeEvent e)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    if (editor.PatternFileHelper.GripperId == e.RowID)
                    {
                        editor.PatternFileHelper.VirtualGripperChanged();
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }
        public void VirtualGripperZoneSensorTableChanged(VirtualGripperZoneSensorTableChangeEvent e)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    if (editor.PatternFileHelper.GripperId == e.RowID)
                    {
                        editor.PatternFileHelper.VirtualGripperChanged();
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }
        /// <summary>
        /// The branches are tested in order: an added or renamed cell only flags the cell list, a
        /// gripper reassignment re-syncs patterns in that cell, and a deletion flags the list and
        /// detaches patterns from the deleted cell.
        /// </summary>
        public void CellTableChanged(CellTableChangeEvent e)
        {
            PalletizationDataSet.CellDataTable table = this.patternFileManager.DataSet.Cell;

            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    // Name changes and additions affect every open pattern's cell list, whatever
                    // cell the pattern belongs to.
                    if (e.Action == DataRowAction.Add || (e.Action == DataRowAction.Change && e.Column == table.NameColumn))
                    {
                        editor.patternComponentsEditor.cellListChanged = true;
                    }
                    else if (e.Action == DataRowAction.Change && e.Column == table.GripperIDColumn)
                    {
                        if (editor.PatternFileHelper.CellId == e.RowID)
                        {
                            editor.PatternFileHelper.GripperChanged();

                        }
                    }
                    else if (e.Action == DataRowAction.Delete)
                    {
                        // Every open pattern's cell list is flagged on a delete, not only the
                        // patterns of the deleted cell.
                        editor.patternComponentsEditor.cellListChanged = true;
                        if (editor.PatternFileHelper.CellId == e.RowID)
                        {
                            editor.PatternFileHelper.CellId = 0;
                            editor.PatternFileHelper.CellChanged();
                        }
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }

        /// <summary>
        /// Events carry both the station's RowID and its CellID. A pattern reacts only to stations
        /// of its own cell. Additions and deletions are ignored.
        /// </summary>
        public void InfeedStationTableChanged(InfeedStationTableChangeEvent e)
        {
            PalletizationDataSet.InfeedStationDataTable table = this.patternFileManager.DataSet.InfeedStation;

            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    // A rename of any station in the pattern's cell reaches here first. It
                    // refreshes the list and re-syncs, even when the renamed station is not the
                    // one the pattern uses.
                    if (e.Action == DataRowAction.Change && e.Column == table.NameColumn && editor.PatternFileHelper.CellId == e.CellID)
                    {
                        editor.patternComponentsEditor.infeedStationListChanged = true;
                        editor.PatternFileHelper.InfeedStationChanged();
                    }
                    else if (e.Action == DataRowAction.Change && e.Column == table.AlignmentColumn && editor.PatternFileHelper.CellId == e.CellID && editor.PatternFileHelper.InfeedStationId == e.RowID)
                    {
                        // Alignment changes of the pattern's own station also set the alignment
                        // flag before re-syncing.
                        editor.patternComponentsEditor.infeedAlignmentChanged = true;
                        editor.PatternFileHelper.InfeedStationChanged(); 
                    }
                    else if (e.Action == DataRowAction.Change && editor.PatternFileHelper.CellId == e.CellID && editor.PatternFileHelper.InfeedStationId == e.RowID)
                    {
                        // Any other column change of the pattern's own station only re-syncs.
                        editor.PatternFileHelper.InfeedStationChanged();
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }

        /// <summary>
        /// Renames in the pattern's cell only flag the build station list. Other column changes
        /// re-sync only when they hit the station the pattern uses.
        /// </summary>
        public void BuildStationTableChanged(BuildStationTableChangeEvent e)
        {
            PalletizationDataSet.BuildStationDataTable table = this.patternFileManager.DataSet.BuildStation;

            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    // For a rename, the list flag is the only effect, even for the pattern's own
                    // station.
                    if (e.Action == DataRowAction.Change && e.Column == table.NameColumn && editor.PatternFileHelper.CellId == e.CellID)
                    {
                        editor.patternComponentsEditor.buildStationListChanged = true;
                    }
                    else if (e.Action == DataRowAction.Change && e.Column != table.NameColumn && editor.PatternFileHelper.CellId == e.CellID && editor.PatternFileHelper.BuildStationId == e.RowID)
                    {
                        // The two branches are disjoint on the name column, so one change never
                        // triggers both.
                        editor.PatternFileHelper.BuildStationChanged();
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }

        /// <summary>
        /// Only name and pallet package changes of dispensers in the pattern's cell flag the list;
        /// other columns and other actions are ignored.
        /// </summary>
        public void PalletDispenserTableChanged(PalletDispenserTableChangeEvent e)
        {
            PalletizationDataSet.PalletDispensingStationDataTable table = this.patternFileManager.DataSet.PalletDispensingStation;

            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    // A change to PalletPackageID can change which pallets the dispenser list
                    // offers, so it flags the list like a rename.
                    if (e.Action == DataRowAction.Change && (e.Column == table.NameColumn || e.Column == table.PalletPackageIDColumn) && editor.PatternFileHelper.CellId == e.CellID)
                    {
                        editor.patternComponentsEditor.palletDispenserListChanged = true;
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }

        /// <summary>
        /// Same rule as PalletDispenserTableChanged, with the slipsheet package column.
        /// </summary>
        public void SlipsheetDispenserTableChanged(SlipsheetDispenserTableChangeEvent e)
        {
            PalletizationDataSet.SlipsheetDispensingStationDataTable table = this.patternFileManager.DataSet.SlipsheetDispensingStation;

            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag is PatternEditor)
                {
                    PatternEditor editor = (PatternEditor)page.Tag;
                    if (e.Action == DataRowAction.Change && (e.Column == table.NameColumn || e.Column == table.SlipsheetPackageIDColumn) && editor.PatternFileHelper.CellId == e.CellID)
                    {
                        editor.patternComponentsEditor.slipsheetDispenserListChanged = true;
                    }
                }
            }
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }

        /// <summary>
        /// Raised by every helper opened in ShowSelectedPatternEditor. Only the first change after
        /// a save retitles the tab, but ProjectChangedEvent is published on every change.
        /// </summary>
        private void PatternFileHelper_PatternChanged(object sender, EventArgs args)
        {
            if(sender is PatternFileHelper)
            {
                int patternFileID = ((PatternFileHelper)sender).patternInfo.PatternFileID;
                TabPage findPage = FindPatternTabPageByID(patternFileID);

                if (findPage != null)
                {
                    // The IsSaved test keeps repeated edits from appending more asterisks.
                    if (((PatternEditor)findPage.Tag).IsSaved == true)
                    {
                        // The edited and saved forms of the title carry the same trailing spaces,
                        // so they differ only by the asterisk after the name.
                        findPage.Text = findPage.Name + "*          ";
                        ((PatternEditor)findPage.Tag).IsSaved = false;
                    }
                }
            }
            // Published even when the sender is not a PatternFileHelper or its tab is closed.
            eventAggregator.Publish<ProjectChangedEvent>(null);
        }

        /// <summary>
        /// Removes the asterisk from all the pattern editor tab pages
        /// </summary>
        public void SetPatternEditorsAsSaved()
        {
            // Resets the title and IsSaved of every pattern tab, without checking whether its
            // helper was written.
            foreach (TabPage page in this.tabControl.TabPages)
            {
                if (page.Tag as CommandHandlerControl is PatternEditor)
                {
                    // Restores the plain name with the same padding the edited form uses, dropping
                    // the asterisk.
                    page.Text = page.Name + "          ";
                    ((PatternEditor)page.Tag).IsSaved = true;
                }
            }

            // After this, GetPatternFileHelper can only find open editors or files on disk.
            unsavedPatternFileHelpers.Clear();

        }

        /// <summary>
        /// Compares the tab's tag with the given editor by reference, so only that editor's tab is
        /// reset.
        /// </summary>
        public void SetPatternEditorAsSaved(PatternEditor patternEditor)
        {
            foreach (TabPage page in this.tabControl.TabPages)
            {
                // The editor's ID is also dropped from the unsaved dictionary, which from then on
                // reads its data from the open editor or the file.
                if (page.Tag as CommandHandlerControl == patternEditor)
                {
                    page.Text = page.Name + "          ";
                    patternEditor.IsSaved = true;
                    // Remove on a missing key does nothing, so editors that were never unsaved are
                    // unaffected.
                    unsavedPatternFileHelpers.Remove(patternEditor.PatternFileID);
                }
            }
        }

        #endregion

        #region Pattern Methods

        /// <summary>
        /// Crates a new pattern file for the given cell, and adds it to the unsaved pattern list
        /// </summary>
        /// <param name="cellID">Cell where the pattern is going to fit</param>
        public PatternFileHelper CreateNewPattern(int cellID)
        {
            // Called before anything is created, so a failed check leaves no helper and no
            // dictionary entry.
            this.patternFileManager.CheckNewPatternRequirements();

            // create a new pattern helper and fill it with basic info (packages info not included)
            PatternFileHelper patternFileHelper = new PatternFileHelper(this.patternFileManager.DataSet, this.patternFileManager.ProjectConfig);
            patternFileHelper.SetGUIStrings(this.resourceManager, this.culture);
            // Create assigns the new PatternFileID read below. Dictionary.Add throws if that ID is
            // already a key.
            patternFileHelper.Create(cellID);

            // user edits created patternFileHelper from the "unsave" group, until an "save" commad
            // will be sent via ui, at that time patternFileHelper will be saved to file and moved
            // to the opened editors group  
            this.unsavedPatternFileHelpers.Add(patternFileHelper.patternInfo.PatternFileID, patternFileHelper);

            // The caller gets the same instance that is kept in the unsaved dictionary.
            return patternFileHelper;
        }

        /// <summary>
        /// Creates a new pattern file for the given cell, copying data from another file speicied by the copyFromPatternFileId, 
        /// and adds it to the unsaved pattern list
        /// </summary>
        /// <param name="cellID">Cell where the pattern is going to fit</param>
        /// <param name="copyFromPatternFileId">PatternFile id for copy*</param>
        public PatternFileHelper CreateNewPatternFrom(int cellID, int copyFromPatternFileId)
        {
            // The requirement check runs before the source is looked up.
            this.patternFileManager.CheckNewPatternRequirements();

            // The source can be an open editor, an unsaved helper or a saved file. With a missing
            // patterns directory this throws instead of returning null.
            PatternFileHelper copyFrom = this.GetPatternFileHelper(copyFromPatternFileId);
            if (copyFrom != null)
            {
                // create a new pattern helper and fill it with basic info (packages info not included)
                PatternFileHelper patternFileHelper = new PatternFileHelper(this.patternFileManager.DataSet, this.patternFileManager.ProjectConfig);
                patternFileHelper.SetGUIStrings(this.resourceManager, this.culture);
                // The new helper is built from the source for the given cell, which need not be
                // the source's cell.
                patternFileHelper.CreateFromPatternFile(cellID, copyFrom);

                // user edits created patternFileHelper from the "unsave" group, until an "save" commad
                // will be sent via ui, at that time patternFileHelper will be saved to file and moved
                // to the opened editors group  
                this.unsavedPatternFileHelpers.Add(patternFileHelper.patternInfo.PatternFileID, patternFileHelper);

                return patternFileHelper;
            }

            // Null means the source pattern was not found, and no new pattern was created.
            return null;
        }

        /// <summary>
        /// Imports a CapeFile and creates a new PatternFile for the given cell
        /// </summary>
        /// <param name="cellID">Cell where the pattern is going to fit</param>
        /// <param name="capeFile">Cape file to import</param>
        public PatternFileHelper ImportCapePattern(int cellID, CapeCrfFile capeFile)
        {
            // create a new pattern helper and fill it with basic info (packages info not included)
            PatternFileHelper patternFileHelper = new PatternFileHelper(this.patternFileManager.DataSet, this.patternFileManager.ProjectConfig);
            // The helper is made and its pattern created before any package lookup, so both cancel
            // paths below have to undo that.
            patternFileHelper.SetGUIStrings(this.resourceManager, this.culture);
            // Create(cellID) gives the helper its PatternFileID, which the cancel paths use to
            // find and delete the pattern row.
            patternFileHelper.Create(cellID);

            // check if cape's box information already exists on packages
            // update cellPattern reference with found id
            bool boxPacketAlreadyExists = false;
            bool boxExtraPackageAlreadyExists = false;
            bool palletAlreadyExists = false;

            // Package matching uses name, dimensions and weight. Each match is assigned to the new
            // pattern straight away, so a later BoxExtra match replaces a Box match. A match of
            // either kind gives the pattern its box, so it sets both flags.
            PalletizationDataSet.PackageRow boxPackage = this.patternFileManager.FindPackageByProperties(
                                                            PatternFileManager.Globals.PackageType.Box,
                                                            capeFile.SpInfo.SPName,
                                                            capeFile.SpInfo.SPODLength,
                                                            capeFile.SpInfo.SPODWidth,
                                                            capeFile.SpInfo.SPODHeight,
                                                            capeFile.SpInfo.SPGWeight);
            // A Box match is assigned at once and marks the box as present.
            if (boxPackage != null)
            {
                patternFileHelper.CommandSetBoxPackage(boxPackage.PackageID);
                boxPacketAlreadyExists = boxExtraPackageAlreadyExists = true;
            }

            PalletizationDataSet.PackageRow boxExtraPackage = this.patternFileManager.FindPackageByProperties(
                                                            PatternFileManager.Globals.PackageType.BoxExtra,
                                                            capeFile.SpInfo.SPName,
                                                            capeFile.SpInfo.SPODLength,
                                                            capeFile.SpInfo.SPODWidth,
                                                            capeFile.SpInfo.SPODHeight,
                                                            capeFile.SpInfo.SPGWeight);
            // A BoxExtra match replaces any Box match because it is assigned last.
            if (boxExtraPackage != null)
            {
                patternFileHelper.CommandSetBoxPackage(boxExtraPackage.PackageID);
                boxExtraPackageAlreadyExists = boxPacketAlreadyExists = true;
            }

            // check if cape's pallet information already exists on packages
            // update cellPattern reference with found id
            PalletizationDataSet.PackageRow palletPackage = this.patternFileManager.FindPackageByProperties(
                                                                PatternFileManager.Globals.PackageType.Pallet,
                                                                capeFile.PalRest.sLBFILE,
                                                                capeFile.PalRest.fLBLEN,
                                                                capeFile.PalRest.fLBWID,
                                                                capeFile.PalRest.fLBHGT,
                                                                capeFile.PalRest.fLBWGT);
            // The pallet is matched by name, size and weight from the pallet section of the Cape
            // file.
            if (palletPackage != null)
            {
                patternFileHelper.CommandSetPalletPackage(palletPackage.PackageID);
                palletAlreadyExists = true;
            }
            // The user is asked to import when the box or the pallet is missing. Declining
            // either prompt returns null, leaving the new helper unregistered and taking its
            // pattern row out of the data set again. Packages created before a cancel would stay
            // in the dataset, but here creation happens only after both confirmations.
            if (!boxPacketAlreadyExists || !boxExtraPackageAlreadyExists || !palletAlreadyExists)
            {
                // let's ask if the user wants to import those packsges
               String msg = this.resourceManager.GetString("PatternGenerator_ImportPackagesQuestion", this.culture);
                // Only reached when the box, the pallet or both are missing.
                String captionImportPackages = this.resourceManager.GetString("PatternGenerator_ImportPackages", this.culture);

                // OK leads to the naming dialog, and any other answer takes the cancel path below.
                if (MessageBox.Show(msg, captionImportPackages, MessageBoxButtons.OKCancel) == DialogResult.OK)
               {

                  // yes, get the destin names of the packages
                  PackagesImport packagesImportForm = new PackagesImport(patternFileManager);
                  // The form gets the current GUI strings before it is shown.
                  packagesImportForm.SetGUIStrings(this.resourceManager, this.culture);
                  // The form is told which packages exist, so it only asks for names of the ones
                  // that will be created.
                  packagesImportForm.PackagesExist(boxPacketAlreadyExists, palletAlreadyExists);
                  packagesImportForm.SetPackagesNames(capeFile.SpInfo.SPName, capeFile.PalRest.sLBFILE);
                  // Packages are created only after this second OK.
                  if (packagesImportForm.ShowDialog() == DialogResult.OK)
                  {
                     // add only the packages that are not finded in package datatable
                     // first the required ones

                     if (!boxPacketAlreadyExists)
                     {
                        // The Box package is created only when neither a Box nor a BoxExtra
                        // matched. The two flags are set together above, so the BoxExtra branch
                        // below is not reached.
                        int boxID = this.patternFileManager.AddNewPackage(packagesImportForm.BoxIDText,
                                                                                PatternFileManager.Globals.PackageType.Box,
                                                                                capeFile.SpInfo.SPName,
                                                                                capeFile.SpInfo.SPODLength,
                                                                                capeFile.SpInfo.SPODWidth,
                                                                                capeFile.SpInfo.SPODHeight,
                                                                                capeFile.SpInfo.SPGWeight);
                        // The new Box package's ID replaces any box ID set earlier.
                        patternFileHelper.CommandSetBoxPackage(boxID);
                     }
                     else if (!boxExtraPackageAlreadyExists)
                     {
                        int boxExtraID = this.patternFileManager.AddNewPackage(packagesImportForm.BoxIDText,
                                                                                PatternFileManager.Globals.PackageType.BoxExtra,
                                                                                capeFile.SpInfo.SPName,
                                                                                capeFile.SpInfo.SPODLength,
                                                                                capeFile.SpInfo.SPODWidth,
                                                                                capeFile.SpInfo.SPODHeight,
                                                                                capeFile.SpInfo.SPGWeight);
                        patternFileHelper.CommandSetBoxPackage(boxExtraID);
                     }

                     // The pallet is created independently of the box branches, so a file whose
                     // box matched can still import only its pallet.
                     if (!palletAlreadyExists)
                     {
                        int palletID = this.patternFileManager.AddNewPackage(packagesImportForm.PalletIDText,
                                                                                PatternFileManager.Globals.PackageType.Pallet,
                                                                                capeFile.PalRest.sLBFILE,
                                                                                capeFile.PalRest.fLBLEN,
                                                                                capeFile.PalRest.fLBWID,
                                                                                capeFile.PalRest.fLBHGT,
                                                                                capeFile.PalRest.fLBWGT);
                        // The new pallet's ID replaces any pallet ID set earlier.
                        patternFileHelper.CommandSetPalletPackage(palletID);
                     }
                  }
                  else
                  {
                     // Cancelling the naming dialog deletes the pattern row that Create added, and
                     // nothing is registered.
                     this.patternFileManager.DataSet.Pattern.FindByPatternFileID(patternFileHelper.patternInfo.PatternFileID).Delete();
                     return null;
                  }
               }
               else
               {
                  // Cancelling the first question undoes the pattern row in the same way.
                  this.patternFileManager.DataSet.Pattern.FindByPatternFileID(patternFileHelper.patternInfo.PatternFileID).Delete();
                  return null;
               }
            }

            // now import all the information from the cape file
            // MUST be done after packages are created!
            this.patternFileManager.CheckNewPatternRequirements();
            // Runs only when every missing package was created, so the imported layout can refer
            // to existing package IDs.
            patternFileHelper.ImportCapeData(capeFile);

            // user edits created patternFileHelper from the "unsave" group, until an "save" commad
            // will be sent via ui, at that time patternFileHelper will be saved to file and moved
            // to the opened editors group  
            this.unsavedPatternFileHelpers.Add(patternFileHelper.patternInfo.PatternFileID, patternFileHelper);

            // The imported helper stays in the unsaved dictionary until a save writes it.
            return patternFileHelper;
        }

        /// <summary>
        /// Imports a TopsFile and creates a new PatternFile for the given cell
        /// </summary>
        /// <param name="cellID">Cell where the pattern is going to fit</param>
        /// <param name="topsFile"></param>
        public PatternFileHelper ImportTopsPattern(int cellID, TopsFile topsFile)
        {
            // create a new pattern helper and fill it with basic info (packages info not included)
            PatternFileHelper patternFileHelper = new PatternFileHelper(this.patternFileManager.DataSet, this.patternFileManager.ProjectConfig);
            // Same structure as ImportCapePattern, with the case and pallet data taken from the
            // Tops file.
            patternFileHelper.SetGUIStrings(this.resourceManager, this.culture);
            // As in the Cape import, Create must run first so the cancel paths can delete this
            // pattern's row.
            patternFileHelper.Create(cellID);

            // check if tops's box information already exists on packages
            // update cellPattern reference with found id
            bool boxPacketAlreadyExists = false;
            bool boxExtraPackageAlreadyExists = false;
            bool palletAlreadyExists = false;

            // The case info supplies name and sizes only, and the pallet info is read separately
            // below.
            TopsPackageInfo caseInfo = topsFile.GetCaseInfo();
            // The Tops lookup matches only name and dimensions, with no weight. New Tops packages
            // are created with weight 0, at full acceleration and velocity. As for Cape, a match of
            // either kind gives the pattern its box.
            PalletizationDataSet.PackageRow boxPackage = this.patternFileManager.FindPackageByProperties(PatternFileManager.Globals.PackageType.Box,
                                                                                                         caseInfo.Name,
                                                                                                         caseInfo.Length,
                                                                                                         caseInfo.Width,
                                                                                                         caseInfo.Height);
            // The two box flags are always set together, so asking only about
            // boxPacketAlreadyExists and palletAlreadyExists before prompting covers both box
            // kinds.
            if (boxPackage != null)
            {
                patternFileHelper.CommandSetBoxPackage(boxPackage.PackageID);
                boxPacketAlreadyExists = boxExtraPackageAlreadyExists = true;
            }
            PalletizationDataSet.PackageRow boxExtraPackage = this.patternFileManager.FindPackageByProperties(PatternFileManager.Globals.PackageType.BoxExtra,
                                                                                                         caseInfo.Name,
                                                                                                         caseInfo.Length,
                                                                                                         caseInfo.Width,
                                                                                                         caseInfo.Height);
            if (boxExtraPackage != null)
            {
                patternFileHelper.CommandSetBoxPackage(boxExtraPackage.PackageID);
                boxExtraPackageAlreadyExists = boxPacketAlreadyExists = true;
            }

            // check if tops's pallet information already exists on packages
            // update cellPattern reference with found id
            TopsPackageInfo palletInfo = topsFile.GetPalletInfo();
            // The pallet is looked up by name and sizes only, like the case.
            PalletizationDataSet.PackageRow palletPackage = this.patternFileManager.FindPackageByProperties(PatternFileManager.Globals.PackageType.Pallet,
                                                                                                            palletInfo.Name,
                                                                                                            palletInfo.Length,
                                                                                                            palletInfo.Width,
                                                                                                            palletInfo.Height);
            if (palletPackage != null)
            {
                patternFileHelper.CommandSetPalletPackage(palletPackage.PackageID);
                palletAlreadyExists = true;
            }
            // The user is asked to import when the box or the pallet is missing.
            if (!boxPacketAlreadyExists || !palletAlreadyExists)
            {
                // let's ask if the user wants to import those packsges
                String msg = this.resourceManager.GetString("PatternGenerator_ImportPackagesQuestion", this.culture);
                // Only reached when the case, the pallet or both have no matching package.
                String captionImportPackages = this.resourceManager.GetString("PatternGenerator_ImportPackages", this.culture);

                // Any answer other than OK deletes the new pattern row and returns null.
                if (MessageBox.Show(msg, captionImportPackages, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {

                    // yes, get the destin names of the packages
                    PackagesImport packagesImportForm = new PackagesImport(this.patternFileManager);
                    packagesImportForm.SetGUIStrings(this.resourceManager, this.culture);
                    // The form learns which packages exist, so only the missing ones need names.
                    packagesImportForm.PackagesExist(boxPacketAlreadyExists, palletAlreadyExists);
                    packagesImportForm.SetPackagesNames(caseInfo.Name, palletInfo.Name);
                    if (packagesImportForm.ShowDialog() == DialogResult.OK)
                    {
                        // add only the packages that are not finded in package datatable
                        // first the required ones

                        if (!boxPacketAlreadyExists)
                        {
                            // Only a missing box is created. The BoxExtra branch below stays
                            // unreachable because both flags are always equal.
                            int boxID = this.patternFileManager.AddNewPackage(packagesImportForm.BoxIDText,
                                                                                    PatternFileManager.Globals.PackageType.Box,
                                                                                    caseInfo.Name,
                                                                                    caseInfo.Length,
                                                                                    caseInfo.Width,
                                                                                    caseInfo.Height,
                                                                                    0);
                            // The new box ID becomes the pattern's box.
                            patternFileHelper.CommandSetBoxPackage(boxID);
                        }
                        else if (!boxExtraPackageAlreadyExists)
                        {
                            int boxExtraID = this.patternFileManager.AddNewPackage(packagesImportForm.BoxIDText,
                                                                                    PatternFileManager.Globals.PackageType.BoxExtra,
                                                                                    caseInfo.Name,
                                                                                    caseInfo.Length,
                                                                                    caseInfo.Width,
                                                                                    caseInfo.Height,
                                                                                    0);
                            patternFileHelper.CommandSetBoxPackage(boxExtraID);
                        }

                        if (!palletAlreadyExists)
                        {
                            // The pallet is created independently of the box branches.
                            int palletID = this.patternFileManager.AddNewPackage(packagesImportForm.PalletIDText,
                                                                                    PatternFileManager.Globals.PackageType.Pallet,
                                                                                    palletInfo.Name,
                                                                                    palletInfo.Length,
                                                                                    palletInfo.Width,
                                                                                    palletInfo.Height,
                                                                                    0);
                            patternFileHelper.CommandSetPalletPackage(palletID);
                        }
                    }
                    else
                    {
                        // Cancelling the naming dialog deletes the pattern row that Create added.
                        this.patternFileManager.DataSet.Pattern.FindByPatternFileID(patternFileHelper.patternInfo.PatternFileID).Delete();
                        return null;
                    }
                }
                else
                {
                    this.patternFileManager.DataSet.Pattern.FindByPatternFileID(patternFileHelper.patternInfo.PatternFileID).Delete();
                    return null;
                }
            }

            // now import all the information from the tops file
            // MUST be done after packages are created!
            this.patternFileManager.CheckNewPatternRequirements();
            // Imports the Tops layout after the requirement check, once the packages it needs
            // exist.
            patternFileHelper.ImportTopsData(topsFile);

            // user edits created patternFileHelper from the "unsave" group, until an "save" commad
            // will be sent via ui, at that time patternFileHelper will be saved to file and moved
            // to the opened editors group  
            this.unsavedPatternFileHelpers.Add(patternFileHelper.patternInfo.PatternFileID, patternFileHelper);

            // The helper is returned only after being added to the unsaved dictionary.
            return patternFileHelper;
        }

        /// <summary>
        /// Updates the PatternFileeditors data from the patternFileHelper data
        /// </summary>
        public void UpdatePatternsData()
        {
            // Covers only patterns with an open editor; helpers that sit only in the unsaved
            // dictionary are not touched.
            foreach (PatternEditor patternEditor in this.patternEditors.Values)
            {
                // Called with true, the same argument SavePatternFile passes before it writes.
                patternEditor.UpdateData(true);
            }
        }

        /// <summary>
        /// Save all patterns patternFileHelper to file (existing and not yet saved)
        /// Clear all unsaved patterns list 
        /// </summary>
        public void SaveAllPatternFiles()
        {
            // first save all the existing pattern editors, if they don't exist in the delete list
            foreach (PatternEditor patternEditor in this.patternEditors.Values)
            {
                // Patterns queued for deletion are not written, so their files are not recreated
                // just before being removed.
                if (patternsToDelete.Contains(patternEditor.PatternFileID))
                    continue;

                // The first failure stops the method: later patterns are not written, and the
                // unsaved dictionary and the delete list are left as they were.
                try
                {
                    // A helper that is both open and in the unsaved dictionary is written twice to
                    // this same path, once by each loop.
                    string patternFilePath = patternsDir + patternEditor.PatternFileID.ToString() + ".xml";
                    patternEditor.PatternFileHelper.Save(patternFilePath);
                }
                catch (Exception ex)
                {
                    string strSavePatternError = this.resourceManager.GetString("PatternGenerator_SavePatternError", this.culture);
                    throw new Exception(strSavePatternError + ex.Message);
                }
            }

            // now save all the unsaved editors, if they don't exist in the delete list
            foreach (PatternFileHelper patternFileHelper in this.unsavedPatternFileHelpers.Values)
            {
                // The same deletion check applies to helpers that were never opened.
                if (patternsToDelete.Contains(patternFileHelper.patternInfo.PatternFileID))
                    continue;

                try
                {
                    // Unsaved helpers are written to the same "<dir><ID>.xml" path, so they become
                    // loadable by GetPatternFileHelper.
                    string patternFilePath = patternsDir + patternFileHelper.patternInfo.PatternFileID.ToString() + ".xml";
                    patternFileHelper.Save(patternFilePath);
                }
                catch (Exception ex)
                {
                    string strSavePatternError = this.resourceManager.GetString("PatternGenerator_SavePatternError", this.culture);
                    throw new Exception(strSavePatternError + ex.Message);
                }
            }

            // now all pattern are saved ("saved" and "unsaved" group), time to clear unsaved group!
            this.unsavedPatternFileHelpers.Clear();


            // now removed delete patterns from the file
            foreach (int patternFileID in patternsToDelete)
            {
                // Deletions run only after every write has succeeded.
                try
                {
                    // A missing file is skipped, so a pattern created and deleted without ever
                    // being saved needs no file.
                    string filePath = patternsDir + patternFileID.ToString() + ".xml";
                    // The file is deleted only when it exists.
                    if (File.Exists(filePath))
                        File.Delete(filePath);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            // Cleared only after every queued file was handled; an exception above leaves the list
            // for the next save.
            patternsToDelete.Clear();
        }

        /// <summary>
        /// Mark pattern file to be deleted when saving projects files later on
        /// Remove pattern file from pattern table
        /// Remove pattern file from patternEditors or from unsavedPatternFileHelper, depending where is
        /// </summary>
        /// <param name="patternFileID">pattern file id</param>
        public void DeletePattern(string patternName, int patternFileID)
        {
            // remove items from pattern table
            PalletizationDataSet.PatternRow row = this.patternFileManager.DataSet.Pattern.FindByPatternFileID(patternFileID);
            // Only an existing row is deleted and queued, so an unknown ID changes nothing in the
            // data set or the delete list.
            if (row != null)
            {
                // The row is deleted in the data set now, but the file stays on disk until
                // SaveAllPatternFiles runs.
                row.Delete();
                // Queued so the next full save skips this pattern and then deletes its file.
                patternsToDelete.Add(patternFileID);

                // An unsaved helper is dropped here, so it is never written.
                if (this.unsavedPatternFileHelpers.ContainsKey(patternFileID))
                {
                    this.unsavedPatternFileHelpers.Remove(patternFileID);
                }
            }

            // The editor leaves the dictionary but its tab stays open; closing that tab later only
            // calls Remove again, which does nothing.
            if (this.patternEditors.ContainsKey(patternFileID))
            {
                // A deleted pattern is not offered for saving when its tab is closed.
                this.patternEditors[patternFileID].IsSaved = true;
                // After removal, UpdatePatternsData and SaveAllPatternFiles no longer see this
                // editor.
                this.patternEditors.Remove(patternFileID);
            }
        }
        #endregion

        /// <summary>
        /// Resets the control for another project. After this, ShowPackagesEditor and
        /// ShowGrippersEditor build new editors, and PackageEditorFilterType reports All.
        /// </summary>
        public void Clear()
        {
            // The editors are dropped without being disposed, and the tab controls are cleared
            // directly. The unsaved helpers and the delete list belong to the closed project, so
            // they go too.
            this.packageEditor = null;
            // The gripper editor is dropped the same way as the package grid.
            this.gripperEditor = null;
            (this.patternEditors as Dictionary<int, PatternEditor>).Clear();
            this.unsavedPatternFileHelpers.Clear();
            this.patternsToDelete.Clear();
            // Clears the tab control's child controls directly, removing every tab.
            this.tabControl.Controls.Clear();
        }

        /// <summary>
        /// Standard designer disposal: the component container is released only on an explicit
        /// dispose, then the base class disposes its own members.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when disposing is true and the container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the tab control and this control to the same 687 by 466 size, and scales by font
        /// from a 6 by 13 base.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.tabControl.Size = new System.Drawing.Size(687, 466);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PatternGeneratorEditor";
            this.Size = new System.Drawing.Size(687, 466);
            this.ResumeLayout(false);
        }
    }
}
