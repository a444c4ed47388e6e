/*
 * Draws a gripper and its child items in a 2D pattern view, built from gripper, grip-area, sensor
 * and zone rows of a PalletizationDataSet. SetPalletizationDataset comes first.
 * SetGripperInformation then sizes the gripper, resolves the TCP and rebuilds the grip-area,
 * sensor, clamp, fork and side-wall items according to the gripper type.
 * SetVirtualGripperAndPickInformation needs the stored gripper row and builds the zone items. Each
 * child list is resized in place: new items are appended and linked, surplus items are unlinked
 * and disposed from the end, and the remaining items are repositioned by index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using PatternGenerator.WinformExtensions;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.View2DItems
{
    /// <summary>
    /// Being abstract, this class is used only through derived types, which can override
    /// InitializeImages and the two Set methods marked virtual.
    /// </summary>
    public abstract class View2DItemGripper : View2DItemStaticImage
    {
        /// <summary>
        /// Holds one View2DItemText per grip-area row, in the order of the rows given to
        /// UpdateGripAreas. The clamp and fork updates index this list by grip-area position, so it
        /// must be sized before they run.
        /// </summary>
        public List<View2DItem> listOfGripArea { get; set; }
        /// <summary>
        /// Sensor items, filled only in the bottom view through UpdateSensors and kept in the order
        /// of the sensor rows.
        /// </summary>
        public List<View2DItem> listOfSensors { get; set; }
        /// <summary>
        /// Clamp paddles in pairs, two per grip area: an even index holds the first paddle of a
        /// pair and the next odd index holds the second.
        /// </summary>
        public List<View2DItem> listOfClamp { get; set; }
        /// <summary>
        /// Forks of the single fork set, or of the first set of a multiple-fork gripper. Their
        /// count is the sum of the per-grip-area fork counts worked out in UpdateGripperForkItems,
        /// and each grip area's forks come one after another in the list.
        /// </summary>
        public List<View2DItem> listOfFork { get; set; }
        /// <summary>
        /// Created on first use by UpdateSideWall and set back to null by ClearSideWall, so null
        /// means no side wall is shown.
        /// </summary>
        public View2DItem sideWallItem { get; set; }
        /// <summary>
        /// Second fork set, filled only for ForksMultipleFork1 grippers; for the other types
        /// ClearForks2 empties it.
        /// </summary>
        public List<View2DItem> listOfFork2 { get; set; }
        /// <summary>
        /// Second side wall, built and cleared like sideWallItem but used only for
        /// ForksMultipleFork1 grippers.
        /// </summary>
        public View2DItem sideWall2Item { get; set; }
        /// <summary>
        /// Kept index-aligned with listOfZoneItems and listOfZoneDropItems, because
        /// SetVirtualGripperAndPickInformation grows and shrinks all three together, one item each
        /// per step.
        /// </summary>
        public List<View2DItem> listOfForkZoneOpenedConstraintItems { get; set; }
        /// <summary>
        /// One text item per gripper zone row, placed on the rectangle that surrounds that zone's
        /// grip areas.
        /// </summary>
        public List<View2DItem> listOfZoneItems { get; set; }
        public List<View2DItem> listOfZoneDropItems { get; set; }

        /// <summary>
        /// When true, the gripper is seen from below: grip areas and sensors become selectable and
        /// movable, and child Y offsets are added to the TCP. When false, those offsets are
        /// subtracted, and grip-area items are also rotated with the gripper orientation.
        /// </summary>
        protected bool ViewFromBottom { get; set; }

        /// <summary>
        /// Stored by SetGripperInformation even when null. Every update helper reads this field,
        /// and the zone items are built only while it is set.
        /// </summary>
        protected PalletizationDataSet.GripperRow gripperInformation = null;
        /// <summary>
        /// Pick context stored by SetVirtualGripperAndPickInformation. patternFileHelper,
        /// layerStyleId and cycleId feed GetVariableStrokeForkPickOffset, which also shifts the
        /// forks, so a later SetGripperInformation reuses the last values given here.
        /// </summary>
        protected PalletizationDataSet.VirtualGripperRow virtualGripper = null;
        protected IEnumerable<PalletizationDataSet.GripperZoneRow> listOfGripperZones = null;
        protected PalletizationDataSet.InfeedStationRow infeedStationRow = null;
        protected PalletizationDataSet.PackageRow boxToPick = null;
        protected PatternFileHelper patternFileHelper = null;
        protected int layerStyleId = 0;
        protected int cycleId = 0;

        /// <summary>
        /// Null until SetPalletizationDataset is called. While it is null, UpdateGripAreas and
        /// UpdateSensors do nothing and the TCP stays at the item center.
        /// </summary>
        protected PalletizationDataSet palletizationDataSet;
        protected int PlacementId;

        /// <summary>
        /// The base size of 10 by 10 holds only until SetGripperInformation sets Length and Width
        /// from the gripper constraints. The user can rotate the gripper only by 180 degrees.
        /// </summary>
        protected View2DItemGripper(double CenterPositionX, double CenterPositionY, double CenterPositionZ, int Orientation, bool viewFromBottom)
            : base(10, 10, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation)
        {
            SelectionEnabled = true;
            CollisionLayerMask = CollisionLayer.Gripper;
            MoveEnabled = true;

            RotateEnabled90CW = false;
            RotateEnabled90CCW = false;
            RotateEnabled180 = true;

            ShowAxis = View2DItemShowOption.Always;
            ShowCoordinates = View2DItemShowOption.Never;
            ShowOrigin = View2DItemShowOption.Always;
            ShowBounds = View2DItemShowOption.Always;
            OriginText = View2DStrings.strTcp;

            ViewFromBottom = viewFromBottom;
            DisplayAxisArrows = true;
            // The Y mirror axis is shown only in the top view, the view in which child Y offsets
            // are subtracted from the TCP.
            DisplayMirrorAxisY = (!viewFromBottom);

            // Every child list starts empty rather than null, so the update methods can compare
            // counts straight away. The side walls start as null and are created on demand.
            listOfGripArea = new List<View2DItem>();
            listOfSensors = new List<View2DItem>();
            listOfClamp = new List<View2DItem>();
            listOfFork = new List<View2DItem>();
            sideWallItem = null;
            listOfFork2 = new List<View2DItem>();
            sideWall2Item = null;
            listOfForkZoneOpenedConstraintItems = new List<View2DItem>();
            listOfZoneItems = new List<View2DItem>();
            listOfZoneDropItems = new List<View2DItem>();
            palletizationDataSet = null;
            // InitializeImages is virtual and called here. An override in a derived class
            // therefore runs before that class's own constructor body and cannot rely on fields
            // assigned there.
            InitializeImages();
        }

        /// <summary>
        /// Sets the suction-cup gripper images for the normal, in-collision, selected, moving and
        /// cursor-over states. Derived types can override it to use other images.
        /// </summary>
        protected virtual void InitializeImages()
        {
            Bitmap = BitmapFactory.SuctionCupGripperA128;
            InCollisionBitmap = BitmapFactory.SuctionCupGripperRedA255;
            SelectedBitmap = BitmapFactory.SuctionCupGripperA48;
            IsMovingBitmap = BitmapFactory.SuctionCupGripperA48;
            CursorOnTopBitmap = BitmapFactory.SuctionCupGripperA48;
        }

        /// <summary>
        /// Disposes the child items only when disposing is true; the _disposed flag turns any
        /// repeated call into a no-op. The grip-area and sensor lists are also emptied after their
        /// items are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (listOfGripArea != null)
                    {
                        foreach (View2DItem gripArea in listOfGripArea)
                        {
                            gripArea.Dispose();
                        }
                        listOfGripArea.Clear();
                    }
                    if (listOfSensors != null)
                    {
                        foreach (View2DItem sensor in listOfSensors)
                        {
                            sensor.Dispose();
                        }
                        listOfSensors.Clear();
                    }
                    if (listOfClamp != null)
                    {
                        foreach (View2DItem clamp in listOfClamp)
                        {
                            clamp.Dispose();
                        }
                    }
                    if (listOfFork != null)
                    {
                        foreach (View2DItem fork in listOfFork)
                        {
                            fork.Dispose();
                        }
                    }
                    if (sideWallItem != null)
                    {
                        sideWallItem.Dispose();
                    }
                    if (listOfFork2 != null)
                    {
                        foreach (View2DItem fork in listOfFork2)
                        {
                            fork.Dispose();
                        }
                    }
                    if (sideWall2Item != null)
                    {
                        sideWall2Item.Dispose();
                    }
                    if (listOfForkZoneOpenedConstraintItems != null)
                    {
                        foreach (View2DItem forkZone in listOfForkZoneOpenedConstraintItems)
                        {
                            forkZone.Dispose();
                        }
                    }
                    if (listOfZoneItems != null)
                    {
                        foreach (View2DItem zoneItem in listOfZoneItems)
                        {
                            zoneItem.Dispose();
                        }
                    }
                    if (listOfZoneDropItems != null)
                    {
                        foreach (View2DItem zoneItemDrop in listOfZoneDropItems)
                        {
                            zoneItemDrop.Dispose();
                        }
                    }
                }
                
                _disposed = true;
            }
        }

        /// <summary>
        /// Must come before SetGripperInformation, because the TCP lookup, UpdateGripAreas and
        /// UpdateSensors all skip their work while the dataset is null.
        /// </summary>
        public void SetPalletizationDataset(PalletizationDataSet palletizationDataSet)
        {
            this.palletizationDataSet = palletizationDataSet;
        }

        /// <summary>
        /// Resizes the gripper from its constraints, resolves the TCP and rebuilds the grip areas,
        /// plus the sensors in the bottom view. It then keeps only the child items that suit the
        /// gripper type and clears the rest. A null gripper row is stored but changes nothing else,
        /// so the previous child items stay in place.
        /// </summary>
        public virtual void SetGripperInformation(PalletizationDataSet.GripperRow gripperInformation, IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas, IEnumerable<PalletizationDataSet.SensorRow> listOfSensors)
        {
            this.gripperInformation = gripperInformation;
            if (gripperInformation != null)
            {
                // The TCP starts at the item center and is passed by ref to
                // GetGripperTCPFromCenterCoord, which can overwrite both values. The last argument
                // is true in the top view and false in the bottom view.
                double GripperTcpX = CenterPositionX;
                double GripperTcpY = CenterPositionY;
                int GripperOrientation = Orientation;
                if (palletizationDataSet != null)
                {
                    palletizationDataSet.GetGripperTCPFromCenterCoord(gripperInformation, ref GripperTcpX, ref GripperTcpY, Orientation, (!ViewFromBottom));
                }

                // Example: PositiveConstraintX 300 and NegativeConstraintX 100 give LX = 400, so
                // the gripper is 400 long and OriginOffsetX is -(200 - 100) = -100. The Y axis
                // follows the same pattern with the Y constraints.
                double LX = gripperInformation.PositiveConstraintX + gripperInformation.NegativeConstraintX;
                double LY = gripperInformation.PositiveConstraintY + gripperInformation.NegativeConstraintY;
                Length = LX;
                Width = LY;

                // Both views use the same X offset; only the Y offset changes sign, matching the
                // sign flip used for every child's Y position. Sensors are rebuilt only in the
                // bottom view.
                if (ViewFromBottom)
                {
                    OriginOffsetX = -(LX / 2 - gripperInformation.NegativeConstraintX); //X Pos Item (-half of the gripper Length) + Negative Constraint X
                    OriginOffsetY = -(LY / 2 - gripperInformation.NegativeConstraintY); //Y Pos Item (-half of the gripper width) + Negative Constraint Y
                    UpdateSensors(listOfSensors);
                }
                else
                {
                    OriginOffsetX = -(LX / 2 - gripperInformation.NegativeConstraintX);
                    OriginOffsetY = +(LY / 2 - gripperInformation.NegativeConstraintY);
                }

                // Runs before the type switch because the clamp and fork updates index
                // listOfGripArea by grip-area position and, in the bottom view, attach their items
                // to those grip-area items.
                UpdateGripAreas(listOfGripAreas, GripperTcpX, GripperTcpY, GripperOrientation);

                // Each branch clears the child items its type does not use and rebuilds the ones
                // it does. A type not listed leaves all clamp, fork and side-wall items as they
                // were.
                switch ((Globals.GripperType)gripperInformation.Type)
                {
                    // A suction cup uses only the grip-area items built above, so every clamp,
                    // fork and side-wall item is removed.
                    case (Globals.GripperType.SuctionCup):
                        ClearClamps();
                        ClearForks();
                        ClearSideWall();
                        ClearForkOpenedConstraint();
                        ClearForks2();
                        ClearSideWall2();

                        break;
                    case (Globals.GripperType.MechanicalGripper):
                    case (Globals.GripperType.MechanicalSideGripper):
                        ClearForks();
                        ClearSideWall();
                        ClearForkOpenedConstraint();
                        ClearForks2();
                        ClearSideWall2();

                        // Clamp grippers lose all forks and side walls and get two paddles per
                        // grip area.
                        UpdateGripperClampItems(listOfClamp, listOfGripAreas, GripperTcpX, GripperTcpY, GripperOrientation);

                        break;
                    case (Globals.GripperType.ForksConstantSensor):
                    case (Globals.GripperType.ForksVariableSensor):
                    case (Globals.GripperType.ForksVariableNoSensor):
                        ClearClamps();
                        ClearForks2();
                        ClearSideWall2();
                        // Single fork set: each fork takes its grip area's LY as its width, and
                        // one side wall is added.
                        UpdateGripperForkItems(listOfFork, listOfGripAreas, GripperTcpX, GripperTcpY, GripperOrientation, Globals.GripAreaForkSet.Fork);
                        UpdateSideWall(GripperTcpX, GripperTcpY, GripperOrientation);

                        break;
                    // Both fork sets are built. Fork1 must run before Fork2, because in the bottom
                    // view only the Fork1 pass clears the grip-area items' linked lists before
                    // both passes attach their forks.
                    case (Globals.GripperType.ForksMultipleFork1):
                        ClearClamps();
                        UpdateGripperForkItems(listOfFork, listOfGripAreas, GripperTcpX, GripperTcpY, GripperOrientation, Globals.GripAreaForkSet.Fork1);
                        UpdateSideWall(GripperTcpX, GripperTcpY, GripperOrientation);
                        UpdateGripperForkItems(listOfFork2, listOfGripAreas, GripperTcpX, GripperTcpY, GripperOrientation, Globals.GripAreaForkSet.Fork2);
                        UpdateSideWall2(GripperTcpX, GripperTcpY, GripperOrientation);

                        break;
                }
            }
        }


        /// <summary>
        /// Stores the pick context. Then, when the zones, the virtual gripper and the gripper row
        /// are all present, it keeps one zone item, one drop item and one fork-opened constraint
        /// item per gripper zone and places them from each zone's grip areas. If any of the three
        /// is null, the fields are still stored but no item changes.
        /// </summary>
        public virtual void SetVirtualGripperAndPickInformation(PalletizationDataSet.VirtualGripperRow virtualGripper, IEnumerable<PalletizationDataSet.GripperZoneRow> listOfGripperZones, PalletizationDataSet.InfeedStationRow infeedStationRow, PatternFileHelper patternFileHelper, int layerStyleId, int cycleId)
        {
            this.virtualGripper = virtualGripper;
            this.listOfGripperZones = listOfGripperZones;
            this.infeedStationRow = infeedStationRow;
            this.patternFileHelper = patternFileHelper;
            this.layerStyleId = layerStyleId;
            this.cycleId = cycleId;

            if ((this.listOfGripperZones != null) && (virtualGripper != null) && (gripperInformation != null))
            {
                //Check if sufficient gripper zone item
                int deltaOfLength = this.listOfGripperZones.Count() - listOfZoneItems.Count();

                // deltaOfLength is the zone count minus the existing zone items. With 3 zones and
                // 5 items it is -2, so two triplets are removed from the end; with 3 zones and 1
                // item it is 2, so two triplets are added.
                if (deltaOfLength > 0)
                {
                    // deltaOfLength-- > 0 compares before it decrements, so the body runs exactly
                    // deltaOfLength times.
                    while (deltaOfLength-- > 0)
                    {
                        View2DItemText GripperZoneItem = new View2DItemText(10, 10, 0, 0, ItemLevelZ.GripperZone, 0);
                        GripperZoneItem.SelectionEnabled = false;
                        GripperZoneItem.MoveEnabled = false;
                        GripperZoneItem.RotateEnabled90CW = false;
                        GripperZoneItem.RotateEnabled90CCW = false;
                        GripperZoneItem.RotateEnabled180 = false;
                        GripperZoneItem.SnapEnabled = false;
                        GripperZoneItem.ShowBounds = View2DItemShowOption.Always;
                        listOfZoneItems.Add(GripperZoneItem);

                        View2DItemText ZoneDropItem = new View2DItemText(0, 0, 0, 0, ItemLevelZ.GripperZone, 0);
                        ZoneDropItem.SelectionEnabled = false;
                        ZoneDropItem.MoveEnabled = false;
                        ZoneDropItem.RotateEnabled90CW = false;
                        ZoneDropItem.RotateEnabled90CCW = false;
                        ZoneDropItem.RotateEnabled180 = false;
                        ZoneDropItem.SnapEnabled = false;
                        ZoneDropItem.ShowBounds = View2DItemShowOption.Always;
                        listOfZoneDropItems.Add(ZoneDropItem);

                        // The fork-opened constraint item collides against the Box layer, uses
                        // ConstraintRedA255 as its in-collision image and shows its bounds only
                        // while in collision.
                        View2DItemStaticImage forkZoneOpenedConstraintItem = new View2DItemStaticImage(0, 0, 0, 0, ItemLevelZ.GripperForks, 0);
                        forkZoneOpenedConstraintItem.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
                        forkZoneOpenedConstraintItem.CollisionLayerMask = CollisionLayer.Box;
                        forkZoneOpenedConstraintItem.SelectionEnabled = false;
                        forkZoneOpenedConstraintItem.MoveEnabled = false;
                        forkZoneOpenedConstraintItem.RotateEnabled90CW = false;
                        forkZoneOpenedConstraintItem.RotateEnabled90CCW = false;
                        forkZoneOpenedConstraintItem.RotateEnabled180 = false;
                        forkZoneOpenedConstraintItem.SnapEnabled = false;
                        forkZoneOpenedConstraintItem.ShowBounds = View2DItemShowOption.WhenInCollision;
                        listOfForkZoneOpenedConstraintItems.Add(forkZoneOpenedConstraintItem);
                    }
                }
                else if (deltaOfLength < 0)
                {
                    // Each step removes the last item of all three lists, so the lists keep the
                    // same length. An item still linked to the gripper is unlinked before it is
                    // disposed.
                    while (deltaOfLength++ < 0)
                    {
                        View2DItem GripperZoneItem = listOfZoneItems.Last();
                        listOfZoneItems.Remove(GripperZoneItem);
                        if (GetListOfLinkedItems().Contains(GripperZoneItem))
                        {
                            GetListOfLinkedItems().Remove(GripperZoneItem);
                        }
                        GripperZoneItem.Dispose();
                        GripperZoneItem = null;

                        GripperZoneItem = listOfZoneDropItems.Last();
                        listOfZoneDropItems.Remove(GripperZoneItem);
                        if (GetListOfLinkedItems().Contains(GripperZoneItem))
                        {
                            GetListOfLinkedItems().Remove(GripperZoneItem);
                        }
                        GripperZoneItem.Dispose();
                        GripperZoneItem = null;

                        GripperZoneItem = listOfForkZoneOpenedConstraintItems.Last();
                        listOfForkZoneOpenedConstraintItems.Remove(GripperZoneItem);
                        if (GetListOfLinkedItems().Contains(GripperZoneItem))
                        {
                            GetListOfLinkedItems().Remove(GripperZoneItem);
                        }
                        GripperZoneItem.Dispose();
                        GripperZoneItem = null;
                    }
                }

                //Update gripper zone items
                int indexOfGripperZoneID = 0;
                // Zones and the three item lists are walked together by one index, which stays in
                // range because the lists were just sized to the zone count.
                foreach (PalletizationDataSet.GripperZoneRow gripperZone in this.listOfGripperZones)
                {
                    View2DItem GripperZoneItem = listOfZoneItems[indexOfGripperZoneID];
                    View2DItem GripperZoneDropItem = listOfZoneDropItems[indexOfGripperZoneID];
                    View2DItem forkZoneOpenedConstraintItem = listOfForkZoneOpenedConstraintItems[indexOfGripperZoneID];
                    ++indexOfGripperZoneID;

                    // Picks the zone grip-area links that match this gripper, this virtual gripper
                    // and this zone. palletizationDataSet is used here without a null check, so it
                    // must already be set when this method runs.
                    IEnumerable<PalletizationDataSet.ZoneGripAreaRow> zoneGripAreas =
                        palletizationDataSet.ZoneGripArea.Where(zga => zga.GripperID == gripperInformation.GripperID
                                                                    && zga.VirtualGripperID == virtualGripper.VirtualGripperID
                                                                    && zga.GripperZoneID == gripperZone.GripperZoneID);

                    List<Rectangular> listOfRectangles = new List<Rectangular>();

                    if (zoneGripAreas != null)
                    {
                        foreach (PalletizationDataSet.ZoneGripAreaRow zoneGripArea in zoneGripAreas)
                        {
                            if (zoneGripArea.GripAreaRowParent != null)
                            {
                                // Only grip areas whose LX and LY are both above zero add a
                                // rectangle, built at the grip area's center with zeros for the
                                // last two arguments.
                                if ((zoneGripArea.GripAreaRowParent.LX > 0) && (zoneGripArea.GripAreaRowParent.LY > 0))
                                {
                                    listOfRectangles.Add(new Rectangular(
                                        zoneGripArea.GripAreaRowParent.LX,
                                        zoneGripArea.GripAreaRowParent.LY,
                                        zoneGripArea.GripAreaRowParent.CenterPositionX,
                                        zoneGripArea.GripAreaRowParent.CenterPositionY,
                                        0,
                                        0));
                                }
                            }
                        }
                        // When no grip area qualifies, the zone items keep their previous geometry
                        // and are not linked in this pass.
                        if (listOfRectangles.Count > 0)
                        {
                            // The rectangle surrounding the zone's grip areas is written into the
                            // zone item's Rectangular, built from the grip-area centers. The lines
                            // below then add the TCP.
                            Calcul.FindRectangularSurroundingItems(listOfRectangles, GripperZoneItem.Rectangular);
                            GripperZoneItem.UpdateLXLY();
                            double GripperTcpX = CenterPositionX;
                            double GripperTcpY = CenterPositionY;
                            if (palletizationDataSet != null)
                            {
                                palletizationDataSet.GetGripperTCPFromCenterCoord(gripperInformation, ref GripperTcpX, ref GripperTcpY, Orientation, (!ViewFromBottom));

                                // Example: a zone centered at (40, 30) with the TCP at (1000, 500)
                                // lands at (1040, 530) in the bottom view and at (1040, 470) in
                                // the top view, before rotation.
                                GripperZoneItem.CenterPositionX += GripperTcpX;
                                if (ViewFromBottom)
                                    GripperZoneItem.CenterPositionY = GripperTcpY + GripperZoneItem.CenterPositionY;
                                else
                                    GripperZoneItem.CenterPositionY = GripperTcpY - GripperZoneItem.CenterPositionY;
                                // Orientation is reset to 0 before RotateAround receives the TCP
                                // and the gripper Orientation. Every child item in this class is
                                // placed in this same reset-then-rotate order.
                                GripperZoneItem.Orientation = 0;
                                Calcul.RotateAround(GripperZoneItem.Rectangular, GripperTcpX, GripperTcpY, Orientation);
                                GripperZoneItem.UpdateLXLY();

                                //Add item if gripper is not viewed from bottom and if config is forks fix
                                if ((!ViewFromBottom) && ((gripperInformation.Type == (int)Globals.GripperType.ForksConstantSensor) || (gripperInformation.Type == (int)Globals.GripperType.ForksVariableSensor) || (gripperInformation.Type == (int)Globals.GripperType.ForksVariableNoSensor)))
                                {
                                    // Only in the top view of a single-set fork gripper does the
                                    // constraint item take the zone's surrounding rectangle,
                                    // widened by 25.
                                    Calcul.FindRectangularSurroundingItems(listOfRectangles, forkZoneOpenedConstraintItem.Rectangular);
                                    forkZoneOpenedConstraintItem.Rectangular.width += 25;
                                    forkZoneOpenedConstraintItem.UpdateLXLY();
                                    forkZoneOpenedConstraintItem.CenterPositionX += GripperTcpX;
                                    forkZoneOpenedConstraintItem.CenterPositionY = GripperTcpY - forkZoneOpenedConstraintItem.CenterPositionY;
                                    // Trace for a zone 100 wide centered 50 from the TCP, taking
                                    // Width as the enlarged 125. The center goes to TcpY - 50,
                                    // then minus 62.5 and minus another 50, ending at TcpY -
                                    // 162.5. The item then spans TcpY - 225 to TcpY - 100, so it
                                    // starts exactly at the zone's edge at TcpY - 100.
                                    forkZoneOpenedConstraintItem.CenterPositionY -= (forkZoneOpenedConstraintItem.Width / 2);
                                    forkZoneOpenedConstraintItem.CenterPositionY -= ((forkZoneOpenedConstraintItem.Width - 25) / 2); //=> Don't take in account the 25mm added
                                    forkZoneOpenedConstraintItem.Orientation = 0;
                                    Calcul.RotateAround(forkZoneOpenedConstraintItem.Rectangular, GripperTcpX, GripperTcpY, Orientation);
                                    forkZoneOpenedConstraintItem.UpdateLXLY();
                                    if (!GetListOfLinkedItems().Contains(forkZoneOpenedConstraintItem))
                                    {
                                        AddLinkedItem(forkZoneOpenedConstraintItem);
                                    }
                                }

                                // The variable-stroke pick offset comes from patternFileHelper for
                                // the stored layer style and cycle, and is zero when there is no
                                // helper.
                                double offsetOfZone = 0;
                                if (patternFileHelper != null)
                                {
                                    offsetOfZone = patternFileHelper.GetVariableStrokeForkPickOffset(layerStyleId, cycleId);
                                }
                                // The shift follows the gripper orientation: 0 subtracts from Y,
                                // 90 adds to X, 180 adds to Y, and any other value, such as 270,
                                // subtracts from X. With an offset of 30 at 90 degrees, a zone at
                                // X 1040 moves to 1070.
                                if (Orientation == 0)
                                {
                                    GripperZoneItem.CenterPositionY -= offsetOfZone;
                                }
                                else if (Orientation == 90)
                                {
                                    GripperZoneItem.CenterPositionX += offsetOfZone;
                                }
                                else if (Orientation == 180)
                                {
                                    GripperZoneItem.CenterPositionY += offsetOfZone;
                                }
                                else
                                {
                                    GripperZoneItem.CenterPositionX -= offsetOfZone;
                                }

                                // The Contains guard keeps repeated calls from linking the same
                                // item twice.
                                if (!GetListOfLinkedItems().Contains(GripperZoneItem))
                                {
                                    AddLinkedItem(GripperZoneItem);
                                }
                                if (!GetListOfLinkedItems().Contains(GripperZoneDropItem))
                                {
                                    AddLinkedItem(GripperZoneDropItem);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Draws the gripper only through the base implementation, adding nothing of its own.
        /// </summary>
        public override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            base.PaintScreenOriented(graphics, OrientationOnScreen, drawFont, drawBrush);
        }

        /// <summary>
        /// Keeps two paddle items per grip area and places them on both sides of it along Y, using
        /// the gripper's paddle position, stroke and thickness. In the bottom view each pair is
        /// also attached to the matching grip-area item after that item's linked items are cleared,
        /// so listOfGripArea must already hold one item per grip area.
        /// </summary>
        protected void UpdateGripperClampItems(List<View2DItem> listOfGripperClampItems, IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas, double GripperTcpX, double GripperTcpY, int GripperOrientation)
        {

            int expectedListOfClampItemsCount = 2 * listOfGripAreas.Count();
            // deltaOfItemsCount starts as the current item count and is compared with the target.
            // With 3 grip areas the target is 6: 2 existing items grow to 6 in two steps of one
            // pair each, and 10 items shrink to 6 through four removals.
            int deltaOfItemsCount = listOfGripperClampItems.Count;

            if (deltaOfItemsCount < expectedListOfClampItemsCount)
            {
                while(deltaOfItemsCount < expectedListOfClampItemsCount)
                {
                    // Items are added in pairs, first paddle then second, so even indexes stay
                    // first paddles and odd indexes stay second paddles.
                    deltaOfItemsCount += 2;

                    var itemSideWall = new View2DItemStaticImage(1, 1, 0, 0, 0, 0);
                    var itemSideWall2 = new View2DItemStaticImage(1, 1, 0, 0, 0, 0);

                    //Side Wall Item to visualize Clamps
                    itemSideWall.Bitmap = BitmapFactory.GripperForkSideWall;
                    itemSideWall.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
                    itemSideWall.SelectionEnabled = false;

                    // Clamp paddles use the GripperClamps collision layer and cannot be selected,
                    // moved or rotated by the user.
                    itemSideWall.CollisionLayerMask = CollisionLayer.GripperClamps;

                    itemSideWall.MoveEnabled = false;
                    itemSideWall.RotateEnabled90CW = false;
                    itemSideWall.RotateEnabled90CCW = false;
                    itemSideWall.RotateEnabled180 = false;
                    itemSideWall.DisplayStatusInformation = false;
                    itemSideWall.ShowAxis = View2DItemShowOption.Never;
                    itemSideWall.ShowCoordinates = View2DItemShowOption.Never;
                    itemSideWall.ShowBounds = View2DItemShowOption.Always;

                    itemSideWall2.Bitmap = BitmapFactory.GripperForkSideWall2;
                    itemSideWall2.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
                    itemSideWall2.SelectionEnabled = false;

                    itemSideWall2.CollisionLayerMask = CollisionLayer.GripperClamps;

                    itemSideWall2.MoveEnabled = false;
                    itemSideWall2.RotateEnabled90CW = false;
                    itemSideWall2.RotateEnabled90CCW = false;
                    itemSideWall2.RotateEnabled180 = false;
                    itemSideWall2.DisplayStatusInformation = false;
                    itemSideWall2.ShowAxis = View2DItemShowOption.Never;
                    itemSideWall2.ShowCoordinates = View2DItemShowOption.Never;
                    itemSideWall2.ShowBounds = View2DItemShowOption.Always;

                    listOfGripperClampItems.Add(itemSideWall);
                    listOfGripperClampItems.Add(itemSideWall2);
                    AddLinkedItem(itemSideWall);
                    AddLinkedItem(itemSideWall2);
                }
            }
            else if (deltaOfItemsCount > expectedListOfClampItemsCount)
            {
                // The comparison runs before the decrement, so removal stops as soon as the count
                // reaches the target. Each removed item is unlinked, dropped from the list and
                // disposed.
                while (deltaOfItemsCount-- > expectedListOfClampItemsCount)
                {
                    View2DItem lastItem = listOfGripperClampItems.Last();
                    RemoveLinkedItem(lastItem);
                    listOfGripperClampItems.Remove(lastItem);
                    lastItem.Dispose();
                }
            }

            int i1, i2;
            i1 = 0; // itemclamp
            i2 = 0; // gripper number
            foreach (PalletizationDataSet.GripAreaRow gripArea in listOfGripAreas)
            {
                View2DItem itemClampPaddle1 = listOfGripperClampItems[i1];
                View2DItem itemClampPaddle2 = listOfGripperClampItems[i1 + 1];

                if (ViewFromBottom)
                {
                    // Clearing the grip-area item's linked items drops the paddles attached by an
                    // earlier call before this pair is attached again below.
                    listOfGripArea[i2].ClearLinkedItems();
                }
                i1 += 2;


                // Each paddle is as long as the grip area's LX and as wide as its own thickness,
                // and is centered in X on the grip area.
                itemClampPaddle1.Length = gripArea.LX;
                itemClampPaddle1.Width = gripperInformation.Paddle1ThicknessY;
                itemClampPaddle1.CenterPositionZ = ItemLevelZ.GripperClamps;
                itemClampPaddle1.CenterPositionX = GripperTcpX + gripArea.CenterPositionX;
                // Example in the bottom view: Paddle1PositionY 100, Paddle1StrokeY 20 and
                // thickness 10 put paddle 1 at TcpY + 125. The top view uses TcpY - 125.
                if (ViewFromBottom)
                    itemClampPaddle1.CenterPositionY = GripperTcpY + (gripperInformation.Paddle1PositionY + gripperInformation.Paddle1StrokeY + gripperInformation.Paddle1ThicknessY / 2);
                else
                    itemClampPaddle1.CenterPositionY = GripperTcpY - (gripperInformation.Paddle1PositionY + gripperInformation.Paddle1StrokeY + gripperInformation.Paddle1ThicknessY / 2);
                itemClampPaddle1.Orientation = 0;
                Calcul.RotateAround(itemClampPaddle1.Rectangular, GripperTcpX, GripperTcpY, GripperOrientation);
                itemClampPaddle1.UpdateLXLY();

                itemClampPaddle2.Length = gripArea.LX;
                
                itemClampPaddle2.Width = gripperInformation.Paddle2ThicknessY;
                itemClampPaddle2.CenterPositionZ = ItemLevelZ.GripperClamps;
                itemClampPaddle2.CenterPositionX = GripperTcpX + gripArea.CenterPositionX;
                // Paddle 2 subtracts its stroke and half its thickness instead. Paddle2PositionY
                // -100, stroke 20 and thickness 10 give TcpY - 125 in the bottom view, so a larger
                // stroke pushes the two paddles further apart.
                if (ViewFromBottom)
                    itemClampPaddle2.CenterPositionY = GripperTcpY + (gripperInformation.Paddle2PositionY - gripperInformation.Paddle2StrokeY - gripperInformation.Paddle2ThicknessY / 2);
                else
                    itemClampPaddle2.CenterPositionY = GripperTcpY - (gripperInformation.Paddle2PositionY - gripperInformation.Paddle2StrokeY - gripperInformation.Paddle2ThicknessY / 2);
                itemClampPaddle2.Orientation = 0;
                Calcul.RotateAround(itemClampPaddle2.Rectangular, GripperTcpX, GripperTcpY, GripperOrientation);
                itemClampPaddle2.UpdateLXLY();
                if (ViewFromBottom)
                {
                    listOfGripArea[i2].AddLinkedItem(itemClampPaddle1);
                    listOfGripArea[i2].AddLinkedItem(itemClampPaddle2);
                }
                i2++;
            }
        }

        /// <summary>
        /// Works out how many forks fit in each grip area, resizes the fork list to the total, then
        /// places each grip area's forks at a fixed pitch from its lower X edge. Nothing happens
        /// when ForkPitchX is zero or less. forkSet picks the fork width and Y position: the grip
        /// area's own LY and center for Fork, the maximum stroke beside side wall 1 for Fork1, and
        /// beside side wall 2 for Fork2.
        /// </summary>
        protected void UpdateGripperForkItems(List<View2DItem> listOfGripperForkItems, IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas, double GripperTcpX, double GripperTcpY, int gripperOrientation, Globals.GripAreaForkSet forkSet)
        {
            double pitchX = gripperInformation.ForkPitchX;


            if (pitchX > 0)
            {
                int listOfGripAreasCount = listOfGripAreas.Count();
                int[] logicGripAreaCounters = new int[listOfGripAreasCount];

                int countOfForkNeeded = 0;
                int indexOfLogicGripArea = 0;
                foreach (PalletizationDataSet.GripAreaRow gripArea in listOfGripAreas)
                {
                    if (gripArea.LX >= gripperInformation.ForkWidthX)
                    {
                        // Example: LX 500, ForkWidthX 40 and pitch 60 give (500 - 40) / 60 =
                        // 7.667, rounded to 5 decimals and truncated by the int cast to 7, plus 1,
                        // for 8 forks. Rounding to 5 decimals first lets a ratio like 6.9999999
                        // count as 7 before truncation.
                        logicGripAreaCounters[indexOfLogicGripArea] = (int)Math.Round(((gripArea.LX - gripperInformation.ForkWidthX) / pitchX), 5) + 1;
                    }
                    else
                    {
                        // A grip area narrower than one fork gets no forks, but it still holds a
                        // counter slot, so the counter indexes stay aligned with the grip areas.
                        logicGripAreaCounters[indexOfLogicGripArea] = 0;
                    }

                    countOfForkNeeded += logicGripAreaCounters[indexOfLogicGripArea++];
                }

                // The fork list is not split by grip area; the loop below takes forks in order, so
                // the first grip area's forks come first.
                int deltaOfForkItems = countOfForkNeeded - listOfGripperForkItems.Count();

                if (deltaOfForkItems > 0)
                {
                    while (deltaOfForkItems-- > 0)
                    {
                        // New forks start as long as the fork width and as wide as the gripper's
                        // full Y constraint span. The placement loop resets Length and, for the
                        // three known fork sets, Width.
                        double itemBaseLength = gripperInformation.PositiveConstraintY + gripperInformation.NegativeConstraintY;
                        View2DItemStaticImage forkItem = new View2DItemStaticImage(gripperInformation.ForkWidthX, itemBaseLength, 0, 0, ItemLevelZ.GripperForks, 0);
                        if (forkSet == Globals.GripAreaForkSet.Fork2)
                        {
                            forkItem.Bitmap = BitmapFactory.GripperFork2;
                        }
                        else
                        {
                            forkItem.Bitmap = BitmapFactory.GripperFork;
                        }
                        forkItem.InCollisionBitmap = BitmapFactory.GripperForkRedA128;
                        forkItem.SelectionEnabled = false;
                        forkItem.MoveEnabled = false;
                        forkItem.RotateEnabled90CW = false;
                        forkItem.RotateEnabled90CCW = false;
                        forkItem.RotateEnabled180 = false;
                        forkItem.SnapEnabled = false;
                        forkItem.ShowBounds = View2DItemShowOption.Always;
                        forkItem.CollisionLayerMask = CollisionLayer.GripperForks;
                        listOfGripperForkItems.Add(forkItem);
                        AddLinkedItem(forkItem);
                    }
                }
                else if (deltaOfForkItems < 0)
                {
                    // Surplus forks are taken from the end of the list, unlinked if they are
                    // linked, and disposed.
                    while (deltaOfForkItems++ < 0)
                    {
                        View2DItem lastForkItem = listOfGripperForkItems.Last();
                        listOfGripperForkItems.Remove(lastForkItem);
                        if (GetListOfLinkedItems().Contains(lastForkItem))
                        {
                            GetListOfLinkedItems().Remove(lastForkItem);
                        }
                        lastForkItem.Dispose();
                        lastForkItem = null;
                    }
                }

                indexOfLogicGripArea = 0;
                int indexOfForkItem = 0;
                foreach (PalletizationDataSet.GripAreaRow gripArea in listOfGripAreas)
                {
                    // In the bottom view the Fork and Fork1 passes clear each grip-area item's
                    // linked items. The Fork2 pass does not, so second-set forks join the first
                    // set's forks on the same grip-area item.
                    if (ViewFromBottom)
                    {
                        if ((forkSet == Globals.GripAreaForkSet.Fork) || (forkSet == Globals.GripAreaForkSet.Fork1))
                        {
                            listOfGripArea[indexOfLogicGripArea].ClearLinkedItems();
                        }
                    }

                    for (int i4 = 0; i4 < logicGripAreaCounters[indexOfLogicGripArea]; i4++)
                    {
                        View2DItem itemFork = listOfGripperForkItems[indexOfForkItem++];

                        itemFork.Length = gripperInformation.ForkWidthX;
                        
                        if (forkSet == Globals.GripAreaForkSet.Fork)
                        {
                            itemFork.Width = gripArea.LY;
                        }
                        else if (forkSet == Globals.GripAreaForkSet.Fork1)
                        {
                            itemFork.Width = gripperInformation.ForkMaxStrokeY;
                        }
                        else if (forkSet == Globals.GripAreaForkSet.Fork2)
                        {
                            itemFork.Width = gripperInformation.Fork2MaxStrokeY;
                        }
                        // Example: a grip area centered at X 0 with LX 500, fork width 40, pitch
                        // 60 and TCP X 1000. Fork 0 sits at 1000 - 250 + 20 = 770 and fork 7 at
                        // 770 + 420 = 1190, spanning 1170 to 1210, inside the area's edge at 1250.
                        itemFork.CenterPositionX = GripperTcpX + (gripArea.CenterPositionX - (gripArea.LX / 2)) + (gripperInformation.ForkWidthX / 2) + (i4 * gripperInformation.ForkPitchX);
                        if (ViewFromBottom)
                        {
                            // In the bottom view forks are drawn at the clamp level; in the top
                            // view they are drawn at the fork level.
                            itemFork.CenterPositionZ = ItemLevelZ.GripperClamps;
                            if (forkSet == Globals.GripAreaForkSet.Fork)
                            {
                                itemFork.CenterPositionY = GripperTcpY + gripArea.CenterPositionY;
                            }
                            else if (forkSet == Globals.GripAreaForkSet.Fork1)
                            {
                                // Fork1 forks are centered half their maximum stroke short of
                                // SideWallPositionY. With width ForkMaxStrokeY, they span from
                                // SideWallPositionY minus the full stroke up to SideWallPositionY,
                                // before the top-view sign flip.
                                itemFork.CenterPositionY = GripperTcpY + (gripperInformation.SideWallPositionY - gripperInformation.ForkMaxStrokeY / 2);
                            }
                            else if (forkSet == Globals.GripAreaForkSet.Fork2)
                            {
                                // Fork2 mirrors this on the other side: with SideWall2PositionY
                                // -200 and Fork2MaxStrokeY 300 the center offset is -50, so the
                                // forks span -200 to 100.
                                itemFork.CenterPositionY = GripperTcpY + (gripperInformation.SideWall2PositionY + gripperInformation.Fork2MaxStrokeY / 2);
                            }
                        }
                        else
                        {
                            itemFork.CenterPositionZ = ItemLevelZ.GripperForks;
                            if (forkSet == Globals.GripAreaForkSet.Fork)
                            {
                                itemFork.CenterPositionY = GripperTcpY - gripArea.CenterPositionY;
                            }
                            else if (forkSet == Globals.GripAreaForkSet.Fork1)
                            {
                                itemFork.CenterPositionY = GripperTcpY - (gripperInformation.SideWallPositionY - gripperInformation.ForkMaxStrokeY / 2);
                            }
                            else if (forkSet == Globals.GripAreaForkSet.Fork2)
                            {
                                itemFork.CenterPositionY = GripperTcpY - (gripperInformation.SideWall2PositionY + gripperInformation.Fork2MaxStrokeY / 2);
                            }
                        }
                        itemFork.Orientation = 0;
                        Calcul.RotateAround(itemFork.Rectangular, GripperTcpX, GripperTcpY, gripperOrientation);
                        itemFork.UpdateLXLY();

                        // Forks get the same orientation-dependent pick offset as the zone items,
                        // so forks and zones shift together.
                        double offsetOfZone = 0;
                        if (patternFileHelper != null)
                        {
                            offsetOfZone = patternFileHelper.GetVariableStrokeForkPickOffset(layerStyleId, cycleId);
                        }
                        if (gripperOrientation == 0)
                        {
                            itemFork.CenterPositionY -= offsetOfZone;
                        }
                        else if (gripperOrientation == 90)
                        {
                            itemFork.CenterPositionX += offsetOfZone;
                        }
                        else if (gripperOrientation == 180)
                        {
                            itemFork.CenterPositionY += offsetOfZone;
                        }
                        else
                        {
                            itemFork.CenterPositionX -= offsetOfZone;
                        }

                        if (ViewFromBottom)
                        {
                            // Each placed fork is attached to its own grip-area item;
                            // listOfGripArea is indexed by the same counter as
                            // logicGripAreaCounters.
                            listOfGripArea[indexOfLogicGripArea].AddLinkedItem(itemFork);
                        }
                    }
                    indexOfLogicGripArea++;
                }
            }
        }

        /// <summary>
        /// Resizes listOfGripArea to one text item per grip-area row and places each item at the
        /// TCP plus the row's center, negating Y in the top view, where the item is also rotated
        /// with the gripper. Bottom-view items are selectable, collide on the GripArea layer and
        /// get move and resize limits from the gripper type; top-view items are passive. Each item
        /// keeps its row in ObjectData. Nothing happens without a dataset or a gripper row.
        /// </summary>
        protected void UpdateGripAreas(IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas, double GripperTcpX, double GripperTcpY, int gripperOrientation)
        {
            if (palletizationDataSet != null)
            {
                PalletizationDataSet.GripperRow gripperInformation = this.gripperInformation;
                if (gripperInformation != null)
                {
                    int expectedListOfGripAreaCount = listOfGripAreas.Count();
                    int deltaOfItemsCount = expectedListOfGripAreaCount - listOfGripArea.Count();

                    if (deltaOfItemsCount > 0)
                    {
                        while (deltaOfItemsCount-- > 0)
                        {
                            View2DItemText item;

                            // New grip-area items start 50 by 50 at the origin; the placement loop
                            // below sets their size and position.
                            item = new View2DItemText(50, 50, 0, 0, 0, 0);
                            if (ViewFromBottom)
                            {
                                item.CenterPositionZ = ItemLevelZ.GripperGripArea;
                                item.SelectionEnabled = true;
                                item.CollisionLayerMask = CollisionLayer.GripArea;
                                item.RotateEnabled90CW = false;
                                item.RotateEnabled90CCW = false;
                                item.RotateEnabled180 = false;
                                item.DisplayStatusInformation = true;
                                item.ShowAxis = View2DItemShowOption.WhenMoving | View2DItemShowOption.WhenSelected;
                                item.ShowCoordinates = View2DItemShowOption.WhenCursorOnTop | View2DItemShowOption.WhenSelected | View2DItemShowOption.WhenMoving;
                                item.ShowOrigin = View2DItemShowOption.WhenCursorOnTop | View2DItemShowOption.WhenMoving;
                                item.ShowBounds = View2DItemShowOption.Always;
                                item.DisplaySide = 1; //1 = Item displayed at station 0 = item displayed at stastion 90° / 270 °
                            }
                            else
                            {
                                item.CenterPositionZ = ItemLevelZ.GripperZone;
                                item.SelectionEnabled = false;
                                item.CollisionLayerMask = CollisionLayer.None;
                                item.MoveEnabled = false;
                                item.RotateEnabled90CW = false;
                                item.RotateEnabled90CCW = false;
                                item.RotateEnabled180 = false;
                                item.SnapEnabled = false;
                                item.ShowBounds = View2DItemShowOption.Always;
                            }

                            listOfGripArea.Add(item);

                            // The item is added straight to the linked-item list, with a Contains
                            // guard against duplicates.
                            if (!GetListOfLinkedItems().Contains(item))
                            {
                                GetListOfLinkedItems().Add(item);
                            }
                        }
                    }
                    else if (deltaOfItemsCount < 0)
                    {
                        while (deltaOfItemsCount++ < 0)
                        {
                            View2DItem lastGripAreaItem = listOfGripArea.Last();
                            listOfGripArea.Remove(lastGripAreaItem);
                            if (GetListOfLinkedItems().Contains(lastGripAreaItem))
                            {
                                GetListOfLinkedItems().Remove(lastGripAreaItem);
                            }
                            lastGripAreaItem.Dispose();
                            lastGripAreaItem = null;
                        }
                    }

                    int i = 0;
                    foreach (PalletizationDataSet.GripAreaRow gripArea in listOfGripAreas)
                    {
                        // The cast relies on every entry being a View2DItemText, which holds for
                        // the items created in this method.
                        View2DItemText item = (View2DItemText)(listOfGripArea[i++]);
                        // Only suction-cup grippers show the suction-cup image. Other types have
                        // no normal image and use the base images for the selected, cursor-over
                        // and collision states.
                        if (gripperInformation.Type == (int)Globals.GripperType.SuctionCup)
                        {
                            item.Bitmap = BitmapFactory.SuctionCup;
                            item.SelectedBitmap = BitmapFactory.SuctionCupBlueA128;
                            item.CursorOnTopBitmap = BitmapFactory.SuctionCupBlueA128;
                            item.InCollisionBitmap = BitmapFactory.BaseBitmapRedA255;
                        }
                        else
                        {
                            item.Bitmap = null;
                            item.SelectedBitmap = BitmapFactory.BaseBitmapBlueA180;
                            item.CursorOnTopBitmap = BitmapFactory.BaseBitmapBlueA180;
                            item.InCollisionBitmap = BitmapFactory.BaseBitmapRedA255;
                        }

                        // Suction-cup areas move and resize freely, while clamp and fork areas
                        // move and resize only along X. For forks, LxDimensionOffset is the fork
                        // width plus the pitch and LxDimensionInterval is the pitch: with width 40
                        // and pitch 60, that gives 100 and 60.
                        if (ViewFromBottom)
                        {
                            if (gripperInformation.Type == (int)Globals.GripperType.SuctionCup)
                            {
                                item.MoveEnabled = true;
                                item.ResizeEnabledX = true;
                                item.ResizeEnabledY = true;
                                item.LxDimensionOffset = 0;
                                item.LxDimensionInterval = 0;
                            }
                            else if (gripperInformation.Type == (int)Globals.GripperType.MechanicalGripper || gripperInformation.Type == (int)Globals.GripperType.MechanicalSideGripper)
                            {
                                item.MoveEnabledX = true;
                                item.MoveEnabledY = false;
                                item.ResizeEnabledX = true;
                                item.ResizeEnabledY = false;
                                item.LxDimensionOffset = 0;
                                item.LxDimensionInterval = 0;
                            }
                            else if (gripperInformation.Type == (int)Globals.GripperType.ForksConstantSensor || gripperInformation.Type == (int)Globals.GripperType.ForksVariableSensor ||  gripperInformation.Type == (int)Globals.GripperType.ForksVariableNoSensor || gripperInformation.Type == (int)Globals.GripperType.ForksMultipleFork1)
                            {
                                item.MoveEnabledX = true;
                                item.MoveEnabledY = false;
                                item.ResizeEnabledX = true;
                                item.ResizeEnabledY = false;
                                item.LxDimensionOffset = gripperInformation.ForkWidthX + gripperInformation.ForkPitchX;
                                item.LxDimensionInterval = gripperInformation.ForkPitchX;
                            }
                        }

                        item.Length = gripArea.LX;
                        item.Width = gripArea.LY;

                        // LX/LY updates stay switched off while Length, Width and position are
                        // written. UpdateLXLY is then called once and the flag is restored.
                        item.EnableLXLYUpdate = false;

                        item.CenterPositionX = GripperTcpX + gripArea.CenterPositionX;

                        if (ViewFromBottom)
                        {
                            item.CenterPositionY = GripperTcpY + gripArea.CenterPositionY;
                            // Only bottom-view items get a label, formatted from strGripAreaNum
                            // with the row's GripAreaID, and they are not rotated.
                            item.Text = String.Format(View2DStrings.strGripAreaNum, gripArea.GripAreaID);
                        }
                        else
                        {
                            item.CenterPositionY = GripperTcpY - gripArea.CenterPositionY;
                            item.Orientation = 0;
                            Calcul.RotateAround(item.Rectangular, GripperTcpX, GripperTcpY, gripperOrientation);
                        }

                        item.UpdateLXLY();

                        item.EnableLXLYUpdate = true;

                        item.ObjectData = gripArea;
                    }
                }
            }
        }

        /// <summary>
        /// Resizes listOfSensors to the sensor rows and copies each row's center, size and ID label
        /// onto its item. Unlike grip areas, sensor positions are used as given, without adding the
        /// TCP or flipping Y. The parameter has the same name as the field, so the field is reached
        /// through this.
        /// </summary>
        protected void UpdateSensors(IEnumerable<PalletizationDataSet.SensorRow> listOfSensors)
        {
            if (palletizationDataSet != null)
            {
                PalletizationDataSet.GripperRow gripperInformation = this.gripperInformation;
                if (gripperInformation != null)
                {
                    int expectedListOfSensorCount = listOfSensors.Count();
                    int deltaOfItemsCount = expectedListOfSensorCount - this.listOfSensors.Count();

                    if (deltaOfItemsCount > 0)
                    {
                        while (deltaOfItemsCount-- > 0)
                        {
                            View2DItemText item;

                            // New sensors are 24 by 24, selectable, movable and resizable, with no
                            // collision layer; the loop below overwrites their size from the row.
                            item = new View2DItemText(24, 24, 0, 0, ItemLevelZ.GripperSensor, 0);
                            item.Bitmap = BitmapFactory.Sensor;
                            item.SelectedBitmap = BitmapFactory.SensorBlueA128;
                            item.CursorOnTopBitmap = BitmapFactory.SensorBlueA128;
                            item.SelectionEnabled = true;
                            item.CollisionLayerMask = CollisionLayer.None;
                            item.MoveEnabled = true;
                            item.ResizeEnabled = true;
                            item.RotateEnabled90CW = false;
                            item.RotateEnabled90CCW = false;
                            item.RotateEnabled180 = false;
                            item.DisplayStatusInformation = true;
                            item.ShowAxis = View2DItemShowOption.WhenMoving | View2DItemShowOption.WhenSelected;
                            item.ShowCoordinates = View2DItemShowOption.WhenCursorOnTop | View2DItemShowOption.WhenSelected | View2DItemShowOption.WhenMoving;
                            item.ShowOrigin = View2DItemShowOption.WhenCursorOnTop | View2DItemShowOption.WhenMoving;
                            item.ShowBounds = View2DItemShowOption.Always;
                            item.DisplaySide = 1; //1 = Item displayed at station 0 = item displayed at stastion 90° / 270 °

                            this.listOfSensors.Add(item);

                            if (!GetListOfLinkedItems().Contains(item))
                            {
                                GetListOfLinkedItems().Add(item);
                            }
                        }
                    }
                    else if (deltaOfItemsCount < 0)
                    {
                        while (deltaOfItemsCount++ < 0)
                        {
                            View2DItem lastSensorItem = this.listOfSensors.Last();
                            this.listOfSensors.Remove(lastSensorItem);
                            if (GetListOfLinkedItems().Contains(lastSensorItem))
                            {
                                GetListOfLinkedItems().Remove(lastSensorItem);
                            }
                            lastSensorItem.Dispose();
                            lastSensorItem = null;
                        }
                    }

                    int i = 0;
                    foreach (PalletizationDataSet.SensorRow sensor in listOfSensors)
                    {
                        View2DItemText item = (View2DItemText)(this.listOfSensors[i++]);

                        item.EnableLXLYUpdate = false;

                        item.CenterPositionX = sensor.CenterPositionX;

                        item.CenterPositionY = sensor.CenterPositionY;

                        item.Length = sensor.LX;
                        item.Width = sensor.LY;

                        item.ObjectData = sensor;

                        item.Text = String.Format(View2DStrings.strSensorNum, sensor.SensorID);   

                        item.EnableLXLYUpdate = true;
                    }
                }
            }
        }

        /// <summary>
        /// Unlinks each clamp that is still linked, disposes it and empties the list, so
        /// suction-cup and fork grippers keep no clamp items.
        /// </summary>
        private void ClearClamps()
        {
            if (listOfClamp != null)
            {
                foreach (View2DItem clamp in listOfClamp)
                {
                    if (GetListOfLinkedItems().Contains(clamp))
                    {
                        RemoveLinkedItem(clamp);
                    }
                    clamp.Dispose();
                }
                listOfClamp.Clear();
            }
        }
        /// <summary>
        /// Unlinks, disposes and removes every first-set fork, leaving the list empty for clamp and
        /// suction-cup grippers.
        /// </summary>
        private void ClearForks()
        {
            if (listOfFork != null)
            {
                foreach (View2DItem fork in listOfFork)
                {
                    if (GetListOfLinkedItems().Contains(fork))
                    {
                        RemoveLinkedItem(fork);
                    }
                    fork.Dispose();
                }
                listOfFork.Clear();
            }
        }
        /// <summary>
        /// Same as ClearForks for the second fork set, which only ForksMultipleFork1 grippers keep.
        /// </summary>
        private void ClearForks2()
        {
            if (listOfFork2 != null)
            {
                foreach (View2DItem fork in listOfFork2)
                {
                    if (GetListOfLinkedItems().Contains(fork))
                    {
                        RemoveLinkedItem(fork);
                    }
                    fork.Dispose();
                }
                listOfFork2.Clear();
            }
        }
        /// <summary>
        /// Unlinks and disposes the side wall and sets the field to null, so the next
        /// UpdateSideWall builds a new item.
        /// </summary>
        private void ClearSideWall()
        {
            if (sideWallItem != null)
            {
                if (GetListOfLinkedItems().Contains(sideWallItem))
                {
                    RemoveLinkedItem(sideWallItem);
                }
                sideWallItem.Dispose();
                sideWallItem = null;
            }
        }
        /// <summary>
        /// Same as ClearSideWall for the second wall.
        /// </summary>
        private void ClearSideWall2()
        {
            if (sideWall2Item != null)
            {
                if (GetListOfLinkedItems().Contains(sideWall2Item))
                {
                    RemoveLinkedItem(sideWall2Item);
                }
                sideWall2Item.Dispose();
                sideWall2Item = null;
            }
        }
        private void ClearForkOpenedConstraint()
        {
        }
        /// <summary>
        /// Creates the side-wall item on first use, then on every call sets it to the gripper's
        /// full X span as a strip 16 thick beyond SideWallPositionY. Example: PositiveConstraintX
        /// 300 and NegativeConstraintX 100 give length 400 and center X TcpX + 100, spanning TcpX -
        /// 100 to TcpX + 300. The Y center adds 8, half of 16, so the strip starts at
        /// SideWallPositionY.
        /// </summary>
        private void UpdateSideWall(double GripperTcpX, double GripperTcpY, int GripperOrientation)
        {
            if (sideWallItem == null)
            {
                View2DItemStaticImage item = new View2DItemStaticImage(Length, 16, GripperTcpX, GripperTcpY, ItemLevelZ.GripperClamps, 0);
                // Multiple-fork grippers label this wall strSideWallItem1 to set it apart from the
                // second wall; the other fork types use strSideWallItem. The label is set only
                // when the item is created.
                if (gripperInformation.Type == (int)Globals.GripperType.ForksMultipleFork1)
                {
                    item.OriginText = View2DStrings.strSideWallItem1;
                }
                else
                {
                    item.OriginText = View2DStrings.strSideWallItem;
                }
                item.Bitmap = BitmapFactory.GripperForkSideWall;
                item.SelectionEnabled = false;
                item.MoveEnabled = false;
                item.RotateEnabled90CW = false;
                item.RotateEnabled90CCW = false;
                item.RotateEnabled180 = false;
                item.SnapEnabled = false;
                item.ShowBounds = View2DItemShowOption.WhenInCollision;

                sideWallItem = item;
                AddLinkedItem(sideWallItem);
            }

            double actualLX = gripperInformation.PositiveConstraintX + gripperInformation.NegativeConstraintX;
            sideWallItem.Length = actualLX;
            sideWallItem.CenterPositionX = GripperTcpX + actualLX / 2 - gripperInformation.NegativeConstraintX;
            if (ViewFromBottom)
                sideWallItem.CenterPositionY = GripperTcpY + (gripperInformation.SideWallPositionY + 8);
            else
                sideWallItem.CenterPositionY = GripperTcpY - (gripperInformation.SideWallPositionY + 8);
            sideWallItem.Orientation = 0;
            Calcul.RotateAround(sideWallItem.Rectangular, GripperTcpX, GripperTcpY, GripperOrientation);
            sideWallItem.UpdateLXLY();
        }
        /// <summary>
        /// Same as UpdateSideWall for the second wall, except that the Y center subtracts 8. The
        /// 16-thick strip therefore ends at SideWall2PositionY, on the side away from the
        /// second-set forks, just as wall 1 lies on the side away from the first-set forks.
        /// </summary>
        private void UpdateSideWall2(double GripperTcpX, double GripperTcpY, int GripperOrientation)
        {
            if (sideWall2Item == null)
            {
                View2DItemStaticImage item = new View2DItemStaticImage(Length, 16, GripperTcpX, GripperTcpY, ItemLevelZ.GripperClamps, 0);
                if (gripperInformation.Type == (int)Globals.GripperType.ForksMultipleFork1)
                {
                    item.OriginText = View2DStrings.strSideWallItem2;
                }
                else
                {
                    item.OriginText = View2DStrings.strSideWallItem;
                }
                item.Bitmap = BitmapFactory.GripperForkSideWall2;
                item.SelectionEnabled = false;
                item.MoveEnabled = false;
                item.RotateEnabled90CW = false;
                item.RotateEnabled90CCW = false;
                item.RotateEnabled180 = false;
                item.SnapEnabled = false;
                item.ShowBounds = View2DItemShowOption.WhenInCollision;

                sideWall2Item = item;
                AddLinkedItem(sideWall2Item);
            }

            double actualLX = gripperInformation.PositiveConstraintX + gripperInformation.NegativeConstraintX;
            sideWall2Item.Length = actualLX;
            sideWall2Item.CenterPositionX = GripperTcpX + actualLX / 2 - gripperInformation.NegativeConstraintX;
            if (ViewFromBottom)
                sideWall2Item.CenterPositionY = GripperTcpY + (gripperInformation.SideWall2PositionY - 8);
            else
                sideWall2Item.CenterPositionY = GripperTcpY - (gripperInformation.SideWall2PositionY - 8);
            sideWall2Item.Orientation = 0;
            Calcul.RotateAround(sideWall2Item.Rectangular, GripperTcpX, GripperTcpY, GripperOrientation);
            sideWall2Item.UpdateLXLY();
        }
  
    }
}
