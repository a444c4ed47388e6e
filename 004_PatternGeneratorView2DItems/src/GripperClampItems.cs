/*
 * Clamp identifiers stored as doubles, 0.0 to 3.0, with two paddles for each of two clamp sets.
 */
namespace PatternGenerator.View2DItems
{
    public class GripperClampItems
    {
        public static double ClampSet1Paddle1 = 0.0;
        public static double ClampSet1Paddle2 = 1.0;
        public static double ClampSet2Paddle1 = 2.0;
        public static double ClampSet2Paddle2 = 3.0;
    }
}
