/*
 * A double level for each kind of 2D item. None has no initializer and so is 0, and
 * GripperZoneReadyToDrop at 16 sits above RobotTag at 10, the highest of the rest.
 */
namespace PatternGenerator.View2DItems
{
    public class ItemLevelZ
    {
        public static double None;
        public static double BoxSqueleton = 1;
        public static double Box = 2;
        public static double Overlap = 3;
        public static double GripperForks = 4;
        public static double GripperZone = 5;
        public static double Gripper = 6;
        public static double GripperClamps = 7;
        public static double GripperGripArea = 8;
        public static double GripperSensor = 9;
        public static double GripperZoneReadyToDrop = 16;
        public static double RobotTag = 10;
    }
}
