using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.View2DItems;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Second page of the pattern editor: the box layer styles of the pattern in a list, and the
    /// boxes of the selected one on the pallet in a 2D view. The view's contextual menu and keys
    /// add, move, turn, align, centre, flip and delete boxes and set their gaps and overlaps; each
    /// edit is written to the pattern at once. A predefined layer style can be added from the
    /// folder LayerStyles beside the program.
    /// </summary>
    public partial class LayerDesignEditor : CommandHandlerControl, IPatternEditorComponent
    {
        /// <summary>
        /// Folder of the predefined layer styles beside the program: *.xml with a *.png of the same
        /// name, and the schema PalletPatternDefinition.xsd.
        /// </summary>
        public static readonly string PredefinedLayerStylesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LayerStyles");

        private PatternFileHelper patternFileHelper = null;
        private ResourceManager resourceManager = null;
        private CultureInfo culture = null;
        private View2DLayerStyleDesign view2DLayerStyleDesign = null;
        private View2DContextLayerStyleDesign view2DContextLayerStyleDesign = null;

        /// <summary>
        /// True while the list is filled, so that its selection events change nothing.
        /// </summary>
        private bool loading = false;

        /// <summary>
        /// True while the predefined layer style dialog tries its layer styles on the pattern.
        /// </summary>
        private bool tryingPredefinedLayerStyles = false;

        /// <summary>
        /// The layer style shown, whose name is in the name box.
        /// </summary>
        private LayerStyle shownLayerStyle = null;

        /// <summary>
        /// True when a name was typed that is not yet the layer style's.
        /// </summary>
        private bool changed = false;

        public LayerDesignEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list of the box layer styles; its selection is the layer style shown.
        /// </summary>
        public ListBox ListBoxLayerStyles
        {
            get { return listBoxLayerStyles; }
        }

        public override void SetGUIStrings(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;

            labelLayerStyles.Text = resourceManager.GetString("LayerDesignEditor_LayerStyles", culture);
            labelName.Text = resourceManager.GetString("PatternGenerator_Name", culture);
            toolStripButtonAddLayerStyle.Text = resourceManager.GetString("LayerDesignEditor_AddLayerStyle", culture);
            toolStripButtonRemoveLayerStyle.Text = resourceManager.GetString("LayerDesignEditor_RemoveLayerStyle", culture);
            toolStripButtonPredefinedLayerStyle.Text = resourceManager.GetString("LayerDesignEditor_SelectPredefinedLayerStyle", culture);
            view2DControl.ZoomTextBoxLabel = resourceManager.GetString("NortaZaStrings_LabelScale", culture);
        }

        /// <summary>
        /// Puts the 2D view on its host control.
        /// </summary>
        public void Initialize()
        {
            if (view2DLayerStyleDesign == null)
            {
                view2DLayerStyleDesign = new View2DLayerStyleDesign();
                view2DLayerStyleDesign.AttachToControl(view2DControl);
            }
        }

        public void SetPatternFileHelper(PatternFileHelper patternFileHelper)
        {
            Initialize();
            SubscribeToPatternEvents(false);
            this.patternFileHelper = patternFileHelper;
            SubscribeToPatternEvents(true);

            view2DLayerStyleDesign.SetPatternFileHelper(patternFileHelper);
            if (view2DContextLayerStyleDesign != null)
            {
                view2DLayerStyleDesign.UnLoadContextLayerStyleDesign();
                view2DContextLayerStyleDesign.Dispose();
            }
            view2DContextLayerStyleDesign = new View2DContextLayerStyleDesign(patternFileHelper);
            FillLayerStyleList(0);
            view2DLayerStyleDesign.LoadContextLayerStyleDesign(view2DContextLayerStyleDesign, true);
        }

        /// <summary>
        /// bSave true writes a typed name; false shows the pattern's layer styles and pallet again.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            if (patternFileHelper == null)
            {
                return;
            }
            if (bSave)
            {
                SaveLayerStyleName();
            }
            else
            {
                FillLayerStyleList(SelectedLayerStyleId());
                // The box may have been changed on the first page: its boxes are made again.
                view2DContextLayerStyleDesign.Initialize(patternFileHelper);
                view2DContextLayerStyleDesign.SetLayerStyleId(SelectedLayerStyleId());
                view2DLayerStyleDesign.LoadContextLayerStyleDesign(view2DContextLayerStyleDesign, true);
                view2DLayerStyleDesign.InvalidateControl();
            }
        }

        public bool HasChanged()
        {
            return changed;
        }

        /// <summary>
        /// At least one box layer style, each with a box, none outside the pallet and its
        /// overhang or the station, and no two boxes overlapping.
        /// </summary>
        public ValidationResult ValidatePatternFileData()
        {
            ValidationResult result = patternFileHelper != null ? patternFileHelper.ValidateLayerStylesInfo() : new ValidationResult(true, string.Empty);
            result.Sender = this.Name;
            return result;
        }

        /// <summary>
        /// The place sequencing editor's choice of a layer style selects it here too.
        /// </summary>
        public void PlaceSequencingEditorToolStripComboBoxLayerStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToolStripComboBox comboBox = sender as ToolStripComboBox;
            if (comboBox == null || comboBox.SelectedItem == null)
            {
                return;
            }
            LayerStyle chosen = comboBox.SelectedItem as LayerStyle;
            foreach (LayerStyle layerStyle in listBoxLayerStyles.Items)
            {
                if ((chosen != null && layerStyle.LayerStyleIndex == chosen.LayerStyleIndex) ||
                    (chosen == null && layerStyle.ToString() == comboBox.SelectedItem.ToString()))
                {
                    if (listBoxLayerStyles.SelectedItem != layerStyle)
                    {
                        listBoxLayerStyles.SelectedItem = layerStyle;
                    }
                    break;
                }
            }
        }

        #region Layer styles

        /// <summary>
        /// Adds an empty box layer style and shows it.
        /// </summary>
        public bool AddLayerStyle()
        {
            int layerStyleId = 0;
            return patternFileHelper != null && patternFileHelper.CommandAddNewBoxLayerStyle(ref layerStyleId, null);
        }

        /// <summary>
        /// Removes the selected layer style, and the layers of the pallet build made of it.
        /// </summary>
        public bool RemoveLayerStyle()
        {
            int layerStyleId = SelectedLayerStyleId();
            return layerStyleId != 0 && patternFileHelper.CommandRemoveLayerStyle(layerStyleId);
        }

        /// <summary>
        /// Opens the predefined layer styles that fit the box and the pallet; the one chosen
        /// becomes a new layer style, its labels turned out if asked.
        /// </summary>
        public void AddPredefinedLayerStyle()
        {
            if (patternFileHelper == null || patternFileHelper.boxPackageRow == null || patternFileHelper.palletPackageRow == null)
            {
                return;
            }
            PalletizationDataSet.PackageRow box = patternFileHelper.boxPackageRow;
            PalletizationDataSet.PackageRow pallet = patternFileHelper.palletPackageRow;
            int layerStyleId = 0;
            // The dialog tries each style as a temporary layer style of the pattern.
            tryingPredefinedLayerStyles = true;
            try
            {
                using (PredefinedLayerStyleForm form = new PredefinedLayerStyleForm(PredefinedLayerStylesFolder, patternFileHelper, resourceManager, culture))
                {
                    form.DisplayFactor = Precision.GetCurrentDisplayFactor();
                    form.SetBoxAndPalletDimensions(box.LengthX, box.WidthY, pallet.LengthX, pallet.WidthY, patternFileHelper.patternInfo.PalletOverhang,
                                                   box.OverlapTop, box.OverlapBottom, box.OverlapSides);
                    if (form.ShowDialog(this) == DialogResult.OK && form.LayerStyleCanvas != null)
                    {
                        patternFileHelper.CommandAddNewBoxLayerStyleFromCanvas(ref layerStyleId, form.LayerStyleName, form.LayerStyleCanvas);
                        if (form.PutLabelsOut)
                        {
                            FillLayerStyleList(layerStyleId);
                            view2DLayerStyleDesign.SelectAllItems();
                            view2DLayerStyleDesign.CommandSetBoxesLabelsOut();
                        }
                    }
                }
            }
            finally
            {
                tryingPredefinedLayerStyles = false;
            }
            FillLayerStyleList(layerStyleId != 0 ? layerStyleId : SelectedLayerStyleId());
        }

        private int SelectedLayerStyleId()
        {
            LayerStyle layerStyle = listBoxLayerStyles.SelectedItem as LayerStyle;
            return layerStyle == null ? 0 : layerStyle.LayerStyleIndex;
        }

        /// <summary>
        /// Lists the box layer styles and selects the one asked for, else the first.
        /// </summary>
        private void FillLayerStyleList(int layerStyleId)
        {
            LayerStyle[] layerStyles = patternFileHelper.listOfLayerStyles.Where(ls => patternFileHelper.IsBoxOrBagLayerStyle(ls)).ToArray();
            LayerStyle selected = layerStyles.FirstOrDefault(ls => ls.LayerStyleIndex == layerStyleId) ?? layerStyles.FirstOrDefault();
            loading = true;
            try
            {
                listBoxLayerStyles.BeginUpdate();
                listBoxLayerStyles.Items.Clear();
                listBoxLayerStyles.Items.AddRange(layerStyles);
                listBoxLayerStyles.EndUpdate();
            }
            finally
            {
                loading = false;
            }
            // Set outside the loading state, so that the view and the linked list follow.
            listBoxLayerStyles.SelectedItem = selected;
            if (selected == null)
            {
                ShowLayerStyle(null);
            }
        }

        private void ShowLayerStyle(LayerStyle layerStyle)
        {
            bool exists = layerStyle != null;
            shownLayerStyle = layerStyle;
            textBoxName.Text = exists ? layerStyle.LayerStyleName : string.Empty;
            textBoxName.Enabled = exists;
            toolStripButtonRemoveLayerStyle.Enabled = exists;
            changed = false;
            if (view2DContextLayerStyleDesign != null)
            {
                view2DContextLayerStyleDesign.SetLayerStyleId(exists ? layerStyle.LayerStyleIndex : 0);
                view2DContextLayerStyleDesign.InvalidateBoxes();
                view2DLayerStyleDesign.InvalidateControl();
            }
        }

        private void SaveLayerStyleName()
        {
            string name = textBoxName.Text.Trim();
            bool rename = changed && shownLayerStyle != null && name.Length > 0 && name != shownLayerStyle.LayerStyleName;
            changed = false;
            if (rename)
            {
                patternFileHelper.CommandSetLayerStyleName(shownLayerStyle.LayerStyleIndex, name);
            }
        }

        #endregion

        #region Pattern events

        private void SubscribeToPatternEvents(bool subscribe)
        {
            if (patternFileHelper == null)
            {
                return;
            }
            if (subscribe)
            {
                patternFileHelper.LayerStyleAdded += PatternFileHelper_LayerStyleListChanged;
                patternFileHelper.LayerStyleRemoved += PatternFileHelper_LayerStyleListChanged;
                patternFileHelper.LayerStyleChanged += PatternFileHelper_LayerStyleChanged;
                patternFileHelper.BoxChangedEvent += PatternFileHelper_StationChanged;
                patternFileHelper.PalletChangedEvent += PatternFileHelper_StationChanged;
                patternFileHelper.PalletOverhangChangedEvent += PatternFileHelper_StationChanged;
                patternFileHelper.BuildStationChangedEvent += PatternFileHelper_StationChanged;
                patternFileHelper.BoxLabelsOutChangedEvent += PatternFileHelper_StationChanged;
            }
            else
            {
                patternFileHelper.LayerStyleAdded -= PatternFileHelper_LayerStyleListChanged;
                patternFileHelper.LayerStyleRemoved -= PatternFileHelper_LayerStyleListChanged;
                patternFileHelper.LayerStyleChanged -= PatternFileHelper_LayerStyleChanged;
                patternFileHelper.BoxChangedEvent -= PatternFileHelper_StationChanged;
                patternFileHelper.PalletChangedEvent -= PatternFileHelper_StationChanged;
                patternFileHelper.PalletOverhangChangedEvent -= PatternFileHelper_StationChanged;
                patternFileHelper.BuildStationChangedEvent -= PatternFileHelper_StationChanged;
                patternFileHelper.BoxLabelsOutChangedEvent -= PatternFileHelper_StationChanged;
            }
        }

        /// <summary>
        /// A layer style added is shown; after a removal the first one is.
        /// </summary>
        private void PatternFileHelper_LayerStyleListChanged(object sender, LayerStyleEventArgs e)
        {
            if (!tryingPredefinedLayerStyles)
            {
                FillLayerStyleList(e.layerStyleEventType == LayerStyleEventType.Added ? e.layerStyleId : SelectedLayerStyleId());
                // The linked page fills its own list after this one, keeping its choice, which
                // this list then follows: the choice made here is made again once it has.
                int layerStyleId = SelectedLayerStyleId();
                if (IsHandleCreated)
                {
                    BeginInvoke((Action)(() => SelectLayerStyle(layerStyleId)));
                }
            }
        }

        private void SelectLayerStyle(int layerStyleId)
        {
            LayerStyle layerStyle = listBoxLayerStyles.Items.Cast<LayerStyle>().FirstOrDefault(ls => ls.LayerStyleIndex == layerStyleId);
            if (layerStyle != null && listBoxLayerStyles.SelectedItem != layerStyle)
            {
                listBoxLayerStyles.SelectedItem = layerStyle;
            }
        }

        private void PatternFileHelper_LayerStyleChanged(object sender, LayerStyleEventArgs e)
        {
            if (tryingPredefinedLayerStyles)
            {
                return;
            }
            if (e.layerStyleEventType == LayerStyleEventType.NameChanged)
            {
                FillLayerStyleList(e.layerStyleId);
            }
            else if (e.layerStyleId == SelectedLayerStyleId())
            {
                view2DContextLayerStyleDesign.InvalidateBoxes();
                view2DLayerStyleDesign.InvalidateControl();
            }
        }

        private void PatternFileHelper_StationChanged(object sender, EventArgs e)
        {
            view2DContextLayerStyleDesign.Initialize(patternFileHelper);
            view2DContextLayerStyleDesign.SetLayerStyleId(SelectedLayerStyleId());
            view2DLayerStyleDesign.InvalidateControl();
        }

        #endregion

        #region Commands of the Edit menu

        public override bool CanDelete()
        {
            return view2DContextLayerStyleDesign != null && view2DContextLayerStyleDesign.listOfBoxOnBuildStation.Any(b => b.IsSelected);
        }

        public override void OnCommandDelete()
        {
            if (view2DLayerStyleDesign != null && view2DLayerStyleDesign.CommandDeleteSelectedBoxes())
            {
                view2DLayerStyleDesign.InvalidateControl();
            }
        }

        public override bool CanSelectAll()
        {
            return SelectedLayerStyleId() != 0;
        }

        public override void OnCommandSelectAll()
        {
            if (view2DLayerStyleDesign != null && view2DLayerStyleDesign.SelectAllItems())
            {
                view2DLayerStyleDesign.InvalidateControl();
            }
        }

        #endregion

        #region Control events

        private void ListBoxLayerStyles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading)
            {
                SaveLayerStyleName();
                ShowLayerStyle(listBoxLayerStyles.SelectedItem as LayerStyle);
            }
        }

        private void TextBoxName_TextChanged(object sender, EventArgs e)
        {
            changed = true;
        }

        private void TextBoxName_Validated(object sender, EventArgs e)
        {
            SaveLayerStyleName();
        }

        private void TextBoxName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SaveLayerStyleName();
            }
        }

        private void ToolStripButtonAddLayerStyle_Click(object sender, EventArgs e)
        {
            AddLayerStyle();
        }

        private void ToolStripButtonRemoveLayerStyle_Click(object sender, EventArgs e)
        {
            RemoveLayerStyle();
        }

        private void ToolStripButtonPredefinedLayerStyle_Click(object sender, EventArgs e)
        {
            try
            {
                AddPredefinedLayerStyle();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion
    }
}
