/*
 * Builds the 2D design view of one layer style: the build station items and one box per package of
 * the style's canvas. Each box can be selected, moved, rotated and snapped. The station and the
 * boxes are refreshed only when their dirty flags are set, either by InvalidateBuildStation and
 * InvalidateBoxes or after Initialize. Update then refills listOfItems with the station items
 * followed by the boxes. UpdateItemCollisions marks boxes that fall outside the pallet or the
 * constraint area.
 */
using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace PatternGenerator.View2DItems
{
    public class View2DContextLayerStyleDesign : View2DContextPatternFileBase
    {
        /// <summary>
        /// Write-only; holds the 1-based canvas index of the box to select on the next box refresh,
        /// where 0 leaves the current selection unchanged.
        /// </summary>
        public int SelectedBoxItemOnNextUpdate
        {
            set
            {
                selectedBoxItemOnNextUpdate = value;
            }
        }

        /// <summary>
        /// Identifies the layer style whose canvas is shown; SetLayerStyleId does not set
        /// boxesNeedUpdate, so InvalidateBoxes is needed before the boxes follow the new style.
        /// </summary>
        public int layerStyleId = 0;

        public List<View2DItem> listOfBuildStationItems = null;
        /// <summary>
        /// Holds the boxes drawn for the current layer style; its entries are the same objects as
        /// the first entries of listOfBoxes, so it is only cleared and never disposed on its own.
        /// </summary>
        public List<View2DItem> listOfBoxOnBuildStation = null;
        /// <summary>
        /// Pool of box items that only grows; boxes beyond the current canvas package count stay
        /// allocated but are not drawn.
        /// </summary>
        public List<View2DItem> listOfBoxes = null;

        protected int selectedBoxItemOnNextUpdate = 0;

        /// <summary>
        /// Both flags start true, so the first Update builds the station and the boxes.
        /// </summary>
        private bool boxesNeedUpdate = true;
        private bool buildStationNeedUpdate = true;

        public View2DContextLayerStyleDesign()
        {
            Allocate();
        }

        public View2DContextLayerStyleDesign(PatternFileHelper patternFileHelper)
            : base(patternFileHelper)
        {
            Allocate();
        }

        /// <summary>
        /// Releases the station items and every pooled box; the shown boxes belong to the pool, so
        /// they are covered too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (listOfBuildStationItems != null)
                    {
                        foreach (View2DItem it in listOfBuildStationItems)
                        {
                            it.Dispose();
                        }
                    }
                    foreach (View2DItem it in listOfBoxes)
                    {
                        it.Dispose();
                    }
                }
                _disposed = true;
            }
        }

        public void SetLayerStyleId(int layerStyleId)
        {
            this.layerStyleId = layerStyleId;
        }

        /// <summary>
        /// Releases the station items and the pooled boxes, then sets both dirty flags so the next
        /// Update rebuilds everything from the new helper.
        /// </summary>
        public override void Initialize(PatternFileHelper patternFileHelper)
        {
            base.Initialize(patternFileHelper);
            if (listOfBuildStationItems != null)
            {
                foreach (View2DItem it in listOfBuildStationItems)
                {
                    it.Dispose();
                }
                listOfBuildStationItems.Clear();
                listOfBuildStationItems = null;
            }
            foreach (View2DItem it in listOfBoxes)
            {
                it.Dispose();
            }
            listOfBoxes.Clear();
            listOfBoxOnBuildStation.Clear();

            InvalidateBuildStation();
            InvalidateBoxes();
        }

        public void InvalidateBuildStation()
        {
            buildStationNeedUpdate = true;
            this.Invalidate();
        }

        public void InvalidateBoxes()
        {
            boxesNeedUpdate = true;
            this.Invalidate();
        }

        /// <summary>
        /// Creates the station items when none exist, even if the flag is clear, and otherwise
        /// updates them only while buildStationNeedUpdate is set; if the pallet row or the station
        /// is missing, the items are disposed and the list becomes null.
        /// </summary>
        protected void UpdateBuildStation()
        {
            if (patternFileHelper.palletPackageRow != null && patternFileHelper.buildStationInDataSet != null)
            {
                if (listOfBuildStationItems == null)
                {
                    listOfBuildStationItems = View2DItemFactory.CreateBuildStationItems(patternFileHelper.palletPackageRow,
                        patternFileHelper.buildStationInDataSet,
                        patternFileHelper.patternInfo.PalletOverhang,
                        0, 0, ItemLevelZ.None);
                }
                else
                {
                    if (buildStationNeedUpdate)
                    {
                        View2DItemFactory.UpdateBuildStationItems(listOfBuildStationItems,
                            patternFileHelper.palletPackageRow,
                            patternFileHelper.buildStationInDataSet,
                            patternFileHelper.patternInfo.PalletOverhang,
                            0, 0, ItemLevelZ.None);
                        buildStationNeedUpdate = false;
                    }
                }
            }
            else
            {
                if (listOfBuildStationItems != null)
                {
                    foreach (View2DItem it in listOfBuildStationItems)
                    {
                        it.Dispose();
                    }
                    listOfBuildStationItems.Clear();
                    listOfBuildStationItems = null;
                }
            }
        }

        /// <summary>
        /// Maps each package of the layer style's canvas onto a pooled box, setting its position,
        /// orientation, gaps and overlaps, and rebuilds listOfBoxOnBuildStation in canvas order. If
        /// no style matches layerStyleId, that list is left empty.
        /// </summary>
        protected virtual void UpdateBoxesAndBoxSqueletons()
        {
            if (patternFileHelper.boxPackageRow == null)
                return;

            listOfBoxOnBuildStation.Clear();

            LayerStyle layerStyle = patternFileHelper.FindLayerStyle(layerStyleId);
            if (layerStyle != null)
            {
                // Allocate boxes
                int missingBoxes = layerStyle.Canvas.ListOfPackages.Count() - listOfBoxes.Count();
                while (missingBoxes-- > 0)
                {
                    View2DItemBox box = (View2DItemBox)View2DItemFactory.CreatePackageItem(patternFileHelper.boxPackageRow, 0, 0, ItemLevelZ.Box, 0);

                    box.SelectionEnabled = true;
                    box.MoveEnabled = true;
                    box.RotateEnabled90CW = true;
                    box.RotateEnabled90CCW = true;
                    box.RotateEnabled180 = true;
                    box.DisplayLabels = (patternFileHelper.patternInfo.ConsiderProductLabels != 0);
                    box.SnapEnabled = true;

                    listOfBoxes.Add(box);
                }

                int index = 0;

                // Update packages
                foreach (LayerStyleCanvasPackage package in layerStyle.Canvas.ListOfPackages)
                {
                    View2DItemBox box = (View2DItemBox)listOfBoxes[index++];
                    // index has already been incremented, so the first package gets 1; this keeps
                    // 0 free to mean that no selection is pending.
                    box.packageIndexInCanvas = index;
                    box.packageInCanvas = package;
                    box.DisplayLabels = (patternFileHelper.patternInfo.ConsiderProductLabels != 0);

                    View2DItemFactory.UpdatePackageItem(box, patternFileHelper.boxPackageRow,
                                                        package.X, package.Y,
                                                        ItemLevelZ.Box,
                                                        (int)package.Orientation,
                                                        package.GapX, package.GapY,
                                                        package.TopOverlap, package.BottomOverlap,
                                                        package.SidesOverlap);

                    // While a selection is pending, every box is deselected except the one whose
                    // canvas index matches; for example, a value of 3 leaves only the third
                    // package selected.
                    if (selectedBoxItemOnNextUpdate != 0)
                    {
                        box.IsSelected = false;
                        if (box.packageIndexInCanvas == selectedBoxItemOnNextUpdate)
                        {
                            box.IsSelected = true;
                        }
                    }

                    listOfBoxOnBuildStation.Add(box);
                }
                // Cleared only when the layer style was found, so a pending selection waits for a
                // refresh that finds its style.
                selectedBoxItemOnNextUpdate = 0;
            }
        }

        /// <summary>
        /// After the base check, builds the rectangle surrounding four consecutive station items
        /// for the pallet overhang and then for the constraint, and marks each shown box that is
        /// not fully inside either rectangle as in collision. This method only sets the flag and
        /// never clears it.
        /// </summary>
        public override void UpdateItemCollisions()
        {
            base.UpdateItemCollisions();

            if (listOfBuildStationItems != null)
            {
                // Check if the package are inside the buildstation, if not set collision

                // Pallet
                List<View2DItem> subList = listOfBuildStationItems.GetRange(BuildStationItems.PalletOverhangTop, 4);

                IEnumerable<Rectangular> rectList = from it in subList
                                                    select it.Rectangular;

                Rectangular palletSurroundingRectangular = new Rectangular();

                Calcul.FindRectangularSurroundingItems(rectList, palletSurroundingRectangular);

                foreach (View2DItemBox box in listOfBoxOnBuildStation)
                {
                    if (!Calcul.RectangularIsInside(box.Rectangular, palletSurroundingRectangular, false))
                    {
                        box.IsInCollision = true;
                    }
                }

                // Constraint
                subList = listOfBuildStationItems.GetRange(BuildStationItems.ConstraintTop, 4);

                rectList = from it in subList
                           select it.Rectangular;

                Rectangular constraintSurroundingRectangular = new Rectangular();

                Calcul.FindRectangularSurroundingItems(rectList, constraintSurroundingRectangular);

                foreach (View2DItemBox box in listOfBoxOnBuildStation)
                {
                    if (!Calcul.RectangularIsInside(box.Rectangular, constraintSurroundingRectangular, false))
                    {
                        box.IsInCollision = true;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes only the parts whose flags are set and clears each flag afterwards, then
        /// rebuilds listOfItems with the station items first and the shown boxes after them.
        /// </summary>
        public override void Update()
        {
            if (patternFileHelper == null)
                return;

            if (buildStationNeedUpdate == true)
            {
                UpdateBuildStation();
                buildStationNeedUpdate = false;
            }
            if (boxesNeedUpdate == true)
            {
                UpdateBoxesAndBoxSqueletons();
                boxesNeedUpdate = false;
            }

            listOfItems.Clear();

            if (listOfBuildStationItems != null)
            {
                listOfItems.AddRange(listOfBuildStationItems);
            }

            foreach (View2DItemBox box in listOfBoxOnBuildStation)
            {
                listOfItems.Add(box);
            }

            base.Update();
        }

        private void Allocate()
        {
            listOfBoxes = new List<View2DItem>();
            listOfBoxOnBuildStation = new List<View2DItem>();
        }
    }
}
