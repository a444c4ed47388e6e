/*
 * Draws a box image with up to four selectable labels around its edges and translucent overlap
 * bars, and reports which labels the user picks. InitializeImage has to run first, because
 * InitializeOverlap, InitializeLabels and the alignment and orientation methods all read
 * labelSelectorImage, imagePosition, imageSize or context. Label selection is held as a byte
 * bitmask in which bit 2^i stands for view2DItems[i]. OnControlMouseUp builds that mask from the
 * items' selection state and publishes it when it changes. UpdateLabelSelectorView goes the other
 * way, pushing a mask back onto the items. Both paths then redraw the overlap bars on a fresh copy
 * of the box bitmap and reload the context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using PatternGenerator.PatternFileManager;
using static PatternGenerator.PatternFileManager.Globals;
using PatternGenerator.WinformExtensions;
namespace PatternGenerator.View2DItems
{
    public class View2DLabelSelector : View2D
    {
        /// <summary>
        /// Holds the angles (270, 0, 90, 180) of the selected labels, rebuilt from the bitmask by
        /// UpdateLabelSet.
        /// </summary>
        private HashSet<double> labelComboSet;
        /// <summary>
        /// Matched against the literals "OverlapSides", "OverlapTop" and "OverlapBottom" in
        /// CreateOverlapImages; any other string has no effect.
        /// </summary>
        private HashSet<string> OverlapComboSet; //sides /top /bottom

        /// <summary>
        /// Keys 0 to 3 must all be present, because the loops index it from 0 to Count-1 and treat
        /// key i as bit 2^i of the label mask.
        /// </summary>
        private Dictionary<int, View2DItemStaticImage> view2DItems;

        /// <summary>
        /// Each member's integer value becomes a key in LabelOrientation, and its name becomes that
        /// key's string, used by the two conversion methods.
        /// </summary>
        private enum Borders_t { RIGHT_SIDE = 1, //0000 0001
        TOP = 2,    //0000 0010
        LEFT_SIDE = 3,
        BOTTOM = 0
        }


        /// <summary>
        /// Last known label bitmask, compared in OnControlMouseUp so an event is published only
        /// when it changes.
        /// </summary>
        private byte selectedLabelPosition;
        private ControlsEventAggregator eventAggregator;

        private SizeF imageSize;
        private Point3D imagePosition;

        private bool labelSelectionEnabled;
        private bool overlapEnabled;

        private View2DItemStaticImage labelSelectorImage;
        private View2DItemStaticImage[] overlapImageArray;

        private InfeedStationAlignment infeedAlignment;

        /// <summary>
        /// Clean box bitmap kept so CreateOverlapImages can restart from an undrawn copy on every
        /// redraw.
        /// </summary>
        private ExtendedBitmap overlapBmp;
        private Dictionary<int, string> LabelOrientation;
        private ExtendedBitmap BoxWithAxis;

        public View2DLabelSelector()
            : base()
        {
            labelComboSet = new HashSet<double>();
            OverlapComboSet = new HashSet<string>();
        }
        
        /// <summary>
        /// Needs InitializeImage to have set BoxWithAxis and labelSelectorImage. Nothing is drawn
        /// unless overlapEnabled is true.
        /// </summary>
        public void CreateOverlapImages()
        {
            // Alpha 160 makes the fill translucent, so the box drawing still shows through the
            // bars; the opaque brush below is used only to build the outline pens.
            var fillbrush = new SolidBrush(Color.FromArgb(160, 253, 227, 170));
            var pen = new SolidBrush(Color.FromArgb(255,100,10,100));


            // Starting from a clone means bars from an earlier call don't pile up, and a
            // deselected overlap disappears.
            labelSelectorImage.Bitmap = BoxWithAxis.Clone();


            var bitmap = labelSelectorImage.Bitmap.Bitmap;
            // Bars are a fixed 28 pixels thick whatever the bitmap size. Fill and outline use
            // width-1 and height-1 so the outline stays inside the bitmap.
            int tbar_height = 28;
            int sbar_width = 28;
            int ebar_height = 28;



            // Fills full-width bars along the bottom and top edges. For a 200x100 bitmap, the
            // bottom bar starts at y=72 with height 27, and the top bar starts at y=0.
            if(OverlapComboSet.Contains("OverlapSides") && overlapEnabled)
            {
                labelSelectorImage.Bitmap.Graphics.FillRectangle(fillbrush, new Rectangle(0, (bitmap.Height-ebar_height), bitmap.Width-1, ebar_height-1));
                labelSelectorImage.Bitmap.Graphics.DrawRectangle(new Pen(pen), 0, (bitmap.Height-ebar_height), bitmap.Width-1, ebar_height-1);


                labelSelectorImage.Bitmap.Graphics.FillRectangle(fillbrush, new Rectangle(0, 0, bitmap.Width-1, tbar_height-1));
                labelSelectorImage.Bitmap.Graphics.DrawRectangle(new Pen(pen), 0, 0, bitmap.Width - 1, tbar_height - 1);

            }

            // Fills a full-height bar against the right edge: x = Width-28.
            if (OverlapComboSet.Contains("OverlapTop")&& overlapEnabled)
            {

                labelSelectorImage.Bitmap.Graphics.FillRectangle(fillbrush, new Rectangle((bitmap.Width - sbar_width), 0, sbar_width-1, bitmap.Height-1));
                labelSelectorImage.Bitmap.Graphics.DrawRectangle(new Pen(pen), (bitmap.Width-sbar_width), 0, sbar_width-1, bitmap.Height-1);
            }

            // Fills a full-height bar against the left edge, starting at x=0.
            if (OverlapComboSet.Contains("OverlapBottom") && overlapEnabled)
            {
 
                labelSelectorImage.Bitmap.Graphics.FillRectangle(fillbrush, new Rectangle(0, 0, sbar_width-1, bitmap.Height-1));
                labelSelectorImage.Bitmap.Graphics.DrawRectangle(new Pen(pen),0, 0, sbar_width-1, bitmap.Height-1);
             }




        }

        /// <summary>
        /// Sets up the view as fixed: no zoom, no move, no rotation. It creates the box item at the
        /// given position and a fresh context that holds it, so any earlier context is dropped.
        /// </summary>
        public void InitializeImage(ExtendedBitmap bitmap, Point3D position)
        {

            BoxWithAxis = bitmap;
            imageSize = new SizeF(bitmap.Bitmap.Width, bitmap.Bitmap.Height);
            imagePosition = position;

            ZoomEnabled = false;
            MoveEnabled = false;
            RectangleSelectionEnabled = false;
            AutomaticMultipleSelectionEnabled = true;
            RotateEnabled90CW = false;

            context = new View2DContext();
            context.Orientation = 0;

            // The box takes the bitmap's pixel size and orientation 0; SetBoxOrientation later
            // rotates it.
            labelSelectorImage = new View2DItemStaticImage(bitmap.Bitmap.Width, bitmap.Bitmap.Height, position.X, position.Y, position.Z, 0);



            labelSelectorImage.Bitmap = bitmap;

            labelSelectorImage.SelectionEnabled = false;
            labelSelectorImage.CollisionLayerMask = CollisionLayer.None;
            labelSelectorImage.MoveEnabled = false;
            labelSelectorImage.RotateEnabled90CW = false;
            labelSelectorImage.RotateEnabled90CCW = false;
            labelSelectorImage.RotateEnabled180 = false;

            labelSelectorImage.ShowAxis = View2DItemShowOption.Never;
            labelSelectorImage.ShowCoordinates = View2DItemShowOption.Never;
            labelSelectorImage.ShowBounds = View2DItemShowOption.Never;
            labelSelectorImage.DisplayStatusInformation = false;

            context.listOfItems.Add(labelSelectorImage);

            // Rebuilt on each call, so calling this method again does not hit duplicate-key
            // exceptions.
            LabelOrientation = new Dictionary<int, string>();
            foreach (Borders_t border in Enum.GetValues(typeof(Borders_t)))
                LabelOrientation.Add((int)border, border.ToString());
        }

        /// <summary>
        /// Creates four non-interactive items with no bitmaps and links them to the box. Pieces
        /// linked this way presumably move with the box. Needs InitializeImage first.
        /// </summary>
        public void InitializeOverlap(ExtendedBitmap overlapBmp)
        {
            this.overlapBmp = overlapBmp;
            overlapImageArray = new View2DItemStaticImage[4];
            var LabelBitmap = labelSelectorImage.Bitmap.Bitmap; // variable to create overlap layer

            // Indices 0 and 2 are horizontal strips and 1 and 3 are vertical strips. Both use the
            // overlap bitmap's width as their thickness. For a 200x100 box and a 28-pixel-wide
            // overlap bitmap, the strips are 256x28 and 28x156.
            var overlayArrayWidthSides = LabelBitmap.Width + overlapBmp.Bitmap.Width*2;
            var overlayArrayHeightSides = overlapBmp.Bitmap.Width;

            var overlayArrayWidthTopBottom = overlapBmp.Bitmap.Width;
            var overlayArrayHeightTopBottom = LabelBitmap.Height + overlapBmp.Bitmap.Width * 2;


            overlapImageArray[0] = new View2DItemStaticImage(overlayArrayWidthSides, overlayArrayHeightSides, imagePosition.X, imagePosition.Y, ItemLevelZ.Overlap, 0);
            overlapImageArray[3] = new View2DItemStaticImage(overlayArrayWidthTopBottom, overlayArrayHeightTopBottom, imagePosition.X, imagePosition.Y, ItemLevelZ.Overlap, 0);

            overlapImageArray[2] = new View2DItemStaticImage(overlayArrayWidthSides, overlayArrayHeightSides, imagePosition.X, imagePosition.Y, ItemLevelZ.Overlap, 0);
            overlapImageArray[1] = new View2DItemStaticImage(overlayArrayWidthTopBottom, overlayArrayHeightTopBottom, imagePosition.X, imagePosition.Y, ItemLevelZ.Overlap, 0);


            for (var k = 0; k < 4; k++)
            {
                overlapImageArray[k].Bitmap = null;
                overlapImageArray[k].SelectedBitmap = null;
                overlapImageArray[k].CursorOnTopBitmap = null;

                overlapImageArray[k].SelectionEnabled = false;
                overlapImageArray[k].CollisionLayerMask = CollisionLayer.None;
                overlapImageArray[k].MoveEnabled = false;
                overlapImageArray[k].RotateEnabled90CW = false;
                overlapImageArray[k].RotateEnabled90CCW = false;
                overlapImageArray[k].RotateEnabled180 = false;

                overlapImageArray[k].ShowAxis = View2DItemShowOption.Never;
                overlapImageArray[k].ShowCoordinates = View2DItemShowOption.Never;
                overlapImageArray[k].ShowBounds = View2DItemShowOption.Never;
                overlapImageArray[k].DisplayStatusInformation = false;

                labelSelectorImage.AddLinkedItem(overlapImageArray[k]);

            }
          




        }



        /// <summary>
        /// Creates the four label items around the box edges, all at box level, using imagePosition
        /// and imageSize from InitializeImage. Key 1 sits near +Y, key 3 near -Y, key 2 near -X
        /// rotated 90, and key 0 near +X rotated 90. Worked example: a 200x100 box at (0,0) with
        /// 60x20 labels puts key 1 at (0,38), key 3 at (0,-38), key 2 at (-89,0) and key 0 at
        /// (89,0). The ±1 and ±2 offsets pull each label slightly inward from the edge.
        /// </summary>
        public void InitializeLabels(ExtendedBitmap emptyLabelBmp, ExtendedBitmap redLabelsBmp, SizeF labelSize, bool selectionEnabled)
        {
       
            labelSelectionEnabled = selectionEnabled;
            view2DItems = new Dictionary<int, View2DItemStaticImage>(4);
            View2DItemStaticImage item;
            item = new View2DItemStaticImage(
                labelSize.Width, labelSize.Height,
                imagePosition.X, (imagePosition.Y + imageSize.Height / 2 - labelSize.Height / 2) - 2,
                ItemLevelZ.Box, 0);
            view2DItems.Add(1, item);

            item = new View2DItemStaticImage(
                labelSize.Width, labelSize.Height,
                (imagePosition.X - imageSize.Width / 2) + labelSize.Height / 2 + 1, imagePosition.Y,
                ItemLevelZ.Box, 90);
            view2DItems.Add(2, item);

            item = new View2DItemStaticImage(
                labelSize.Width, labelSize.Height,
                imagePosition.X, (imagePosition.Y - imageSize.Height / 2) + labelSize.Height / 2 + 2,
                ItemLevelZ.Box, 0);
            view2DItems.Add(3, item);

            item = new View2DItemStaticImage(
                labelSize.Width, labelSize.Height,
                (imagePosition.X + imageSize.Width / 2) - labelSize.Height / 2 - 1, imagePosition.Y,
                ItemLevelZ.Box, 90);
            view2DItems.Add(0, item);

            // Every label shares the same empty and selected bitmaps. Selection shows as the swap
            // from emptyLabelBmp to redLabelsBmp.
            for (var i = 0; i < view2DItems.Count; i++)
            {
                view2DItems[i].Bitmap = emptyLabelBmp;
                view2DItems[i].SelectedBitmap = redLabelsBmp;
                view2DItems[i].CursorOnTopBitmap = BitmapFactory.GetBoxBlueA80((byte)0);



                // When selectionEnabled is false, clicks can't toggle labels, and OnControlMouseUp
                // also skips all of its work.
                view2DItems[i].SelectionEnabled = selectionEnabled;
                view2DItems[i].CollisionLayerMask = CollisionLayer.None;
                view2DItems[i].MoveEnabled = false;
                view2DItems[i].RotateEnabled90CW = false;
                view2DItems[i].RotateEnabled90CCW = false;
                view2DItems[i].RotateEnabled180 = false;

                view2DItems[i].ShowAxis = View2DItemShowOption.Never;
                view2DItems[i].ShowCoordinates = View2DItemShowOption.Never;
                view2DItems[i].ShowBounds = View2DItemShowOption.Never;
                view2DItems[i].DisplayStatusInformation = false;

                labelSelectorImage.AddLinkedItem(view2DItems[i]);
            }


            context.listOfItems.Add(labelSelectorImage);
            LoadContext(context);
        }


        /// <summary>
        /// When the box is turned to 90 or 270, it is shifted along Y by half the difference of its
        /// side lengths, so its edge stays on the aligned side. With LX=200 and LY=100 the shift is
        /// 50: Left gives y+50, Right gives y-50, and Center leaves y unchanged.
        /// </summary>
        public void SetInfeedAlignment(InfeedStationAlignment alignment, double y)
        {
            infeedAlignment = alignment;

            double valueY = y;
            if (labelSelectorImage.Orientation == 90 || labelSelectorImage.Orientation == 270)
            {
                var diff = Math.Abs(labelSelectorImage.LX / 2 - labelSelectorImage.LY / 2);
                switch (infeedAlignment)
                {
                    case InfeedStationAlignment.Left:
                        valueY += diff;
                        break;
                    case InfeedStationAlignment.Right:
                        valueY -= diff;
                        break;
                }
            }
            // imagePosition.Y is updated too, so labels or overlaps created after this call are
            // placed at the shifted Y.
            imagePosition.Y = valueY;
            labelSelectorImage.CenterPositionY = valueY;
            LoadContext(context);
        }

        public virtual void SetEventAggregator(ControlsEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }


        /// <summary>
        /// Applies a new box angle. Only a quarter-turn change moves the box centre; 0 and 180
        /// degree changes leave it in place. Unlike the other setters, this method does not call
        /// LoadContext.
        /// </summary>
        public void SetBoxOrientation(int newOrientation)
        {
            if (labelSelectorImage != null)
            {
                var diff = newOrientation - labelSelectorImage.Orientation;
                // Brings the change into 0..359 for inputs within one turn. For example, going
                // from 270 to 0 gives (-270+360)%360 = 90, which counts as a quarter turn.
                diff = (diff + 360) % 360;

                labelSelectorImage.Orientation = newOrientation;

                if (diff == 90 || diff == 270)
                {
                    // Half the side-length difference, negated when the box ends up at 0 or 180 so
                    // the shift undoes an earlier one. Example: LX=200, LY=100, 0 to 90 with Left
                    // alignment moves the centre by X-50 and Y+50.
                    var right = Math.Abs(labelSelectorImage.LX / 2 - labelSelectorImage.LY / 2);
                    if (newOrientation == 0 || newOrientation == 180)
                    {
                        right = -right;
                    }


                    switch (infeedAlignment)
                    {
                        case InfeedStationAlignment.Left:
                            labelSelectorImage.CenterPositionX -= right;
                            labelSelectorImage.CenterPositionY += right;
                            break;
                        case InfeedStationAlignment.Right:
                            labelSelectorImage.CenterPositionX -= right;
                            labelSelectorImage.CenterPositionY -= right;
                            break;
                        case InfeedStationAlignment.Center:
                            labelSelectorImage.CenterPositionX -= right;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// After the base class updates item selection on the click, rebuilds the mask from the
        /// items. Example: items 0 and 2 selected gives 1|4 = 5.
        /// </summary>
        protected override void OnControlMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (labelSelectionEnabled)
                {
                    base.OnControlMouseUp(sender, e);

                    byte labelPosition = 0;
                    for (byte i = 0; i < view2DItems.Count; i++)
                    {
                        byte position = (byte)Math.Pow(2, i);
                        if (view2DItems[i].IsSelected)
                        {
                            labelPosition |= position;
                        }
                        else
                        {
                            labelPosition &= (byte)~position;
                        }
                    }
                    // Publishing and the redraw both happen only when the mask changed and an
                    // aggregator has been set. Without an aggregator, the stored mask still
                    // updates but no redraw is triggered here.
                    if (labelPosition != selectedLabelPosition)
                    {
                        selectedLabelPosition = labelPosition;

                        if (eventAggregator != null)
                        {
                            var labelEvent = new LabelPostionChangedEvent(labelPosition);
                            eventAggregator.Publish(labelEvent);
                            UpdateLabelSelectorView(labelPosition, overlapEnabled);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the selection handling is shown to the user as a stack trace
                // rather than propagated to the caller.
                MessageBox.Show(ex.StackTrace);
            }
        }

        /// <summary>
        /// Bit 1 maps to 270, bit 2 to 0, bit 4 to 90 and bit 8 to 180. A mask of 5 gives {270,
        /// 90}; bits above 8 are ignored.
        /// </summary>
        private void UpdateLabelSet(byte labelPosition)
        {

            labelComboSet.Clear();

            if ((labelPosition & 1) != 0) labelComboSet.Add(270);
            if ((labelPosition & 2) != 0) labelComboSet.Add(0);
            if ((labelPosition & 4) != 0) labelComboSet.Add(90);
            if ((labelPosition & 8) != 0) labelComboSet.Add(180);

        }

        private void UpdateOverlapSet(HashSet<string> Overlap)
        {

            OverlapComboSet.Clear();
            // Keeps the caller's set instance itself, so later changes the caller makes to it show
            // up on the next redraw.
            OverlapComboSet = Overlap;


        }


        /// <summary>
        /// Sets each label's selection from bit 2^i of the mask, with no event published, then
        /// redraws the overlaps and reloads. Needs InitializeLabels first, or view2DItems is null.
        /// </summary>
        public void UpdateLabelSelectorView(byte labelPosition, bool overlapEnabled)
        {
            selectedLabelPosition = labelPosition;
            this.overlapEnabled = overlapEnabled;


            for (byte i = 0; i < view2DItems.Count; i++)
            {
                var selected = labelPosition & (byte)Math.Pow(2, i);
                if (selected == 0)
                {
                    view2DItems[i].IsSelected = false;
                }
                else
                {
                    view2DItems[i].IsSelected = true;
                }
            }
            CreateOverlapImages();
            UpdateLabelSet(labelPosition);
            LoadContext(context);
        }


        /// <summary>
        /// Replaces the overlap names and redraws; the bars appear only if overlapEnabled was last
        /// set true by UpdateLabelSelectorView.
        /// </summary>
        public void UpdateOverlapView(HashSet<string> OverlapPosition)
        {

            UpdateOverlapSet(OverlapPosition);
            CreateOverlapImages();
            LoadContext(context);

        }
        /// <summary>
        /// Finds the key whose enum name matches exactly. An unknown name gives the default pair's
        /// key 0, the same result as "BOTTOM". A null argument throws.
        /// </summary>
        public byte ConvertPositionStrToByte(string LabelPosition) 
        {

          return   Convert.ToByte(LabelOrientation.FirstOrDefault(x => x.Value == LabelPosition.ToString()).Key);



        }

        /// <summary>
        /// Accepts only keys 0 to 3; any other value throws KeyNotFoundException.
        /// </summary>
        public string ConvertBytePositionToStr(int LabelPosition)
        {

            return LabelOrientation[LabelPosition].ToString();

        }

    }
}
