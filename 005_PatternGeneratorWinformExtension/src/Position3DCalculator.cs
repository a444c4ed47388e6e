/*
 * Applies rigid transforms to arrays of Coord3D points: a translation, and rotations about the X,
 * Y and Z axes using the standard right-handed rotation matrices. Each method reads the first
 * iNbCoord entries of source and writes the results to the same indexes of destination, so
 * iNbCoord must not exceed either array's length, and zero leaves destination untouched. Each
 * rotation has two overloads, one taking an angle in radians and one taking its precomputed cosine
 * and sine, which lets a caller reuse the trig values across many calls.
 */
using System;

namespace PatternGenerator.WinformExtensions
{
    public class Position3DCalculator
    {
        public static void CalculateTranslation(
            double tx,
            double ty,
            double tz,
            Coord3D[] source,
            ref Coord3D[] destination,
            int iNbCoord)
        {
            for (int i = 0; i < iNbCoord; i++)
            {
                destination[i].x = source[i].x + tx;
                destination[i].y = source[i].y + ty;
                destination[i].z = source[i].z + tz;
            }
        }

        public static void CalculateRotationX(
            double angleInRadian,
            Coord3D[] source,
            ref Coord3D[] destination,
            int iNbCoord)
        {
            double angleCos = Math.Cos(angleInRadian);
            double angleSin = Math.Sin(angleInRadian);
            for (int i = 0; i < iNbCoord; i++)
            {
                // The old y is kept in a local because destination y is written before z is
                // computed, which lets source and destination be the same array. With angle π/2,
                // (x, 0, 1) becomes (x, -1, 0).
                double y = source[i].y;
                destination[i].x = source[i].x;
                destination[i].y = angleCos * y - angleSin * source[i].z;
                destination[i].z = angleSin * y + angleCos * source[i].z;
            }
        }

        public static void CalculateRotationY(
            double angleInRadian,
            Coord3D[] source,
            ref Coord3D[] destination,
            int iNbCoord)
        {
            double angleCos = Math.Cos(angleInRadian);
            double angleSin = Math.Sin(angleInRadian);
            for (int i = 0; i < iNbCoord; i++)
            {
                // Same in-place reasoning with x saved; with angle π/2, (1, y, 0) becomes (0, y,
                // -1).
                double x = source[i].x;
                destination[i].x = angleCos * x + angleSin * source[i].z;
                destination[i].y = source[i].y;
                destination[i].z = -angleSin * x + angleCos * source[i].z;
            }
        }

        public static void CalculateRotationZ(
            double angleInRadian,
            Coord3D[] source,
            ref Coord3D[] destination,
            int iNbCoord)
        {
            double angleCos = Math.Cos(angleInRadian);
            double angleSin = Math.Sin(angleInRadian);
            for (int i = 0; i < iNbCoord; i++)
            {
                // With angle π/2, (1, 0, z) becomes (0, 1, z): a counter-clockwise turn seen from
                // positive Z.
                double x = source[i].x;
                destination[i].x = angleCos * x - angleSin * source[i].y;
                destination[i].y = angleSin * x + angleCos * source[i].y;
                destination[i].z = source[i].z;
            }
        }

        /// <summary>
        /// Expects angleCos and angleSin from the same angle; the formulas do not check this, and
        /// unrelated values scale or skew the points instead of rotating them.
        /// </summary>
        public static void CalculateRotationX(
            double angleCos,
            double angleSin,
            Coord3D[] source,
            ref Coord3D[] destination,
            int iNbCoord)
        {
            for (int i = 0; i < iNbCoord; i++)
            {
                double y = source[i].y;
                destination[i].x = source[i].x;
                destination[i].y = angleCos * y - angleSin * source[i].z;
                destination[i].z = angleSin * y + angleCos * source[i].z;
            }
        }

        public static void CalculateRotationY(
            double angleCos,
            double angleSin,
            Coord3D[] source,
            ref Coord3D[] destination,
            int iNbCoord)
        {
            for (int i = 0; i < iNbCoord; i++)
            {
                double x = source[i].x;
                destination[i].x = angleCos * x + angleSin * source[i].z;
                destination[i].y = source[i].y;
                destination[i].z = -angleSin * x + angleCos * source[i].z;
            }
        }

        public static void CalculateRotationZ(
            double angleCos,
            double angleSin,
            Coord3D[] source,
            ref Coord3D[] destination,
            int iNbCoord)
        {
            for (int i = 0; i < iNbCoord; i++)
            {
                double x = source[i].x;
                destination[i].x = angleCos * x - angleSin * source[i].y;
                destination[i].y = angleSin * x + angleCos * source[i].y;
                destination[i].z = source[i].z;
            }
        }
    }
}
