// Stand-in for Meltatia.Drawing.Point3d (the 3D drawing library is not available): a point in 3D space.
namespace Meltatia.Drawing
{
    public class Point3d
    {
        public double x;
        public double y;
        public double z;

        public Point3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
