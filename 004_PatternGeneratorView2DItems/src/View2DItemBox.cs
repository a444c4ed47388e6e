/*
 * Draws one package as a box on the 2D canvas. Its state bitmaps come from BitmapFactory according
 * to label position and transparency, and each falls back to the default bitmap when the lookup
 * returns null. PaintWorldOriented compares the package's label position, the DisplayLabels flag
 * and the overlap values with what it saw last, and rebuilds the bitmaps before the base paints.
 * PaintScreenOriented then writes build-cycle data at the box's quarter points: row or cycle, pick
 * package or placement, approach vector image and gripper zone. That data comes from
 * SetBuildCycleInformation and the public pick fields.
 */
using PatternGenerator.WinformExtensions;
using PatternGenerator.PatternFileManager;
using System;
using PalletizationDataSet = PatternGenerator.PatternFileManager.PalletizationDataSet;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace PatternGenerator.View2DItems
{
    public class View2DItemBox : View2DItemPackage
    {
        /// <summary>
        /// Last package.LabelPosition seen by PaintWorldOriented, which compares it with the
        /// package's current value to notice a change.
        /// </summary>
        protected byte currentPackageLabel = 0;
        /// <summary>
        /// Last DisplayLabels value seen by PaintWorldOriented; it starts false, matching the
        /// DisplayLabels value the constructor sets.
        /// </summary>
        protected bool currentDisplayLabels = false;

        /// <summary>
        /// When false, GetCurrentLabelPosition returns 0 and the bitmaps carry no label marks; a
        /// change takes effect on the next PaintWorldOriented.
        /// </summary>
        public bool DisplayLabels { get; set; }
        /// <summary>
        /// When true, the cycle and placement numbers get the View2DStrings prefixes; the pick row
        /// and pick package numbers never do.
        /// </summary>
        public bool DisplayTags { get; set; }

        /// <summary>
        /// Supplies the cycle index, the VirtualGripperIndex and the pick rows that are searched
        /// for this box's zone.
        /// </summary>
        public LayerBuildCycle layerBuildCycle = null;

        public PackageInfo pickPackageInfo = null;
        public int packageIndexInCanvas;
        public LayerStyleCanvasPackage packageInCanvas;
        /// <summary>
        /// When nonzero, this is drawn at the upper right instead of the placement number and is
        /// used to look up the gripper zone in the pick rows.
        /// </summary>
        public int pickPackageIndex;

        /// <summary>
        /// When nonzero, this is drawn at the upper left instead of the cycle number.
        /// </summary>
        public int pickRowIndex;
        public int pickRowPackageIndex;

        /// <summary>
        /// Supplies PlacementIndex and ApproachVector; while null, neither the placement number nor
        /// the arrow is drawn.
        /// </summary>
        public Placement placement = null;
        /// <summary>
        /// When set, its GripperZoneIndex overrides the zone found from the pick rows.
        /// </summary>
        public PackageInfo placementPackageInfo = null;

        /// <summary>
        /// Angles (0, 90, 180, 270) for the label sides set in the current label position, rebuilt
        /// by UpdateLabelSet.
        /// </summary>
        private HashSet<double> labelComboSet = new HashSet<double>();

        private ExtendedBitmap overlapBmp = BitmapFactory.DefaultBitmap;

        private bool displayTransparent = false;

        public bool DisplayTransparent
        {
            get
            {
                return displayTransparent;
            }
            set
            {
                // Images are rebuilt only on a real change.
                if (value != displayTransparent)
                {
                    displayTransparent = value;
                    InitializeImages();
                }
            }
        }

        private View2DItemStaticImage[] overlapImageArray;
        private System.Windows.Media.Media3D.Point3D imagePosition;

        public View2DItemBox(PalletizationDataSet.PackageRow package, double CenterPositionX, double CenterPositionY, double CenterPositionZ, int Orientation, bool displayTransparent = false)
            : base(package, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation)
        {
            ShowCoordinates = View2DItemShowOption.Never;

            ShowAxis = View2DItemShowOption.WhenCursorOnTop | View2DItemShowOption.WhenMoving | View2DItemShowOption.WhenSelected;
            ShowBounds = View2DItemShowOption.Always;
            ShowOrigin = View2DItemShowOption.WhenCursorOnTop | View2DItemShowOption.WhenMoving | View2DItemShowOption.WhenSelected;

            // Seeds the cached label so the first paint does not count a label change.
            currentPackageLabel = this.package.LabelPosition;

            DisplayLabels = false;

            // With the default false the setter sees no change, so InitializeImages is not called
            // from here.
            DisplayTransparent = displayTransparent;

            // Box mask 0x0005, the OverHang and GripperClamps bits.
            CollisionLayerMask = CollisionLayer.Box;
        }

        /// <summary>
        /// Chooses every state bitmap for the current label position, which is 0 while labels are
        /// hidden. The normal bitmap is alpha-192 when DisplayTransparent is set and plain
        /// otherwise. Each factory call that returns null is replaced by the default bitmap, so no
        /// state is left null.
        /// </summary>
        protected override void InitializeImages()
        {
            ExtendedBitmap defaultBmp = BitmapFactory.DefaultBitmap;

            ExtendedBitmap bmp = null;
            byte labelPosition = GetCurrentLabelPosition();

            // The label angle set is rebuilt with the same position the bitmaps use.
            UpdateLabelSet(labelPosition);

            if (DisplayTransparent)
            {
                bmp = BitmapFactory.GetBoxA192(labelPosition);
            }
            else
            {
                bmp = BitmapFactory.GetBox(labelPosition);
            }

            if (bmp == null)
                bmp = defaultBmp;
            Bitmap = bmp;

            bmp = BitmapFactory.GetBoxRedA255(labelPosition);
            if (bmp == null)
                bmp = defaultBmp;
            InCollisionBitmap = bmp;

            // Selected uses alpha 160, while moving and cursor-on-top share the lighter alpha-80
            // blue.
            bmp = BitmapFactory.GetBoxBlueA160(labelPosition);
            if (bmp == null)
                bmp = defaultBmp;
            SelectedBitmap = bmp;

            bmp = BitmapFactory.GetBoxBlueA80(labelPosition);
            if (bmp == null)
                bmp = defaultBmp;
            IsMovingBitmap = bmp;

            bmp = BitmapFactory.GetBoxBlueA80(labelPosition);
            if (bmp == null)
                bmp = defaultBmp;
            CursorOnTopBitmap = bmp;
        }

        /// <summary>
        /// Maps each bit of the label position to a side angle. For example, 0x05 sets bits 0x01
        /// and 0x04 and gives {270, 90}; 0 leaves the set empty.
        /// </summary>
        void UpdateLabelSet(byte labelPosition)
        {
            labelComboSet.Clear();

            if ((labelPosition & 0x01) != 0)            // Left
                labelComboSet.Add(270);
            if ((labelPosition & 0x02) != 0)            // Top (Bottom if indexed from zero)
                labelComboSet.Add(0);
            if ((labelPosition & 0x04) != 0)            // Right
                labelComboSet.Add(90);
            if ((labelPosition & 0x08) != 0)            // Bottom
                labelComboSet.Add(180);
        }


        /// <summary>
        /// Adds nothing beyond the base status lines.
        /// </summary>
        public override void GetStatusInformation(List<string> lines)
        {
            base.GetStatusInformation(lines);
        }

        /// <summary>
        /// Raw label position of the package, ignoring DisplayLabels; 0 when there is no package.
        /// </summary>
        public byte GetPackageLabelPosition()
        {
            byte labelPosition = 0;
            if (package != null)
            {
                labelPosition = package.LabelPosition;
            }
            return labelPosition;
        }

        /// <summary>
        /// This and the two getters after it return 0 when there is no package.
        /// </summary>
        public double GetTopOverlap()
        {
            double result = 0;
            if (package != null)
            {
                result = package.OverlapTop;
            }
            return result;
        }

        public double GetBottomOverlap()
        {
            double result = 0;
            if (package != null)
            {
                result = package.OverlapBottom;
            }
            return result;
        }

        public double GetSidesOverlap()
        {
            double result = 0;
            if (package != null)
            {
                result = package.OverlapSides;
            }
            return result;
        }

        /// <summary>
        /// Label position used for picking bitmaps; it is forced to 0 while DisplayLabels is false,
        /// whatever the package holds.
        /// </summary>
        byte GetCurrentLabelPosition()
        {
            byte labelPosition = 0;
            if (package != null)
            {
                labelPosition = package.LabelPosition;
            }
            if (!DisplayLabels)
                labelPosition = 0;

            return labelPosition;
        }

        /// <summary>
        /// This and the other ChangeColorTo methods replace only the normal bitmap; the next
        /// InitializeImages, for example after a label or overlap change at paint time, puts back
        /// the plain or alpha-192 box.
        /// </summary>
        public void ChangeColorToNormal()
        {
            ExtendedBitmap defaultBmp = BitmapFactory.DefaultBitmap;

            ExtendedBitmap bmp = null;
            byte labelPosition = GetCurrentLabelPosition();

            bmp = BitmapFactory.GetBox(labelPosition);
            if (bmp == null)
                bmp = defaultBmp;
            Bitmap = bmp;
        }

        public void ChangeColorToTransparentNormal()
        {
            ExtendedBitmap defaultBmp = BitmapFactory.DefaultBitmap;

            ExtendedBitmap bmp = null;
            byte labelPosition = GetCurrentLabelPosition();

            // Alpha 240, nearly opaque.
            bmp = BitmapFactory.GetTransparentBox(labelPosition, 240);
            if (bmp == null)
                bmp = defaultBmp;
            Bitmap = bmp;
        }

        public void ChangeColorToGreen()
        {
            ExtendedBitmap defaultBmp = BitmapFactory.DefaultBitmap;

            ExtendedBitmap bmp = null;
            byte labelPosition = GetCurrentLabelPosition();

            bmp = BitmapFactory.GetBoxGreenA128(labelPosition);
            if (bmp == null)
                bmp = defaultBmp;
            Bitmap = bmp;
        }

        public void ChangeColorToBlue()
        {
            ExtendedBitmap defaultBmp = BitmapFactory.DefaultBitmap;

            ExtendedBitmap bmp = null;
            byte labelPosition = GetCurrentLabelPosition();

            bmp = BitmapFactory.GetBoxBlueA80(labelPosition);
            if (bmp == null)
                bmp = defaultBmp;
            Bitmap = bmp;
        }

        public void ChangeColorToTransparentRed()
        {
            ExtendedBitmap defaultBmp = BitmapFactory.DefaultBitmap;

            ExtendedBitmap bmp = null;
            byte labelPosition = GetCurrentLabelPosition();

            bmp = BitmapFactory.GetBoxRedA96(labelPosition);
            if (bmp == null)
                bmp = defaultBmp;
            Bitmap = bmp;
        }

        /// <summary>
        /// Checks for changes once per world paint so the bitmaps match the package before the base
        /// draws them.
        /// </summary>
        public override void PaintWorldOriented(Graphics graphics)
        {
            if (package != null)
            {
                bool topOverlapChange = (TopOverlap != package.OverlapTop);
                bool bottomOverlapChange = (BottomOverlap != package.OverlapBottom);
                bool sidesOverlapChange = (SidesOverlap != package.OverlapSides);
                bool packageLabelChange;
                bool reloadImage;

                packageLabelChange = currentPackageLabel != package.LabelPosition;
                // The cache is updated even when nothing is reloaded, so a change counts for one
                // paint only.
                currentPackageLabel = package.LabelPosition;

                bool displayLabelsChange = currentDisplayLabels != DisplayLabels;
                currentDisplayLabels = DisplayLabels;

                // A label change forces a reload only while labels are shown. Example: with
                // DisplayLabels false, moving LabelPosition from 1 to 4 reloads nothing, since the
                // bitmaps use 0 either way.
                reloadImage = displayLabelsChange || (DisplayLabels & packageLabelChange);
                if (reloadImage || topOverlapChange || bottomOverlapChange || sidesOverlapChange)
                    InitializeImages();
            }
            base.PaintWorldOriented(graphics);
        }

        /// <summary>
        /// Draws the text overlays after the base screen paint. A value of 0 in any slot means
        /// nothing is drawn there.
        /// </summary>
        public override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            base.PaintScreenOriented(graphics, OrientationOnScreen, drawFont, drawBrush);

            Font fnt = drawFont;
            /// normalW and normalL are package dimensions as in package.Width and package.Length,
            /// that correspond to Width and Length in the Item.
            double normalW = 0.0;
            double normalL = 0.0;
            int viewWidth = 0, viewL = 0;


            // At 90 or 270 degrees on screen, Width and Length map straight to the drawn width and
            // length; at other angles they are swapped.
            if (OrientationOnScreen == 90 || OrientationOnScreen == 270)
            {
                normalW = Width;
                normalL = Length;
            }
            else
            {
                normalW = Length;
                normalL = Width;
            }

            int cycle = 0;
            int placement = 0;
            int pickZone = 0;
            int placementZone = 0;

            if (layerBuildCycle != null)
            {
                cycle = layerBuildCycle.CycleIndex;
                pickZone = layerBuildCycle.VirtualGripperIndex;
                // Each row is searched for the package whose GripperPackageIndex matches; if
                // several rows match, the last one sets the zone.
                if (pickPackageIndex != 0)
                {
                    foreach (Row row in layerBuildCycle.PickInformation.Rows)
                    {
                        var query = from packs in row.Packages where packs.GripperPackageIndex == pickPackageIndex select packs;
                        if (query.Count() > 0)
                        {
                            PackageInfo package = query.ElementAt(0);
                            placementZone = package.GripperZoneIndex;
                        }
                    }
                }
            }
            // The local placement shadows the field, so this.placement is needed here.
            if (this.placement != null)
            {
                placement = this.placement.PlacementIndex;
            }
            if (placementPackageInfo != null)
            {
                placementZone = placementPackageInfo.GripperZoneIndex;
            }

            // Text is centred on x = W/4 at y = L/4. Example: W 400, L 300 and a text width of 20
            // give x = 100 - 10 = 90 and y = 75.
            if (pickRowIndex != 0)
            {
                viewL = (int) (normalL/4);
                viewWidth = (int) (normalW/4);

                string pickIx = pickRowIndex.ToString();
                SizeF size = graphics.MeasureString(pickIx, fnt);
                /// Adjust the string position elative to label's size. 
                viewWidth -= (int) (size.Width/2);
                /// Draw the string.
                graphics.DrawString(pickIx, fnt, drawBrush, viewWidth, viewL);
            }else if (cycle != 0)
            {
                viewL = (int) (normalL/4);
                viewWidth = (int)(normalW/4);

                string label;
                if (DisplayTags)
                    label = View2DStrings.strCycleOnBox + cycle.ToString();
                else
                    label = cycle.ToString();
                SizeF size = graphics.MeasureString(label, fnt);
                /// Adjust the string position elative to label's size. 
                viewWidth -= (int) (size.Width/2);
                /// Draw the string.
                graphics.DrawString(label, fnt, drawBrush, viewWidth, viewL);
            }

            // Same row as above, centred on x = 3W/4.
            if (pickPackageIndex != 0)
            {
                viewL = (int) (normalL/4);
                viewWidth = (int) ((normalW*3)/4);

                string pickIx = pickPackageIndex.ToString();
                SizeF size = graphics.MeasureString(pickIx, fnt);
                /// Adjust the string position elative to label's size. 
                viewWidth -= (int) (size.Width/2);
                /// Draw the string.
                graphics.DrawString(pickIx, fnt, drawBrush, viewWidth, viewL);
            }else if (placement != 0)
            {
                viewL = (int) (normalL/4);
                viewWidth = (int)((normalW*3)/4);

                string label;
                if (DisplayTags)
                    label = View2DStrings.strPlacementOnBox + placement.ToString();
                else
                    label = placement.ToString();
                SizeF size = graphics.MeasureString(label, fnt);
                /// Adjust the string position elative to label's size. 
                viewWidth -= (int) (size.Width/2);
                /// Draw the string.
                graphics.DrawString(label, fnt, drawBrush, viewWidth, viewL);
            }

            // The approach vector image fills the lower-left quarter: x 0 to W/2, y L/2 to L.
            // Nothing is drawn if the factory has no bitmap for that vector.
            if (this.placement != null)
            {
                int ax = (int) this.placement.ApproachVector.X;
                int ay = (int) this.placement.ApproachVector.Y;
                Rectangle destRect = new Rectangle(0, (int)normalL/2, (int)normalW/2, (int)normalL/2);
                ExtendedBitmap bmp = BitmapFactory.GetApproachVector(ax,ay);
                if (bmp != null)
                {
                    graphics.DrawImage(bmp.Bitmap, destRect);
                }
            }

            // The zone is centred on 3W/4 and drawn at y = 3L/4, below the placement number.
            if (placementZone != 0)
            {
                viewL = (int) ((normalL*3)/4);
                viewWidth = (int) ((normalW*3)/4);

                string zone = View2DStrings.strZoneOnBox + placementZone.ToString();
                SizeF size = graphics.MeasureString(zone, fnt);
                /// Adjust the string position elative to label's size. 
                viewWidth -= (int) (size.Width/2);
                /// Draw the string.
                graphics.DrawString(zone, fnt, drawBrush, viewWidth, viewL);
            }

        }
        /// <summary>
        /// Stores the cycle, placement and zone sources that PaintScreenOriented reads on the next
        /// screen paint; any of them may be null, which hides its overlay.
        /// </summary>
        public void SetBuildCycleInformation(LayerBuildCycle layerBuildCycle, Placement placement, PackageInfo placementPackageInfo)
        {
            this.layerBuildCycle = layerBuildCycle;
            this.placement = placement;
            this.placementPackageInfo = placementPackageInfo;
        }

        private enum Borders_t
        {
            RIGHT_SIDE,
            TOP,
            LEFT_SIDE,
            BOTTOM
        }
    }
}
