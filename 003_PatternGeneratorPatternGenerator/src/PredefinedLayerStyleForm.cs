/*
 * Lets the user pick a predefined pallet layer style and turns the pick into a LayerStyleCanvas of
 * box positions. At construction, each XML file in a folder that passes the folder's XSD and has a
 * PNG with the same name is deserialized into an XmlSegmentedLayerStyle and listed with its
 * picture. Loading the form, and every edit of the gap, count or Show All controls, re-runs
 * FilterPredefinedList. Unless Show All is checked, it builds a canvas for each style and drops
 * those that fit the pallet neither as given nor turned 90 degrees. On close, FormClosing rebuilds
 * the chosen style's canvas and scales its spacing by overlap usage percentages when it is too
 * large. SetBoxAndPalletDimensions should be called before the form loads, since the filter
 * compares every canvas with those sizes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using System.Windows;

using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Holds the loaded list as both a snapshot of all items and the visible ListView, plus the box
    /// and pallet sizes and overlaps set by the caller. It also holds the results LayerStyleName
    /// and LayerStyleCanvas, which FormClosing fills from the selected item.
    /// </summary>
    public class PredefinedLayerStyleForm : Form
    {
        /// <summary>
        /// Name of the selected layer style
        /// </summary>
        public string LayerStyleName { get { return this.layerStyleName; } }

        /// <summary>
        /// Canvas built from the selected layer style
        /// </summary>
        public LayerStyleCanvas LayerStyleCanvas { get { return this.layerStyleCanvas; } }

        /// <summary>
        /// Read straight from the checkbox; nothing in this form reads it in any canvas
        /// calculation.
        /// </summary>
        public bool PutLabelsOut { get { return this.checkBoxLabelsOut.Checked; } }

        /// <summary>
        /// Determine if a layer style could be positioned at 90 degrees if its fits in the pallet's size after optimization
        /// </summary>
        public bool ForceRotate { get { return this._ForceRotate; } set { this._ForceRotate = value; } }

        /// <summary>
        /// When checked, FilterPredefinedList lists every loaded style without the fit and box
        /// count checks.
        /// </summary>
        public bool ShowAllPredefinedLayerStyle { get { return this.checkBoxShowAll.Checked; } }

        /// <summary>
        /// Counts the items currently shown, so after filtering it is the number that passed, not
        /// the number loaded.
        /// </summary>
        public int PredefinedLayerStyleCount { get { return this.layerStylesListView.Items.Count; } }

        /// <summary>
        /// A factor to apply to back to native Box Dimension to UI Display Unit and return back to calc 
        /// </summary>
        public double DisplayFactor = 1.0;

        #region PlaceHolder

        private bool _ForceRotate = false;
        /// <summary>
        /// Set by FilterPredefinedList for each style it tests, cleared again by the Load handler,
        /// and set for the caller by FormClosing from the selected item's PatternName.
        /// </summary>
        private string layerStyleName = String.Empty;
        /// <summary>
        /// Stays null when the form closes with nothing selected, because the Load handler clears
        /// it and only FormClosing with a selection sets it again.
        /// </summary>
        private LayerStyleCanvas layerStyleCanvas = null;

        /// <summary>
        /// Overlap amounts copied in SetBoxAndPalletDimensions. CreateCanvaFromSegmented uses
        /// SidesOverlap along X and the smaller of TopOverlap and BottomOverlap along Y.
        /// </summary>
        private double TopOverlap = 0;
        private double BottomOverlap = 0;
        private double SidesOverlap = 0;
        /// <summary>
        /// Word appended to the item count label; replaced by the localized string in
        /// SetGUIStrings.
        /// </summary>
        private string StrItems = "items";

        private System.Resources.ResourceManager resources;
        private System.Globalization.CultureInfo culture;

        /// <summary>
        /// Every item loaded from the folder, in the descending name order set during loading.
        /// FilterPredefinedList refills the ListView from this array before removing items, so a
        /// style hidden once can come back when the inputs change.
        /// </summary>
        private ListViewItem[] UnFilteredlayerStylesListView;
        private ListView.ListViewItemCollection FilteredlayerStylesListView;

        /// <summary>
        /// Box footprint in native units. CreateCanvaFromSegmented swaps its two sides for segments
        /// turned 90 or 270 degrees.
        /// </summary>
        private double boxLength;
        private double boxWidth;
        /// <summary>
        /// Pallet sides already grown by the overhang on both sides and passed through
        /// Precision.Round with 2 digits.
        /// </summary>
        private double palletLx;
        private double palletLy;
        /// <summary>
        /// Raw overhang, kept so that centering can move its target back by one overhang.
        /// </summary>
        private double palletOverhang;

        /// <summary>
        /// Used to add a temporary layer style from a canvas, check it against the overhang and
        /// remove it again.
        /// </summary>
        private PatternFileHelper patternFileHelper;

        #endregion //Place Holder

        /// <summary>
        /// The image list is created before loading because LoadLayerStylesFromFolder clears and
        /// fills LargeImageList, and each item's ImageIndex points into it. Every preview is shown
        /// at 255 by 255.
        /// </summary>
        public PredefinedLayerStyleForm(string folder, PatternFileHelper patternFileHelper, ResourceManager resources, CultureInfo culture)
        {
            InitializeComponent();

            this.SetGUIStrings(resources, culture);

            layerStylesListView.LargeImageList = new ImageList();
            layerStylesListView.LargeImageList.ImageSize = new System.Drawing.Size(255, 255);

            this.patternFileHelper = patternFileHelper;
            // Loading happens only here; later refreshes only re-filter the loaded items, so files
            // added to the folder afterwards appear only in a newly created form.
            this.LoadLayerStylesFromFolder(folder);
        }

        /// <summary>
        /// Allow to change the language without reopening the form
        /// </summary>
        public void SetGUIStrings(System.Resources.ResourceManager resources, System.Globalization.CultureInfo culture)
        {
            this.resources = resources;
            this.culture = culture;

            this.Text = resources.GetString("LayerDesignEditor_SelectPredefinedLayerStyle", culture);
            this.checkBoxLabelsOut.Text = resources.GetString("View2DStrings_SetLabelsOut2", culture);

            this.labelGapX.Text = resources.GetString("NortaZaStrings_GapX", culture);
            this.labelGapY.Text = resources.GetString("NortaZaStrings_GapY", culture);
            this.okButton.Text = resources.GetString("PatternGenerator_OK", culture);
            this.cancelButton.Text = resources.GetString("PatternGenerator_Cancel", culture);
            this.checkBoxShowAll.Text = resources.GetString("NortaZaStrings_ShowAll", culture);
            // The count label uses this word the next time FilterPredefinedList writes the count.
            this.StrItems = resources.GetString("NortaZaStrings_Items", culture);

            // This later lookup sets the OK button text again, replacing the value from the lookup
            // above.
            this.okButton.Text = resources.GetString("NortaZaStrings_LabelButtonOK", culture);
        }

        /// <summary>
        /// Stores the box and pallet sizes that every canvas is built and checked against. Each
        /// pallet side grows by the overhang on both ends: a 1200 by 1000 pallet with an overhang
        /// of 50 becomes 1300 by 1100. With the default zero pallet sizes and real box sizes, the
        /// filter rejects every style, because any canvas is larger than a zero pallet.
        /// </summary>
        public void SetBoxAndPalletDimensions(double boxLength, double boxWidth,
            double palletLx, double palletLy, double palletOverhang,
            double TopOverlap, double BottomOverlap, double SidesOverlap)
        {
            this.boxLength = boxLength;
            this.boxWidth = boxWidth;

            this.palletOverhang = palletOverhang;
            // The parameter is reassigned here, so only the grown value reaches the field.
            palletLx = palletLx + 2.0 * palletOverhang;
            palletLy = palletLy + 2.0 * palletOverhang;
            // Canvas extents go through the same Precision.Round(..., 2) call, so both sides of
            // the fit comparisons get equal rounding.
            this.palletLx = Precision.Round(palletLx, 2);
            this.palletLy = Precision.Round(palletLy, 2);

            this.TopOverlap = TopOverlap;
            this.BottomOverlap = BottomOverlap;
            this.SidesOverlap = SidesOverlap;
        }

        /// <summary>
        /// Also run by the gap, max count and Show All change handlers, so each edit rebuilds the
        /// list.
        /// </summary>
        private void PredefinedLayerStyleForm_Load(object sender, EventArgs e)
        {
            // The Filter Will Also do the loading of the LayerStyles
            // It Should also Select a Default
            this.FilterPredefinedList();

            // FilterPredefinedList leaves the canvas and name of the last style it tested in these
            // fields. Clearing them means nothing counts as chosen until FormClosing builds the
            // canvas for the selected item.
            layerStyleCanvas = null;
            layerStyleName = String.Empty;
        }

        /// <summary>
        /// Fills the ListView once from the top level of the folder. A style is listed only if its
        /// XML validates against PalletPatternDefinition.xsd in the same folder with no messages
        /// and a PNG with the same base name exists. The PNG becomes its preview and the
        /// deserialized XmlSegmentedLayerStyle becomes its Tag.
        /// </summary>
        private void LoadLayerStylesFromFolder(string folder)
        {
            DirectoryInfo directory = new DirectoryInfo(folder);
            FileInfo[] infos = null;
            FileInfo[] imageInfos = null;

            try
            {
                layerStylesListView.LargeImageList.Images.Clear();
                infos = directory.GetFiles("*.xml", SearchOption.TopDirectoryOnly);
                imageInfos = directory.GetFiles("*.png", SearchOption.TopDirectoryOnly);
                // The schema is looked up inside the scanned folder itself, joined with a
                // backslash.
                string xsdpath = folder + @"\PalletPatternDefinition.xsd";

                // Counts only the images actually added, so ImageIndex stays aligned with
                // LargeImageList even when files are skipped.
                int image = 0;
                for (int i = 0, count = infos.Length; i < count; i++)
                {
                    FileInfo fi = infos[i];
                    if (infos.Count() < 1)
                    {
                        return;
                    }
                    // Any failure while validating, reading the image or deserializing skips only
                    // this file, and the loop goes on with the next one.
                    try
                    {
                        // ValidateXmlFile returns a collection of validation messages, and only an
                        // empty result lets the file through.
                        var results = XmlSerializerTool.ValidateXmlFile(fi.FullName, xsdpath);

                        if (results.Count() == 0)
                        {
                            // Base names are compared with ordinary string equality, so they must
                            // match exactly, including case; if several PNGs match, the first is
                            // used.
                            var fileImages = imageInfos.Where(im => Path.GetFileNameWithoutExtension(im.FullName) == Path.GetFileNameWithoutExtension(fi.FullName));

                            if (fileImages.Count() > 0)
                            {
                                Image image255 = Image.FromFile(fileImages.ElementAt(0).FullName);

                                XmlSegmentedLayerStyle item1 = new XmlSegmentedLayerStyle();
                                object item1o = item1;
                                // The deserializer fills the object through a ref object
                                // parameter, so the result is cast back afterwards.
                                XmlSerializerTool.DeserializeXmlFileToObject(fi.FullName, ref item1o);
                                item1 = (XmlSegmentedLayerStyle)item1o;

                                // Turns missing strings and a missing segment list into empty
                                // values. This gives the case-insensitive flag comparisons and the
                                // segment loops later on an instance to work on.
                                item1.AllocateMissing();

                                ListViewItem item = layerStylesListView.Items.Add(Path.GetFileNameWithoutExtension(fi.FullName));
                                // The image is added right after its item so both lists grow
                                // together, and the item takes the running counter as its index.
                                layerStylesListView.LargeImageList.Images.Add(image255);
                                item.Tag = item1;
                                item.ImageIndex = image++;
                            }
                        }
                    }
                    catch (Exception ex0)
                    {
                    }
                }

                // Setting Sorting makes the ListView order the items by text, highest first,
                // before the order is captured in the snapshot.
                layerStylesListView.Sorting = SortOrder.Descending;
                // FilterPredefinedList restores from this snapshot; the shown code adds items to
                // the ListView only here and from this array.
                this.UnFilteredlayerStylesListView = layerStylesListView.Items.OfType<ListViewItem>().ToArray();
            }
            catch (Exception ex)
            {
                // A failure outside the per-file handling, such as a missing folder, is shown in a
                // message box with its stack trace and leaves whatever items were already added.
                System.Windows.Forms.MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Lays out every box of a segmented style and returns them all as one canvas. Each segment
        /// becomes a grid of NumRows by NumCols boxes starting at the origin, spaced by gap minus
        /// overlap, optionally spread, then moved by an offset chosen from its SegmentAlignment and
        /// extend flags. The segments are merged, optionally centered on the pallet, and their
        /// overall bounds become the canvas size and center. OverlapUsagePercentX and
        /// OverlapUsagePercentY scale the gap-minus-overlap spacing: 0 keeps it and 1 removes it.
        /// </summary>
        private LayerStyleCanvas CreateCanvaFromSegmented(XmlSegmentedLayerStyle xmlSegmentedLayerStyle, double boxLength, double boxWidth,
                                double palletLx, double palletLy,
                                double boxAirGapX, double boxAirGapY,
                                double TopOverlap, double BottomOverlap, double SidesOverlap,
                                bool InverseSegmentRowAndColumn = false,
                                bool OptimizeOverlapToPalletSize = false,
                                double OverlapUsagePercentX = 0, double OverlapUsagePercentY = 0)
        {

            // Half the box footprint along the layer's X and Y axes, swapped for each segment
            // according to its rotation.
            double halfBoxLenght = 0;
            double halfBoxWidth = 0;

            double thisSegmentX = 0;
            double thisSegmentY = 0;
            double thisXSegmentCenter = 0;
            double thisYSegmentCenter = 0;
            double thisX_Segment_Height = 0;
            double thisY_Segment_Height = 0;

            LayerStyleCanvas layerStyleCanvas = new LayerStyleCanvas();

            layerStyleCanvas.ListOfPackages = new List<LayerStyleCanvasPackage>();
            // Boxes are kept per segment so that the next segment can measure the bounds of the
            // previous one.
            List<List<LayerStyleCanvasPackage>> arrangements = new List<List<LayerStyleCanvasPackage>>();

            // segments gap values
            double segmentXGapValue = 0;
            double segmentYGapValue = 0;

            double segmentXGapValueTemp = 0;
            double segmentYGapValueTemp = 0;

            bool centered = false;
            // Only the text True, in any case, turns centering on; any other text leaves it off.
            if (xmlSegmentedLayerStyle.Centered.Equals("True", StringComparison.InvariantCultureIgnoreCase))
            {
                centered = true;
            }
            else
            {
                centered = false;
            }

            bool extendInPositive, extendInNegative, SpreadtoSegment;
            extendInPositive = extendInNegative = SpreadtoSegment = false;

            // Bounds of the current and previous segment. The previous ones stay 0 while the first
            // segment is laid out.
            double intersegmentx, intersegmenty, prevXSegmentCenter, prevYSegmentCenter, prevXSegmentWidth, prevYSegmentWidth;
            double min_lrpixels, min_tbpixels, max_lrpixels, max_tbpixels;
            min_lrpixels = min_tbpixels = max_lrpixels = max_tbpixels = 0;
            prevXSegmentCenter = prevYSegmentCenter = prevXSegmentWidth = prevYSegmentWidth = 0;
            intersegmentx = intersegmenty = 0;

            // Set at the end of each pass, and null while the first segment is laid out.
            List<LayerStyleCanvasPackage> prev_theseArrangements = null;

            string layerStyleName = xmlSegmentedLayerStyle.PatternName;


            // Segments are handled in list order, and an offset can depend on the segment before,
            // so reordering the Segment elements in the XML changes the layout.
            foreach (var segment in xmlSegmentedLayerStyle.listOfSegments)
            {
                List<LayerStyleCanvasPackage> theseArrangements = new List<LayerStyleCanvasPackage>();

                // The originals are saved because the segment object is the one held in the
                // ListView item's Tag, and the swap below edits it in place. They are written back
                // at the end of the pass.
                int OriginalNumRow = segment.NumRows;
                int OriginalNumCol = segment.NumCols;
                double OriginalbaseRotation = segment.BaseRotation;

                if (InverseSegmentRowAndColumn)
                {
                    // The swap turns an R by C grid into C by R for this build only.
                    segment.NumCols = OriginalNumRow;
                    segment.NumRows = OriginalNumCol;
                }

                /// COMPUTE THE Xn and Yn position of First Layer
                // The First Column or Row Start at 0 + U 
                // 
                if (segment.BaseRotation == 90 || segment.BaseRotation == 270)
                {
                    // A box turned 90 or 270 degrees takes boxWidth along X and boxLength along Y.
                    // For example, a 400 by 300 box at 90 degrees gives halves of 150 along X and
                    // 200 along Y.
                    halfBoxLenght = boxWidth / 2;
                    halfBoxWidth = boxLength / 2;
                }
                else
                {
                    halfBoxLenght = boxLength / 2;
                    halfBoxWidth = boxWidth / 2;
                }

                // Positive gaps in both directions switch overlaps off. The parameters themselves
                // are cleared, so this also holds for every later segment of the same call.
                if (boxAirGapY > 0 && boxAirGapX > 0)
                {
                    TopOverlap = 0;
                    BottomOverlap = 0;
                    SidesOverlap = 0;
                }

                // FilterPredefinedList and FormClosing read the Gap X box into boxAirGapY, so the
                // Gap X entry ends up here as temp_gax and sets the spacing along X.
                double temp_gax = boxAirGapY;
                double temp_gay = boxAirGapX;
                // The LayerStyleCanvas Does use this mean
                // I use it as a swap for the Xn and Yn position of Box
                // boxAirGapY translate to Xn
                // boxAirGapX translate to Yn

                
                //The below terms need some explanation.
                //u direction  is the direction along the length of the pallet
                //v direction is the direction along the width of the pallet
                //
                // thisSegmentX, thisSegmentY are distance between the center of boxes(in 2 directions).
                // They are calculated from the passed overlaps (SidesOverlap and )
                // which are the the factors passed by the GUI. 
                // boxAirGapX, boxAirGapY are the air gap between the boxes within entire layer.

                if (Double.IsInfinity(OverlapUsagePercentY))
                {
                    // An infinite percentage would push the spacing to infinity or NaN, so it is
                    // treated as no reduction.
                    OverlapUsagePercentY = 0;
                }
                if (Double.IsInfinity(OverlapUsagePercentX))
                {
                    OverlapUsagePercentX = 0;
                }

                //For 90 or 270 degree orientations the u direction passes along width of box and
                // v along the lenght
                if (segment.BaseRotation == 90 || segment.BaseRotation == 270)
                {
                    double uphysicaloverlap = 0, vphysicaloverlap = 0;

                    // The smaller of the top and bottom overlaps is used along Y: with 5 on top
                    // and 3 at the bottom, 3 is taken.
                    if (TopOverlap > BottomOverlap)
                    {
                        vphysicaloverlap = BottomOverlap;
                    }
                    else
                    {
                        vphysicaloverlap = TopOverlap;
                    }
                    uphysicaloverlap = SidesOverlap;


                    // Spacing between neighbouring box centers beyond one box is the gap less the
                    // overlap, so an overlap larger than the gap gives a negative spacing and
                    // overlapping boxes. For example, a gap of 10 with a side overlap of 4 gives
                    // 6.
                    thisSegmentX = ((temp_gax - uphysicaloverlap));
                    thisSegmentY = ((temp_gay - vphysicaloverlap));

                    // Apply Overlap Optimization

                    thisSegmentX -= (thisSegmentX * OverlapUsagePercentX);
                    // The usage percentage removes that share of the spacing: 6 at 0.5 becomes 3,
                    // and at 1.0 it becomes 0.
                    thisSegmentY -= (thisSegmentY * OverlapUsagePercentY);

                }
                //Except for 90 or 270 the u direction passes along length of box and
                // v along the width
                else
                {
                    // Same spacing rule as the rotated branch; rotation already enters through the
                    // half sizes above.
                    double uphysicaloverlap = 0, vphysicaloverlap = 0;

                    if (TopOverlap > BottomOverlap)
                    {
                        vphysicaloverlap = BottomOverlap;
                    }
                    else
                    {
                        vphysicaloverlap = TopOverlap;
                    }

                    uphysicaloverlap = SidesOverlap;



                    thisSegmentX = ((temp_gax - uphysicaloverlap));
                    thisSegmentY = ((temp_gay - vphysicaloverlap));

                    thisSegmentX -= (thisSegmentX * OverlapUsagePercentX);
                    thisSegmentY -= (thisSegmentY * OverlapUsagePercentY);
                }//end if


                // ExtendSegmentInY decides whether the offset below moves the segment along Y or
                // along X. ExtendInNegative then decides whether it goes past the segment's lower
                // or left edge, or past its upper or right edge.
                if (segment.ExtendSegmentInY.Equals("True", StringComparison.InvariantCultureIgnoreCase))
                {
                    extendInPositive = true;
                }
                else
                {
                    extendInPositive = false;
                }

                if (segment.ExtendInNegative.Equals("True", StringComparison.InvariantCultureIgnoreCase))
                {
                    extendInNegative = true;
                }
                else
                {
                    extendInNegative = false;
                }

                // SpreadtoSegment asks for extra spacing across the columns when extending in Y,
                // or across the rows when extending in X, sized from the segment's own bounds.
                if (segment.SpreadtoSegment.Equals("True", StringComparison.InvariantCultureIgnoreCase))
                {
                    SpreadtoSegment = true;
                }
                else
                {
                    SpreadtoSegment = false;
                }

                // Box centers start half a box in from the origin and step by one box plus the
                // spacing. For example, a halfBoxLenght of 200 and a spacing of 10 give X centers
                // of 200, 610 and 1020 for three columns.
                for (int i = 0; i < segment.NumRows; i++)
                {
                    for (int j = 0; j < segment.NumCols; j++)
                    {

                        // Packages also carry the gaps, swapped back for rotated boxes, and the
                        // overlap values in force for this call.
                        theseArrangements.Add(new LayerStyleCanvasPackage(
                            0 + (halfBoxLenght) + (halfBoxLenght * 2 * j) + thisSegmentX * j,
                            0 + (halfBoxWidth) + (halfBoxWidth * 2 * i) + thisSegmentY * i, segment.BaseRotation,
                            segment.BaseRotation == 90 || segment.BaseRotation == 270 ? temp_gay : temp_gax,
                            segment.BaseRotation == 90 || segment.BaseRotation == 270 ? temp_gax : temp_gay,
                            TopOverlap,
                            BottomOverlap,
                            SidesOverlap));
                    }
                }

                /// COMPUTE NEXT SEGMENT POSITION OFFSET 
                /// 

                List<Rectangular> _theseBoxs = new List<Rectangular>();

                // Bounds are measured on the unshifted grid, so the edges below are relative to
                // the origin, not to the final position.
                foreach (var p in theseArrangements)
                    _theseBoxs.Add(new Rectangular(boxLength, boxWidth, p.X, p.Y, 0, (int)p.Orientation));

                // Returns a center and two sizes through its ref arguments, and the code below
                // uses center plus or minus half the size as the segment's edges.
                Calcul.FindRectangularSurroundingItems(_theseBoxs, ref thisXSegmentCenter, ref thisYSegmentCenter, ref thisX_Segment_Height, ref thisY_Segment_Height);


                // The previous segment is measured after its offsets were applied, so its center
                // is its final position.
                if (prev_theseArrangements != null)
                {
                    List<Rectangular> _prev_theseBoxs = new List<Rectangular>();

                    foreach (var p in prev_theseArrangements)
                        _prev_theseBoxs.Add(new Rectangular(boxLength, boxWidth, p.X, p.Y, 0, (int)p.Orientation));

                    Calcul.FindRectangularSurroundingItems(_prev_theseBoxs, ref prevXSegmentCenter, ref prevYSegmentCenter, ref prevXSegmentWidth, ref prevYSegmentWidth);
                }

                // For example, a center of 615 with a width of 1230 gives edges at 0 and 1230.
                max_lrpixels = thisXSegmentCenter + thisX_Segment_Height / 2;
                min_lrpixels = thisXSegmentCenter - thisX_Segment_Height / 2;

                max_tbpixels = thisYSegmentCenter + thisY_Segment_Height / 2;
                min_tbpixels = thisYSegmentCenter - thisY_Segment_Height / 2;

                // Reset for each segment, so the gap checks below compare against zero; the spread
                // values are set only later, inside the SpreadtoSegment blocks.
                intersegmentx = 0;
                intersegmenty = 0;
                segmentXGapValue = 0;
                segmentYGapValue = 0;
                // PalletMinimum keeps the segment at 0 on the other axis and places it past its
                // own bounds on the extend axis.
                if (segment.SegmentAlignment == (int)SegmentAlignment.PalletMinimum) //(0)
                {
                    // All layers are aligned to along the base pallet minimum x and y 
                    if (extendInPositive)
                    {
                        if (extendInNegative)
                        {
                            intersegmentx = 0;
                            // With a lower edge of 0 and a halfBoxWidth of 150, the offset is -150
                            // less the gap, so the first row's center moves from 150 to minus the
                            // gap.
                            intersegmenty = min_tbpixels - halfBoxWidth;

                            // segmentYGapValue is still zero here, so this subtracts boxAirGapY
                            // when it is zero or more, and zero when it is negative. The same
                            // holds for every gap check in the branches below.
                            if (segmentYGapValue > boxAirGapY)
                            {
                                intersegmenty = intersegmenty - segmentYGapValue;
                            }
                            else
                            {
                                intersegmenty = intersegmenty - boxAirGapY;
                            }
                        }
                        else
                        {
                            intersegmentx = 0;
                            // With an upper edge of 900 and a halfBoxWidth of 150, the first row's
                            // center moves from 150 to 900 plus the gap.
                            intersegmenty = max_tbpixels - halfBoxWidth;

                            if (segmentYGapValue > boxAirGapY)
                            {
                                intersegmenty = intersegmenty + segmentYGapValue;
                            }
                            else
                            {
                                intersegmenty = intersegmenty + boxAirGapY;
                            }
                        }

                        if (SpreadtoSegment)
                        {
                            // The spread width is the bounding width less one box: three 400
                            // columns spaced by 10 span 1220, and 1220 - 400 gives 820.
                            double differenceX = thisX_Segment_Height - halfBoxLenght * 2;

                            if (differenceX > 0 && segment.NumCols > 1)
                            {
                                // The width is shared over the gaps between columns: 820 over 2
                                // gives 410, and the step is never less than boxAirGapX. The
                                // NumCols check above keeps this from dividing by zero.
                                segmentXGapValue = differenceX / (segment.NumCols - 1);

                                if (segmentXGapValue < boxAirGapX)
                                {
                                    segmentXGapValue = boxAirGapX;
                                    differenceX = segmentXGapValue * (segment.NumCols - 1);
                                }

                                int k = 0;

                                for (int i = 0; i < segment.NumRows; i++)
                                {
                                    for (int j = 0; j < segment.NumCols; j++)
                                    {
                                        // Column j moves by j steps, so the first column stays put
                                        // and the last moves furthest. k walks the list in the
                                        // same row-major order it was built in.
                                        theseArrangements[k++].X += segmentXGapValue * j;
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        if (extendInNegative)
                        {
                            // Along X the same rules apply, using the left and right edges and
                            // boxAirGapX.
                            intersegmentx = min_lrpixels - halfBoxLenght;
                            intersegmenty = 0;

                            if (segmentXGapValue > boxAirGapX)
                            {
                                intersegmentx = intersegmentx - segmentXGapValue;
                            }
                            else
                            {
                                intersegmentx = intersegmentx - boxAirGapX;
                            }
                        }
                        else
                        {
                            intersegmentx = max_lrpixels - halfBoxLenght;
                            intersegmenty = 0;

                            if (segmentXGapValue > boxAirGapX)
                            {
                                intersegmentx = intersegmentx + segmentXGapValue;
                            }
                            else
                            {
                                intersegmentx = intersegmentx + boxAirGapX;
                            }
                        }

                        if (SpreadtoSegment)
                        {
                            // Same spreading as for columns, applied to rows along Y: row i moves
                            // by i steps.
                            double differenceY = thisY_Segment_Height - halfBoxWidth * 2;

                            if (differenceY > 0 && segment.NumRows > 1)
                            {
                                segmentYGapValue = differenceY / (segment.NumRows - 1);

                                if (segmentYGapValue < boxAirGapY)
                                {
                                    segmentYGapValue = boxAirGapY;
                                    differenceY = segmentYGapValue * (segment.NumRows - 1);
                                }


                                int k = 0;

                                for (int i = 0; i < segment.NumRows; i++)
                                {
                                    for (int j = 0; j < segment.NumCols; j++)
                                    {
                                        theseArrangements[k++].Y += segmentYGapValue * i;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (segment.SegmentAlignment == (int)SegmentAlignment.PreviousSegmentMinimum) //(1)
                {
                    // All segments are aligned to the same layer minimum X and Y
                    if (extendInPositive)
                    {
                        if (extendInNegative)
                        {
                            // The grid starts at halfBoxLenght, so this puts the first column's
                            // center on the previous segment's center X, which is 0 for the first
                            // segment.
                            intersegmentx = prevXSegmentCenter - halfBoxLenght;
                            intersegmenty = min_tbpixels - halfBoxWidth;

                            if (segmentYGapValue > boxAirGapY)
                            {
                                intersegmenty = intersegmenty - segmentYGapValue;
                            }
                            else
                            {
                                intersegmenty = intersegmenty - boxAirGapY;
                            }
                        }
                        else
                        {
                            intersegmentx = prevXSegmentCenter - halfBoxLenght;
                            intersegmenty = max_tbpixels - halfBoxWidth;

                            if (segmentYGapValue > boxAirGapY)
                            {
                                intersegmenty = intersegmenty + segmentYGapValue;
                            }
                            else
                            {
                                intersegmenty = intersegmenty + boxAirGapY;
                            }
                        }

                        if (SpreadtoSegment)
                        {
                            double differenceX = thisX_Segment_Height - halfBoxLenght * 2;

                            if (differenceX > 0 && segment.NumCols > 1)
                            {
                                segmentXGapValue = differenceX / (segment.NumCols - 1);

                                if (segmentXGapValue < boxAirGapX)
                                {
                                    segmentXGapValue = boxAirGapX;
                                    differenceX = segmentXGapValue * (segment.NumCols - 1);
                                }

                                int k = 0;

                                for (int i = 0; i < segment.NumRows; i++)
                                {
                                    for (int j = 0; j < segment.NumCols; j++)
                                    {
                                        theseArrangements[k++].X += segmentXGapValue * j;
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        if (extendInNegative)
                        {
                            intersegmentx = min_lrpixels - halfBoxLenght;
                            // Likewise, the first row's center lands on the previous segment's
                            // center Y.
                            intersegmenty = prevYSegmentCenter - halfBoxWidth;

                            if (segmentXGapValue > boxAirGapX)
                            {
                                intersegmentx = intersegmentx - segmentXGapValue;
                            }
                            else
                            {
                                intersegmentx = intersegmentx - boxAirGapX;
                            }
                        }
                        else
                        {
                            intersegmentx = max_lrpixels - halfBoxLenght;
                            intersegmenty = prevYSegmentCenter - halfBoxWidth;

                            if (segmentXGapValue > boxAirGapX)
                            {
                                intersegmentx = intersegmentx + segmentXGapValue;
                            }
                            else
                            {
                                intersegmentx = intersegmentx + boxAirGapX;
                            }
                        }

                        if (SpreadtoSegment)
                        {
                            double differenceY = thisY_Segment_Height - halfBoxWidth * 2;

                            if (differenceY > 0 && segment.NumRows > 1)
                            {
                                segmentYGapValue = differenceY / (segment.NumRows - 1);

                                if (segmentYGapValue < boxAirGapY)
                                {
                                    segmentYGapValue = boxAirGapY;
                                    differenceY = segmentYGapValue * (segment.NumRows - 1);
                                }

                                int k = 0;

                                for (int i = 0; i < segment.NumRows; i++)
                                {
                                    for (int j = 0; j < segment.NumCols; j++)
                                    {
                                        theseArrangements[k++].Y += segmentYGapValue * i;
                                    }
                                }
                            }
                        }
                    }

                }
                else if (segment.SegmentAlignment == (int)SegmentAlignment.PreviousSegmentMaximum) //(2)
                {
                    // All segments are aligned to the same layer maximum X and Y
                    if (extendInPositive)
                    {
                        if (extendInNegative)
                        {
                            // X is taken from this segment's own right edge, so the first column's
                            // center moves onto max_lrpixels.
                            intersegmentx = max_lrpixels - halfBoxLenght;
                            intersegmenty = min_tbpixels - halfBoxWidth;

                            if (segmentYGapValue > boxAirGapY)
                            {
                                intersegmenty = intersegmenty - segmentYGapValue;
                            }
                            else
                            {
                                intersegmenty = intersegmenty - boxAirGapY;
                            }
                        }
                        else
                        {
                            intersegmentx = max_lrpixels - halfBoxLenght;
                            intersegmenty = max_tbpixels - halfBoxWidth;

                            if (segmentYGapValue > boxAirGapY)
                            {
                                intersegmenty = intersegmenty + segmentYGapValue;
                            }
                            else
                            {
                                intersegmenty = intersegmenty + boxAirGapY;
                            }
                        }

                        if (SpreadtoSegment)
                        {
                            double differenceX = thisX_Segment_Height - halfBoxLenght * 2;

                            if (differenceX > 0 && segment.NumCols > 1)
                            {
                                segmentXGapValue = differenceX / (segment.NumCols - 1);

                                if (segmentXGapValue < boxAirGapX)
                                {
                                    segmentXGapValue = boxAirGapX;
                                    differenceX = segmentXGapValue * (segment.NumCols - 1);
                                }

                                int k = 0;

                                for (int i = 0; i < segment.NumRows; i++)
                                {
                                    for (int j = 0; j < segment.NumCols; j++)
                                    {
                                        // Spreading runs toward lower X: column j moves back by
                                        // the number of steps after it. With three columns and a
                                        // step of 410, the moves are -820, -410 and 0, so the last
                                        // column stays put.
                                        theseArrangements[k++].X -= segmentXGapValue * (segment.NumCols - (1 + j));
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        if (extendInNegative)
                        {
                            intersegmentx = min_lrpixels - halfBoxLenght;
                            intersegmenty = max_tbpixels - halfBoxWidth;

                            if (segmentXGapValue > boxAirGapX)
                            {
                                intersegmentx = intersegmentx - segmentXGapValue;
                            }
                            else
                            {
                                intersegmentx = intersegmentx - boxAirGapX;
                            }
                        }
                        else
                        {
                            intersegmentx = max_lrpixels - halfBoxLenght;
                            intersegmenty = max_tbpixels - halfBoxWidth;

                            if (segmentXGapValue > boxAirGapX)
                            {
                                intersegmentx = intersegmentx + segmentXGapValue;
                            }
                            else
                            {
                                intersegmentx = intersegmentx + boxAirGapX;
                            }
                        }

                        if (SpreadtoSegment)
                        {
                            double differenceY = thisY_Segment_Height - halfBoxWidth * 2;

                            if (differenceY > 0 && segment.NumRows > 1)
                            {
                                segmentYGapValue = differenceY / (segment.NumRows - 1);

                                if (segmentYGapValue < boxAirGapY)
                                {
                                    segmentYGapValue = boxAirGapY;
                                    differenceY = segmentYGapValue * (segment.NumRows - 1);
                                }


                                int k = 0;

                                for (int i = 0; i < segment.NumRows; i++)
                                {
                                    for (int j = 0; j < segment.NumCols; j++)
                                    {
                                        // Same for rows: the last row stays and the earlier rows
                                        // move down.
                                        theseArrangements[k++].Y -= segmentYGapValue * (segment.NumRows - (1 + i));
                                    }
                                }
                            }
                        }
                    }
                }
                else if (segment.SegmentAlignment == (int)SegmentAlignment.PalletMaximum) //(3)
                {
                    // All layers are aligned to along the base pallet maximum x and y 
                    if (extendInPositive)
                    {
                        if (extendInNegative)
                        {
                            // The first column's center moves onto palletLx, the grown pallet
                            // length; this alignment has no spreading step.
                            intersegmentx = palletLx - halfBoxLenght;
                            intersegmenty = min_tbpixels - halfBoxWidth;

                            if (segmentYGapValue > boxAirGapY)
                            {
                                intersegmenty = intersegmenty - segmentYGapValue;
                            }
                            else
                            {
                                intersegmenty = intersegmenty - boxAirGapY;
                            }
                        }
                        else
                        {
                            intersegmentx = palletLx - halfBoxLenght;
                            intersegmenty = max_tbpixels - halfBoxWidth;

                            if (segmentYGapValue > boxAirGapY)
                            {
                                intersegmenty = intersegmenty + segmentYGapValue;
                            }
                            else
                            {
                                intersegmenty = intersegmenty + boxAirGapY;
                            }
                        }

                    }
                    else
                    {
                        if (extendInNegative)
                        {
                            intersegmentx = min_lrpixels - halfBoxLenght;
                            // The first row's center moves onto palletLy, the grown pallet width.
                            intersegmenty = palletLy - halfBoxWidth;

                            if (segmentXGapValue > boxAirGapX)
                            {
                                intersegmentx = intersegmentx - segmentXGapValue;
                            }
                            else
                            {
                                intersegmentx = intersegmentx - boxAirGapX;
                            }
                        }
                        else
                        {

                            intersegmentx = max_lrpixels - halfBoxLenght;
                            intersegmenty = palletLy - halfBoxWidth;

                            if (segmentXGapValue > boxAirGapX)
                            {
                                intersegmentx = intersegmentx + segmentXGapValue;
                            }
                            else
                            {
                                intersegmentx = intersegmentx + boxAirGapX;
                            }
                        }
                    }

                }
                else if (segment.SegmentAlignment == (int)SegmentAlignment.PreviousSegmentCentered) //(4)
                {
                    // All segments are aligned to the same layer center X and Y this is the default
                    if (extendInPositive)
                    {
                        if (extendInNegative)
                        {
                            // For centered alignment the X offset moves this segment's center onto
                            // the previous one's. The first segment's center moves onto 0.
                            intersegmentx = prevXSegmentCenter - thisXSegmentCenter;
                            intersegmenty = min_tbpixels - halfBoxWidth;

                            if (segmentYGapValue > boxAirGapY)
                            {
                                intersegmenty = intersegmenty - segmentYGapValue;
                            }
                            else
                            {
                                intersegmenty = intersegmenty - boxAirGapY;
                            }
                        }
                        else
                        {
                            intersegmentx = prevXSegmentCenter - thisXSegmentCenter;
                            intersegmenty = max_tbpixels - halfBoxWidth;

                            if (segmentYGapValue > boxAirGapY)
                            {
                                intersegmenty = intersegmenty + segmentYGapValue;
                            }
                            else
                            {
                                intersegmenty = intersegmenty + boxAirGapY;
                            }
                        }

                        if (SpreadtoSegment)
                        {
                            double differenceX = thisX_Segment_Height - halfBoxLenght * 2;

                            if (differenceX > 0 && segment.NumCols > 1)
                            {
                                segmentXGapValue = differenceX / (segment.NumCols - 1);

                                if (segmentXGapValue < boxAirGapX)
                                {
                                    segmentXGapValue = boxAirGapX;
                                    // Recomputing differenceX matters here, because the half of it
                                    // subtracted below must match the clamped step.
                                    differenceX = segmentXGapValue * (segment.NumCols - 1);
                                }

                                int k = 0;

                                for (int i = 0; i < segment.NumRows; i++)
                                {
                                    for (int j = 0; j < segment.NumCols; j++)
                                    {
                                        // Spreading here is centered: after adding j steps, every
                                        // box moves back by half the total. Three columns with a
                                        // step of 410 move by -410, 0 and +410.
                                        theseArrangements[k].X += segmentXGapValue * j;
                                        theseArrangements[k++].X -= differenceX / 2;
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        if (extendInNegative)
                        {
                            intersegmentx = min_lrpixels - halfBoxLenght;
                            // The offset moves this segment's center Y onto the previous segment's
                            // center Y, or onto 0 for the first segment.
                            intersegmenty = prevYSegmentCenter - thisYSegmentCenter;

                            if (segmentXGapValue > boxAirGapX)
                            {
                                intersegmentx = intersegmentx - segmentXGapValue;
                            }
                            else
                            {
                                intersegmentx = intersegmentx - boxAirGapX;
                            }
                        }
                        else
                        {
                            intersegmentx = max_lrpixels - halfBoxLenght;
                            intersegmenty = prevYSegmentCenter - thisYSegmentCenter;

                            if (segmentXGapValue > boxAirGapX)
                            {
                                intersegmentx = intersegmentx + segmentXGapValue;
                            }
                            else
                            {
                                intersegmentx = intersegmentx + boxAirGapX;
                            }
                        }

                        if (SpreadtoSegment)
                        {
                            double differenceY = thisY_Segment_Height - halfBoxWidth * 2;

                            if (differenceY > 0 && segment.NumRows > 1)
                            {
                                segmentYGapValue = differenceY / (segment.NumRows - 1);

                                if (segmentYGapValue < boxAirGapY)
                                {
                                    segmentYGapValue = boxAirGapY;
                                    differenceY = segmentYGapValue * (segment.NumRows - 1);
                                }


                                int k = 0;

                                for (int i = 0; i < segment.NumRows; i++)
                                {
                                    for (int j = 0; j < segment.NumCols; j++)
                                    {
                                        // Centered spreading along Y, as for columns above.
                                        theseArrangements[k].Y += segmentYGapValue * i;
                                        theseArrangements[k++].Y -= differenceY / 2;
                                    }
                                }
                            }
                        }
                    }
                }


                // Apply segment x,y to all boxes in theseArrangements. 
                int l = 0;

                // Every box of the segment gets the same alignment offset after any spreading, and
                // l follows the build order.
                for (int i = 0; i < segment.NumRows; i++)
                {
                    for (int j = 0; j < segment.NumCols; j++)
                    {
                        theseArrangements[l].X += intersegmentx;
                        theseArrangements[l++].Y += intersegmenty;
                    }
                }

                arrangements.Add(theseArrangements);
                // The shifted list becomes the reference for the next segment's previous-segment
                // alignments.
                prev_theseArrangements = theseArrangements;

                segmentXGapValueTemp = segmentXGapValue;
                segmentYGapValueTemp = segmentYGapValue;
                // Restores the counts the swap may have changed, so the segment object held in the
                // Tag is left as it was loaded.
                segment.NumCols = OriginalNumCol;
                segment.NumRows = OriginalNumRow;
            }//end foreach

            // Flattens the segments, in list order, into the canvas package list.
            foreach (List<LayerStyleCanvasPackage> items in arrangements)
            {
                foreach (LayerStyleCanvasPackage item in items)
                {
                    layerStyleCanvas.ListOfPackages.Add(item);
                }
            }

            double cx = 0;
            double cy = 0;
            double lx = 0;
            double ly = 0;

            List<Rectangular> theseBoxs = new List<Rectangular>();

            foreach (var p in layerStyleCanvas.ListOfPackages)
                theseBoxs.Add(new Rectangular(boxLength, boxWidth, p.X, p.Y, 0, (int)p.Orientation));

            // Bounds of the whole layer, before any centering shift.
            Calcul.FindRectangularSurroundingItems(theseBoxs, ref cx, ref cy, ref lx, ref ly);

            // Centering moves only the package positions; cx and cy keep the center measured
            // before the shift, and that is what the canvas reports below.
            if (centered)
            {

                // Then Reset Everything to Middle. The pallet sizes include the overhang on both
                // sides, and the grown pallet starts at -overhang in the layer style.
                double centerpallet_x = palletLx / 2 - palletOverhang;
                // palletOverhang comes from the field, while palletLx and palletLy are the
                // parameters, which arrive swapped in the filter's rotated pass.
                double centerpallet_y = palletLy / 2 - palletOverhang;

                // This shift moves the bounding center onto the pallet's middle. For example, a
                // pallet of 1200 grown to 1300 by an overhang of 50, with the center at 500,
                // shifts every box by +100.
                double dx = (centerpallet_x) - (cx);
                double dy = (centerpallet_y) - (cy);

                // Every package moves by the same amount, so positions within the layer keep their
                // relation to each other.
                foreach (var rest in layerStyleCanvas.ListOfPackages)
                {
                    rest.X += dx;
                    rest.Y += dy;
                }
            }

            // The canvas size is the bounding size of all boxes; the filter and close handlers
            // compare it with the pallet sizes.
            layerStyleCanvas.canvasLx = Precision.Round(lx, 2);
            layerStyleCanvas.canvasLy = Precision.Round(ly, 2);

            layerStyleCanvas.canvascx = Precision.Round(cx, 2);
            layerStyleCanvas.canvascy = Precision.Round(cy, 2);

            return layerStyleCanvas;
        }


        /// <summary>
        /// Testing Purpose ....
        /// </summary>
        private void CreateXmlSegmentedLayerStyleExampleFile()
        {
            // Builds a two-segment style with NumRows and NumCols left at 0 and writes it to
            // SegmentedLayerStyle1.xml, relative to the working directory.
            XmlSegmentedLayerStyle type = new XmlSegmentedLayerStyle();
            type.listOfSegments = new List<LayerStyleSegment>();
            type.PatternName = "Pattern 1";
            type.BoxAirGapY = 21.34;

            type.Centered = "False";

            LayerStyleSegment segment = new LayerStyleSegment();
            segment.SegmentNum = 1;
            segment.SpreadtoSegment = "True";
            segment.ExtendSegmentInY = "True";
            segment.ExtendInNegative = "True";
            type.listOfSegments.Add(segment);


            segment = new LayerStyleSegment();
            segment.SegmentNum = 2;
            segment.BaseRotation = 90;
            segment.SpreadtoSegment = "False";
            segment.ExtendSegmentInY = "True";
            segment.ExtendInNegative = "False";
            type.listOfSegments.Add(segment);


            var filename = "SegmentedLayerStyle1.xml";
            XmlSerializerTool.SerializeObjectToXmlFile(filename, type);
        }

        private void ReadXmlSegmentedLayerStyleExampleFile()
        {
            XmlSegmentedLayerStyle type = new XmlSegmentedLayerStyle();
            // Reads a style file from the LayerStyles folder under the working directory, through
            // the same ref-object deserializing used when loading.
            var filename = "LayerStyles\\16B.xml";
            object obj = (object)type;
            XmlSerializerTool.DeserializeXmlFileToObject(filename, ref obj);
            type = (XmlSegmentedLayerStyle)obj;
        }


        #region Xml Struct Definition for adding new Segmented Box LayerStyle

        /// <summary>
        /// Shape of each style XML file: the root element is named Root, and each Segment element
        /// becomes one LayerStyleSegment. Flags such as Centered are kept as text and compared with
        /// True, ignoring case.
        /// </summary>
        [XmlRoot("Root")]
        public class XmlSegmentedLayerStyle
        {
            public string PatternName;
            public int NumLayers;
            public string Centered;

            /// <summary>
            /// Gaps and overhangs stored with the pattern; the canvas code in this form takes its
            /// gaps from the form's text boxes instead.
            /// </summary>
            public double BoxAirGapX;
            public double BoxAirGapY;
            public double BoxAirGapZ;

            public double PalletOverhangX;
            public double PalletOverhangY;


            /// <summary>
            /// XmlElement on the list makes the segments repeat directly under the root, with no
            /// wrapper element.
            /// </summary>
            [XmlElement("Segment")]
            public List<LayerStyleSegment> listOfSegments;

            /// <summary>
            /// Called right after deserializing, because absent elements leave these references
            /// null, while the canvas code calls Equals on the flags and loops over the segment
            /// list.
            /// </summary>
            public void AllocateMissing()
            {
                if (PatternName == null)
                {
                    PatternName = String.Empty;
                }
                if (Centered == null)
                {
                    Centered = String.Empty;
                }

                if (listOfSegments == null)
                {
                    listOfSegments = new List<LayerStyleSegment>();
                }

                // For each segment only the three text flags need filling, since its numeric
                // fields already default to 0.
                foreach (var seg in listOfSegments)
                {
                    if (seg.ExtendInNegative == null)
                    {
                        seg.ExtendInNegative = String.Empty;
                    }

                    if (seg.ExtendSegmentInY == null)
                    {
                        seg.ExtendSegmentInY = String.Empty;
                    }
                    if (seg.SpreadtoSegment == null)
                    {
                        seg.SpreadtoSegment = String.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// One rectangular block of NumRows by NumCols boxes at BaseRotation degrees; only 90 and
        /// 270 swap the box sides. SegmentAlignment holds a SegmentAlignment value as an int, and
        /// any other value matches no branch and leaves the segment's offset at zero.
        /// </summary>
        public class LayerStyleSegment
        {
            public int SegmentNum;
            public int NumRows;
            public int NumCols;
            public double BaseRotation;
            public string SpreadtoSegment;
            public int SegmentAlignment;
            public string ExtendSegmentInY;
            public string ExtendInNegative;

            public float XGapPlus_Seg;
            public float XGapMinus_Seg;
            public float YGapPlus_Seg;
            public float YGapMinus_Seg;
        }

        /// <summary>
        /// The numbers match the SegmentAlignment integers in the XML, and CreateCanvaFromSegmented
        /// casts each member to int to compare them.
        /// </summary>
        private enum SegmentAlignment
        {
            PalletMinimum = 0,          //0
            PreviousSegmentMinimum = 1, //1
            PreviousSegmentMaximum = 2, //2
            PalletMaximum = 3,          //3
            PreviousSegmentCentered = 4 //4
        };

        #endregion //Xml Struct Definition for adding new Segmented Box LayerStyle

        #region Misc
        /// <summary>
        /// Runs on every close, whichever way the form was closed, and fills LayerStyleName and
        /// LayerStyleCanvas only when an item is selected. It first builds the canvas with no
        /// overlaps. If that does not fit, it builds one with the caller's overlaps to find the
        /// most compact size, then rebuilds with usage percentages taken from where the pallet size
        /// falls between the two.
        /// </summary>
        private void PredefinedLayerStyleForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            

            if (layerStylesListView.SelectedItems.Count > 0)
            {
                double boxAirGapY = 0, boxAirGapX = 0;
                // The Gap X box goes into boxAirGapY and Gap Y into boxAirGapX, and
                // CreateCanvaFromSegmented swaps them back, so Gap X sets the spacing along X. A
                // blank or non-numeric entry parses as 0.
                Double.TryParse(textBoxGapX.Text, out boxAirGapY);
                Double.TryParse(textBoxGapY.Text, out boxAirGapX);

                // Entries are in display units, and dividing by DisplayFactor gives native units:
                // 25 with a factor of 10 gives 2.5. The result goes through Precision.Round with
                // the digits from Precision.GetPrecisionDigits.
                boxAirGapY = Precision.Round(boxAirGapY / DisplayFactor, Precision.GetPrecisionDigits());
                boxAirGapX = Precision.Round(boxAirGapX / DisplayFactor, Precision.GetPrecisionDigits());

                double optimizedLx = 0;
                double optimizedLy = 0;
                this.layerStyleName = ((XmlSegmentedLayerStyle)layerStylesListView.SelectedItems[0].Tag).PatternName;
                // The first build uses zero overlaps and no usage percentages; its sizes cLx and
                // cLy are reused by both size checks further down.
                this.layerStyleCanvas = CreateCanvaFromSegmented((XmlSegmentedLayerStyle)layerStylesListView.SelectedItems[0].Tag, boxLength, boxWidth, palletLx, palletLy, boxAirGapX, boxAirGapY, 0,0, 0, false, false);
                double cLx = this.layerStyleCanvas.canvasLx;
                double cLy = this.layerStyleCanvas.canvasLy;

                string warningMessages = string.Empty;

                // Add a temp boxLayerStyle in PatternFileHelper, 
                // Validate it with boundary control -- will show a warning message in warningMessages if in the canvas are placed outside
                // Remove the new layerStyle
                int iD = 0;
                // The helper check needs the canvas registered as a layer style, so it is added
                // under a temporary name, validated and removed straight away; iD comes back from
                // the add.
                this.patternFileHelper.CommandAddNewBoxLayerStyleFromCanvas(ref iD, "lstemp2", this.layerStyleCanvas);
                bool validated = this.patternFileHelper.ValidateCanvasOutsideOverHang(ref warningMessages,
                    iD, false, false, 0, 0);
                this.patternFileHelper.CommandRemoveLayerStyle(iD);

                // The size comparison then decides the result on its own; the helper's answer
                // survives only when a size is NaN and neither test holds.
                if ((cLx > palletLx) || (cLy > palletLy))
                {
                    validated = false;
                }
                else if ((cLx <= palletLx) && (cLy <= palletLy))
                {
                    validated = true;
                }//end if

                // If there is some warning
                if (!validated)
                {
                    // Rebuilt with the same arguments as the first build, then checked again with
                    // the helper's fourth argument set to true.
                    this.layerStyleCanvas = CreateCanvaFromSegmented((XmlSegmentedLayerStyle)layerStylesListView.SelectedItems[0].Tag, boxLength, boxWidth,
                            palletLx, palletLy, boxAirGapX, boxAirGapY, 0, 0, 0, false, false);

                    // Do the Box Layer Style Anyway ...
                    iD = 0;
                    warningMessages = string.Empty;
                    this.patternFileHelper.CommandAddNewBoxLayerStyleFromCanvas(ref iD, "lstemp2", this.layerStyleCanvas);
                    bool validated2 = this.patternFileHelper.ValidateCanvasOutsideOverHang(ref warningMessages,
                        iD, false, true, 0, 0);
                    this.patternFileHelper.CommandRemoveLayerStyle(iD);

                    // As before, the size comparison replaces the helper result, and cLx and cLy
                    // still come from the first build.
                    if ((cLx > palletLx) || (cLy > palletLy))
                    {
                        validated2 = false;
                    }
                    else if ((cLx <= palletLx) && (cLy <= palletLy))
                    {
                        validated2 = true;
                    }//end if


                    // This build applies the caller's overlaps with no usage reduction, and its
                    // sizes become optimizedLx and optimizedLy.
                    this.layerStyleCanvas = CreateCanvaFromSegmented((XmlSegmentedLayerStyle)layerStylesListView.SelectedItems[0].Tag, boxLength, boxWidth,
                            palletLx, palletLy, boxAirGapX, boxAirGapY,TopOverlap, BottomOverlap, SidesOverlap, false, true);

                    optimizedLx = this.layerStyleCanvas.canvasLx;
                    optimizedLy = this.layerStyleCanvas.canvasLy;

                    // Do the Box Layer Style Anyway ...
                    iD = 0;
                    warningMessages = string.Empty;
                    this.patternFileHelper.CommandAddNewBoxLayerStyleFromCanvas(ref iD, "lstemp2", this.layerStyleCanvas);
                    bool validated1 = this.patternFileHelper.ValidateCanvasOutsideOverHang(ref warningMessages,
                        iD, false, true, 0, 0);
                    this.patternFileHelper.CommandRemoveLayerStyle(iD);


                    if (!validated2)
                    {
                        // The share of spacing to remove comes from where the pallet size falls
                        // between the two widths. For example, a cLx of 1400, an optimizedLx of
                        // 1200 and a palletLx of 1300 give 1 - 100/200 = 0.5.
                        double iOverlapUsagePercentX = Precision.Round(1.0 - Math.Abs((cLx - palletLx) / (cLx - optimizedLx)), 2);
                        double iOverlapUsagePercentY = Precision.Round(1.0 - Math.Abs((cLy - palletLy) / (cLy - optimizedLy)), 2);

                        // Do it in the case it's Exact ...
                        if (!(cLx > palletLx) || double.IsNaN(iOverlapUsagePercentX) || double.IsInfinity(iOverlapUsagePercentX))
                        {
                            // A side that already fits, or equal widths that make the ratio NaN or
                            // infinite, uses 1.0, which removes that side's spacing completely.
                            iOverlapUsagePercentX = 1.0;
                        }

                        // Do it in the case it's Exact ...
                        if (!(cLy > palletLy) || double.IsNaN(iOverlapUsagePercentY) || double.IsInfinity(iOverlapUsagePercentY))
                        {
                            iOverlapUsagePercentY = 1.0; // It's exact
                        }

                        // Final build with the computed percentages; this canvas is what
                        // LayerStyleCanvas returns.
                        this.layerStyleCanvas = CreateCanvaFromSegmented((XmlSegmentedLayerStyle)layerStylesListView.SelectedItems[0].Tag, boxLength, boxWidth,
                                palletLx, palletLy, boxAirGapX, boxAirGapY, TopOverlap, BottomOverlap, SidesOverlap, false, true, iOverlapUsagePercentX, iOverlapUsagePercentY);
                    }
                }
            }
        }
        #endregion //Misc

        /// <summary>
        /// Double-clicking an item, rather than empty space, accepts the dialog; closing then runs
        /// FormClosing, which builds the canvas from the selected item.
        /// </summary>
        private void layerStylesListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo hit = layerStylesListView.HitTest(e.Location);
            if (hit.Item != null)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Each keystroke in a gap box re-runs the Load handler, so filtering is redone and any
        /// earlier canvas is cleared.
        /// </summary>
        private void textBoxGapX_TextChanged(object sender, EventArgs e)
        {
            this.PredefinedLayerStyleForm_Load(sender, e);
        }

        /// <summary>
        /// Same refresh for the Y gap box.
        /// </summary>
        private void textBoxGapY_TextChanged(object sender, EventArgs e)
        {
            this.PredefinedLayerStyleForm_Load(sender, e);
        }

        /// <summary>
        /// Same refresh for the max count box.
        /// </summary>
        private void textBoxMaxNumberOfBox_TextChanged(object sender, EventArgs e)
        {
            this.PredefinedLayerStyleForm_Load(sender, e);
        }

        /// <summary>
        /// Rebuilds the visible list from the full snapshot. With Show All checked it only updates
        /// the count. Otherwise a style is dropped if its box count exceeds the max count box, or
        /// if its canvas fits the pallet neither as laid out nor with the pallet sides swapped. The
        /// remaining items are sorted by box count, most first, and the first one is selected.
        /// </summary>
        public void FilterPredefinedList()
        {
            // ForceRotate is cleared on every refresh.
            this.ForceRotate = false;

            // Clearing and re-adding from the snapshot undoes earlier removals before filtering
            // again.
            layerStylesListView.Items.Clear();
            if (this.UnFilteredlayerStylesListView != null)
                layerStylesListView.Items.AddRange(this.UnFilteredlayerStylesListView);

            if (ShowAllPredefinedLayerStyle)
                labelNumberOfItem.Text = (this.PredefinedLayerStyleCount.ToString() + " " + this.StrItems);
            else
            {

                /// Layer Style Away from Hitch Calculation
                this.SuspendLayout();

                // Iterating over an array copy lets items be removed from the ListView inside the
                // loop.
                foreach (ListViewItem lvi in layerStylesListView.Items.OfType<ListViewItem>().ToArray())
                {
                    double boxAirGapY = 0, boxAirGapX = 0;
                    int MaxNumberBoxes = 0;

                    // The text boxes are parsed again for every item; a max count of 0, or blank
                    // or unreadable text, turns the count check off.
                    Int32.TryParse(textBoxMaxNumberOfBox.Text, out MaxNumberBoxes);
                    Double.TryParse(textBoxGapX.Text, out boxAirGapY);
                    Double.TryParse(textBoxGapY.Text, out boxAirGapX);

                    // Add new visibility for a Max number of item that <=
                    if (MaxNumberBoxes != 0)
                    {
                        var segments = ((XmlSegmentedLayerStyle)lvi.Tag).listOfSegments;
                        int CountNumBoxes = 0;


                        // The total is the sum of rows times columns: segments of 3 by 2 and 2 by
                        // 4 give 14.
                        foreach (var seg in segments)
                        {
                            CountNumBoxes += seg.NumRows * seg.NumCols;
                        }


                        if (CountNumBoxes > MaxNumberBoxes)
                        {
                            layerStylesListView.Items.Remove(lvi);
                            continue;
                        }
                    }

                    boxAirGapY = Precision.Round(boxAirGapY / DisplayFactor, Precision.GetPrecisionDigits());
                    boxAirGapX = Precision.Round(boxAirGapX / DisplayFactor, Precision.GetPrecisionDigits());

                    // These assignments leave the last tested style in the fields until the Load
                    // handler clears them. The first pass builds with the caller's overlaps and
                    // zero usage percentages, on the pallet as given.
                    this.layerStyleName = ((XmlSegmentedLayerStyle)lvi.Tag).PatternName;

                    //// IF BOTH FITS IN AT 0 Degree + 90  Degree By Base Overlap.
                    this.layerStyleCanvas = CreateCanvaFromSegmented((XmlSegmentedLayerStyle)lvi.Tag, boxLength, boxWidth, palletLx, palletLy, boxAirGapX, boxAirGapY,
                                                TopOverlap, BottomOverlap, SidesOverlap, false, true);

                    string warningMessages = string.Empty;

                    // Add a temp boxLayerStyle in PatternFileHelper, 
                    // Validate it with boundary control -- will show a warning message in warningMessages if in the canvas are placed outside
                    // Remove the new layerStyle
                    int iD = 0;
                    // A temporary style named lstemp is added, validated and removed, as in
                    // FormClosing.
                    this.patternFileHelper.CommandAddNewBoxLayerStyleFromCanvas(ref iD, "lstemp", this.layerStyleCanvas);
                    bool validated = this.patternFileHelper.ValidateCanvasOutsideOverHang(ref warningMessages,
                        iD, false, false, 0, 0);
                    this.patternFileHelper.CommandRemoveLayerStyle(iD);


                    double cLx = this.layerStyleCanvas.canvasLx;
                    double cLy = this.layerStyleCanvas.canvasLy;


                    bool validatedIn90Deg = false;

                    // A style fits as laid out when neither canvas side exceeds the matching
                    // pallet side, and this replaces the helper result.
                    if ((cLx > palletLx) || (cLy > palletLy))
                    {
                        validated = false;
                    }
                    else if ((cLx <= palletLx) && (cLy <= palletLy))
                    {
                        validated = true;
                    }//end if

                    // Second pass , but we will allow 90 rotation more willingly
                    this.layerStyleCanvas = CreateCanvaFromSegmented((XmlSegmentedLayerStyle)lvi.Tag, boxLength, boxWidth, palletLy, palletLx, boxAirGapX, boxAirGapY,
                        TopOverlap, BottomOverlap, SidesOverlap, false,false);

                    // The build above swapped the pallet sides, which affects only centering and
                    // the PalletMaximum alignment; the helper checks it with its third argument
                    // set to true.
                    this.patternFileHelper.CommandAddNewBoxLayerStyleFromCanvas(ref iD, "lstemp", this.layerStyleCanvas);
                    validatedIn90Deg = this.patternFileHelper.ValidateCanvasOutsideOverHang(ref warningMessages,
                        iD, true, false, 0, 0);
                    this.patternFileHelper.CommandRemoveLayerStyle(iD);

                    cLx = this.layerStyleCanvas.canvasLx;
                    cLy = this.layerStyleCanvas.canvasLy;

                    // The style fits turned 90 degrees when the canvas length fits the pallet
                    // width and its width fits the pallet length. For example, a 1100 by 1250
                    // canvas on a 1300 by 1100 pallet fails as laid out but passes here.
                    if ((cLx > palletLy) || (cLy > palletLx))
                    {
                        validatedIn90Deg = false;
                    }
                    else if ((cLx <= palletLy) && (cLy <= palletLx))
                    {
                        validatedIn90Deg = true;
                    }//end if

                    // A style stays when either orientation fits.
                    if (!validated && !validatedIn90Deg)
                    {
                        layerStylesListView.Items.Remove(lvi);
                        continue;
                    }
                }//end foreach

                // Assigning ListViewItemSorter below makes the ListView sort with it, replacing
                // the name order set during loading.
                this.ResumeLayout();

                // LayerStylesLoaded as Type 
                // Renforce the Sorting by the Item Count
                layerStylesListView.ListViewItemSorter = new ListViewItemComparer();

                // Selecting the first, largest style gives FormClosing an item to build even if
                // the user clicks no item.
                if (layerStylesListView.Items.Count > 0)
                {
                    layerStylesListView.Items[0].Selected = true;
                    layerStylesListView.Items[0].Focused = true;
                }

                labelNumberOfItem.Text = this.PredefinedLayerStyleCount.ToString() + " " + this.StrItems;
            }
        }


        /// <summary>
        /// Orders list items by total box count, largest first, and items with equal counts compare
        /// equal. The column passed to the constructor is stored but does not affect the order.
        /// </summary>
        public class ListViewItemComparer : System.Collections.IComparer
        {
            private int col;
            public ListViewItemComparer()
            {
                col = 0;
            }
            public ListViewItemComparer(int column)
            {
                col = column;
            }

            public int Compare(object x, object y)
            {
                // Both items must carry an XmlSegmentedLayerStyle in their Tag, as every loaded
                // item does.
                XmlSegmentedLayerStyle thisItemA = (x as ListViewItem).Tag as XmlSegmentedLayerStyle;
                XmlSegmentedLayerStyle thisItemB = (y as ListViewItem).Tag as XmlSegmentedLayerStyle;



                // Returning -1 for the larger count puts it first, so 14 boxes sort ahead of 6.
                if (GetNumberOfBoxes(thisItemA) > GetNumberOfBoxes(thisItemB))
                {
                    return -1;
                }
                else if (GetNumberOfBoxes(thisItemA) < GetNumberOfBoxes(thisItemB))
                {
                    return 1;
                }
                else if (GetNumberOfBoxes(thisItemA) == GetNumberOfBoxes(thisItemB))
                {
                    return 0;
                }

                return 0;
            }

            /// <summary>
            /// Sums rows times columns over all segments, so a style with no segments counts as 0.
            /// </summary>
            public static int GetNumberOfBoxes(XmlSegmentedLayerStyle item)
            {
                var segments = item.listOfSegments;
                int CountNumBoxes = 0;

                foreach (var seg in segments)
                {
                    CountNumBoxes += seg.NumRows * seg.NumCols;
                }

                return CountNumBoxes;
            }
        }

        /// <summary>
        /// Toggling Show All rebuilds the list through the Load handler.
        /// </summary>
        private void checkBoxShowAll_CheckedChanged(object sender, EventArgs e)
        {
            this.PredefinedLayerStyleForm_Load(sender, e);
        }

        /// <summary>
        /// Closing on OK comes from the button's DialogResult, and the canvas is built in
        /// FormClosing.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {

        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListView layerStylesListView;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.CheckBox checkBoxLabelsOut;
        private System.Windows.Forms.TextBox textBoxGapX;
        private System.Windows.Forms.TextBox textBoxGapY;
        private System.Windows.Forms.Label labelGapX;
        private System.Windows.Forms.Label labelGapY;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxMaxNumberOfBox;
        private System.Windows.Forms.CheckBox checkBoxShowAll;
        private System.Windows.Forms.Label labelNumberOfItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The max count box and its label are hidden, and the box starts at 999, so the filter
        /// drops styles with more than 999 boxes. Both buttons carry a DialogResult, so when the
        /// form is shown as a dialog either one closes it and runs FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            this.layerStylesListView = new System.Windows.Forms.ListView();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.checkBoxLabelsOut = new System.Windows.Forms.CheckBox();
            this.textBoxGapX = new System.Windows.Forms.TextBox();
            this.textBoxGapY = new System.Windows.Forms.TextBox();
            this.labelGapX = new System.Windows.Forms.Label();
            this.labelGapY = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxMaxNumberOfBox = new System.Windows.Forms.TextBox();
            this.checkBoxShowAll = new System.Windows.Forms.CheckBox();
            this.labelNumberOfItem = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // layerStylesListView
            // 
            this.layerStylesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.layerStylesListView.HideSelection = false;
            this.layerStylesListView.Location = new System.Drawing.Point(7, 24);
            this.layerStylesListView.MultiSelect = false;
            this.layerStylesListView.Name = "layerStylesListView";
            this.layerStylesListView.Size = new System.Drawing.Size(638, 537);
            this.layerStylesListView.TabIndex = 2;
            this.layerStylesListView.UseCompatibleStateImageBehavior = false;
            this.layerStylesListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.layerStylesListView_MouseDoubleClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(570, 596);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(489, 596);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // checkBoxLabelsOut
            // 
            this.checkBoxLabelsOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxLabelsOut.AutoSize = true;
            this.checkBoxLabelsOut.Location = new System.Drawing.Point(160, 575);
            this.checkBoxLabelsOut.Name = "checkBoxLabelsOut";
            this.checkBoxLabelsOut.Size = new System.Drawing.Size(107, 17);
            this.checkBoxLabelsOut.TabIndex = 6;
            this.checkBoxLabelsOut.Text = "Make Labels Out";
            this.checkBoxLabelsOut.UseVisualStyleBackColor = true;
            // 
            // textBoxGapX
            // 
            this.textBoxGapX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxGapX.Location = new System.Drawing.Point(71, 572);
            this.textBoxGapX.Name = "textBoxGapX";
            this.textBoxGapX.Size = new System.Drawing.Size(68, 20);
            this.textBoxGapX.TabIndex = 7;
            this.textBoxGapX.TextChanged += new System.EventHandler(this.textBoxGapX_TextChanged);
            // 
            // textBoxGapY
            // 
            this.textBoxGapY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxGapY.Location = new System.Drawing.Point(71, 598);
            this.textBoxGapY.Name = "textBoxGapY";
            this.textBoxGapY.Size = new System.Drawing.Size(68, 20);
            this.textBoxGapY.TabIndex = 8;
            this.textBoxGapY.TextChanged += new System.EventHandler(this.textBoxGapY_TextChanged);
            // 
            // labelGapX
            // 
            this.labelGapX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelGapX.AutoSize = true;
            this.labelGapX.Location = new System.Drawing.Point(12, 575);
            this.labelGapX.Name = "labelGapX";
            this.labelGapX.Size = new System.Drawing.Size(43, 13);
            this.labelGapX.TabIndex = 9;
            this.labelGapX.Text = "Gap X :";
            // 
            // labelGapY
            // 
            this.labelGapY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelGapY.AutoSize = true;
            this.labelGapY.Location = new System.Drawing.Point(12, 601);
            this.labelGapY.Name = "labelGapY";
            this.labelGapY.Size = new System.Drawing.Size(43, 13);
            this.labelGapY.TabIndex = 10;
            this.labelGapY.Text = "Gap Y :";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(289, 572);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Max number of boxes :";
            this.label1.Visible = false;
            // 
            // textBoxMaxNumberOfBox
            // 
            this.textBoxMaxNumberOfBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxMaxNumberOfBox.Location = new System.Drawing.Point(409, 572);
            this.textBoxMaxNumberOfBox.Name = "textBoxMaxNumberOfBox";
            this.textBoxMaxNumberOfBox.Size = new System.Drawing.Size(54, 20);
            this.textBoxMaxNumberOfBox.TabIndex = 12;
            this.textBoxMaxNumberOfBox.Text = "999";
            this.textBoxMaxNumberOfBox.Visible = false;
            this.textBoxMaxNumberOfBox.TextChanged += new System.EventHandler(this.textBoxMaxNumberOfBox_TextChanged);
            // 
            // checkBoxShowAll
            // 
            this.checkBoxShowAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowAll.AutoSize = true;
            this.checkBoxShowAll.Location = new System.Drawing.Point(583, 5);
            this.checkBoxShowAll.Name = "checkBoxShowAll";
            this.checkBoxShowAll.Size = new System.Drawing.Size(67, 17);
            this.checkBoxShowAll.TabIndex = 13;
            this.checkBoxShowAll.Text = "Show All";
            this.checkBoxShowAll.UseVisualStyleBackColor = true;
            this.checkBoxShowAll.CheckedChanged += new System.EventHandler(this.checkBoxShowAll_CheckedChanged);
            // 
            // labelNumberOfItem
            // 
            this.labelNumberOfItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelNumberOfItem.AutoSize = true;
            this.labelNumberOfItem.Location = new System.Drawing.Point(577, 564);
            this.labelNumberOfItem.Name = "labelNumberOfItem";
            this.labelNumberOfItem.Size = new System.Drawing.Size(55, 13);
            this.labelNumberOfItem.TabIndex = 14;
            this.labelNumberOfItem.Text = "5 Patterns";
            // 
            // PredefinedLayerStyleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(652, 628);
            this.Controls.Add(this.labelNumberOfItem);
            this.Controls.Add(this.checkBoxShowAll);
            this.Controls.Add(this.textBoxMaxNumberOfBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelGapY);
            this.Controls.Add(this.labelGapX);
            this.Controls.Add(this.textBoxGapY);
            this.Controls.Add(this.textBoxGapX);
            this.Controls.Add(this.checkBoxLabelsOut);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.layerStylesListView);
            this.Name = "PredefinedLayerStyleForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select a LayerStyle";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PredefinedLayerStyleForm_FormClosing);
            this.Load += new System.EventHandler(this.PredefinedLayerStyleForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
