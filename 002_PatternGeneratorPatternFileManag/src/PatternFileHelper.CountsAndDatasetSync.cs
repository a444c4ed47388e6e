/*
 * Answers count and lookup queries on the loaded pattern, and rebinds the pattern's cached rows
 * for box, pallet, slipsheets, cell, gripper and stations to a PalletizationDataSet. Cycle,
 * placement and layer positions passed to FindPlacement and GetLayerHeightAndWeight are 1-based
 * list positions, while layer styles and layers in FindLayer are matched on their stored index
 * fields. Each Sync method looks up a row from an id field, caches the row in a field, and copies
 * ids and names into patternInfo. SyncWithDataset runs these steps in a fixed order because later
 * steps read rows that earlier steps cache. The Allocate helpers replace null collections with
 * empty ones so that the counting and sync code can iterate without null checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PatternGenerator.WinformExtensions;
using System.Xml.Linq;
using System.Xml.Serialization;

using System.Data;

namespace PatternGenerator.PatternFileManager {
    public partial class PatternFileHelper {

        /// <summary>
        /// Returns a read-only wrapper over the canvas package list of the first layer style whose
        /// LayerStyleIndex matches. Returns null when no style matches or the style has no canvas,
        /// so callers must check for null. Unlike most methods here, it does not test patternInfo.
        /// </summary>
        public ReadOnlyCollection<LayerStyleCanvasPackage> GetLayerStyleCanvas(int layerStyleIndex) {
            LayerStyle ls = listOfLayerStyles.FirstOrDefault((LayerStyle e) => e.LayerStyleIndex == layerStyleIndex);
            if (ls != null) {
                if (ls.Canvas != null) {
                    return ls.Canvas.ListOfPackages.AsReadOnly();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the number of packages on the style's canvas, or 0 when no pattern is loaded or
        /// ls is null. Canvas is dereferenced without a check; styles built by AllocateLayerStyle
        /// or passed through AllocateMissingLayerStyleDataStructures get a canvas when theirs is
        /// null.
        /// </summary>
        public int GetLayerStyleNumberCanvas(LayerStyle ls) {
            if (patternInfo == null) return 0;
            int n = 0;
            if (ls != null) {
                n = ls.Canvas.ListOfPackages.Count();
            }
            return n;
        }

        /// <summary>
        /// Resolves the style id through FindLayerStyle, then delegates to the LayerStyle overload,
        /// which returns 0 when the id is not found.
        /// </summary>
        public int GetLayerStyleNumberOfBoxLeftToPlace(int layerStyleId) {
            if (patternInfo == null) return 0;
            LayerStyle ls = FindLayerStyle(layerStyleId);
            return GetLayerStyleNumberOfBoxLeftToPlace(ls);
        }
        /// <summary>
        /// Starts from the number of packages on the canvas and subtracts one for each placement
        /// package, across every cycle, whose GripperZoneAction is 1. For example, 12 canvas boxes
        /// with two cycles that each drop 4 leaves 4. Packages with other non-zero actions are not
        /// subtracted here, and nothing clamps the result at zero.
        /// </summary>
        public int GetLayerStyleNumberOfBoxLeftToPlace(LayerStyle ls) {
            if (patternInfo == null) return 0;
            int n = 0;
            if (ls != null) {
                n = ls.Canvas.ListOfPackages.Count();
                foreach (LayerBuildCycle lbc in ls.Cycles) {
                    foreach (Placement p in lbc.PlacementInformation.Placements) {
                        foreach (PackageInfo pi in p.Packages) {
                            if (pi.GripperZoneAction == 1) {
                                // action is to place
                                n--;
                            }
                        }
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Resolves the cycle through FindCycle, then counts what remains to place within that one
        /// cycle.
        /// </summary>
        public int GetCycleNumberOfBoxLeftToPlace(int layerStyleId, int cycleIndex) {
            if (patternInfo == null) return 0;
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);
            return GetCycleNumberOfBoxLeftToPlace(lbc);
        }
        /// <summary>
        /// Starts from the number of packages picked in the cycle's rows and subtracts one for each
        /// placement package with any non-zero GripperZoneAction. For example, 6 picked with
        /// placement actions 1, 1, 0 and 2 gives 6 - 3 = 3. This overload has no patternInfo check;
        /// the public overload performs it.
        /// </summary>
        private int GetCycleNumberOfBoxLeftToPlace(LayerBuildCycle lbc) {
            int n = 0;
            if (lbc != null) {
                n = GetRowsPackageCount(lbc.PickInformation.Rows);
                foreach (Placement p in lbc.PlacementInformation.Placements) {
                    foreach (PackageInfo pi in p.Packages) {
                        if (pi.GripperZoneAction != 0) {
                            n--;
                        }
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Counts placement packages with any non-zero action. It uses the same test as the
        /// cycle-level "left to place" count, so for a found cycle, picked minus placed equals left
        /// to place.
        /// </summary>
        public int GetCycleNumberOfBoxPlaced(int layerStyleId, int cycleIndex) {
            if (patternInfo == null) return 0;
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);
            int n = 0;
            if (lbc != null) {
                foreach (Placement p in lbc.PlacementInformation.Placements) {
                    foreach (PackageInfo pi in p.Packages) {
                        if (pi.GripperZoneAction != 0) {
                            n++;
                        }
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Returns 0 both when the cycle is not found and when it has no placements.
        /// </summary>
        public int GetCycleNumberOfPlacement(int layerStyleId, int cycleIndex) {
            if (patternInfo == null) return 0;
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);
            if (lbc != null) {
                return lbc.PlacementInformation.Placements.Count();
            }
            return 0;
        }

        /// <summary>
        /// cycleIndex and placementIndex are 1-based positions into the Cycles and Placements lists
        /// and are not compared with any stored index field. For example, cycleIndex 2 and
        /// placementIndex 1 return Cycles[1].Placements[0]. A value of 0, a negative value, or one
        /// past the count returns null.
        /// </summary>
        public Placement FindPlacement(int layerStyleId, int cycleIndex, int placementIndex) {
            if (patternInfo == null) return null;
            LayerStyle layerStyle = FindLayerStyle(layerStyleId);
            if (layerStyle != null) {
                int cycleIndexInBounds = cycleIndex;
                // ensure index is more than 0 and not more than number of layer style cycles
                int countOfCycles = layerStyle.Cycles.Count();
                // Positions start at 1, so the range is 1..count and the list access subtracts
                // one.
                if (cycleIndexInBounds > 0 && cycleIndexInBounds <= countOfCycles) {
                    LayerBuildCycle cycle = layerStyle.Cycles[cycleIndexInBounds - 1];
                    int placementInBounds = placementIndex;
                    int countOfPlacements = cycle.PlacementInformation.Placements.Count();
                    if (placementInBounds > 0 && placementInBounds <= countOfPlacements) {
                        return cycle.PlacementInformation.Placements[placementInBounds - 1];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first layer whose LayerIndex equals layerId, or null when there is none or
        /// no pattern is loaded.
        /// </summary>
        public Layer FindLayer(int layerId) {
            if (patternInfo == null) return null;
            var listOfLayer = listOfLayers.Where((Layer la) => la.LayerIndex == layerId);
            if (listOfLayer.Count() > 0) {
                return listOfLayer.ElementAt(0);
            }
            return null;
        }
        /// <summary>
        /// Unlike FindLayer, layerIndex here is a 1-based position in listOfLayers. The method
        /// returns true whenever the position is in range, even when no cached package row matches
        /// the layer's style. In that case height and weight keep the values the caller passed in.
        /// </summary>
        public bool GetLayerHeightAndWeight(int layerIndex, ref double height, ref double weight) {
            if (patternInfo == null) return false;
            bool bFound = false;
            int layerIndexInBounds = layerIndex;
            int countOfLayers = listOfLayers.Count();
            // ensure index is more than 0 and not more than number of layers
            if (layerIndexInBounds > 0 && layerIndexInBounds <= countOfLayers) {
                Layer layer = listOfLayers[layerIndexInBounds - 1];
                this.GetLayerStyleHeightAndWeight(layer.LayerStyleIndex, ref height, ref weight);
                return true;
            }
            return bFound;
        }

        /// <summary>
        /// Picks a cached package row by matching the style's PackageIndex, checking the box, then
        /// the pallet, then slipsheet 1, then slipsheet 2. Box weight is multiplied by the number
        /// of canvas packages, so 10 boxes at 2.5 give 25. Pallet and slipsheet weights are taken
        /// as one item. When the style or row is not found, the ref values are left untouched, so
        /// callers should initialise them.
        /// </summary>
        public void GetLayerStyleHeightAndWeight(int layerStyleIndex, ref double height, ref double weight) {
            LayerStyle ls = FindLayerStyle(layerStyleIndex);
            if (ls != null) {
                // find package Height and Weight
                if (boxPackageRow != null && boxPackageRow.PackageID == ls.PackageIndex) {
                    height = boxPackageRow.HeightZ;
                    weight = boxPackageRow.Weight * (double) ls.Canvas.ListOfPackages.Count;
                } else if (palletPackageRow != null && palletPackageRow.PackageID == ls.PackageIndex) {
                    height = palletPackageRow.HeightZ;
                    weight = palletPackageRow.Weight;
                } else {
                    // Slipsheet 1 wins when both slipsheet rows have the same PackageID; the flag
                    // stops slipsheet 2 from overwriting the values.
                    bool bSlipsheetNotFound = true;
                    if (slipsheetPackageRow1 != null) {
                        if (slipsheetPackageRow1.PackageID == ls.PackageIndex) {
                            height = slipsheetPackageRow1.HeightZ;
                            weight = slipsheetPackageRow1.Weight;
                            bSlipsheetNotFound = false;
                        }
                    }
                    if (bSlipsheetNotFound && slipsheetPackageRow2 != null) {
                        if (slipsheetPackageRow2.PackageID == ls.PackageIndex) {
                            height = slipsheetPackageRow2.HeightZ;
                            weight = slipsheetPackageRow2.Weight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same branches and produces the same height and weight outputs as
        /// GetLayerStyleHeightAndWeight, including leaving the ref values unchanged when nothing
        /// matches.
        /// </summary>
        public void GetLayerStyleOverlapse(int layerStyleIndex, ref double height, ref double weight) {
            LayerStyle ls = FindLayerStyle(layerStyleIndex);
            if (ls != null) {
                // find package Height and Weight
                if (boxPackageRow != null && boxPackageRow.PackageID == ls.PackageIndex) {
                    height = boxPackageRow.HeightZ;
                    weight = boxPackageRow.Weight * (double)ls.Canvas.ListOfPackages.Count;
                } else if (palletPackageRow != null && palletPackageRow.PackageID == ls.PackageIndex) {
                    height = palletPackageRow.HeightZ;
                    weight = palletPackageRow.Weight;
                } else {
                    bool bSlipsheetNotFound = true;
                    if (slipsheetPackageRow1 != null) {
                        if (slipsheetPackageRow1.PackageID == ls.PackageIndex) {
                            height = slipsheetPackageRow1.HeightZ;
                            weight = slipsheetPackageRow1.Weight;
                            bSlipsheetNotFound = false;
                        }
                    }
                    if (bSlipsheetNotFound && slipsheetPackageRow2 != null) {
                        if (slipsheetPackageRow2.PackageID == ls.PackageIndex) {
                            height = slipsheetPackageRow2.HeightZ;
                            weight = slipsheetPackageRow2.Weight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only for the last placement of the last cycle of the layer style. Both tests
        /// compare object references, not contents. A non-null result from FindPlacement means the
        /// style was found and has at least one cycle, so Last() has an element to return.
        /// </summary>
        public bool IsLastPlacement(int layerStyleId, int cycleIndex, int placementIndex) {
            Placement placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if (placement != null) {
                LayerBuildCycle cycle = FindCycle(layerStyleId, cycleIndex);
                LayerStyle layerStyle = FindLayerStyle(layerStyleId);
                return ((object)cycle == (object)layerStyle.Cycles.Last() && (object)placement == (object)cycle.PlacementInformation.Placements.Last());
            }
            return false;
        }

        /// <summary>
        /// Same reference test as IsLastPlacement, but only within the given cycle, so the last
        /// placement of any cycle returns true.
        /// </summary>
        public bool IsLastPlacementOfCycle(int layerStyleId, int cycleIndex, int placementIndex) {
            Placement placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if (placement != null) {
                LayerBuildCycle cycle = FindCycle(layerStyleId, cycleIndex);
                return ((object)placement == (object)cycle.PlacementInformation.Placements.Last());
            }
            return false;
        }

        /// <summary>
        /// Counts only packages with action 1 (dropped) in one placement. GetCycleNumberOfBoxPlaced
        /// counts every non-zero action instead.
        /// </summary>
        public int GetPlacementNbBoxDropped(int layerStyleId, int cycleIndex, int placementIndex) {
            Placement placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if (placement != null) {
                IEnumerable<PackageInfo> actions = placement.Packages.Where((PackageInfo pi) => (pi.GripperZoneAction == 1));
                return actions.Count();
            }
            return 0;
        }

        /// <summary>
        /// Runs a full sync first, so the result reflects the dataset's current rows. The pattern,
        /// box row, pallet row, gripper row and cell row must all be present. Slipsheet rows and
        /// station rows are not required by this check.
        /// </summary>
        public bool ValidateSyncwithDataSet() {
            SyncWithDataset();
            if ((patternInfo == null) || (boxPackageRow == null) || (palletPackageRow == null) || (GripperRow == null) || (cellInDataSet == null)) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Order matters here. Pattern sync also binds the cell row, which the gripper sync reads.
        /// The pallet and slipsheet rows are cached before the station sync, because the dispenser
        /// checks compare against them. Slipsheet 1 sync clears both slipsheet rows, so slipsheet 2
        /// sync must always follow it. After UpdateBuildHeightAndWeight, the slipsheet rows are
        /// bound again in the same pair order.
        /// </summary>
        public void SyncWithDataset() {
            SyncPatternInfoWithDataset();
            SyncBoxWithDataset();
            SyncPalletWithDataset(false);
            SyncSlipsheet1WithDataset(false);
            SyncSlipsheet2WithDataset(false);
            SyncCellWithDataset();
            SyncGripperInfoWithDataset();
            SyncStationsWithDataset();
            UpdateBuildHeightAndWeight();
            SyncSlipsheet1WithDataset(false);
            SyncSlipsheet2WithDataset(false);
        }

        /// <summary>
        /// Rebinds the cell first. PatternFileID is copied from the dataset row, or set to 0 when
        /// the dataset has no pattern with patternFileId.
        /// </summary>
        public void SyncPatternInfoWithDataset() {
            if (patternInfo == null) return;
            if (palletizationDataSet == null) return;
            SyncCellWithDataset();
            patternInDataSet = palletizationDataSet.Pattern.FindByPatternFileID(patternFileId);
            if (patternInDataSet != null) {
                patternInfo.PatternFileID = patternInDataSet.PatternFileID;
            } else {
                patternInDataSet = null;
                patternInfo.PatternFileID = 0;
            }
        }

        /// <summary>
        /// When either the pattern or the dataset is missing, nothing changes, and cellInDataSet
        /// keeps its earlier row. Otherwise the cell id and name are copied, or cleared to 0 and
        /// empty when no row matches cellId.
        /// </summary>
        public void SyncCellWithDataset() {
            if ((patternInfo != null) && (palletizationDataSet != null)) {
                cellInDataSet = palletizationDataSet.Cell.FindByCellID(cellId);
                if (cellInDataSet != null) {
                    patternInfo.CellID = cellId;
                    patternInfo.CellName = cellInDataSet.Name;
                } else {
                    patternInfo.CellID = 0;
                    patternInfo.CellName = String.Empty;
                }
            }
        }

        /// <summary>
        /// Re-spaces the canvas packages of box and bag styles when the box size changes from
        /// actual to new. Along X, in order of X, each package pushes every package strictly to its
        /// right by half the size change. Rotated packages (90 or 270) use the width change; others
        /// use the length change. Y works the same way with the axes swapped. Finally the whole
        /// layout is shifted so the bounding rectangle keeps its original left and top. Listeners
        /// are then told, per style, to refresh their data source.
        /// </summary>
        private void ReplaceBoxInLayerStyles(double actualLength, double actualWidth, double newLength, double newWidth) {
            // layerStyle box = actual Box; box = new Box
            double deltaLength = newLength - actualLength;
            double deltaWidth = newWidth - actualWidth;
            double left = 0;
            double top = 0;
            double right = 0;
            double bottom = 0;
            double adjustedLeft = 0;
            double adjustedTop = 0;
            double adjustedRight = 0;
            double adjustedBottom = 0;
            // compute delta X
            double delta = 0;

            foreach (LayerStyle layerStyle in listOfLayerStyles) {
                if (IsBoxOrBagLayerStyle(layerStyle)) {
                    // find offset
                    List<Rectangular> listOfRectangular = new List<Rectangular>();
                    // Records the bounding rectangle before any move; its left and top are the
                    // anchor that is restored after re-spacing.
                    CreateLayerStyleCanvaRectangulars(listOfRectangular, layerStyle.Canvas.ListOfPackages);
                    Calcul.FindRectangularSurroundingItems(listOfRectangular, ref left, ref top, ref right, ref bottom);

                    // apply to X
                    List<LayerStyleCanvasPackage> l1 = layerStyle.Canvas.ListOfPackages.OrderBy((LayerStyleCanvasPackage lscp) => lscp.X).ToList();
                    delta = 0;
                    int count = l1.Count();
                    // Example with three unrotated boxes in one row at X 0, 10 and 20, and a
                    // length change of 2 (half is 1). Step i=0 moves the others to 11 and 21, and
                    // step i=1 moves the last one to 22. The result is 0, 11 and 22. Every package
                    // with a smaller X adds its own half change, so each package in a shared
                    // column contributes.
                    for (int i = 0; i < count; i++) {
                        LayerStyleCanvasPackage l1Item = l1[i];
                        if ((l1Item.Orientation == 90) || (l1Item.Orientation == 270)) {
                            delta = deltaWidth / 2;
                        } else {
                            delta = deltaLength / 2;
                        }
                        // The strict greater-than test means packages with the same X, or the
                        // current package itself, are not moved by this step.
                        for (int j = i; j < count; j++) {
                            LayerStyleCanvasPackage l1Item2 = l1[j];
                            if (l1Item2.X > l1Item.X) {
                                l1Item2.X += delta;
                            }
                        }
                    }

                    // apply to Y
                    List<LayerStyleCanvasPackage> l2 = layerStyle.Canvas.ListOfPackages.OrderBy((LayerStyleCanvasPackage lscp) => lscp.Y).ToList();
                    count = l2.Count();
                    for (int i = 0; i < count; i++) {
                        LayerStyleCanvasPackage l2Item = l2[i];
                        if ((l2Item.Orientation == 90) || (l2Item.Orientation == 270)) {
                            // For rotated packages, the box length lies along Y, so the axes are
                            // swapped compared with the X pass.
                            delta = deltaLength / 2;
                        } else {
                            delta = deltaWidth / 2;
                        }
                        for (int j = i; j < count; j++) {
                            LayerStyleCanvasPackage l2Item2 = l2[j];
                            if (l2Item2.Y > l2Item.Y) {
                                l2Item2.Y += delta;
                            }
                        }
                    }

                    // find offset
                    listOfRectangular.Clear();
                    CreateLayerStyleCanvaRectangulars(listOfRectangular, layerStyle.Canvas.ListOfPackages);
                    Calcul.FindRectangularSurroundingItems(listOfRectangular, ref adjustedLeft, ref adjustedTop, ref adjustedRight, ref adjustedBottom);
                    // keep layerstyle surrounding left and top
                    double deltaX = adjustedLeft - left;
                    double deltaY = adjustedTop - top;

                    // apply offset
                    foreach (LayerStyleCanvasPackage item in layerStyle.Canvas.ListOfPackages) {
                        item.X = item.X - deltaX;
                        item.Y = item.Y - deltaY;
                    }

                    if (LayerStyleChanged != null) {
                        LayerStyleEventArgs layerStyleEventArgs = new LayerStyleEventArgs();
                        layerStyleEventArgs.layerStyleId = layerStyle.LayerStyleIndex;
                        layerStyleEventArgs.layerStyleEventType = LayerStyleEventType.UpdateDataSource;
                        LayerStyleChanged.Invoke(this, layerStyleEventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the looked-up row differs from the cached one, including when it
        /// becomes null. Only rows of Type 1 or 4 are kept as the box; any other type clears the
        /// cached row and the product fields, even if true is returned. When a row is accepted,
        /// styles of package type 1 or 4 take its PackageID, which the height and weight lookups
        /// match against.
        /// </summary>
        public bool SyncBoxWithDataset() {
            bool bChanged = false;
            if ((patternInfo != null) && (palletizationDataSet != null)) {
                PalletizationDataSet.PackageRow row = palletizationDataSet.Package.FindByPackageID(boxPackageId);
                if (boxPackageRow != row) {
                    boxPackageRow = row;
                    bChanged = true;
                }
                if ((boxPackageRow != null) && (boxPackageRow.Type == 1 || boxPackageRow.Type == 4)) {
                    patternInfo.ProductID = boxPackageRow.ProductID;
                    patternInfo.ProductName = boxPackageRow.Name;
                    // assign package id and package type to each layerStyle
                    foreach (LayerStyle layerStyle in listOfLayerStyles) {
                        if (layerStyle.PackageType == 1 || layerStyle.PackageType == 4) {
                            layerStyle.PackageIndex = boxPackageRow.PackageID;
                        }
                    }
                } else {
                    boxPackageRow = null;
                    patternInfo.ProductID = String.Empty;
                    patternInfo.ProductName = String.Empty;
                }
            }
            return bChanged;
        }

        /// <summary>
        /// Does not check patternInfo or the row's Type, and returns true only when the cached row
        /// object changes. The pallet layer style is refreshed only when requested.
        /// </summary>
        public bool SyncPalletWithDataset(bool bUpdateLayerStyle) {
            bool bChanged = false;
            if (palletizationDataSet != null) {
                PalletizationDataSet.PackageRow row = palletizationDataSet.Package.FindByPackageID(palletPackageId);
                if (palletPackageRow != row) {
                    palletPackageRow = row;
                    bChanged = true;
                }
                if (bUpdateLayerStyle) {
                    UpdatePalletLayerStyle();
                }
            }
            return bChanged;
        }

        /// <summary>
        /// Clears both slipsheet rows before the lookup. Calling this alone therefore leaves
        /// slipsheetPackageRow2 null until SyncSlipsheet2WithDataset runs. Only rows of Type 3 are
        /// accepted. The optional layer style update is passed 0 for the first slipsheet.
        /// </summary>
        public void SyncSlipsheet1WithDataset(bool bUpdateLayerStyle) {
            if (palletizationDataSet != null) {
                slipsheetPackageRow1 = null;
                slipsheetPackageRow2 = null;
                PalletizationDataSet.PackageRow row = palletizationDataSet.Package.FindByPackageID(slipSheetPackageId1);
                if (row != null) {
                    if (row.Type == 3) {
                        slipsheetPackageRow1 = row;
                    }
                }
                if (bUpdateLayerStyle) {
                    UpdateSlipSheetLayerStylesData(0);
                }
            }
        }

        /// <summary>
        /// Clears and rebinds only the second slipsheet row, accepting only Type 3. The optional
        /// layer style update is passed 1.
        /// </summary>
        public void SyncSlipsheet2WithDataset(bool bUpdateLayerStyle) {
            if (palletizationDataSet != null) {
                slipsheetPackageRow2 = null;
                PalletizationDataSet.PackageRow row = palletizationDataSet.Package.FindByPackageID(slipSheetPackageId2);
                if (row != null) {
                    if (row.Type == 3) {
                        slipsheetPackageRow2 = row;
                    }
                }
                if (bUpdateLayerStyle) {
                    UpdateSlipSheetLayerStylesData(1);
                }
            }
        }

        /// <summary>
        /// The dispenser checks compare against the cached pallet and slipsheet rows, so those rows
        /// must be synced before this runs.
        /// </summary>
        public void SyncStationsWithDataset() {
            SyncInfeedStationWithDataset();
            SyncBuildStationWithDataset();
            SyncPalletDispenserWithDataset();
            SyncSlipsheetDispenser1WithDataset();
            SyncSlipsheetDispenser2WithDataset();
        }

        /// <summary>
        /// The station row may come back null. The positions update still runs on every call while
        /// a dataset is present.
        /// </summary>
        public void SyncInfeedStationWithDataset() {
            if (palletizationDataSet != null) {
                infeedStationInDataSet = palletizationDataSet.InfeedStation.FindByCellIDStationID(cellId, infeedStationId);
                CommandUpdateLayerstylesPositionsFromInfeedParameters(false);
            }
        }

        /// <summary>
        /// The build station fields are filled, or reset to 0 and empty. The pallet layer style is
        /// refreshed in both cases.
        /// </summary>
        public void SyncBuildStationWithDataset() {
            if ((patternInfo != null) && (palletizationDataSet != null)) {
                buildStationInDataSet = palletizationDataSet.BuildStation.FindByCellIDStationID(cellId, buildStationId);
                if (buildStationInDataSet != null) {
                    patternInfo.BuildStationID = buildStationInDataSet.StationID;
                    patternInfo.BuildStationName = buildStationInDataSet.Name;
                } else {
                    patternInfo.BuildStationID = 0;
                    patternInfo.BuildStationName = String.Empty;
                }
                UpdatePalletLayerStyle();
            }
        }

        /// <summary>
        /// This lookup takes the station id before the cell id, unlike the slipsheet dispenser
        /// lookups. A found row is kept only when its pallet package matches the cached pallet row.
        /// If it does not match, or no pallet row is cached, palletDispenserId is set to 0. When no
        /// row is found, the id is kept and the cached row stays null.
        /// </summary>
        public void SyncPalletDispenserWithDataset() {
            if (palletizationDataSet != null) {
                palletDispenserInDataSet = null;
                PalletizationDataSet.PalletDispensingStationRow row = palletizationDataSet.PalletDispensingStation.FindByStationIDCellID(palletDispenserId, cellId);
                if (row != null) {
                    if (palletPackageRow != null) {
                        if (palletPackageRow.PackageID == row.PalletPackageID) {
                            palletDispenserInDataSet = row;
                        } else {
                            palletDispenserId = 0;
                        }
                    } else {
                        palletDispenserId = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as the pallet dispenser, matched against slipsheet row 1. The id is reset to 0
        /// when the dispenser feeds another slipsheet or no slipsheet 1 row is cached.
        /// </summary>
        public void SyncSlipsheetDispenser1WithDataset() {
            if (palletizationDataSet != null) {
                slipsheetDispenserInDataSet1 = null;
                PalletizationDataSet.SlipsheetDispensingStationRow row = palletizationDataSet.SlipsheetDispensingStation.FindByCellIDStationID(cellId, slipsheetDispenserId1);
                if (row != null) {
                    if (slipsheetPackageRow1 != null) {
                        if (slipsheetPackageRow1.PackageID == row.SlipsheetPackageID) {
                            slipsheetDispenserInDataSet1 = row;
                        } else {
                            slipsheetDispenserId1 = 0;
                        }
                    } else {
                        slipsheetDispenserId1 = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as dispenser 1, matched against slipsheet row 2 and slipsheetDispenserId2.
        /// </summary>
        public void SyncSlipsheetDispenser2WithDataset() {
            if (palletizationDataSet != null) {
                slipsheetDispenserInDataSet2 = null;
                PalletizationDataSet.SlipsheetDispensingStationRow row = palletizationDataSet.SlipsheetDispensingStation.FindByCellIDStationID(cellId, slipsheetDispenserId2);
                if (row != null) {
                    if (slipsheetPackageRow2 != null) {
                        if (slipsheetPackageRow2.PackageID == row.SlipsheetPackageID) {
                            slipsheetDispenserInDataSet2 = row;
                        } else {
                            slipsheetDispenserId2 = 0;
                        }
                    } else {
                        slipsheetDispenserId2 = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the gripper row linked from the cached cell row, so the cell must be synced first.
        /// gripperRow is cleared up front, but gripperId changes only when a row is found;
        /// otherwise it keeps its previous value while gripperRow is null.
        /// </summary>
        public void SyncGripperInfoWithDataset() {
            if ((patternInfo == null) || (palletizationDataSet == null)) {
                return;
            }
            gripperRow = null;
            if (cellInDataSet != null) {
                // Read gripper id from cell id
                gripperRow = cellInDataSet.GripperRow;
                if (gripperRow != null) {
                    gripperId = gripperRow.GripperID;
                }
            }
        }

        /// <summary>
        /// Replaces both lists with new empty ones, dropping any layer styles and layers held
        /// before.
        /// </summary>
        private void Allocate() {
            listOfLayerStyles = new List<LayerStyle>();
            listOfLayers = new List<Layer>();
        }

        /// <summary>
        /// Does nothing unless a dataset is attached. Each null section is replaced by an empty
        /// object. Where a list is created, its NumberOf counter is set to 0 to match. Nested
        /// virtual grippers and layer styles are walked only when their list already existed,
        /// because a new list has nothing to fix.
        /// </summary>
        private void AllocateMissingDataStructures(XmlPatternFile xmlPatternFile) {
            if (palletizationDataSet != null) {
                // check information consistency
                if (xmlPatternFile.PatternInfo == null) {
                    xmlPatternFile.PatternInfo = new PatternInfo();
                }
                if (xmlPatternFile.PackagesInfo == null) {
                    xmlPatternFile.PackagesInfo = new PackagesInfo();
                }
                if (xmlPatternFile.PackagesInfo.Packages == null) {
                    xmlPatternFile.PackagesInfo.Packages = new List<Package>();
                    xmlPatternFile.PackagesInfo.NumberOfPackages = 0;
                }
                if (xmlPatternFile.StationsInfo == null) {
                    xmlPatternFile.StationsInfo = new StationsInfo();
                }
                if (xmlPatternFile.StationsInfo.Stations == null) {
                    xmlPatternFile.StationsInfo.NumberOfStations = 0;
                    xmlPatternFile.StationsInfo.Stations = new List<Station>();
                }
                if (xmlPatternFile.GripperInfo == null) {
                    xmlPatternFile.GripperInfo = new GripperInfo();
                }
                if (xmlPatternFile.GripperInfo.Gripper == null) {
                    xmlPatternFile.GripperInfo.Gripper = new Gripper();
                }
                if (xmlPatternFile.GripperInfo.VirtualGrippers == null) {
                    xmlPatternFile.GripperInfo.VirtualGrippers = new List<VirtualGripper>();
                } else {
                    foreach (VirtualGripper virtualGripper in xmlPatternFile.GripperInfo.VirtualGrippers) {
                        AllocateMissingVirtualGripperDataStructures(virtualGripper);
                    }
                }
                if (xmlPatternFile.BuildInfo == null) {
                    xmlPatternFile.BuildInfo = new BuildInfo();
                }
                if (xmlPatternFile.BuildInfo.Layers == null) {
                    xmlPatternFile.BuildInfo.NumberOfLayers = 0;
                    xmlPatternFile.BuildInfo.Layers = new List<Layer>();
                }
                if (xmlPatternFile.LayerStylesInfo == null) {
                    xmlPatternFile.LayerStylesInfo = new LayerStylesInfo();
                }
                if (xmlPatternFile.LayerStylesInfo.LayerStyles == null) {
                    xmlPatternFile.LayerStylesInfo.NumberOfLayerStyles = 0;
                    xmlPatternFile.LayerStylesInfo.LayerStyles = new List<LayerStyle>();
                } else {
                    foreach (LayerStyle layerStyle in xmlPatternFile.LayerStylesInfo.LayerStyles) {
                        AllocateMissingLayerStyleDataStructures(layerStyle);
                    }
                }
            }
        }

        /// <summary>
        /// A new zone list needs no walking; existing zones get empty grip area and sensor lists
        /// where those are null.
        /// </summary>
        private void AllocateMissingVirtualGripperDataStructures(VirtualGripper vg) {
            if (vg.Zones == null) {
                vg.Zones = new List<GripperZone>();
            } else {
                foreach (GripperZone z in vg.Zones) {
                    if (z.GripAreas == null) {
                        z.GripAreas = new List<Int32>();
                    }
                    if (z.PartPresentSensors == null) {
                        z.PartPresentSensors = new List<Int32>();
                    }
                }
            }
        }

        /// <summary>
        /// Fills every null level of the style in turn: the canvas, the cycles, then each cycle's
        /// pick rows and placements, and each package's coordinates. Later counting code can then
        /// iterate without null checks. A canvas that already exists is left as is, even if its
        /// package list is null.
        /// </summary>
        private void AllocateMissingLayerStyleDataStructures(LayerStyle ls) {
            if (ls.Canvas == null) {
                ls.Canvas = new LayerStyleCanvas();
                ls.Canvas.ListOfPackages = new List<LayerStyleCanvasPackage>();
            }
            if (ls.Cycles == null) {
                ls.Cycles = new List<LayerBuildCycle>();
            } else {
                foreach (LayerBuildCycle cycle in ls.Cycles) {
                    if (cycle.PickInformation == null) {
                        cycle.PickInformation = new PickInformation();
                    }
                    if (cycle.PickInformation.Coordinates == null) {
                        cycle.PickInformation.Coordinates = new PackageCoordinates();
                    }
                    if (cycle.PickInformation.Rows == null) {
                        cycle.PickInformation.Rows = new List<Row>();
                    } else {
                        foreach (Row row in cycle.PickInformation.Rows) {
                            if (row.Packages == null) {
                                row.Packages = new List<PackageInfo>();
                            } else {
                                foreach (PackageInfo package in row.Packages) {
                                    if (package.PackageCoordinates == null) {
                                        package.PackageCoordinates = new PackageCoordinates();
                                    }
                                }
                            }
                        }
                    }
                    if (cycle.PlacementInformation == null) {
                        cycle.PlacementInformation = new PlacementInformation();
                    }
                    if (cycle.PlacementInformation.Placements == null) {
                        cycle.PlacementInformation.Placements = new List<Placement>();
                    } else {
                        foreach (Placement placement in cycle.PlacementInformation.Placements) {
                            if (placement.ApproachVector == null) {
                                placement.ApproachVector = new ApproachVector();
                            }
                            if (placement.Coordinates == null) {
                                placement.Coordinates = new PackageCoordinates();
                            }
                            if (placement.Packages == null) {
                                placement.Packages = new List<PackageInfo>();
                            } else {
                                foreach (PackageInfo package in placement.Packages) {
                                    if (package.PackageCoordinates == null) {
                                        package.PackageCoordinates = new PackageCoordinates();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a virtual gripper with an empty zone list and a zone count of 0, ready for
        /// FillVirtualGripperZones to append to.
        /// </summary>
        private VirtualGripper AllocateVirtualGripper(int virtualGripperID, string virtualGripperName) {
            VirtualGripper vGripper = new VirtualGripper();
            vGripper.VirtualGripperIndex = virtualGripperID;
            vGripper.VirtualGripperName = virtualGripperName;
            vGripper.NumberOfZones = 0;
            vGripper.Zones = new List<GripperZone>();
            return vGripper;
        }

        /// <summary>
        /// For each zone row matching both the gripper id and the virtual gripper id, appends a
        /// zone and fills it with the grip area ids and sensor ids whose rows match all three keys.
        /// Each NumberOf counter is incremented alongside its Add. Nothing is added when vGripper
        /// is null. Zones are appended, so calling this twice on the same gripper duplicates them.
        /// </summary>
        private void FillVirtualGripperZones(VirtualGripper virtualGripper, PalletizationDataSet.VirtualGripperRow vGripper) {
            if (vGripper != null) {
                IEnumerable<PalletizationDataSet.GripperZoneRow> zoneRows = palletizationDataSet.GripperZone.Where((PalletizationDataSet.GripperZoneRow z) => (z.GripperID == vGripper.GripperID && z.VirtualGripperID == vGripper.VirtualGripperID));
                foreach (PalletizationDataSet.GripperZoneRow gz in zoneRows) {
                    GripperZone zone = new GripperZone();
                    zone.ZoneIndex = gz.GripperZoneID;
                    virtualGripper.Zones.Add(zone);
                    virtualGripper.NumberOfZones++;
                    zone.GripAreas = new List<int>();
                    IEnumerable<PalletizationDataSet.ZoneGripAreaRow> zoneGripAreas = palletizationDataSet.ZoneGripArea.Where((PalletizationDataSet.ZoneGripAreaRow ga) => (ga.GripperID == vGripper.GripperID && ga.VirtualGripperID == vGripper.VirtualGripperID && ga.GripperZoneID == gz.GripperZoneID));
                    foreach (PalletizationDataSet.ZoneGripAreaRow zoneGripArea in zoneGripAreas) {
                        zone.GripAreas.Add(zoneGripArea.GripAreaID);
                        zone.NumberOfGripAreas++;
                    }
                    zone.PartPresentSensors = new List<int>();
                    IEnumerable<PalletizationDataSet.ZoneSensorRow> zoneSensors = palletizationDataSet.ZoneSensor.Where((PalletizationDataSet.ZoneSensorRow s) => (s.GripperID == vGripper.GripperID && s.VirtualGripperID == vGripper.VirtualGripperID && s.GripperZoneID == gz.GripperZoneID));
                    foreach (PalletizationDataSet.ZoneSensorRow zoneSensor in zoneSensors) {
                        zone.PartPresentSensors.Add(zoneSensor.SensorID);
                        zone.NumberOfPartPresentSensors++;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a style with zero cycles, an empty cycle list and an empty canvas, so the
        /// counting methods can read Canvas.ListOfPackages and Cycles directly.
        /// </summary>
        private LayerStyle AllocateLayerStyle(int layerStyleID, string LayerStyleName, int PackageID, int PackageType) {
            LayerStyle layerStyle = new LayerStyle();
            layerStyle.LayerStyleIndex = layerStyleID;
            layerStyle.LayerStyleName = LayerStyleName;
            layerStyle.PackageIndex = PackageID;
            layerStyle.PackageType = PackageType;
            layerStyle.NumberOfCycles = 0;
            layerStyle.Cycles = new List<LayerBuildCycle>();
            layerStyle.Canvas = new LayerStyleCanvas();
            layerStyle.Canvas.ListOfPackages = new List<LayerStyleCanvasPackage>();
            return layerStyle;
        }
    }
}
