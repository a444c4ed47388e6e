// Stand-in for WPF's System.Windows.Media.Media3D.Point3D (PresentationCore is not on Mono): a mutable X/Y/Z value.
namespace System.Windows.Media.Media3D
{
    /// <summary>
    /// A point in 3D space. It is a struct with settable coordinates, so a field of this type can
    /// be changed in place (for example location.X = 10), and its default value is (0, 0, 0).
    /// </summary>
    public struct Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public override string ToString()
        {
            return X + "," + Y + "," + Z;
        }
    }
}
