/*
 * Decodes every QR symbol in an image within a time budget. Every input form is converted to a
 * GrayImage and passed to Decode(GrayImage). That method may crop to a percentage window, runs
 * ScanQrLocator, then asks SuspectedRegionAnalyzer for QR-like areas that produced no symbol. It
 * decodes again a window around up to 16 of those areas, using a narrowed copy of the options.
 * Retried hits are deduplicated, the list is sorted into reading order, suspects covered by a
 * symbol are dropped, and all coordinates are shifted back from the cropped window to the source
 * image.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using BelvoRo.EDocQR.Detection;
using BelvoRo.EDocQR.Imaging;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

namespace BelvoRo.EDocQR
{
    /// <summary>Recognition options and precision presets.</summary>
    public sealed class DecodeOptions
    {
        /// <summary>Brightness border 0-255.</summary>
        public byte BrightnessBorder { get; set; }
        /// <summary>Minimum pixel count per module (1-4).</summary>
        public byte MinimumModuleSize { get; set; } = 1;
        /// <summary>Candidate-finder pattern count limit.</summary>
        public int FinderPatternLimit { get; set; } = 64;
        /// <summary>Maximum results to return (0 = unlimited).</summary>
        public int MaxSymbols { get; set; }
        /// <summary>Report multiple symbols.</summary>
        public bool DetectMultiple { get; set; } = true;
        /// <summary>Harder decoding/orientation search.</summary>
        public bool TryHarder { get; set; } = true;
        /// <summary>Tile large images for decoding.</summary>
        public bool UseTiling { get; set; } = true;
        /// <summary>Decode tiles in parallel.</summary>
        public bool Parallel { get; set; } = true;

        /// <summary>Time budget on one-shot decode (milliseconds). After this elapses, <see cref="DecodeResult.TimedOut"/> is True and the partial result is returned. 0 = unlimited.</summary>
        public int TimeBudgetMs { get; set; } = 8000;
        /// <summary>Report regions that look like a QR but did not decode (returns <see cref="DecodeResult.SuspectedRegions"/>, for user confirmation / manual retry).</summary>
        public bool DetectSuspectedRegions { get; set; } = true;
        /// <summary>Retry each suspected region individually for possible rescue.</summary>
        public bool RetrySuspectedRegions { get; set; } = true;
        /// <summary>Minimum accepted module size (px) for a suspected region.</summary>
        public float MinFinderModuleSize { get; set; } = 2.5f;
        /// <summary>Force the decode character set ("" or null = off).</summary>
        public string ForcedCharacterSet { get; set; }
        /// <summary>Decode only this percentage window of the frame (null/full = whole).</summary>
        public RegionPercent Region { get; set; }

        /// <summary>Create options matching "Low" recognition precision (speed priority).</summary>
        public static DecodeOptions SpeedPriority()
        {
            // Speed preset: no harder search or tiling, no suspect analysis or retry, and a
            // 3-second budget. Every other field keeps its default.
            return new DecodeOptions
            {
                TryHarder = false,
                UseTiling = false,
                DetectMultiple = true,
                DetectSuspectedRegions = false,
                RetrySuspectedRegions = false,
                TimeBudgetMs = 3000
            };
        }

        /// <summary>Create options matching "Standard" recognition precision, i.e. a fresh default instance.</summary>
        public static DecodeOptions Standard()
        {
            return new DecodeOptions();
        }

        /// <summary>Create options matching "High" recognition precision (recognition priority).</summary>
        public static DecodeOptions RecognitionPriority()
        {
            // Differs from Standard only in the 20-second budget and the lower 2-pixel module
            // threshold for suspects. The other switches set here equal their defaults.
            return new DecodeOptions
            {
                TryHarder = true,
                UseTiling = true,
                DetectMultiple = true,
                DetectSuspectedRegions = true,
                RetrySuspectedRegions = true,
                MinimumModuleSize = 1,
                MinFinderModuleSize = 2f,
                TimeBudgetMs = 20000
            };
        }

        /// <summary>Field-by-field copy.</summary>
        public DecodeOptions Clone()
        {
            // Region is copied by reference. RegionPercent has only get-only properties set in its
            // constructor, so the clone cannot change it.
            return new DecodeOptions
            {
                BrightnessBorder = this.BrightnessBorder,
                MinimumModuleSize = this.MinimumModuleSize,
                FinderPatternLimit = this.FinderPatternLimit,
                MaxSymbols = this.MaxSymbols,
                DetectMultiple = this.DetectMultiple,
                TryHarder = this.TryHarder,
                UseTiling = this.UseTiling,
                Parallel = this.Parallel,
                TimeBudgetMs = this.TimeBudgetMs,
                DetectSuspectedRegions = this.DetectSuspectedRegions,
                RetrySuspectedRegions = this.RetrySuspectedRegions,
                MinFinderModuleSize = this.MinFinderModuleSize,
                ForcedCharacterSet = this.ForcedCharacterSet,
                Region = this.Region
            };
        }

        /// <summary>
        /// Returns null both when no character set is forced and when Encoding.GetEncoding rejects
        /// the name, so callers cannot tell these two cases apart.
        /// </summary>
        internal Encoding ResolveForcedEncoding()
        {
            if (string.IsNullOrEmpty(this.ForcedCharacterSet))
            {
                return null;
            }
            try { return Encoding.GetEncoding(this.ForcedCharacterSet); }
            catch { return null; }
        }
    }

    /// <summary>Decode only a sub-window of the frame, in percent of width/height (left/top/right/bottom 0..100).</summary>
    public sealed class RegionPercent
    {
        public int LeftPercent { get; }
        public int TopPercent { get; }
        public int RightPercent { get; }
        public int BottomPercent { get; }

        /// <summary>
        /// Every edge is clamped to 0..100, so out-of-range input never throws. An inverted window
        /// such as left 60, right 40 is kept as given and later yields zero width.
        /// </summary>
        public RegionPercent(int leftPercent, int topPercent, int rightPercent, int bottomPercent)
        {
            this.LeftPercent = Clamp(leftPercent);
            this.TopPercent = Clamp(topPercent);
            this.RightPercent = Clamp(rightPercent);
            this.BottomPercent = Clamp(bottomPercent);
        }

        private static int Clamp(int v) { return v < 0 ? 0 : (v > 100 ? 100 : v); }

        /// <summary>
        /// After clamping, right and bottom are at most 100, so &gt;= 100 amounts to equality.
        /// </summary>
        public bool IsFull { get { return this.LeftPercent == 0 && this.TopPercent == 0 && this.RightPercent >= 100 && this.BottomPercent >= 100; } }
    }

    /// <summary>Decodes all QR symbols of an image, optionally retrying regions that look like QR codes but did not decode.</summary>
    public sealed class QrDecoder
    {
        /// <summary>Smallest side (pixels) of a crop worth decoding.</summary>
        private const int MinCropSide = 21;

        /// <summary>
        /// One locator instance serves the main pass and every retry.
        /// </summary>
        private readonly ScanQrLocator _locator = new ScanQrLocator();

        /// <summary>Options used when none are passed to Decode.</summary>
        public DecodeOptions DefaultOptions { get; set; } = new DecodeOptions();

        /// <summary>
        /// Each of these overloads only converts its input to a GrayImage. Errors about files,
        /// bitmaps and DIBs come from those converters.
        /// </summary>
        public DecodeResult Decode(string path, DecodeOptions options = null)
        {
            return Decode(GrayImage.FromFile(path), options);
        }

        public DecodeResult Decode(Bitmap bitmap, DecodeOptions options = null)
        {
            return Decode(GrayImage.FromBitmap(bitmap), options);
        }

        public DecodeResult Decode(byte[] luminance, int width, int height, DecodeOptions options = null)
        {
            return Decode(new GrayImage(luminance, width, height), options);
        }

        public DecodeResult DecodeDib(byte[] dib, DecodeOptions options = null)
        {
            return Decode(GrayImage.FromDib(dib), options);
        }

        public DecodeResult Decode(GrayImage image, DecodeOptions options = null)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            // Falls back to DefaultOptions, or to a fresh instance if DefaultOptions has been set
            // to null.
            DecodeOptions opt = options ?? this.DefaultOptions ?? new DecodeOptions();
            // The stopwatch starts before cropping, so the budget covers every step up to the
            // result.
            Stopwatch sw = Stopwatch.StartNew();
            int offsetX = 0;
            int offsetY = 0;
            GrayImage target = image;
            if (opt.Region != null && !opt.Region.IsFull)
            {
                // Percentages become pixel edges by integer division. A 1000×800 image with Region
                // (50, 0, 100, 50) gives left 500, top 0, right 1000 and bottom 400: a 500×400
                // crop with offset (500, 0).
                int left = image.Width * opt.Region.LeftPercent / 100;
                int top = image.Height * opt.Region.TopPercent / 100;
                int right = image.Width * opt.Region.RightPercent / 100;
                int bottom = image.Height * opt.Region.BottomPercent / 100;
                int width = Math.Max(0, right - left);
                int height = Math.Max(0, bottom - top);
                // A window smaller than MinCropSide on either side, an inverted one included, is
                // ignored, and the whole image is decoded with zero offset.
                if (width >= MinCropSide && height >= MinCropSide)
                {
                    target = image.Crop(left, top, width, height);
                    offsetX = left;
                    offsetY = top;
                }
            }

            bool timedOut;
            // From here on, every coordinate is relative to target until the final shift.
            List<QrSymbol> symbols = this._locator.Locate(target, opt, out timedOut);
            List<SuspectedRegion> suspects = new List<SuspectedRegion>();
            // Suspect analysis is skipped when 300 ms or less of the budget remains. With no
            // budget, RemainingMs returns long.MaxValue and this check always passes.
            if (opt.DetectSuspectedRegions && RemainingMs(opt, sw) > 300L)
            {
                suspects = SuspectedRegionAnalyzer.Analyze(target, symbols, opt.MinFinderModuleSize);
                if (opt.RetrySuspectedRegions && suspects.Count > 0)
                {
                    // Holds the windows already decoded. A suspect whose center falls inside one
                    // was covered by that retry and is skipped.
                    List<int[]> retriedBoxes = new List<int[]>();
                    int retried = 0;
                    foreach (SuspectedRegion region in suspects)
                    {
                        // At most 16 windows are decoded; skipped suspects and windows too small
                        // to crop do not count toward the limit.
                        if (retried >= 16)
                        {
                            break;
                        }
                        if (PointInAnyBox(region.Center.X, region.Center.Y, retriedBoxes))
                        {
                            continue;
                        }
                        int remaining = (int)RemainingMs(opt, sw);
                        // The remaining time is only acted on when TimeBudgetMs is positive, both
                        // here and in RetryRegion. Stopping with 200 ms or less left marks the
                        // whole result as timed out, even though the main pass finished.
                        if (opt.TimeBudgetMs > 0 && remaining <= 200)
                        {
                            timedOut = true;
                            break;
                        }
                        int[] crop;
                        bool retryTimedOut;
                        this.RetryRegion(target, region, opt, symbols, remaining, out crop, out retryTimedOut);
                        // A retry that runs out of its own budget also marks the result as timed
                        // out.
                        timedOut |= retryTimedOut;
                        if (crop != null)
                        {
                            retriedBoxes.Add(crop);
                            retried++;
                        }
                    }
                    // Retried symbols were appended at the end of the list, so it is re-sorted
                    // with CompareForReadingOrder.
                    symbols.Sort(QrSymbol.CompareForReadingOrder);
                }
                // Runs whether or not any retries happened, so a suspect that lies on a decoded
                // symbol is always dropped.
                suspects = FilterUnexplained(suspects, symbols);
            }

            // Keeps the first MaxSymbols entries in the list's current order; 0 or a negative
            // value keeps them all.
            if (opt.MaxSymbols > 0 && symbols.Count > opt.MaxSymbols)
            {
                symbols = symbols.GetRange(0, opt.MaxSymbols);
            }
            // Moves positions from the cropped window back into source-image coordinates,
            // replacing symbols' positions and suspects with shifted copies.
            if (offsetX != 0 || offsetY != 0)
            {
                foreach (QrSymbol symbol in symbols)
                {
                    symbol.Position = symbol.Position.Offset(offsetX, offsetY);
                }
                for (int i = 0; i < suspects.Count; i++)
                {
                    suspects[i] = suspects[i].Offset(offsetX, offsetY);
                }
            }
            sw.Stop();
            // The image size reported is that of the source image, not the cropped window.
            return new DecodeResult(symbols)
            {
                ImageWidth = image.Width,
                ImageHeight = image.Height,
                ElapsedMilliseconds = sw.ElapsedMilliseconds,
                TimedOut = timedOut,
                SuspectedRegions = suspects
            };
        }

        /// <summary>
        /// A budget of 0 or less counts as unlimited. Otherwise the result goes negative once the
        /// budget is spent.
        /// </summary>
        private static long RemainingMs(DecodeOptions opt, Stopwatch sw)
        {
            if (opt.TimeBudgetMs <= 0)
            {
                return long.MaxValue;
            }
            return opt.TimeBudgetMs - sw.ElapsedMilliseconds;
        }

        /// <summary>Decode a square window around a suspected region and add newly found symbols. crop receives the window (left, top, right, bottom) or null when it was too small; timedOut tells whether the retry ran out of its budget.</summary>
        private void RetryRegion(GrayImage target, SuspectedRegion region, DecodeOptions opt, List<QrSymbol> symbols, int budgetMs, out int[] crop, out bool timedOut)
        {
            crop = null;
            timedOut = false;
            // The window reaches at least 80 px, or 25 modules, to each side of the suspect's
            // center. With a 4-px module, half is 100, giving a 200×200 window unless it is
            // clipped at the image edges.
            int half = (int)Math.Max(80f, region.ModuleSize * 25f);
            int cx = region.Center.X;
            int cy = region.Center.Y;
            int left = Math.Max(0, cx - half);
            int top = Math.Max(0, cy - half);
            int right = Math.Min(target.Width, cx + half);
            int bottom = Math.Min(target.Height, cy + half);
            int width = right - left;
            int height = bottom - top;
            // A window clipped below MinCropSide on either side is not decoded and crop stays
            // null, so the caller does not count it as retried.
            if (width < MinCropSide || height < MinCropSide)
            {
                return;
            }
            // These edges are inclusive bounds for PointInAnyBox.
            crop = new int[] { left, top, right, bottom };
            GrayImage window = target.Crop(left, top, width, height);
            // The retry copy turns off suspect analysis, retries, tiling and the percentage
            // window, so a retry cannot recurse or crop the small window again.
            DecodeOptions retryOpt = opt.Clone();
            retryOpt.DetectSuspectedRegions = false;
            retryOpt.RetrySuspectedRegions = false;
            retryOpt.UseTiling = false;
            retryOpt.Region = null;
            if (opt.TimeBudgetMs > 0)
            {
                // A retry always gets at least 200 ms, even when less of the overall budget
                // remains.
                retryOpt.TimeBudgetMs = Math.Max(200, budgetMs);
            }
            foreach (QrSymbol symbol in this._locator.Locate(window, retryOpt, out timedOut))
            {
                // Positions are shifted from the window back into target coordinates, matching the
                // symbols from the main pass.
                symbol.Position = symbol.Position.Offset(left, top);
                symbol.DetectorStrategy = symbol.DetectorStrategy + "+retry";
                // Only new symbols are added, so a code already found by the main pass is not
                // reported twice.
                if (!AlreadyHave(symbols, symbol))
                {
                    symbols.Add(symbol);
                }
            }
        }

        /// <summary>
        /// Bounds are inclusive on all four sides.
        /// </summary>
        private static bool PointInAnyBox(int x, int y, List<int[]> boxes)
        {
            foreach (int[] box in boxes)
            {
                if (x >= box[0] && x <= box[2] && y >= box[1] && y <= box[3])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Keep only suspected regions whose center is not covered by a decoded symbol (with a margin).</summary>
        private static List<SuspectedRegion> FilterUnexplained(List<SuspectedRegion> regions, List<QrSymbol> symbols)
        {
            List<int[]> boxes = new List<int[]>();
            foreach (QrSymbol symbol in symbols)
            {
                QrPosition p = symbol.Position;
                // Takes the axis-aligned bounds of the four corners, so a rotated symbol gets a
                // box that encloses all of its corners.
                int minX = Math.Min(Math.Min(p.TopLeft.X, p.TopRight.X), Math.Min(p.BottomLeft.X, p.BottomRight.X));
                int minY = Math.Min(Math.Min(p.TopLeft.Y, p.TopRight.Y), Math.Min(p.BottomLeft.Y, p.BottomRight.Y));
                int maxX = Math.Max(Math.Max(p.TopLeft.X, p.TopRight.X), Math.Max(p.BottomLeft.X, p.BottomRight.X));
                int maxY = Math.Max(Math.Max(p.TopLeft.Y, p.TopRight.Y), Math.Max(p.BottomLeft.Y, p.BottomRight.Y));
                // The margin is a sixth of the box size plus 6 px: a symbol spanning 120 px
                // horizontally gets 26 px on each side.
                int padX = (maxX - minX) / 6 + 6;
                int padY = (maxY - minY) / 6 + 6;
                boxes.Add(new int[] { minX - padX, minY - padY, maxX + padX, maxY + padY });
            }
            List<SuspectedRegion> result = new List<SuspectedRegion>();
            foreach (SuspectedRegion region in regions)
            {
                if (!PointInAnyBox(region.Center.X, region.Center.Y, boxes))
                {
                    result.Add(region);
                }
            }
            return result;
        }

        /// <summary>True when a symbol with the same text lies within 40 px of the candidate's center.</summary>
        private static bool AlreadyHave(List<QrSymbol> symbols, QrSymbol candidate)
        {
            // A match needs identical text and centers at most 40 px apart, since 1600 = 40². dx
            // 30, dy 20 gives 900 + 400 = 1300, which counts as a duplicate. The same text farther
            // away, or different text at the same spot, is kept as a separate symbol.
            QrPoint center = candidate.Position.Center();
            foreach (QrSymbol existing in symbols)
            {
                if (string.Equals(existing.Text, candidate.Text, StringComparison.Ordinal))
                {
                    QrPoint other = existing.Position.Center();
                    int dx = other.X - center.X;
                    int dy = other.Y - center.Y;
                    if (dx * dx + dy * dy <= 1600)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
