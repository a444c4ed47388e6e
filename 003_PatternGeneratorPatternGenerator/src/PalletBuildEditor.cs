using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Meltatia.Drawing;
using PatternGenerator.PatternFileManager;
using PatternGenerator.View2DItems;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Last page of the pattern editor: the layers of the pallet build, from the pallet up. Layers
    /// are added from the pattern's layer styles and removed through the helper's layer commands;
    /// the selected layer is shown in 2D (View2DPalletBuild) and the whole build in 3D. The page
    /// also holds the pattern's maximum build height and weight, which the Options dialog bounds.
    /// </summary>
    public partial class PalletBuildEditor : CommandHandlerControl, IPatternEditorComponent
    {
        private ResourceManager resourceManager;
        private CultureInfo culture;
        private PatternFileHelper patternFileHelper;

        private View2DPalletBuild view2DPalletBuild;
        private View2DContextPalletBuild view2DContextPalletBuild;

        private bool initilizing = true;
        private bool hasChanged = false;

        public PalletBuildEditor()
        {
            InitializeComponent();

            view2DPalletBuild = new View2DPalletBuild();
            view2DPalletBuild.AttachToControl(palletBuildControl);
            view2DPalletBuild.deleteLayerHandler += new EventHandler<EventArgs>(View2DPalletBuild_DeleteLayer);
        }

        /// <summary>
        /// True while the page is being set up: layer changes made then are not counted as edits.
        /// </summary>
        public bool Initilizing
        {
            get { return initilizing; }
            set { initilizing = value; }
        }

        public override void SetGUIStrings(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;

            labelLayers.Text = resourceManager.GetString("PalletBuildEditor_Layers", culture);
            labelLayerStyle.Text = resourceManager.GetString("PlaceSequencingEditor_LayerStyle", culture);
            buttonAddLayer.Text = resourceManager.GetString("PalletBuildEditor_AddLayer", culture);
            buttonRemoveLayer.Text = resourceManager.GetString("PalletBuildEditor_RemoveLayer", culture);
            UpdateMaxBuildTextBoxes();
        }

        public void SetPatternFileHelper(PatternFileHelper patternFileHelper)
        {
            if (this.patternFileHelper != null)
            {
                this.patternFileHelper.LayerAdded -= new LayerEventHandler(PatternFileHelper_LayerAdded);
                this.patternFileHelper.LayerRemoved -= new LayerEventHandler(PatternFileHelper_LayersChanged);
                this.patternFileHelper.LayerStyleAdded -= new LayerStyleEventHandler(PatternFileHelper_LayerStylesChanged);
                this.patternFileHelper.LayerStyleRemoved -= new LayerStyleEventHandler(PatternFileHelper_LayerStylesChanged);
            }

            this.patternFileHelper = patternFileHelper;

            if (patternFileHelper == null)
            {
                return;
            }

            patternFileHelper.LayerAdded += new LayerEventHandler(PatternFileHelper_LayerAdded);
            patternFileHelper.LayerRemoved += new LayerEventHandler(PatternFileHelper_LayersChanged);
            patternFileHelper.LayerStyleAdded += new LayerStyleEventHandler(PatternFileHelper_LayerStylesChanged);
            patternFileHelper.LayerStyleRemoved += new LayerStyleEventHandler(PatternFileHelper_LayerStylesChanged);

            view2DPalletBuild.SetPatternFileHelper(patternFileHelper);
            view2DContextPalletBuild = new View2DContextPalletBuild(patternFileHelper);

            UpdateData(false);
        }

        #region IPatternEditorComponent

        /// <summary>
        /// The layer commands write the pattern as they run; saving writes the maximum build boxes
        /// and clears the change flag. Loading refills the lists, the totals and the views.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            if (patternFileHelper == null)
            {
                return;
            }
            if (bSave)
            {
                textBoxMaxBuildHeight_Validating(textBoxMaxBuildHeight, new CancelEventArgs());
                textBoxMaxBuildWeight_Validating(textBoxMaxBuildWeight, new CancelEventArgs());
                hasChanged = false;
                return;
            }

            FillLayerStyles();
            FillLayers(listBoxLayers.SelectedIndex + 1);
            UpdateMaxBuildTextBoxes();
        }

        public bool HasChanged()
        {
            return hasChanged;
        }

        /// <summary>
        /// The build needs a layer, must stay within the maximum height and weight, and each layer
        /// must use a layer style of the pattern.
        /// </summary>
        public ValidationResult ValidatePatternFileData()
        {
            ValidationResult validationResult = patternFileHelper.ValidateBuildInfo();
            if (validationResult.Valid)
            {
                validationResult = patternFileHelper.ValidateLayersAgainstLayerStyles();
            }
            return validationResult;
        }

        #endregion

        #region Layers

        /// <summary>
        /// Number (from 1, the bottom layer) of the selected layer; 0 when none is selected.
        /// </summary>
        public int SelectedLayerIndex
        {
            get { return listBoxLayers.SelectedIndex + 1; }
        }

        private void FillLayerStyles()
        {
            object selected = comboBoxLayerStyle.SelectedItem;
            comboBoxLayerStyle.Items.Clear();
            foreach (LayerStyle layerStyle in patternFileHelper.listOfLayerStyles)
            {
                comboBoxLayerStyle.Items.Add(layerStyle);
            }
            comboBoxLayerStyle.SelectedItem = (selected != null && comboBoxLayerStyle.Items.Contains(selected)) ? selected : null;
            if (comboBoxLayerStyle.SelectedIndex < 0 && comboBoxLayerStyle.Items.Count > 0)
            {
                comboBoxLayerStyle.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Lists the layers in build order, shows the totals, and selects the given layer (or the
        /// top one).
        /// </summary>
        private void FillLayers(int layerIndex)
        {
            listBoxLayers.Items.Clear();
            foreach (Layer layer in patternFileHelper.listOfLayers.OrderBy(l => l.LayerIndex))
            {
                LayerStyle layerStyle = patternFileHelper.FindLayerStyle(layer.LayerStyleIndex);
                listBoxLayers.Items.Add(String.Format(resourceManager.GetString("PalletBuildEditor_LayerNum", culture), layer.LayerIndex, (layerStyle != null) ? layerStyle.LayerStyleName : String.Empty));
            }
            if (layerIndex < 1 || layerIndex > listBoxLayers.Items.Count)
            {
                layerIndex = listBoxLayers.Items.Count;
            }
            listBoxLayers.SelectedIndex = layerIndex - 1;
            buttonRemoveLayer.Enabled = listBoxLayers.Items.Count > 0;

            labelTotalHeight.Text = resourceManager.GetString("PalletBuildEditor_TotalBuildHeight", culture) + LengthUnitName() + ": " + FormatValue(ToDisplayLength(patternFileHelper.TotalBuildHeight));
            labelTotalWeight.Text = resourceManager.GetString("PalletBuildEditor_TotalBuildWeight", culture) + WeightUnitName() + ": " + FormatValue(ToDisplayWeight(patternFileHelper.TotalBuildWeight));

            LoadSelectedLayer();
            Update3DView();
        }

        /// <summary>
        /// Shows the selected layer's style in the 2D view.
        /// </summary>
        private void LoadSelectedLayer()
        {
            if (view2DContextPalletBuild == null)
            {
                return;
            }
            Layer layer = patternFileHelper.FindLayer(SelectedLayerIndex);
            view2DContextPalletBuild.SetCurrentLayer(SelectedLayerIndex);
            view2DContextPalletBuild.SetLayerStyleId((layer != null) ? layer.LayerStyleIndex : 0);
            view2DContextPalletBuild.Invalidate();
            view2DPalletBuild.LoadContextPalletBuild(view2DContextPalletBuild, true);
            view2DPalletBuild.InvalidateControl();
        }

        private void Update3DView()
        {
            Image previous = pictureBox3DView.Image;
            pictureBox3DView.Image = (pictureBox3DView.Width > 10 && pictureBox3DView.Height > 10) ? Get3DViewImage(pictureBox3DView.Width, pictureBox3DView.Height) : null;
            if (previous != null)
            {
                previous.Dispose();
            }
        }

        /// <summary>
        /// The new layer becomes the selected one.
        /// </summary>
        private void PatternFileHelper_LayerAdded(object sender, LayerEventArgs e)
        {
            if (!initilizing)
            {
                hasChanged = true;
            }
            FillLayers(e.layerId);
        }

        private void PatternFileHelper_LayersChanged(object sender, LayerEventArgs e)
        {
            if (!initilizing)
            {
                hasChanged = true;
            }
            FillLayers(SelectedLayerIndex);
        }

        private void PatternFileHelper_LayerStylesChanged(object sender, LayerStyleEventArgs e)
        {
            FillLayerStyles();
            FillLayers(SelectedLayerIndex);
        }

        private void listBoxLayers_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadSelectedLayer();
        }

        private void pictureBox3DView_Resize(object sender, EventArgs e)
        {
            if (patternFileHelper != null)
            {
                Update3DView();
            }
        }

        /// <summary>
        /// Puts a layer of the chosen layer style on top of the build. A layer that would pass the
        /// maximum build is refused with the helper's message.
        /// </summary>
        private void buttonAddLayer_Click(object sender, EventArgs e)
        {
            LayerStyle layerStyle = comboBoxLayerStyle.SelectedItem as LayerStyle;
            if (patternFileHelper == null || layerStyle == null)
            {
                return;
            }
            try
            {
                int newLayerIndex = 0;
                patternFileHelper.CommandAddLayer(layerStyle.LayerStyleIndex, ref newLayerIndex);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void buttonRemoveLayer_Click(object sender, EventArgs e)
        {
            if (patternFileHelper != null && SelectedLayerIndex > 0)
            {
                patternFileHelper.CommandRemoveLayer(SelectedLayerIndex);
            }
        }

        private void View2DPalletBuild_DeleteLayer(object sender, EventArgs e)
        {
            buttonRemoveLayer_Click(sender, e);
        }

        #endregion

        #region Maximum build

        /// <summary>
        /// Shows the pattern's maximum build height and weight in the project's units.
        /// </summary>
        public void UpdateMaxBuildTextBoxes()
        {
            if (resourceManager == null)
            {
                return;
            }
            labelMaxBuildHeight.Text = resourceManager.GetString("PalletBuildEditor_MaximumBuildHeight", culture) + LengthUnitName() + ":";
            labelMaxBuildWeight.Text = resourceManager.GetString("PalletBuildEditor_MaximumBuildWeight", culture) + WeightUnitName() + ":";
            if (patternFileHelper != null && patternFileHelper.patternInfo != null)
            {
                textBoxMaxBuildHeight.Text = FormatValue(ToDisplayLength(patternFileHelper.patternInfo.MaxBuildHeight));
                textBoxMaxBuildWeight.Text = FormatValue(ToDisplayWeight(patternFileHelper.patternInfo.MaxBuildWeight));
            }
        }

        private void textBoxMaxBuildHeight_Validating(object sender, CancelEventArgs e)
        {
            if (patternFileHelper == null || patternFileHelper.patternInfo == null)
            {
                return;
            }
            PatternInfo info = patternFileHelper.patternInfo;
            double limit = (patternFileManager != null) ? patternFileManager.ProjectConfig.MaxBuildHeight : double.MaxValue;
            e.Cancel = !TakeMaximum(textBoxMaxBuildHeight, "PalletBuildEditor_MsgMaxBuildHeightFloat", "PalletBuildEditor_MsgMaxBuildHeightMinMax",
                limit, FromDisplayLength, ToDisplayLength, info.MaxBuildHeight, value => info.MaxBuildHeight = value);
        }

        private void textBoxMaxBuildWeight_Validating(object sender, CancelEventArgs e)
        {
            if (patternFileHelper == null || patternFileHelper.patternInfo == null)
            {
                return;
            }
            PatternInfo info = patternFileHelper.patternInfo;
            double limit = (patternFileManager != null) ? patternFileManager.ProjectConfig.MaxBuildWeight : double.MaxValue;
            e.Cancel = !TakeMaximum(textBoxMaxBuildWeight, "PalletBuildEditor_MsgMaxBuildWeightFloat", "PalletBuildEditor_MsgMaxBuildWeightMinMax",
                limit, FromDisplayWeight, ToDisplayWeight, info.MaxBuildWeight, value => info.MaxBuildWeight = value);
        }

        /// <summary>
        /// A new maximum must be a number from 0 (no limit) up to the maximum set in the Options.
        /// A refused value is told with its message, and false is returned.
        /// </summary>
        private bool TakeMaximum(TextBox textBox, string notANumberKey, string outOfRangeKey, double limit,
            Func<double, double> fromDisplay, Func<double, double> toDisplay, double current, Action<double> store)
        {
            double value;
            if (!double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                MessageBox.Show(resourceManager.GetString(notANumberKey, culture), Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            value = fromDisplay(value);
            if (value < 0 || value > limit + 0.001)
            {
                MessageBox.Show(String.Format(resourceManager.GetString(outOfRangeKey, culture), 0, FormatValue(toDisplay(limit))), Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            if (current != value)
            {
                store(value);
                hasChanged = true;
                patternFileHelper.NotifyPatternChanged();
            }
            return true;
        }

        private bool InchUnits()
        {
            return patternFileManager != null && patternFileManager.ProjectConfig.Units != null
                && patternFileManager.ProjectConfig.Units.ContainsKey(Globals.Quantity.Dimensions)
                && patternFileManager.ProjectConfig.Units[Globals.Quantity.Dimensions] == Globals.Unit.Inch;
        }

        private bool PoundUnits()
        {
            return patternFileManager != null && patternFileManager.ProjectConfig.Units != null
                && patternFileManager.ProjectConfig.Units.ContainsKey(Globals.Quantity.Weight)
                && patternFileManager.ProjectConfig.Units[Globals.Quantity.Weight] == Globals.Unit.Pound;
        }

        private string LengthUnitName()
        {
            return resourceManager.GetString(InchUnits() ? "PatternGenerator_Inch" : "PatternGenerator_Millimeter", culture);
        }

        private string WeightUnitName()
        {
            return resourceManager.GetString(PoundUnits() ? "PatternGenerator_Pound" : "PatternGenerator_Kilogram", culture);
        }

        private double ToDisplayLength(double millimeters)
        {
            return InchUnits() ? millimeters * Globals.MillimeterToInch : millimeters;
        }

        private double FromDisplayLength(double value)
        {
            return InchUnits() ? value / Globals.MillimeterToInch : value;
        }

        private double ToDisplayWeight(double kilograms)
        {
            return PoundUnits() ? kilograms * Globals.KilogramToPound : kilograms;
        }

        private double FromDisplayWeight(double value)
        {
            return PoundUnits() ? value / Globals.KilogramToPound : value;
        }

        private static string FormatValue(double value)
        {
            return Math.Round(value, 3).ToString(CultureInfo.CurrentCulture);
        }

        #endregion

        #region Images

        /// <summary>
        /// Writes one image per box or bag layer style, "&lt;basePath&gt;_LS&lt;n&gt;.png".
        /// </summary>
        public void SaveLayerStylesImages(string basePath, int width, int height)
        {
            using (LayerStyleBitmapFactory layerStyleBitmapFactory = new LayerStyleBitmapFactory())
            {
                layerStyleBitmapFactory.Initialize(patternFileHelper);
                layerStyleBitmapFactory.SavePatternImages(basePath, width, height);
            }
        }

        /// <summary>
        /// Draws the build in 3D: the layers from the bottom up, each as its packages (the pallet,
        /// a slip sheet, or the boxes of the layer style at their places on the pallet), seen
        /// from above and in front of the pallet's first corner. A layer style's package that is
        /// not in the project any more is left out.
        /// </summary>
        public Bitmap Get3DViewImage(int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                if (patternFileHelper == null || patternFileHelper.palletPackageRow == null)
                {
                    return bitmap;
                }

                // World: x along the pallet length, y up, z along the pallet width (depth).
                double palletLength = patternFileHelper.palletPackageRow.LengthX;
                double palletWidth = patternFileHelper.palletPackageRow.WidthY;
                double buildHeight = Math.Max(patternFileHelper.TotalBuildHeight, patternFileHelper.palletPackageRow.HeightZ);
                double size = Math.Max(Math.Max(palletLength, palletWidth), buildHeight);

                Camera camera = new Camera();
                double distance = size * 2.5;
                camera.Location = new Point3d(palletLength / 2 - size * 0.6, buildHeight + size * 0.9, -distance);
                camera.FocalLength = Math.Min(width, height) * 0.75 * (distance + palletWidth / 2) / (size * 1.6);
                // The middle of the build lands in the middle of the image.
                camera.ScreenCenter = new PointF(0, 0);
                PointF middle = camera.GetProjection(new Point3d[] { new Point3d(palletLength / 2, buildHeight / 2, palletWidth / 2) })[0];
                camera.ScreenCenter = new PointF(width / 2f - middle.X, height / 2f - middle.Y);
                Point3d cameraLocation = camera.Location;

                double elevation = 0;
                foreach (Layer layer in patternFileHelper.listOfLayers.OrderBy(l => l.LayerIndex))
                {
                    LayerStyle layerStyle = patternFileHelper.FindLayerStyle(layer.LayerStyleIndex);
                    double layerHeight = 0;
                    double layerWeight = 0;
                    patternFileHelper.GetLayerHeightAndWeight(layer.LayerIndex, ref layerHeight, ref layerWeight);
                    PalletizationDataSet.PackageRow package = (layerStyle != null) ? patternFileHelper.PalletizationDataSet.Package.FindByPackageID(layerStyle.PackageIndex) : null;
                    if (package != null)
                    {
                        if (patternFileHelper.IsBoxOrBagLayerStyle(layerStyle))
                        {
                            // Far boxes first, so that the near ones are drawn over them.
                            foreach (LayerStyleCanvasPackage canvasPackage in layerStyle.Canvas.ListOfPackages.OrderByDescending(p => p.Y).ThenBy(p => p.X))
                            {
                                bool turned = ((int)canvasPackage.Orientation % 180) == 90;
                                double lengthAlongX = turned ? package.WidthY : package.LengthX;
                                double lengthAlongZ = turned ? package.LengthX : package.WidthY;
                                RoundedCuboid box = new RoundedCuboid(lengthAlongX, package.HeightZ, lengthAlongZ, canvasPackage.TopOverlap, canvasPackage.BottomOverlap, canvasPackage.SidesOverlap, canvasPackage.Orientation);
                                DrawAt(graphics, camera, cameraLocation, box, canvasPackage.X - lengthAlongX / 2, elevation, canvasPackage.Y - lengthAlongZ / 2);
                            }
                        }
                        else
                        {
                            // The pallet and the slip sheets cover the pallet from its corner.
                            RoundedCuboid sheet = new RoundedCuboid(package.LengthX, Math.Max(package.HeightZ, 1), package.WidthY);
                            sheet.FaceColorArray = Enumerable.Repeat(patternFileHelper.IsSlipSheetLayerStyle(layerStyle) ? Color.FromArgb(225, 225, 210) : Color.FromArgb(170, 140, 100), 12).ToArray();
                            DrawAt(graphics, camera, cameraLocation, sheet, 0, elevation, 0);
                        }
                    }
                    elevation += layerHeight;
                }
            }
            return bitmap;
        }

        /// <summary>
        /// A cuboid is built at the origin; moving the camera the other way draws it at (x, y, z).
        /// </summary>
        private static void DrawAt(Graphics graphics, Camera camera, Point3d cameraLocation, RoundedCuboid cuboid, double x, double y, double z)
        {
            cuboid.DrawingLine = true;
            camera.Location = new Point3d(cameraLocation.x - x, cameraLocation.y - y, cameraLocation.z - z);
            cuboid.Draw(graphics, camera);
            camera.Location = cameraLocation;
        }

        #endregion
    }
}
