/*
 * Static integer indices for the infeed station's items: the conveyor and its top and bottom, then
 * four constraint sides numbered 3 to 6.
 */
namespace PatternGenerator.View2DItems
{
    public class InfeedStationItems
    {
        public static int InfeedConveyor = 0;
        public static int InfeedConveyorTop = 1;
        public static int InfeedConveyorBottom = 2;
        public static int ConstraintTop = 3;
        public static int ConstraintBottom = 4;
        public static int ConstraintLeft = 5;
        public static int ConstraintRight = 6;
    }
}
