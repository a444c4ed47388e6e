using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// All stuff related to patterns except the XML stuff related to serialize
    /// things in XML files.
    /// </summary>
    public partial class PatternFileHelper
    {
        #region Get pick rectangulars

        /// <summary>
        /// Function to calculate all rectangulars
        /// to display on a screen that is operator relative and not tool
        /// relative.
        /// For instance we can display the gripper, the boxes, the forks (3 set
        /// of generated rectangulars per fork) while picking from an infeedstation.
        /// </summary>
        private PickRectangulars CreatePickRectangulars(LayerBuildCycle lbc)
        {
            PickRectangulars rectangulars = new PickRectangulars();

            double gripperTcpX = lbc.PickInformation.Coordinates.X;
            double gripperTcpY = lbc.PickInformation.Coordinates.Y;
            double gripperTcpOrientation = lbc.PickInformation.Coordinates.Orientation;

            rectangulars.gripper = CreateGripperRectangular(lbc.PickInformation.Coordinates);

            #region Infeed
            if (infeedStationInDataSet != null)
            {
                // Create the infeed constraints (a precise box where the tool cannot
                // go outside when this tool is having a peak position.

                rectangulars.infeedStationConstraints.length = infeedStationInDataSet.PositiveConstraintX + infeedStationInDataSet.NegativeConstraintX;
                rectangulars.infeedStationConstraints.width = infeedStationInDataSet.PositiveConstraintY + infeedStationInDataSet.NegativeConstraintY;
                rectangulars.infeedStationConstraints.orientation = 0;//Infeeds have a default orientation of 0 for now.
                rectangulars.infeedStationConstraints.UpdateLXLY();
                // The constraint box spans from -NegativeConstraint to +PositiveConstraint around
                // the station origin, so its centre is half the total span minus the negative
                // side. For example, with X+ 1000 and X- 200, the length is 1200 and the centre is
                // 600 - 200 = 400. The same holds for Y, and for the build station below.
                rectangulars.infeedStationConstraints.centerX = rectangulars.infeedStationConstraints.lx / 2 - infeedStationInDataSet.NegativeConstraintX;
                rectangulars.infeedStationConstraints.centerY = rectangulars.infeedStationConstraints.ly / 2 - infeedStationInDataSet.NegativeConstraintY;

                // Create the right side rectangular.
                rectangulars.infeedStationRight.length = infeedStationInDataSet.PositiveConstraintX;
                rectangulars.infeedStationRight.width = infeedStationInDataSet.Width * 0.1;
                rectangulars.infeedStationRight.orientation = 0;//From the lateral hand view, not the worker view.
                rectangulars.infeedStationRight.UpdateLXLY();
                rectangulars.infeedStationRight.centerX = (infeedStationInDataSet.PositiveConstraintX) / 2;
                // The side rails are each 10% of the station width and lie just outside the two
                // long edges. The right one is centred half a rail below Y 0, and the left one
                // half a rail beyond Width.
                rectangulars.infeedStationRight.centerY = -rectangulars.infeedStationRight.width / 2;

                // Create the left side rectangular.
                rectangulars.infeedStationLeft.length = infeedStationInDataSet.PositiveConstraintX;
                rectangulars.infeedStationLeft.width = infeedStationInDataSet.Width * 0.1;
                rectangulars.infeedStationLeft.orientation = 0;//From the lateral hand view, not the worker view.
                rectangulars.infeedStationLeft.UpdateLXLY();
                rectangulars.infeedStationLeft.centerX = (infeedStationInDataSet.PositiveConstraintX) / 2;
                rectangulars.infeedStationLeft.centerY = infeedStationInDataSet.Width + rectangulars.infeedStationLeft.width / 2;

                // Rolls are drawn only when the station is forkable and has a positive diameter
                // and pitch.
                if (infeedStationInDataSet.ForkableSide != 0 &&
                    infeedStationInDataSet.RollDiameter > 0 &&
                    infeedStationInDataSet.RollPitch > 0)
                {
                    // Create the conveyor rolls rectangular.
                    CreateConveyorRollsRectangulars(rectangulars.listOfConveyorRolls, infeedStationInDataSet);
                }

                // Create the infeed station rectangular.
                rectangulars.infeedStation.length = infeedStationInDataSet.PositiveConstraintX;
                rectangulars.infeedStation.width = infeedStationInDataSet.Width;
                rectangulars.infeedStation.orientation = 0;//Infeeds have a default orientation of 0 for now.
                rectangulars.infeedStation.UpdateLXLY();
                // The station is drawn from its origin at (0,0) into the positive quadrant, so its
                // centre is half its size.
                rectangulars.infeedStation.centerX = rectangulars.infeedStation.lx/2;
                rectangulars.infeedStation.centerY = rectangulars.infeedStation.ly/2;
            }
            #endregion


            #region Gripper
            if(GripperRow != null)
            {
                // Do not create if it is not defined.
                if (GripperRow.Type == 2 || GripperRow.Type == 3)
                {
                    // Create the gripper clamps rectangular.
                    CreateGripperClampsRectangulars(rectangulars.listOfGripperClamps, gripperTcpX, gripperTcpY, gripperTcpOrientation);
                }
                else if(GripperRow.Type == 4 || GripperRow.Type == 5 || GripperRow.Type == 6)
                {
                    // Create the gripper forks rectangular.
                    CreateGripperForksRectangulars(rectangulars.listOfGripperForks, gripperTcpX, gripperTcpY, gripperTcpOrientation, Globals.GripAreaForkSet.Full, lbc.PickInformation);

                    // Create the gripper sidewall rectangular.
                    rectangulars.sidewall = CreateGripperSidewallRectangular(gripperTcpX, gripperTcpY, gripperTcpOrientation);
                }
                else if(GripperRow.Type == 7)
                {
                    // Create the multiple gripper forks rectangular.
                    CreateGripperForksRectangulars(rectangulars.listOfGripperForks, gripperTcpX, gripperTcpY, gripperTcpOrientation, Globals.GripAreaForkSet.Set1, lbc.PickInformation);
                    // Each fork set fills its own list. Each call clears only the list it is
                    // given, so both sets are kept.
                    CreateGripperForksRectangulars(rectangulars.listOfGripperForks2, gripperTcpX, gripperTcpY, gripperTcpOrientation, Globals.GripAreaForkSet.Set2, lbc.PickInformation);

                    // Create the gripper sidewall rectangular.
                    rectangulars.sidewall = CreateGripperSidewallRectangular(gripperTcpX, gripperTcpY, gripperTcpOrientation);
                    rectangulars.sidewall2 = CreateGripperSidewall2Rectangular(gripperTcpX, gripperTcpY, gripperTcpOrientation);
                }
            }
            #endregion


            // Create the gripper grip areas rectangular.
            CreateGripperGripAreasRectangulars(rectangulars.listOfGripperGripArea, gripperTcpX, gripperTcpY, gripperTcpOrientation);

            // Create the virtual gripper zones rectangular.
            CreateVirtualGripperZonesRectangulars(rectangulars.listOfGripperZone, lbc.VirtualGripperIndex, gripperTcpX, gripperTcpY, gripperTcpOrientation);

            // Create the rows package rectangular.
            CreateRowsPackageInfoRectangulars(rectangulars.listOfBoxes, lbc.PickInformation.Rows);

            return rectangulars;
        }

        #endregion


        #region Get placement rectangulars

        /// <summary>
        /// Function to calculate all rectangulars to display for a placement
        /// step on the build station: the gripper and its forks or clamps, the boxes
        /// still held by the gripper, the boxes dropped by this placement and the
        /// boxes already placed by the previous placements of the layer style.
        /// When asked, the gripper movement items are moved back to the start
        /// of the approach vector.
        /// </summary>
        public PlacementRectangulars CreatePlacementRectangulars(LayerStyle layerStyle, LayerBuildCycle layerBuildCycle, Placement placement, bool bCreateAtApproachVectorStartCoord)
        {
            PlacementRectangulars rectangulars = new PlacementRectangulars();

            double gripperTcpX = placement.Coordinates.X;
            double gripperTcpY = placement.Coordinates.Y;
            double gripperTcpOrientation = placement.Coordinates.Orientation;

            rectangulars.gripper = CreateGripperRectangular(placement.Coordinates);

            #region Build station
            if (buildStationInDataSet != null)
            {
                // Create the build station constraints.
                rectangulars.buildStationConstraints.length = buildStationInDataSet.PositiveConstraintX + buildStationInDataSet.NegativeConstraintX;
                rectangulars.buildStationConstraints.width = buildStationInDataSet.PositiveConstraintY + buildStationInDataSet.NegativeConstraintY;
                rectangulars.buildStationConstraints.orientation = 0;
                rectangulars.buildStationConstraints.UpdateLXLY();
                rectangulars.buildStationConstraints.centerX = rectangulars.buildStationConstraints.lx / 2 - buildStationInDataSet.NegativeConstraintX;
                rectangulars.buildStationConstraints.centerY = rectangulars.buildStationConstraints.ly / 2 - buildStationInDataSet.NegativeConstraintY;
            }
            #endregion


            #region Gripper
            if (GripperRow != null)
            {
                if (GripperRow.Type == 2 || GripperRow.Type == 3)
                {
                    // Create the gripper clamps rectangular.
                    CreateGripperClampsRectangulars(rectangulars.listOfGripperClamps, gripperTcpX, gripperTcpY, gripperTcpOrientation);
                }
                else if (GripperRow.Type == 4 || GripperRow.Type == 5 || GripperRow.Type == 6)
                {
                    // Create the gripper forks rectangular and the zone needed to open them.
                    CreateGripperForksRectangulars(rectangulars.listOfGripperForks, gripperTcpX, gripperTcpY, gripperTcpOrientation, Globals.GripAreaForkSet.Full, layerBuildCycle.PickInformation);
                    CreateVirtualGripperForkZoneOpenedConstraintRectangulars(rectangulars.listOfForkZoneOpenedConstraint, layerBuildCycle.VirtualGripperIndex, gripperTcpX, gripperTcpY, gripperTcpOrientation);

                    // Create the gripper sidewall rectangular.
                    rectangulars.sidewall = CreateGripperSidewallRectangular(gripperTcpX, gripperTcpY, gripperTcpOrientation);
                }
                else if (GripperRow.Type == 7)
                {
                    // Create the multiple gripper forks rectangular.
                    CreateGripperForksRectangulars(rectangulars.listOfGripperForks, gripperTcpX, gripperTcpY, gripperTcpOrientation, Globals.GripAreaForkSet.Set1, layerBuildCycle.PickInformation);
                    CreateGripperForksRectangulars(rectangulars.listOfGripperForks2, gripperTcpX, gripperTcpY, gripperTcpOrientation, Globals.GripAreaForkSet.Set2, layerBuildCycle.PickInformation);

                    // Create the gripper sidewall rectangular.
                    rectangulars.sidewall = CreateGripperSidewallRectangular(gripperTcpX, gripperTcpY, gripperTcpOrientation);
                    rectangulars.sidewall2 = CreateGripperSidewall2Rectangular(gripperTcpX, gripperTcpY, gripperTcpOrientation);
                }
            }
            #endregion


            // Create the virtual gripper zones rectangular.
            CreateVirtualGripperZonesRectangulars(rectangulars.listOfGripperZone, layerBuildCycle.VirtualGripperIndex, gripperTcpX, gripperTcpY, gripperTcpOrientation);

            // Create the box locations on the gripper.
            CreateGripperBoxLocationRectangulars(rectangulars.listOfGripperBoxLocation, layerBuildCycle.PickInformation.Rows);

            // Create the skeleton of the layer style on the build station.
            CreateLayerStyleCanvaRectangulars(rectangulars.listOfBoxesSqueletonOnBuildStation, layerStyle.Canvas.ListOfPackages);

            // Go through the placements up to the current one to know which boxes
            // are still on the gripper, dropped now or already on the build station.
            List<PackageInfo> packagesOnGripper = new List<PackageInfo>();
            List<PackageInfo> packagesDropped = new List<PackageInfo>();
            // The placements are replayed in order up to the requested one. Every earlier
            // placement's dropped boxes build up on the build station, and only the current
            // placement's boxes are split into held and dropped. The lists are cleared for each
            // placement, so only the current one's state survives the break.
            foreach (LayerBuildCycle cycle in layerStyle.Cycles)
            {
                foreach (Placement cyclePlacement in cycle.PlacementInformation.Placements)
                {
                    packagesOnGripper.Clear();
                    packagesDropped.Clear();
                    foreach (PackageInfo packageInfo in cyclePlacement.Packages)
                    {
                        // A GripperZoneAction of 0 means the box stays on the gripper. Any other
                        // value counts as dropped by that placement.
                        if (packageInfo.GripperZoneAction == 0)
                        {
                            packagesOnGripper.Add(packageInfo);
                        }
                        else
                        {
                            packagesDropped.Add(packageInfo);
                        }
                    }

                    // The match uses references, not equality, so the layerBuildCycle and
                    // placement passed in must be the very instances stored in layerStyle.Cycles.
                    // If they are not found, every placement's drops end up as on the build
                    // station, and the lists of boxes on and dropped from the gripper stay empty.
                    if (ReferenceEquals(cycle, layerBuildCycle) && ReferenceEquals(cyclePlacement, placement))
                    {
                        CreatePackageInfoRectangulars(rectangulars.listOfBoxesDroppedFromGripper, packagesDropped);
                        CreatePackageInfoRectangulars(rectangulars.listOfBoxesOnGripper, packagesOnGripper);
                        break;
                    }

                    CreatePackageInfoRectangulars(rectangulars.listOfBoxesOnBuildStation, packagesDropped);
                }

                // Stopping here leaves out later cycles. The inner break only leaves the placement
                // loop.
                if (ReferenceEquals(cycle, layerBuildCycle))
                {
                    break;
                }
            }

            // The boxes are combined in this order: on the gripper, then dropped, then already
            // placed.
            rectangulars.listOfAllBoxes.AddRange(rectangulars.listOfBoxesOnGripper);
            rectangulars.listOfAllBoxes.AddRange(rectangulars.listOfBoxesDroppedFromGripper);
            rectangulars.listOfAllBoxes.AddRange(rectangulars.listOfBoxesOnBuildStation);

            if (bCreateAtApproachVectorStartCoord)
            {
                // Move the gripper items back along the approach vector.
                double magnitude = patternInfo.ApproachVectorMagnitude;
                double approachX = placement.ApproachVector.X;
                double approachY = placement.ApproachVector.Y;
                double offsetX = 0;
                double offsetY = 0;

                // Only the eight unit directions, with components -1, 0 or 1, are recognised. The
                // offset points against the approach vector, so the gripper is drawn where the
                // approach starts. Diagonals split the magnitude with cos45; for example, a
                // magnitude of 100 gives about 70.7 on each axis. Any other vector, including
                // (0,0), leaves the offset at 0.
                if (approachX == 1 && approachY == 0)
                {
                    offsetX = -magnitude;
                    offsetY = 0;
                }
                else if (approachX == 1 && approachY == 1)
                {
                    offsetX = -magnitude * cos45;
                    offsetY = -magnitude * cos45;
                }
                else if (approachX == 0 && approachY == 1)
                {
                    offsetX = 0;
                    offsetY = -magnitude;
                }
                else if (approachX == -1 && approachY == 1)
                {
                    offsetX = magnitude * cos45;
                    offsetY = -magnitude * cos45;
                }
                else if (approachX == -1 && approachY == 0)
                {
                    offsetX = magnitude;
                    offsetY = 0;
                }
                else if (approachX == -1 && approachY == -1)
                {
                    offsetX = magnitude * cos45;
                    offsetY = magnitude * cos45;
                }
                else if (approachX == 0 && approachY == -1)
                {
                    offsetX = 0;
                    offsetY = magnitude;
                }
                else if (approachX == 1 && approachY == -1)
                {
                    offsetX = -magnitude * cos45;
                    offsetY = magnitude * cos45;
                }

                // Only the gripper movement items are shifted. The boxes on the station and the
                // station constraints stay where they are.
                rectangulars.OffsetGripperMovementItems(offsetX, offsetY);
            }

            return rectangulars;
        }

        #endregion


        #region Locals helper functions

        /// <summary>
        /// Check that the build has at least one layer and, when a maximum
        /// build is defined in the pattern, that the total height and weight
        /// of the build do not exceed it.
        /// </summary>
        public ValidationResult ValidateBuildInfo()
        {
            ValidationResult result = new ValidationResult(true, string.Empty);
            // A build without layers is rejected before the height and weight checks.
            if (listOfLayers.Count < 1)
            {
                string message = resourceManager.GetString("PatternFileHelper_NoLayer", culture);
                return new ValidationResult(false, message);
            }

            if (patternInfo.DefineMaxBuild == 1)
            {
                // A limit of 0 means there is no limit for that measure. The limits apply only
                // when DefineMaxBuild is 1. Height is checked before weight, and only the first
                // failure is reported.
                if (patternInfo.MaxBuildHeight != 0 && TotalBuildHeight > patternInfo.MaxBuildHeight)
                {
                    string message = resourceManager.GetString("PatternFileHelper_HeightExceeded", culture);
                    return new ValidationResult(false, message);
                }
                if (patternInfo.MaxBuildWeight != 0 && TotalBuildWeight > patternInfo.MaxBuildWeight)
                {
                    string message = resourceManager.GetString("PatternFileHelper_WeightExceeded", culture);
                    return new ValidationResult(false, message);
                }
            }

            return result;
        }

        /// <summary>
        /// Check if the indexes for layerStyle referenced in the layers exist in the layer style list.
        /// </summary>
        public ValidationResult ValidateLayersAgainstLayerStyles()
        {
            ValidationResult result = new ValidationResult(true, string.Empty);

            foreach (Layer layer in listOfLayers)
            {
                // The first layer that refers to a missing layer style stops the check. An empty
                // layer list passes.
                if (FindLayerStyle(layer.LayerStyleIndex) == null)
                {
                    string message = resourceManager.GetString("PatternFileHelper_LayerInvalidReference", culture);
                    return new ValidationResult(false, message);
                }
            }

            return result;
        }

        /// <summary>
        /// Calculate one rectangular per conveyor roll of the infeed station,
        /// starting at the first roll offset and following the roll pitch.
        /// </summary>
        private void CreateConveyorRollsRectangulars(List<Rectangular> listOfconveyorRolls, PalletizationDataSet.InfeedStationRow infeedStationRow)
        {
            // The list is cleared first, so a repeated call replaces the rolls instead of adding
            // to them.
            listOfconveyorRolls.Clear();
            if (infeedStationRow != null)
            {
                double infeedLength = infeedStationRow.PositiveConstraintX;
                double infeedWidth = infeedStationRow.Width;
                double rollPitch = infeedStationRow.RollPitch;
                double rollsLength = infeedLength - infeedStationRow.FirstRollOffset;
                // When the first roll offset is beyond the infeed length, the length is clamped to
                // 0 so the count never goes negative. A single roll is then still drawn at the
                // offset.
                if (rollsLength < 0)
                {
                    rollsLength = 0;
                }

                // A zero pitch would make the division infinite and the loop would never end, so
                // in that case no rolls are drawn at all.
                if (rollPitch != 0)
                {
                    // Rolls run from FirstRollOffset up to the infeed length, one every RollPitch.
                    // The loop uses <= so it always draws rollCount + 1 rolls, the first one
                    // sitting at FirstRollOffset. For example, a length of 1000, an offset of 100
                    // and a pitch of 300 give Ceiling(900 / 300) = 3, so there are 4 rolls at 100,
                    // 400, 700 and 1000.
                    int rollCount = (int)Math.Ceiling(rollsLength / rollPitch);
                    double rollPositionX = infeedStationRow.FirstRollOffset;
                    for (int i = 0; i <= rollCount; i++)
                    {
                        Rectangular roll = new Rectangular(infeedStationRow.RollDiameter, infeedWidth, rollPositionX, infeedWidth / 2, 0, 0);
                        listOfconveyorRolls.Add(roll);
                        rollPositionX += rollPitch;
                    }
                }
            }
        }

        /// <summary>
        /// Calculate the gripper bounds from its constraints, centered on the gripper
        /// center computed from the given TCP coordinates.
        /// </summary>
        private Rectangular CreateGripperRectangular(PackageCoordinates tcpCoord)
        {
            Rectangular gripper = new Rectangular();
            // With no gripper row, an empty default rectangle is returned, not null.
            if (GripperRow != null)
            {
                gripper.length = gripperRow.PositiveConstraintX + gripperRow.NegativeConstraintX;
                gripper.width = gripperRow.PositiveConstraintY + gripperRow.NegativeConstraintY;

                double centerX = tcpCoord.X;
                double centerY = tcpCoord.Y;
                int orientation = (int)tcpCoord.Orientation;
                // The TCP is turned into the gripper centre before the gripper body is placed. The
                // orientation is cut to an int, so fractional degrees are lost.
                palletizationDataSet.GetGripperCenterCoordFromTCP(GripperRow, ref centerX, ref centerY, orientation, true);

                gripper.centerX = centerX;
                gripper.centerY = centerY;
                gripper.orientation = orientation;
                gripper.UpdateLXLY();
            }
            return gripper;
        }

        /// <summary>
        /// Calculate the gripper sidewall of the first forks set.
        /// </summary>
        private Rectangular CreateGripperSidewallRectangular(double gripperTcpX, double gripperTcpY, double gripperOrientation)
        {
            Rectangular sidewall = new Rectangular();
            int sidewallThickness = 16;
            double sidewallLength = GripperRow.PositiveConstraintX + GripperRow.NegativeConstraintX;

            sidewall.length = sidewallLength;
            sidewall.width = sidewallThickness;
            sidewall.centerX = gripperTcpX + (sidewallLength / 2 - GripperRow.NegativeConstraintX);
            // The sidewall is 16 thick and spans the gripper's full X constraint. Its inner face
            // sits at SideWallPositionY, and it extends further away from the TCP on the negative
            // screen Y side.
            sidewall.centerY = gripperTcpY - (GripperRow.SideWallPositionY + sidewallThickness / 2);
            sidewall.orientation = 0;

            // Rotate the sidewall around the gripper TCP.
            Calcul.RotateAround(sidewall, gripperTcpX, gripperTcpY, (int)gripperOrientation);
            sidewall.UpdateLXLY();

            return sidewall;
        }

        /// <summary>
        /// Calculate the gripper sidewall of the second forks set.
        /// </summary>
        private Rectangular CreateGripperSidewall2Rectangular(double gripperTcpX, double gripperTcpY, double gripperOrientation)
        {
            Rectangular sidewall = new Rectangular();
            int sidewallThickness = 16;
            double sidewallLength = GripperRow.PositiveConstraintX + GripperRow.NegativeConstraintX;

            sidewall.length = sidewallLength;
            sidewall.width = sidewallThickness;
            sidewall.centerX = gripperTcpX + (sidewallLength / 2 - GripperRow.NegativeConstraintX);
            // Here the thickness is subtracted instead of added, so this wall extends toward the
            // other side of SideWall2PositionY, opposite the first sidewall. In both walls, 16 / 2
            // is integer division and gives exactly 8.
            sidewall.centerY = gripperTcpY - (GripperRow.SideWall2PositionY - sidewallThickness / 2);
            sidewall.orientation = 0;

            // Rotate the sidewall around the gripper TCP.
            Calcul.RotateAround(sidewall, gripperTcpX, gripperTcpY, (int)gripperOrientation);
            sidewall.UpdateLXLY();

            return sidewall;
        }

        /// <summary>
        /// Calculate the locations of the boxes held by the gripper.
        /// </summary>
        private void CreateGripperBoxLocationRectangulars(List<Rectangular> listOfGripperBoxLocation, List<Row> listOfPickRows)
        {
            CreateRowsPackageInfoRectangulars(listOfGripperBoxLocation, listOfPickRows);
        }

        /// <summary>
        /// Calculate virtual gripper bounds.
        /// </summary>
        private void CreateVirtualGripperZonesRectangulars(List<Rectangular> listOfGripperZones, int virtualGripperId, double gripperTcpX, double gripperTcpY, double gripperOrientation)
        {
            listOfGripperZones.Clear();
            IEnumerable<PalletizationDataSet.GripperZoneRow> raw_zones = GetVirtualGripperZones(virtualGripperId);
            foreach (PalletizationDataSet.GripperZoneRow gripperZone in raw_zones)
            {
                Rectangular zone = new Rectangular();

                IEnumerable<PalletizationDataSet.ZoneGripAreaRow> raw_zoneGripAreas = palletizationDataSet.ZoneGripArea.Where(zga => zga.GripperID == gripperZone.GripperID &&
                                                                                                                                    zga.VirtualGripperID == gripperZone.VirtualGripperID &&
                                                                                                                                    zga.GripperZoneID == gripperZone.GripperZoneID);

                List<Rectangular> listOfBoxes = new List<Rectangular>();

                if (raw_zoneGripAreas != null)
                {
                    foreach (PalletizationDataSet.ZoneGripAreaRow rawZoneAndGripArea in raw_zoneGripAreas)
                    {
                        if (rawZoneAndGripArea.GripAreaRowParent != null)
                        {
                            // Grip areas with a zero or negative size are skipped. A zone with
                            // none left is not drawn at all.
                            if (rawZoneAndGripArea.GripAreaRowParent.LX > 0 && 
                                rawZoneAndGripArea.GripAreaRowParent.LY > 0)
                            {
                                listOfBoxes.Add(new Rectangular(
                                    rawZoneAndGripArea.GripAreaRowParent.LX,
                                    rawZoneAndGripArea.GripAreaRowParent.LY,
                                    rawZoneAndGripArea.GripAreaRowParent.CenterPositionX,
                                    rawZoneAndGripArea.GripAreaRowParent.CenterPositionY, 0, 0));
                            }
                        }
                    }

                    // Surround all boxes so that all of them fit in this rectangular.
                    if (listOfBoxes.Count > 0)
                    {
                        Calcul.FindRectangularSurroundingItems(listOfBoxes, zone);

                        zone.UpdateLXLY();

                        // Set center position relative to the gripper TCP.
                        zone.centerX += Precision.Round(gripperTcpX, Precision.GetPrecisionDigits());
                        zone.centerY = gripperTcpY - zone.centerY;
                        zone.orientation = 0;

                        // Rotate the graphic item around the gripper TCP.
                        Calcul.RotateAround(zone, gripperTcpX, gripperTcpY, (int)gripperOrientation);
                        zone.UpdateLXLY();

                        // Round to avoid imprecision issues.
                        zone.centerX = Precision.Round(zone.centerX, Precision.GetPrecisionDigits());
                        zone.centerY = Precision.Round(zone.centerY, Precision.GetPrecisionDigits());

                        // To identify later.
                        zone.tag = gripperZone;

                        listOfGripperZones.Add(zone);
                    }
                }
            }
        }


        /// <summary>
        /// Calculate gripper grip area for primary forks.
        /// Warning: Not to be confused with GripAreaOptions which allows defining
        /// multiple gripper forks to be located.
        /// </summary>
        private void CreateGripperGripAreasRectangulars(List<Rectangular> listOfGripperGripAreas, double gripperTcpX, double gripperTcpY, double gripperOrientation)
        {
            listOfGripperGripAreas.Clear();
            IEnumerable<PalletizationDataSet.GripAreaRow> raw_gripAreas = GetGripperGripAreas();
            foreach (PalletizationDataSet.GripAreaRow rawGripArea in raw_gripAreas)
            {
                Rectangular gripArea = new Rectangular();

                gripArea.length = rawGripArea.LX;
                gripArea.width = rawGripArea.LY;
                gripArea.centerX = gripperTcpX + rawGripArea.CenterPositionX;
                gripArea.centerY = gripperTcpY - rawGripArea.CenterPositionY;
                gripArea.orientation = 0;

                // Rotate packageCoordinates around the tcp coordinate to follow the tool orientation
                // or manage to have a coherent view.
                Calcul.RotateAround(gripArea, gripperTcpX, gripperTcpY, (int)gripperOrientation);
                gripArea.UpdateLXLY();

                listOfGripperGripAreas.Add(gripArea);
            }
        }


        /// <summary>
        /// Calculate gripper clamps for gripper clamps.
        /// </summary>
        private void CreateGripperClampsRectangulars(List<Rectangular> listOfGripperClamps, double gripperTcpX, double gripperTcpY, double gripperOrientation)
        {
            // Unlike the other builders, this one does not clear the list, so repeated calls on
            // the same list keep adding paddles.
            IEnumerable<PalletizationDataSet.GripAreaRow> raw_gripAreas = GetGripperGripAreas();
            foreach (PalletizationDataSet.GripAreaRow rawGripArea in raw_gripAreas)
            {
                // First paddle.
                Rectangular paddle1 = new Rectangular();

                paddle1.length = rawGripArea.LX;
                paddle1.width = GripperRow.Paddle1ThicknessY;
                paddle1.centerX = gripperTcpX + rawGripArea.CenterPositionX;
                // Paddle 1 lies beyond Paddle1PositionY, opened by its stroke, with its centre
                // half a thickness further out. Paddle 2 mirrors it by subtracting its stroke and
                // half its thickness.
                paddle1.centerY = gripperTcpY - (GripperRow.Paddle1PositionY + GripperRow.Paddle1StrokeY + GripperRow.Paddle1ThicknessY / 2);
                paddle1.orientation = 0;

                // Rotate packageCoordinates around the tcp coordinate to follow the tool orientation
                // or manage to have a coherent view.
                Calcul.RotateAround(paddle1, gripperTcpX, gripperTcpY, (int)gripperOrientation);
                paddle1.UpdateLXLY();

                // Second paddle.
                Rectangular paddle2 = new Rectangular();

                paddle2.length = rawGripArea.LX;
                paddle2.width = GripperRow.Paddle2ThicknessY;
                paddle2.centerX = gripperTcpX + rawGripArea.CenterPositionX;
                paddle2.centerY = gripperTcpY - (GripperRow.Paddle2PositionY - GripperRow.Paddle2StrokeY - GripperRow.Paddle2ThicknessY / 2);
                paddle2.orientation = 0;

                // Rotate packageCoordinates around the tcp coordinate to follow the tool orientation
                // or manage to have a coherent view.
                Calcul.RotateAround(paddle2, gripperTcpX, gripperTcpY, (int)gripperOrientation);
                paddle2.UpdateLXLY();

                listOfGripperClamps.Add(paddle1);
                listOfGripperClamps.Add(paddle2);
            }
        }
        
        /// <summary>
        /// Calculate gripper forks for pick step. Warning: this function is really specific for the forks.
        /// It will create one rectangular per fork following the gripAreaRow first developped because a gripper can
        /// have multiple rows of grips, multiple columns of grips, can be a cylinder, etc. But here only the first row of gripArea is
        /// simulated.
        /// Note: There is no support for calculating forks of forks yet. Single sided forks are not yet supported.
        /// </summary>
        private void CreateGripperForksRectangulars(List<Rectangular> listOfGripperForks, double gripperTcpX, double gripperTcpY, double gripperOrientation, Globals.GripAreaForkSet forkSet, PickInformation pickInformation)
        {
            listOfGripperForks.Clear();
            // Do not create forks rectangulars if there is no pitch!
            double forkPitchX = gripperRow.ForkPitchX;

            // With no pitch there is nothing to space, and the count formula would divide by zero.
            // The list is still cleared before this check, so a zero pitch leaves it empty.
            if (forkPitchX > 0)
            {
                // Get gripAreaRow presumably one (primary forks for instance).
                IEnumerable<PalletizationDataSet.GripAreaRow> gripAreaRows = GetGripperGripAreas();
                int gripAreaRowCount = gripAreaRows.Count();
                int[] forksCoung = new int[gripAreaRowCount];

                // Calculate amount of forks per gripAreaRow
                // forkCount = (rowLength - forkWidth) / forkPitchX  + 1 
                int forkCount = 0;
                int index = 0;
                foreach (PalletizationDataSet.GripAreaRow gripAreaRow in gripAreaRows)
                {
                    // A grip area narrower than a single fork gets no forks. Without this check
                    // the subtraction would be negative and the cast could give 0 or a negative
                    // count.
                    if (gripAreaRow.LX >= gripperRow.ForkWidthX)
                    {
                        // Forks are spaced by the pitch, starting flush with the left edge of the
                        // grip area. For example, LX 1000, ForkWidthX 100 and ForkPitchX 200 give
                        // (900 / 200) + 1 = 5 forks, because the int cast drops the leftover 100.
                        forksCoung[index] = (int)((gripAreaRow.LX - gripperRow.ForkWidthX) / forkPitchX) + 1;
                    }
                    else
                    {
                        forksCoung[index] = 0;
                    }
                    forkCount += forksCoung[index++];
                }


                // We can then build the rectangulars for the forks.
                int gripAreaRowIndex = 0;
                foreach (PalletizationDataSet.GripAreaRow gripAreaRow in gripAreaRows)
                {
                    // Calculate the number of forks on this gripperAreaRow.
                    for (int j = 0; j < forksCoung[gripAreaRowIndex]; j++)
                    {
                        Rectangular gripperFork = new Rectangular();

                        gripperFork.length = gripperRow.ForkWidthX;

                        if (forkSet == Globals.GripAreaForkSet.Full)
                        {
                            gripperFork.width = gripAreaRow.LY;
                        }
                        else if(forkSet == Globals.GripAreaForkSet.Set1)
                        {
                            gripperFork.width = gripperRow.ForkMaxStrokeY;
                        }
                        else if (forkSet == Globals.GripAreaForkSet.Set2)
                        {
                            gripperFork.width = gripperRow.Fork2MaxStrokeY;
                        }

                        // The first fork's centre sits half a fork width inside the left edge of
                        // the grip area, and each later fork adds one pitch. For example, with
                        // CenterPositionX 0, LX 1000 and width 100, the forks are at -450, -250
                        // and so on, relative to the TCP.
                        gripperFork.centerX = gripperTcpX + (gripAreaRow.CenterPositionX - gripAreaRow.LX / 2) + gripperRow.ForkWidthX / 2 + j * gripperRow.ForkPitchX;

                        if (forkSet == Globals.GripAreaForkSet.Full)
                        {
                            // The Y axis of the data is subtracted from the TCP Y, so positive
                            // data Y is drawn toward negative screen Y. The sidewalls, clamps and
                            // zones below follow the same convention.
                            gripperFork.centerY = gripperTcpY - gripAreaRow.CenterPositionY;
                        }
                        else if (forkSet == Globals.GripAreaForkSet.Set1)
                        {
                            gripperFork.centerY = gripperTcpY - (gripperRow.SideWallPositionY - gripperRow.ForkMaxStrokeY / 2);
                        }
                        else if (forkSet == Globals.GripAreaForkSet.Set2)
                        {
                            gripperFork.centerY = gripperTcpY - (gripperRow.SideWall2PositionY + gripperRow.Fork2MaxStrokeY / 2);
                        }

                        gripperFork.orientation = 0;

                        // Rotate packageCoordinates around the tcp coordinate to follow the tool orientation
                        // or manage to have a coherent view.
                        Calcul.RotateAround(gripperFork, gripperTcpX, gripperTcpY, (int)gripperOrientation);
                        gripperFork.UpdateLXLY();

                        // Variable stroke forks open before the pick, thus offset them
                        // following the gripper orientation.
                        double forkOffsetOnPick = GetVariableStrokeForkPickOffset(pickInformation);
                        if (gripperOrientation == 0)
                        {
                            gripperFork.centerY -= forkOffsetOnPick;
                        }
                        else if (gripperOrientation == 90)
                        {
                            gripperFork.centerX += forkOffsetOnPick;
                        }
                        else if (gripperOrientation == 180)
                        {
                            gripperFork.centerY += forkOffsetOnPick;
                        }
                        else
                        {
                            gripperFork.centerX -= forkOffsetOnPick;
                        }

                        listOfGripperForks.Add(gripperFork);                        
                    }

                    gripAreaRowIndex++;
                }
            }
        }
        private void UpdatePickRowPackagesInfoFromRowInfo(double boxLength, double boxWidth, LayerBuildCycle lbc)
        {
            int rowPackageIndex = 0;
            int gripperPackageIndex = 0;
            int accTotalPackCount = 0;
            double boxDistanceFromInfeedAcc = 0;

            foreach (Row row in lbc.PickInformation.Rows)
            {
                // Packages turned 90 or 270 lie with their width along X and their length along
                // the row direction. Other orientations do the opposite. Each row starts at X =
                // half a box and moves one row depth further from the infeed.
                if (row.OrientationOfPackages == 90 || row.OrientationOfPackages == 270)
                {
                    rowPackageIndex = 0;
                    accTotalPackCount = 0;
                    foreach(PackageInfo packageInfo in row.Packages)
                    {
                        packageInfo.RowPackageIndex = ++rowPackageIndex;
                        // GripperPackageIndex keeps counting across all rows from 1, while
                        // RowPackageIndex restarts at 1 for each row.
                        packageInfo.GripperPackageIndex = ++gripperPackageIndex;
                        packageInfo.PackageCoordinates.X = boxWidth / 2 + accTotalPackCount++ * boxWidth;
                        packageInfo.PackageCoordinates.Y = boxLength / 2 + boxDistanceFromInfeedAcc;
                    }
                    boxDistanceFromInfeedAcc += boxLength;
                }
                else
                {
                    rowPackageIndex = 0;
                    accTotalPackCount = 0;
                    foreach (PackageInfo packageInfo in row.Packages)
                    {
                        packageInfo.RowPackageIndex = ++rowPackageIndex;
                        packageInfo.GripperPackageIndex = ++gripperPackageIndex;
                        packageInfo.PackageCoordinates.X = boxLength / 2 + accTotalPackCount++ * boxLength;
                        packageInfo.PackageCoordinates.Y = boxWidth / 2 + boxDistanceFromInfeedAcc;
                    }
                    boxDistanceFromInfeedAcc += boxWidth;
                }
            }
        }
        private void GetRowDimension(double boxLength, double boxWidth, PickInformation pickInformation, ref double lx, ref double ly)
        {
            // Assuming either 1 or multiple rows ordered in 90 or 270 degree.
            lx = 0;
            ly = 0;
            int rowsNb = pickInformation.Rows.Count;
            // With rows oriented at 90, the rows are stacked along X and the longest row gives Y.
            // Any other row orientation swaps the two roles. Each row's extent uses only the row's
            // own orientation, so all packages in a row are taken to share it.
            if (pickInformation.OrientationOfRows == 90)
            {
                double currentWidth = 0;
                foreach (Row row in pickInformation.Rows)
                {
                    if (row.OrientationOfPackages == 90 || row.OrientationOfPackages == 270)
                    {
                        // Assuming all packages in a row have the same orientation.
                        currentWidth = boxWidth * row.Packages.Count;
                        lx += boxLength;
                    }
                    else
                    {
                        // Assuming all packages in a row have the same orientation.
                        currentWidth = boxLength * row.Packages.Count;
                        lx += boxWidth;
                    }
                    if (currentWidth > ly)
                    {
                        ly = currentWidth;
                    }
                }
            }
            else
            {
                double currentWidth = 0;
                foreach (Row row in pickInformation.Rows)
                {
                    if (row.OrientationOfPackages == 90 || row.OrientationOfPackages == 270)
                    {
                        // Assuming all packages in a row have the same orientation.
                        currentWidth = boxWidth * row.Packages.Count;
                        ly += boxLength;
                    }
                    else
                    {
                        // Assuming all packages in a row have the same orientation.
                        currentWidth = boxLength * row.Packages.Count;
                        ly += boxWidth;
                    }
                    if (currentWidth > lx)
                    {
                        lx = currentWidth;
                    }
                }
            }
        }
        public double GetVariableStrokeForkPickOffset(int layerStyleId, int cycleId)
        {
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleId);
            if (lbc != null)
                return GetVariableStrokeForkPickOffset(lbc.PickInformation);
            return 0;
        }
        /// <summary>
        /// If forks are of a variable stroke length (gripper.Type == 6), they should open only before the pick. Thus we
        /// need to offset the pick because the positionning of the pick station is always used to calculate the gripper TCP
        /// coordinates.
        /// </summary>
        private double GetVariableStrokeForkPickOffset(PickInformation pickInformation)
        {
            // In these conditions, the gripper should be under the station.
            double forkOffsetOnPick = 0;
                // Without an infeed, a box package or a gripper row, the offset is 0. It is also 0
                // for every gripper type except 6.
                if (infeedStationInDataSet != null && boxPackageRow != null && gripperRow != null)
                {
                    if (gripperRow.Type == 6)
                    {
                        // Variable strokes forks.
                        double lx = 0, ly = 0;
                        GetRowDimension(boxPackageRow.LengthX, boxPackageRow.WidthY, pickInformation, ref lx, ref ly);
                        // The offset is the part of the maximum stroke that the package row does
                        // not use, and it is capped at ForkMaxStrokeY - ForkMinStrokeY. For
                        // example, with max 800, min 300 and ly 500, the offset is 300. With ly
                        // 200 it is 500, and with ly 900 it is 0.
                        if(ly >= gripperRow.ForkMaxStrokeY)
                            forkOffsetOnPick = 0;
                        else if(ly > gripperRow.ForkMinStrokeY)
                            forkOffsetOnPick = gripperRow.ForkMaxStrokeY - ly;
                        else
                            forkOffsetOnPick = gripperRow.ForkMaxStrokeY - gripperRow.ForkMinStrokeY;                        
                    }
                }

            return forkOffsetOnPick;
        }

        /// <summary>
        /// Calculate virtual gripper bounds.
        /// </summary>
        private void CreateVirtualGripperForkZoneOpenedConstraintRectangulars(List<Rectangular> listOfGripperForkZoneOpenedConstraint, int virtualGripperId, double gripperTcpX, double gripperTcpY, double gripperOrientation)
        {
            listOfGripperForkZoneOpenedConstraint.Clear();
            IEnumerable<PalletizationDataSet.GripperZoneRow> raw_zones = GetVirtualGripperZones(virtualGripperId);
            foreach (PalletizationDataSet.GripperZoneRow gripperZone in raw_zones)
            {
                Rectangular zone = new Rectangular();

                IEnumerable<PalletizationDataSet.ZoneGripAreaRow> raw_zoneGripAreas = palletizationDataSet.ZoneGripArea.Where(zga => zga.GripperID == gripperZone.GripperID &&
                                                                                                                                    zga.VirtualGripperID == gripperZone.VirtualGripperID &&
                                                                                                                                    zga.GripperZoneID == gripperZone.GripperZoneID);

                List<Rectangular> listOfBoxes = new List<Rectangular>();

                if (raw_zoneGripAreas != null)
                {
                    foreach (PalletizationDataSet.ZoneGripAreaRow rawZoneAndGripArea in raw_zoneGripAreas)
                    {
                        if (rawZoneAndGripArea.GripAreaRowParent != null)
                        {
                            if (rawZoneAndGripArea.GripAreaRowParent.LX > 0 &&
                                rawZoneAndGripArea.GripAreaRowParent.LY > 0)
                            {
                                listOfBoxes.Add(new Rectangular(
                                    rawZoneAndGripArea.GripAreaRowParent.LX,
                                    rawZoneAndGripArea.GripAreaRowParent.LY,
                                    rawZoneAndGripArea.GripAreaRowParent.CenterPositionX,
                                    rawZoneAndGripArea.GripAreaRowParent.CenterPositionY, 0, 0));
                            }
                        }
                    }

                    // Surround all boxes so that all of them fit in this rectangular.
                    if (listOfBoxes.Count > 0)
                    {
                        Calcul.FindRectangularSurroundingItems(listOfBoxes, zone);

                        // We then increase the width to incorporate the gripper clamps.
                        zone.width = zone.width + 25;

                        zone.UpdateLXLY();

                        // Set center position relative to the gripper TCP.
                        zone.centerX += gripperTcpX;
                        zone.centerY = gripperTcpY - zone.centerY;

                        zone.centerY -= zone.width / 2;
                        zone.centerY -= (zone.width - 25) / 2;

                        zone.orientation = 0;


                        // Rotate the graphic item around the gripper TCP.
                        Calcul.RotateAround(zone, gripperTcpX, gripperTcpY, (int)gripperOrientation);
                        zone.UpdateLXLY();

                        listOfGripperForkZoneOpenedConstraint.Add(zone);
                    }
                }
            }
        }


        /// <summary>
        /// Create all ComponentInfo screen on the screen for the given gripper
        /// tcp coordinates (X,Y,Orientation) in the list of references (list of package info)
        /// given to the function.
        /// </summary>
        private void CreateRowsPackageInfoRectangulars(List<Rectangular> listOfPackageRect, List<Row> listOfRow)
        {
            foreach (Row rawRow in listOfRow)
            {
                // The boxes from every row are appended to the same list in row order, and the
                // list is not cleared here.
                CreatePackageInfoRectangulars(listOfPackageRect, rawRow.Packages);
            }
        }
        #endregion Locals helper functions
    }
}
