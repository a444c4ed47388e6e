// Stand-in for Meltatia.Drawing.Cuboid (the 3D drawing library is not available): a box drawn through a Camera.
using System.Drawing;

namespace Meltatia.Drawing
{
    /// <summary>
    /// A box of sizes a, b and c along x, y and z with one corner at the origin. pts holds 16
    /// points: the bottom corners at 0..3, a ring at half height at 4..11 (two points on each
    /// vertical face, here on the faces themselves) and the top corners at 12..15. Derived shapes
    /// may move the points but keep the layout.
    /// </summary>
    public class Cuboid
    {
        protected Point3d center;
        protected Point3d[] pts = new Point3d[16];

        public Cuboid(double a, double b, double c)
        {
            center = new Point3d(a / 2, b / 2, c / 2);
            pts[0] = new Point3d(0, 0, 0);
            pts[1] = new Point3d(0, b, 0);
            pts[2] = new Point3d(a, b, 0);
            pts[3] = new Point3d(a, 0, 0);
            pts[4] = new Point3d(0, 0, c / 2);
            pts[5] = new Point3d(0, 0, c / 2);
            pts[6] = new Point3d(0, b, c / 2);
            pts[7] = new Point3d(0, b, c / 2);
            pts[8] = new Point3d(a, b, c / 2);
            pts[9] = new Point3d(a, b, c / 2);
            pts[10] = new Point3d(a, 0, c / 2);
            pts[11] = new Point3d(a, 0, c / 2);
            pts[12] = new Point3d(0, 0, c);
            pts[13] = new Point3d(0, b, c);
            pts[14] = new Point3d(a, b, c);
            pts[15] = new Point3d(a, 0, c);
        }

        /// <summary>
        /// Draws the twelve edges between the bottom and top corners. An edge with an end that
        /// cannot be projected is left out.
        /// </summary>
        public virtual void Draw(Graphics g, Camera cam)
        {
            PointF[] p = cam.GetProjection(pts);
            int[,] edges = { { 0, 1 }, { 1, 2 }, { 2, 3 }, { 3, 0 }, { 12, 13 }, { 13, 14 }, { 14, 15 }, { 15, 12 },
                             { 0, 12 }, { 1, 13 }, { 2, 14 }, { 3, 15 } };
            PointF unprojectable = new PointF(float.MaxValue, float.MaxValue);
            for (int i = 0; i < edges.GetLength(0); i++)
            {
                PointF from = p[edges[i, 0]];
                PointF to = p[edges[i, 1]];
                if (from != unprojectable && to != unprojectable)
                {
                    g.DrawLine(Pens.Black, from, to);
                }
            }
        }
    }
}
