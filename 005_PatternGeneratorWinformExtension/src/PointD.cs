using System;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// A point in the (X, Y) plan with double precision. The default value is (0, 0).
    /// </summary>
    public struct PointD
    {
        public double X;
        public double Y;

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
