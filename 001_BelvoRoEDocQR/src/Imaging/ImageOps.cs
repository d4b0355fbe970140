/*
 * Provides pure GrayImage transforms (box blur, area downscale, inversion, nearest and bilinear
 * upscale, 3×3 median), each of which allocates and returns a new image and leaves the input
 * unchanged. The diagnostic probes chain them before binarization, for example a median filter
 * after an upscale, and each reads only Luminance, Width and Height.
 */
namespace BelvoRo.EDocQR.Imaging
{
    /// <summary>Small deterministic image helpers used for diagnostics and as decode-pipeline enhancers.</summary>
    internal static class ImageOps
    {
        /// <summary>Mean filter via integral image (box blur, radius r).</summary>
        public static GrayImage MeanFilter(GrayImage img, int radius)
        {
            int w = img.Width, h = img.Height;
            byte[] src = img.Luminance;
            // integral image
            int stride = w + 1;
            // The integral image has an extra zero row and column, so a box sum needs four lookups
            // and no special case at the top or left edge.
            long[] integ = new long[stride * (h + 1)];
            for (int y = 0; y < h; y++)
            {
                long rowSum = 0;
                int srcRow = y * w, integRow = (y + 1) * stride, prevRow = y * stride;
                for (int x = 0; x < w; x++)
                {
                    rowSum += src[srcRow + x];
                    integ[integRow + x + 1] = integ[prevRow + x + 1] + rowSum;
                }
            }
            byte[] outp = new byte[w * h];
            for (int y = 0; y < h; y++)
            {
                // At the borders the window is clipped rather than padded, so the area shrinks:
                // with radius 1 at pixel (0,0) the window is 2×2 and the area is 4.
                int y0 = System.Math.Max(0, y - radius);
                int y1 = System.Math.Min(h - 1, y + radius);
                int row0 = y0 * stride, row1 = (y1 + 1) * stride, outRow = y * w;
                for (int x = 0; x < w; x++)
                {
                    int x0 = System.Math.Max(0, x - radius);
                    int x1 = System.Math.Min(w - 1, x + radius);
                    long s = integ[row1 + x1 + 1] - integ[row0 + x1 + 1] - integ[row1 + x0] + integ[row0 + x0];
                    int area = (x1 - x0 + 1) * (y1 - y0 + 1);
                    // Integer division truncates the mean, so for example a sum of 10 over an area
                    // of 4 becomes 2.
                    outp[outRow + x] = (byte)(s / area);
                }
            }
            return new GrayImage(outp, w, h);
        }

        /// <summary>Area-average downscale by an integer factor (used for very large images).</summary>
        public static GrayImage DownscaleAvg(GrayImage img, int factor)
        {
            int w = img.Width, h = img.Height;
            // Width and height are divided with truncation, so leftover edge pixels are dropped: w
            // = 5 with factor 2 gives 2 columns and source column 4 is never read. factor is a
            // divisor and must be at least 1.
            int nw = System.Math.Max(1, w / factor), nh = System.Math.Max(1, h / factor);
            byte[] outp = new byte[nw * nh];
            byte[] src = img.Luminance;
            for (int ny = 0; ny < nh; ny++)
            {
                for (int nx = 0; nx < nw; nx++)
                {
                    int sum = 0, cnt = 0;
                    int sx0 = nx * factor, sy0 = ny * factor;
                    for (int dy = 0; dy < factor; dy++)
                    {
                        int sy = sy0 + dy;
                        if (sy >= h) break;
                        int row = sy * w;
                        for (int dx = 0; dx < factor; dx++)
                        {
                            int sx = sx0 + dx;
                            if (sx >= w) break;
                            sum += src[row + sx];
                            cnt++;
                        }
                    }
                    // cnt is at least 1 because each block starts inside the image; it is smaller
                    // than factor² only when the image is smaller than factor, where nw or nh is
                    // clamped to 1.
                    outp[ny * nw + nx] = (byte)(sum / cnt);
                }
            }
            return new GrayImage(outp, nw, nh);
        }

        /// <summary>Invert luminance (light-on-dark codes).</summary>
        public static GrayImage Invert(GrayImage img)
        {
            byte[] src = img.Luminance;
            byte[] dst = new byte[src.Length];
            // Maps 0 to 255 and 255 to 0, so the result is the mirror image in luminance.
            for (int i = 0; i < src.Length; i++) dst[i] = (byte)(255 - src[i]);
            return new GrayImage(dst, img.Width, img.Height);
        }

        /// <summary>Nearest-neighbor upscale by exactly 2× (no blur, so module edges stay module edges).</summary>
        public static GrayImage Upscale2x(GrayImage img)
        {
            int w = img.Width, h = img.Height;
            int nw = w * 2, nh = h * 2;
            byte[] outp = new byte[nw * nh];
            byte[] src = img.Luminance;
            for (int y = 0; y < nh; y++)
            {
                // Halving the output coordinates with >>1 copies each source pixel into a 2×2
                // block.
                int srcRow = (y >> 1) * w;
                int dstRow = y * nw;
                for (int x = 0; x < nw; x++)
                {
                    outp[dstRow + x] = src[srcRow + (x >> 1)];
                }
            }
            return new GrayImage(outp, nw, nh);
        }

        /// <summary>Bilinear upscale by an arbitrary factor (e.g. 1.5). Adds sub-pixel precision for small modules.</summary>
        public static GrayImage UpscaleBilinear(GrayImage img, float factor)
        {
            int w = img.Width, h = img.Height;
            int nw = System.Math.Max(1, (int)(w * factor));
            int nh = System.Math.Max(1, (int)(h * factor));
            byte[] outp = new byte[nw * nh];
            byte[] src = img.Luminance;
            // Output pixel o samples the source at o·w/nw, anchored at the top-left corner rather
            // than at pixel centers. Example: w = 4, factor 1.5 gives nw = 6 and sx ≈ 0.667, so ox
            // = 1 blends columns 0 and 1 with weight 0.667 on column 1.
            float sx = (float)w / nw, sy = (float)h / nh;
            for (int oy = 0; oy < nh; oy++)
            {
                float fy = oy * sy;
                int y0 = (int)fy;
                int y1 = System.Math.Min(y0 + 1, h - 1);
                float wy = fy - y0;
                int row0 = y0 * w, row1 = y1 * w;
                int dstRow = oy * nw;
                for (int ox = 0; ox < nw; ox++)
                {
                    float fx = ox * sx;
                    int x0 = (int)fx;
                    // x1 is clamped to the last column, so the rightmost samples reuse the edge
                    // pixel instead of reading past the row.
                    int x1 = System.Math.Min(x0 + 1, w - 1);
                    float wx = fx - x0;
                    float v00 = src[row0 + x0], v10 = src[row0 + x1];
                    float v01 = src[row1 + x0], v11 = src[row1 + x1];
                    float top = v00 * (1 - wx) + v10 * wx;
                    float bot = v01 * (1 - wx) + v11 * wx;
                    // Adding 0.5 before the byte cast rounds to the nearest value instead of
                    // truncating.
                    outp[dstRow + ox] = (byte)(top * (1 - wy) + bot * wy + 0.5f);
                }
            }
            return new GrayImage(outp, nw, nh);
        }

        /// <summary>3×3 median filter. Removes JPEG block/ringing artifacts without blurring module edges.</summary>
        public static GrayImage Median3(GrayImage img)
        {
            int w = img.Width, h = img.Height;
            byte[] src = img.Luminance;
            byte[] outp = new byte[w * h];
            byte[] buf = new byte[9];
            for (int y = 0; y < h; y++)
            {
                // Neighbors outside the image are replaced by the nearest edge pixel, so border
                // pixels are medians over repeated edge values.
                int ym = y > 0 ? y - 1 : 0;
                int yp = y < h - 1 ? y + 1 : h - 1;
                int ro0 = ym * w, ro1 = y * w, ro2 = yp * w;
                int outRow = y * w;
                for (int x = 0; x < w; x++)
                {
                    int xm = x > 0 ? x - 1 : 0;
                    int xp = x < w - 1 ? x + 1 : w - 1;
                    buf[0] = src[ro0 + xm]; buf[1] = src[ro0 + x]; buf[2] = src[ro0 + xp];
                    buf[3] = src[ro1 + xm]; buf[4] = src[ro1 + x]; buf[5] = src[ro1 + xp];
                    buf[6] = src[ro2 + xm]; buf[7] = src[ro2 + x]; buf[8] = src[ro2 + xp];
                    outp[outRow + x] = Median9(buf);
                }
            }
            return new GrayImage(outp, w, h);
        }

        /// <summary>
        /// Runs selection sort only for the first five positions, which puts the 5th smallest of
        /// the nine at index 4. The buffer is reordered in place, which is harmless because the
        /// caller refills all nine entries for each pixel.
        /// </summary>
        private static byte Median9(byte[] a)
        {
            // straightforward selection of 5th smallest
            for (int i = 0; i <= 4; i++)
            {
                int min = i;
                for (int j = i + 1; j < 9; j++) if (a[j] < a[min]) min = j;
                byte t = a[i]; a[i] = a[min]; a[min] = t;
            }
            return a[4];
        }
    }
}
