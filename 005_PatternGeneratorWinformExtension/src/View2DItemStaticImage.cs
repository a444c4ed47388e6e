using System;
using System.Drawing;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// An item drawn as a picture stretched over its rectangle. A picture can be given for each
    /// state (in collision, moving, selected, cursor on top); a state without its own picture shows
    /// Bitmap, and a null Bitmap draws nothing. The pictures are often shared, so the item never
    /// disposes them.
    /// </summary>
    public class View2DItemStaticImage : View2DItem
    {
        public View2DItemStaticImage(double LengthX, double WidthY, double CenterPositionX, double CenterPositionY, double CenterPositionZ, int Orientation)
            : base(LengthX, WidthY, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation)
        {
        }

        public ExtendedBitmap Bitmap { get; set; }
        public ExtendedBitmap InCollisionBitmap { get; set; }
        public ExtendedBitmap IsMovingBitmap { get; set; }
        public ExtendedBitmap SelectedBitmap { get; set; }
        public ExtendedBitmap CursorOnTopBitmap { get; set; }

        /// <summary>
        /// The picture of the first state that applies, in the order collision, moving, selected,
        /// cursor on top; a state counts only if its feature is enabled, as for the show options.
        /// </summary>
        protected ExtendedBitmap GetStateBitmap()
        {
            if (IsInCollision && CollisionLayerMask != 0 && InCollisionBitmap != null)
                return InCollisionBitmap;
            if (IsMoving && MoveEnabled && IsMovingBitmap != null)
                return IsMovingBitmap;
            if (IsSelected && SelectionEnabled && SelectedBitmap != null)
                return SelectedBitmap;
            if (CursorIsOnTop && CursorOnTopBitmap != null)
                return CursorOnTopBitmap;
            return Bitmap;
        }

        /// <summary>
        /// The view has already moved, turned and scaled graphics so that the item covers
        /// (0, 0) to (Length, Width).
        /// </summary>
        public override void PaintWorldOriented(Graphics graphics)
        {
            ExtendedBitmap bitmap = GetStateBitmap();
            if (bitmap != null && bitmap.Bitmap != null)
            {
                graphics.DrawImage(bitmap.Bitmap, 0f, 0f, (float)Length, (float)Width);
            }
        }
    }
}
