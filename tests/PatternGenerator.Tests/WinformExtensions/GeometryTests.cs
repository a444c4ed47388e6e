/*
 * Checks the rectangle geometry that pattern validation uses. It covers how precision and overlap
 * allowances decide box collision, containment with oriented extents and tolerance, rotation about
 * a point, the rectangle surrounding several items, and matching. Each case builds rectangles or
 * raw coordinates and compares the results with hand-worked numbers.
 */
using System.Collections.Generic;
using PatternGenerator.WinformExtensions;
using Xunit;

namespace PatternGenerator.Tests.WinformExtensions
{
    /// <summary>
    /// The rectangle geometry that the pattern validation rests on, called as the validation
    /// calls it (precision 1 mm).
    /// </summary>
    public class GeometryTests
    {
        /// <summary>
        /// Overlaps up to this many millimetres do not count as an intersection.
        /// </summary>
        const double precision = 1;

        /// <summary>Two 400 x 300 boxes at orientation 0, the second one to the right, as PatternFileHelper checks them.</summary>
        static bool BoxesCollide(double secondX, double top, double bottom, double sides)
        {
            double x1 = 0, y1 = 0, lx1 = 400, ly1 = 300, x2 = secondX, y2 = 0, lx2 = 400, ly2 = 300;
            // The allowances adjust the coordinates in place, through ref, before the intersection
            // test runs.
            Calcul.GetOverlapseCoordinate(ref x1, ref y1, ref lx1, ref ly1, ref x2, ref y2, ref lx2, ref ly2, 0, 0, top, bottom, sides);
            return Calcul.Intersect2D(x1, y1, lx1, ly1, x2, y2, lx2, ly2, precision, 0, 0, 0, 0, 0, 0);
        }

        [Fact]
        public void BoxesIntersectOnlyBeyondThePrecisionAndTheOverlapAllowanceOfTheFacingEnd()
        {
            // At 400 the boxes only touch; at 399.5 they overlap by 0.5, under the 1 mm precision;
            // at 385 they overlap by 15.
            Assert.False(BoxesCollide(400, 0, 0, 0));
            Assert.False(BoxesCollide(399.5, 0, 0, 0));
            Assert.True(BoxesCollide(385, 0, 0, 0));
            // The first box faces the second with its top end (+X): 10 of top allowance leaves
            // 5 mm, 20 clears it; the bottom allowance is on the far end.
            Assert.True(BoxesCollide(385, 10, 0, 0));
            // The 15 mm overlap is under the 20 mm top allowance.
            Assert.False(BoxesCollide(385, 20, 0, 0));
            // The bottom allowance sits on the far end, so it leaves the 15 mm overlap in place.
            Assert.True(BoxesCollide(385, 0, 20, 0));

            Rectangular box = new Rectangular(400, 300, 0, 0, 0, 0);
            // Turned 90 at x 340, this box spans x 190..490 and y -200..200. The first box spans x
            // -200..200 and y -150..150, so the overlap is 10 by 300.
            Rectangular turned = new Rectangular(400, 300, 340, 0, 0, 90);
            double overlapX = 0, overlapY = 0;
            Assert.True(box.Intersect2D(turned, ref overlapX, ref overlapY, precision));
            Assert.Equal(new[] { 10.0, 300 }, new[] { overlapX, overlapY });
            // A 1 x 1 point at (100, 0) lies inside the box.
            Assert.True(Calcul.Intersect2D(box, 100, 0, 1, 1, precision));
        }

        [Fact]
        public void ContainmentUsesTheOrientedExtentsAndTheToleranceOnlyWhenAsked()
        {
            Rectangular pallet = new Rectangular(1200, 800, 600, 400, 0, 0);
            Rectangular box = new Rectangular(400, 300, 200, 150, 0, 0);
            // The box spans 0..400 by 0..300, inside the 0..1200 by 0..800 pallet.
            Assert.True(box.RectangularIsInside(pallet, false));

            box.orientation = 90;
            // The extents swap to 300 by 400, so centred at (200, 150) the box spans y -50..350
            // and sticks out below 0.
            box.UpdateLXLY();
            Assert.False(box.RectangularIsInside(pallet, false));

            // Centred at y 199.5 it spans -0.5..399.5; the 0.5 mm excess passes only when the
            // tolerance is asked for.
            box.centerY = 199.5;
            Assert.False(Calcul.RectangularIsInside(box, pallet, false));
            Assert.True(Calcul.RectangularIsInside(box, pallet, true));
        }

        [Fact]
        public void RotationTurnsCenterAndOrientationAboutThePoint()
        {
            Rectangular box = new Rectangular(400, 300, 300, 100, 0, 0);
            // The centre's offset (200, 0) from (100, 100) turns 270 to (0, -200), giving (100,
            // -100). The orientation becomes 270 and the extents swap to 300 by 400.
            Calcul.RotateAround(box, 100, 100, 270);
            box.UpdateLXLY();
            Assert.Equal(new[] { 100.0, -100, 270, 300, 400 }, new[] { box.centerX, box.centerY, box.orientation, box.lx, box.ly });

            Rectangular bounds = new Rectangular();
            // The boxes span x -50..250, y -300..100 and x -150..-50, y 100..200. Their union is
            // 400 by 500, centred at (50, -50).
            Calcul.FindRectangularSurroundingItems(new List<Rectangular> { box, new Rectangular(100, 100, -100, 150, 0, 0) }, bounds);
            Assert.Equal(new[] { 50.0, -50, 400, 500 }, new[] { bounds.centerX, bounds.centerY, bounds.lx, bounds.ly });

            // With the flag false, a 90° rectangle 0.5 mm off matches the 270° box within 1 mm.
            // With it true, even the exactly placed 90° rectangle no longer matches.
            Assert.True(Calcul.RectangularIsMatching(new Rectangular(400, 300, 100.5, -100, 0, 90), box, false, 1));
            Assert.False(Calcul.RectangularIsMatching(new Rectangular(400, 300, 100, -100, 0, 90), box, true, 1));
        }
    }
}
