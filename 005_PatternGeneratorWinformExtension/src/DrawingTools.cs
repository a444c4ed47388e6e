using System;
using System.Drawing;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// Drawing helpers shared by the 2D view and its items.
    /// </summary>
    public static class DrawingTools
    {
        public enum ArrowDirection
        {
            Left,
            Right,
            Top,
            Bottom
        }

        /// <summary>
        /// Fills an arrow whose bounding box has its top-left corner at (left, top). The shaft
        /// (shaftLength long, shaftWidth thick) is centred on the head, which is headWidth wide and
        /// headLength long and points in direction. For Left and Right the box is shaftLength +
        /// headLength wide and headWidth high; for Top and Bottom it is the same box turned. A
        /// shaft of zero size draws the head alone.
        /// </summary>
        public static void DrawArrow(Graphics g, Brush b, ArrowDirection direction, float left, float top,
            float shaftWidth, float shaftLength, float headWidth, float headLength)
        {
            float shaftOffset = (headWidth - shaftWidth) / 2;
            float halfHead = headWidth / 2;
            RectangleF shaft;
            PointF[] head;
            if (direction == ArrowDirection.Right)
            {
                shaft = new RectangleF(left, top + shaftOffset, shaftLength, shaftWidth);
                head = new PointF[] { new PointF(left + shaftLength, top), new PointF(left + shaftLength + headLength, top + halfHead),
                                      new PointF(left + shaftLength, top + headWidth) };
            }
            else if (direction == ArrowDirection.Left)
            {
                shaft = new RectangleF(left + headLength, top + shaftOffset, shaftLength, shaftWidth);
                head = new PointF[] { new PointF(left + headLength, top), new PointF(left, top + halfHead),
                                      new PointF(left + headLength, top + headWidth) };
            }
            else if (direction == ArrowDirection.Top)
            {
                shaft = new RectangleF(left + shaftOffset, top + headLength, shaftWidth, shaftLength);
                head = new PointF[] { new PointF(left, top + headLength), new PointF(left + halfHead, top),
                                      new PointF(left + headWidth, top + headLength) };
            }
            else
            {
                shaft = new RectangleF(left + shaftOffset, top, shaftWidth, shaftLength);
                head = new PointF[] { new PointF(left, top + shaftLength), new PointF(left + halfHead, top + shaftLength + headLength),
                                      new PointF(left + headWidth, top + shaftLength) };
            }
            if (shaftWidth > 0 && shaftLength > 0)
            {
                g.FillRectangle(b, shaft);
            }
            g.FillPolygon(b, head);
        }
    }
}
