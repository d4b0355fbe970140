using ZXing;
using ZXing.Common;

namespace BelvoRo.EDocQR.Imaging
{
    /// <summary>
    ///  Local-mean binarizer for screen-photographed / scanned forms. The mean over a square window is taken
    ///  from an integral image; a pixel is BLACK when it lies the given percentage below that local mean.
    ///  With a fixed threshold > 0, a flat global threshold is applied to every pixel instead.
    /// </summary>
    internal sealed class ScanBinarizer : Binarizer
    {
        private readonly int _windowSize;
        private readonly int _thresholdPercent;
        private readonly int _fixedThreshold;   // >0: flat threshold on every pixel
        private BitMatrix _matrix;

        public ScanBinarizer(LuminanceSource source, int windowSize = 31, int thresholdPercent = 12, int fixedThreshold = 0)
            : base(source)
        {
            // Windows below 3 would make half zero, so each pixel would be compared only with
            // itself.
            _windowSize = windowSize < 3 ? 3 : windowSize;
            _thresholdPercent = thresholdPercent;
            _fixedThreshold = fixedThreshold;
        }

        public override Binarizer createBinarizer(LuminanceSource source)
        {
            return new ScanBinarizer(source, _windowSize, _thresholdPercent, _fixedThreshold);
        }

        public override BitMatrix BlackMatrix
        {
            // Computed once and cached, so later row requests reuse the same matrix.
            get { if (_matrix == null) _matrix = Compute(); return _matrix; }
        }

        public override BitArray getBlackRow(int y, BitArray row)
        {
            return BlackMatrix.getRow(y, row);
        }

        private BitMatrix Compute()
        {
            int w = Width, h = Height;
            byte[] lum = LuminanceSource.Matrix;
            BitMatrix matrix = new BitMatrix(w, h);

            if (_fixedThreshold > 0)
            {
                // Flat global threshold.
                int t = _fixedThreshold;
                for (int row = 0; row < h; row++)
                {
                    int rowOffset = row * w;
                    for (int x = 0; x < w; x++)
                    {
                        // Pixels at or below the threshold count as dark, so 255 marks the whole
                        // image black.
                        if (lum[rowOffset + x] <= t) matrix[x, row] = true;
                    }
                }
                return matrix;
            }

            // Integral image over luminance.
            int stride = w + 1;
            long[] integral = new long[stride * (h + 1)];
            for (int y = 0; y < h; y++)
            {
                long rowSum = 0;
                int srcRow = y * w, curRow = (y + 1) * stride, prevRow = y * stride;
                for (int x = 0; x < w; x++)
                {
                    rowSum += lum[srcRow + x];
                    integral[curRow + (x + 1)] = integral[prevRow + (x + 1)] + rowSum;
                }
            }

            int half = _windowSize / 2;
            // For percent 12, keep is 88: a pixel of 88 against a local mean of 100 is black, and
            // 89 is not.
            int keepPercent = 100 - _thresholdPercent;            // black if value*100 <= mean*keep

            for (int y = 0; y < h; y++)
            {
                int minY = y - half < 0 ? 0 : y - half;
                int maxY = y + half >= h ? h - 1 : y + half;
                int curRow = y * w;
                int y0Base = minY * stride;
                int y1Base = (maxY + 1) * stride;

                for (int x = 0; x < w; x++)
                {
                    int minX = x - half < 0 ? 0 : x - half;
                    int maxX = x + half >= w ? w - 1 : x + half;

                    long sum = integral[y1Base + (maxX + 1)] - integral[y0Base + (maxX + 1)]
                             - integral[y1Base + minX] + integral[y0Base + minX];
                    int area = (maxX - minX + 1) * (maxY - minY + 1);
                    int value = lum[curRow + x];

                    // Integer comparison: value*100 <= mean*keep, with mean = sum/area.
                    if ((long)value * area * 100L <= sum * keepPercent)
                    {
                        matrix[x, y] = true;
                    }
                }
            }
            return matrix;
        }
    }
}
