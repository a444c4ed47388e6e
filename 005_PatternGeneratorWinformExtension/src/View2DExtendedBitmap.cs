using System;
using System.Drawing;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// A View2D that draws its context into an ExtendedBitmap instead of a control, for still
    /// images. The bitmap's size is the view port.
    /// </summary>
    public class View2DExtendedBitmap : View2D
    {
        private ExtendedBitmap extendedBitmap = null;

        public void AttachToExtendedBitmap(ExtendedBitmap extendedBitmap)
        {
            this.extendedBitmap = extendedBitmap;
            NbPixelLeftToRight = extendedBitmap.Bitmap.Width;
            NbPixelTopBottom = extendedBitmap.Bitmap.Height;
        }

        /// <summary>
        /// With adjustScaleToFitItems the items fill the bitmap, without border. Attach the bitmap
        /// first, since the fit uses its size.
        /// </summary>
        public void LoadContext(View2DContext view2DContext, bool adjustScaleToFitItems)
        {
            LoadContext(view2DContext, adjustScaleToFitItems, 0);
        }

        /// <summary>
        /// A still image has no cursor or selection rectangle, so the overlay drawn over the items
        /// on a control (status of the item under the cursor, axis, snap points) is left out.
        /// </summary>
        protected override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
        }

        /// <summary>
        /// Draws the context on the bitmap's Graphics, over what the bitmap already holds.
        /// </summary>
        public void UpdateExtendedBitmap()
        {
            if (extendedBitmap != null && context != null)
            {
                if (context.NeedUpdate())
                {
                    context.Update();
                }
                Paint(extendedBitmap.Graphics, 0, _drawFont, _drawBrush);
            }
        }
    }
}
