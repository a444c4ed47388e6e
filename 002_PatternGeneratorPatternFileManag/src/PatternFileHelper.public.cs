using System;
using System.Linq;
using System.Text;
using System.Resources;

namespace PatternGenerator.PatternFileManager
{
    public partial class PatternFileHelper
    {
        /// <summary>
        /// Check if placement fulfills cohension, border and general position validation
        /// </summary>
        /// <param name="layerStyleId">LayerStyleId to use in validation</param>
        /// <param name="cycleIndex">CycleIndex to use in validation</param>
        /// <param name="placementIndex">PlacementIndex to use in validation</param>
        /// <returns>Validation result if placement fulfills palletization constraints</returns>
        public ValidationResult ValidatePlacement(int layerStyleId, int cycleIndex, int placementIndex)
        {
            // This result is used only when no placement matches the three indices.
            var closeResult = new ValidationResult(false,
                resourceManager.GetString("PatternFileHelper_PlacementNotFound", culture));
            var placement = FindPlacement(layerStyleId, cycleIndex, placementIndex);
            if (placement == null)
            {
                return closeResult;
            }
            else
            {
                // Cycle and layer style are looked up only once a placement exists for these
                // indices.
                var cycle = FindCycle(layerStyleId, cycleIndex);
                var layerStyle = FindLayerStyle(layerStyleId);
                return ValidatePlacement(layerStyle, cycle, placement);
            }
        }

        /// <summary>
        /// Check if the virtual gripper of the cycle, its zones and grip areas exist
        /// and every package of the placement uses a known gripper zone
        /// </summary>
        /// <param name="ls">LayerStyleRow to use in validation</param>
        /// <param name="lbc">LayerBuildCycleRow to use in validation</param>
        /// <param name="pl">Placement to use in validation</param>
        /// <returns>Validation result if placement fulfills virtual gripper constraints</returns>
        public ValidationResult ValidatePlacementVirtualGripper(LayerStyle ls, LayerBuildCycle lbc, Placement pl)
        {
            // Without a virtual gripper row there are no zones to check, so validation stops with
            // a message naming the layer style, cycle and placement.
            var virtualGripperRow = GetVirtualGripperRow(lbc.VirtualGripperIndex);
            if (virtualGripperRow == null)
            {
                var mainMsg = resourceManager.GetString("PatternFileHelper_VirtualGripperNotFound", culture);
                var secMsg = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture),
                    ls.LayerStyleName, lbc.CycleIndex, pl.PlacementIndex);
                return new ValidationResult(false, mainMsg, secMsg);
            }

            // Zones belong to one virtual gripper, so both GripperID and VirtualGripperID must
            // match.
            var gripperZones =
                from gz in palletizationDataSet.GripperZone
                where
                    gz.GripperID == virtualGripperRow.GripperID && gz.VirtualGripperID == virtualGripperRow.VirtualGripperID
                select gz;

            // Every zone must have at least one grip area, and each of those grip areas must
            // exist. The first missing link returns at once, so only one problem is reported per
            // call.
            foreach (var gzr in gripperZones)
            {
                var zonesGripArea =
                    from zgar in palletizationDataSet.ZoneGripArea
                    where zgar.GripperID == gzr.GripperID && zgar.VirtualGripperID == gzr.VirtualGripperID && zgar.GripperZoneID == gzr.GripperZoneID
                    select zgar;

                // Count() runs the query here, and the foreach below runs it again.
                if (zonesGripArea.Count() == 0)
                {
                    var mainMsg = resourceManager.GetString("PatternFileHelper_VirtualGripperZoneGripAreaNotFound", culture);
                    // A zone without grip areas fills the message placeholder with 0, not the zone
                    // ID. This keeps the same resource string as the missing grip area case below.
                    var firstPartMsg = string.Format(mainMsg, 0);
                    var secMsg = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture),
                        ls.LayerStyleName, lbc.CycleIndex, pl.PlacementIndex);
                    return new ValidationResult(false, firstPartMsg, secMsg);
                }

                foreach (var zoneGripAreaRow in zonesGripArea)
                {
                    // Grip areas are keyed by gripper and area ID only, not by virtual gripper.
                    // Any virtual gripper of the same gripper can refer to the same area row.
                    var findGripAreaRows =
                        from gar in palletizationDataSet.GripArea
                        where gar.GripperID == zoneGripAreaRow.GripperID && gar.GripAreaID == zoneGripAreaRow.GripAreaID
                        select gar;

                    if (findGripAreaRows.Count() == 0)
                    {
                        var mainMsg = resourceManager.GetString("PatternFileHelper_VirtualGripperZoneGripAreaNotFound", culture);
                        var firstPartMsg = string.Format(mainMsg, zoneGripAreaRow.GripAreaID);
                        var secMsg = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture),
                            ls.LayerStyleName, lbc.CycleIndex, pl.PlacementIndex);
                        return new ValidationResult(false, firstPartMsg, secMsg);
                    }
                }
            }

            // Package zones are checked only after the whole gripper, zone and grip area chain has
            // passed.
            foreach (var pi in pl.Packages)
            {
                // gripperZones is a deferred query, so it runs again against the dataset for each
                // package. The zone is matched only by GripperZoneID within this virtual gripper's
                // zones.
                var packageGripperZone =
                    from gripZoneRow in gripperZones
                    where gripZoneRow.GripperZoneID == pi.GripperZoneIndex
                    select gripZoneRow;

                // If the virtual gripper has no zones, every package fails here. A placement with
                // no packages skips this loop and passes.
                if (packageGripperZone.Count() == 0)
                {
                    var mainMsg = resourceManager.GetString("PatternFileHelper_VirtualGripperZoneNotFound", culture);
                    var firstPartMsg = string.Format(mainMsg, pi.GripperZoneIndex);
                    var secMsg = string.Format(resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", culture),
                        ls.LayerStyleName, lbc.CycleIndex, pl.PlacementIndex);
                    return new ValidationResult(false, firstPartMsg, secMsg);
                }
            }

            // A passing result carries an empty message.
            return new ValidationResult(true, string.Empty);
        }

        /// <summary>
        /// Check if placement fulfills cohension, border and general position validation
        /// </summary>
        /// <param name="ls">LayerStyleRow to use in validation</param>
        /// <param name="lbc">LayerBuildCycleRow to use in validation</param>
        /// <param name="pl">PlacementRow to use in validation</param>
        /// <returns>Validation result if placement fulfills palletization constraints</returns>
        public ValidationResult ValidatePlacement(LayerStyle ls, LayerBuildCycle lbc, Placement pl)
        {
            // The rectangles filled by the full overload are not needed by this caller and are
            // dropped.
            PlacementRectangulars zonesRectangular = null;
            PlacementRectangulars areaRectangular = null;
            return ValidatePlacement(ls, lbc, pl, out zonesRectangular, out areaRectangular);            
        }
    }
}
