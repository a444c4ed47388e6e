/*
 * Bit flags that choose which collision layers an item takes part in; combined masks are built by
 * OR-ing these flags.
 */
using System;

namespace PatternGenerator.View2DItems
{
    public class CollisionLayer
    {
        public static int None = 0x0000;
        public static int OverHang = 0x0001;
        public static int ConveyorRolls = 0x0002;
        public static int GripperForks = 0x0002;
        public static int GripperClamps = 0x0004;
        public static int Gripper = 0x0008;
        public static int GripArea = 0x0010;

        /// <summary>
        /// 0x0001 | 0x0004, so 0x0005.
        /// </summary>
        public static int Box = OverHang | GripperClamps;
        /// <summary>
        /// Every bit of a positive int except OverHang, so 0x7FFFFFFE.
        /// </summary>
        public static int Constraint = Int32.MaxValue & ~OverHang;
    }
}
