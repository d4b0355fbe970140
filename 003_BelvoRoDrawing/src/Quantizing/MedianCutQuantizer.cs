/*
 * Reduces a 24bpp RGB bitmap to an 8bpp indexed bitmap with at most 256 colors by median cut.
 * Pixels are copied out of the locked bitmap and counted per 5-6-5 packed color. Buckets of these
 * counts are split repeatedly at the pixel-weighted median of their widest channel until the
 * requested count is reached. Each non-empty bucket's weighted average becomes a palette entry,
 * with near-whites snapped to pure white. Each pixel then gets the index of the nearest palette
 * color under a weighted distance, memoised per packed color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace BelvoRo.Drawing.Quantizing
{
    public class MedianCutQuantizer
    {
        public Bitmap Quantize(Bitmap source, int colorCount)
        {
            // Every later byte offset assumes 3 bytes per pixel stored in B, G, R order.
            if (source.PixelFormat != PixelFormat.Format24bppRgb)
                throw new ArgumentException("24bpp RGB の画像のみ対応");

            // The clamp keeps the palette within the 256 entries an 8bpp bitmap holds. A value of
            // 1 or less never runs the split loop, so the result is a single bucket.
            colorCount = Math.Min(256, colorCount);

            var bits = source.LockBits(
                new Rectangle(0, 0, source.Width, source.Height),
                ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);

            int len = 0;
            byte[] srcData = null;

            try
            {
                // Rows can be padded beyond Width * 3, so the whole padded buffer is copied and
                // rows are later addressed by y * Stride.
                len = bits.Stride * bits.Height;
                srcData = new byte[len];
                System.Runtime.InteropServices.Marshal.Copy(bits.Scan0, srcData, 0, len);
            }
            finally
            {
                source.UnlockBits(bits);
            }

            var histogram = new Dictionary<int, int>();
            for (int y = 0; y < source.Height; y++)
            {
                int offset = y * bits.Stride;
                for (int x = 0; x < source.Width; x++)
                {
                    int b = srcData[offset + x * 3 + 0];
                    int g = srcData[offset + x * 3 + 1];
                    int r = srcData[offset + x * 3 + 2];
                    // Dropping the low bits of r=200, g=100, b=50 gives 25<<11 | 25<<5 | 6 =
                    // 52006. Colors that differ only in those low bits share one histogram entry.
                    int key = (r >> 3 << 11) | (g >> 2 << 5) | (b >> 3); // 565

                    if (!histogram.ContainsKey(key)) histogram[key] = 0;
                    histogram[key]++;
                }
            }

            // Starts with a single bucket holding every distinct packed color and its pixel count.
            // Buckets are lists so that a split can slice at an index.
            var buckets = new List<List<KeyValuePair<int, int>>> { histogram.ToList() };

            // Each pass replaces one bucket with two, adding one to the count. The loop ends at
            // colorCount, or when no non-empty bucket is left, as with a zero-pixel image.
            while (buckets.Count < colorCount)
            {
                int maxIndex = -1;
                int maxRange = -1;

                for (int i = 0; i < buckets.Count; i++)
                {
                    var bucket = buckets[i];
                    if (bucket.Count == 0) continue;

                    // Green spans 0..63, while red and blue span 0..31, so a green range counts
                    // double when buckets and axes are compared.
                    var red = bucket.Select(c => (c.Key >> 11) & 0x1F);
                    var grn = bucket.Select(c => (c.Key >> 5) & 0x3F);
                    var blu = bucket.Select(c => (c.Key >> 0) & 0x1F);

                    int rRange = red.Max() - red.Min();
                    int gRange = grn.Max() - grn.Min();
                    int bRange = blu.Max() - blu.Min();
                    int range = Math.Max(rRange, Math.Max(gRange, bRange));

                    // Because maxRange starts at -1 and the comparison is strict, the first bucket
                    // with the widest spread wins. Even a one-color bucket with range 0 can be
                    // picked.
                    if (maxRange < range)
                    {
                        maxRange = range;
                        maxIndex = i;
                    }
                }

                if (maxIndex == -1) break;

                var target = buckets[maxIndex];

                int rDiff = target.Max(c => (c.Key >> 11) & 0x1F) - target.Min(c => (c.Key >> 11) & 0x1F);
                int gDiff = target.Max(c => (c.Key >> 5) & 0x3F) - target.Min(c => (c.Key >> 5) & 0x3F);
                int bDiff = target.Max(c => (c.Key >> 0) & 0x1F) - target.Min(c => (c.Key >> 0) & 0x1F);

                // Ties favour red, then green. Sorting along the chosen channel lets the median
                // split below separate the colors along it.
                if (rDiff >= gDiff && rDiff >= bDiff)
                    target.Sort((a, b) => ((a.Key >> 11) & 0x1F).CompareTo((b.Key >> 11) & 0x1F));
                else if (gDiff >= rDiff && gDiff >= bDiff)
                    target.Sort((a, b) => ((a.Key >> 5) & 0x3F).CompareTo((b.Key >> 5) & 0x3F));
                else
                    target.Sort((a, b) => ((a.Key >> 0) & 0x1F).CompareTo((b.Key >> 0) & 0x1F));

                // Walks the sorted entries until the running pixel count reaches half the total.
                // Entries before the one where that happens go to the first half.
                int medTotal = target.Sum(kv => kv.Value) / 2;
                int current = 0;
                int medIndex = 0;

                foreach (var kv in target)
                {
                    current += kv.Value;
                    if (medTotal <= current)
                        break;
                    medIndex++;
                }

                // Fallback for potential issue when (medIndex <= 0 || target.Count <= medIndex)
                if (medIndex <= 0 || target.Count <= medIndex)
                    medIndex = target.Count / 2;

                var bucket1 = target.Take(medIndex).ToList();
                var bucket2 = target.Skip(medIndex).ToList();

                buckets[maxIndex] = bucket1;
                buckets.Insert(maxIndex + 1, bucket2);
            }

            var colors = new List<Color>();

            foreach (var bucket in buckets)
            {
                long total = 0;
                long red = 0, grn = 0, blu = 0;

                foreach (var kv in bucket)
                {
                    int r = (kv.Key >> 11) & 0x1F;
                    int g = (kv.Key >> 5) & 0x3F;
                    int b = (kv.Key >> 0) & 0x1F;
                    int count = kv.Value;

                    red += r * count;
                    grn += g * count;
                    blu += b * count;
                    total += count;
                }

                // Empty buckets, which splitting a one-color bucket produces, add no entry, so the
                // palette can hold fewer colors than requested.
                if (0 < total)
                {
                    // Averages stay in 5- and 6-bit units, weighted by pixel count, and are
                    // widened to 0..255 only here.
                    int r = From5To8((int)(red / total));
                    int g = From6To8((int)(grn / total));
                    int b = From5To8((int)(blu / total));

                    int max = Math.Max(r, Math.Max(g, b));
                    int min = Math.Min(r, Math.Min(g, b));
                    // An average of (250, 248, 252) has max 252 and spread 4, so it is stored as
                    // pure white.
                    if (248 <= max && (max - min) <= 6)
                        colors.Add(Color.White);
                    else
                        colors.Add(Color.FromArgb(r, g, b));
                }
            }

            var result = new Bitmap(source.Width, source.Height, PixelFormat.Format8bppIndexed);
            var palette = result.Palette;

            // Entries past colors.Count keep the bitmap's defaults. The edited palette takes
            // effect only once it is assigned back.
            for (int i = 0; i < colors.Count && i < 256; i++)
                palette.Entries[i] = colors[i];

            result.Palette = palette;

            // 最終的に別のイメージにコピーする
            var dstBits = result.LockBits(
                new Rectangle(0, 0, source.Width, source.Height),
                ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);

            int dstLen = dstBits.Stride * dstBits.Height;
            byte[] dstData = new byte[dstLen];
            // Pixels that share a 5-6-5 key reuse the index found for the full 8-bit values of the
            // first such pixel.
            var cache = new Dictionary<int, byte>();

            for (int y = 0; y < source.Height; y++)
            {
                // The stride from the first lock still describes srcData after that lock was
                // released.
                int srcOffset = y * bits.Stride;
                int offset = y * dstBits.Stride;

                for (int x = 0; x < source.Width; x++)
                {
                    int b = srcData[srcOffset + x * 3 + 0];
                    int g = srcData[srcOffset + x * 3 + 1];
                    int r = srcData[srcOffset + x * 3 + 2];

                    int key = (r >> 3) << 11 | (g >> 2) << 5 | (b >> 3); // 565

                    byte paletteIndex;
                    if (cache.TryGetValue(key, out paletteIndex))
                    {
                        dstData[offset + x] = paletteIndex;
                    }
                    else
                    {
                        int bestIndex = 0;
                        int bestDistance = int.MaxValue;

                        for (int i = 0; i < colors.Count; i++)
                        {
                            int rd = r - colors[i].R;
                            int gd = g - colors[i].G;
                            int bd = b - colors[i].B;
                            // R, G and B are weighted 3, 4 and 2. The largest possible value, 9 *
                            // 255 * 255 = 585225, fits in an int. Ties keep the lower index.
                            int distance = 3 * rd * rd + 4 * gd * gd + 2 * bd * bd;

                            if (distance < bestDistance)
                            {
                                bestDistance = distance;
                                bestIndex = i;
                            }
                        }

                        // colors never has more than 256 entries, so the byte cast keeps the index
                        // intact.
                        dstData[offset + x] = (byte)bestIndex;
                        cache[key] = (byte)bestIndex;
                    }
                }
            }

            // The whole buffer, padding included, is written in one copy before unlocking. Padding
            // bytes stay zero from the new array.
            System.Runtime.InteropServices.Marshal.Copy(dstData, 0, dstBits.Scan0, dstLen);
            result.UnlockBits(dstBits);
            // libgdiplus reports 0 dpi for some images; SetResolution(0, 0) would throw.
            if (source.HorizontalResolution > 0 && source.VerticalResolution > 0)
                result.SetResolution(source.HorizontalResolution, source.VerticalResolution);

            return result;
        }

        private static int From5To8(int v5)
        {
            // Rescales 0..31 to 0..255 with rounding: 31 becomes 255, and 16 becomes 131.6,
            // rounded to 132.
            return Math.Max(0, Math.Min(255, (int)Math.Round(v5 * 255.0 / 31.0)));
        }

        private static int From6To8(int v6)
        {
            // Rescales 0..63 the same way: 25 becomes 101.19, rounded to 101, and 63 becomes 255.
            return Math.Max(0, Math.Min(255, (int)Math.Round(v6 * 255.0 / 63.0)));
        }
    }
}
