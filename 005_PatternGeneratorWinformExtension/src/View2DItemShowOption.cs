using System;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// When an element of a View2DItem (bounds, axis, coordinates, origin) is shown: a bit mask of
    /// item states. WhenNothing applies when no other state bit matched, and Always holds every
    /// bit.
    /// </summary>
    public class View2DItemShowOption
    {
        public const int Never = 0;
        public const int WhenCursorOnTop = 1;
        public const int WhenSelected = 2;
        public const int WhenMoving = 4;
        public const int WhenInCollision = 8;
        public const int WhenNothing = 16;
        public const int Always = WhenCursorOnTop | WhenSelected | WhenMoving | WhenInCollision | WhenNothing;
    }
}
