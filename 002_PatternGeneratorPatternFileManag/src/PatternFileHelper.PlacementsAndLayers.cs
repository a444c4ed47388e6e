using System;
using System.Collections.Generic;
using System.Linq;

using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// Pick rows, placements, pallet build layers and whole-pattern validation.
    /// Frames: pick rows and the pick TCP are kept in the box-sensor frame, whose origin is the
    /// stopper on the aligned side of the infeed; rows fill away from that side, toward negative Y
    /// for a left-aligned infeed. GetInfeedAlignmentOffset moves that frame onto the infeed
    /// conveyor. Placement coordinates and placement packages are in the build-station frame.
    /// </summary>
    public partial class PatternFileHelper
    {
        #region Pick rows

        /// <summary>
        /// Adds one package at the end of the last row, starting a first row when the cycle has
        /// none. Indexes and positions are set afterwards by AdjustRowsPackagesIndexes and
        /// AdjustRowsPackagesPositions.
        /// </summary>
        private void AddPackageToLastRowOfPick(LayerBuildCycle lbc)
        {
            if (lbc.PickInformation.Rows == null)
            {
                lbc.PickInformation.Rows = new List<Row>();
            }
            if (lbc.PickInformation.Rows.Count == 0)
            {
                Row row = new Row();
                row.RowIndex = 1;
                row.Packages = new List<PackageInfo>();
                lbc.PickInformation.Rows.Add(row);
            }
            Row lastRow = lbc.PickInformation.Rows.Last();
            lastRow.Packages.Add(AllocatePackageInfo());
            lastRow.NumberOfPackagesInRow = lastRow.Packages.Count;
        }

        /// <summary>
        /// Numbers rows from 1, packages from 1 inside each row (RowPackageIndex) and from 1 across
        /// all rows (GripperPackageIndex), and refreshes the counts. Rows and packages are only
        /// added or removed at the end, so the gripper package indexes that placements refer to
        /// keep their values.
        /// </summary>
        private void AdjustRowsPackagesIndexes(PickInformation pickInformation)
        {
            int rowIndex = 0;
            int gripperPackageIndex = 0;
            foreach (Row row in pickInformation.Rows)
            {
                row.RowIndex = ++rowIndex;
                int rowPackageIndex = 0;
                foreach (PackageInfo packageInfo in row.Packages)
                {
                    packageInfo.RowPackageIndex = ++rowPackageIndex;
                    packageInfo.GripperPackageIndex = ++gripperPackageIndex;
                }
                row.NumberOfPackagesInRow = row.Packages.Count;
            }
            pickInformation.NumberOfRows = pickInformation.Rows.Count;
            pickInformation.NumberOfPackages = gripperPackageIndex;
        }

        /// <summary>
        /// Lays the row packages side by side from the stopper, one row after the other away from
        /// the aligned side of the infeed, the same layout that GetRowDimension measures. Rows at 0
        /// run along X and are stacked along Y; rows at 90 run along Y and are stacked along X. A
        /// package lies at its row orientation plus the orientation of the rows. Only rows from
        /// fromRowIndex on are written; the rows before still count for the stacking.
        /// </summary>
        private void AdjustRowsPackagesPositions(PickInformation pickInformation, int fromRowIndex)
        {
            if (boxPackageRow == null)
            {
                return;
            }
            bool rowsAlongY = (pickInformation.OrientationOfRows == 90);
            double sideSign = (infeedStationInDataSet != null && infeedStationInDataSet.Alignment == (int)Globals.InfeedStationAlignment.Left) ? -1.0 : 1.0;
            double rowsDepth = 0;
            foreach (Row row in pickInformation.Rows)
            {
                int orientation = (row.OrientationOfPackages + pickInformation.OrientationOfRows) % 360;
                bool turned = (orientation == 90 || orientation == 270);
                double sizeAlongX = turned ? boxPackageRow.WidthY : boxPackageRow.LengthX;
                double sizeAlongY = turned ? boxPackageRow.LengthX : boxPackageRow.WidthY;
                double step = rowsAlongY ? sizeAlongY : sizeAlongX;
                double depth = rowsAlongY ? sizeAlongX : sizeAlongY;
                if (row.RowIndex >= fromRowIndex)
                {
                    int position = 0;
                    foreach (PackageInfo packageInfo in row.Packages)
                    {
                        if (packageInfo.PackageCoordinates == null)
                        {
                            packageInfo.PackageCoordinates = new PackageCoordinates();
                        }
                        double along = step / 2 + position++ * step;
                        double across = rowsDepth + depth / 2;
                        packageInfo.PackageCoordinates.X = rowsAlongY ? across : along;
                        packageInfo.PackageCoordinates.Y = sideSign * (rowsAlongY ? along : across);
                        packageInfo.PackageCoordinates.Orientation = orientation;
                    }
                }
                rowsDepth += depth;
            }
        }

        /// <summary>
        /// Offset from the box-sensor pick frame to the infeed conveyor frame. X is the stopper
        /// offset. Y is the aligned side of the conveyor: its full width for a left alignment, 0
        /// for a right one, and for a centered one the half of the width left free by the rows;
        /// the pattern's infeed offset Y is added when it is set.
        /// </summary>
        public void GetInfeedAlignmentOffset(ref double offsetX, ref double offsetY, PickInformation pickInformation)
        {
            offsetX = 0;
            offsetY = 0;
            if (infeedStationInDataSet == null)
            {
                return;
            }
            if (infeedStationInDataSet.Alignment == (int)Globals.InfeedStationAlignment.Left)
            {
                offsetY = infeedStationInDataSet.Width;
            }
            else if (infeedStationInDataSet.Alignment == (int)Globals.InfeedStationAlignment.Center)
            {
                double rowsLength = 0;
                double rowsWidth = 0;
                if (boxPackageRow != null && pickInformation != null && pickInformation.Rows != null)
                {
                    GetRowDimension(boxPackageRow.LengthX, boxPackageRow.WidthY, pickInformation, ref rowsLength, ref rowsWidth);
                }
                offsetY = (infeedStationInDataSet.Width - rowsWidth) / 2.0;
            }
            if (patternInfo != null)
            {
                offsetX = patternInfo.InfeedStopperOffset;
                if (!double.IsNaN(patternInfo.InfeedOffsetY))
                {
                    offsetY += patternInfo.InfeedOffsetY;
                }
            }
        }

        public void GetInfeedAlignmentOffset(ref double offsetX, ref double offsetY, int layerStyleId, int cycleId)
        {
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleId);
            GetInfeedAlignmentOffset(ref offsetX, ref offsetY, (lbc != null) ? lbc.PickInformation : null);
        }

        /// <summary>
        /// Gives each pick package of the rows from fromRowIndex on the virtual gripper zone that
        /// covers most of it at the pick pose, or 0 when no zone touches it.
        /// </summary>
        private void UpdateCyclePickPackageGripperZones(LayerStyle ls, LayerBuildCycle lbc, int fromRowIndex)
        {
            List<Rectangular> listOfZones = new List<Rectangular>();
            CreateVirtualGripperZonesRectangulars(listOfZones, lbc.VirtualGripperIndex, lbc.PickInformation.Coordinates.X, lbc.PickInformation.Coordinates.Y, lbc.PickInformation.Coordinates.Orientation);
            foreach (Row row in lbc.PickInformation.Rows)
            {
                if (row.RowIndex < fromRowIndex)
                {
                    continue;
                }
                List<Rectangular> listOfPackages = new List<Rectangular>();
                CreatePackageInfoRectangulars(listOfPackages, row.Packages);
                for (int i = 0; i < listOfPackages.Count; i++)
                {
                    int zoneId = 0;
                    double bestSurface = 0;
                    foreach (Rectangular zone in listOfZones)
                    {
                        double overlapX = 0;
                        double overlapY = 0;
                        if (listOfPackages[i].Intersect2D(zone, ref overlapX, ref overlapY, Precision.GetCurrentIntersectPrecision())
                            && overlapX * overlapY > bestSurface)
                        {
                            bestSurface = overlapX * overlapY;
                            zoneId = ((PalletizationDataSet.GripperZoneRow)zone.tag).GripperZoneID;
                        }
                    }
                    row.Packages[i].GripperZoneIndex = zoneId;
                }
            }
        }

        private PackageInfo FindPickPackage(LayerBuildCycle lbc, int gripperPackageIndex)
        {
            foreach (Row row in lbc.PickInformation.Rows)
            {
                foreach (PackageInfo packageInfo in row.Packages)
                {
                    if (packageInfo.GripperPackageIndex == gripperPackageIndex)
                    {
                        return packageInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Placement packages take the gripper zone of the pick package they stand for.
        /// </summary>
        private void UpdateCyclePlacementsPackageGripperZones(LayerStyle ls, LayerBuildCycle lbc)
        {
            foreach (Placement placement in lbc.PlacementInformation.Placements)
            {
                foreach (PackageInfo packageInfo in placement.Packages)
                {
                    PackageInfo pickPackage = FindPickPackage(lbc, packageInfo.GripperPackageIndex);
                    if (pickPackage != null)
                    {
                        packageInfo.GripperZoneIndex = pickPackage.GripperZoneIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the packages of a placement with the gripper: each keeps the place it had under
        /// the gripper at the pick, turned by the difference between the placement and pick
        /// orientations around the placement TCP.
        /// </summary>
        private void UpdateCyclePlacementPackagePosition(int layerStyleId, int cycleIndex, int placementIndex)
        {
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);
            Placement placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if ((lbc == null) || (placement == null))
            {
                return;
            }
            PackageCoordinates pick = lbc.PickInformation.Coordinates;
            PackageCoordinates place = placement.Coordinates;
            int turn = (((int)(place.Orientation - pick.Orientation)) % 360 + 360) % 360;
            foreach (PackageInfo packageInfo in placement.Packages)
            {
                PackageInfo pickPackage = FindPickPackage(lbc, packageInfo.GripperPackageIndex);
                if (pickPackage == null)
                {
                    continue;
                }
                double x = place.X + (pickPackage.PackageCoordinates.X - pick.X);
                double y = place.Y + (pickPackage.PackageCoordinates.Y - pick.Y);
                Calcul.RotateAround(ref x, ref y, place.X, place.Y, turn);
                if (packageInfo.PackageCoordinates == null)
                {
                    packageInfo.PackageCoordinates = new PackageCoordinates();
                }
                packageInfo.PackageCoordinates.X = Precision.Round(x, Precision.GetPrecisionDigits());
                packageInfo.PackageCoordinates.Y = Precision.Round(y, Precision.GetPrecisionDigits());
                packageInfo.PackageCoordinates.Orientation = (pickPackage.PackageCoordinates.Orientation + turn) % 360;
                packageInfo.GripperZoneIndex = pickPackage.GripperZoneIndex;
            }
        }

        #endregion

        #region Placements

        /// <summary>
        /// The first placement of a cycle starts empty. A later one carries on from the last
        /// placement, at the same pose, with the packages still on the gripper; when none is left
        /// there is nothing to place and false is returned.
        /// </summary>
        private bool CycleAddNewPlacement(LayerStyle ls, LayerBuildCycle lbc, ref int newPlacementIndex, bool bNotify)
        {
            List<Placement> placements = lbc.PlacementInformation.Placements;
            Placement placement;
            if (placements.Count == 0)
            {
                placement = AllocatePlacement(1);
            }
            else
            {
                placement = ClonePlacementAndReplacePackages(placements.Last());
                if (placement.Packages.Count == 0)
                {
                    return false;
                }
            }
            placements.Add(placement);
            lbc.PlacementInformation.NumberOfPlacements = placements.Count;
            newPlacementIndex = placement.PlacementIndex;

            if (bNotify)
            {
                RaisePlacementEvent(ls.LayerStyleIndex, lbc.CycleIndex, newPlacementIndex, LayerStyleEventType.PlacementAdded);
                NotifyPatternChanged();
            }
            return true;
        }

        /// <summary>
        /// Removes a placement; the placements after it move down one index.
        /// </summary>
        private bool CycleRemovePlacement(int layerStyleId, int cycleIndex, int placementIndex, bool bNotify)
        {
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);
            Placement placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if ((lbc == null) || (placement == null))
            {
                return false;
            }
            lbc.PlacementInformation.Placements.Remove(placement);
            int index = 1;
            foreach (Placement p in lbc.PlacementInformation.Placements)
            {
                p.PlacementIndex = index++;
            }
            lbc.PlacementInformation.NumberOfPlacements = lbc.PlacementInformation.Placements.Count;

            if (bNotify)
            {
                RaisePlacementEvent(layerStyleId, cycleIndex, placementIndex, LayerStyleEventType.PlacementRemoved);
                NotifyPatternChanged();
            }
            return true;
        }

        /// <summary>
        /// The last placement takes a copy of the picked package, still on the gripper.
        /// </summary>
        private void AddPackageToLastPlacement(LayerStyle ls, LayerBuildCycle lbc, PackageInfo pickPackage)
        {
            if (lbc.PlacementInformation.Placements.Count == 0)
            {
                return;
            }
            Placement placement = lbc.PlacementInformation.Placements.Last();
            PackageInfo packageInfo = new PackageInfo(pickPackage);
            packageInfo.GripperZoneAction = 0;
            placement.Packages.Add(packageInfo);
            placement.NumberOfPackages = placement.Packages.Count;
        }

        /// <summary>
        /// Keeps the approach vector on the grid of the eight directions around the placement
        /// (each component -1, 0 or 1); (0,0) is a straight drop.
        /// </summary>
        private void UpdatePlacementApproachVector(int layerStyleId, int cycleIndex, int placementIndex)
        {
            Placement placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if (placement != null)
            {
                placement.ApproachVector.X = Math.Sign(Math.Round(placement.ApproachVector.X));
                placement.ApproachVector.Y = Math.Sign(Math.Round(placement.ApproachVector.Y));
            }
        }

        private void RaisePlacementEvent(int layerStyleId, int cycleIndex, int placementIndex, int layerStyleEventType)
        {
            if (LayerStyleChanged != null)
            {
                LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                evArgs.layerStyleId = layerStyleId;
                evArgs.CycleId = cycleIndex;
                evArgs.PlacementId = placementIndex;
                evArgs.layerStyleEventType = layerStyleEventType;
                LayerStyleChanged(this, evArgs);
            }
        }

        public bool CommandCycleAddNewPlacement(int layerStyleId, int cycleIndex, out int newPlacementIndex)
        {
            newPlacementIndex = 0;
            if (patternInfo == null)
                return false;

            LayerStyle ls = FindLayerStyle(layerStyleId);
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);
            if ((ls == null) || (lbc == null))
                return false;

            return CycleAddNewPlacement(ls, lbc, ref newPlacementIndex, true);
        }

        /// <summary>
        /// Sets the action (1 = drop) of the placement packages held by one gripper zone.
        /// </summary>
        public bool CommandCyclePlacementSetGripperZoneAction(int layerStyleId, int cycleIndex, int placementIndex, int gripperZoneIndex, int action)
        {
            if (patternInfo == null)
                return false;

            Placement placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if (placement == null)
                return false;

            List<PackageInfo> packagesOfZone = placement.Packages.Where(pi => pi.GripperZoneIndex == gripperZoneIndex).ToList();
            if (packagesOfZone.Count == 0)
                return false;

            foreach (PackageInfo packageInfo in packagesOfZone)
            {
                packageInfo.GripperZoneAction = action;
            }
            if (LayerStyleChanged != null)
            {
                LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                evArgs.layerStyleId = layerStyleId;
                evArgs.CycleId = cycleIndex;
                evArgs.PlacementId = placementIndex;
                evArgs.GripperZoneId = gripperZoneIndex;
                evArgs.layerStyleEventType = LayerStyleEventType.PlacementGripperZoneActionChanged;
                LayerStyleChanged(this, evArgs);
            }
            NotifyPatternChanged();
            return true;
        }

        public bool CommandCyclePlacementSetGripperApproach(int layerStyleId, int cycleIndex, int placementIndex, int approachX, int approachY)
        {
            if (patternInfo == null)
                return false;

            Placement placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if (placement == null)
                return false;

            placement.ApproachVector.X = approachX;
            placement.ApproachVector.Y = approachY;
            UpdatePlacementApproachVector(layerStyleId, cycleIndex, placementIndex);
            RaisePlacementEvent(layerStyleId, cycleIndex, placementIndex, LayerStyleEventType.PlacementApproachVectorChanged);
            NotifyPatternChanged();
            return true;
        }

        /// <summary>
        /// The drop height is kept in the placement's HighDrop byte.
        /// </summary>
        public bool CommandCyclePlacementSetDropHeight(int layerStyleId, int cycleIndex, int placementIndex, int dropHeight)
        {
            if (patternInfo == null)
                return false;

            Placement placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if ((placement == null) || (dropHeight < byte.MinValue) || (dropHeight > byte.MaxValue))
                return false;

            placement.HighDrop = (byte)dropHeight;
            RaisePlacementEvent(layerStyleId, cycleIndex, placementIndex, LayerStyleEventType.PlacementPositionChanged);
            NotifyPatternChanged();
            return true;
        }

        /// <summary>
        /// Sets the gripper TCP of a placement; the packages it holds move with it.
        /// </summary>
        public bool CommandCyclePlacementSetGripperPosition(int layerStyleId, int cycleIndex, int placementIndex, double newTCPPositionX, double newTCPPositionY, int newGripperOrientation)
        {
            if (patternInfo == null)
                return false;

            Placement placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if (placement == null)
                return false;

            placement.Coordinates.X = newTCPPositionX;
            placement.Coordinates.Y = newTCPPositionY;
            placement.Coordinates.Orientation = newGripperOrientation;
            UpdateCyclePlacementPackagePosition(layerStyleId, cycleIndex, placementIndex);
            RaisePlacementEvent(layerStyleId, cycleIndex, placementIndex, LayerStyleEventType.PlacementPositionChanged);
            NotifyPatternChanged();
            return true;
        }

        #endregion

        #region Pallet build

        /// <summary>
        /// Puts a new layer of the given layer style on top of the build. With a maximum build
        /// defined, a layer that would pass the height or weight limit is refused.
        /// </summary>
        public bool CommandAddLayer(int layerStyleId, ref int newLayerIndex)
        {
            if (patternInfo == null)
                return false;

            if (FindLayerStyle(layerStyleId) == null)
                return false;

            if (patternInfo.DefineMaxBuild == 1)
            {
                double height = 0;
                double weight = 0;
                GetLayerStyleHeightAndWeight(layerStyleId, ref height, ref weight);
                if (patternInfo.MaxBuildHeight != 0 && TotalBuildHeight + height > patternInfo.MaxBuildHeight)
                {
                    throw new InvalidOperationException(resourceManager.GetString("PatternFileHelper_LayersExceedMaxHeight", culture));
                }
                if (patternInfo.MaxBuildWeight != 0 && TotalBuildWeight + weight > patternInfo.MaxBuildWeight)
                {
                    throw new InvalidOperationException(resourceManager.GetString("PatternFileHelper_LayersExceedMaxWeight", culture));
                }
            }

            Layer layer = new Layer();
            layer.LayerIndex = listOfLayers.Count + 1;
            layer.LayerStyleIndex = layerStyleId;
            listOfLayers.Add(layer);
            newLayerIndex = layer.LayerIndex;
            UpdateBuildHeightAndWeight();

            if (LayerAdded != null)
            {
                LayerEventArgs eventArgs = new LayerEventArgs();
                eventArgs.layerId = newLayerIndex;
                LayerAdded(this, eventArgs);
            }
            NotifyPatternChanged();
            return true;
        }

        /// <summary>
        /// Removes a layer; the layers above it move down one index.
        /// </summary>
        public bool CommandRemoveLayer(int layerIndex)
        {
            if (patternInfo == null)
                return false;

            Layer layer = FindLayer(layerIndex);
            if (layer == null)
                return false;

            listOfLayers.Remove(layer);
            foreach (Layer l in listOfLayers)
            {
                if (l.LayerIndex > layerIndex)
                {
                    l.LayerIndex--;
                }
            }
            UpdateBuildHeightAndWeight();

            if (LayerRemoved != null)
            {
                LayerEventArgs eventArgs = new LayerEventArgs();
                eventArgs.layerId = layerIndex;
                LayerRemoved(this, eventArgs);
            }
            NotifyPatternChanged();
            return true;
        }

        /// <summary>
        /// Sums the height and weight of every layer of the build.
        /// </summary>
        private void UpdateBuildHeightAndWeight()
        {
            TotalBuildHeight = 0;
            TotalBuildWeight = 0;
            for (int position = 1; position <= listOfLayers.Count; position++)
            {
                double height = 0;
                double weight = 0;
                if (GetLayerHeightAndWeight(position, ref height, ref weight))
                {
                    TotalBuildHeight += height;
                    TotalBuildWeight += weight;
                }
            }
        }

        #endregion

        /// <summary>
        /// Runs every check in order: pattern, packages, cell, stations, layer styles, pick and
        /// place, build, layers. The first error is returned; a warning is returned only when no
        /// error follows it.
        /// </summary>
        public ValidationResult ValidateAll()
        {
            Func<ValidationResult>[] checks =
            {
                ValidatePatternInfo, ValidatePackagesInfo, ValidateCellInfo, ValidateStationsInfo,
                ValidateLayerStylesInfo, ValidatePickPlace, ValidateBuildInfo, ValidateLayersAgainstLayerStyles
            };
            ValidationResult warning = null;
            foreach (Func<ValidationResult> check in checks)
            {
                ValidationResult result = check();
                if (!result.Valid)
                {
                    if (result.Type != Globals.ResultType.Warn)
                    {
                        return result;
                    }
                    if (warning == null)
                    {
                        warning = result;
                    }
                }
            }
            return warning ?? new ValidationResult(true, string.Empty);
        }
    }
}
