using System;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// A point in 3D space (millimetres). It is a struct, so elements of an array can be changed in
    /// place and two coordinates with the same values are equal (List.IndexOf finds them).
    /// </summary>
    public struct Coord3D
    {
        public double x;
        public double y;
        public double z;
    }
}
