/*
 * Renders each box layer style of a pattern to a PNG named after the pattern file, then checks
 * which files exist, the image size and where the boxes are drawn. A ViewHost is opened first, for
 * its metric unit and its loaded bitmaps. The pallet layer style gets no image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PatternGenerator.PatternFileManager;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.View2DItems;
using Xunit;

namespace PatternGenerator.Tests.View2DItems
{
    [Collection("WinForms")]
    public class LayerStyleBitmapFactoryTests
    {
        [Fact]
        public void SavesAPngOfEachBoxLayerStyleNextToThePatternFile()
        {
            using (new ViewHost())
            using (var factory = new LayerStyleBitmapFactory())
            {
                // The pattern's first layer style is its pallet; the second holds two boxes of
                // 400 x 300 side by side.
                PatternFileHelper helper = PatternFixture.CreatePattern(PatternFixture.CreateDataSet());
                PatternFixture.AddPlacedLayerStyle(helper);
                // A unique temporary name; the .xml file is never written, and the name only
                // serves as a prefix for the images.
                string pattern = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
                factory.Initialize(helper);
                // Each image is 200 x 150 px.
                factory.SavePatternImages(pattern, 200, 150);

                // The first layer style is the pallet, so no _LS1 image is made.
                Assert.False(File.Exists(pattern + "_LS1.png"));
                try
                {
                    using (var image = new Bitmap(pattern + "_LS2.png"))
                    {
                        Assert.Equal(ImageFormat.Png, image.RawFormat);
                        Assert.Equal(new Size(200, 150), image.Size);
                        // The 800 x 300 boxes fill the width, in a band 75 px high in the middle.
                        Assert.NotEqual(0, image.GetPixel(50, 75).A);
                        Assert.NotEqual(0, image.GetPixel(150, 75).A);
                        Assert.Equal(0, image.GetPixel(50, 20).A);
                        Assert.Equal(0, image.GetPixel(150, 130).A);
                    }
                }
                finally
                {
                    // Runs even when an assert fails, so no image is left in the temporary folder.
                    File.Delete(pattern + "_LS2.png");
                }
            }
        }
    }
}
