using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using PatternGenerator.View2DItems;
using PatternGenerator.WinformExtensions;
using Xunit;

namespace PatternGenerator.Tests.View2DItems
{
    [Collection("WinForms")]
    public class BitmapFactoryTests
    {
        [Fact]
        public void WithoutImageFilesEveryPictureFallsBackOnTheDefaultBitmap()
        {
            // No Images folder: each picture falls back on the default bitmap, except the two
            // station help pictures, which have no fallback.
            BitmapFactory.Initialize(new Bitmap(16, 16, PixelFormat.Format32bppArgb), "en");

            FieldInfo[] fields = typeof(BitmapFactory).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            Assert.Empty(fields.Where(f => f.FieldType == typeof(ExtendedBitmap) && ((ExtendedBitmap)f.GetValue(null))?.Bitmap == null).Select(f => f.Name));
            Assert.Equal(new[] { "InfeedStationHelp", "BuildStationHelp" },
                fields.Where(f => f.FieldType == typeof(Image) && f.GetValue(null) == null).Select(f => f.Name));
            Assert.Equal(16, BitmapFactory.GetBox(5).Bitmap.Width);
        }

        [Fact]
        public void TransparentAndPlainBoxesAreCachedApart()
        {
            BitmapFactory.Initialize(new Bitmap(16, 16, PixelFormat.Format32bppArgb), "en");

            // The sequencing view asks for the transparent box, the design view for the plain one.
            ExtendedBitmap transparent = BitmapFactory.GetTransparentBox(0, 240);
            ExtendedBitmap plain = BitmapFactory.GetBox(0);
            Assert.NotSame(transparent, plain);
            Assert.Equal(240, transparent.Bitmap.GetPixel(8, 8).A);
            Assert.NotEqual(240, plain.Bitmap.GetPixel(8, 8).A);
        }
    }
}
