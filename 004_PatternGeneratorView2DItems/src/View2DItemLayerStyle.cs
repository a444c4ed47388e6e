/*
 * Shows a layer style as a static image whose bitmap is fetched again from a
 * LayerStyleBitmapFactory on each world-oriented paint, so changes to the style appear on the next
 * repaint.
 */
using PatternGenerator.WinformExtensions;
using PatternGenerator.PatternFileManager;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Drawing;
using System.Windows.Forms;

namespace PatternGenerator.View2DItems
{
    public class View2DItemLayerStyle : View2DItemStaticImage
    {
        LayerStyle layerStyle;
        LayerStyleBitmapFactory layerStyleBitmapFactory;

        /// <summary>
        /// Starts at 10 by 10; the style is kept for bitmap lookups.
        /// </summary>
        public View2DItemLayerStyle(LayerStyle layerStyle, 
            double CenterPositionX, double CenterPositionY, double CenterPositionZ,
            int Orientation) :
            base(10.0, 10.0, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation)
        {
            this.layerStyle = layerStyle;
        }

        public void SetLayerStylesImageFactory(LayerStyleBitmapFactory layerStyleBitmapFactory)
        {
            this.layerStyleBitmapFactory = layerStyleBitmapFactory;
        }

        public override void PaintWorldOriented(Graphics graphics)
        {
            // Ensure this bitmap is the right thing to keep up to date
            if (layerStyleBitmapFactory != null && layerStyle != null) 
            {
                // The bitmap might have changed
                Bitmap = layerStyleBitmapFactory.GetBitmap(layerStyle);                
            }

            base.PaintWorldOriented(graphics);
        }
    }
}
