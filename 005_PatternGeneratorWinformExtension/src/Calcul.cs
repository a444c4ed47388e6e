using System;
using System.Collections.Generic;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// Plane geometry on rectangles given by their center and their extents along X and Y
    /// (lx, ly), in millimetres. Angles are in degrees, counter-clockwise positive.
    ///
    /// Two rectangles intersect when each one reaches into the other by more than the given
    /// precision along both axes: the depth along X is (lx1 + lx2) / 2 - |x1 - x2|. Rectangles that
    /// only touch, or overlap by no more than the precision, do not intersect; a rectangle inside
    /// another one intersects it unless it lies within the precision of an edge.
    ///
    /// Overlap allowances (top, bottom, sides) let a package reach into its neighbour: before the
    /// test, the extent along the package length is reduced by twice the top or the bottom
    /// allowance, whichever end faces the other rectangle, and the extent across it by twice the
    /// sides allowance. At orientation 0 the top end is at +X, at 90 it is at +Y, at 180 at -X and
    /// at 270 at -Y. A rectangle given by plain coordinates has orientation 0.
    /// </summary>
    public static class Calcul
    {
        /// <summary>
        /// Tolerance of the floating-point comparisons of positions, as in RectangularPositionComparer.
        /// </summary>
        private const double CoordinateTolerance = 5e-7;

        /// <summary>
        /// 0 if a and b differ by no more than precision, otherwise -1 if a is smaller and 1 if a
        /// is greater.
        /// </summary>
        public static int CompareDouble(double a, double b, double precision)
        {
            if (Math.Abs(a - b) <= precision)
            {
                return 0;
            }
            return (a < b) ? -1 : 1;
        }

        #region Surrounding rectangle
        /// <summary>
        /// Writes into result the smallest rectangle at orientation 0 that holds every rectangle of
        /// the list: center, length = extent along X, width = extent along Y. An empty list leaves
        /// result unchanged.
        /// </summary>
        public static void FindRectangularSurroundingItems(IEnumerable<Rectangular> listOfRectangulars, Rectangular result)
        {
            double centerX = result.centerX;
            double centerY = result.centerY;
            double lengthX = result.lx;
            double lengthY = result.ly;
            if (FindBounds(listOfRectangulars, ref centerX, ref centerY, ref lengthX, ref lengthY))
            {
                result.centerX = centerX;
                result.centerY = centerY;
                result.length = lengthX;
                result.width = lengthY;
                result.orientation = 0;
                result.UpdateLXLY();
            }
        }

        /// <summary>
        /// The center and the extents along X and Y of the smallest rectangle that holds every
        /// rectangle of the list. An empty list leaves the values unchanged.
        /// </summary>
        public static void FindRectangularSurroundingItems(IEnumerable<Rectangular> listOfRectangulars, ref double centerX, ref double centerY, ref double lengthX, ref double lengthY)
        {
            FindBounds(listOfRectangulars, ref centerX, ref centerY, ref lengthX, ref lengthY);
        }

        private static bool FindBounds(IEnumerable<Rectangular> listOfRectangulars, ref double centerX, ref double centerY, ref double lengthX, ref double lengthY)
        {
            double minX = double.MaxValue, minY = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue;
            bool found = false;
            foreach (Rectangular r in listOfRectangulars)
            {
                minX = Math.Min(minX, r.centerX - r.lx / 2.0);
                maxX = Math.Max(maxX, r.centerX + r.lx / 2.0);
                minY = Math.Min(minY, r.centerY - r.ly / 2.0);
                maxY = Math.Max(maxY, r.centerY + r.ly / 2.0);
                found = true;
            }
            if (found)
            {
                centerX = (minX + maxX) / 2.0;
                centerY = (minY + maxY) / 2.0;
                lengthX = maxX - minX;
                lengthY = maxY - minY;
            }
            return found;
        }
        #endregion

        #region Rotation and rounding
        /// <summary>
        /// Turns the point (x, y) about (centerX, centerY) by angleInDegree, counter-clockwise
        /// positive. Right angles are turned exactly.
        /// </summary>
        public static void RotateAround(ref double x, ref double y, double centerX, double centerY, int angleInDegree)
        {
            double dx = x - centerX;
            double dy = y - centerY;
            int angle = ((angleInDegree % 360) + 360) % 360;
            if (angle == 90)
            {
                x = centerX - dy;
                y = centerY + dx;
            }
            else if (angle == 180)
            {
                x = centerX - dx;
                y = centerY - dy;
            }
            else if (angle == 270)
            {
                x = centerX + dy;
                y = centerY - dx;
            }
            else if (angle != 0)
            {
                double radian = angle * Math.PI / 180.0;
                x = centerX + dx * Math.Cos(radian) - dy * Math.Sin(radian);
                y = centerY + dx * Math.Sin(radian) + dy * Math.Cos(radian);
            }
        }

        /// <summary>
        /// Turns the rectangle's center about (centerX, centerY) and adds the angle to its
        /// orientation, kept in 0..359. lx and ly are not refreshed: call UpdateLXLY afterwards.
        /// </summary>
        public static void RotateAround(Rectangular rectangular, double centerX, double centerY, int angleInDegree)
        {
            RotateAround(ref rectangular.centerX, ref rectangular.centerY, centerX, centerY, angleInDegree);
            rectangular.orientation = (((rectangular.orientation + angleInDegree) % 360) + 360) % 360;
        }

        /// <summary>
        /// Rounds a position to the step of the current unit (Precision.GetCurrentPositionPrecision).
        /// </summary>
        public static void UpdatePositionValuePrecision(ref double x, ref double y)
        {
            double step = Precision.GetCurrentPositionPrecision();
            x = Precision.Round(Math.Round(x / step) * step, Precision.GetPrecisionDigits());
            y = Precision.Round(Math.Round(y / step) * step, Precision.GetPrecisionDigits());
        }
        #endregion

        #region Overlaps
        /// <summary>
        /// Reduces the extents of the first rectangle (lx1, ly1) by the overlap allowances, on the
        /// end that faces the second rectangle, as View2DItem.GetOverlapseCoordinate does for an
        /// item. The positions and the second rectangle are left as they are. Nothing changes when
        /// all three allowances are 0.
        /// </summary>
        public static void GetOverlapseCoordinate(ref double x1, ref double y1, ref double lx1, ref double ly1,
            ref double x2, ref double y2, ref double lx2, ref double ly2,
            double orientation1, double orientation2, double topOverlap, double bottomOverlap, double sidesOverlap)
        {
            ApplyOverlaps(x1, y1, ref lx1, ref ly1, orientation1, x2, y2, topOverlap, bottomOverlap, sidesOverlap);
        }

        private static void ApplyOverlaps(double x, double y, ref double lx, ref double ly, double orientation,
            double otherX, double otherY, double topOverlap, double bottomOverlap, double sidesOverlap)
        {
            if (topOverlap == 0 && bottomOverlap == 0 && sidesOverlap == 0)
            {
                return;
            }
            if (orientation == 0 || orientation == 180)
            {
                // The other rectangle lies toward -X when x > otherX; at 0 that is the bottom end.
                bool facingBottom = (x > otherX) == (orientation == 0);
                ly -= sidesOverlap * 2;
                lx -= (facingBottom ? bottomOverlap : topOverlap) * 2;
            }
            else if (orientation == 90 || orientation == 270)
            {
                bool facingBottom = (y > otherY) == (orientation == 90);
                lx -= sidesOverlap * 2;
                ly -= (facingBottom ? bottomOverlap : topOverlap) * 2;
            }
        }
        #endregion

        #region Intersection
        public static bool Intersect2D(double x1, double y1, double lx1, double ly1, double x2, double y2, double lx2, double ly2, double precision)
        {
            return Intersect2D(x1, y1, lx1, ly1, x2, y2, lx2, ly2, precision, 0, 0, 0, 0, 0, 0);
        }

        public static bool Intersect2D(double x1, double y1, double lx1, double ly1, double x2, double y2, double lx2, double ly2, double precision,
            double topOverlap1, double bottomOverlap1, double sidesOverlap1, double topOverlap2, double bottomOverlap2, double sidesOverlap2)
        {
            double overlapX = 0, overlapY = 0;
            return Intersect2D(x1, y1, lx1, ly1, x2, y2, lx2, ly2, ref overlapX, ref overlapY, precision,
                topOverlap1, bottomOverlap1, sidesOverlap1, topOverlap2, bottomOverlap2, sidesOverlap2);
        }

        /// <summary>
        /// overlapX and overlapY receive the size of the area common to both rectangles, after the
        /// overlap allowances (0 along an axis where they do not meet).
        /// </summary>
        public static bool Intersect2D(double x1, double y1, double lx1, double ly1, double x2, double y2, double lx2, double ly2,
            ref double overlapX, ref double overlapY, double precision,
            double topOverlap1, double bottomOverlap1, double sidesOverlap1, double topOverlap2, double bottomOverlap2, double sidesOverlap2)
        {
            double left = 0, bottom = 0;
            return Intersect(x1, y1, lx1, ly1, 0, x2, y2, lx2, ly2, 0, precision,
                topOverlap1, bottomOverlap1, sidesOverlap1, topOverlap2, bottomOverlap2, sidesOverlap2,
                out overlapX, out overlapY, out left, out bottom);
        }

        public static bool Intersect2D(Rectangular rectangular, double x, double y, double lx, double ly, double precision)
        {
            return Intersect2D(rectangular, x, y, lx, ly, precision, 0, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// The overlap allowances are those of the rectangle given by coordinates.
        /// </summary>
        public static bool Intersect2D(Rectangular rectangular, double x, double y, double lx, double ly, double precision,
            double topOverlap, double bottomOverlap, double sidesOverlap)
        {
            return Intersect2D(rectangular, x, y, lx, ly, precision, 0, 0, 0, topOverlap, bottomOverlap, sidesOverlap);
        }

        /// <summary>
        /// The first allowances are those of rectangular, the second those of the rectangle given
        /// by coordinates.
        /// </summary>
        public static bool Intersect2D(Rectangular rectangular, double x, double y, double lx, double ly, double precision,
            double topOverlap1, double bottomOverlap1, double sidesOverlap1, double topOverlap2, double bottomOverlap2, double sidesOverlap2)
        {
            double overlapX, overlapY, left, bottom;
            return Intersect(rectangular.centerX, rectangular.centerY, rectangular.lx, rectangular.ly, rectangular.orientation,
                x, y, lx, ly, 0, precision,
                topOverlap1, bottomOverlap1, sidesOverlap1, topOverlap2, bottomOverlap2, sidesOverlap2,
                out overlapX, out overlapY, out left, out bottom);
        }

        public static bool Intersect2D(Rectangular rectangular1, Rectangular rectangular2, double precision,
            double topOverlap1, double bottomOverlap1, double sidesOverlap1, double topOverlap2, double bottomOverlap2, double sidesOverlap2)
        {
            double overlapX, overlapY, left, bottom;
            return Intersect(rectangular1.centerX, rectangular1.centerY, rectangular1.lx, rectangular1.ly, rectangular1.orientation,
                rectangular2.centerX, rectangular2.centerY, rectangular2.lx, rectangular2.ly, rectangular2.orientation, precision,
                topOverlap1, bottomOverlap1, sidesOverlap1, topOverlap2, bottomOverlap2, sidesOverlap2,
                out overlapX, out overlapY, out left, out bottom);
        }

        public static bool Intersect2D(this Rectangular rectangular1, Rectangular rectangular2, double precision)
        {
            return Intersect2D(rectangular1, rectangular2, precision, 0, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// firstX and firstY receive the corner of the common area with the smallest coordinates,
        /// or 0 when the rectangles do not intersect.
        /// </summary>
        public static bool Intersect2D(this Rectangular rectangular1, Rectangular rectangular2, out double firstX, out double firstY, double precision)
        {
            double overlapX, overlapY;
            bool intersect = Intersect(rectangular1.centerX, rectangular1.centerY, rectangular1.lx, rectangular1.ly, rectangular1.orientation,
                rectangular2.centerX, rectangular2.centerY, rectangular2.lx, rectangular2.ly, rectangular2.orientation, precision,
                0, 0, 0, 0, 0, 0, out overlapX, out overlapY, out firstX, out firstY);
            if (!intersect)
            {
                firstX = 0;
                firstY = 0;
            }
            return intersect;
        }

        private static bool Intersect(double x1, double y1, double lx1, double ly1, double orientation1,
            double x2, double y2, double lx2, double ly2, double orientation2, double precision,
            double topOverlap1, double bottomOverlap1, double sidesOverlap1, double topOverlap2, double bottomOverlap2, double sidesOverlap2,
            out double overlapX, out double overlapY, out double left, out double bottom)
        {
            ApplyOverlaps(x1, y1, ref lx1, ref ly1, orientation1, x2, y2, topOverlap1, bottomOverlap1, sidesOverlap1);
            ApplyOverlaps(x2, y2, ref lx2, ref ly2, orientation2, x1, y1, topOverlap2, bottomOverlap2, sidesOverlap2);

            left = Math.Max(x1 - lx1 / 2.0, x2 - lx2 / 2.0);
            bottom = Math.Max(y1 - ly1 / 2.0, y2 - ly2 / 2.0);
            overlapX = Math.Max(0.0, Math.Min(x1 + lx1 / 2.0, x2 + lx2 / 2.0) - left);
            overlapY = Math.Max(0.0, Math.Min(y1 + ly1 / 2.0, y2 + ly2 / 2.0) - bottom);

            double depthX = (lx1 + lx2) / 2.0 - Math.Abs(x1 - x2);
            double depthY = (ly1 + ly2) / 2.0 - Math.Abs(y1 - y2);
            return depthX > precision && depthY > precision;
        }
        #endregion

        #region Containment and matching
        /// <summary>
        /// True when inner lies inside outer, edges included. With withPrecisionTolerance, inner
        /// may also pass the edges of outer by up to the current intersect precision
        /// (Precision.GetCurrentIntersectPrecision).
        /// </summary>
        public static bool RectangularIsInside(this Rectangular inner, Rectangular outer, bool withPrecisionTolerance)
        {
            double tolerance = CoordinateTolerance + (withPrecisionTolerance ? Precision.GetCurrentIntersectPrecision() : 0);
            return (inner.centerX - inner.lx / 2.0 >= outer.centerX - outer.lx / 2.0 - tolerance)
                && (inner.centerX + inner.lx / 2.0 <= outer.centerX + outer.lx / 2.0 + tolerance)
                && (inner.centerY - inner.ly / 2.0 >= outer.centerY - outer.ly / 2.0 - tolerance)
                && (inner.centerY + inner.ly / 2.0 <= outer.centerY + outer.ly / 2.0 + tolerance);
        }

        /// <summary>
        /// True when both rectangles cover the same area: centers and extents equal within
        /// tolerance. With considerOrientation the orientations must be equal as well (0 and 180
        /// cover the same area but differ).
        /// </summary>
        public static bool RectangularIsMatching(Rectangular rectangular1, Rectangular rectangular2, bool considerOrientation, double tolerance)
        {
            if (considerOrientation && (((rectangular1.orientation % 360) + 360) % 360 != ((rectangular2.orientation % 360) + 360) % 360))
            {
                return false;
            }
            return CompareDouble(rectangular1.centerX, rectangular2.centerX, tolerance) == 0
                && CompareDouble(rectangular1.centerY, rectangular2.centerY, tolerance) == 0
                && CompareDouble(rectangular1.lx, rectangular2.lx, tolerance) == 0
                && CompareDouble(rectangular1.ly, rectangular2.ly, tolerance) == 0;
        }
        #endregion
    }
}
