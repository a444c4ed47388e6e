/*
 * Draws an infeed conveyor as a static image sized from an infeed station row, and keeps a list of
 * roll images that are laid across its length and linked to it. SetInfeedStationInformation sets
 * the conveyor's length and width and grows or shrinks the roll list to the count the roll pitch
 * gives. It then places every roll and links any roll not yet linked, while Dispose disposes the
 * rolls. Rolls are reused across calls, so only the difference in count is created or destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using PatternGenerator.WinformExtensions;
using PatternGenerator.PatternFileManager;
using System.Windows.Media.Media3D;

namespace PatternGenerator.View2DItems
{
    public class View2DItemInfeedConveyor : View2DItemStaticImage
    {
        /// <summary>
        /// Roll sub-items owned by this conveyor; SetInfeedStationInformation keeps their count in
        /// step with the station and Dispose disposes them.
        /// </summary>
        public List<View2DItem> listOfRollItems
        {
            get;
            set;
        }

        protected PalletizationDataSet palletizationDataSet;
        // Stores Information about item
        protected PalletizationDataSet.InfeedStationRow infeedStationRow = null;

        /// <summary>
        /// The 10 by 10 size passed to the base holds until SetInfeedStationInformation sets Length
        /// and Width.
        /// </summary>
        public View2DItemInfeedConveyor(double CenterPositionX, double CenterPositionY, double CenterPositionZ,
                                            int Orientation) :
            base(10.0, 10.0, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation)
        {

            // The conveyor can be selected and moved but not rotated, and belongs to no collision
            // layer; its rolls carry their own layer.
            SelectionEnabled = true;
            CollisionLayerMask = CollisionLayer.None;
            MoveEnabled = true;
            RotateEnabled90CW = false;
            RotateEnabled90CCW = false;
            RotateEnabled180 = false;

            ShowAxis = View2DItemShowOption.Never;
            ShowCoordinates = View2DItemShowOption.Never;
            ShowOrigin = View2DItemShowOption.Never;
            ShowBounds = View2DItemShowOption.Never;

            // The list is created before InitializeImages is called, so an override of that
            // virtual method, which runs before any derived constructor body, already finds it.
            listOfRollItems = new List<View2DItem>();

            palletizationDataSet = null;

            InitializeImages();
        }

        protected virtual void InitializeImages()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    foreach (View2DItem roll in listOfRollItems)
                        roll.Dispose();
                }
                _disposed = true;
            }
        }

        public virtual void SetInfeedStationInformation(PalletizationDataSet.InfeedStationRow infeedStationRow)
        {
            // Store infeed station for later use
            this.infeedStationRow = infeedStationRow;

            // A null row is stored but leaves the size and the rolls as they were.
            if (infeedStationRow != null)
            {
                Length = infeedStationRow.PositiveConstraintX;
                Width = infeedStationRow.Width;

                // Get conveyor roll components
                double rollPitch = infeedStationRow.RollPitch;
                double floorSpaceBetweenWalls = Length - infeedStationRow.FirstRollOffset;
                if (floorSpaceBetweenWalls < 0) floorSpaceBetweenWalls = 0;
                // With a pitch of zero or less no roll count can be derived, so the existing rolls
                // keep their count and positions.
                if (rollPitch > 0)
                {
                    // Example: Length 1000, FirstRollOffset 50 and RollPitch 100 give 950 / 100 =
                    // 9.5, which rounds up to 10 rolls.
                    int numberOfRolls = (int)Math.Ceiling(floorSpaceBetweenWalls / rollPitch);
                    int numberOfRollAdjustment = numberOfRolls - listOfRollItems.Count();
                    if (numberOfRollAdjustment > 0)
                    {
                        // Add couple of rolls that's missing
                        while (numberOfRollAdjustment-- > 0)
                        {
                            // New rolls start at the origin; the loop below sets their size and
                            // position.
                            View2DItemStaticImage conveyorRoll = new View2DItemStaticImage(infeedStationRow.RollDiameter, Width, 0, 0, ItemLevelZ.None, 0);
                            conveyorRoll.Bitmap = BitmapFactory.ConveyorRoll;
                            conveyorRoll.InCollisionBitmap = BitmapFactory.ConveyorRollRedA255;
                            conveyorRoll.SelectionEnabled = false;
                            conveyorRoll.MoveEnabled = false;
                            conveyorRoll.RotateEnabled90CW = false;
                            conveyorRoll.RotateEnabled90CCW = false;
                            conveyorRoll.RotateEnabled180 = false;
                            conveyorRoll.SnapEnabled = false;
                            conveyorRoll.ShowBounds = View2DItemShowOption.WhenInCollision;
                            conveyorRoll.CollisionLayerMask = CollisionLayer.ConveyorRolls;

                            listOfRollItems.Add(conveyorRoll);
                        }
                    }
                    else if (numberOfRollAdjustment < 0)
                    {
                        // Remove couple of rolls that's to many
                        while (numberOfRollAdjustment++ < 0)
                        {
                            // Rolls are removed from the end and unlinked before disposal, so the
                            // conveyor keeps no reference to a disposed item.
                            View2DItem conveyorRoll = listOfRollItems.Last();
                            listOfRollItems.Remove(conveyorRoll);
                            if (GetListOfLinkedItems().Contains(conveyorRoll))
                                GetListOfLinkedItems().Remove(conveyorRoll);
                            conveyorRoll.Dispose();
                            conveyorRoll = null;
                        }
                    }

                    // Set the height and width, and center position of each roll
                    double currentRollPosition = infeedStationRow.FirstRollOffset;
                    foreach (View2DItem roll in listOfRollItems)
                    {
                        roll.Length = infeedStationRow.RollDiameter;
                        roll.Width = Width;
                        // Rolls are measured from the conveyor's left edge: with center X 0 and
                        // the example above, roll centers fall at -450, -350 and so on up to 450.
                        roll.CenterPositionX = CenterPositionX - Length / 2 + currentRollPosition;
                        roll.CenterPositionY = CenterPositionY;

                        // The check stops repeated calls from linking the same roll twice.
                        if (!GetListOfLinkedItems().Contains(roll))
                            AddLinkedItem(roll);

                        currentRollPosition += rollPitch;
                    }
                }
            }
        }
        public override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            base.PaintScreenOriented(graphics, OrientationOnScreen, drawFont, drawBrush);
        }
    }
}
