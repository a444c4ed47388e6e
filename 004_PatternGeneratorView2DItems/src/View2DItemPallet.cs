/*
 * Package view items: an abstract base sized from a package row's LengthX and WidthY, with pallet
 * and slip sheet types that each pick their bitmap. The base constructor calls the abstract
 * InitializeImages, which therefore runs before the derived constructor body. As a result, the
 * pallet's selection, move and collision settings are applied after its image is set.
 */
using System.Drawing;
using PatternGenerator.WinformExtensions;
using PatternGenerator.PatternFileManager;
using System.Windows.Forms;

namespace PatternGenerator.View2DItems
{
    public abstract class View2DItemPackage : View2DItemStaticImage
    {
        protected PalletizationDataSet.PackageRow package = null;

        /// <summary>
        /// The package row is read for its size before anything else, so a null row throws here.
        /// </summary>
        public View2DItemPackage(
            PalletizationDataSet.PackageRow package,
            double CenterPositionX, double CenterPositionY, double CenterPositionZ,
            int Orientation) :
            base(package.LengthX, package.WidthY, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation)
        {
            this.package = package;

            InitializeImages();
        }

        /// <summary>
        /// Only replaces the stored row; size and bitmap stay as the constructor set them.
        /// </summary>
        public void SetPackage(PalletizationDataSet.PackageRow package)
        {
            this.package = package;
        }

        public override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            base.PaintScreenOriented(graphics, OrientationOnScreen, drawFont, drawBrush);
        }

        protected abstract void InitializeImages();
    }
    public class View2DItemPallet : View2DItemPackage
    {
        public View2DItemPallet(
            PalletizationDataSet.PackageRow package,
            double CenterPositionX, double CenterPositionY, double CenterPositionZ,
            int Orientation) :
            base(package,
                CenterPositionX, CenterPositionY, CenterPositionZ,
                Orientation)
        {
            // Pallets cannot be picked or dragged and take no part in collisions.
            SelectionEnabled = false;
            MoveEnabled = false;

            CollisionLayerMask = CollisionLayer.None;
        }

        protected override void InitializeImages()
        {
            // The factory's pallet bitmap is used when present, otherwise the default bitmap.
            var defaultBitmap = BitmapFactory.DefaultBitmap;
            var newBitmap = defaultBitmap;
            
            newBitmap = BitmapFactory.TransparentPallet;

            if (newBitmap == null)
                newBitmap = defaultBitmap;

            Bitmap = newBitmap;
        }

    }

    public class View2DItemSlipSheet : View2DItemPackage
    {
        public View2DItemSlipSheet(
            PalletizationDataSet.PackageRow package,
            double CenterPositionX, double CenterPositionY, double CenterPositionZ,
            int Orientation) :
            base(package,
                CenterPositionX, CenterPositionY, CenterPositionZ,
                Orientation)
        {
        }

        protected override void InitializeImages()
        {
            var defaultBitmap = BitmapFactory.DefaultBitmap;
            var newBitmap = defaultBitmap;

            // Same fallback as the pallet: the default bitmap is used when no slip sheet bitmap
            // exists.
            newBitmap = BitmapFactory.SlipSheet;

            if (newBitmap == null)
                newBitmap = defaultBitmap;

            Bitmap = newBitmap;
        }
    }
}
