/*
 * Runs the "drawing" example command, which reduces an image's colours with the chosen dithering
 * or quantizing method and saves the result. Drawing loads the source bitmap, passes it to Reduce
 * with the method name and colour count, then saves the returned bitmap and prints its size and
 * pixel format. Both bitmaps are disposed when the block ends.
 */
using System;
using System.Drawing;
using BelvoRo.Drawing.Dithering;
using BelvoRo.Drawing.Quantizing;

namespace BelvoRo.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// drawing 入力画像 出力画像 方式 色数
        /// 方式: ordered floyd sierra stucki atkinson octree mediancut wu wu-indexed
        /// </summary>
        private static int Drawing(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: drawing IN OUT ordered|floyd|sierra|stucki|atkinson|octree|mediancut|wu|wu-indexed COLORS");
                return 2;
            }
            // int.Parse throws on a non-numeric count, and nothing here catches it.
            var colors = int.Parse(args[3]);
            using (var source = new Bitmap(args[0]))
            using (var result = Reduce(source, args[2], colors))
            {
                result.Save(args[1]);
                Console.WriteLine($"{args[1]}: {result.Width}x{result.Height} {result.PixelFormat}");
            }
            return 0;
        }

        /// <summary>
        /// The method name must match one of these lowercase strings exactly. The dithering classes
        /// are called statically, while the median-cut and Wu quantizers are created per call. Any
        /// other name throws ArgumentException, which Drawing does not catch.
        /// </summary>
        private static Bitmap Reduce(Bitmap source, string method, int colors)
        {
            switch (method)
            {
                case "ordered": return OrderedDithering.Dither(source, colors);
                case "floyd": return FloydSteinbergDithering.Dither(source, colors);
                case "sierra": return SierraLiteDithering.Dither(source, colors);
                case "stucki": return StuckiDithering.Dither(source, colors);
                case "atkinson": return AtkinsonDithering.Dither(source, colors);
                case "octree": return OctreeQuantizer.Quantize(source, colors);
                case "mediancut": return new MedianCutQuantizer().Quantize(source, colors);
                case "wu": return new WuQuantizer().GenerateQuantizedImage(source, colors);
                // Uses a different Wu method from "wu", so the two names can produce different
                // pixel formats, which the printout shows.
                case "wu-indexed": return new WuQuantizer().GenerateIndexedImage(source, colors);
                default: throw new ArgumentException("unknown method: " + method);
            }
        }
    }
}
