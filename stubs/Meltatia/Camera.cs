// Stand-in for Meltatia.Drawing.Camera (the 3D drawing library is not available): a small perspective projection.
using System.Drawing;

namespace Meltatia.Drawing
{
    /// <summary>
    /// A pinhole camera at Location looking along +Z. A point at depth d in front of it (d = its z
    /// minus the camera's z) lands on the screen at ScreenCenter + FocalLength * (x, -y) / d, so
    /// screen Y grows downward. A point at or behind the camera cannot be projected and comes back
    /// as (float.MaxValue, float.MaxValue).
    /// </summary>
    public class Camera
    {
        public Point3d Location = new Point3d(0, 0, -1000);
        public double FocalLength = 1000;
        public PointF ScreenCenter = new PointF(0, 0);

        public PointF[] GetProjection(Point3d[] points)
        {
            PointF[] projections = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                Point3d p = points[i];
                double depth = (p == null) ? 0 : p.z - Location.z;
                if (depth <= 0)
                {
                    projections[i] = new PointF(float.MaxValue, float.MaxValue);
                    continue;
                }
                double factor = FocalLength / depth;
                projections[i] = new PointF(
                    (float)(ScreenCenter.X + (p.x - Location.x) * factor),
                    (float)(ScreenCenter.Y - (p.y - Location.y) * factor));
            }
            return projections;
        }
    }
}
