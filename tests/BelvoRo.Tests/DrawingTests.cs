/*
 * Checks the dithering and quantizing classes on one small generated picture: four solid 20 x 15
 * blocks under a grey ramp in row 0. Each test looks at the output's pixel format, whether every
 * colour is in the palette, and the colour of chosen pixels inside the blocks. Pixels reduces a
 * bitmap to its distinct colours, so palette and channel checks look at each colour once. The
 * Ditherers list drives the theories, and Dither maps each name onto one of the five dithering
 * classes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using BelvoRo.Drawing.Dithering;
using BelvoRo.Drawing.Quantizing;
using Xunit;

namespace BelvoRo.Tests
{
    public class DrawingTests
    {
        /// <summary>A 24bpp BMP read back (libgdiplus gives 0 dpi): four colour blocks and a grey gradient row.</summary>
        private static Bitmap Source()
        {
            // x / 20 picks the block column and 2 * (y / 15) the block row. So (5,5) is red,
            // (25,5) is (0,128,255), (5,20) and (15,25) are yellow, and (30,22) is the dark grey
            // (20,20,20). Row 0 instead runs grey from 0 up to 234 (39 * 6).
            var bmp = new Bitmap(40, 30, PixelFormat.Format24bppRgb);
            var colors = new[] { Color.Red, Color.FromArgb(0, 128, 255), Color.Yellow, Color.FromArgb(20, 20, 20) };
            for (var y = 0; y < bmp.Height; y++)
                for (var x = 0; x < bmp.Width; x++)
                    bmp.SetPixel(x, y, y == 0 ? Color.FromArgb(x * 6, x * 6, x * 6) : colors[x / 20 + 2 * (y / 15)]);
            // The picture is saved and loaded again, so the bitmap under test is decoded from a
            // file.
            var file = System.IO.Path.GetTempFileName();
            using (bmp) bmp.Save(file, ImageFormat.Png);
            return new Bitmap(file);
        }

        /// <summary>
        /// Index i walks the image row by row: x is i % Width and y is i / Width.
        /// </summary>
        private static Color[] Pixels(Bitmap bmp) =>
            Enumerable.Range(0, bmp.Width * bmp.Height).Select(i => bmp.GetPixel(i % bmp.Width, i / bmp.Width)).Distinct().ToArray();

        public static TheoryData<string> Ditherers => new TheoryData<string> { "ordered", "floyd", "sierra", "stucki", "atkinson" };

        private static Bitmap Dither(string name, Bitmap bmp, int colors)
        {
            switch (name)
            {
                case "ordered": return OrderedDithering.Dither(bmp, colors);
                case "floyd": return FloydSteinbergDithering.Dither(bmp, colors);
                case "sierra": return SierraLiteDithering.Dither(bmp, colors);
                case "stucki": return StuckiDithering.Dither(bmp, colors);
                // The default branch takes "atkinson" and any other name.
                default: return AtkinsonDithering.Dither(bmp, colors);
            }
        }

        [Theory, MemberData(nameof(Ditherers))]
        public void DitherTo2ColorsGives1bppBlackAndWhiteAndKeepsTheSource(string name)
        {
            using (var source = Source())
            using (var result = Dither(name, source, 2))
            {
                // Two colours must give a 1-bit indexed image that uses both a light and a dark
                // entry. The dark grey block must come out black.
                Assert.Equal(PixelFormat.Format1bppIndexed, result.PixelFormat);
                var palette = result.Palette.Entries.Select(c => c.ToArgb()).ToArray();
                Assert.All(Pixels(result), c => Assert.Contains(c.ToArgb(), palette));
                Assert.Contains(Pixels(result), c => c.GetBrightness() > 0.5f);
                Assert.Contains(Pixels(result), c => c.GetBrightness() < 0.5f);
                Assert.Equal(Color.Black.ToArgb(), result.GetPixel(30, 22).ToArgb());
                // The source is read, not overwritten.
                Assert.Equal(Color.Red.ToArgb(), source.GetPixel(5, 5).ToArgb());
            }
        }

        [Theory, MemberData(nameof(Ditherers))]
        public void DitherTo16And256ColorsUsesTheirChannelLevels(string name)
        {
            using (var source = Source())
            {
                using (var result = Dither(name, source, 16))
                {
                    // At 16 colours every channel is 0 or 255, and pure red survives unchanged.
                    Assert.All(Pixels(result), c => Assert.All(new[] { c.R, c.G, c.B }, v => Assert.True(v == 0 || v == 255)));
                    Assert.Equal(Color.Red.ToArgb(), result.GetPixel(5, 5).ToArgb());
                }
                using (var result = Dither(name, source, 256))
                {
                    // At 256 colours every channel is a multiple of 51, i.e. one of the six levels
                    // from 0 to 255, and pure yellow survives.
                    Assert.All(Pixels(result), c => Assert.All(new[] { c.R, c.G, c.B }, v => Assert.Equal(0, v % 51)));
                    Assert.Equal(Color.Yellow.ToArgb(), result.GetPixel(5, 20).ToArgb());
                }
                // a 32bpp source gives the same picture
                using (var argb = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb))
                {
                    // Copies the picture pixel by pixel into 32bpp ARGB, so the same dithering
                    // runs on a source of another format.
                    for (var i = 0; i < source.Width * source.Height; i++) argb.SetPixel(i % source.Width, i / source.Width, source.GetPixel(i % source.Width, i / source.Width));
                    using (var result = Dither(name, argb, 16))
                        Assert.Equal(Color.Yellow.ToArgb(), result.GetPixel(15, 25).ToArgb());
                }
                // After three dithering runs the source still has its original colours.
                Assert.Equal(Color.FromArgb(0, 128, 255).ToArgb(), source.GetPixel(25, 5).ToArgb());
            }
        }

        [Fact]
        public void QuantizersGiveIndexedImagesWithinTheirPalette()
        {
            using (var source = Source())
            {
                // Each quantizer is paired with the pixel format it must produce. Octree gives
                // 4bpp for 16 colours, while median cut and Wu give 8bpp.
                foreach (var (result, format) in new[]
                {
                    (OctreeQuantizer.Quantize(source, 16), PixelFormat.Format4bppIndexed),
                    (new MedianCutQuantizer().Quantize(source, 16), PixelFormat.Format8bppIndexed),
                    (new WuQuantizer().GenerateIndexedImage(source, 16), PixelFormat.Format8bppIndexed),
                })
                {
                    // Disposes each result once it has been checked.
                    using (result)
                    {
                        Assert.Equal(format, result.PixelFormat);
                        var palette = result.Palette.Entries.Select(c => c.ToArgb()).ToArray();
                        Assert.All(Pixels(result), c => Assert.Contains(c.ToArgb(), palette));
                        // Every result must keep a clearly red colour for the red block.
                        Assert.Contains(Pixels(result), c => c.R > 200 && c.G < 60 && c.B < 60);
                    }
                }
            }
        }

        [Fact]
        public void WuQuantizedImageHasAtMostTheAskedColors()
        {
            using (var source = Source())
            using (var result = new WuQuantizer().GenerateQuantizedImage(source, 8))
            {
                Assert.Equal(source.Size, result.Size);
                // Wu's quantized image keeps the source size and uses between 2 and 8 distinct
                // colours.
                Assert.InRange(Pixels(result).Length, 2, 8);
            }
        }

        [Fact]
        public void WuSplitsOnTheAxisWithTheBestScore()
        {
            // Ten black, ten (0,255,0) and one (40,255,0) pixels. With two colours, a cut on red
            // would split off only the last pixel, while a cut on green separates black from both
            // greens. Pixel 0 stays exactly black only under the green cut.
            using (var bmp = new Bitmap(21, 1, PixelFormat.Format24bppRgb))
            {
                for (int x = 0; x < 21; x++)
                    bmp.SetPixel(x, 0, x < 10 ? Color.Black : x < 20 ? Color.FromArgb(0, 255, 0) : Color.FromArgb(40, 255, 0));
                using (var result = new WuQuantizer().GenerateQuantizedImage(bmp, 2))
                    Assert.Equal(Color.Black.ToArgb(), result.GetPixel(0, 0).ToArgb());
            }
        }
    }
}
