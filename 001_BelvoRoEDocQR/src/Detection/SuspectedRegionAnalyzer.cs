/*
 * Estimates where undecoded QR symbols may be: binarizes the image with ScanBinarizer, runs
 * LooseFinderScanner on the result, discards candidates inside the boxes of already decoded
 * symbols grown by a margin, and turns each remaining candidate into a square region graded by its
 * hit count. Regions are returned sorted by confidence and capped at MaxRegions; a binarizer
 * failure or no candidates gives an empty list.
 */
using System;
using System.Collections.Generic;
using BelvoRo.EDocQR.Imaging;
using ZXing.Common;

namespace BelvoRo.EDocQR.Detection
{
    /// <summary>
    /// 拾えなかった QRの領域を推定する方式。
    /// 緩いファインダーパターン走査で候補を拾い、復号済み QR の周辺を除いて返す。
    /// </summary>
    internal static class SuspectedRegionAnalyzer
    {
        /// <summary>
        /// 推測領域に返す上限数。ノイズで候補を無制限に増やさないための安全弁。
        /// </summary>
        private const int MaxRegions = 40;

        /// <summary>
        /// 二値化とファインダーパターン走査から、復号済み QR 以外の QR候補領域を推定する。
        /// </summary>
        public static List<SuspectedRegion> Analyze(GrayImage image, IList<QrSymbol> decoded, float minModuleSize)
        {
            List<SuspectedRegion> result = new List<SuspectedRegion>();

            BitMatrix matrix;
            try
            {
                ScanBinarizer binarizer = new ScanBinarizer(new GrayLuminanceSource(image), 31, 12, 0);
                matrix = binarizer.BlackMatrix;
            }
            catch
            {
                return result;
            }
            if (matrix == null)
            {
                return result;
            }

            List<FinderCandidate> candidates = LooseFinderScanner.Scan(matrix, 0.55f, 6, minModuleSize, 18f, 40000);
            if (candidates.Count == 0)
            {
                return result;
            }

            List<int[]> decodedBoxes = new List<int[]>();
            if (decoded != null)
            {
                foreach (QrSymbol s in decoded)
                {
                    int[] box = BoundingBox(s.Position);
                    // Each side grows by a sixth of the box size plus 6 pixels; a 120-pixel-wide
                    // box grows by 26 on each side, to 172 pixels.
                    int marginX = (box[2] - box[0]) / 6 + 6;
                    int marginY = (box[3] - box[1]) / 6 + 6;
                    decodedBoxes.Add(new int[]
                    {
                        box[0] - marginX,
                        box[1] - marginY,
                        box[2] + marginX,
                        box[3] + marginY
                    });
                }
            }

            List<SuspectedRegion> regions = new List<SuspectedRegion>();
            foreach (FinderCandidate c in candidates)
            {
                // Only the candidate's center is tested, edges included, against every grown box.
                if (InAnyBox((int)c.X, (int)c.Y, decodedBoxes))
                {
                    continue;
                }
                // The region extends 12 module sizes from the candidate center on each side,
                // clipped to the image; module size 4 at x=10 gives mod 48, left 0 and right 58.
                int mod = (int)(c.ModuleSize * 12f);
                int left = Math.Max(0, (int)c.X - mod);
                int top = Math.Max(0, (int)c.Y - mod);
                int right = Math.Min(image.Width, (int)c.X + mod);
                int bottom = Math.Min(image.Height, (int)c.Y + mod);
                // FinderCount is always 1 here; 14 or more hits is High, 9 to 13 Medium, fewer
                // Low.
                regions.Add(new SuspectedRegion
                {
                    Left = left,
                    Top = top,
                    Width = right - left,
                    Height = bottom - top,
                    Center = new QrPoint((int)c.X, (int)c.Y),
                    ModuleSize = c.ModuleSize,
                    FinderCount = 1,
                    Confidence = c.Hits >= 14 ? SuspectConfidence.High : c.Hits >= 9 ? SuspectConfidence.Medium : SuspectConfidence.Low
                });
            }

            // Sorts by descending Confidence value before the cap, so truncation keeps the highest
            // levels; List.Sort is unstable, so order within one level is not fixed.
            regions.Sort(delegate(SuspectedRegion a, SuspectedRegion b) { return b.Confidence.CompareTo(a.Confidence); });
            if (regions.Count > MaxRegions)
            {
                regions = regions.GetRange(0, MaxRegions);
            }
            return regions;
        }

        private static int[] BoundingBox(QrPosition p)
        {
            int minX = Math.Min(Math.Min(p.TopLeft.X, p.TopRight.X), Math.Min(p.BottomLeft.X, p.BottomRight.X));
            int minY = Math.Min(Math.Min(p.TopLeft.Y, p.TopRight.Y), Math.Min(p.BottomLeft.Y, p.BottomRight.Y));
            int maxX = Math.Max(Math.Max(p.TopLeft.X, p.TopRight.X), Math.Max(p.BottomLeft.X, p.BottomRight.X));
            int maxY = Math.Max(Math.Max(p.TopLeft.Y, p.TopRight.Y), Math.Max(p.BottomLeft.Y, p.BottomRight.Y));
            return new int[] { minX, minY, maxX, maxY };
        }

        /// <summary>
        /// Bounds are inclusive on all four sides.
        /// </summary>
        private static bool InAnyBox(int x, int y, List<int[]> boxes)
        {
            foreach (int[] b in boxes)
            {
                if (x >= b[0] && x <= b[2] && y >= b[1] && y <= b[3])
                {
                    return true;
                }
            }
            return false;
        }
    }
}
