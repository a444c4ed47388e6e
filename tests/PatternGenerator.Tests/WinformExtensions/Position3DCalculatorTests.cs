/*
 * Chains a Z rotation over part of three unit points, an X rotation and a translation, then checks
 * every coordinate of the result.
 */
using System;
using PatternGenerator.WinformExtensions;
using Xunit;

namespace PatternGenerator.Tests.WinformExtensions
{
    public class Position3DCalculatorTests
    {
        [Fact]
        public void PointsAreTurnedAndMoved()
        {
            Coord3D[] source = { new Coord3D { x = 1 }, new Coord3D { y = 1 }, new Coord3D { z = 1 } };
            // Cloning sizes the target, and the expected values assume the count of 2 leaves the
            // third point as it was.
            Coord3D[] turned = (Coord3D[])source.Clone();
            Coord3D[] points = new Coord3D[3];
            Position3DCalculator.CalculateRotationZ(Math.PI / 2, source, ref turned, 2);
            Position3DCalculator.CalculateRotationX(Math.Cos(Math.PI / 2), Math.Sin(Math.PI / 2), turned, ref source, 3);
            Position3DCalculator.CalculateTranslation(10, 20, 30, source, ref points, 3);

            // (1,0,0) -> (0,1,0) -> (0,0,1); (0,1,0) -> (-1,0,0); (0,0,1) -> (0,-1,0) (not turned about Z).
            double[] expected = { 10, 20, 31, 9, 20, 30, 10, 19, 30 };
            double[] actual = { points[0].x, points[0].y, points[0].z, points[1].x, points[1].y, points[1].z, points[2].x, points[2].y, points[2].z };
            for (int i = 0; i < expected.Length; i++)
            {
                // Nine decimal places absorb rounding, since Math.Cos(Math.PI / 2) is about 6e-17
                // rather than zero.
                Assert.Equal(expected[i], actual[i], 9);
            }
        }
    }
}
