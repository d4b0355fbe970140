using System;
using System.Collections.Generic;
using ZXing.Common;

namespace BelvoRo.EDocQR.Detection
{
    /// <summary>A finder (position-detection) pattern candidate: its center in pixels and its module size.</summary>
    public sealed class FinderCandidate
    {
        public float X;
        public float Y;
        public float ModuleSize;
        /// <summary>
        /// Raw hits merged into this cluster. X, Y and ModuleSize are the running means of those
        /// hits.
        /// </summary>
        public int Hits;    // number of consistent (horizontal+vertical) detections folded into this cluster
    }

    /// <summary>
    ///  Single-pass LOOSE QR finder-pattern scanner.
    ///
    ///  ZXing's FinderPatternFinder requires ALL THREE finders to appear at one consistent module size,
    ///  which a screen-photographed / smart-camera form frequently fails. This scanner performs the same
    ///  1:1:3:1:1 run-length + cross-check detection, but reports every plausible horizontal run
    ///  cross-checked vertically and clusters nearby detections into single centers.
    /// </summary>
    public static class LooseFinderScanner
    {
        public static List<FinderCandidate> Scan(BitMatrix bm, float tolerance = 0.55f, int minHits = 6,
            float minModuleSize = 2.5f, float maxModuleSize = 18f, int maxRawHits = 40000)
        {
            // The hit cap is checked only between rows, so the list can pass maxRawHits by one
            // row's worth of hits.
            List<float[]> raw = new List<float[]>(); // center x, center y, module size

            int maxI = bm.Height;
            // Row stride 2 (every other row); each hit is re-validated vertically.
            for (int i = 0; i < maxI && raw.Count < maxRawHits; i += 2)
            {
                ScanRow(bm, i, tolerance, minModuleSize, maxModuleSize, raw);
            }

            return Cluster(raw, minHits);
        }

        /// <summary>Collects horizontal 1:1:3:1:1 hits on row y, cross-checked vertically at the center.</summary>
        private static void ScanRow(BitMatrix bm, int y, float tol, float minModuleSize, float maxModuleSize, List<float[]> raw)
        {
            int width = bm.Width;
            List<int> counts = new List<int>();
            List<bool> runStates = new List<bool>();

            // Builds run lengths of equal pixels across the row. runStates[k] tells whether run k
            // is dark.
            bool currentPixel = bm[0, y];
            int count = 1;
            for (int i = 1; i < width; i++)
            {
                bool pixel = bm[i, y];
                if (pixel == currentPixel)
                {
                    count++;
                }
                else
                {
                    counts.Add(count);
                    runStates.Add(currentPixel);
                    currentPixel = pixel;
                    count = 1;
                }
            }
            counts.Add(count);
            runStates.Add(currentPixel);

            int positionAfter = 0;
            // Pattern needs counts starting on a dark run: [dark, light, dark, light, dark] = 5 runs.
            for (int index = 0; index + 4 < counts.Count; index++)
            {
                // positionAfter always holds the x where the current run starts, so it must
                // advance on skipped light runs too.
                if (!runStates[index]) { positionAfter += counts[index]; continue; }

                int[] c = { counts[index], counts[index + 1], counts[index + 2], counts[index + 3], counts[index + 4] };
                if (CheckRatio(c, tol))
                {
                    int total = c[0] + c[1] + c[2] + c[3] + c[4];
                    // A finder is 7 modules wide, so for a total of 21 px the module is 3 px.
                    float moduleSize = total / 7f;
                    if (moduleSize >= minModuleSize && moduleSize <= maxModuleSize)
                    {
                        // Midpoint of the five runs. Truncated to int for the vertical check.
                        float centerX = positionAfter + total / 2f;

                        float centerY;
                        if (VerticalCheck(bm, (int)centerX, y, tol, out centerY))
                        {
                            raw.Add(new float[] { centerX, centerY, moduleSize });
                        }
                    }
                }

                positionAfter += counts[index];
            }
        }

        /// <summary>Vertical cross-check through (x, y) for a finder-like 1:1:3:1:1 dark band.</summary>
        private static bool VerticalCheck(BitMatrix bm, int x, int y, float tol, out float cy)
        {
            cy = 0;
            int height = bm.Height;
            if (x < 0 || x >= bm.Width) return false;
            // The vertical check needs a dark pixel at the horizontal center; a light one rejects
            // the hit at once.
            if (!bm[x, y]) return false;

            int centerI = y;
            // Center band
            int i = 0;
            while (centerI - i - 1 >= 0 && bm[x, centerI - i - 1]) i++;
            int j = 0;
            while (centerI + j + 1 < height && bm[x, centerI + j + 1]) j++;
            // The dark run through y, with i pixels above and j below it.
            int centerVertical = i + j + 1;

            // Up band
            int upI = centerI - i - 1;
            int upGap = 0;
            while (upI >= 0 && !bm[x, upI]) { upGap++; upI--; }
            int upBlack = 0;
            // The outer bands stop at the image edge, so finders cut by the border give short
            // counts and usually fail the ratio.
            while (upI >= 0 && bm[x, upI]) { upBlack++; upI--; }

            // Down band
            int dnI = centerI + j + 1;
            int dnGap = 0;
            while (dnI < height && !bm[x, dnI]) { dnGap++; dnI++; }
            int dnBlack = 0;
            while (dnI < height && bm[x, dnI]) { dnBlack++; dnI++; }

            if (!CheckRatio(new int[] { upBlack, upGap, centerVertical, dnGap, dnBlack }, tol))
            {
                return false;
            }

            // Moves the center to the middle of the vertical center run. For i = 2 and j = 6, cy =
            // y + 2.
            cy = centerI + (j - i) / 2f;
            return true;
        }

        /// <summary>QR finder 1:1:3:1:1 ratio test with tolerance.</summary>
        private static bool CheckRatio(int[] c, float tol)
        {
            int totalFinderSize = c[0] + c[1] + c[2] + c[3] + c[4];
            // Under 7 pixels, a finder cannot hold one pixel per module.
            if (totalFinderSize < 7) return false;
            float moduleSize = totalFinderSize / 7f;
            if (moduleSize < 1f) return false;
            float maxVariance = moduleSize * tol;
            // The center band gets three times the allowance because it should span 3 modules.
            return Math.Abs(moduleSize - c[0]) < maxVariance &&
                   Math.Abs(moduleSize - c[1]) < maxVariance &&
                   Math.Abs(3 * moduleSize - c[2]) < 3 * maxVariance &&
                   Math.Abs(moduleSize - c[3]) < maxVariance &&
                   Math.Abs(moduleSize - c[4]) < maxVariance;
        }

        /// <summary>
        ///  Greedy clustering of raw hits into finder centers. Every hit is matched by a linear scan against
        ///  the running centroids; clusters with fewer than minHits hits are dropped.
        /// </summary>
        private static List<FinderCandidate> Cluster(List<float[]> raw, int minHits)
        {
            List<FinderCandidate> clusters = new List<FinderCandidate>();
            List<float> sumX = new List<float>();
            List<float> sumY = new List<float>();
            List<float> sumSize = new List<float>();

            foreach (float[] hit in raw)
            {
                float hx = hit[0], hy = hit[1], hs = hit[2];
                int target = -1;
                for (int i = 0; i < clusters.Count; i++)
                {
                    // Match radius scales with module size.
                    float radius = Math.Max(6f, clusters[i].ModuleSize * 2.5f);
                    if (Math.Abs(clusters[i].X - hx) <= radius && Math.Abs(clusters[i].Y - hy) <= radius)
                    {
                        // Takes the first cluster in range, not the nearest, so results depend on
                        // the order of the hits.
                        target = i;
                        break;
                    }
                }
                if (target < 0)
                {
                    clusters.Add(new FinderCandidate { X = hx, Y = hy, ModuleSize = hs, Hits = 1 });
                    sumX.Add(hx); sumY.Add(hy); sumSize.Add(hs);
                }
                else
                {
                    sumX[target] += hx; sumY[target] += hy; sumSize[target] += hs;
                    clusters[target].Hits++;
                    clusters[target].X = sumX[target] / clusters[target].Hits;
                    clusters[target].Y = sumY[target] / clusters[target].Hits;
                    clusters[target].ModuleSize = sumSize[target] / clusters[target].Hits;
                }
            }

            List<FinderCandidate> strong = new List<FinderCandidate>();
            foreach (FinderCandidate candidate in clusters)
            {
                // Row stride 2 means a finder 7 modules tall at module size s gives about 3.5*s
                // scan rows; with s = 2.5 that is roughly 8 hits, against minHits = 6.
                if (candidate.Hits >= minHits) strong.Add(candidate);
            }
            return strong;
        }
    }
}
