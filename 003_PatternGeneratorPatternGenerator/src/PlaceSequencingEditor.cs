/*
 * Hosts an infeed pick view and a build-station sequencing view side by side, and keeps four
 * toolbar combos (layer style, cycle, placement, virtual gripper) in step with the pattern data
 * held by a PatternFileHelper. Data flows one way on refresh: FillLayerStyles, then FillCycles,
 * which calls LoadViews, which points the view contexts at the selection and then calls
 * UpdateCommandsStatus and UpdateValidationStatus. Toolbar clicks and the pick view's menu
 * requests go through RunCommand or straight to helper and view commands, and the helper's layer
 * style events feed back into the same refill path. The updatingControls flag is shared by every
 * fill method and combo handler, so that filling a combo does not run its own selection logic.
 * SetPatternFileHelper must run before the combos, views or commands do anything, because it
 * creates the views and contexts and does the first fill.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.View2DItems;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Third page of the pattern editor: the cycles of a box or bag layer style. The left view
    /// shows the pick of the selected cycle on the infeed (View2DGripperZoningPick), the right one
    /// the selected placement on the build station (View2DLayerStyleSequencing). The views run
    /// the pick and placement commands themselves; this page hosts them, offers the cycle, row,
    /// package and placement commands, and follows the helper's layer style events so that the
    /// selected cycle and placement stay the ones the views work on.
    /// </summary>
    public partial class PlaceSequencingEditor : CommandHandlerControl, IPatternEditorComponent
    {
        /// <summary>
        /// Kept from SetGUIStrings so the pick selection dialog can be given the same strings
        /// later.
        /// </summary>
        private ResourceManager resourceManager;
        private CultureInfo culture;
        /// <summary>
        /// Null until SetPatternFileHelper runs, and null again if it is called with null. Several
        /// handlers check it before acting.
        /// </summary>
        private PatternFileHelper patternFileHelper;

        /// <summary>
        /// Both views are created once in Initialize and live for the life of the page.
        /// </summary>
        private View2DLayerStyleSequencing view2DLayerStyleSequencing;
        private View2DGripperZoningPick view2DGripperZoningPick;
        /// <summary>
        /// The contexts are created per helper in SetPatternFileHelper. LoadViews and the default
        /// branch of PatternFileHelper_LayerStyleChanged treat a null sequencing context as "no
        /// helper attached yet".
        /// </summary>
        private View2DContextLayerStyleSequencing view2DContextLayerStyleSequencing;
        private View2DContextGripperZoningPick view2DContextGripperZoningPick;

        /// <summary>
        /// Set while the combos are filled from the data, so that their selection events do not
        /// act on it.
        /// </summary>
        private bool updatingControls = false;
        /// <summary>
        /// Set by a successful RunCommand and by any helper change to the selected layer style. It
        /// is cleared only by UpdateData(true).
        /// </summary>
        private bool hasChanged = false;

        public PlaceSequencingEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Box and bag layer styles of the pattern (LayerStyle items). PatternEditor links its
        /// selection with the layer list of the layer design page.
        /// </summary>
        public ToolStripComboBox ToolStripComboBoxLayerStyle
        {
            get { return toolStripComboBoxLayerStyle; }
        }

        /// <summary>
        /// Besides the labels, stores the resource manager and culture for the dialogs opened
        /// later.
        /// </summary>
        public override void SetGUIStrings(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;

            toolStripLabelLayerStyle.Text = resourceManager.GetString("PlaceSequencingEditor_LayerStyle", culture);
            toolStripLabelCycle.Text = resourceManager.GetString("PlaceSequencingEditor_Cycle", culture);
            toolStripButtonAddCycle.Text = resourceManager.GetString("PlaceSequencingEditor_AddCycle", culture);
            toolStripButtonRemoveCycle.Text = resourceManager.GetString("PlaceSequencingEditor_RemoveCycle", culture);
            toolStripLabelVirtualGripper.Text = resourceManager.GetString("PlaceSequencingEditor_VirtualGripper", culture);
            toolStripButtonPickSelection.Text = resourceManager.GetString("PlaceSequencingEditor_PickSelection", culture);
            toolStripButtonAutoSequencing.Text = resourceManager.GetString("PlaceSequencingEditor_AutoSequencing", culture);
            toolStripLabelPlacement.Text = resourceManager.GetString("PlaceSequencingEditor_Placement", culture);
            toolStripButtonAddPlacement.Text = resourceManager.GetString("PlaceSequencingEditor_AddPlacement", culture);
            toolStripButtonHighDrop.Text = resourceManager.GetString("PlaceSequencingEditor_HighDrop", culture);

            // The row, package and approach vector commands carry the texts of the views' menus.
            toolStripButtonAddRow.Text = View2DStrings.strAddRow;
            toolStripButtonRemoveRow.Text = View2DStrings.strRemoveRow;
            toolStripButtonRotateRow.Text = View2DStrings.strRotateRowBoxes;
            toolStripButtonAddPackage.Text = View2DStrings.strFeedBox;
            toolStripButtonRemovePackage.Text = View2DStrings.strRemoveBox;
            toolStripButtonApproachVector.Text = View2DStrings.strDefineApproachVector;
        }

        /// <summary>
        /// Creates the two views on their controls and hooks the zoning view's requests.
        /// </summary>
        public void Initialize()
        {
            // Makes Initialize safe to call repeatedly. SetPatternFileHelper calls it on every
            // attach, and without this guard each call would create new views and hook the view
            // events again.
            if (view2DGripperZoningPick != null)
            {
                return;
            }

            view2DGripperZoningPick = new View2DGripperZoningPick();
            view2DGripperZoningPick.AttachToControl(zoningPickControl);
            view2DGripperZoningPick.PickSelectionEvent += new MouseEventHandler(View2DGripperZoningPick_PickSelectionEvent);
            view2DGripperZoningPick.RotateGripperEvent += new MouseEventHandler(View2DGripperZoningPick_RotateGripperEvent);
            view2DGripperZoningPick.AddRowEvent += new MouseEventHandler(View2DGripperZoningPick_AddRowEvent);
            view2DGripperZoningPick.RemoveRowEvent += new MouseEventHandler(View2DGripperZoningPick_RemoveRowEvent);
            view2DGripperZoningPick.RotateRowEvent += new MouseEventHandler(View2DGripperZoningPick_RotateRowEvent);

            view2DLayerStyleSequencing = new View2DLayerStyleSequencing();
            view2DLayerStyleSequencing.AttachToControl(sequencingControl);
        }

        /// <summary>
        /// Swaps the helper the page listens to. It unhooks the old one first, then hooks, binds
        /// and fills from the new one.
        /// </summary>
        public void SetPatternFileHelper(PatternFileHelper patternFileHelper)
        {
            // Unhooking stops the previous helper's events from refilling this page. Removing a
            // freshly built delegate works because delegates compare equal when their target and
            // method match.
            if (this.patternFileHelper != null)
            {
                this.patternFileHelper.LayerStyleAdded -= new LayerStyleEventHandler(PatternFileHelper_LayerStyleListChanged);
                this.patternFileHelper.LayerStyleRemoved -= new LayerStyleEventHandler(PatternFileHelper_LayerStyleListChanged);
                this.patternFileHelper.LayerStyleChanged -= new LayerStyleEventHandler(PatternFileHelper_LayerStyleChanged);
            }

            this.patternFileHelper = patternFileHelper;

            // With no helper the page stays detached, and the combos and views keep whatever they
            // last showed.
            if (patternFileHelper == null)
            {
                return;
            }

            // The views must exist before they are given the helper just below.
            Initialize();

            patternFileHelper.LayerStyleAdded += new LayerStyleEventHandler(PatternFileHelper_LayerStyleListChanged);
            patternFileHelper.LayerStyleRemoved += new LayerStyleEventHandler(PatternFileHelper_LayerStyleListChanged);
            patternFileHelper.LayerStyleChanged += new LayerStyleEventHandler(PatternFileHelper_LayerStyleChanged);

            view2DGripperZoningPick.SetPatternFileHelper(patternFileHelper);
            view2DLayerStyleSequencing.SetPatternFileHelper(patternFileHelper);
            view2DContextGripperZoningPick = new View2DContextGripperZoningPick(patternFileHelper);
            view2DContextLayerStyleSequencing = new View2DContextLayerStyleSequencing(patternFileHelper);

            // Loading fills all combos and then the views for the current or fallback selection.
            UpdateData(false);
        }

        #region IPatternEditorComponent

        /// <summary>
        /// The commands write the pattern as they run, so saving only clears the change flag.
        /// Loading refills the lists and shows the selected cycle and placement again.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            if (bSave)
            {
                hasChanged = false;
                return;
            }
            if (patternFileHelper == null)
            {
                return;
            }

            // The argument is read before FillLayerStyles clears the combo, so the layer style
            // selected before the reload is picked again if it still exists.
            FillLayerStyles(SelectedLayerStyleId);
            // The grippers must be listed before FillCycles, which selects the cycle's gripper
            // from these items.
            FillVirtualGrippers();
            // Both numbers are read before FillCycles clears the combos, so the selection survives
            // the reload or is clamped if it no longer fits.
            FillCycles(SelectedCycleId, SelectedPlacementId);
        }

        public bool HasChanged()
        {
            return hasChanged;
        }

        /// <summary>
        /// The sequencing step is done when every box or bag layer style has valid cycles that
        /// place all its boxes.
        /// </summary>
        public ValidationResult ValidatePatternFileData()
        {
            return patternFileHelper.ValidatePickPlace();
        }

        #endregion

        #region Selection

        /// <summary>
        /// Returns 0 when no layer style is selected. UpdateCommandsStatus and the auto sequencing
        /// button treat 0 as "no layer style".
        /// </summary>
        public int SelectedLayerStyleId
        {
            get
            {
                LayerStyle layerStyle = toolStripComboBoxLayerStyle.SelectedItem as LayerStyle;
                return (layerStyle != null) ? layerStyle.LayerStyleIndex : 0;
            }
        }

        /// <summary>
        /// Cycle numbers are 1-based: SelectedIndex 2 gives cycle 3, and no selection (-1) gives 0.
        /// </summary>
        public int SelectedCycleId
        {
            get { return toolStripComboBoxCycle.SelectedIndex + 1; }
        }

        /// <summary>
        /// Same 1-based rule as the cycle: no selected placement gives 0.
        /// </summary>
        public int SelectedPlacementId
        {
            get { return toolStripComboBoxPlacement.SelectedIndex + 1; }
        }

        /// <summary>
        /// Follows the layer selected on the layer design page. Its list holds the layer styles
        /// (or their names).
        /// </summary>
        public void LayerDesingEditorListBoxLayerStyles_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox listBox = sender as ListBox;
            if (listBox == null || listBox.SelectedItem == null)
            {
                return;
            }
            // When the list holds plain names rather than LayerStyle objects, this cast yields
            // null and the match falls back to comparing display texts.
            LayerStyle selected = listBox.SelectedItem as LayerStyle;
            for (int i = 0; i < toolStripComboBoxLayerStyle.Items.Count; i++)
            {
                // The cast holds because FillLayerStyles adds only LayerStyle items to this combo.
                LayerStyle item = (LayerStyle)toolStripComboBoxLayerStyle.Items[i];
                bool match = (selected != null) ? (item.LayerStyleIndex == selected.LayerStyleIndex) : (item.ToString() == listBox.SelectedItem.ToString());
                // Setting SelectedIndex only when it differs avoids a needless refresh. Setting it
                // runs toolStripComboBoxLayerStyle_SelectedIndexChanged, which shows the last
                // cycle of the new layer style.
                if (match && toolStripComboBoxLayerStyle.SelectedIndex != i)
                {
                    toolStripComboBoxLayerStyle.SelectedIndex = i;
                    return;
                }
            }
        }

        private void FillLayerStyles(int layerStyleId)
        {
            // The flag keeps the SelectedIndex assignment below from triggering FillCycles through
            // the selection handler. Callers run FillCycles themselves afterwards.
            updatingControls = true;
            toolStripComboBoxLayerStyle.Items.Clear();
            int selectedIndex = -1;
            // Only layer styles the helper reports as box or bag styles are listed, so other layer
            // styles never become selectable here.
            foreach (LayerStyle layerStyle in patternFileHelper.listOfLayerStyles.Where(patternFileHelper.IsBoxOrBagLayerStyle))
            {
                int index = toolStripComboBoxLayerStyle.Items.Add(layerStyle);
                if (layerStyle.LayerStyleIndex == layerStyleId)
                {
                    selectedIndex = index;
                }
            }
            // An ID that is no longer listed falls back to the first item. The index stays -1 only
            // when the list is empty.
            if (selectedIndex < 0 && toolStripComboBoxLayerStyle.Items.Count > 0)
            {
                selectedIndex = 0;
            }
            toolStripComboBoxLayerStyle.SelectedIndex = selectedIndex;
            updatingControls = false;
        }

        private void FillVirtualGrippers()
        {
            updatingControls = true;
            // Clearing leaves no gripper selected. FillCycles then selects the one belonging to
            // the chosen cycle.
            toolStripComboBoxVirtualGripper.Items.Clear();
            foreach (KeyValuePair<int, string> virtualGripper in patternFileHelper.GetVirtualGrippers())
            {
                toolStripComboBoxVirtualGripper.Items.Add(new VirtualGripperItem(virtualGripper.Key, virtualGripper.Value));
            }
            updatingControls = false;
        }

        /// <summary>
        /// Lists the cycles of the selected layer style and the placements of the chosen cycle,
        /// and loads the views on them. Out-of-range numbers fall back to the last cycle and its
        /// last placement.
        /// </summary>
        private void FillCycles(int cycleId, int placementId)
        {
            // Both combos are cleared and refilled under the flag, so their selection handlers
            // neither reload the views nor loop back into FillCycles.
            updatingControls = true;
            toolStripComboBoxCycle.Items.Clear();
            toolStripComboBoxPlacement.Items.Clear();

            // The layer style combo has already been filled at this point, so this reads its final
            // selection.
            LayerStyle layerStyle = patternFileHelper.FindLayerStyle(SelectedLayerStyleId);
            int cycleCount = (layerStyle != null) ? layerStyle.Cycles.Count : 0;
            for (int i = 1; i <= cycleCount; i++)
            {
                toolStripComboBoxCycle.Items.Add(String.Format(View2DStrings.strCycleNum, i));
            }
            // Out-of-range numbers are clamped to the last cycle. With 3 cycles, int.MaxValue
            // becomes 3 and SelectedIndex 2. With no cycles, cycleId becomes 0 and SelectedIndex
            // -1, which means nothing is selected.
            if (cycleId < 1 || cycleId > cycleCount)
            {
                cycleId = cycleCount;
            }
            toolStripComboBoxCycle.SelectedIndex = cycleId - 1;

            // Without a cycle there are no placements to list.
            int placementCount = (cycleId > 0) ? patternFileHelper.GetCycleNumberOfPlacement(SelectedLayerStyleId, cycleId) : 0;
            for (int i = 1; i <= placementCount; i++)
            {
                toolStripComboBoxPlacement.Items.Add(String.Format(View2DStrings.strPlacementNum, i));
            }
            // Clamped the same way: placementId int.MaxValue with 2 placements becomes 2. With 0
            // placements the selection becomes -1.
            if (placementId < 1 || placementId > placementCount)
            {
                placementId = placementCount;
            }
            toolStripComboBoxPlacement.SelectedIndex = placementId - 1;

            LayerBuildCycle cycle = patternFileHelper.FindCycle(SelectedLayerStyleId, cycleId);
            // Resetting first means a cycle whose gripper ID is not in the list shows no gripper,
            // rather than the previous cycle's gripper.
            toolStripComboBoxVirtualGripper.SelectedIndex = -1;
            if (cycle != null)
            {
                for (int i = 0; i < toolStripComboBoxVirtualGripper.Items.Count; i++)
                {
                    if (((VirtualGripperItem)toolStripComboBoxVirtualGripper.Items[i]).Id == cycle.VirtualGripperIndex)
                    {
                        // This programmatic selection runs under updatingControls, so
                        // toolStripComboBoxVirtualGripper_SelectedIndexChanged does not write the
                        // gripper back to the cycle.
                        toolStripComboBoxVirtualGripper.SelectedIndex = i;
                    }
                }
            }
            updatingControls = false;

            // The views are reloaded after the flag is cleared. LoadViews reads the selection only
            // through the Selected* properties.
            LoadViews();
        }

        /// <summary>
        /// Points both views at the selected cycle and placement and shows the validation of both
        /// in the status bar.
        /// </summary>
        private void LoadViews()
        {
            // Before a helper is attached there are no contexts to point the views at.
            if (view2DContextLayerStyleSequencing == null)
            {
                return;
            }
            int layerStyleId = SelectedLayerStyleId;
            int cycleId = SelectedCycleId;
            int placementId = SelectedPlacementId;

            // A view with no active context has never been loaded. After the first load, updating
            // the contexts' IDs and repainting is enough.
            bool firstLoad = (view2DGripperZoningPick.GetActiveContext() == null);
            // The contexts are set before they are loaded or the views repainted, so the views
            // draw the new selection.
            view2DContextGripperZoningPick.SetCyclePick(layerStyleId, cycleId);
            view2DContextLayerStyleSequencing.SetPlacementId(layerStyleId, cycleId, placementId);
            if (firstLoad)
            {
                view2DGripperZoningPick.LoadContextGripperZoningPick(view2DContextGripperZoningPick, true);
                view2DLayerStyleSequencing.LoadContextLayerStyleSequencing(view2DContextLayerStyleSequencing, true);
            }
            view2DGripperZoningPick.InvalidateControl();
            view2DLayerStyleSequencing.InvalidateControl();

            // Command states are set first, then the status bar text.
            UpdateCommandsStatus();
            UpdateValidationStatus();
        }

        private void UpdateCommandsStatus()
        {
            int layerStyleId = SelectedLayerStyleId;
            int cycleId = SelectedCycleId;
            bool cycleSelected = patternFileHelper.FindCycle(layerStyleId, cycleId) != null;
            // The pick can be edited only while the cycle has placed no box. Once a box is placed,
            // every pick command below is disabled for that cycle.
            bool picking = cycleSelected && patternFileHelper.GetCycleNumberOfBoxPlaced(layerStyleId, cycleId) == 0;
            Placement placement = patternFileHelper.FindPlacement(layerStyleId, cycleId, SelectedPlacementId);

            // A new cycle is offered only when the selected layer style still has boxes left to
            // place.
            toolStripButtonAddCycle.Enabled = layerStyleId != 0 && patternFileHelper.GetLayerStyleNumberOfBoxLeftToPlace(layerStyleId) > 0;
            toolStripButtonRemoveCycle.Enabled = cycleSelected;
            toolStripComboBoxVirtualGripper.Enabled = picking;
            toolStripButtonPickSelection.Enabled = picking;
            toolStripButtonAutoSequencing.Enabled = layerStyleId != 0;
            toolStripButtonAddRow.Enabled = picking;
            toolStripButtonRemoveRow.Enabled = picking && patternFileHelper.QueryCycleRowCanBeRemoved(layerStyleId, cycleId);
            toolStripButtonRotateRow.Enabled = picking;
            toolStripButtonAddPackage.Enabled = picking && patternFileHelper.QueryCyclePickPackageCanBeAdded(layerStyleId, cycleId);
            toolStripButtonRemovePackage.Enabled = picking && patternFileHelper.QueryCyclePickPackageCanBeRemoved(layerStyleId, cycleId);
            // A new placement can follow only the last placement, only if that placement dropped
            // at least one box, and only while the cycle still has boxes left.
            toolStripButtonAddPlacement.Enabled = placement != null && patternFileHelper.IsLastPlacement(layerStyleId, cycleId, placement.PlacementIndex)
                && patternFileHelper.GetPlacementNbBoxDropped(layerStyleId, cycleId, placement.PlacementIndex) > 0
                && patternFileHelper.GetCycleNumberOfBoxLeftToPlace(layerStyleId, cycleId) > 0;
            toolStripButtonHighDrop.Enabled = placement != null;
            // The check mark shows the stored HighDrop value, which the click handler writes as 1
            // or 0.
            toolStripButtonHighDrop.Checked = placement != null && placement.HighDrop != 0;
            toolStripButtonApproachVector.Enabled = placement != null;

            // The same states are pushed to the pick view's own commands, so its menu and this
            // toolbar always agree.
            view2DGripperZoningPick.SetCommandPickSelectionStatus(picking);
            view2DGripperZoningPick.SetCommandRotateGripperStatus(picking);
            view2DGripperZoningPick.SetCommandAddRowStatus(toolStripButtonAddRow.Enabled);
            view2DGripperZoningPick.SetCommandRemoveRowStatus(toolStripButtonRemoveRow.Enabled);
            view2DGripperZoningPick.SetCommandRotateRowStatus(toolStripButtonRotateRow.Enabled);
            view2DGripperZoningPick.SetCommandFeedBoxStatus(toolStripButtonAddPackage.Enabled);
            view2DGripperZoningPick.SetCommandRemoveBoxStatus(toolStripButtonRemovePackage.Enabled);
        }

        /// <summary>
        /// Validates the pick of the selected cycle and the selected placement, as the views do
        /// when they paint, and shows the result.
        /// </summary>
        private void UpdateValidationStatus()
        {
            int layerStyleId = SelectedLayerStyleId;
            int cycleId = SelectedCycleId;
            string pickText = String.Empty;
            string placementText = String.Empty;
            // Without a cycle, both status texts are blank.
            if (patternFileHelper.FindCycle(layerStyleId, cycleId) != null)
            {
                ValidationResult pick = patternFileHelper.ValidatePick(layerStyleId, cycleId);
                pickText = pick.Valid ? View2DStrings.strCyclePickIsValid : pick.Message;
                // A cycle with no placement shows only the pick validation.
                if (SelectedPlacementId > 0)
                {
                    ValidationResult placement = patternFileHelper.ValidatePlacement(layerStyleId, cycleId, SelectedPlacementId);
                    placementText = placement.Valid ? View2DStrings.strCyclePlacementIsValid : placement.Message;
                }
            }
            toolStripStatusLabelPick.Text = pickText;
            toolStripStatusLabelPlacement.Text = placementText;
        }

        /// <summary>
        /// Validation text of the selected cycle's pick, as shown in the status bar.
        /// </summary>
        public string PickStatusText
        {
            get { return toolStripStatusLabelPick.Text; }
        }

        /// <summary>
        /// Validation text of the selected placement, as shown in the status bar.
        /// </summary>
        public string PlacementStatusText
        {
            get { return toolStripStatusLabelPlacement.Text; }
        }

        #endregion

        #region Helper events

        /// <summary>
        /// Adding or removing a layer style can remove the selected one. FillLayerStyles then falls
        /// back to the first item, and FillCycles refills for it.
        /// </summary>
        private void PatternFileHelper_LayerStyleListChanged(object sender, LayerStyleEventArgs e)
        {
            FillLayerStyles(SelectedLayerStyleId);
            FillCycles(SelectedCycleId, SelectedPlacementId);
        }

        /// <summary>
        /// A new cycle or placement, whether made by a command of this page or by a click in the
        /// sequencing view, becomes the selected one, so that the views go on with it.
        /// </summary>
        private void PatternFileHelper_LayerStyleChanged(object sender, LayerStyleEventArgs e)
        {
            // Renames are handled for every layer style, before the filter below, because any
            // listed name may change. Only the layer style combo is refilled.
            if (e.layerStyleEventType == LayerStyleEventType.NameChanged)
            {
                FillLayerStyles(SelectedLayerStyleId);
                return;
            }
            // Any other change to a layer style that is not selected leaves this page as it is.
            if (e.layerStyleId != SelectedLayerStyleId)
            {
                return;
            }
            hasChanged = true;

            switch (e.layerStyleEventType)
            {
                case LayerStyleEventType.LayerBuildCycleAdded:
                    // int.MaxValue is clamped in FillCycles to the new cycle's last placement.
                    FillCycles(e.CycleId, int.MaxValue);
                    break;
                case LayerStyleEventType.PlacementAdded:
                    // Selects exactly the new placement of the new cycle.
                    FillCycles(e.CycleId, e.PlacementId);
                    break;
                case LayerStyleEventType.LayerBuildCycleRemoved:
                case LayerStyleEventType.PlacementRemoved:
                case LayerStyleEventType.LayerStyleEventType_CyclePackageOrientationChanged:
                case LayerStyleEventType.LayerBuildCyclePackageAdded:
                case LayerStyleEventType.LayerBuildCyclePackageRemoved:
                case LayerStyleEventType.CanvasPackageAdded:
                case LayerStyleEventType.CanvasPackageRemoved:
                    // The current selection is kept and clamped. Removing cycle 3 of 3 leaves
                    // cycleId 3 above the count of 2, so cycle 2 becomes selected.
                    FillCycles(SelectedCycleId, SelectedPlacementId);
                    break;
                default:
                    // Other changes only repaint the views and refresh commands and status. The
                    // combos are left untouched because the selection has not moved.
                    if (view2DContextLayerStyleSequencing != null)
                    {
                        view2DContextLayerStyleSequencing.Invalidate();
                        view2DContextGripperZoningPick.Invalidate();
                        view2DGripperZoningPick.InvalidateControl();
                        view2DLayerStyleSequencing.InvalidateControl();
                        UpdateCommandsStatus();
                        UpdateValidationStatus();
                    }
                    break;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The command returns true when it changed the pattern. Only then is the page marked
        /// changed and the combos and views refilled with the same selection. An exception shows
        /// its message with the control's Name as caption, and nothing is refilled.
        /// </summary>
        private void RunCommand(Func<bool> command)
        {
            try
            {
                // Short-circuit evaluation means the command never runs without a helper.
                if (patternFileHelper != null && command())
                {
                    hasChanged = true;
                    FillCycles(SelectedCycleId, SelectedPlacementId);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void toolStripComboBoxLayerStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!updatingControls && patternFileHelper != null)
            {
                // A new layer style starts on its last cycle and that cycle's last placement.
                FillCycles(int.MaxValue, int.MaxValue);
            }
        }

        private void toolStripComboBoxCycle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!updatingControls && patternFileHelper != null)
            {
                // Choosing another cycle keeps it and moves to its last placement.
                FillCycles(SelectedCycleId, int.MaxValue);
            }
        }

        private void toolStripComboBoxPlacement_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!updatingControls && patternFileHelper != null)
            {
                // A placement change leaves the lists as they are, so only the views and status
                // need reloading.
                LoadViews();
            }
        }

        /// <summary>
        /// The new cycle starts with the selected virtual gripper, or the first one.
        /// </summary>
        private void toolStripButtonAddCycle_Click(object sender, EventArgs e)
        {
            RunCommand(() =>
            {
                // SelectedItem is null when no gripper is selected, and then the first listed
                // gripper is used. If the list is empty, ID 0 is passed.
                VirtualGripperItem virtualGripper = (VirtualGripperItem)toolStripComboBoxVirtualGripper.SelectedItem;
                if (virtualGripper == null && toolStripComboBoxVirtualGripper.Items.Count > 0)
                {
                    virtualGripper = (VirtualGripperItem)toolStripComboBoxVirtualGripper.Items[0];
                }
                int newCycleId = 0;
                patternFileHelper.CommandAddNewCycle(SelectedLayerStyleId, (virtualGripper != null) ? virtualGripper.Id : 0, ref newCycleId);
                // Returning false keeps RunCommand from refilling with the old cycle number. The
                // LayerBuildCycleAdded case of PatternFileHelper_LayerStyleChanged selects the new
                // cycle instead.
                return false;
            });
        }

        private void toolStripButtonRemoveCycle_Click(object sender, EventArgs e)
        {
            RunCommand(() => patternFileHelper.CommandRemoveCycle(SelectedLayerStyleId, SelectedCycleId));
        }

        private void toolStripComboBoxVirtualGripper_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item is read before the guard because it may be null while no gripper is
            // selected.
            VirtualGripperItem virtualGripper = (VirtualGripperItem)toolStripComboBoxVirtualGripper.SelectedItem;
            // The flag filters out the selections FillCycles makes, so only a user's choice is
            // written to the cycle.
            if (!updatingControls && virtualGripper != null)
            {
                RunCommand(() => patternFileHelper.CommandCycleSetVirtualGripper(SelectedLayerStyleId, SelectedCycleId, virtualGripper.Id));
            }
        }

        private void toolStripButtonAddRow_Click(object sender, EventArgs e)
        {
            // The toolbar buttons and the pick view's menu events run the same view commands.
            // These act on the cycle set in the view context by LoadViews.
            RunCommand(view2DGripperZoningPick.CommandFeedRow);
        }

        private void toolStripButtonRemoveRow_Click(object sender, EventArgs e)
        {
            RunCommand(view2DGripperZoningPick.CommandRemoveRow);
        }

        private void toolStripButtonRotateRow_Click(object sender, EventArgs e)
        {
            RunCommand(view2DGripperZoningPick.CommandRotateRow);
        }

        private void toolStripButtonAddPackage_Click(object sender, EventArgs e)
        {
            RunCommand(view2DGripperZoningPick.CommandFeedBox);
        }

        private void toolStripButtonRemovePackage_Click(object sender, EventArgs e)
        {
            RunCommand(view2DGripperZoningPick.CommandRemoveBox);
        }

        private void toolStripButtonAddPlacement_Click(object sender, EventArgs e)
        {
            RunCommand(() =>
            {
                int newPlacementId = 0;
                // Like the cycle command, this returns false. The PlacementAdded case of
                // PatternFileHelper_LayerStyleChanged then selects the new placement.
                patternFileHelper.CommandCycleAddNewPlacement(SelectedLayerStyleId, SelectedCycleId, out newPlacementId);
                return false;
            });
        }

        private void toolStripButtonHighDrop_Click(object sender, EventArgs e)
        {
            if (view2DLayerStyleSequencing != null)
            {
                // The button's Checked state is written as 1 or 0. UpdateCommandsStatus then
                // resets Checked from the placement's stored HighDrop, so the button shows what
                // the pattern actually holds.
                view2DLayerStyleSequencing.CommandPlacementSetDropHeight(toolStripButtonHighDrop.Checked ? 1 : 0);
                UpdateCommandsStatus();
            }
        }

        private void toolStripButtonApproachVector_Click(object sender, EventArgs e)
        {
            if (view2DLayerStyleSequencing != null)
            {
                view2DLayerStyleSequencing.CommandPlacementSetApproachVector();
                // A new approach vector can change whether the placement validates, so the status
                // text is refreshed.
                UpdateValidationStatus();
            }
        }

        private void toolStripButtonPickSelection_Click(object sender, EventArgs e)
        {
            // The view handler takes the mouse arguments but does not read them, so null is passed
            // from the toolbar.
            View2DGripperZoningPick_PickSelectionEvent(sender, null);
        }

        /// <summary>
        /// Lists the picks of every virtual gripper that the cycle can take without passing the
        /// boxes left in the layer, and gives the cycle the chosen one.
        /// </summary>
        private void View2DGripperZoningPick_PickSelectionEvent(object sender, MouseEventArgs e)
        {
            int layerStyleId = SelectedLayerStyleId;
            int cycleId = SelectedCycleId;
            LayerBuildCycle cycle = (patternFileHelper != null) ? patternFileHelper.FindCycle(layerStyleId, cycleId) : null;
            if (cycle == null)
            {
                return;
            }

            // Counts the boxes in every row except the last. Rows of 3, 3 and 2 give 8 minus 2,
            // which is 6.
            int boxesInOtherRows = patternFileHelper.GetRowsPackageCount(cycle.PickInformation.Rows) - ((cycle.PickInformation.Rows.Count > 0) ? cycle.PickInformation.Rows.Last().Packages.Count : 0);
            // Caps the boxes the new pick may hold. With 10 boxes left to place and 6 in the other
            // rows, the pick may take 4.
            int maxBoxInPick = patternFileHelper.GetLayerStyleNumberOfBoxLeftToPlace(layerStyleId) - boxesInOtherRows;

            using (PickSelectionForm pickSelectionForm = new PickSelectionForm())
            {
                pickSelectionForm.SetGUIStrings(resourceManager, culture);
                // The cap is at least 1, even when the other rows already cover every box left.
                pickSelectionForm.SetGripperPickTable(patternFileHelper.GetPatternGripperPickTable(0, cycle.PickInformation), Math.Max(1, maxBoxInPick));
                // The pick is applied only when the dialog closes with OK and an entry was chosen.
                if (pickSelectionForm.ShowDialog(this) == DialogResult.OK && pickSelectionForm.GripperPickTableEntry != null)
                {
                    GripperPickTableEntry entry = pickSelectionForm.GripperPickTableEntry;
                    // The layer style and cycle were read before the dialog opened, so the entry
                    // goes to the cycle that was selected when the pick was requested.
                    RunCommand(() => patternFileHelper.CommandCycleSetPickDataFromPickTableEntry(layerStyleId, cycleId, entry));
                }
            }
        }

        /// <summary>
        /// Turns the gripper a quarter turn around its TCP on the infeed.
        /// </summary>
        private void View2DGripperZoningPick_RotateGripperEvent(object sender, MouseEventArgs e)
        {
            LayerBuildCycle cycle = patternFileHelper.FindCycle(SelectedLayerStyleId, SelectedCycleId);
            if (cycle != null)
            {
                PackageCoordinates pick = cycle.PickInformation.Coordinates;
                // X and Y are kept and only the orientation turns. An orientation of 270 becomes
                // 360 % 360, which is 0.
                RunCommand(() => patternFileHelper.CommandCycleSetPickGripperPosition(SelectedLayerStyleId, SelectedCycleId, pick.X, pick.Y, ((int)pick.Orientation + 90) % 360));
            }
        }

        private void View2DGripperZoningPick_AddRowEvent(object sender, MouseEventArgs e)
        {
            RunCommand(view2DGripperZoningPick.CommandFeedRow);
        }

        private void View2DGripperZoningPick_RemoveRowEvent(object sender, MouseEventArgs e)
        {
            RunCommand(view2DGripperZoningPick.CommandRemoveRow);
        }

        private void View2DGripperZoningPick_RotateRowEvent(object sender, MouseEventArgs e)
        {
            RunCommand(view2DGripperZoningPick.CommandRotateRow);
        }

        /// <summary>
        /// The automatic sequencing dialog searches pick and place sequences for the selected layer
        /// style while it is open.
        /// </summary>
        private void toolStripButtonAutoSequencing_Click(object sender, EventArgs e)
        {
            // Without a helper or a selected layer style there is nothing to sequence.
            if (patternFileHelper == null || SelectedLayerStyleId == 0)
            {
                return;
            }
            try
            {
                using (AutoSequencingForm autoSequencingForm = new AutoSequencingForm(SelectedLayerStyleId, patternFileHelper))
                {
                    autoSequencingForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            // Runs whether or not the dialog threw. The dialog may have replaced the cycles, so
            // the current selection is kept and clamped to what now exists.
            FillCycles(SelectedCycleId, SelectedPlacementId);
        }

        #endregion

        /// <summary>
        /// Item of the virtual gripper combo: shows the name, keeps the ID.
        /// </summary>
        private class VirtualGripperItem
        {
            /// <summary>
            /// Compared with a cycle's VirtualGripperIndex when FillCycles selects the cycle's
            /// gripper.
            /// </summary>
            public int Id;
            public string Name;

            public VirtualGripperItem(int id, string name)
            {
                Id = id;
                Name = name;
            }

            public override string ToString()
            {
                // The combo displays each item's ToString, so only the name appears while the ID
                // stays available.
                return Name;
            }
        }
    }
}
