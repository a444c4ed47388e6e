/*
 * Edits the build cycles of a layer style: adding a cycle sized to the boxes still to place,
 * removing one or all cycles, changing a cycle's virtual gripper or pick pose, and adding or
 * removing pick rows and packages. Public Command methods resolve the layer style and cycle
 * through FindLayerStyle and FindCycle, then call private workers that take a bNotify flag so
 * batch work such as AddNewCycle can keep per-package events quiet. Each package added on the pick
 * side is also added to the cycle's last placement. Removals match placement packages by
 * GripperPackageIndex, delete placements that become empty, and delete the cycle once none remain.
 * The lastAddedCycle field, set when cycles are added or removed, is the template for the next
 * AddNewCycle, and most edits end by raising LayerStyleChanged when subscribed and calling
 * NotifyPatternChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternFileManager
{
    public partial class PatternFileHelper
    {
        /// <summary>
        /// Add new cycle into the layer style description
        /// </summary>
        bool AddNewCycle(LayerStyle ls, int virtualGripperId, ref int newCycleIndex)
        {
            // Without a layer style, box package data or infeed station the method returns false
            // before touching newCycleIndex or the layer style.
            if ((ls == null) || (boxPackageRow == null) || (infeedStationInDataSet == null))
                return false;

            // get the number of box not yet placed in the layer after
            // having added packages based on layer style description

            int maxPack = GetLayerStyleNumberOfBoxLeftToPlace(ls);

            // A zero count means the layer is already full, so no cycle is created and
            // newCycleIndex keeps its incoming value.
            if (maxPack == 0)
                return false;

            LayerBuildCycle lbc = null;

            // Cycle indexes are 1-based and follow list position: with three cycles present the
            // new one gets index 4, matching the idx - 1 arithmetic in RemoveCycle.
            newCycleIndex = ls.Cycles.Count() + 1;

            // create the cycle instance and initialize it
            lbc = AllocateBuildCycle(newCycleIndex, virtualGripperId);

            // Feed type 2 turns the gripper rows by 90 degrees and any other feed type keeps them
            // at 0; CommandUpdateLayerstylesPositionsFromInfeedParameters applies the same rule to
            // existing cycles.
            lbc.PickInformation.OrientationOfRows = (infeedStationInDataSet.FeedType == 2) ? 90 : 0;

            int numberOfBoxesInCycle = 0;

            // ret stays true when the template layout is reused; in the fallback branch it is set
            // from the pick-table search, so false there means no table entry fit the remaining
            // box count.
            bool ret = true;
            bool bBackupOnLastCycle = false;

            // find target layout for box count we want
            LayerBuildCycle lastCycle = this.lastAddedCycle ?? ls.Cycles.LastOrDefault();

            // The template is lastAddedCycle when set, which can be a cycle that was just removed,
            // otherwise the layer style's final cycle. With neither, the fallback search builds
            // the cycle from a single empty row.
            if (lastCycle == null)
            {
                bBackupOnLastCycle = true;
            }
            else
            {
                // Sums packages over every row of the template, for example rows of 4 and 2 give
                // 6.
                numberOfBoxesInCycle = GetRowsPackageCount(lastCycle.PickInformation.Rows);

                // if last cycle can contains more packages than what is
                // left to place then revert to projection along layers
                // both for gripper virtual position and look for cycle

                if (numberOfBoxesInCycle > maxPack)
                {
                    // Example: the template holds 6 boxes but only 4 remain, so copying it would
                    // overfill the layer; the pick-table search below looks for a position holding
                    // at most 4.
                    bBackupOnLastCycle = true;            
                }
                else
                {
                    // first attempt - the layout of the last cycle is good
                    // use the same for the new cycle
                    lbc.PickInformation.Coordinates.X = lastCycle.PickInformation.Coordinates.X;
                    // Pose and virtual gripper are copied from the template so the new cycle picks
                    // the same way.
                    lbc.PickInformation.Coordinates.Y = lastCycle.PickInformation.Coordinates.Y;
                    lbc.PickInformation.Coordinates.Orientation = lastCycle.PickInformation.Coordinates.Orientation;
                    lbc.VirtualGripperIndex = lastCycle.VirtualGripperIndex;

                    // insert new cycle with all packages similar to last one
                    ls.Cycles.Add(lbc);

                    // build the same layout as the last cycle
                    foreach (Row r in lastCycle.PickInformation.Rows)
                    {
                        // The row copy keeps the template row's settings, but its packages are
                        // cleared right after and rebuilt through CycleAddPackage, which assigns
                        // indexes and positions and mirrors each package into the cycle's
                        // placement.
                        lbc.PickInformation.Rows.Add(new Row (r));

                        // The count is read from the copy before clearing, so the rebuilt row ends
                        // with as many packages as the template row.
                        int n = lbc.PickInformation.Rows.Last().Packages.Count;

                        lbc.PickInformation.Rows.Last().Packages.Clear();

                        while (n-- > 0)
                        {
                            // bNotify false keeps package events quiet; a single CycleAdded event
                            // is raised once the cycle is complete.
                            CycleAddPackage(ls, lbc, false);
                        }
                    }
                }
            }

            if (bBackupOnLastCycle)
            {
                // Fallback: the cycle starts from one empty row whose index and package
                // orientation follow the template's last row, or 0 without a template.
                Row newrow = new Row();
                newrow.RowIndex = (lastCycle == null) ? 0 : lastCycle.PickInformation.Rows.Last().RowIndex;
                
                newrow.Packages = new List<PackageInfo>();

                newrow.OrientationOfPackages = (lastCycle == null) ? 0 : lastCycle.PickInformation.Rows.Last().OrientationOfPackages;

                lbc.PickInformation.Rows.Add(newrow);

                ret = false; // inform caller that target layout of last cycle is not preserved

                // The pick table is invalidated before every fetch so it is built for this gripper
                // and for the new cycle's single-row pick information.
                InvalidatePatternGripperPickTable();
                List<GripperPickTableEntry> myTable = GetPatternGripperPickTable(virtualGripperId, lbc.PickInformation);
                
                // Select best possible position on same gripper than the one from the
                // cycle which preceeds the one about which there is not enough space to place
                // enough packages. We select the position which provide the maximum number of
                // packages without overflowing the remaining number packages to place.
                var query = from te in myTable where (te.nbBox <= maxPack) select te;

                // ret is true when some entry picks no more boxes than remain; only the first such
                // entry is used, so which position wins depends on the order
                // GetPatternGripperPickTable returns.
                ret = query.Count() != 0;

                // In we cannot find a solution on same gripper, project on other gripper
                if (ret == false)
                {
                    bBackupOnLastCycle = false;

                    // The other virtual grippers are tried in table order, skipping the one just
                    // searched, until one offers a fitting entry.
                    var query2 = GetVirtualGripperRows();

                    if (query2.Count() > 0)
                    {
                        foreach (var tableRow in query2)
                        {
                            if (tableRow.VirtualGripperID == virtualGripperId)
                            {
                                // we already searched in the table for this virtual
                                // gripper so proceed to next one
                                continue;
                            }

                            // Rebuilt for each gripper because the table is fetched for one
                            // virtual gripper id at a time.
                            InvalidatePatternGripperPickTable();
                            myTable = GetPatternGripperPickTable(tableRow.VirtualGripperID, lbc.PickInformation);

                            // Select best possible position on another the gripper
                            // which provide the maximum number of packages without
                            // overflowing the remaining number packages to place.
                            query = from te in myTable where (te.nbBox <= maxPack) select te;

                            ret = query.Count() != 0;

                            if (ret)
                            {
                                // The centre of the entry's valid rectangle becomes the pick TCP
                                // position, and the entry's gripper id, orientation and box count
                                // are adopted.
                                lbc.PickInformation.Coordinates.X = query.ElementAt(0).rectOfValidPosition.centerX;
                                lbc.PickInformation.Coordinates.Y = query.ElementAt(0).rectOfValidPosition.centerY;
                                lbc.PickInformation.Coordinates.Orientation = query.ElementAt(0).orientation;
                                lbc.VirtualGripperIndex = query.ElementAt(0).virtualGripperId;
                                numberOfBoxesInCycle = query.ElementAt(0).nbBox;

                                // The first gripper with a fitting entry ends the search.
                                break;
                            }
                        }

                        // No gripper offers a fitting position: the cycle falls back to the first
                        // virtual gripper row, even when that is the one already tried, and ret
                        // stays false.
                        if (!ret)
                        {
                            // We cannot fit any virtual gripper for this cycle
                            // given that maximum row count is set, so
                            // select first virtual gripper which is disabled
                            // either because its TCP position throw gripper
                            // center is out of robot workspace or because it
                            // cannot fit in layer envelope.

                            var query3a = query2.ElementAt(0);

                            lbc.VirtualGripperIndex = query3a.VirtualGripperID;

                            // number of boxes set as many box as possible
                            numberOfBoxesInCycle = GetVirtualGripperRowMaxNumberOfBox(lbc, 0);

                            // Caps the gripper's capacity at the boxes left: a capacity of 8 with
                            // 5 remaining gives 5.
                            if (numberOfBoxesInCycle > maxPack)
                                numberOfBoxesInCycle = maxPack;

                            // The pick is centred between the gripper row constraints, e.g.
                            // positive 400 and negative -200 give X = 100, with orientation 0.
                            lbc.PickInformation.Coordinates.X = (gripperRow.PositiveConstraintX + gripperRow.NegativeConstraintX) / 2d;
                            lbc.PickInformation.Coordinates.Y = (gripperRow.PositiveConstraintY + gripperRow.NegativeConstraintY) / 2d;
                            lbc.PickInformation.Coordinates.Orientation = 0;
                        }
                    }
                }
                else
                {
                    // A fitting entry exists on the requested gripper, so its first entry sets the
                    // pose, gripper and box count.
                    lbc.PickInformation.Coordinates.X = query.ElementAt(0).rectOfValidPosition.centerX;
                    lbc.PickInformation.Coordinates.Y = query.ElementAt(0).rectOfValidPosition.centerY;
                    lbc.PickInformation.Coordinates.Orientation = query.ElementAt(0).orientation;
                    lbc.VirtualGripperIndex = query.ElementAt(0).virtualGripperId;
                    numberOfBoxesInCycle = query.ElementAt(0).nbBox;
                }

                // insert new cycle with all packages similar to those of additional row
                ls.Cycles.Add(lbc);

                // Each package goes through CycleAddPackage so it is indexed, positioned and
                // mirrored into the placement; the cycle is already in ls.Cycles when this loop
                // runs, as in the reuse branch.
                while (numberOfBoxesInCycle-- > 0)
                {
                    CycleAddPackage(ls, lbc, false);
                }
            }

            // memorize the built cycle in function to be able to
            // increment the layers in pallets in the right order
            lastAddedCycle = lbc;

            // notifications
            if (LayerStyleChanged != null)
            {
                // lastAddedCycle has just been set to this cycle, so the next AddNewCycle takes it
                // as template. The event carries the new 1-based cycle index.
                LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                evArgs.layerStyleId = ls.LayerStyleIndex;
                evArgs.CycleId = newCycleIndex;
                evArgs.layerStyleEventType = LayerStyleEventArgs.LayerStyleEventType.LayerStyleEventType_CycleAdded;

                LayerStyleChanged(this, evArgs);
            }

            NotifyPatternChanged();

            // True when the template layout was reused or a pick-table entry fit; false either
            // when nothing was added (missing data or a full layer) or when a cycle was added
            // without a fitting pick-table entry.
            return ret;
        }

        /// <summary>
        /// Removes the cycle at a 1-based index and renumbers the cycles after it so CycleIndex
        /// keeps matching list position plus one. The removed cycle becomes lastAddedCycle, the
        /// template for the next AddNewCycle. Returns false, changing nothing, when there is no
        /// pattern, the layer style is unknown or the index lies outside 1..count.
        /// </summary>
        bool RemoveCycle(int layerStyleId, int cycleIndex, bool bNotify)
        {
            if (patternInfo == null)
                return false;

            LayerStyle ls = FindLayerStyle(layerStyleId);

            if (ls != null)
            {
                int idx = cycleIndex;
                Int64 count = ls.Cycles.Count();

                if ((idx > 0) && (idx <= count))
                {
                    lastAddedCycle = ls.Cycles.ElementAt(idx - 1);

                    ls.Cycles.RemoveAt(idx - 1);

                    count--;

                    // Example: five cycles, remove index 2: count drops to 4 and GetRange(1, 3)
                    // takes the former cycles 3, 4 and 5, renumbering them 2, 3 and 4. Removing
                    // the last index skips renumbering since idx then exceeds the new count.
                    if ((count > 0) && (idx <= count))
                    {
                        {
                            List<LayerBuildCycle> sub = ls.Cycles.GetRange(idx - 1, (int)(count - (idx - 1)));

                            // GetRange gives a new list holding the same cycle objects, so setting
                            // CycleIndex here changes the cycles inside ls.Cycles.
                            foreach (var cycle in sub)
                            {
                                cycle.CycleIndex = idx++;
                            }
                        }
                    }

                    // The non-short-circuit & gives the same result as && for these booleans; the
                    // event carries the index that was removed.
                    if ((LayerStyleChanged != null) & bNotify)
                    {
                        LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                        evArgs.layerStyleId = layerStyleId;
                        evArgs.CycleId = cycleIndex;
                        evArgs.layerStyleEventType = LayerStyleEventArgs.LayerStyleEventType.LayerStyleEventType_CycleRemoved;

                        LayerStyleChanged(this, evArgs);
                    }

                    if (bNotify)
                    {
                        NotifyPatternChanged();
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Public entry that always raises the removal events.
        /// </summary>
        public bool CommandRemoveCycle(int layerStyleId, int cycleIndex)
        {
            return this.RemoveCycle(layerStyleId, cycleIndex, true);
        }

        /// <summary>
        /// Clears every cycle of a layer style, keeping the former last cycle as lastAddedCycle so
        /// a later AddNewCycle can reuse its layout. Returns true for any existing layer style,
        /// even one with no cycles, and still raises the events then.
        /// </summary>
        public bool CommandRemoveAllCycles(int layerStyleId)
        {
            if (patternInfo == null)
                return false;

            LayerStyle ls = FindLayerStyle(layerStyleId);

            if (ls != null)
            {
                int i = ls.Cycles.Count();

                if (i > 0)
                {
                    lastAddedCycle = ls.Cycles.ElementAt(i - 1);
                }

                ls.Cycles.Clear();

                // The gripper pick table is invalidated here, as AddNewCycle does before each
                // fetch.
                InvalidatePatternGripperPickTable();

                if (LayerStyleChanged != null)
                {
                    LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                    evArgs.layerStyleId = layerStyleId;
                    // A full clear is reported as a removal with CycleId 1, the first index.
                    evArgs.CycleId = 1;
                    evArgs.layerStyleEventType = LayerStyleEventArgs.LayerStyleEventType.LayerStyleEventType_CycleRemoved;

                    LayerStyleChanged(this, evArgs);
                }

                NotifyPatternChanged();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Set virtual gripper of a given cycle
        /// </summary>
        public bool CommandCycleSetVirtualGripper(int layerStyleId, int cycleIndex, int VirtualGripperId)
        {
            if (patternInfo == null)
                return false;

            LayerStyle ls = FindLayerStyle(layerStyleId);
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);

            if ((lbc != null) && (ls != null))
            {
                // Setting the gripper the cycle already has returns true without refreshing zones
                // or raising events.
                if (lbc.VirtualGripperIndex != VirtualGripperId)
                {
                    lbc.VirtualGripperIndex = VirtualGripperId;

                    // Both pick and placement gripper zones are refreshed for the new gripper; the
                    // row argument 0 is the value used wherever a whole cycle changes.
                    UpdateCyclePickPackageGripperZones(ls, lbc, 0);
                    UpdateCyclePlacementsPackageGripperZones(ls, lbc);

                    if (LayerStyleChanged != null)
                    {
                        LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                        evArgs.layerStyleId = layerStyleId;
                        evArgs.CycleId = cycleIndex;
                        evArgs.layerStyleEventType = LayerStyleEventArgs.LayerStyleEventType.LayerStyleEventType_CycleGripperVirtualIndexChanged;

                        LayerStyleChanged(this, evArgs);
                    }

                    NotifyPatternChanged();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Total package count over all rows; an empty list gives 0.
        /// </summary>
        public int GetRowsPackageCount(List<Row> rows)
        {
            int count = 0;

            foreach (var r in rows)
            {
                count += r.Packages.Count;
            }

            return count;
        }

        /// <summary>
        /// Set pick information of a given cycle
        /// </summary>
        public bool CommandCycleSetPickDataFromPickTableEntry(int layerStyleId, int cycleIndex, GripperPickTableEntry tableEntry)
        {
            if (patternInfo == null)
                return false;

            LayerStyle ls = FindLayerStyle(layerStyleId);
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);

            if ((lbc != null) && (ls != null))
            {
                int newPackageCount = 0;

                // Only the last row is compared with the entry's box count: with 4 packages in the
                // last row and nbBox 6, two packages are appended; with nbBox 2, two are removed.
                // A cycle with no rows keeps the difference at 0, so no packages change.
                if (lbc.PickInformation.Rows.Count > 0)
                {
                    newPackageCount = tableEntry.nbBox - lbc.PickInformation.Rows.Last().Packages.Count;
                }

                // The gripper index is set before packages change, so the per-package updates
                // below already run with it in place.
                lbc.VirtualGripperIndex = tableEntry.virtualGripperId;

                if (newPackageCount > 0)
                {
                    // append new packages
                    for (; newPackageCount > 0; newPackageCount--)
                    {
                        // Added without events; the notifications come from the pose update at the
                        // end.
                        CycleAddPackage(ls, lbc, false);
                    }
                }
                else
                if (newPackageCount < 0)
                {
                    // remove excedent packages
                    for (; newPackageCount < 0; newPackageCount++)
                    {
                        // Each removal takes the last package of the last row and drops it from
                        // the placements, which can remove emptied placements or the cycle itself.
                        CycleRemovePackage(ls, lbc, false);
                    }
                }

                // The pose is applied last through CommandCycleSetPickGripperPosition, which
                // shifts the placements, refreshes zones and raises the notifications; its result
                // is returned.
                return CommandCycleSetPickGripperPosition(ls.LayerStyleIndex, lbc.CycleIndex, tableEntry.rectOfValidPosition.centerX, tableEntry.rectOfValidPosition.centerY, tableEntry.orientation);
            }

            return false;
        }

        /// <summary>
        /// Replaces the cycle's pick rows with copies of lbcFrom's rows, collapses the placements
        /// to the first one, and then takes lbcFrom's pick pose; lbcFrom itself is only read.
        /// </summary>
        public bool CommandCycleSetPickDataFromLayerBuildCycle(int layerStyleId, int cycleIndex, LayerBuildCycle lbcFrom)
        {
            if (patternInfo == null)
                return false;

            LayerStyle ls = FindLayerStyle(layerStyleId);
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);

            if ((lbc != null) && (ls != null))
            {
                lbc.PickInformation.Rows.Clear();

                foreach (var r in lbcFrom.PickInformation.Rows)
                {
                    Row nr = new Row(r);

                    lbc.PickInformation.Rows.Add(nr);
                }

                // NumberOfRows is kept equal to the row list count.
                lbc.PickInformation.NumberOfRows = lbc.PickInformation.Rows.Count;

                UpdateCyclePickPackageGripperZones(ls, lbc, 0);

                // Without placements the placement step is skipped and only the pick side and pose
                // change.
                if (lbc.PlacementInformation.Placements.Count > 0)
                {
                    Placement pIn = lbc.PlacementInformation.Placements[0];
                    
                    // Placements after the first are dropped, leaving a single placement for the
                    // cycle.
                    if (lbc.PlacementInformation.Placements.Count > 1)
                    {
                        lbc.PlacementInformation.Placements.Clear();

                        lbc.PlacementInformation.Placements.Add(pIn);
                    }

                    // The kept placement receives copies of every pick package, row by row, so the
                    // place side mirrors the new pick layout before its package positions are
                    // recomputed.
                    pIn.Packages.Clear();

                    // adding packages to first placement from picking side
                    // this trick is to make look the pick and place of the
                    // cycle similar, this placement does not exist anymore
                    foreach (var r in lbc.PickInformation.Rows)
                    {
                        foreach (var p in r.Packages)
                        {
                            pIn.Packages.Add(new PackageInfo(p));
                        }
                    }

                    UpdateCyclePlacementPackagePosition(ls.LayerStyleIndex, lbc.CycleIndex, pIn.PlacementIndex);
                }

                // The orientation is truncated to int for the call; the kept placement is shifted
                // by the motion from the cycle's previous pick pose to lbcFrom's pose.
                return CommandCycleSetPickGripperPosition(ls.LayerStyleIndex, lbc.CycleIndex, lbcFrom.PickInformation.Coordinates.X, lbcFrom.PickInformation.Coordinates.Y, (int)lbcFrom.PickInformation.Coordinates.Orientation);
            }

            return false;
        }

        /// <summary>
        /// set the pick gripper position of a cycle and move all its placements accordingly
        /// </summary>
        public bool CommandCycleSetPickGripperPosition(int layerStyleId, int cycleIndex, double newTCPPositionX, double newTCPPositionY, int newGripperOrientation)
        {
            if (patternInfo == null)
                return false;

            LayerStyle ls = FindLayerStyle(layerStyleId);
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);

            // Positions are converted from TCP to gripper centre before differencing and back to
            // TCP afterwards, so the gripper centre is what moves by the delta, for the pick and
            // for every placement.
            if ((lbc != null) && (ls != null))
            {
                // get TCP position before we move the gripper
                double TCPOldPositionX = lbc.PickInformation.Coordinates.X;
                double TCPOldPositionY = lbc.PickInformation.Coordinates.Y;
                double TCPOldOrientation = lbc.PickInformation.Coordinates.Orientation;

                // get gripper center position in order to
                // translate robot pose into gripper position
                palletizationDataSet.GetGripperCenterCoordFromTCP(gripperRow, ref TCPOldPositionX, ref TCPOldPositionY, TCPOldOrientation, true);

                // the delta of the gripper center position is used
                // to translate all placements of the cycle
                double TCPNewPositionX = newTCPPositionX;
                double TCPNewPositionY = newTCPPositionY;
                double TCPNewOrientation = newGripperOrientation;

                // The new pose goes through the same conversion, so both ends of the delta are
                // gripper centres.
                palletizationDataSet.GetGripperCenterCoordFromTCP(gripperRow, ref TCPNewPositionX, ref TCPNewPositionY, TCPNewOrientation, true);

                double deltaX = TCPNewPositionX - TCPOldPositionX;
                double deltaY = TCPNewPositionY - TCPOldPositionY;

                // Correct for 180 degrees case
                if (TCPNewOrientation == 180)
                {
                    // When the new orientation is 180 the translation is negated, e.g. a delta of
                    // (10, 5) becomes (-10, -5).
                    deltaX = -deltaX;
                    deltaY = -deltaY;
                }

                double deltaO = TCPNewOrientation - TCPOldOrientation;

                // The rotation delta is normalised into 0..359: old 270 and new 90 give -180, %
                // 360 keeps -180, and adding 360 gives 180.
                deltaO = deltaO % 360;

                if (deltaO < 0)
                    deltaO += 360;

                // Apply changes for all placements
                foreach (var pl in lbc.PlacementInformation.Placements)
                {
                    // get gripper center position in order to
                    // translate robot pose into gripper position
                    double PlacementX = pl.Coordinates.X;
                    double PlacementY = pl.Coordinates.Y;
                    double PlacementO = pl.Coordinates.Orientation;

                    palletizationDataSet.GetGripperCenterCoordFromTCP(gripperRow, ref PlacementX, ref PlacementY, PlacementO, true);

                    // The delta is expressed in each placement's frame: with delta (10, 0), a
                    // placement at 90 moves by (0, 10) and one at 270 by (0, -10). Orientations
                    // other than 0, 90, 180 or 270 get no translation, only the rotation.
                    if (PlacementO == 0)
                    {
                        PlacementX += deltaX;
                        PlacementY += deltaY;
                    }
                    else
                    if (PlacementO == 90)
                    {
                        PlacementX += -deltaY;
                        PlacementY += +deltaX;
                    }
                    else
                    if (PlacementO == 180)
                    {
                        PlacementX += -deltaX;
                        PlacementY += -deltaY;
                    }
                    else
                    if (PlacementO == 270)
                    {
                        PlacementX += +deltaY;
                        PlacementY += -deltaX;
                    }

                    // The rotation is truncated to int and wrapped: a placement at 270 with deltaO
                    // 180 ends at 450 % 360 = 90.
                    PlacementO += (int)deltaO;

                    PlacementO %= 360;

                    // Converted back to a TCP pose at the new orientation and rounded to the
                    // configured precision; the pick pose set below is stored as passed, without
                    // rounding.
                    palletizationDataSet.GetGripperTCPFromCenterCoord(gripperRow, ref PlacementX, ref PlacementY, PlacementO, true);

                    pl.Coordinates.X = Precision.Round(PlacementX, Precision.GetPrecisionDigits());
                    pl.Coordinates.Y = Precision.Round(PlacementY, Precision.GetPrecisionDigits());
                    pl.Coordinates.Orientation = PlacementO;
                }

                lbc.PickInformation.Coordinates.X = newTCPPositionX;
                lbc.PickInformation.Coordinates.Y = newTCPPositionY;
                lbc.PickInformation.Coordinates.Orientation = newGripperOrientation;

                // Zones are refreshed only after both the pick pose and all placements have moved.
                UpdateCyclePickPackageGripperZones(ls, lbc, 0);
                UpdateCyclePlacementsPackageGripperZones(ls, lbc);

                if (LayerStyleChanged != null)
                {
                    LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                    evArgs.layerStyleId = layerStyleId;
                    evArgs.CycleId = cycleIndex;
                    evArgs.layerStyleEventType = LayerStyleEventArgs.LayerStyleEventType.LayerStyleEventType_PointTeachingChanged;

                    LayerStyleChanged(this, evArgs);
                }

                NotifyPatternChanged();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends a row to the cycle's pick side, creating the row list if absent. The row index
        /// is the row count after adding, so indexes are 1-based here: the third row gets 3.
        /// </summary>
        void CycleAddRow(LayerStyle ls, LayerBuildCycle lbc, bool bCopyLast, bool bNotify)
        {
            if (lbc.PickInformation.Rows == null)
            {
                lbc.PickInformation.Rows = new List<Row>();
            }

            Row lastrow = null;

            if (lbc.PickInformation.Rows.Count > 0)
            {
                lastrow = lbc.PickInformation.Rows.Last();
            }

            Row r = null;

            // With bCopyLast and an existing row the new row copies the last one; otherwise it
            // starts empty at orientation 0.
            if ((lastrow != null) && bCopyLast)
            {
                r = new Row(lastrow);
            }
            else
            {
                r = new Row();

                r.Packages = new List<PackageInfo>();

                r.OrientationOfPackages = 0;
            }

            lbc.PickInformation.Rows.Add(r);

            r.RowIndex = lbc.PickInformation.Rows.Count;

            if (bCopyLast && (lastrow != null))
            {
                // The copied packages are discarded and recreated through CycleAddPackage, once
                // per package of the previous row, so they are indexed, positioned and mirrored
                // into the placement like any other added package.
                r.Packages.Clear();

                // copy package indexes from prior row
                foreach (var j in lastrow.Packages)
                {
                    CycleAddPackage(ls, lbc, bNotify);                
                }
            }
        }

        /// <summary>
        /// Public entry copying the last row with events enabled; it returns true whatever happens.
        /// </summary>
        public bool CommandCycleAddRow(int layerStyleId, int cycleIndex)
        {
            LayerStyle ls = FindLayerStyle(layerStyleId);
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);

            this.CycleAddRow(ls, lbc, true, true /* bNotify */);

            return true;
        }

        /// <summary>
        /// Public entry removing the last row with events enabled.
        /// </summary>
        public bool CommandCycleRemoveRow(int layerStyleId, int cycleIndex)
        {
            LayerStyle ls = FindLayerStyle(layerStyleId);
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);

            return this.CycleRemoveRow(ls, lbc, true /* bNotify */);
        }

        /// <summary>
        /// Removes the last pick row and its packages from every placement, then removes placements
        /// left empty and, when no placement remains, the cycle itself through RemoveCycle, which
        /// also sets lastAddedCycle. Returns false when lbc is null or has no rows.
        /// </summary>
        bool CycleRemoveRow(LayerStyle ls, LayerBuildCycle lbc, bool bNotify)
        {
            bool ret = false;

            if (lbc != null)
            {
                if (lbc.PickInformation.Rows.Count > 0)
                {
                    Row lastrow = lbc.PickInformation.Rows.Last();

                    lbc.PickInformation.Rows.Remove(lastrow);

                    lbc.PickInformation.NumberOfRows = lbc.PickInformation.Rows.Count();

                    List<Placement> lp = new List<Placement>();

                    foreach (var p in lastrow.Packages)
                    {
                        // we need to update the placements to match the package removal
                        foreach (var pl in lbc.PlacementInformation.Placements)
                        {
                            // in each placement, remove the right package(s)
                            foreach (var plp in pl.Packages)
                            {
                                // remove only the right package
                                if (plp.GripperPackageIndex == p.GripperPackageIndex)
                                {
                                    // The break after Remove is required: continuing a foreach
                                    // over a list just modified would throw
                                    // InvalidOperationException.
                                    pl.Packages.Remove(plp);

                                    // we removed the current package from row
                                    break;
                                }
                            }

                            // if this place has no more packages, delete it
                            // we need to delete after the iteration on the container
                            if (pl.Packages.Count() == 0)
                            {
                                // Empty placements are collected and removed after the loops,
                                // since removing from Placements while enumerating it would throw.
                                lp.Add(pl);
                            }

                            // An event is raised for each pair of removed package and placement,
                            // carrying the package's GripperPackageIndex.
                            if ((LayerStyleChanged != null) & bNotify)
                            {
                                LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                                evArgs.layerStyleId = ls.LayerStyleIndex;
                                evArgs.CycleId = lbc.CycleIndex;
                                evArgs.CyclePackageId = p.GripperPackageIndex;
                                evArgs.layerStyleEventType = LayerStyleEventArgs.LayerStyleEventType.LayerStyleEventType_CyclePackageCountChanged;

                                LayerStyleChanged(this, evArgs);
                            }
                        }
                    }

                    foreach (var p in lp)
                    {
                        this.CycleRemovePlacement(ls.LayerStyleIndex, lbc.CycleIndex, p.PlacementIndex, bNotify);
                    }

                    // if the current cycle is left with no more placements, delete the cycle
                    // placements are removed only on pallet layer change, we clear them all
                    if (lbc.PlacementInformation.Placements.Count() == 0)
                    {
                        RemoveCycle(ls.LayerStyleIndex, lbc.CycleIndex, bNotify);
                    }

                    if (bNotify)
                    {
                        NotifyPatternChanged();
                    }

                    ret = true;
                }
            }

            return ret;
        }

        public bool CommandCycleRotatePackagesOfLastRow(int layerStyleId, int cycleIndex)
        {
            LayerStyle ls = FindLayerStyle(layerStyleId);
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);

            return CycleRotatePackagesOfLastRow(ls, lbc, true /* bNotify */);
        }

        /// <summary>
        /// Turns the packages of the last row by 90 degrees, then repositions that row, refreshes
        /// its gripper zones and recomputes package positions in every placement. Returns false
        /// when the cycle, layer style, rows or box package data are missing.
        /// </summary>
        bool CycleRotatePackagesOfLastRow(LayerStyle ls, LayerBuildCycle lbc, bool bNotify)
        {
            bool ret = false;

            if ((lbc != null) && (ls != null) && (lbc.PickInformation.Rows.Count > 0) && (boxPackageRow != null))
            {
                Row lastrow = lbc.PickInformation.Rows.Last();

                lastrow.OrientationOfPackages += 90;

                // With labels considered and off-centre, the orientation cycles through 0, 90,
                // 180, 270 and back to 0.
                if ((patternInfo.ConsiderProductLabels == 1) && (boxPackageRow.LabelPosition != 0))
                {
                    // 4 different values of packages parallel to row
                    // but packages relative label possition is not
                    // the same, hence we need 4 absolute package
                    // angles from 0 to 270 since graphic layout and
                    // only the code will handle coherence of labels
                    // within box or bag layers

                    lastrow.OrientationOfPackages %= 360;
                }
                else
                {
                    // 2 different values of packages parallel to row, 
                    // no label or label centered ont box or bag layer

                    bool bPackagesParallelToGripperRow = lbc.PickInformation.OrientationOfRows == 90;

                    // With rows at 90 degrees, % 180 alternates between 0 and 90; with rows at 0
                    // no wrap is applied in this branch.
                    if (bPackagesParallelToGripperRow)
                    {
                        lastrow.OrientationOfPackages %= 180;
                    }
                }

                // Only the last row is repositioned, starting from its RowIndex.
                this.AdjustRowsPackagesPositions(lbc.PickInformation, lastrow.RowIndex);

                this.UpdateCyclePickPackageGripperZones(ls, lbc, lastrow.RowIndex);

                foreach (var pl in lbc.PlacementInformation.Placements)
                {
                    this.UpdateCyclePlacementPackagePosition(ls.LayerStyleIndex, lbc.CycleIndex, pl.PlacementIndex);
                }

                if (bNotify)
                {
                    if (LayerStyleChanged != null)
                    {
                        // The event names the last placement and its last package.
                        Placement p = lbc.PlacementInformation.Placements.Last();

                        LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                        evArgs.layerStyleId = ls.LayerStyleIndex;
                        evArgs.CycleId = lbc.CycleIndex;
                        evArgs.PlacementId = p.PlacementIndex;
                        evArgs.CyclePackageId = p.Packages.Last().GripperPackageIndex;
                        evArgs.layerStyleEventType = LayerStyleEventArgs.LayerStyleEventType.LayerStyleEventType_CyclePackageOrientationChanged;

                        LayerStyleChanged(this, evArgs);
                    }

                    NotifyPatternChanged();
                }

                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// For every box or bag layer style, sets each cycle's row orientation from the infeed feed
        /// type and recomputes indexes, package positions, pick zones and placement positions for
        /// every cycle, whether or not its orientation changed. Returns true when at least one
        /// cycle's orientation changed, and false without an infeed station.
        /// </summary>
        public bool CommandUpdateLayerstylesPositionsFromInfeedParameters(bool bNotify)
        {
            bool ret = false;

            if (infeedStationInDataSet != null)
            {
                foreach (LayerStyle ls in this.listOfLayerStyles)
                {
                    if (!IsBoxOrBagLayerStyle(ls))
                        continue;

                    foreach (LayerBuildCycle lbc in ls.Cycles)
                    {
                        int newrotation = (infeedStationInDataSet.FeedType == 2) ? 90 : 0;

                        // ret latches: once a change is seen it stays true for all later cycles
                        // and layer styles.
                        if (newrotation != lbc.PickInformation.OrientationOfRows)
                            ret = true;

                        lbc.PickInformation.OrientationOfRows = newrotation;

                        AdjustRowsPackagesIndexes(lbc.PickInformation);

                        this.AdjustRowsPackagesPositions(lbc.PickInformation, 0);

                        this.UpdateCyclePickPackageGripperZones(ls, lbc, 0);

                        foreach (var pl in lbc.PlacementInformation.Placements)
                        {
                            this.UpdateCyclePlacementPackagePosition(ls.LayerStyleIndex, lbc.CycleIndex, pl.PlacementIndex);
                        }

                        // This runs inside the cycle loop, so once ret is true
                        // NotifyPatternChanged is called for that cycle and for each later one.
                        if (bNotify & ret)
                        {
                            NotifyPatternChanged();
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Adds one package to the cycle and mirrors it into the last placement. Repositioning and
        /// zone updates start from the previous last row index, 0 when there were no rows.
        /// </summary>
        bool CycleAddPackage(LayerStyle ls, LayerBuildCycle lbc, bool bNotify)
        {
            bool ret = false;

            if ((lbc != null) && (ls != null))
            {
                int PreviousLastRowIndex = 0;

                // get last row index but this does not count since we will add it
                if (lbc.PickInformation.Rows.Count > 0)
                {
                    PreviousLastRowIndex = lbc.PickInformation.Rows.Last().RowIndex;
                }

                this.AddPackageToLastRowOfPick(lbc);

                // Package indexes are renumbered across all rows after the insertion.
                AdjustRowsPackagesIndexes(lbc.PickInformation);

                this.AdjustRowsPackagesPositions(lbc.PickInformation, PreviousLastRowIndex);

                this.UpdateCyclePickPackageGripperZones(ls, lbc, PreviousLastRowIndex);

                // add placement to build a pallet in one pick and one placement
                int placementsCount = lbc.PlacementInformation.Placements.Count();

                // A cycle with no placement gets one created at the pick pose, so picking and
                // placing start at the same position.
                if (placementsCount == 0)
                {
                    int NewPlacementIndex = 0;

                    // if no placement exit, create one at same position from package used for picking
                    if (this.CycleAddNewPlacement(ls, lbc, ref NewPlacementIndex, bNotify))
                    {
                        Placement pl = lbc.PlacementInformation.Placements.Last();

                        pl.Coordinates.X = lbc.PickInformation.Coordinates.X;
                        pl.Coordinates.Y = lbc.PickInformation.Coordinates.Y;
                        pl.Coordinates.Orientation = lbc.PickInformation.Coordinates.Orientation;
                    }
                }

                // The package just added, the last one of the last row, is appended to the last
                // placement.
                this.AddPackageToLastPlacement(ls, lbc, lbc.PickInformation.Rows.Last().Packages.Last());

                // assign same position for all placements if any
                foreach (var p in lbc.PlacementInformation.Placements)
                {
                    // Every placement is recomputed, not only the last, since the pick layout
                    // changed.
                    this.UpdateCyclePlacementPackagePosition(ls.LayerStyleIndex, lbc.CycleIndex, p.PlacementIndex);
                }

                if (bNotify)
                {
                    if (LayerStyleChanged != null)
                    {
                        Placement p = lbc.PlacementInformation.Placements.Last();

                        LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                        evArgs.layerStyleId = ls.LayerStyleIndex;
                        evArgs.CycleId = lbc.CycleIndex;
                        evArgs.PlacementId = p.PlacementIndex;
                        evArgs.CyclePackageId = p.Packages.Last().GripperPackageIndex;
                        evArgs.layerStyleEventType = LayerStyleEventArgs.LayerStyleEventType.LayerStyleEventType_CyclePackageOrientationChanged;

                        LayerStyleChanged(this, evArgs);
                    }

                    NotifyPatternChanged();
                }

                // Returns false only when the cycle or layer style is null.
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// The addition is first checked with QueryCyclePickPackageCanBeAdded; a refusal returns
        /// false with nothing changed.
        /// </summary>
        public bool CommandCycleAddPackage(int layerStyleId, int cycleIndex)
        {
            if (!this.QueryCyclePickPackageCanBeAdded(layerStyleId, cycleIndex))
                return false;

            LayerStyle ls = FindLayerStyle(layerStyleId);
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);

            return CycleAddPackage(ls, lbc, true /* bNotify */);
        }

        /// <summary>
        /// Removes the last package of the cycle. A last row that is already empty is removed
        /// first, without events, and the package is then taken from the row before it; if no rows
        /// remain the method returns false.
        /// </summary>
        bool CycleRemovePackage(LayerStyle ls, LayerBuildCycle lbc, bool bNotify)
        {
            bool ret = false;

            if (lbc != null)
            {
                if (lbc.PickInformation.Rows.Count > 0)
                {
                    Row r = lbc.PickInformation.Rows.Last();

                    if (r.Packages.Count == 0)
                    {
                        CycleRemoveRow(ls, lbc, false);

                        if (lbc.PickInformation.Rows.Count == 0)
                            return ret;

                        r = lbc.PickInformation.Rows.Last();
                    }

                    // we need to check again for packages
                    if (r.Packages.Count() > 0)
                    {
                        // The package count before removal, i.e. the 1-based position of the
                        // removed package in its row: removing from a row of 5 gives 5. It is
                        // reported as CyclePackageId, while placements are matched by
                        // GripperPackageIndex.
                        int PackageRowId = r.Packages.Count();
                        int packageId = r.Packages.Last().GripperPackageIndex;

                        r.Packages.RemoveAt(PackageRowId - 1);

                        // NumberOfPackagesInRow is kept in step with the package list.
                        r.NumberOfPackagesInRow = r.Packages.Count();

                        List<Placement> lp = new List<Placement>();

                        // we need to update the placements to match the package removal
                        foreach (var p in lbc.PlacementInformation.Placements)
                        {
                            // in each placement, remove the right package(s)
                            foreach (var pl in p.Packages)
                            {
                                // remove only the right package
                                if (pl.GripperPackageIndex == packageId)
                                {
                                    // Breaking right after Remove stops enumeration of the
                                    // modified list, which would otherwise throw.
                                    p.Packages.Remove(pl);
                                    break;
                                }
                            }

                            // if this place has no more packages, delete it
                            // we need to delete after the iteration on the container
                            if (p.Packages.Count() == 0)
                            {
                                // Emptied placements are removed after enumeration through
                                // CycleRemovePlacement.
                                lp.Add(p);
                            }
                        }

                        if ((LayerStyleChanged != null) & bNotify)
                        {
                            LayerStyleEventArgs evArgs = new LayerStyleEventArgs();
                            evArgs.layerStyleId = ls.LayerStyleIndex;
                            evArgs.CycleId = lbc.CycleIndex;
                            evArgs.CyclePackageId = PackageRowId;
                            evArgs.layerStyleEventType = LayerStyleEventArgs.LayerStyleEventType.LayerStyleEventType_CyclePackageCountChanged;

                            LayerStyleChanged(this, evArgs);
                        }

                        foreach (var p in lp)
                        {
                            this.CycleRemovePlacement(ls.LayerStyleIndex, lbc.CycleIndex, p.PlacementIndex, bNotify);
                        }

                        // if the current cycle is left with no more placements, delete the cycle
                        // placements are removed only on pallet layer change, we clear them all
                        if (lbc.PlacementInformation.Placements.Count() == 0)
                        {
                            RemoveCycle(ls.LayerStyleIndex, lbc.CycleIndex, bNotify);
                        }

                        if (bNotify)
                        {
                            NotifyPatternChanged();
                        }

                        ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Public entry removing the last package with events enabled.
        /// </summary>
        public bool CommandCycleRemovePackage(int layerStyleId, int cycleIndex)
        {
            LayerStyle ls = FindLayerStyle(layerStyleId);
            LayerBuildCycle lbc = FindCycle(layerStyleId, cycleIndex);

            return CycleRemovePackage(ls, lbc, true /* bNotify */);
        }
    }
}
