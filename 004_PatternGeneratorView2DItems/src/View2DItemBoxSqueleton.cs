/*
 * Builds a fixed outline ("skeleton") box item for a package: it cannot be selected, moved or
 * collided with, and it always shows its axis. Its image is an outline chosen by the package's
 * label position.
 */
using System.Drawing;
using System.Windows.Forms;



using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.View2DItems
{
    #region View2D_BoxSqueleton

    public class View2DItemBoxSqueleton : View2DItemBox
    {
        /// <summary>
        /// Shows the origin only under the cursor and never shows coordinates. It is on no
        /// collision layer, so it never blocks other items.
        /// </summary>
        public View2DItemBoxSqueleton(
           PalletizationDataSet.PackageRow package,
           double CenterPositionX,
           double CenterPositionY,
           double CenterPositionZ,
           int Orientation)
            : base(package, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation,false)
        {
            this.ShowCoordinates  = View2DItemShowOption.Never;
            this.ShowOrigin = View2DItemShowOption.WhenCursorOnTop;
            this.ShowAxis = View2DItemShowOption.Always;
            this.SelectionEnabled = false;
            this.MoveEnabled = false;
            this.CollisionLayerMask = CollisionLayer.None;


        }

        protected override void InitializeImages()
        {
            ExtendedBitmap item_default_s = BitmapFactory.DefaultBitmap;
            ExtendedBitmap item_image_s = null;
            byte label_position = package.LabelPosition;
            // With labels hidden, position 0 is used instead of the package's label position.
            if (this.DisplayLabels == false)
            {
                label_position = (byte)(0);
            }
         
            item_image_s = BitmapFactory.GetBoxSqueleton( label_position);
           
            // Falls back to the default bitmap when there is no outline image for that label
            // position.
            if (item_image_s == null)
            {
                item_image_s = item_default_s;
            }

            #region assign image to item

            Bitmap = item_image_s;
            #endregion
        }
    }
    #endregion
}
