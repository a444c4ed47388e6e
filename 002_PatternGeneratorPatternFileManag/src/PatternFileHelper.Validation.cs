/*
 * Checks whether one pick cycle of a layer style can be done by the configured gripper on the
 * infeed station, and returns a ValidationResult whose localized message and layer/cycle
 * description come from resourceManager. The pick check first requires at least one box and calls
 * the gripper-level check. It then tests the gripper angle against the station's restriction bits,
 * and shifts each gripper part and box by the infeed alignment offset to test it against the
 * station constraints and conveyor geometry before shifting it back. After that it checks
 * box-to-box, clamp, zone and grip-area contacts, then the package-center, zone-coverage and
 * single-package rules. Each check returns on its first failure, so a call reports at most one
 * problem. The gripper-level check looks only at the gripper row, the infeed station row and the
 * box package row held by the class, and is public.
 */
using System;
using System.Linq;
using System.Text;
using PatternGenerator.WinformExtensions;
using System.Resources;

namespace PatternGenerator.PatternFileManager
{
    public partial class PatternFileHelper
    {
        /// <summary>
        /// Runs the checks in a fixed order and returns the first failure; a valid result comes
        /// back only when every applicable check passes. The gripper, clamps, forks, sidewalls and
        /// boxes in pR are moved in place by the alignment offset for a test and moved back on each
        /// success and failure path. Callers therefore find pR's rectangles at their stored centers
        /// after the call.
        /// </summary>
        ValidationResult ValidatePick(LayerStyle ls, LayerBuildCycle lbc, PickRectangulars pR)
        {
            // An empty box list fails at once, before the gripper-level check or any geometry;
            // Count() is the LINQ extension, so the sequence is walked to count it.
            if (pR.listOfBoxes.Count() == 0)
            {
                String message = resourceManager.GetString("PatternFileHelper_PickNeedAtLeastOneBox", culture);
                // Every failure in this method carries this same description, built from the layer
                // style name and the cycle index, so the position it reports is the cycle, not the
                // box.
                String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture),ls.LayerStyleName, lbc.CycleIndex);
         
                return new ValidationResult(false,  message, description);
            }

            // Gripper-level checks (gripper present, fork and conveyor compatibility, box height
            // limits) run before any geometry; an invalid result from them is returned unchanged.
            ValidationResult vR = ValidateGripperCanPick();
            if (!vR.Valid)
            {
                return vR;
            }

            #region GRIPPER ORIENTATION
            // The orientation restriction is only enforced when an infeed station row is
            // available; without one every angle is accepted.
            if (infeedStationInDataSet != null)
            {
                // Récup des flags depuis la palette
                int _gripOrientation = 0;
                // Maps the gripper angle to one bit: 0→1, 90→2, 180→4, 270→8. Any other angle
                // leaves the value at 0, which cannot share a bit with the restriction mask and so
                // always passes this test.
                if (pR.gripper.orientation == 0)
                    _gripOrientation = 1; //00000001
                else if (pR.gripper.orientation == 90)
                    _gripOrientation = 2; //00000010
                else if (pR.gripper.orientation == 180)
                    _gripOrientation = 4; //00000100
                else if (pR.gripper.orientation == 270)
                    _gripOrientation = 8; //00001000

                // A set bit in GripperOrientationRestriction forbids that angle. Example:
                // orientation 90 gives 2, and a restriction of 6 (the bits for 90 and 180) gives 2
                // & 6 = 2, so the pick fails; orientation 0 gives 1 & 6 = 0 and passes.
                if ((_gripOrientation & infeedStationInDataSet.GripperOrientationRestriction) != 0)
                {
                    // The rejected angle itself is formatted into the localized message.
                    String message = String.Format(resourceManager.GetString("PatternFileHelper_GripperNotAllowedAtOrientationOnInfeed", culture), pR.gripper.orientation);
                    String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                    return new ValidationResult(false, message, description);
                }
            }
            #endregion

            // Both offsets start at zero and are filled by GetInfeedAlignmentOffset from the
            // cycle's pick information. Every later shift adds these same two values and every
            // restore subtracts them, so the shift and restore cancel exactly.
            double offsetX = 0.0;
            double offsetY = 0.0;

            //// APPLY ALIGNMENT OFFSET ///////////////////////////////////////////////////////
            GetInfeedAlignmentOffset(ref offsetX, ref offsetY, lbc.PickInformation);
            //// APPLY ALIGNMENT OFFSET ///////////////////////////////////////////////////////

            pR.gripper.centerX = pR.gripper.centerX + offsetX;
            pR.gripper.centerY = pR.gripper.centerY + offsetY;
            // The gripper was shifted on the two lines above, so its containment in the station
            // constraint area is judged at the aligned position, not the stored one.
            if (pR.gripper.RectangularIsInside(pR.infeedStationConstraints, false) == false)
            {
                // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                pR.gripper.centerX = pR.gripper.centerX - offsetX;
                // The shift is undone before returning, so a failed pick leaves the gripper at its
                // stored center.
                pR.gripper.centerY = pR.gripper.centerY - offsetY;

                String message = resourceManager.GetString("PatternFileHelper_GripperCollisionWithConstraint", culture);
                String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture),ls.LayerStyleName, lbc.CycleIndex);

                return new ValidationResult(false, message, description);
            }

            // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
            pR.gripper.centerX = pR.gripper.centerX - offsetX;
            // The gripper is restored on the success path too; the clamp, fork, sidewall and box
            // checks below each shift their own rectangle again.
            pR.gripper.centerY = pR.gripper.centerY - offsetY;


            #region GRIPPER
            // 95% or 100%
            if (gripperRow.Type == 2 ||
                gripperRow.Type == 3)
            {
                // Check Clamps
                foreach (Rectangular robotGripperClamp in pR.listOfGripperClamps)
                {
                    // Only gripper types 2 and 3 test clamps here. Each clamp is shifted, tested
                    // against the same constraint area as the gripper, and restored.
                    robotGripperClamp.centerX = robotGripperClamp.centerX + offsetX;
                    robotGripperClamp.centerY = robotGripperClamp.centerY + offsetY;
                    // The first clamp outside the constraint area ends the method, and the clamps
                    // after it in the list are never shifted.
                    if (robotGripperClamp.RectangularIsInside(pR.infeedStationConstraints, false) == false)
                    {
                        // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                        robotGripperClamp.centerX = robotGripperClamp.centerX - offsetX;
                        robotGripperClamp.centerY = robotGripperClamp.centerY - offsetY;

                        String message = resourceManager.GetString("PatternFileHelper_GripperClampsCollisionWithConstraint", culture);
                        String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                        return new ValidationResult(false, message, description);
                    }

                    // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                    robotGripperClamp.centerX = robotGripperClamp.centerX - offsetX;
                    // Each clamp object is moved in place, so it is restored before the loop moves
                    // on; without this it would stay offset after the method returns.
                    robotGripperClamp.centerY = robotGripperClamp.centerY - offsetY;
                }
            }
            else if (gripperRow.Type == 4 ||
                     gripperRow.Type == 5 ||
                     gripperRow.Type == 6 ||
                     gripperRow.Type == 7)
            {
                // Only check collision base on raw material)
                foreach (Rectangular robotGripperForks in pR.listOfGripperForks)
                {
                    // Types 4 to 7 test the first fork set instead. Each fork is shifted, then
                    // checked against the constraint area, the conveyor side chosen by
                    // ForkableSide and every conveyor roll, and then restored.
                    robotGripperForks.centerX = robotGripperForks.centerX + offsetX;
                    robotGripperForks.centerY = robotGripperForks.centerY + offsetY;

                    if (robotGripperForks.RectangularIsInside(pR.infeedStationConstraints, false) == false)
                    {
                        // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                        robotGripperForks.centerX = robotGripperForks.centerX - offsetX;
                        robotGripperForks.centerY = robotGripperForks.centerY - offsetY;

                        String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConstraint", culture);
                        String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                        return new ValidationResult(false, message, description);
                    }

                    // Check ForkableSide
                    if (infeedStationInDataSet != null)
                    {
                        // ForkableSide selects the conveyor side the forks must not touch: 1 tests
                        // against infeedStationRight and 2 against infeedStationLeft; any other
                        // value skips the side test.
                        if (infeedStationInDataSet.ForkableSide == 1)
                        {
                            // Each Intersect2D call fetches the intersect tolerance from
                            // Precision.GetCurrentIntersectPrecision at the moment of the call.
                            if (robotGripperForks.Intersect2D(pR.infeedStationRight, Precision.GetCurrentIntersectPrecision()))
                            {
                                // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                                robotGripperForks.centerX = robotGripperForks.centerX - offsetX;
                                robotGripperForks.centerY = robotGripperForks.centerY - offsetY;

                                String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorSide", culture);
                                String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                                return new ValidationResult(false, message, description);
                            }
                        }
                        else if (infeedStationInDataSet.ForkableSide == 2)
                        {
                            if (robotGripperForks.Intersect2D(pR.infeedStationLeft, Precision.GetCurrentIntersectPrecision()))
                            {
                                // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                                robotGripperForks.centerX = robotGripperForks.centerX - offsetX;
                                robotGripperForks.centerY = robotGripperForks.centerY - offsetY;

                                String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorSide", culture);
                                String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                                return new ValidationResult(false, message, description);
                            }
                        }
                    }

                    // Check ConveyorRolls
                    foreach (Rectangular _conv in pR.listOfConveyorRolls)
                    {
                        // A fork overlapping any conveyor roll fails. The fork is still shifted
                        // here, while the rolls are tested at their own stored positions.
                        if (robotGripperForks.Intersect2D(_conv, Precision.GetCurrentIntersectPrecision()))
                        {
                            // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                            robotGripperForks.centerX = robotGripperForks.centerX - offsetX;
                            robotGripperForks.centerY = robotGripperForks.centerY - offsetY;

                            String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorRolls", culture);
                            String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                            return new ValidationResult(false, message, description);
                        }
                    }

                    // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                    robotGripperForks.centerX = robotGripperForks.centerX - offsetX;
                    robotGripperForks.centerY = robotGripperForks.centerY - offsetY;
                }

                #region SIDEWALL
                // The first sidewall follows the same shift, test and restore pattern as the
                // forks, but it has no roll test.
                pR.sidewall.centerX = pR.sidewall.centerX + offsetX;
                pR.sidewall.centerY = pR.sidewall.centerY + offsetY;

                // A sidewall outside the constraint area has its own message key, separate from
                // the fork message.
                if (pR.sidewall.RectangularIsInside(pR.infeedStationConstraints, false) == false)
                {
                    // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                    pR.sidewall.centerX = pR.sidewall.centerX - offsetX;
                    pR.sidewall.centerY = pR.sidewall.centerY - offsetY;

                    String message = resourceManager.GetString("PatternFileHelper_GripperSidewallCollisionWithConstraint", culture);
                    String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                    return new ValidationResult(false, message, description);
                }

                // Check ForkableSide
                if (infeedStationInDataSet != null && infeedStationInDataSet.ForkableSide == 1)
                {
                    // Sidewall contact with the conveyor side reuses the fork conveyor-side
                    // message key.
                    if (pR.sidewall.Intersect2D(pR.infeedStationRight, Precision.GetCurrentIntersectPrecision()))
                    {
                        // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                        pR.sidewall.centerX = pR.sidewall.centerX - offsetX;
                        pR.sidewall.centerY = pR.sidewall.centerY - offsetY;

                        String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorSide", culture);
                        String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                        return new ValidationResult(false, message, description);
                    }
                }
                else if (infeedStationInDataSet != null && infeedStationInDataSet.ForkableSide == 2)
                {
                    if (pR.sidewall.Intersect2D(pR.infeedStationLeft, Precision.GetCurrentIntersectPrecision()))
                    {
                        // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                        pR.sidewall.centerX = pR.sidewall.centerX - offsetX;
                        pR.sidewall.centerY = pR.sidewall.centerY - offsetY;

                        String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorSide", culture);
                        String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                        return new ValidationResult(false, message, description);
                    }
                }

                // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                pR.sidewall.centerX = pR.sidewall.centerX - offsetX;
                // The sidewall is restored here whether or not a conveyor-side test ran.
                pR.sidewall.centerY = pR.sidewall.centerY - offsetY;

                // Check ForkableSide
                if (infeedStationInDataSet != null)
                {
                    // For fork types 4 to 6 the gripper must face the forkable side: side 2
                    // requires orientation 0 and side 1 requires 180. Type 7 skips this rule and
                    // is checked through its second fork set and second sidewall below. Other
                    // ForkableSide values impose no orientation.
                    if (gripperRow.Type != 7)
                    {
                        if (infeedStationInDataSet.ForkableSide == 2)
                        {
                            if (pR.gripper.orientation != 0)
                            {
                                String message = resourceManager.GetString("PatternFileHelper_BadForkableSideLeft", culture);
                                String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                                return new ValidationResult(false, message, description);
                            }
                        }
                        else if (infeedStationInDataSet.ForkableSide == 1)
                        {
                            if (pR.gripper.orientation != 180)
                            {
                                String message = resourceManager.GetString("PatternFileHelper_BadForkableSideRight", culture);
                                String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                                return new ValidationResult(false, message, description);
                            }
                        }
                    }
                }

                // Type 7 repeats the fork and sidewall tests for listOfGripperForks2 and
                // sidewall2, with the same message keys and the same offset handling.
                if (gripperRow.Type == 7)
                {
                    foreach (Rectangular robotGripperForks in pR.listOfGripperForks2)
                    {
                        // The second fork set is shifted by the same offset as the first.
                        robotGripperForks.centerX = robotGripperForks.centerX + offsetX;
                        robotGripperForks.centerY = robotGripperForks.centerY + offsetY;

                        if (robotGripperForks.RectangularIsInside(pR.infeedStationConstraints, false) == false)
                        {
                            // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                            robotGripperForks.centerX = robotGripperForks.centerX - offsetX;
                            robotGripperForks.centerY = robotGripperForks.centerY - offsetY;

                            String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConstraint", culture);
                            String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                            return new ValidationResult(false, message, description);
                        }

                        // Check ForkableSide
                        if (infeedStationInDataSet != null)
                        {
                            if (infeedStationInDataSet.ForkableSide == 1)
                            {
                                if (robotGripperForks.Intersect2D(pR.infeedStationRight, Precision.GetCurrentIntersectPrecision()))
                                {
                                    // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                                    robotGripperForks.centerX = robotGripperForks.centerX - offsetX;
                                    robotGripperForks.centerY = robotGripperForks.centerY - offsetY;

                                    String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorSide", culture);
                                    String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                                    return new ValidationResult(false, message, description);
                                }
                            }
                            else if (infeedStationInDataSet.ForkableSide == 2)
                            {
                                if (robotGripperForks.Intersect2D(pR.infeedStationLeft, Precision.GetCurrentIntersectPrecision()))
                                {
                                    // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                                    robotGripperForks.centerX = robotGripperForks.centerX - offsetX;
                                    robotGripperForks.centerY = robotGripperForks.centerY - offsetY;

                                    String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorSide", culture);
                                    String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                                    return new ValidationResult(false, message, description);
                                }
                            }
                        }

                        // Check ConveyorRolls
                        foreach (Rectangular _conv in pR.listOfConveyorRolls)
                        {
                            if (robotGripperForks.Intersect2D(_conv, Precision.GetCurrentIntersectPrecision()))
                            {
                                // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                                robotGripperForks.centerX = robotGripperForks.centerX - offsetX;
                                robotGripperForks.centerY = robotGripperForks.centerY - offsetY;

                                String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorRolls", culture);
                                String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                                return new ValidationResult(false, message, description);
                            }
                        }

                        // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                        robotGripperForks.centerX = robotGripperForks.centerX - offsetX;
                        robotGripperForks.centerY = robotGripperForks.centerY - offsetY;
                    }

                    #region SIDEWALL 2
                    // Check 2nd Sidewall
                    pR.sidewall2.centerX = pR.sidewall2.centerX + offsetX;
                    pR.sidewall2.centerY = pR.sidewall2.centerY + offsetY;

                    // The second sidewall uses the same constraint message key as the first, so
                    // the message does not say which sidewall failed.
                    if (pR.sidewall2.RectangularIsInside(pR.infeedStationConstraints, false) == false)
                    {
                        // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                        pR.sidewall2.centerX = pR.sidewall2.centerX - offsetX;
                        pR.sidewall2.centerY = pR.sidewall2.centerY - offsetY;

                        String message = resourceManager.GetString("PatternFileHelper_GripperSidewallCollisionWithConstraint", culture);
                        String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                        return new ValidationResult(false, message, description);
                    }

                    // Check ForkableSide
                    if (infeedStationInDataSet != null && infeedStationInDataSet.ForkableSide == 1)
                    {
                        if (pR.sidewall2.Intersect2D(pR.infeedStationRight, Precision.GetCurrentIntersectPrecision()))
                        {
                            // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                            pR.sidewall2.centerX = pR.sidewall2.centerX - offsetX;
                            pR.sidewall2.centerY = pR.sidewall2.centerY - offsetY;

                            String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorSide", culture);
                            String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                            return new ValidationResult(false, message, description);
                        }
                    }
                    else if (infeedStationInDataSet != null && infeedStationInDataSet.ForkableSide == 2)
                    {
                        if (pR.sidewall2.Intersect2D(pR.infeedStationLeft, Precision.GetCurrentIntersectPrecision()))
                        {
                            // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                            pR.sidewall2.centerX = pR.sidewall2.centerX - offsetX;
                            pR.sidewall2.centerY = pR.sidewall2.centerY - offsetY;

                            String message = resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorSide", culture);
                            String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                            return new ValidationResult(false, message, description);
                        }
                    }

                    // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                    pR.sidewall2.centerX = pR.sidewall2.centerX - offsetX;
                    pR.sidewall2.centerY = pR.sidewall2.centerY - offsetY;

                    #endregion
                }
                #endregion
            }
            #endregion

            // realBoxIndex is 1-based because it is incremented before any use, so the first box
            // is reported as 1.
            int realBoxIndex = 0;
            foreach (Rectangular robotBox in pR.listOfBoxes)
            {
                ++realBoxIndex;

                // Only the two containment tests below use the shifted box. The box is restored
                // before the box, clamp, zone and grip-area tests, so those tests compare stored
                // positions.
                robotBox.centerX = robotBox.centerX + offsetX;
                robotBox.centerY = robotBox.centerY + offsetY;

                // robot area
                if (robotBox.RectangularIsInside(pR.infeedStationConstraints, false) == false)
                {
                    // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                    robotBox.centerX = robotBox.centerX - offsetX;
                    robotBox.centerY = robotBox.centerY - offsetY;

                    // A box outside the constraint area is reported before the pick-table test is
                    // tried.
                    String message = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithConstraint", culture);
                    String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                    return new ValidationResult(false, message, description);
                }

                // infeed station area
                if (robotBox.RectangularIsInside(pR.infeedStation, true) == false)
                {
                    // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                    robotBox.centerX = robotBox.centerX - offsetX;
                    robotBox.centerY = robotBox.centerY - offsetY;

                    // The second containment test requires the box to lie within the infeed
                    // station rectangle, and it passes true where the constraint tests pass false.
                    String message = resourceManager.GetString("PatternFileHelper_BoxesOutsidePickTable", culture);
                    String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                    return new ValidationResult(false, message, description);
                }

                // fool the algorithm apply offsetX only if intersection is found, otherwise go back to previous state
                robotBox.centerX = robotBox.centerX - offsetX;
                robotBox.centerY = robotBox.centerY - offsetY;

                // box intersection
                foreach (Rectangular otherRobotBox in pR.listOfBoxes)
                {
                    // The box skips itself through an == comparison. Every other box is tested, so
                    // each overlapping pair is met twice, but the first hit returns.
                    if (otherRobotBox == robotBox)
                        continue;

                    if (robotBox.Intersect2D(otherRobotBox, Precision.GetCurrentIntersectPrecision()))
                    {
                        String message = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithBoxes", culture);
                        String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                        return new ValidationResult(false, message, description);
                    }
                }

                // Check Clamps
                foreach (Rectangular robotGripperClamp in pR.listOfGripperClamps)
                {
                    // Any box touching any clamp rectangle fails; when the clamp list is empty
                    // this loop does nothing.
                    if (robotBox.Intersect2D(robotGripperClamp, Precision.GetCurrentIntersectPrecision()))
                    {
                        String message = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithClamps", culture);
                        String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                        return new ValidationResult(false, message, description);
                    }
                }

                // Check gripper zones + check gripper grip areas
                bool areaIntersected = false;
                // Each box must touch exactly one gripper zone: a second touching zone fails with
                // the shared-zone message, and no touching zone fails as out of reach. The overlap
                // sizes are requested through ref but not used here.
                foreach (Rectangular robotGripperZone in pR.listOfGripperZone)
                {
                    double overlappingXSurface = 0.0;
                    double overlappingYSurface = 0.0;

                    if (robotBox.Intersect2D(robotGripperZone, ref overlappingXSurface, ref overlappingYSurface,
                        Precision.GetCurrentIntersectPrecision()))
                    {
                        // The flag is still false at the first touching zone, so only a second hit
                        // reaches this branch.
                        if (areaIntersected == true)
                        {
                            String message = String.Format(resourceManager.GetString("PatternFileHelper_BoxSharedMoreOneZone", culture), realBoxIndex);
                            String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                            return new ValidationResult(false, message, description);
                        }

                        areaIntersected = true;
                    }
                }

                if (areaIntersected == false)
                {
                    String message = String.Format(resourceManager.GetString("PatternFileHelper_BoxOutOfReach", culture), realBoxIndex);
                    String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                    // Out-of-reach failures also carry 1 and the 1-based box index as extra fields
                    // of the result.
                    return new ValidationResult(false, message, description, 1, realBoxIndex);
                }

                // Area Intersection
                areaIntersected = false;

                // At least one grip area must also touch the box. The search stops at the first
                // hit, and a box with none is reported out of reach with the same extra fields.
                foreach (Rectangular robotGripArea in pR.listOfGripperGripArea)
                {
                    double overlappingXSurface = 0.0;
                    double overlappingYSurface = 0.0;

                    if (robotBox.Intersect2D(robotGripArea, ref overlappingXSurface, ref overlappingYSurface,
                        Precision.GetCurrentIntersectPrecision()))
                    {
                        areaIntersected = true;
                        break;
                    }
                }

                if (areaIntersected == false)
                {
                    String message = String.Format(resourceManager.GetString("PatternFileHelper_BoxOutOfReach", culture), realBoxIndex);
                    String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                    return new ValidationResult(false, message, description, 1, realBoxIndex);
                }

                #region TYPE 4, 5, 6, 7
                // Fork types 4 to 7 fail when a box overlaps the first sidewall, and type 7 also
                // tests sidewall2.
                if (GripperRow.Type == 4 ||
                    GripperRow.Type == 5 ||
                    GripperRow.Type == 6 ||
                    GripperRow.Type == 7)
                {
                    // Check sidewall
                    if (robotBox.Intersect2D(pR.sidewall, Precision.GetCurrentIntersectPrecision()))
                    {
                        String message = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithSidewall", culture);
                        String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                        return new ValidationResult(false, message, description);
                    }

                    if (GripperRow.Type == 7)
                    {
                        // Check sidewall2
                        if (robotBox.Intersect2D(pR.sidewall2, Precision.GetCurrentIntersectPrecision()))
                        {
                            String message = resourceManager.GetString("PatternFileHelper_BoxesCollisionWithSidewall", culture);
                            String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                            return new ValidationResult(false, message, description);
                        }
                    }
                }
                #endregion

                // Fork grip area detection
                #region SPECIAL RULE
                // typology #7 special rule, gripping area of both fork side must be in range
                if (GripperRow.Type == 7)
                {
                    // For type 7 the box must touch at least one fork of each of the two sets. A
                    // box touched by only one set is reported out of reach with its index.
                    bool side1Intersect = false;
                    bool side2Intersect = false;
                    foreach (Rectangular robotGripperForks in pR.listOfGripperForks)
                    {
                        if (robotBox.Intersect2D(robotGripperForks, Precision.GetCurrentIntersectPrecision()) == true)
                        {
                            side1Intersect = true;
                            break;
                        }
                    }

                    foreach (Rectangular robotGripperForks2 in pR.listOfGripperForks2)
                    {
                        if (robotBox.Intersect2D(robotGripperForks2, Precision.GetCurrentIntersectPrecision()) == true)
                        {
                            side2Intersect = true;
                            break;
                        }
                    }

                    if (side1Intersect == false || side2Intersect == false)
                    {
                        String message = String.Format(resourceManager.GetString("PatternFileHelper_BoxOutOfReach", culture), realBoxIndex);
                        String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                        return new ValidationResult(false, message, description, 1, realBoxIndex);
                    }
                }
                #endregion
            }

            #region VERIFY PACKAGE CENTER
            // Verify package center if there is a control
            if (GripperRow.PackageCenterControlX != -50.0 || GripperRow.PackageCenterControlY != -50.0 ||
                GripperRow.GripZoneFullCoverage == true)
            {
                // This block runs unless both center controls equal -50.0 and full coverage is
                // off. Zones are numbered from 1 in list order, and boxes are numbered from 1
                // again for each zone, for use in the messages.
                int zoneIndex = 0;

                foreach (Rectangular robotGripperZone in pR.listOfGripperZone)
                {
                    ++zoneIndex;
                    double overlappingXSurface = 0.0;
                    double overlappingYSurface = 0.0;
                    // overlappingSurface sums, over the boxes touching this zone, the product of
                    // the X and Y overlap sizes returned through ref. It feeds the coverage test
                    // after the box loop.
                    double overlappingSurface = 0.0;
                    int boxIndex = 0;

                    // Boxes are visited in list order, and the first box that fails stops the
                    // whole method.
                    foreach (Rectangular robotBox in pR.listOfBoxes)
                    {
                        ++boxIndex;

                        // Here Intersect2D is called on the zone with the box as the argument, the
                        // reverse of the reach test earlier.
                        if (robotGripperZone.Intersect2D(robotBox, ref overlappingXSurface,
                            ref overlappingYSurface, Precision.GetCurrentIntersectPrecision()))
                        {
                            overlappingSurface += overlappingXSurface * overlappingYSurface;

                            // The X center test runs only for a positive X overlap.
                            if (overlappingXSurface > 0.0)
                            {
                                double zoneLeft = robotGripperZone.centerX - robotGripperZone.lx / 2.0;
                                double zoneRight = robotGripperZone.centerX + robotGripperZone.lx / 2.0;
                                // The band half-width is the control value taken as a percentage
                                // of the box length, with its sign dropped; the sign only selects
                                // the rule below. A control of 0 collapses the band to the box
                                // center.
                                double packageMaxOffset = Math.Abs(robotBox.lx * (GripperRow.PackageCenterControlX / 100.0));
                                double packageLeft = robotBox.centerX - packageMaxOffset;
                                double packageRight = robotBox.centerX + packageMaxOffset;
                                bool packageOK = false;

                                // Negative control: pass when the band around the box center
                                // overlaps the zone at all, using strict comparisons. Example: box
                                // centerX 1000, lx 400 and control -10 give the band 960..1040,
                                // which overlaps a zone 1000..1200 because 1040 > 1000 and 960 <
                                // 1200.
                                if (GripperRow.PackageCenterControlX < 0.0)
                                {
                                    packageOK = packageLeft < zoneRight && packageRight > zoneLeft;
                                }
                                else
                                {
                                    // Non-negative control: pass when the two centers differ by
                                    // less than 1% of the box length, or when the whole band lies
                                    // inside the zone. Example: control 10 with the same box gives
                                    // 960..1040; against zone 1000..1200 the left edge 960 is
                                    // outside and the center gap of 100 is not below 4, so it
                                    // fails.
                                    packageOK = Math.Abs(robotGripperZone.centerX - robotBox.centerX) < robotBox.lx * 0.01 ||
                                        packageLeft >= zoneLeft && packageLeft <= zoneRight && packageRight >= zoneLeft && packageRight <= zoneRight;
                                }

                                if (packageOK == false)
                                {
                                    // The message receives the box number, the zone number and the
                                    // control value.
                                    String message = String.Format(resourceManager.GetString("PatternFileHelper_PackageCenterControlX", culture), boxIndex, zoneIndex, GripperRow.PackageCenterControlX);
                                    String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                                    return new ValidationResult(false, message, description);
                                }
                            }

                            // The Y test mirrors the X test with ly and PackageCenterControlY, but
                            // only for gripper types 1, 4, 5 and 6.
                            if (overlappingYSurface > 0.0)
                            {
                                if (GripperRow.Type == 1 ||
                                    GripperRow.Type == 4 ||
                                    GripperRow.Type == 5 ||
                                    GripperRow.Type == 6)
                                {
                                    // "Top" is the smaller Y and "bottom" the larger, since each
                                    // is the center minus or plus half the length.
                                    double zoneTop = robotGripperZone.centerY - robotGripperZone.ly / 2.0;
                                    double zoneBottom = robotGripperZone.centerY + robotGripperZone.ly / 2.0;
                                    double packageMaxOffset = Math.Abs(robotBox.ly * (GripperRow.PackageCenterControlY / 100.0));
                                    double packageTop = robotBox.centerY - packageMaxOffset;
                                    double packageBottom = robotBox.centerY + packageMaxOffset;
                                    bool packageOK = false;

                                    if (GripperRow.PackageCenterControlY < 0.0)
                                    {
                                        packageOK = packageTop < zoneBottom && packageBottom > zoneTop;
                                    }
                                    else
                                    {
                                        // Y example: box centerY 500, ly 300 and control 20 give
                                        // the band 440..560, which lies wholly inside a zone
                                        // 400..600 and passes.
                                        packageOK = Math.Abs(robotGripperZone.centerY - robotBox.centerY) < robotBox.ly * 0.01 ||
                                            packageTop >= zoneTop && packageTop <= zoneBottom && packageBottom >= zoneTop && packageBottom <= zoneBottom;
                                    }

                                    if (packageOK == false)
                                    {
                                        String message = String.Format(resourceManager.GetString("PatternFileHelper_PackageCenterControlY", culture), boxIndex, zoneIndex, GripperRow.PackageCenterControlY);
                                        String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                                        return new ValidationResult(false, message, description);
                                    }
                                }
                            }
                        }
                    }

                    // Coverage is only judged for zones that some box touches; an untouched zone
                    // has a summed overlap of zero and is skipped.
                    if (overlappingSurface != 0.0 && GripperRow.GripZoneFullCoverage)
                    {
                        // The zone's full area is rounded to the configured digits, and coverage
                        // passes when the summed overlap reaches 99% of it. Example: a 200 by 100
                        // zone has area 20000, so an overlap of 19800 passes and 19500 fails.
                        double uncoveredSurface = Precision.Round(robotGripperZone.lx * robotGripperZone.ly, Precision.GetPrecisionDigits());

                        if (overlappingSurface < uncoveredSurface* 0.99)
                        {
                            String message = String.Format(resourceManager.GetString("PatternFileHelper_GripperZoneNotCovered", culture), zoneIndex);
                            String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                            return new ValidationResult(false, message, description);
                        }
                    }
                }
            }
            #endregion

            #region SINGLE PRODUCT GRIP
            // Verify no more than one box is gripped by grip area if there is a check point
            if (GripperRow.GripAreaSinglePackageCoverage)
            {
                // Only grip areas that touch at least one gripper zone are checked, and each such
                // area may touch at most one box. The 1-based index in the message counts every
                // grip area, including the skipped ones.
                int gripAreaIndex = 0;

                foreach (Rectangular robotGripperGripArea in pR.listOfGripperGripArea)
                {
                    ++gripAreaIndex;
                    double overlappingXSurface = 0.0;
                    double overlappingYSurface = 0.0;
                    bool belongsToGripZone = false;

                    // The zone loop does not stop at its first hit; it only sets the flag.
                    foreach (Rectangular robotGripperZone in pR.listOfGripperZone)
                    {
                        if (robotGripperGripArea.Intersect2D(robotGripperZone, ref overlappingXSurface,
                                ref overlappingYSurface, Precision.GetCurrentIntersectPrecision()))
                        {
                            belongsToGripZone = true;
                        }
                    }

                    if (belongsToGripZone == false)
                        continue;

                    int boxIndex = 0;
                    // The flag is reset for each grip area, so a box counted for one area does not
                    // affect the next.
                    bool alreadyGrippedBox = false;

                    foreach (Rectangular robotBox in pR.listOfBoxes)
                    {
                        ++boxIndex;

                        if (robotGripperGripArea.Intersect2D(robotBox, ref overlappingXSurface,
                                ref overlappingYSurface, Precision.GetCurrentIntersectPrecision()))
                        {
                            // The second box found for the same grip area triggers the failure.
                            if (alreadyGrippedBox)
                            {
                                String message = String.Format(resourceManager.GetString("PatternFileHelper_GripAreaMoreOneBox", culture), gripAreaIndex);
                                String description = String.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", culture), ls.LayerStyleName, lbc.CycleIndex);

                                return new ValidationResult(false, message, description);
                            }
                            alreadyGrippedBox = true;
                        }
                    }
                }
            }
            #endregion

            // Reached only when every check above passed; the valid result carries an empty
            // message.
            return new ValidationResult(true, String.Empty);
        }

        /// <summary>
        /// Checks the gripper row against the station and box data without any geometry. A null
        /// gripper fails; for types other than 4 to 7 that is the only check. Failures carry a
        /// message but no description. ValidatePick calls it before any geometry, and it is also
        /// public.
        /// </summary>
        public ValidationResult ValidateGripperCanPick()
        {
            if (GripperRow == null)
            {
                // A null GripperRow fails before its Type is read.
                String message = resourceManager.GetString("PatternFileHelper_GripperNotDefined", culture);
                return new ValidationResult(false, message);
            }
            // for forks, test the compatibility
            else if (GripperRow.Type == 4 ||
               GripperRow.Type == 5 ||
               GripperRow.Type == 6 ||
               GripperRow.Type == 7)
            {
                // Without an infeed station row the fork and conveyor tests are skipped, and only
                // the box height limits apply.
                if (infeedStationInDataSet != null)
                {
                    // forks are not able to grip the product:
                    if (infeedStationInDataSet.ForkableSide == 0)
                    {
                        // No forkable side
                        String message = resourceManager.GetString("PatternFileHelper_ConveyorIsNotForkable", culture);
                        // ForkableSide 0 rejects fork grippers outright; 1 and 2 are the sides
                        // ValidatePick tests against.
                        return new ValidationResult(false, message);
                    }

                    // if there are some product that are on the conveyor rolls
                    // and that the gripper will try to catch them
                    double diffPitchDiameter = infeedStationInDataSet.RollPitch - infeedStationInDataSet.RollDiameter;
                    // A fork must fit in the gap between rolls, which is pitch minus diameter.
                    // Example: pitch 100 and diameter 60 leave 40, so a fork width of 45 fails and
                    // 40 passes.
                    if (GripperRow.ForkWidthX > diffPitchDiameter)
                    {
                        // gripper cant pass between rolls
                        String message = resourceManager.GetString("PatternFileHelper_ConveyorRollPitchTooSmall", culture);
                        return new ValidationResult(false, message);
                    }

                    // The same variable is reused for the gap between forks, fork pitch minus fork
                    // width, which must be at least the roll diameter. Example: fork pitch 120 and
                    // width 40 leave 80, enough for a roll of diameter 60.
                    diffPitchDiameter = GripperRow.ForkPitchX - GripperRow.ForkWidthX;
                    if (infeedStationInDataSet.RollDiameter > diffPitchDiameter)
                    {
                        // product of the conveyor cannot be gripped
                        String message = resourceManager.GetString("PatternFileHelper_ConveyorRollDiameterTooBig", culture);
                        return new ValidationResult(false, message);
                    }
                }

                // Height limits apply only when box package data exists, and each limit only when
                // it is above zero; a height equal to a limit passes.
                if (boxPackageRow != null)
                {
                    if (GripperRow.BoxMinHeightZ > 0.0)
                    {
                        if (boxPackageRow.HeightZ < GripperRow.BoxMinHeightZ)
                        {
                            String message = resourceManager.GetString("PatternFileHelper_BoxHeightTooSmall", culture);
                            return new ValidationResult(false, message);
                        }
                    }

                    if (GripperRow.BoxMaxHeightZ > 0.0)
                    {
                        if (boxPackageRow.HeightZ > GripperRow.BoxMaxHeightZ)
                        {
                            String message = resourceManager.GetString("PatternFileHelper_BoxHeightTooBig", culture);
                            return new ValidationResult(false, message);
                        }
                    }
                }
            }

            // Non-fork grippers that exist, and fork grippers that pass every test above, end here
            // as valid.
            return new ValidationResult(true, String.Empty);
        }
    }
}
