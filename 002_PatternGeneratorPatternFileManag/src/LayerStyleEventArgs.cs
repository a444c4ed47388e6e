/*
 * Describes one layer-style change: layerStyleEventType holds a LayerStyleEventType code, and the
 * remaining ints identify the style, cycle, placement, package or gripper zone involved.
 */
namespace PatternGenerator.PatternFileManager
{
    public class LayerStyleEventArgs
    {
        public int layerStyleEventType;
        public int layerStyleId;
        public int CycleId;
        public int PlacementId;
        public int CyclePackageId;
        public int GripperZoneId;
        public int CanvasPackageId;

        /// <summary>
        /// The event codes, also reachable under this class.
        /// </summary>
        public class LayerStyleEventType : global::PatternGenerator.PatternFileManager.LayerStyleEventType { }
    }
}
