/*
 * Builds the items drawn on a 2D view for one pick cycle: the infeed station, the boxes picked in
 * that cycle, the gripper holding them and a robot image. SetCyclePick selects the cycle through
 * layerStyleId and cycleId, and Update then refreshes the station, boxes and gripper from the
 * PatternFileHelper in that order before refilling listOfItems. Boxes and gripper are both shifted
 * by the same infeed alignment offset, so they line up on the station. Box items are kept in a
 * pool that only grows, and the gripper and station items are created once and then updated in
 * place until Initialize or Dispose releases them.
 */
using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace PatternGenerator.View2DItems
{
    // This is used for gripper and pick design
    public class View2DContextGripperZoningPick : View2DContextPatternFileBase
    {
        /// <summary>
        /// Created by UpdateInfeedStation the first time the data set has an infeed station, and
        /// set back to null when the station is gone or on Initialize, so every user checks it for
        /// null first.
        /// </summary>
        public System.Collections.Generic.List<View2DItem> listOfInfeedStationItems;
        public View2DItemGripper gripper;
        /// <summary>
        /// Pool of box items reused from cycle to cycle; boxes not used by the current cycle keep
        /// pickPackageIndex 0, and Update leaves those out of the drawn items.
        /// </summary>
        public System.Collections.Generic.List<View2DItem> listOfBoxesOnInfeed;

        public View2DItemStaticImage robotView2DItem;

        /// <summary>
        /// Together with cycleId, picks the LayerBuildCycle through FindCycle in both UpdateBoxes
        /// and UpdateGripper.
        /// </summary>
        public int layerStyleId;
        public int cycleId;

        /// <summary>
        /// Optional; when set, its Checked state decides whether the gripper may move along Y while
        /// no box of the cycle has been placed.
        /// </summary>
        private CheckBox gripperMoveYStatusCheckBox = null;

        /// <summary>
        /// Set only when UpdateGripper found the cycle and its virtual gripper, so a gripper item
        /// kept from an earlier cycle is hidden rather than drawn at an old position.
        /// </summary>
        private bool displayGripper = false;

        public View2DContextGripperZoningPick()
        {
            Allocate();
        }

        public View2DContextGripperZoningPick(PatternFileHelper patternFileHelper)
            : base(patternFileHelper)
        {
            Allocate();
        }

        /// <summary>
        /// Releases the gripper, the station items, every pooled box and the robot image; the
        /// _disposed flag turns repeated calls into no-ops.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (gripper != null)
                    {
                        gripper.Dispose();
                    }

                    if (listOfInfeedStationItems != null)
                    {
                        foreach (View2DItem it in listOfInfeedStationItems)
                        {
                            it.Dispose();
                        }
                    }

                    foreach (View2DItem it in listOfBoxesOnInfeed)
                    {
                        it.Dispose();
                    }

                    if (robotView2DItem != null)
                    {
                        robotView2DItem.Dispose();
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Invalidate asks for a redraw; the new ids only take effect when Update next runs
        /// UpdateBoxes and UpdateGripper.
        /// </summary>
        public void SetCyclePick(int layerStyleId, int cycleId)
        {
            this.layerStyleId = layerStyleId;
            this.cycleId = cycleId;
            this.Invalidate();
        }

        public void SetGripperMoveYStatusCheckBox(CheckBox cb)
        {
            gripperMoveYStatusCheckBox = cb;
        }
        
        /// <summary>
        /// Drops the gripper, the station items and the pooled boxes so the next Update rebuilds
        /// them for the new helper; layerStyleId goes back to 0 while cycleId and the robot item
        /// are kept.
        /// </summary>
        public override void Initialize(PatternFileHelper patternFileHelper)
        {
            base.Initialize(patternFileHelper);

            this.layerStyleId = 0;

            if (gripper != null)
            {
                gripper.Dispose();
            }
            gripper = null;

            if (listOfInfeedStationItems != null)
            {
                foreach (View2DItem it in listOfInfeedStationItems)
                {
                    it.Dispose();
                }
                listOfInfeedStationItems.Clear();
                listOfInfeedStationItems = null;
            }

            foreach (View2DItem it in listOfBoxesOnInfeed)
            {
                it.Dispose();
            }
            listOfBoxesOnInfeed.Clear();
        }

        /// <summary>
        /// Creates the station items the first time a station exists, later updates the same items
        /// in place, and disposes them once the data set no longer holds a station.
        /// </summary>
        protected void UpdateInfeedStation()
        {
            if (patternFileHelper.infeedStationInDataSet != null)
            {
                if (listOfInfeedStationItems == null)
                {
                    listOfInfeedStationItems = View2DItemFactory.CreateInfeedStationItems(patternFileHelper.infeedStationInDataSet, 0, 0, ItemLevelZ.None);
                }
                else
                {
                    View2DItemFactory.UpdateInfeedStationItems(listOfInfeedStationItems, patternFileHelper.infeedStationInDataSet, 0, 0, ItemLevelZ.None);
                }
            }
            else
            {
                if (listOfInfeedStationItems != null)
                {
                    foreach (View2DItem it in listOfInfeedStationItems)
                    {
                        it.Dispose();
                    }
                    listOfInfeedStationItems.Clear();
                    listOfInfeedStationItems = null;
                }
            }
        }

        /// <summary>
        /// Places one pooled box on each package of the current cycle's pick rows. Every box is
        /// first reset to pick index 0 with the current package, so boxes left over from a cycle
        /// with more packages end up hidden by Update.
        /// </summary>
        protected void UpdateBoxes()
        {
            if (patternFileHelper.boxPackageRow == null)
                return;

            // Reset all boxes on infeed
            foreach(View2DItemBox box in listOfBoxesOnInfeed)
            {
                box.pickPackageIndex = 0;
                box.pickRowIndex = 0;
                box.pickRowPackageIndex = 0;

                box.SetPackage(patternFileHelper.boxPackageRow);
            }


            LayerBuildCycle layerBuildCycle = patternFileHelper.FindCycle(layerStyleId, cycleId);

            if (layerBuildCycle != null)
            {
                // Allocate boxes
                int missingBoxes = patternFileHelper.GetRowsPackageCount(layerBuildCycle.PickInformation.Rows) - listOfBoxesOnInfeed.Count();
                while (missingBoxes-- > 0)
                {
                    View2DItemBox box = (View2DItemBox)View2DItemFactory.CreatePackageItem(patternFileHelper.boxPackageRow, 0, 0, ItemLevelZ.Box, 0);

                    // Infeed boxes are only for display, so they are drawn transparent and can be
                    // neither selected nor moved.
                    box.DisplayTransparent = true;
                    box.SelectionEnabled = false;
                    box.MoveEnabled = false;
                    box.DisplayLabels = (patternFileHelper.patternInfo.ConsiderProductLabels != 0);
                    listOfBoxesOnInfeed.Add(box);
                }

                int index = 0;

                // Update packages
                double offsetX = 0;
                double offsetY = 0;

                // Take into account the vertical offset & vertical alignment
                patternFileHelper.GetInfeedAlignmentOffset(ref offsetX, ref offsetY, layerBuildCycle.PickInformation);

                foreach (PatternGenerator.PatternFileManager.Row row in layerBuildCycle.PickInformation.Rows)
                {
                    foreach (PackageInfo packageInfo in row.Packages)
                    {
                        // The pool was grown above to the package count of these rows, so this
                        // index stays in range only while that count covers every package
                        // enumerated here.
                        View2DItemBox box = (View2DItemBox)listOfBoxesOnInfeed[index++];

                        // A GripperPackageIndex of 0 keeps the box hidden, because Update only
                        // draws boxes with a non-zero pick index.
                        box.pickPackageIndex = packageInfo.GripperPackageIndex;
                        box.pickRowIndex = row.RowIndex;
                        box.pickRowPackageIndex = packageInfo.RowPackageIndex;

                        View2DItemFactory.UpdatePackageItem(box, patternFileHelper.boxPackageRow,
                                                            (double)packageInfo.PackageCoordinates.X + offsetX,
                                                            (double)packageInfo.PackageCoordinates.Y + offsetY,
                                                            ItemLevelZ.Box,
                                                            (int)packageInfo.PackageCoordinates.Orientation);

                        box.layerBuildCycle = layerBuildCycle;

                        box.DisplayLabels = (patternFileHelper.patternInfo.ConsiderProductLabels != 0);
                    }
                }
            }
        }

        /// <summary>
        /// Places the gripper for the current cycle. It needs a gripper row, a matching cycle and
        /// its virtual gripper row; if any is missing, displayGripper stays false and the existing
        /// item is left untouched but not drawn.
        /// </summary>
        private void UpdateGripper()
        {
            displayGripper = false;

            if (patternFileHelper.GripperRow != null)
            {
                LayerBuildCycle layerBuildCycle = patternFileHelper.FindCycle(layerStyleId, cycleId);

                if (layerBuildCycle != null)
                {
                    //Display the gripper                    
                    PalletizationDataSet.VirtualGripperRow virtualGripperRow = patternFileHelper.GetVirtualGripperRow(layerBuildCycle.VirtualGripperIndex);
                    IEnumerable<PalletizationDataSet.GripperZoneRow> virtualGripperZones = patternFileHelper.GetVirtualGripperZones(layerBuildCycle.VirtualGripperIndex);

                    if (virtualGripperRow != null)
                    {
                        // Gripper center position
                        double offsetX = 0;
                        double offsetY = 0;

                        // Take into account the vertical offset & vertical alignment
                        patternFileHelper.GetInfeedAlignmentOffset(ref offsetX, ref offsetY, layerBuildCycle.PickInformation);

                        // Pick coordinates plus the infeed offset give the tool point;
                        // GetGripperCenterCoordFromTCP then turns these values into the gripper
                        // center in place through the ref arguments.
                        double gripperCenterX = (double)layerBuildCycle.PickInformation.Coordinates.X + offsetX;
                        double gripperCenterY = (double)layerBuildCycle.PickInformation.Coordinates.Y + offsetY;
                        int orientation = (int)layerBuildCycle.PickInformation.Coordinates.Orientation;

                        // Calcul the center of the gripper from the TCP. The strange thing is that the orientation of the row contain the 
                        // orientation of the package and not the additional orientation for the gripper (true for virtual gripper also)
                        patternFileHelper.GetGripperCenterCoordFromTCP(patternFileHelper.GripperRow, ref gripperCenterX, ref gripperCenterY, orientation);

                        // Grip area
                        IEnumerable<PalletizationDataSet.GripAreaRow> gripAreas = patternFileHelper.GetGripperGripAreas();

                        // Sensors
                        IEnumerable<PalletizationDataSet.SensorRow> sensors = patternFileHelper.GetGripperSensors();

                        // The gripper item is created on the first call and updated in place
                        // afterwards, so the same object survives cycle changes until Initialize
                        // or Dispose.
                        if (gripper == null)
                        {
                            gripper = View2DItemFactory.CreateGripperItem(patternFileHelper.PalletizationDataSet,
                                                                          patternFileHelper.GripperRow, gripAreas, sensors,
                                                                          virtualGripperRow, virtualGripperZones,
                                                                          patternFileHelper.infeedStationInDataSet, patternFileHelper,
                                                                          layerStyleId, cycleId,
                                                                          gripperCenterX, gripperCenterY,
                                                                          ItemLevelZ.Gripper,
                                                                          (int)layerBuildCycle.PickInformation.Coordinates.Orientation,
                                                                          false);
                        }
                        else
                        {
                            View2DItemFactory.UpdateGripperItem(gripper, patternFileHelper.GripperRow, gripAreas, sensors,
                                                                virtualGripperRow, virtualGripperZones,
                                                                patternFileHelper.infeedStationInDataSet, patternFileHelper,
                                                                layerStyleId, cycleId, gripperCenterX, gripperCenterY,
                                                                ItemLevelZ.Gripper,
                                                                (int)layerBuildCycle.PickInformation.Coordinates.Orientation);
                        }

                        gripper.Bitmap = BitmapFactory.SuctionCupGripperA48;
                        gripper.RotateEnabled90CCW = true;
                        gripper.RotateEnabled90CW = true;
                        gripper.HideAxisY = true;

                        // Once any box of the cycle is placed, 180-degree rotation and moves along
                        // X and Y are turned off while the 90-degree rotations stay on. With no
                        // box placed they are enabled, and Y follows the checkbox when one was
                        // given; otherwise MoveEnabledY keeps its previous value.
                        if (patternFileHelper.GetCycleNumberOfBoxPlaced(layerStyleId, cycleId) != 0)
                        {
                            gripper.RotateEnabled180 = false;
                            gripper.MoveEnabledX = false;
                            gripper.MoveEnabledY = false;
                        }
                        else
                        {
                            gripper.RotateEnabled180 = true;
                            gripper.MoveEnabledX = true;
                            if (gripperMoveYStatusCheckBox != null)
                            {
                                gripper.MoveEnabledY = gripperMoveYStatusCheckBox.Checked;
                            }
                        }

                        // Every zone of the gripper is drawn with the same blue bitmap.
                        foreach (View2DItemStaticImage z in gripper.listOfZoneItems)
                        {
                            z.Bitmap = BitmapFactory.BaseBitmapBlueA128;
                        }

                        displayGripper = true;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes station, boxes and gripper, then refills listOfItems in this order: station
        /// items, boxes with a non-zero pick index, the gripper when displayGripper is set, and the
        /// robot image last, before base.Update runs.
        /// </summary>
        public override void Update()
        {
            if (patternFileHelper == null)
                return;

            UpdateInfeedStation();

            UpdateBoxes();

            UpdateGripper();

            listOfItems.Clear();

            if (listOfInfeedStationItems != null)
            {
                listOfItems.AddRange(listOfInfeedStationItems);
            }

            foreach (View2DItemBox box in listOfBoxesOnInfeed)
            {
                if (box.pickPackageIndex != 0)
                {
                    listOfItems.Add(box);
                }
            }

            if (gripper != null && displayGripper)
            {
                listOfItems.Add(gripper);
            }

            if (robotView2DItem != null)
            {
                listOfItems.Add(robotView2DItem);
            }


            base.Update();
        }

        /// <summary>
        /// Shared by both constructors: creates the empty box pool and the robot image item, whose
        /// black bounds are always shown.
        /// </summary>
        private void Allocate()
        {
            listOfBoxesOnInfeed = new List<View2DItem>();

            // Robot
            robotView2DItem = new View2DItemStaticImage(100, 100, 0, 0, 99999, 0);
            robotView2DItem.ShowBounds = View2DItemShowOption.Always;
            robotView2DItem.BoundsPen = Pens.Black;
            robotView2DItem.Bitmap = BitmapFactory.RobotIcon.Clone();
        }
    }
}
