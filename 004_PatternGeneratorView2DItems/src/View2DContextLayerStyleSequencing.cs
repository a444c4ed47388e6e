/*
 * Renders one step of a layer-building sequence in a 2D view. For a chosen layer style, cycle and
 * placement it lays out the build station pallet, the outline (squeleton) of every package in the
 * layer canvas, the boxes already set down, the boxes held by the gripper, the gripper with its
 * per-zone drop buttons, a collision approach zone and a robot icon. SetPlacementId stores the
 * three ids. Update then calls UpdateBuildStation, UpdateGripper and UpdateBoxesAndBoxSqueletons
 * in that order and rebuilds the base listOfItems from their results. Box and squeleton items live
 * in two parallel pools that only grow and are reused between calls, while the gripper and build
 * station items are created once and updated afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using PatternGenerator.WinformExtensions;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.View2DItems
    {
    /// <summary>
    /// View context on top of View2DContextPatternFileBase whose public lists and fields are
    /// rewritten on each Update, so they describe the state left by the last Update.
    /// </summary>
    public class View2DContextLayerStyleSequencing : View2DContextPatternFileBase
        {
        /// <summary>
        /// Pool of View2DItemBox items sized to the largest canvas package count seen since the
        /// last Initialize; index i is paired with listOfBoxSqueletons[i], and both pools are grown
        /// together so their counts stay equal.
        /// </summary>
        public List<View2DItem> listOfBoxes;
        /// <summary>
        /// Pool of View2DItemBoxSqueleton outlines; the first N entries stand for the N packages of
        /// the current canvas, in canvas order.
        /// </summary>
        public List<View2DItem> listOfBoxSqueletons;
        /// <summary>
        /// Build station items from View2DItemFactory, indexed by BuildStationItems constants; null
        /// whenever the pallet package row or build station data is missing.
        /// </summary>
        public List<View2DItem> listOfBuildStationItems = null;
        /// <summary>
        /// Gripper item, created on the first UpdateGripper that finds a placement and updated in
        /// place afterwards; its zone items and zone drop items are read by
        /// UpdateBoxesAndBoxSqueletons.
        /// </summary>
        public View2DItemGripper gripper;

        /// <summary>
        /// Ids of the step being shown; set through SetPlacementId and read by all three update
        /// helpers.
        /// </summary>
        public int layerStyleId = 0;
        public int cycleId = 0;
        public int placementId = 0;

        /// <summary>
        /// Filled by UpdateBoxesAndBoxSqueletons and cleared on each call; like the lists below
        /// they hold references into the pools, so Dispose and Initialize dispose the pools only.
        /// </summary>
        public List<View2DItem> listOfBoxOnBuildStation;
        public List<View2DItem> listOfBoxSqueletonOnBuildStation;
        /// <summary>
        /// Boxes of the current placement, the ones carried by the gripper at this step.
        /// </summary>
        public List<View2DItem> listOfBoxOnGripper;
        public List<View2DItem> listOfBoxDroppedFromGripper;
        public bool bDroppedBox = false;
        public int boxSelectedIndexOnGripper = 0;

        public int gripperIsFlipped = 0;
        public View2DItem lastHitItemSqueleton = null;
        public int lastBoxSelectedIndexOnGripper = 0;

        /// <summary>
        /// Rectangle outlined in red when ValidatePlacement reports ColideOnPallet; Update draws it
        /// only while its ShowBounds has the Always flag.
        /// </summary>
        public View2DItem approachZoneView2DItem;
        /// <summary>
        /// Robot icon, added to the view by every Update.
        /// </summary>
        public View2DItemStaticImage robotView2DItem;

        /// <summary>
        /// Set by UpdateGripper only when all data for the gripper was found; a gripper kept from
        /// an earlier step stays allocated but is left out of listOfItems while this is false.
        /// </summary>
        private bool displayGripper = false;

        /// <summary>
        /// When false, gripper zones are still tinted but no drop button is sized, labelled or made
        /// clickable.
        /// </summary>
        public bool EnableDrops = true;

        /// <summary>
        /// Red 12-unit pen owned by this context and handed to the approach zone item on a
        /// collision; disposed in Dispose.
        /// </summary>
        private Pen BoundsPen = null;

        public View2DContextLayerStyleSequencing(PatternFileHelper patternFileHelper)
            : base(patternFileHelper)
            {
            // The lists must exist first, since Initialize and the update methods clear and index
            // them without null checks.
            Allocate();

            BoundsPen = new Pen(Color.Red, 12);

            // The approach zone starts with a fixed size and is drawn only once UpdateGripper
            // turns its bounds on.
            approachZoneView2DItem = new View2DItemStaticImage(10, 10, 0, 0, 99999, 0);

            robotView2DItem = new View2DItemStaticImage(100, 100, 0, 0, 99999, 0);
            robotView2DItem.ShowBounds = View2DItemShowOption.Always;
            robotView2DItem.BoundsPen = Pens.Black;
            // The icon is cloned so this item holds its own bitmap rather than the factory's
            // instance.
            robotView2DItem.Bitmap = BitmapFactory.RobotIcon.Clone();
            }

        /// <summary>
        /// Stores the step to display and invalidates the view; the items themselves are rebuilt
        /// from these ids by Update.
        /// </summary>
        public void SetPlacementId(int layerStyleId, int cycleId, int placementId)
            {
            this.layerStyleId = layerStyleId;
            this.cycleId = cycleId;
            this.placementId = placementId;
            base.Invalidate();
            }

        #region Dispose
        /// <summary>
        /// Disposes the gripper, build station items, both pools, the approach zone, the robot icon
        /// and the pen; _disposed keeps a second call from running the disposal again.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (false == _disposed)
                {
                if (disposing)
                    {
                    if (null != gripper)
                        {
                        gripper.Dispose();
                        }

                    if (null != listOfBuildStationItems)
                        {
                        foreach (View2DItem buildStation in listOfBuildStationItems)
                            {
                            buildStation.Dispose();
                            }
                        }

                    foreach (View2DItem box in listOfBoxes)
                        {
                        box.Dispose();
                        }

                    foreach (View2DItem box in listOfBoxSqueletons)
                        {
                        box.Dispose();
                        }

                    if (null != approachZoneView2DItem) approachZoneView2DItem.Dispose();
                    if (null != robotView2DItem) robotView2DItem.Dispose();

                    BoundsPen.Dispose();
                    }

                _disposed = true;
                }
            }
        #endregion

        /// <summary>
        /// Resets the context for a new pattern file: disposes and drops the gripper and build
        /// station so the next Update creates them anew, disposes and empties both pools, and
        /// clears the classification lists. The three ids are kept as they were.
        /// </summary>
        public override void Initialize(PatternFileHelper patternFileHelper)
            {
            base.Initialize(patternFileHelper);

            if (null != gripper)
                {
                gripper.Dispose();
                gripper = null;
                }

            if (null != listOfBuildStationItems)
                {
                foreach (View2DItem buildStation in listOfBuildStationItems)
                    {
                    buildStation.Dispose();
                    }
                listOfBuildStationItems.Clear();
                listOfBuildStationItems = null;
                }

            foreach (View2DItem box in listOfBoxes)
                {
                box.Dispose();
                }

            foreach (View2DItem box in listOfBoxSqueletons)
                {
                box.Dispose();
                }

            // Pools are emptied after disposal so the next UpdateBoxesAndBoxSqueletons creates
            // fresh items instead of reusing disposed ones.
            listOfBoxes.Clear();
            listOfBoxSqueletons.Clear();

            listOfBoxOnBuildStation.Clear();
            listOfBoxSqueletonOnBuildStation.Clear();
            listOfBoxOnGripper.Clear();
            listOfBoxDroppedFromGripper.Clear();
            }

        /// <summary>
        /// Keeps listOfBuildStationItems in step with the pattern file: created on first use,
        /// updated in place afterwards, and disposed and set to null as soon as the pallet package
        /// row or the build station is missing.
        /// </summary>
        protected void UpdateBuildStation()
            {
            if ((null != patternFileHelper.palletPackageRow) && (null != (patternFileHelper.buildStationInDataSet)))
                {
                if (null == listOfBuildStationItems)
                    {
                    listOfBuildStationItems = View2DItemFactory.CreateBuildStationItems(patternFileHelper.palletPackageRow, patternFileHelper.buildStationInDataSet, patternFileHelper.patternInfo.PalletOverhang, 0, 0, ItemLevelZ.None);
                    }
                else
                    {
                    View2DItemFactory.UpdateBuildStationItems(listOfBuildStationItems, patternFileHelper.palletPackageRow, patternFileHelper.buildStationInDataSet, patternFileHelper.patternInfo.PalletOverhang, 0, 0, ItemLevelZ.None);
                    }

                // The four pallet overhang items get CollisionLayer.None as their collision mask,
                // while the rest keep what the factory gave them.
                listOfBuildStationItems[BuildStationItems.PalletOverhangTop].CollisionLayerMask = CollisionLayer.None;
                listOfBuildStationItems[BuildStationItems.PalletOverhangBottom].CollisionLayerMask = CollisionLayer.None;
                listOfBuildStationItems[BuildStationItems.PalletOverhangLeft].CollisionLayerMask = CollisionLayer.None;
                listOfBuildStationItems[BuildStationItems.PalletOverhangRight].CollisionLayerMask = CollisionLayer.None;
                }
            else
                {
                // Setting the list to null is what makes Update leave the build station out of
                // listOfItems.
                if (null != listOfBuildStationItems)
                    {
                    foreach (View2DItem buildStation in listOfBuildStationItems)
                        {
                        buildStation.Dispose();
                        }
                    listOfBuildStationItems.Clear();
                    listOfBuildStationItems = null;
                    }
                }
            }

        /// <summary>
        /// Builds the layer state for the current step. It resets every pooled box and squeleton,
        /// grows the pools to the canvas package count, lays the squeletons on the canvas
        /// positions, then walks the build cycles to place a box for each selected package up to
        /// the current placement. Each placed box is sorted into the gripper or build station list
        /// and tinted by whether it matches a squeleton, and last each gripper zone gets its tint
        /// and drop button.
        /// </summary>
        public void UpdateBoxesAndBoxSqueletons()
            {
            // Without a box package there is nothing to size items from, so the lists from the
            // previous call are left as they were.
            if (null == patternFileHelper.boxPackageRow) return;

            int numberOfBoxSqueletonOnBuildStation = 0;
            int numberOfBoxesOnBuildStation = 0;
            // Indexing listOfBoxSqueletons with the listOfBoxes count holds only because both
            // pools are grown together below.
            for (int i = 0; i < listOfBoxes.Count; i++)
                {
                ((View2DItemBox)listOfBoxes[i]).SetPackage(patternFileHelper.boxPackageRow);
                ((View2DItemBox)listOfBoxes[i]).SetBuildCycleInformation(null, null, null);
                ((View2DItemBox)listOfBoxes[i]).ChangeColorToTransparentNormal();

                ((View2DItemBoxSqueleton)listOfBoxSqueletons[i]).packageIndexInCanvas = 0;
                ((View2DItemBoxSqueleton)listOfBoxSqueletons[i]).packageInCanvas = null;
                ((View2DItemBoxSqueleton)listOfBoxSqueletons[i]).SetBuildCycleInformation(null, null, null);
                }

            // If the layer style is not found both counters stay 0, so every classification list
            // ends empty and the zone pass only resets and places the drop items.
            LayerStyle layerStyle = patternFileHelper.FindLayerStyle(layerStyleId);
            if (null != layerStyle)
                {
                // Grows both pools by the shortfall; a negative difference skips the loop, so
                // pools never shrink. Example: 12 canvas packages and 10 pooled boxes create 2
                // more boxes and 2 more squeletons.
                int numberToCreate = layerStyle.Canvas.ListOfPackages.Count() - listOfBoxes.Count();
                while (numberToCreate-- > 0)
                {
                    View2DItemBox itemBox = View2DItemFactory.CreatePackageItem(patternFileHelper.boxPackageRow, 0, 0, ItemLevelZ.Box, 0) as View2DItemBox;
                    listOfBoxes.Add(itemBox);
                    itemBox.SelectionEnabled = false;
                    itemBox.MoveEnabled = false;
                    itemBox.DisplayLabels = patternFileHelper.patternInfo.ConsiderProductLabels != 0;
                    itemBox.ShowBounds = View2DItemShowOption.Never;
                    itemBox.ShowAxis = View2DItemShowOption.Never;

                    View2DItemBoxSqueleton itemBoxSqueleton = View2DItemFactory.CreateBoxSqueletonItem(patternFileHelper.boxPackageRow, 0, 0, ItemLevelZ.Box, 0) as View2DItemBoxSqueleton;
                    itemBoxSqueleton.DisplayLabels = patternFileHelper.patternInfo.ConsiderProductLabels != 0;
                    itemBoxSqueleton.ShowBounds = View2DItemShowOption.Always;
                    itemBoxSqueleton.ShowAxis = View2DItemShowOption.Never;
                    listOfBoxSqueletons.Add(itemBoxSqueleton);
                    }

                // Squeleton i takes canvas package i; packageIndexInCanvas is 1-based, so the
                // first package gets 1.
                foreach (LayerStyleCanvasPackage pkg in layerStyle.Canvas.ListOfPackages)
                    {
                    View2DItemBoxSqueleton itemBoxSqueleton = null;
                    itemBoxSqueleton = (View2DItemBoxSqueleton)listOfBoxSqueletons[numberOfBoxSqueletonOnBuildStation];
                    itemBoxSqueleton.packageIndexInCanvas = numberOfBoxSqueletonOnBuildStation + 1;
                    itemBoxSqueleton.packageInCanvas = pkg;
                    View2DItemFactory.UpdatePackageItem(itemBoxSqueleton, patternFileHelper.boxPackageRow, pkg.X, pkg.Y, ItemLevelZ.BoxSqueleton, (int)pkg.Orientation);
                    itemBoxSqueleton.SetBuildCycleInformation(null, null, null);
                    itemBoxSqueleton.DisplayLabels = patternFileHelper.patternInfo.ConsiderProductLabels != 0;

                    View2DItemBox itemBox = (View2DItemBox)listOfBoxes[numberOfBoxSqueletonOnBuildStation];
                    itemBox.SetBuildCycleInformation(null, null, null);
                    itemBox.DisplayLabels = patternFileHelper.patternInfo.ConsiderProductLabels != 0;

                    numberOfBoxSqueletonOnBuildStation++;
                    }

                // Boxes are placed only when the canvas has packages, which also keeps the pool
                // index below in range.
                if (numberOfBoxSqueletonOnBuildStation > 0)
                    {
                    bool bFound = false;
                    foreach (LayerBuildCycle cycle in layerStyle.Cycles)
                        {
                        // The breaks here and below assume Cycles are ordered by CycleIndex and
                        // Placements by PlacementIndex.
                        if (cycle.CycleIndex > cycleId)
                            {
                            break;
                            }
                        foreach (Placement placement in cycle.PlacementInformation.Placements)
                            {
                            foreach (PackageInfo package in placement.Packages)
                                {
                                // A package gets a box if it belongs to the exact current cycle
                                // and placement, or if its GripperZoneAction is 1 in any cycle and
                                // placement walked so far; other packages of earlier steps get no
                                // box.
                                if (
                                    cycle.CycleIndex == cycleId && placement.PlacementIndex == placementId
                                    || package.GripperZoneAction == 1
                                    )
                                    {
                                    View2DItemBox itemBox = (View2DItemBox)listOfBoxes[numberOfBoxesOnBuildStation];

                                    itemBox.SetBuildCycleInformation(cycle, placement, package);

                                    View2DItemFactory.UpdatePackageItem(itemBox, patternFileHelper.boxPackageRow,
                                        package.PackageCoordinates.X, package.PackageCoordinates.Y, ItemLevelZ.Box, (int)package.PackageCoordinates.Orientation);
                                    numberOfBoxesOnBuildStation++;
                                    // Ends all three loops once every pooled box has been used.
                                    if (numberOfBoxesOnBuildStation == listOfBoxes.Count())
                                        {
                                        bFound = true;
                                        break;
                                        }
                                    }
                                }

                            if (bFound) break;
                            // Walking ends after the current placement of the current cycle, so
                            // later placements are never read.
                            if (placement.PlacementIndex >= placementId && cycle.CycleIndex == cycleId) break;
                            }

                        if (bFound) break;
                        }
                    }
                }

            // Results of the previous call are emptied before they are refilled below.
            listOfBoxOnBuildStation.Clear();
            listOfBoxSqueletonOnBuildStation.Clear();
            listOfBoxOnGripper.Clear();
            listOfBoxDroppedFromGripper.Clear();
            List<View2DItem> listOfBoxInWayOfSqueleton = new List<View2DItem>();

            if (numberOfBoxSqueletonOnBuildStation > 0)
                {
                // The first N squeletons, N being the canvas package count, are the outlines shown
                // on the pallet.
                listOfBoxSqueletonOnBuildStation.AddRange(listOfBoxSqueletons.GetRange(0,numberOfBoxSqueletonOnBuildStation));
                }

            // Sorts the placed boxes. Boxes of the current placement go to the gripper list. Boxes
            // from earlier placements of this cycle or from earlier cycles go to the build station
            // list when their GripperZoneAction is 1. Any GripperZoneAction 1 box that matches no
            // squeleton is tinted transparent red.
            for (int k = 0; k < numberOfBoxesOnBuildStation; k++)
                {
                View2DItemBox itemBox = (View2DItemBox)listOfBoxes[k];

                if (itemBox.layerBuildCycle.CycleIndex == cycleId)
                    {
                    if (itemBox.placement.PlacementIndex == placementId)
                        {
                        bool bInTheWayOfSqueleton = false;
                        foreach (View2DItemBox itemSqueleton in listOfBoxSqueletonOnBuildStation)
                            {
                            // RectangularIsMatching is called with a tolerance of 1; the flag is
                            // true when product labels are considered and the box has a label
                            // position, or when the squeleton's top and bottom overlaps differ.
                            if (
                                Calcul.RectangularIsMatching(
                                    itemBox.Rectangular, 
                                    itemSqueleton.Rectangular,
                                    ((patternFileHelper.patternInfo.ConsiderProductLabels == 1) && (itemBox.GetPackageLabelPosition() != 0)) || (itemSqueleton.TopOverlap != itemSqueleton.BottomOverlap),
                                    1)
                                )
                                {
                                bInTheWayOfSqueleton = true;
                                break;
                                }
                            }

                        // Only GripperZoneAction 1 boxes are tinted here; the others keep the
                        // transparent normal colour from the reset and may be recoloured by the
                        // zone pass.
                        if(1 == itemBox.placementPackageInfo.GripperZoneAction)
                        {
                            if (false == bInTheWayOfSqueleton)
                            {
                                itemBox.ChangeColorToTransparentRed();
                            }
                        }

                        // Every box of the current placement is put on the gripper list; those
                        // matching a squeleton are also noted for the zone check below.
                        listOfBoxOnGripper.Add(itemBox);

                        if (bInTheWayOfSqueleton) listOfBoxInWayOfSqueleton.Add(itemBox);
                        }
                    else if (itemBox.placement.PlacementIndex < placementId)
                        {
                        // Earlier placements of this cycle are shown on the pallet and tinted red
                        // when they match no squeleton.
                        if (itemBox.placementPackageInfo.GripperZoneAction == 1)
                            {
                            listOfBoxOnBuildStation.Add(itemBox);

                            bool bClashWithSqueleton = false;
                            foreach (View2DItemBox itemSqueleton in listOfBoxSqueletonOnBuildStation)
                                {
                                if (
                                    Calcul.RectangularIsMatching(
                                        itemBox.Rectangular, 
                                        itemSqueleton.Rectangular,
                                        ((patternFileHelper.patternInfo.ConsiderProductLabels == 1) && (itemBox.GetPackageLabelPosition() != 0)) || (itemSqueleton.TopOverlap != itemSqueleton.BottomOverlap),
                                        1)
                                    )
                                    {
                                    bClashWithSqueleton = true;
                                    break;
                                    }
                                }

                            if (!bClashWithSqueleton)
                                {
                                itemBox.ChangeColorToTransparentRed();
                                }
                            }
                        }
                    }
                else if (itemBox.layerBuildCycle.CycleIndex < cycleId)
                    {
                    // Same rule as above for boxes of earlier cycles.
                    if (itemBox.placementPackageInfo.GripperZoneAction == 1)
                        {
                        listOfBoxOnBuildStation.Add(itemBox);

                        bool bClashWithSqueleton = false;
                        foreach (View2DItemBox itemSqueleton in listOfBoxSqueletonOnBuildStation)
                            {
                            if (
                                Calcul.RectangularIsMatching(
                                    itemBox.Rectangular, 
                                    itemSqueleton.Rectangular,
                                    ((patternFileHelper.patternInfo.ConsiderProductLabels == 1) && (itemBox.GetPackageLabelPosition() != 0)) || (itemSqueleton.TopOverlap != itemSqueleton.BottomOverlap),
                                    1)
                                )
                                {
                                bClashWithSqueleton = true;
                                break;
                                }
                            }

                        if (false == bClashWithSqueleton)
                            {
                            itemBox.ChangeColorToTransparentRed();
                            }
                        }
                    }
                }

            // Collisions are recomputed only after all boxes have their final positions.
            UpdateItemCollisions();

            // Zone pass: each gripper zone is reset, then tinted and given a drop button according
            // to the gripper boxes it intersects.
            if (null != gripper)
                {
                List<View2DItem> listOfBoxesMatching = new List<View2DItem>();
                List<View2DItem> listOfZoneDrops = new List<View2DItem>();

                int zoneIndex = 0;
                foreach (View2DItemStaticImage zone in gripper.listOfZoneItems)
                    {
                    // Zone and drop items are paired by position in their lists; zoneIndex is
                    // incremented here, so from this point it is 1 for the first zone.
                    View2DItemText zoneDrop = (View2DItemText)gripper.listOfZoneDropItems[zoneIndex++];

                    zone.Bitmap = null;
                    zoneDrop.Bitmap = null;
                    zoneDrop.Length = 0;
                    zoneDrop.Width = 0;
                    zoneDrop.Text = string.Empty;
                    zoneDrop.SelectionEnabled = false;
                    zoneDrop.CenterPositionZ = ItemLevelZ.GripperZone;
                    zoneDrop.UpdateLXLY();

                    listOfBoxesMatching.Clear();
                    foreach (View2DItemBox box in listOfBoxOnGripper)
                        {
                        if (zone.IntersectWith(box))
                            {
                            listOfBoxesMatching.Add(box);
                            }
                        }

                    // True when every intersecting gripper box matches a squeleton; it is read
                    // only when at least one box intersects.
                    bool bAllBoxesIntersectionAreBuildInCanvas = true;
                    foreach (View2DItemBox box in listOfBoxesMatching)
                        {
                        if (!listOfBoxInWayOfSqueleton.Contains(box))
                            {
                            bAllBoxesIntersectionAreBuildInCanvas = false;
                            }
                        }

                    // A zone touching any gripper box gets the light blue tint, even when no drop
                    // button follows.
                    if (listOfBoxesMatching.Count() > 0)
                        {
                        zone.Bitmap = BitmapFactory.BaseBitmapBlueA128;

                        // A drop button is offered only when every box under the zone matches a
                        // squeleton and EnableDrops is on.
                        if(bAllBoxesIntersectionAreBuildInCanvas && EnableDrops)
                            {
                            zoneDrop.Bitmap = BitmapFactory.BaseBitmapBlueA180;
                            zoneDrop.CursorOnTopBitmap = BitmapFactory.BaseBitmapBlueA255;

                            // ObjectData carries the same 1-based zone number that appears in the
                            // button text.
                            zoneDrop.ObjectData = zoneIndex;

                            // The button is square, 80% of the gripper width, clamped to 120–160.
                            // Example: width 100 gives 80, raised to 120; width 175 gives 140,
                            // kept; width 250 gives 200, cut to 160.
                            zoneDrop.Length = this.gripper.Width * 0.8;
                            zoneDrop.Width = this.gripper.Width * 0.8;

                            if (zoneDrop.Length > 160)
                                {
                                zoneDrop.Length = 160;
                                zoneDrop.Width = 160;
                                }
                            else if (zoneDrop.Length < 120)
                                {
                                zoneDrop.Length = 120;
                                zoneDrop.Width = 120;
                                }

                            zoneDrop.UpdateLXLY();

                            // Only the first intersecting box decides the button state.
                            View2DItemBox itemBox = (View2DItemBox)listOfBoxesMatching.ElementAt(0);

                            // For GripperZoneAction 1 the zone tint moves onto a non-clickable
                            // button showing strZoneDropped, and the intersecting boxes turn blue.
                            if (itemBox.placementPackageInfo.GripperZoneAction == 1)
                                {
                                zone.Bitmap = null;
                                zoneDrop.Bitmap = BitmapFactory.BaseBitmapBlueA128;

                                zoneDrop.Text = string.Format(View2DStrings.strZoneDropped, zoneIndex, "\n");

                                zoneDrop.SelectionEnabled = false;

                                foreach (View2DItemBox matchingBox in listOfBoxesMatching)
                                    matchingBox.ChangeColorToBlue();
                                }
                            else
                                {
                                // Otherwise the button is clickable only when IsLastPlacement
                                // holds for the current ids and ValidatePlacement finds the step
                                // valid; the boxes then turn green.
                                bool lastPlacement = patternFileHelper.IsLastPlacement(layerStyleId, cycleId, placementId);
                                bool placementValid = patternFileHelper.ValidatePlacement(layerStyleId, cycleId, placementId).Valid;

                                if (lastPlacement && placementValid)
                                    {
                                    zoneDrop.Text = string.Format(View2DStrings.strClickToDropZone, "\n", "\n", zoneIndex);
                                    zoneDrop.SelectionEnabled = true;

                                    foreach (View2DItemBox matchingBox in listOfBoxesMatching)
                                        matchingBox.ChangeColorToGreen();
                                    }
                                else
                                    {
                                    // Otherwise the button is reset to its empty state and the
                                    // zone is skipped, so it is neither placed nor added to
                                    // listOfZoneDrops and the stagger below never sees it.
                                    zoneDrop.Bitmap = null;
                                    zoneDrop.Length = 0;
                                    zoneDrop.Width = 0;
                                    zoneDrop.Text = string.Empty;
                                    zoneDrop.SelectionEnabled = false;
                                    zoneDrop.CenterPositionZ = ItemLevelZ.GripperZone;
                                    zoneDrop.UpdateLXLY();
                                    continue;
                                    }
                                }

                            // Visible buttons get white text and the higher ready-to-drop level.
                            zoneDrop.DrawBrush = System.Drawing.Brushes.White;
                            zoneDrop.CenterPositionZ = ItemLevelZ.GripperZoneReadyToDrop;
                            zoneDrop.DisplayStatusInformation = false;
                            }
                        }

                    // The button sits just outside the gripper edge chosen by the gripper
                    // orientation, aligned with its zone along that edge. Example at orientation
                    // 0: a gripper centred at Y 1000 with LY 400 and a 120 button gives Y 1000 -
                    // 200 - 60 = 740. Orientations other than 0, 90, 180 and 270 leave the
                    // position as it was.
                    if (gripper.Orientation == 0)
                        {
                        zoneDrop.CenterPositionX = zone.CenterPositionX;
                        zoneDrop.CenterPositionY = gripper.CenterPositionY - gripper.LY / 2 - zoneDrop.LY / 2;
                        }
                    else if (gripper.Orientation == 90)
                        {
                        zoneDrop.CenterPositionX = gripper.CenterPositionX + gripper.LX / 2 + zoneDrop.LX / 2;
                        zoneDrop.CenterPositionY = zone.CenterPositionY;
                        }
                    else if (gripper.Orientation == 180)
                        {
                        zoneDrop.CenterPositionX = zone.CenterPositionX;
                        zoneDrop.CenterPositionY = gripper.CenterPositionY + gripper.LY / 2 + zoneDrop.LY / 2;
                        }
                    else if (gripper.Orientation == 270)
                        {
                        zoneDrop.CenterPositionX = gripper.CenterPositionX - gripper.LX / 2 - zoneDrop.LX / 2;
                        zoneDrop.CenterPositionY = zone.CenterPositionY;
                        }

                    // The button stays upright whatever the gripper orientation.
                    zoneDrop.Orientation = 0;
                    zoneDrop.UpdateLXLY();

                    listOfZoneDrops.Add(zoneDrop);
                    }

                // Stagger: each odd-indexed button in listOfZoneDrops that overlaps any other
                // button is moved to the opposite edge of the gripper, so overlapping neighbours
                // end on alternate sides. Indices count added buttons, not zones, since skipped
                // zones are not in the list.
                if (listOfZoneDrops.Count > 0)
                    {
                    for (int i = 1; i < listOfZoneDrops.Count; i += 2)
                        {
                        View2DItem item = listOfZoneDrops[i];

                        bool bSorted = false;
                        for (int j = 0; j < listOfZoneDrops.Count; j++)
                            {
                            View2DItem getItem = listOfZoneDrops[j];
                            if ((object)getItem == (object)item) continue;
                            if (item.IntersectWith(getItem))
                                {
                                bSorted = true;
                                break;
                                }
                            }

                        if (bSorted)
                            {
                            if (gripper.Orientation == 0)
                                {
                                // Shifting by gripper LY plus button LY mirrors the button across
                                // the gripper centre: in the example above, 740 + 400 + 120 =
                                // 1260, which is 1000 + 200 + 60.
                                item.CenterPositionY += gripper.LY + item.LY;
                                }
                            else if (gripper.Orientation == 90)
                                {
                                item.CenterPositionX -= gripper.LX + item.LX;
                                }
                            else if (gripper.Orientation == 180)
                                {
                                item.CenterPositionY -= gripper.LY + item.LY;
                                }
                            else if (gripper.Orientation == 270)
                                {
                                item.CenterPositionX += gripper.LX + item.LX;
                                }
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Places the gripper at the current placement and, when ValidatePlacement reports
        /// ColideOnPallet, fits the approach zone to the obstacles. Nothing past the reset happens
        /// unless the gripper row, the cycle, its virtual gripper row and the placement are all
        /// found.
        /// </summary>
        private void UpdateGripper()
            {
            // Cleared first so a missing cycle or placement hides a gripper kept from a previous
            // step.
            displayGripper = false;

            if(null != patternFileHelper.GripperRow)
            {
                LayerStyle layerStyle = patternFileHelper.FindLayerStyle(layerStyleId);
                LayerBuildCycle cycle = patternFileHelper.FindCycle(layerStyleId, cycleId);

                if (null != cycle)
                    {
                    // The virtual gripper and its zones are looked up through the cycle's
                    // VirtualGripperIndex.
                    PalletizationDataSet.VirtualGripperRow virtualGripperRow = patternFileHelper.GetVirtualGripperRow(cycle.VirtualGripperIndex);
                    IEnumerable<PalletizationDataSet.GripperZoneRow> gripperZoneRows = patternFileHelper.GetVirtualGripperZones(cycle.VirtualGripperIndex);

                    if (null != virtualGripperRow)
                        {
                        Placement placement = patternFileHelper.FindPlacement(layerStyleId, cycleId, placementId);
                        if (null != placement)
                            {
                            // Placement coordinates are converted in place from the tool centre
                            // point to the gripper centre before the gripper item is placed.
                            double placementCenterPositionX = (double)placement.Coordinates.X;
                            double placementCenterPositionY = (double)placement.Coordinates.Y;
                            int placementOrientation = (int)placement.Coordinates.Orientation;

                            patternFileHelper.GetGripperCenterCoordFromTCP(patternFileHelper.GripperRow, ref placementCenterPositionX, ref placementCenterPositionY, placementOrientation);

                            IEnumerable<PalletizationDataSet.GripAreaRow> gripAreaRow = patternFileHelper.GetGripperGripAreas();
                            IEnumerable<PalletizationDataSet.SensorRow> sensorRows = patternFileHelper.GetGripperSensors();

                            // Created on first use and updated in place on later calls with the
                            // same data.
                            if (null == gripper)
                                {
                                gripper = View2DItemFactory.CreateGripperItem(patternFileHelper.PalletizationDataSet, patternFileHelper.GripperRow, gripAreaRow, sensorRows, virtualGripperRow, gripperZoneRows, patternFileHelper.infeedStationInDataSet, patternFileHelper, layerStyleId, cycleId, placementCenterPositionX, placementCenterPositionY, ItemLevelZ.Gripper, placementOrientation, false);
                                }
                            else
                                {
                                View2DItemFactory.UpdateGripperItem(gripper, patternFileHelper.GripperRow, gripAreaRow, sensorRows, virtualGripperRow, gripperZoneRows, patternFileHelper.infeedStationInDataSet, patternFileHelper, layerStyleId, cycleId, placementCenterPositionX, placementCenterPositionY, ItemLevelZ.Gripper, placementOrientation);
                                }

                            // The gripper is display-only: selection, rotation and moving are
                            // turned off, and of its axes only X is drawn.
                            gripper.Bitmap = BitmapFactory.SuctionCupGripperA48;
                            gripper.SelectionEnabled = false;
                            gripper.RotateEnabled90CW = false;
                            gripper.RotateEnabled90CW = false;
                            gripper.RotateEnabled180 = false;
                            gripper.ShowAxis = View2DItemShowOption.Always;
                            gripper.HideAxisY = true;
                            gripper.MoveEnabled = false;
                            displayGripper = true;

                            PatternFileHelper.PlacementRectangulars prNormal = null;
                            PatternFileHelper.PlacementRectangulars prFlipped = null;

                            // ValidatePlacement also returns the rectangles of the normal and the
                            // flipped gripper pose; they are read only on a collision.
                            ValidationResult vrColide = patternFileHelper.ValidatePlacement(layerStyle, cycle, placement, out prNormal, out prFlipped);

                            // Gripper, box, clamp and fork rectangles of both poses go into the
                            // obstacle list; gripper types 4 to 6 add one sidewall per pose and
                            // type 7 adds two.
                            if (vrColide.Code == ValidationCode.ColideOnPallet)
                                {
                                List<Rectangular> listOfObstacles = new List<Rectangular>();

                                listOfObstacles.Add(prNormal.gripper);
                                listOfObstacles.AddRange(prNormal.listOfBoxesOnGripper);
                                listOfObstacles.AddRange(prNormal.listOfBoxesDroppedFromGripper);
                                listOfObstacles.AddRange(prNormal.listOfForkZoneOpenedConstraint);
                                listOfObstacles.AddRange(prNormal.listOfGripperClamps);
                                listOfObstacles.AddRange(prNormal.listOfGripperForks);
                                listOfObstacles.AddRange(prNormal.listOfGripperForks2);

                                if ((patternFileHelper.GripperRow.Type == 4) || (patternFileHelper.GripperRow.Type == 5) || (patternFileHelper.GripperRow.Type == 6))
                                    {
                                    listOfObstacles.Add(prNormal.sidewall);
                                    }
                                else if (patternFileHelper.GripperRow.Type == 7)
                                    {
                                    listOfObstacles.Add(prNormal.sidewall);
                                    listOfObstacles.Add(prNormal.sidewall2);
                                    }

                                listOfObstacles.Add(prFlipped.gripper);
                                listOfObstacles.AddRange(prFlipped.listOfBoxesOnGripper);
                                listOfObstacles.AddRange(prFlipped.listOfBoxesDroppedFromGripper);
                                listOfObstacles.AddRange(prFlipped.listOfGripperClamps);
                                listOfObstacles.AddRange(prFlipped.listOfGripperForks);
                                listOfObstacles.AddRange(prFlipped.listOfGripperForks2);

                                if ((patternFileHelper.GripperRow.Type == 4) || (patternFileHelper.GripperRow.Type == 5) || (patternFileHelper.GripperRow.Type == 6))
                                    {
                                    listOfObstacles.Add(prFlipped.sidewall);
                                    }
                                else if (patternFileHelper.GripperRow.Type == 7)
                                    {
                                    listOfObstacles.Add(prFlipped.sidewall);
                                    listOfObstacles.Add(prFlipped.sidewall2);
                                    }

                                // The approach zone's Rectangular is passed with the obstacles to
                                // Calcul.FindRectangularSurroundingItems, and the zone is then
                                // shown with the red BoundsPen.
                                Rectangular surroundingRectabgular = approachZoneView2DItem.Rectangular;
                                Calcul.FindRectangularSurroundingItems(listOfObstacles, surroundingRectabgular);

                                approachZoneView2DItem.ShowBounds = View2DItemShowOption.Always;
                                approachZoneView2DItem.BoundsPen = BoundsPen;
                                }
                            else
                                {
                                // Without a collision the zone is hidden, which also keeps Update
                                // from adding it.
                                approachZoneView2DItem.ShowBounds = View2DItemShowOption.Never;
                                }
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Rebuilds the whole view for the current ids. UpdateGripper must run before
        /// UpdateBoxesAndBoxSqueletons because the zone pass reads the gripper's zone items, size
        /// and position. listOfItems is then refilled from scratch: build station, squeletons,
        /// pallet boxes, gripper boxes, gripper, approach zone, robot; base.Update runs last on the
        /// new list.
        /// </summary>
        public override void Update()
            {
            // Without a pattern file helper nothing is updated and listOfItems keeps its old
            // content.
            if (null == patternFileHelper) return;

            UpdateBuildStation();
            UpdateGripper();
            UpdateBoxesAndBoxSqueletons();

            listOfItems.Clear();

            if (null != listOfBuildStationItems)
                {
                // Takes BuildStationItems.numberOfItems entries starting at the PalletOverhangTop
                // index.
                listOfItems.AddRange(listOfBuildStationItems.GetRange(BuildStationItems.PalletOverhangTop, BuildStationItems.numberOfItems));
                }

            foreach (View2DItemBox itemSqueleton in listOfBoxSqueletonOnBuildStation)
                {
                listOfItems.Add(itemSqueleton);
                }

            foreach (View2DItemBox itemBox in listOfBoxOnBuildStation)
                {
                // Tags are turned on for every box shown, on the pallet and on the gripper alike.
                itemBox.DisplayTags = true;
                listOfItems.Add(itemBox);
                }

            foreach (View2DItemBox itemBox in listOfBoxOnGripper)
                {
                itemBox.DisplayTags = true;
                listOfItems.Add(itemBox);
                }

            if ((null != gripper) && displayGripper)
                {
                listOfItems.Add(gripper);
                }

            // The approach zone is added only while its bounds carry the Always flag that
            // UpdateGripper sets on a collision.
            if (0 != (approachZoneView2DItem.ShowBounds & View2DItemShowOption.Always))
            {
                listOfItems.Add(approachZoneView2DItem);
            }

            if (null != robotView2DItem)
                {
                listOfItems.Add(robotView2DItem);
                }

            base.Update();
            }


        /// <summary>
        /// Creates the empty pools and classification lists; the constructor calls it, while
        /// Initialize clears the same lists instead.
        /// </summary>
        private void Allocate()
            {
            listOfBoxes = new List<View2DItem>();
            listOfBoxSqueletons = new List<View2DItem>();
            listOfBoxOnBuildStation = new List<View2DItem>();
            listOfBoxSqueletonOnBuildStation = new List<View2DItem>();
            listOfBoxOnGripper = new List<View2DItem>();
            listOfBoxDroppedFromGripper = new List<View2DItem>();
            }
        }
    }
