/*
 * Checks the layout geometry of a pattern file and turns the first problem found into a localized
 * ValidationResult. ValidatePickPlace first requires an infeed station, a build station and a
 * gripper. It then walks each box or bag layer style, each of its build cycles and each placement
 * in that cycle, and stops at the first failure. ValidatePlacement checks a single placement
 * twice, once for the placed geometry and once for the approach geometry, using the shared gripper
 * row, box package row, build station, resource manager and culture. A result's last argument
 * tells which of the two checks failed, or which module failed.
 */
using System;
using System.Linq;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternFileManager
{
    using EnumGripperType = Globals.GripperType;

    public partial class PatternFileHelper
    {
        /// <summary>
        /// Validates one placement and returns the first rule it breaks, or a valid result if every
        /// check passes. Both rectangle sets are handed back through the out parameters, so a
        /// caller can inspect or draw the geometry that was tested. Checks run in a fixed order:
        /// gripper body, then gripper-type parts (clamps or forks and sidewalls), then orientation
        /// restriction, then boxes on the gripper, then dropped boxes, then gripper zones or forks
        /// against boxes on the build station. Failures on pR end with 0 and failures on pRStart
        /// end with 1.
        /// </summary>
        public ValidationResult ValidatePlacement(LayerStyle ls, LayerBuildCycle lbc, Placement pl, out PlacementRectangulars pR, out PlacementRectangulars pRStart)
        {
            // Geometry built with false as the last argument; every check on it uses the message
            // keys without the AtApproach suffix and reports 0.
            pR = CreatePlacementRectangulars(ls, lbc, pl, false);
            // Same layout built with true; every failure found on this set uses an AtApproach
            // message key and reports 1, so both sets must be built before any check runs.
            pRStart = CreatePlacementRectangulars(ls, lbc, pl, true);

            // Filled only on a failure path; the localized message naming the broken rule.
            string description;
            // Filled only on a failure path; always formatted with the layer style name, cycle
            // index and placement index so the user can find the placement.
            string details;

            // The whole gripper footprint must lie inside the build station constraints. The false
            // flag is passed the same way to every RectangularIsInside call in this method.
            if (!pR.gripper.RectangularIsInside(pR.buildStationConstraints, false))
            {
                description = resourceManager.GetString("PatternFileHelper_GripperCollisionWithConstraint", culture);
                details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                    lbc.CycleIndex, pl.PlacementIndex);
                return new ValidationResult(false, description, details, 0);
            }
            // Same containment test on the approach geometry, which can differ from the placed
            // one, so passing the first test does not imply this one.
            if (!pRStart.gripper.RectangularIsInside(pRStart.buildStationConstraints, false))
            {
                description = resourceManager.GetString("PatternFileHelper_GripperCollisionWithConstraintAtApproach", culture);
                details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                    lbc.CycleIndex, pl.PlacementIndex);
                return new ValidationResult(false, description, details, 1);
            }
            // Clamp-type grippers (Clamps and ADSA) get their extra checks here; fork-type
            // grippers take the branch below, and any other type gets neither.
            if (gripperRow.Type == (int)EnumGripperType.Clamps || gripperRow.Type == (int)EnumGripperType.ADSA)
            {
                //On vérifie que tous les clampss sont dans les contraintes
                foreach (Rectangular gripperClamps in pR.listOfGripperClamps)
                {
                    // Each clamp rectangle is tested on its own, because the gripper body being
                    // inside the constraints says nothing about clamps that stick out of it.
                    if (!gripperClamps.RectangularIsInside(pR.buildStationConstraints, false))
                    {
                        description = resourceManager.GetString("PatternFileHelper_GripperCollisionWithConstraint", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 0);
                    }
                }
                //On vérifie que tous les clampss sont dans les contraintes a l approche
                foreach (Rectangular gripperClamps in pRStart.listOfGripperClamps)
                {
                    if (!gripperClamps.RectangularIsInside(pRStart.buildStationConstraints, false))
                    {
                        description = resourceManager.GetString("PatternFileHelper_GripperCollisionWithConstraintAtApproach", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 1);
                    }
                }
                //On vérifie que tous les cartons ne collisionnent pas les clamps
                foreach (Rectangular listOfAllBox in pR.listOfAllBoxes)
                {
                    // Every box in listOfAllBoxes is paired with every clamp, so the cost is boxes
                    // times clamps; the first intersecting pair ends validation.
                    foreach (Rectangular gripperClamps in pR.listOfGripperClamps)
                    {
                        // Intersect2D is given the current intersect precision, so boxes that only
                        // touch a clamp within that tolerance are not reported.
                        if (listOfAllBox.Intersect2D(gripperClamps, Precision.GetCurrentIntersectPrecision()))
                        {
                            description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithClamps", culture);
                            details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                                lbc.CycleIndex, pl.PlacementIndex);
                            return new ValidationResult(false, description, details, 0);
                        }
                    }
                }
                //On vérifie que tous les cartons ne collisionnent pas les clamps a l approche
                foreach (Rectangular listOfAllBox in pRStart.listOfAllBoxes)
                {
                    foreach (Rectangular gripperClamps in pRStart.listOfGripperClamps)
                    {
                        if (listOfAllBox.Intersect2D(gripperClamps, Precision.GetCurrentIntersectPrecision()))
                        {
                            description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithClampsAtApproach", culture);
                            details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                                lbc.CycleIndex, pl.PlacementIndex);
                            return new ValidationResult(false, description, details, 1);
                        }
                    }
                }
            }
            else if (gripperRow.Type == (int)EnumGripperType.Forks || gripperRow.Type == (int)EnumGripperType.ForksHalfScrewOpened
                || gripperRow.Type == (int)EnumGripperType.ForksScrewOpened || GripperRow.Type == (int)EnumGripperType.ForksCrab)
            {
                //On vérifie que les forks sont dans les contraintes
                foreach (var gripperForks in pR.listOfGripperForks)
                {
                    // Forks are checked one by one against the constraints, first on the placed
                    // geometry and then, in the next loop, on the approach geometry.
                    if (!gripperForks.RectangularIsInside(pR.buildStationConstraints, false))
                    {
                        description = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConstraint", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 0);
                    }
                }
                // Approach forks; a failure here reports 1, even though the placed forks above
                // already passed.
                foreach (var gripperForks in pRStart.listOfGripperForks)
                {
                    if (!gripperForks.RectangularIsInside(pRStart.buildStationConstraints, false))
                    {
                        description = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConstraintAtApproach", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 1);
                    }
                }
                //On vérifie que le sidewall est contenu dans les contraintes
                if (!pR.sidewall.RectangularIsInside(pR.buildStationConstraints, false))
                {
                    // Reached when the sidewall of a fork gripper leaves the build station
                    // constraints; the sidewall is checked only after all forks passed.
                    description = resourceManager.GetString("PatternFileHelper_GripperSidewallCollisionWithConstraint", culture);
                    details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                        lbc.CycleIndex, pl.PlacementIndex);
                    return new ValidationResult(false, description, details, 0);
                }

                if (!pRStart.sidewall.RectangularIsInside(pRStart.buildStationConstraints, false))
                {
                    // The approach sidewall is checked only after the placed sidewall passed, so
                    // the placed failure is the one reported when both fail.
                    description = resourceManager.GetString("PatternFileHelper_GripperSidewallCollisionWithConstraintAtApproach", culture);
                    details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                        lbc.CycleIndex, pl.PlacementIndex);
                    return new ValidationResult(false, description, details, 1);
                }

                // Opened fork zone constraints are checked for every fork type except ForksCrab,
                // and only on the placed geometry, never on pRStart.
                if (GripperRow.Type != (int)EnumGripperType.ForksCrab)
                {
                    foreach (Rectangular forkZoneOpenedConstraint in pR.listOfForkZoneOpenedConstraint)
                    {
                        if (!forkZoneOpenedConstraint.RectangularIsInside(pR.buildStationConstraints, false))
                        {
                            description = string.Format(resourceManager.GetString("PatternFileHelper_GripperForksConstraintCollisionWithConstraint", culture));
                            details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                                lbc.CycleIndex, pl.PlacementIndex);
                            return new ValidationResult(false, description, details, 0);
                        }
                    }
                }
                // ForksCrab grippers have a second set of forks and a second sidewall, held in
                // listOfGripperForks2 and sidewall2, which must satisfy the same containment rules
                // as the first set.
                if (GripperRow.Type == (int)EnumGripperType.ForksCrab)
                {
                    foreach (Rectangular gripperForks2 in pR.listOfGripperForks2)
                    {
                        // Reuses the messages of the first fork set, so the result does not say
                        // which fork set failed.
                        if (!gripperForks2.RectangularIsInside(pR.buildStationConstraints, false))
                        {
                            description = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConstraint", culture);
                            details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                                lbc.CycleIndex, pl.PlacementIndex);
                            return new ValidationResult(false, description, details, 0);
                        }
                    }
                    foreach (Rectangular gripperForks2 in pRStart.listOfGripperForks2)
                    {
                        if (!gripperForks2.RectangularIsInside(pRStart.buildStationConstraints, false))
                        {
                            description = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConstraintAtApproach", culture);
                            details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                                lbc.CycleIndex, pl.PlacementIndex);
                            return new ValidationResult(false, description, details, 1);
                        }
                    }
                    //On vérifie que le sidewall2 est contenu dans les contraintes
                    if (!pR.sidewall2.RectangularIsInside(pR.buildStationConstraints, false))
                    {
                        // Second sidewall on the placed geometry; it reuses the first sidewall's
                        // message.
                        description = resourceManager.GetString("PatternFileHelper_GripperSidewallCollisionWithConstraint", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 0);
                    }

                    if (!pRStart.sidewall2.RectangularIsInside(pRStart.buildStationConstraints, false))
                    {
                        description = resourceManager.GetString("PatternFileHelper_GripperSidewallCollisionWithConstraintAtApproach", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 1);
                    }
                }
            }
            //vérification de la restriction de la position du gripper
            if (buildStationInDataSet != null)
            {
                // Turns the gripper orientation into one bit: 0 degrees gives 1, 90 gives 2, 180
                // gives 4 and 270 gives 8. Exact double comparisons are used, so any other angle,
                // such as 45 or 89.999, keeps 0 and is never restricted.
                var gripperOrientationReferencial = 0;
                if (pR.gripper.orientation == 0d)
                {
                    gripperOrientationReferencial = 1;
                }
                else if (pR.gripper.orientation == 90d)
                {
                    gripperOrientationReferencial = 2;
                }
                else if (pR.gripper.orientation == 180d)
                {
                    gripperOrientationReferencial = 4;
                }
                else if (pR.gripper.orientation == 270d)
                {
                    gripperOrientationReferencial = 8;
                }
                // The build station restriction is read as a bit mask of forbidden orientations.
                // Example: restriction 6 (binary 0110) with the gripper at 180 degrees gives 4 & 6
                // = 4, which is not zero, so the placement fails; at 0 degrees it gives 1 & 6 = 0
                // and passes. Only the placed geometry's orientation is checked here.
                if ((gripperOrientationReferencial & buildStationInDataSet.GripperOrientationRestriction) != 0)
                {
                    description = string.Format(resourceManager.GetString("PatternFileHelper_GripperNotAllowedAtOrientation", culture),
                        pR.gripper.orientation);
                    details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                        lbc.CycleIndex, pl.PlacementIndex);
                    return new ValidationResult(false, description, details, 0);
                }
            }

            // Each box carried by the gripper must lie inside the constraints and must not overlap
            // any other box in listOfAllBoxes on the placed geometry.
            foreach (Rectangular listOfBoxesOnGripper in pR.listOfBoxesOnGripper)
            {
                //dans les contraintes
                if (!listOfBoxesOnGripper.RectangularIsInside(pR.buildStationConstraints, false))
                {
                    description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithConstraint", culture);
                    details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                        lbc.CycleIndex, pl.PlacementIndex);
                    return new ValidationResult(false, description, details, 0);
                }
                //entre eux
                foreach (Rectangular listOfBoxesInBuildStationAndFuture in pR.listOfAllBoxes)
                {
                    // listOfAllBoxes can hold the carried box itself, so that entry is skipped;
                    // otherwise every box would collide with itself.
                    if (listOfBoxesInBuildStationAndFuture == listOfBoxesOnGripper)
                        continue;

                    // The overlap allowances come from the box package row and are read again for
                    // each pair of boxes.
                    double overLapYTopBuildBox = boxPackageRow.OverlapTop;
                    double overLapYBottomBuildBox = boxPackageRow.OverlapBottom;
                    double overLapXBuildBox = boxPackageRow.OverlapSides;

                    double lBox1X = listOfBoxesOnGripper.centerX;
                    double lBox1Y = listOfBoxesOnGripper.centerY;
                    double lBox1Orientation = listOfBoxesOnGripper.orientation;
                    double lBox1Lx = listOfBoxesOnGripper.lx;
                    double lBox1Ly = listOfBoxesOnGripper.ly;

                    double xLBox2 = listOfBoxesInBuildStationAndFuture.centerX;
                    double lBox2Y = listOfBoxesInBuildStationAndFuture.centerY;
                    double lBox2Orientation = listOfBoxesInBuildStationAndFuture.orientation;
                    double lBox2Lx = listOfBoxesInBuildStationAndFuture.lx;
                    double lBox2Ly = listOfBoxesInBuildStationAndFuture.ly;

                    // Adjusts both boxes' centers and sizes in place through ref, using the top
                    // overlap, the sum of top and bottom overlap, and the side overlap. That is
                    // why copies are made instead of passing the rectangles' own fields: the
                    // adjusted values feed only the intersection test below.
                    Calcul.GetOverlapseCoordinate(ref lBox1X, ref lBox1Y, ref lBox1Lx, ref lBox1Ly, ref xLBox2, ref lBox2Y, ref lBox2Lx, ref lBox2Ly,
                        lBox1Orientation,
                        lBox2Orientation, overLapYTopBuildBox,
                        overLapYTopBuildBox + overLapYBottomBuildBox, overLapXBuildBox);

                    // Collision test on the overlap-adjusted coordinates, which lets boxes overlap
                    // by the allowed amounts without being reported.
                    if (Calcul.Intersect2D(lBox1X, lBox1Y, lBox1Lx, lBox1Ly, xLBox2, lBox2Y, lBox2Lx, lBox2Ly,
                        Precision.GetCurrentIntersectPrecision()))
                    {
                        description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithBoxes", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 0);
                    }

                    // When all three overlap allowances are exactly zero, the raw rectangles are
                    // also tested with their own Intersect2D. This check runs only for the placed
                    // geometry; the approach loop below has the adjusted test alone.
                    if (listOfBoxesOnGripper.Intersect2D(listOfBoxesInBuildStationAndFuture, Precision.GetCurrentIntersectPrecision())
                        && (overLapYTopBuildBox == 0d) && (overLapYBottomBuildBox == 0d) && (overLapXBuildBox == 0d))
                    {
                        description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithBoxes", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 0);
                    }
                }
            }


            // Approach version of the carried-box checks: constraint containment and the
            // overlap-adjusted box collision, both reported with 1.
            foreach (Rectangular listOfBoxesOnGripper in pRStart.listOfBoxesOnGripper)
            {
                //dans les contraintes
                if (!listOfBoxesOnGripper.RectangularIsInside(pRStart.buildStationConstraints, false))
                {
                    description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithConstraintAtApproach", culture);
                    details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                        lbc.CycleIndex, pl.PlacementIndex);
                    return new ValidationResult(false, description, details, 1);
                }
                //entre eux
                foreach (Rectangular listOfBoxesInBuildStationAndFuture in pRStart.listOfAllBoxes)
                {
                    // Skips the carried box when it also appears in the approach listOfAllBoxes,
                    // as in the placed loop.
                    if (listOfBoxesInBuildStationAndFuture == listOfBoxesOnGripper)
                        continue;

                    double overLapYTopBuildBox = boxPackageRow.OverlapTop;
                    double overLapYBottomBuildBox = boxPackageRow.OverlapBottom;
                    double overLapXBuildBox = boxPackageRow.OverlapSides;

                    double lBox1X = listOfBoxesOnGripper.centerX;
                    double lBox1Y = listOfBoxesOnGripper.centerY;
                    double lBox1Orientation = listOfBoxesOnGripper.orientation;
                    double lBox1Lx = listOfBoxesOnGripper.lx;
                    double lBox1Ly = listOfBoxesOnGripper.ly;

                    double xLBox2 = listOfBoxesInBuildStationAndFuture.centerX;
                    double lBox2Y = listOfBoxesInBuildStationAndFuture.centerY;
                    double lBox2Orientation = listOfBoxesInBuildStationAndFuture.orientation;
                    double lBox2Lx = listOfBoxesInBuildStationAndFuture.lx;
                    double lBox2Ly = listOfBoxesInBuildStationAndFuture.ly;

                    Calcul.GetOverlapseCoordinate(ref lBox1X, ref lBox1Y, ref lBox1Lx, ref lBox1Ly, ref xLBox2, ref lBox2Y, ref lBox2Lx, ref lBox2Ly,
                        lBox1Orientation,
                        lBox2Orientation, overLapYTopBuildBox,
                        overLapYTopBuildBox + overLapYBottomBuildBox, overLapXBuildBox);

                    // The adjusted coordinates come from the same GetOverlapseCoordinate call as
                    // on the placed geometry, so the overlap allowances apply at approach too.
                    if (Calcul.Intersect2D(lBox1X, lBox1Y, lBox1Lx, lBox1Ly, xLBox2, lBox2Y, lBox2Lx, lBox2Ly,
                        Precision.GetCurrentIntersectPrecision()))
                    {
                        description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithBoxesAtApproach", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 1);
                    }
                }
            }


            // countOneGripper counts dropped boxes whose center matches a skeleton box on the
            // build station; it is compared with the number of dropped boxes after the loop.
            int countOneGripper = 0;
            int count = 0;

            //Dans les contraintes
            foreach (Rectangular listOfBoxesDroppedFromGripper in pR.listOfBoxesDroppedFromGripper)
            {
                count++;
                // A box dropped from the gripper must land inside the build station constraints.
                if (!listOfBoxesDroppedFromGripper.RectangularIsInside(pR.buildStationConstraints, false))
                {
                    description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithConstraint", culture);
                    details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                        lbc.CycleIndex, pl.PlacementIndex);
                    return new ValidationResult(false, description, details, 0);
                }

                // Dropped boxes get the same overlap-adjusted collision test as carried boxes,
                // against every other box in listOfAllBoxes.
                foreach (Rectangular listOfBoxesInBuildStationBoxes in pR.listOfAllBoxes)
                {
                    if (listOfBoxesInBuildStationBoxes == listOfBoxesDroppedFromGripper)
                        continue;

                    double overLapYTopBuildBox = boxPackageRow.OverlapTop;
                    double overLapYBottomBuildBox = boxPackageRow.OverlapBottom;
                    double overLapXBuildBox = boxPackageRow.OverlapSides;

                    double lBox1X = listOfBoxesDroppedFromGripper.centerX;
                    double lBox1Y = listOfBoxesDroppedFromGripper.centerY;
                    double lBox1Orientation = listOfBoxesDroppedFromGripper.orientation;
                    double lBox1Lx = listOfBoxesDroppedFromGripper.lx;
                    double lBox1Ly = listOfBoxesDroppedFromGripper.ly;

                    double xLBox2 = listOfBoxesInBuildStationBoxes.centerX;
                    double lBox2Y = listOfBoxesInBuildStationBoxes.centerY;
                    double lBox2Orientation = listOfBoxesInBuildStationBoxes.orientation;
                    double lBox2Lx = listOfBoxesInBuildStationBoxes.lx;
                    double lBox2Ly = listOfBoxesInBuildStationBoxes.ly;

                    Calcul.GetOverlapseCoordinate(ref lBox1X, ref lBox1Y, ref lBox1Lx, ref lBox1Ly, ref xLBox2, ref lBox2Y, ref lBox2Lx, ref lBox2Ly,
                        lBox1Orientation,
                        lBox2Orientation, overLapYTopBuildBox,
                        overLapYTopBuildBox + overLapYBottomBuildBox, overLapXBuildBox);



                    if (Calcul.Intersect2D(lBox1X, lBox1Y, lBox1Lx, lBox1Ly, xLBox2, lBox2Y, lBox2Lx, lBox2Ly, Precision.GetCurrentIntersectPrecision()))
                    {
                        description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithBoxes", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 0);
                    }
                }
                // Looks for a skeleton box whose center lies within the intersect precision of the
                // dropped box on both X and Y. Only centers are compared; sizes and orientations
                // are not.
                foreach (Rectangular listOfBoxesDroppedFromGripperSkel in pR.listOfBoxesSqueletonOnBuildStation)
                {
                    // The break after the first match means each dropped box adds at most one to
                    // countOneGripper, even when two skeleton boxes share a center.
                    if (boxPackageRow != null
                        && Math.Abs(listOfBoxesDroppedFromGripperSkel.centerX - listOfBoxesDroppedFromGripper.centerX) <= Precision.GetCurrentIntersectPrecision()
                        && Math.Abs(listOfBoxesDroppedFromGripperSkel.centerY - listOfBoxesDroppedFromGripper.centerY) <= Precision.GetCurrentIntersectPrecision())
                    {
                        countOneGripper++;
                        break;
                    }
                }
            }

            // Every dropped box must match the skeleton. Example: three dropped boxes of which two
            // have a matching skeleton center give 2 against 3 and fail. With no dropped boxes
            // both sides are 0 and the check passes.
            if (countOneGripper != pR.listOfBoxesDroppedFromGripper.Count())
            {
                description = resourceManager.GetString("PatternFileHelper_BoxesNotMatchSkeleton", culture);
                details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                    lbc.CycleIndex, pl.PlacementIndex);
                return new ValidationResult(false, description, details, 0);
            }


            // The approach geometry repeats the dropped-box containment and collision checks but
            // has no skeleton match check.
            count = 0;
            //Dans les contraintes
            foreach (Rectangular listOfBoxesDroppedFromGripper in pRStart.listOfBoxesDroppedFromGripper)
            {
                count++;
                // Containment failure for a dropped box at approach reports 1 with the AtApproach
                // message.
                if (!listOfBoxesDroppedFromGripper.RectangularIsInside(pRStart.buildStationConstraints, false))
                {
                    description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithConstraintAtApproach", culture);
                    details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                        lbc.CycleIndex, pl.PlacementIndex);
                    return new ValidationResult(false, description, details, 1);
                }

                foreach (Rectangular listOfBoxesInBuildStationBoxes in pRStart.listOfAllBoxes)
                {
                    if (listOfBoxesInBuildStationBoxes == listOfBoxesDroppedFromGripper)
                        continue;

                    double overLapYTopBuildBox = boxPackageRow.OverlapTop;
                    double overLapYBottomBuildBox = boxPackageRow.OverlapBottom;
                    double overLapXBuildBox = boxPackageRow.OverlapSides;

                    double lBox1X = listOfBoxesDroppedFromGripper.centerX;
                    double lBox1Y = listOfBoxesDroppedFromGripper.centerY;
                    double lBox1Orientation = listOfBoxesDroppedFromGripper.orientation;
                    double lBox1Lx = listOfBoxesDroppedFromGripper.lx;
                    double lBox1Ly = listOfBoxesDroppedFromGripper.ly;

                    double xLBox2 = listOfBoxesInBuildStationBoxes.centerX;
                    double lBox2Y = listOfBoxesInBuildStationBoxes.centerY;
                    double lBox2Orientation = listOfBoxesInBuildStationBoxes.orientation;
                    double lBox2Lx = listOfBoxesInBuildStationBoxes.lx;
                    double lBox2Ly = listOfBoxesInBuildStationBoxes.ly;

                    Calcul.GetOverlapseCoordinate(ref lBox1X, ref lBox1Y, ref lBox1Lx, ref lBox1Ly, ref xLBox2, ref lBox2Y, ref lBox2Lx, ref lBox2Ly,
                        lBox1Orientation,
                        lBox2Orientation, overLapYTopBuildBox,
                        overLapYTopBuildBox + overLapYBottomBuildBox, overLapXBuildBox);

                    if (Calcul.Intersect2D(lBox1X, lBox1Y, lBox1Lx, lBox1Ly, xLBox2, lBox2Y, lBox2Lx, lBox2Ly, Precision.GetCurrentIntersectPrecision()))
                    {
                        description = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithBoxesAtApproach", culture);
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 1);
                    }
                }
            }

            // For clamp-type grippers, no box already on the build station may touch any gripper
            // zone, on either the placed or the approach geometry.
            if (GripperRow.Type == (int)EnumGripperType.Clamps || GripperRow.Type == (int)EnumGripperType.ADSA)
            {
                // count and count1 are 1-based positions of the box and the gripper zone, passed
                // into the message so the user can tell which pair collided.
                int count1 = 0;
                count = 0;
                //Dans gripper: interdit d'avoir de cartons sur la gripper zone
                foreach (Rectangular listOfBoxesFromDroppedBoxes in pR.listOfBoxesOnBuildStation)
                {
                    count++;
                    count1 = 0;
                    foreach (Rectangular listOfGripperZones in pR.listOfGripperZone)
                    {
                        double firstX = 0;
                        double firstY = 0;
                        count1++;
                        // The out values firstX and firstY are filled by Intersect2D but not used
                        // by this method.
                        if (listOfBoxesFromDroppedBoxes.Intersect2D(listOfGripperZones, out firstX, out firstY, Precision.GetCurrentIntersectPrecision()))
                        {
                            // Example: if the second box on the build station hits the first
                            // gripper zone, count is 2 and count1 is 1 when the message is
                            // formatted.
                            description = string.Format(resourceManager.GetString("PatternFileHelper_BoxInterferringWithGripperZone", culture), count, count1);
                            details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                                lbc.CycleIndex, pl.PlacementIndex);
                            return new ValidationResult(false, description, details, 0);
                        }
                    }
                }

                count1 = 0;
                count = 0;
                //Dans gripper: interdit d'avoir de cartons sur la gripper zone
                foreach (Rectangular listOfBoxesFromDroppedBoxes in pRStart.listOfBoxesOnBuildStation)
                {
                    count++;
                    count1 = 0;
                    foreach (Rectangular listOfGripperZones in pRStart.listOfGripperZone)
                    {
                        double firstX = 0;
                        double firstY = 0;
                        count1++;
                        if (listOfBoxesFromDroppedBoxes.Intersect2D(listOfGripperZones, out firstX, out firstY, Precision.GetCurrentIntersectPrecision()))
                        {
                            // Reset counters make the approach message number the boxes and zones
                            // from 1 again, the same way as for the placed geometry.
                            description = string.Format(resourceManager.GetString("PatternFileHelper_BoxInterferringWithGripperZoneAtApproach", culture), count, count1);
                            details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                                lbc.CycleIndex, pl.PlacementIndex);
                            return new ValidationResult(false, description, details, 1);
                        }
                    }
                }
            }
            else if ((GripperRow.Type == (int)EnumGripperType.Forks) || (GripperRow.Type == (int)EnumGripperType.ForksHalfScrewOpened)
                     || (GripperRow.Type == (int)EnumGripperType.ForksScrewOpened) || GripperRow.Type == (int)EnumGripperType.ForksCrab)
            {
                // For fork-type grippers, including ForksCrab, boxes already on the build station
                // must not touch the forks, the sidewall or the opened fork zone constraints.
                int count1 = 0;
                double firstX = 0;
                double firstY = 0;
                count = 0;
                foreach (Rectangular listOfBoxesFromDroppedBoxes in pR.listOfBoxesOnBuildStation)
                {
                    count++;
                    count1 = 0;
                    foreach (var gripperForks in pR.listOfGripperForks)
                    {
                        count1++;
                        // Only the first fork set is tested here; listOfGripperForks2 and
                        // sidewall2 are not tested against boxes on the build station.
                        if (listOfBoxesFromDroppedBoxes.Intersect2D(gripperForks, out firstX, out firstY, Precision.GetCurrentIntersectPrecision()))
                        {
                            description = string.Format(resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithBoxes", culture));
                            details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                                lbc.CycleIndex, pl.PlacementIndex);
                            return new ValidationResult(false, description, details, 0);
                        }
                    }
                    // The sidewall is tested after all forks for the same box, so a fork collision
                    // is reported first.
                    if (listOfBoxesFromDroppedBoxes.Intersect2D(pR.sidewall, out firstX, out firstY, Precision.GetCurrentIntersectPrecision()))
                    {
                        description = string.Format(resourceManager.GetString("PatternFileHelper_BoxesCollisionWithSidewall", culture));
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 0);
                    }
                    // Unlike the containment check earlier, this box test against opened fork zone
                    // constraints also runs for ForksCrab.
                    foreach (Rectangular forkZoneOpenedConstraint in pR.listOfForkZoneOpenedConstraint)
                    {
                        if (listOfBoxesFromDroppedBoxes.Intersect2D(forkZoneOpenedConstraint, out firstX, out firstY, Precision.GetCurrentIntersectPrecision()))
                        {
                            description = string.Format(resourceManager.GetString("PatternFileHelper_GripperForksConstraintCollisionWithBoxes", culture));
                            details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                                lbc.CycleIndex, pl.PlacementIndex);
                            return new ValidationResult(false, description, details, 0);
                        }
                    }
                }
                firstX = 0;
                firstY = 0;
                count1 = 0;
                count = 0;
                // Approach version: only forks and sidewall are tested against boxes on the build
                // station; opened fork zone constraints are not.
                foreach (Rectangular listOfBoxesFromDroppedBoxes in pRStart.listOfBoxesOnBuildStation)
                {
                    count++;
                    count1 = 0;
                    foreach (var gripperForks in pRStart.listOfGripperForks)
                    {
                        count1++;
                        if (listOfBoxesFromDroppedBoxes.Intersect2D(gripperForks, out firstX, out firstY, Precision.GetCurrentIntersectPrecision()))
                        {
                            description = string.Format(resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithBoxesAtApproach", culture));
                            details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                                lbc.CycleIndex, pl.PlacementIndex);
                            return new ValidationResult(false, description, details, 1);
                        }
                    }
                    // Sidewall collision at approach reports 1 with the AtApproach message.
                    if (listOfBoxesFromDroppedBoxes.Intersect2D(pRStart.sidewall, out firstX, out firstY, Precision.GetCurrentIntersectPrecision()))
                    {
                        description = string.Format(resourceManager.GetString("PatternFileHelper_BoxesCollisionWithSidewallAtApproach", culture));
                        details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture), ls.LayerStyleName,
                            lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, description, details, 1);
                    }
                }
            }
            // Reached only when no check returned early.
            return new ValidationResult(true, string.Empty);
        }

        /// <summary>
        /// Validates the whole pick and place sequencing and returns the first failure found,
        /// tagged with the module to fix, or a valid result. The three setup checks come first
        /// because the geometry checks read the build station, gripper and infeed settings.
        /// </summary>
        public ValidationResult ValidatePickPlace()
        {
            ValidationResult validationResult;

            // Each missing setup item is reported with its own module id and empty details, since
            // no layer style or cycle is involved yet.
            if (infeedStationInDataSet == null)
            {
                string description = resourceManager.GetString("PatternFileHelper_InvalidInfeedStation", culture);
                return new ValidationResult(false, description, string.Empty, EnumExportModuleId.InfeedStation);
            }
            if (buildStationInDataSet == null)
            {
                string description = resourceManager.GetString("PatternFileHelper_InvalidBuildStation", culture);
                return new ValidationResult(false, description, string.Empty, EnumExportModuleId.BuildStation);
            }
            if (GripperRow == null)
            {
                string description = resourceManager.GetString("PatternFileHelper_InvalidGripper", culture);
                return new ValidationResult(false, description, string.Empty, EnumExportModuleId.Gripper);
            }

            validationResult = null;

            // Layer styles are handled in list order, and only those that IsBoxOrBagLayerStyle
            // accepts; all others are skipped without any check.
            foreach (LayerStyle ls in listOfLayerStyles)
            {
                // A box or bag layer style needs at least one build cycle; an empty one fails
                // against PickSequencing.
                if (IsBoxOrBagLayerStyle(ls))
                {
                    //Check si le LayerStyle a des cycles
                    if (ls.Cycles.Count() == 0)
                    {
                        string description = resourceManager.GetString("PatternFileHelper_LayerStyleOneBuildCycle",
                            culture);
                        string details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNum", culture),
                            ls.LayerStyleName);
                        return new ValidationResult(false, description, details, EnumExportModuleId.PickSequencing);
                    }
                    // For each cycle the order is: virtual gripper pick check, pick geometry
                    // check, then each placement. A failure at any step returns at once, so later
                    // cycles and layer styles are not checked.
                    foreach (LayerBuildCycle lbc in ls.Cycles)
                    {
                        // Runs before the pick rectangles are built, so a bad virtual gripper is
                        // reported before any pick geometry issue.
                        validationResult = ValidatePickVirtualGripper(ls, lbc);
                        if (!validationResult.Valid)
                        {
                            return validationResult;
                        }

                        // Pick rectangles are built per cycle and used only by ValidatePick.
                        PickRectangulars pr = CreatePickRectangulars(lbc);
                        validationResult = ValidatePick(ls, lbc, pr);

                        if (!validationResult.Valid)
                        {
                            return validationResult;
                        }

                        //Pour chaque placement du cycle
                        foreach (var pl in lbc.PlacementInformation.Placements)
                        {
                            //Place
                            validationResult = ValidatePlacement(ls, lbc, pl);
                            // Each placement in the cycle is validated in order, and the first
                            // invalid one ends the whole validation.
                            if (!validationResult.Valid)
                            {
                                return validationResult;
                            }
                        }
                    }
                    //Verifie si sur la layerStyle tous les cartons on été placés
                    if (GetLayerStyleNumberOfBoxLeftToPlace(ls) != 0)
                    {
                        // Reached when boxes are still left to place on the layer style after all
                        // of its cycles passed. The failure is reported against PlaceSequencing,
                        // not PickSequencing.
                        string description = resourceManager.GetString("PatternFileHelper_PlaceSequencingNotFinished",
                            culture);
                        string details = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNum", culture),
                            ls.LayerStyleName);
                        return new ValidationResult(false, description, details, EnumExportModuleId.PlaceSequencing);
                    }
                }
            }

            // Every layer style passed, or none was a box or bag layer style.
            return new ValidationResult(true, string.Empty);
        }
    }
}
