/*
 * Hosts the four pattern editing pages in one tab control and controls moves between them.
 * SetPatternFileHelper builds the pages in order and hands each the same pattern file helper and
 * resources. It also links the layer style selectors of the layer design and place sequencing
 * pages. When the user picks another tab, the page being left writes its data back, each page
 * before the target is validated in order, and the target page reloads its data. A failed check
 * cancels the move, and UpdateData and HasChanged pass through to all four pages once they exist.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;


namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Tab indices 0 to 3 map to the pattern components, layer design, place sequencing and pallet
    /// build pages, in the order SetPatternFileHelper adds them. TabControl_Selecting relies on
    /// that numbering.
    /// </summary>
    public class PatternEditor : BaseTabControl
    {
        protected bool isSaved = true;
        /// <summary>
        /// False while SetPatternFileHelper rebuilds the pages, so a tab change raised during setup
        /// skips the sync, save and validation in TabControl_Selecting.
        /// </summary>
        protected bool controlsInitialized = false;
        protected int iLastTabEnabled = 0;
        /// <summary>
        /// Index of the last tab the user was allowed onto. TabControl_Selecting uses it to pick
        /// which page saves its data, and changes it only when a move is accepted.
        /// </summary>
        protected int selectedIndex = 0;
        protected int patternFileID = 0;

        public PatternComponentsEditor patternComponentsEditor;
        public LayerDesignEditor layerDesignEditor;
        public PlaceSequencingEditor placeSequencingEditor;
        public PalletBuildEditor palletBuildEditor;


        public enum PatternEditorPage
        {
            patternComponentsEditor,
            layerDesignEditor,
            placeSequencingEditor,
            palletBuildEditor,
        };

        protected PatternFileHelper patternFileHelper;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Registers the Selecting handler so every tab change goes through the save and validation
        /// steps. The pages themselves are only created later, by SetPatternFileHelper.
        /// </summary>
        public PatternEditor(int patternFileID)
        {
            InitializeComponent();

            this.patternFileID = patternFileID;

            this.tabControl.CloseButtonEnabled = false;

            TabControl.Selecting += TabControl_Selecting;
        }

        public bool IsSaved
        {
            get { return isSaved; }
            set { isSaved = value; }
        }

        public int PatternFileID
        {
            get { return patternFileID; }
            set { patternFileID = value; }
        }

        public PatternFileHelper PatternFileHelper
        {
            get { return patternFileHelper; }
        }

        /// <summary>
        /// Must run before UpdateData, HasChanged or a tab change do any real work, because it
        /// creates all four pages. Each page gets its strings and pattern file manager before
        /// AddControl and the helper only after it. The control is hidden and layout suspended
        /// until all pages are built.
        /// </summary>
        public void SetPatternFileHelper(PatternFileHelper patternFileHelper)
        {
            this.patternFileHelper = patternFileHelper;

            Visible = false;

            controlsInitialized = false;

            SuspendLayout();

            //----------------------
            // Create Editors

            patternComponentsEditor = new PatternComponentsEditor();
            patternComponentsEditor.Name = resourceManager.GetString("PatternGenerator_PatternComponents", culture);
            patternComponentsEditor.SetPatternFileManager(patternFileManager);
            patternComponentsEditor.SetGUIStrings(resourceManager, culture);
            patternComponentsEditor.SetEventAggregator(eventAggregator);
			AddControl(patternComponentsEditor);
            patternComponentsEditor.SetPatternFileHelper(patternFileHelper);


            layerDesignEditor = new LayerDesignEditor();
            layerDesignEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            layerDesignEditor.Location = new System.Drawing.Point(0, 0);
            layerDesignEditor.TabIndex = 0;
            layerDesignEditor.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            layerDesignEditor.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            layerDesignEditor.Name = resourceManager.GetString("PatternGenerator_LayersDesign", culture);
            layerDesignEditor.SetGUIStrings(resourceManager, culture);
            layerDesignEditor.SetPatternFileManager(patternFileManager);
            layerDesignEditor.Initialize();
            layerDesignEditor.SetGUIStrings(resourceManager, culture);
            AddControl(layerDesignEditor);
            layerDesignEditor.SetPatternFileHelper(patternFileHelper);


            placeSequencingEditor = new PlaceSequencingEditor();
            placeSequencingEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            placeSequencingEditor.Location = new System.Drawing.Point(0, 0);
            placeSequencingEditor.TabIndex = 0;
            placeSequencingEditor.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            placeSequencingEditor.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            placeSequencingEditor.Name = resourceManager.GetString("PatternGenerator_PlaceSequencing", culture);
            placeSequencingEditor.SetGUIStrings(resourceManager, culture);
            placeSequencingEditor.SetPatternFileManager(patternFileManager);
            placeSequencingEditor.Initialize();
            placeSequencingEditor.SetGUIStrings(resourceManager, culture);
            AddControl(placeSequencingEditor);
            placeSequencingEditor.SetPatternFileHelper(patternFileHelper);


            palletBuildEditor = new PalletBuildEditor();
            palletBuildEditor.Name = resourceManager.GetString("PatternGenerator_PalletBuild", culture);
            palletBuildEditor.SetPatternFileManager(patternFileManager);
            palletBuildEditor.SetGUIStrings(resourceManager, culture);
            palletBuildEditor.SetEventAggregator(eventAggregator);
			AddControl(palletBuildEditor);
            palletBuildEditor.SetPatternFileHelper(patternFileHelper);
            // Set last for this page, after it has been added and given its helper.
            palletBuildEditor.Initilizing = false;


            //----------------------
            // Link editors
            layerDesignEditor.ListBoxLayerStyles.SelectedIndexChanged += new System.EventHandler(placeSequencingEditor.LayerDesingEditorListBoxLayerStyles_SelectedIndexChanged);
            // With the line above, each page's layer style selector is wired to a handler on the
            // other page, so choosing a layer style on either page runs the other page's handler.
            placeSequencingEditor.ToolStripComboBoxLayerStyle.SelectedIndexChanged += new System.EventHandler(layerDesignEditor.PlaceSequencingEditorToolStripComboBoxLayerStyle_SelectedIndexChanged);

            // Runs while controlsInitialized is still false, so if it raises Selecting, the
            // handler returns without touching the half-built pages.
            TabControl.SelectedIndex = 0;

            controlsInitialized = true;

            Visible = true;

            ResumeLayout();
        }

        /// <summary>
        /// Goes back to the first page when the helper reports that its data is out of step with
        /// the data set.
        /// </summary>
        public void CheckData()
        {
            if (!patternFileHelper.ValidateSyncwithDataSet())
            {
                TabControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Only patternComponentsEditor is checked for null, since SetPatternFileHelper creates all
        /// four pages together; before that call nothing happens. TabControl_Selecting passes true
        /// for the page being left and false for the page being entered.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            if (patternComponentsEditor != null)
            {
                patternComponentsEditor.UpdateData(bSave);
                layerDesignEditor.UpdateData(bSave);
                placeSequencingEditor.UpdateData(bSave);
                palletBuildEditor.UpdateData(bSave);

                return;
            }
        }

        /// <summary>
        /// Stops at the first page that reports a change, in tab order. Returns false while the
        /// pages have not been created.
        /// </summary>
        public bool HasChanged()
        {
            if (patternComponentsEditor != null)
            {
                if (patternComponentsEditor.HasChanged()) return true;
                if (layerDesignEditor.HasChanged()) return true;
                if (placeSequencingEditor.HasChanged()) return true;
                if (palletBuildEditor.HasChanged()) return true;
                
                return false;
            }

            return false;
        }

        /// <summary>
        /// Runs before a tab change takes effect and can veto it through e.Cancel. Example, moving
        /// from tab 0 to tab 3: the components page saves, then components, layer design and place
        /// sequencing are validated in that order. Only if all pass does the pallet build page
        /// reload and selectedIndex become 3. Moving to a lower tab validates only the pages below
        /// the target.
        /// </summary>
        protected void TabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            try
            {
                if (controlsInitialized)
                {
                    // The helper is synced first, then the page being left, found through
                    // selectedIndex, writes its data back.
                    patternFileHelper.SyncWithDataset();

                if (selectedIndex == 0)
                {
                    patternComponentsEditor.UpdateData(true);
                }
                else if (selectedIndex == 1)
                {
                    layerDesignEditor.UpdateData(true);
                }
                else if (selectedIndex == 2)
                {
                    placeSequencingEditor.UpdateData(true);
                }
                else if (selectedIndex == 3)
                {
                    palletBuildEditor.UpdateData(true);
                }

                ValidationResult vr;

                // Any tab after the first needs valid pattern components. An error blocks the
                // move. A warning asks the user, cancels on No, and on Yes clears
                // warnDispenserNotDefined on the helper.
                if (e.TabPageIndex > 0)
                {
                    vr = patternComponentsEditor.ValidatePatternFileData();
                    if (!vr.Valid)
                    {
                        // THe warning still let saving the pattern but show a mesage box
                        if (vr.Type != Globals.ResultType.WARNING)
                        {
                            MessageBox.Show(vr.Sender + "\n\n" + vr.Message,
                                null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            e.Cancel = true;
                        }
                        else if (vr.Type == Globals.ResultType.WARNING)
                        {
                            if (MessageBox.Show(vr.Message,
                                vr.Sender, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                                == DialogResult.No)
                            {
                                e.Cancel = true;
                            }
                            else
                            {
                                patternFileHelper.warnDispenserNotDefined = false;
                            }
                        }
                    }
                }

                if (!e.Cancel)
                {
                    // Tabs after the second also need a valid layer design. Checks stop at the
                    // first failure, since each later one is skipped once e.Cancel is set.
                    if (e.TabPageIndex > 1)
                    {
                        vr = layerDesignEditor.ValidatePatternFileData();
                        if (!vr.Valid)
                        {
                            MessageBox.Show(vr.Sender + "\n\n" + vr.Message,
                                null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            e.Cancel = true;
                        }
                    }
                }

                if (!e.Cancel)
                {
                    // Only the pallet build tab needs the place sequencing data to be valid.
                    if (e.TabPageIndex > 2)
                    {
                        vr = placeSequencingEditor.ValidatePatternFileData();
                        if (!vr.Valid)
                        {
                            MessageBox.Show(vr.Sender + "\n\n" + vr.Message,
                                null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            e.Cancel = true;
                        }
                    }
                }

                if (!e.Cancel)
                {
                    // The target page reloads its data; the components page has no reload step
                    // here.
                    if (e.TabPageIndex == 0)
                    {

                    }
                    else if (e.TabPageIndex == 1)
                    {
                        layerDesignEditor.UpdateData(false);
                    }
                    else if (e.TabPageIndex == 2)
                    {
                        placeSequencingEditor.UpdateData(false);
                    }
                    else if (e.TabPageIndex == 3)
                    {
                        palletBuildEditor.UpdateData(false);
                    }

                    // Recorded only for an accepted move, so after a cancelled move the old page
                    // is still the one that saves next time.
                    selectedIndex = e.TabPageIndex;
                }
            }
            }
            catch (Exception ex)
            {
                // The exception is shown with its stack trace and not rethrown, so the tab change
                // goes ahead unless e.Cancel was already set.
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The components page is matched by type, the other three by Name, which
        /// SetPatternFileHelper sets from resource strings. A control that matches none of them
        /// throws with a localized message. Needs the pages to exist, since the later branches read
        /// their names.
        /// </summary>
        public override Globals.EditorControlType GetControlType(CommandHandlerControl control)
        {
            if (control is PatternComponentsEditor)
            {
                return Globals.EditorControlType.PatternComponents;
            }
            else if (control.Name == layerDesignEditor.Name)
            {
                return Globals.EditorControlType.LayerDesign;
            }
            else if (control.Name == placeSequencingEditor.Name)
            {
                return Globals.EditorControlType.PlaceSequencing;
            }
            else if (control.Name == palletBuildEditor.Name)
            {
                return Globals.EditorControlType.PalletBuild;
            }
            else
            {
                string exceptionMsg = resourceManager.GetString("PatternGenerator_UndefinedTypeError", culture);
                throw new Exception(exceptionMsg);
            }
        }

        /// <summary>
        /// Disposes the designer container if there is one, then hands over to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PatternEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PatternEditor";
            this.ResumeLayout(false);

        }

    }
}
