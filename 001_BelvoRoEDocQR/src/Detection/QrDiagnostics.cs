/*
 * Runs a GrayImage through a fixed list of preprocessing and binarization pipelines and returns a
 * plain-text report, one line per pipeline. Probe hands whole-image variants (inverted,
 * mean-filtered, halved, median-filtered, upscaled) to Run, which decodes with ZXing's
 * QRCodeMultiReader and records the code count, elapsed time and the start of the first text. It
 * then hands fixed tile and overlap sizes to RunGrid, which decodes overlapping crops and counts
 * distinct texts. ProbeFinders stops before decoding: ProbeFindersWith lists ZXing's strict finder
 * triples and ProbeLooseWith lists LooseFinderScanner clusters. Each helper catches its own
 * exceptions and appends to the shared StringBuilder, so one failing pipeline does not cut the
 * report short.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using ZXing;
using ZXing.Common;
using ZXing.Multi.QrCode;
using ZXing.Multi.QrCode.Internal;
using ZXing.QrCode.Internal;
using BelvoRo.EDocQR.Imaging;

namespace BelvoRo.EDocQR.Detection
{
    /// <summary>
    ///  Diagnostic probe: tries several pixel pipelines and reports how many codes each one reads + timing.
    /// </summary>
    public static class QrDiagnostics
    {
        /// <summary>
        /// Returns the decode report for every pipeline in a fixed order, so reports from different
        /// images line up line by line.
        /// </summary>
        public static string Probe(GrayImage image)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("  image {0}x{1}", image.Width, image.Height));

            // Each Run call builds its own luminance source and binarizer from the image it is
            // given, so no binarized state is shared between pipelines.
            Run(sb, "hybrid            ", image, s => new HybridBinarizer(s));
            Run(sb, "adaptive31        ", image, s => new ScanBinarizer(s, 31, 12));
            Run(sb, "adaptive63        ", image, s => new ScanBinarizer(s, 63, 10));
            Run(sb, "global            ", image, s => new GlobalHistogramBinarizer(s));

            // The inverted copy lets the decoder see light-on-dark codes as dark-on-light.
            GrayImage inv = ImageOps.Invert(image);
            Run(sb, "hybrid   +invert  ", inv, s => new HybridBinarizer(s));

            GrayImage den = ImageOps.MeanFilter(image, 1);
            Run(sb, "mean3  +hybrid    ", den, s => new HybridBinarizer(s));

            GrayImage half = ImageOps.DownscaleAvg(image, 2);
            Run(sb, "half   +hybrid    ", half, s => new HybridBinarizer(s));

            GrayImage med = ImageOps.Median3(image);
            Run(sb, "median +hybrid    ", med, s => new HybridBinarizer(s));

            GrayImage up2 = ImageOps.Upscale2x(image);
            Run(sb, "up2nn  +hybrid    ", up2, s => new HybridBinarizer(s));
            // Median3 runs on the already upscaled image, so the 3×3 window covers 1.5×1.5
            // original pixels here rather than 3×3.
            Run(sb, "up2nn+med+hybrid  ", ImageOps.Median3(up2), s => new HybridBinarizer(s));
            GrayImage upb = ImageOps.UpscaleBilinear(image, 1.5f);
            Run(sb, "up1.5  +hybrid    ", upb, s => new HybridBinarizer(s));
            Run(sb, "up1.5+med+hybrid  ", ImageOps.Median3(upb), s => new HybridBinarizer(s));
            GrayImage upb2 = ImageOps.UpscaleBilinear(image, 2f);
            Run(sb, "up2bl  +hybrid    ", upb2, s => new HybridBinarizer(s));
            Run(sb, "up2bl+med+hybrid  ", ImageOps.Median3(upb2), s => new HybridBinarizer(s));

            // Tiling: each tile decoded independently, with overlap so boundary codes are whole.
            RunGrid(sb, "grid800/200       ", image, 800, 200);
            // Step is tile minus overlap, here 500 − 150 = 350 pixels between tile origins.
            RunGrid(sb, "grid500/150       ", image, 500, 150);
            RunGrid(sb, "grid350/120       ", image, 350, 120);

            return sb.ToString();
        }

        /// <summary>
        ///  Finder-level probe: shows what the ZXing strict multi-finder and the loose scanner actually
        ///  find, per binarizer. This distinguishes a decoder problem (finders present, strict decode
        ///  failing) from a detection problem (loose needed too).
        /// </summary>
        public static string ProbeFinders(GrayImage image)
        {
            // Same image header as Probe; the sections below stop at finder detection and never
            // decode data.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("  image {0}x{1}", image.Width, image.Height));

            sb.AppendLine("  [ZXing 厳格 findMulti]");
            ProbeFindersWith(sb, "hybrid       ", image, s => new HybridBinarizer(s));
            ProbeFindersWith(sb, "adaptive     ", image, s => new ScanBinarizer(s, 31, 12));
            GrayImage up15 = ImageOps.UpscaleBilinear(image, 1.5f);
            ProbeFindersWith(sb, "up1.5+hybrid ", up15, s => new HybridBinarizer(s));

            sb.AppendLine("  [自作 寛容スキャナ LooseFinderScanner]");
            // Median3 is applied again for each call, so the two loose probes differ only in the
            // binarizer.
            ProbeLooseWith(sb, "median+adaptive ", ImageOps.Median3(image), s => new ScanBinarizer(s, 31, 12));
            ProbeLooseWith(sb, "median+hybrid   ", ImageOps.Median3(image), s => new HybridBinarizer(s));

            return sb.ToString();
        }

        /// <summary>
        /// Binarizes the image and lists the loose scanner's clusters, showing at most 12 centers
        /// with their module size and hit count.
        /// </summary>
        private static void ProbeLooseWith(StringBuilder sb, string label, GrayImage image,
            Func<LuminanceSource, Binarizer> build)
        {
            try
            {
                GrayLuminanceSource src = new GrayLuminanceSource(image);
                // Reading BlackMatrix is what triggers binarization of the whole image.
                BitMatrix bits = build(src).BlackMatrix;
                if (bits == null) { sb.AppendLine("    " + label + ": (no matrix)"); return; }
                // Tolerance 0.55 and minimum 6 hits equal Scan's defaults; the module-size range
                // and the raw-hit cap also keep their defaults.
                List<FinderCandidate> found = LooseFinderScanner.Scan(bits, 0.55f, 6);
                sb.AppendLine(string.Format("    {0}: {1} ファインダ候補クラスタ", label, found.Count));
                int shown = 0;
                foreach (FinderCandidate f in found)
                {
                    // shown++ compares before incrementing, so items 0 to 11 are printed and the
                    // 13th iteration writes the ellipsis and leaves the loop.
                    if (shown++ >= 12) { sb.AppendLine("        …"); break; }
                    sb.AppendLine(string.Format("        center({0:0},{1:0}) module~{2:0.0}px hits={3}",
                        f.X, f.Y, f.ModuleSize, f.Hits));
                }
            }
            catch (Exception ex)
            {
                sb.AppendLine("    " + label + ": " + ex.GetType().Name + " " + ex.Message);
            }
        }

        /// <summary>
        /// Binarizes the image and lists every finder triple ZXing's multi-finder returns with
        /// TRY_HARDER, without sampling or decoding a grid.
        /// </summary>
        private static void ProbeFindersWith(StringBuilder sb, string label, GrayImage image,
            Func<LuminanceSource, Binarizer> build)
        {
            try
            {
                GrayLuminanceSource src = new GrayLuminanceSource(image);
                BitMatrix bits = build(src).BlackMatrix;
                if (bits == null) { sb.AppendLine("    " + label + ": (no matrix)"); return; }

                MultiFinderPatternFinder finder = new MultiFinderPatternFinder(bits, null);
                Dictionary<DecodeHintType, object> hints = new Dictionary<DecodeHintType, object>
                {
                    { DecodeHintType.TRY_HARDER, true }
                };
                FinderPatternInfo[] found = finder.findMulti(hints);
                // A null result is reported as zero triples, the same as an empty array.
                int n = found == null ? 0 : found.Length;
                sb.AppendLine(string.Format("    {0}: {1} 三つ組", label, n));
                if (found != null)
                {
                    foreach (FinderPatternInfo info in found)
                    {
                        ZXing.ResultPoint tl = info.TopLeft, tr = info.TopRight, bl = info.BottomLeft;
                        // Only the top-left pattern's estimated module size is printed, even when
                        // the three patterns disagree.
                        sb.AppendLine(string.Format(
                            "        TL({0:0},{1:0}) TR({2:0},{3:0}) BL({4:0},{5:0}) module~{6:0.0}px",
                            tl.X, tl.Y, tr.X, tr.Y, bl.X, bl.Y, info.TopLeft.EstimatedModuleSize));
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception type is written here, unlike ProbeLooseWith, which also
                // appends the message.
                sb.AppendLine("    " + label + ": " + ex.GetType().Name);
            }
        }

        /// <summary>
        /// Decodes square tiles laid out every tile − overlap pixels and reports how many distinct
        /// texts were found. Example: width 1000, tile 800, overlap 200 gives step 600, so columns
        /// start at x = 0 (800 wide) and x = 600 (400 wide).
        /// </summary>
        private static void RunGrid(StringBuilder sb, string label, GrayImage image, int tile, int overlap)
        {
            int step = tile - overlap;
            HashSet<string> unique = new HashSet<string>();
            long ms = 0;
            int tiles = 0;
            try
            {
                Stopwatch sw = Stopwatch.StartNew();
                Dictionary<DecodeHintType, object> hints = new Dictionary<DecodeHintType, object>();
                hints[DecodeHintType.TRY_HARDER] = true;

                for (int y = 0; y < image.Height; y += step)
                {
                    // Tiles at the right and bottom edges are clipped to the image, so they can be
                    // smaller than tile.
                    int th = Math.Min(tile, image.Height - y);
                    // Edge strips narrower than 42 pixels are skipped and not counted as tiles.
                    if (th < 42) continue;
                    for (int x = 0; x < image.Width; x += step)
                    {
                        int tw = Math.Min(tile, image.Width - x);
                        if (tw < 42) continue;
                        tiles++;

                        GrayImage sub = image.Crop(x, y, tw, th);
                        GrayLuminanceSource src = new GrayLuminanceSource(sub);
                        HybridBinarizer binz = new HybridBinarizer(src);
                        BinaryBitmap bmap = new BinaryBitmap(binz);
                        QRCodeMultiReader reader = new QRCodeMultiReader();
                        // Each tile gets a fresh source, binarizer and reader, so nothing carries
                        // over between tiles.
                        Result[] found = reader.decodeMultiple(bmap, hints);
                        if (found != null)
                        {
                            foreach (Result r in found)
                            {
                                // The set deduplicates by text, so a code read in two overlapping
                                // tiles counts once, and so do distinct codes that hold identical
                                // text.
                                if (r.Text != null) unique.Add(r.Text);
                            }
                        }
                    }
                }
                sw.Stop();
                ms = sw.ElapsedMilliseconds;
            }
            catch (Exception ex)
            {
                // When any tile throws, the line carries only the message; the texts and timing
                // gathered so far are dropped.
                sb.AppendLine("    " + label + " : EX " + ex.Message);
                return;
            }
            sb.AppendLine(string.Format("    {0} : {1,3}  {2,5}ms  ({3} tiles)", label, unique.Count, ms, tiles));
        }

        /// <summary>
        /// Decodes the whole image once with the given binarizer and writes count, milliseconds and
        /// the first result's text, cut to 24 characters.
        /// </summary>
        private static void Run(StringBuilder sb, string label, GrayImage image, Func<LuminanceSource, Binarizer> build)
        {
            int count = 0;
            string first = "";
            long ms = 0;
            try
            {
                // The timing covers creating the source, binarizing (which happens during
                // decoding) and decoding, but not building the input image.
                Stopwatch sw = Stopwatch.StartNew();
                GrayLuminanceSource src = new GrayLuminanceSource(image);
                BinaryBitmap bitmap = new BinaryBitmap(build(src));
                QRCodeMultiReader reader = new QRCodeMultiReader();
                Dictionary<DecodeHintType, object> hints = new Dictionary<DecodeHintType, object>();
                hints[DecodeHintType.TRY_HARDER] = true;
                Result[] results = reader.decodeMultiple(bitmap, hints);
                sw.Stop();
                ms = sw.ElapsedMilliseconds;
                if (results != null)
                {
                    count = results.Length;
                    if (count > 0 && results[0].Text != null)
                    {
                        first = results[0].Text;
                        // Texts longer than 24 characters keep their first 24 characters followed
                        // by an ellipsis.
                        if (first.Length > 24) first = first.Substring(0, 24) + "…";
                    }
                }
            }
            catch (Exception ex)
            {
                // When decoding throws, count and ms stay 0 and the text column shows the
                // exception type.
                first = "EX:" + ex.GetType().Name;
            }
            sb.AppendLine(string.Format("    {0} : {1,3}  {2,5}ms  {3}", label, count, ms, first));
        }
    }
}
