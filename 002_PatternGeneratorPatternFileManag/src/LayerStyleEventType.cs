/*
 * Integer event codes for layer-style changes, grouped by tens per subject: styles from 0, canvas
 * packages from 10, build cycles from 20, pick position at 30 and placements from 40. A second set
 * of names below repeats many of these values, so callers using either naming compare against the
 * same numbers.
 */
namespace PatternGenerator.PatternFileManager
{
    public class LayerStyleEventType
    {
        /// <summary>
        /// Style-level changes; code 4 is taken by UpdateDataSource below.
        /// </summary>
        public const int LayerStyleAdded = 0;
        public const int LayerStyleRemoved = 1;
        public const int LayerStyleNameChanged = 2;
        public const int LayerStylePackageIndexChanged = 3;

        public const int LayerStyleCanvasPackageAdded = 10;
        public const int LayerStyleCanvasPackageRemoved = 11;
        public const int LayerStyleCanvasPackagePositionChanged = 12;
        public const int LayerStyleCanvasPackageGapChanged = 13;
        public const int LayerStyleCanvasPackageOverlapChanged = 14;

        public const int LayerBuildCycleAdded = 20;
        public const int LayerBuildCycleRemoved = 21;
        public const int LayerBuildCycleVirtualGripperChanged = 22;
        public const int LayerBuildCyclePackageAdded = 23;
        public const int LayerBuildCyclePackageRemoved = 24;

        public const int PickPositionChanged = 30;

        /// <summary>
        /// Codes 43 and 44 are not assigned; the approach vector change is 45.
        /// </summary>
        public const int PlacementAdded = 40;
        public const int PlacementRemoved = 41;
        public const int PlacementPositionChanged = 42;
        public const int PlacementApproachVectorChanged = 45;
        public const int PlacementGripperZoneActionChanged = 46;

        /// <summary>
        /// The names PatternFileHelper raises, joined to the codes above. The three without a
        /// counterpart take the next free code of their subject.
        /// </summary>
        public const int Added = LayerStyleAdded, Removed = LayerStyleRemoved, NameChanged = LayerStyleNameChanged, UpdateDataSource = 4;
        /// <summary>
        /// CanvasAllPackagePositionChanged takes 15, the next code after the overlap change at 14.
        /// </summary>
        public const int CanvasPackageAdded = LayerStyleCanvasPackageAdded, CanvasPackageRemoved = LayerStyleCanvasPackageRemoved,
            CanvasPackagePositionChanged = LayerStyleCanvasPackagePositionChanged, CanvasPackageGapChanged = LayerStyleCanvasPackageGapChanged,
            CanvasPackageOverlapChanged = LayerStyleCanvasPackageOverlapChanged, CanvasAllPackagePositionChanged = 15;
        /// <summary>
        /// Because each alias equals its original, a switch over these codes can use only one name
        /// per value, for example CycleAdded or LayerBuildCycleAdded for 20 but not both;
        /// CyclePackageCountChanged likewise shares 24 with LayerBuildCyclePackageRemoved.
        /// </summary>
        public const int LayerStyleEventType_CycleAdded = LayerBuildCycleAdded, LayerStyleEventType_CycleRemoved = LayerBuildCycleRemoved,
            LayerStyleEventType_CycleGripperVirtualIndexChanged = LayerBuildCycleVirtualGripperChanged,
            LayerStyleEventType_CyclePackageCountChanged = LayerBuildCyclePackageRemoved, LayerStyleEventType_CyclePackageOrientationChanged = 25,
            LayerStyleEventType_PointTeachingChanged = PickPositionChanged;
    }
}
