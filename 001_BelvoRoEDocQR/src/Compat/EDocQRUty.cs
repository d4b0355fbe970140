using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BelvoRo.EDocQR;
using BelvoRo.EDocQR.Imaging;

namespace BelvoRo.EDocQR.Compat
{
    /// <summary>
    /// Managed QR code decoder/encoder exposing the legacy EDocQRUty API
    /// (return values, return-size conventions and filled buffers), plus
    /// additive extensions (region of interest, time budget, result list).
    /// </summary>
    public sealed class EDocQRUty
    {
        public const int QRD_ERROR_SYMBLE_NOT_FOUND = 0;
        public const int QRD_ERROR_NOT_ENOUGH_MEMORY = -1;

        public const int QRE_ERROR_PARAMETER = 1;
        public const int QRE_ERROR_CAPACITY = 2;
        public const int QRE_ERROR_FILEWRITE = 3;
        public const int QRE_NOERROR = 0;

        private readonly QrDecoder _decoder = new QrDecoder();
        private readonly QrEncoder _encoder = new QrEncoder();

        /// <summary>Minimum accepted pixels per module (legacy name for MinimumModuleSize).</summary>
        private byte _minimumModuleSize = 1;
        /// <summary>Finder-pattern candidate limit passed to the decoder.</summary>
        private int _finderPatternLimit = 64;
        /// <summary>
        /// Soft time budget (milliseconds) for one DecodeBitmap call.
        /// 0 disables the budget.
        /// </summary>
        private int _timeBudgetMs = 8000;
        private List<QrSymbol> _results = new List<QrSymbol>();
        /// <summary>Whether the last DecodeBitmap call was cut short by _timeBudgetMs.</summary>
        public bool LastDecodeTimedOut { get; private set; }

        private byte _brightnessBorder;

        /// <summary>
        /// Decodes a DIB (see GrayImage.FromDib).
        /// leftPercent..bottomPercent define the search region in percent (0-100).
        /// Returns the number of QR symbols found, 0 if none is found,
        /// or QRD_ERROR_NOT_ENOUGH_MEMORY when memory runs out.
        /// </summary>
        public int DecodeBitmap(byte[] dibData, int leftPercent = 0, int topPercent = 0,
                                int rightPercent = 100, int bottomPercent = 100)
        {
            // Only the DIB overload turns an out-of-memory failure into
            // QRD_ERROR_NOT_ENOUGH_MEMORY; the Bitmap and file overloads let it propagate.
            try
            {
                GrayImage img = GrayImage.FromDib(dibData);
                return DecodeCore(img, leftPercent, topPercent, rightPercent, bottomPercent);
            }
            catch (OutOfMemoryException)
            {
                return QRD_ERROR_NOT_ENOUGH_MEMORY;
            }
        }

        public int DecodeBitmap(Bitmap bitmap, int leftPercent = 0, int topPercent = 0,
                                int rightPercent = 100, int bottomPercent = 100)
        {
            GrayImage img = GrayImage.FromBitmap(bitmap);
            return DecodeCore(img, leftPercent, topPercent, rightPercent, bottomPercent);
        }

        public int DecodeFile(string path, int leftPercent = 0, int topPercent = 0,
                              int rightPercent = 100, int bottomPercent = 100)
        {
            GrayImage img = GrayImage.FromFile(path);
            return DecodeCore(img, leftPercent, topPercent, rightPercent, bottomPercent);
        }

        private int DecodeCore(GrayImage img, int l, int t, int r, int b)
        {
            var opts = new DecodeOptions
            {
                BrightnessBorder = _brightnessBorder,
                MinimumModuleSize = _minimumModuleSize,
                FinderPatternLimit = _finderPatternLimit,
                TimeBudgetMs = _timeBudgetMs,
                DetectMultiple = true,
                TryHarder = true,
            };
            // The region is applied only when it narrows the image; a right or bottom above 100 is
            // treated like 100 and still leaves the whole image searched when left and top are 0.
            if (l != 0 || t != 0 || r < 100 || b < 100)
                opts.Region = new RegionPercent(l, t, r, b);

            DecodeResult res = _decoder.Decode(img, opts);
            // Set on every decode, so the flag describes only the most recent call.
            LastDecodeTimedOut = res.TimedOut;
            // Each decode replaces the previous result list, so every index-based getter refers to
            // the most recent call only, including a call that found nothing.
            _results = new List<QrSymbol>(res.Symbols);
            return _results.Count;
        }

        /// <summary>Number of data bytes of symbol <paramref name="index"/>, -1 if the index is invalid.</summary>
        public int GetDecodeDataSize(int index)
        {
            if (!Valid(index)) return -1;
            byte[] d = _results[index].Bytes;
            // A symbol with null Bytes reports size 0, matching the empty array returned by
            // GetDecodeDataByteArray.
            return d != null ? d.Length : 0;
        }

        /// <summary>Legacy byte accessor. New code should use GetDecodeDataString.</summary>
        public byte[] GetDecodeData(int index)
        {
            return GetDecodeDataByteArray(index);
        }

        public string GetDecodeDataString(int index)
        {
            if (!Valid(index)) return null;
            // Never returns null for a valid index, so null from this method means only an invalid
            // index.
            return _results[index].Text ?? string.Empty;
        }

        public byte[] GetDecodeDataByteArray(int index)
        {
            if (!Valid(index)) return null;
            return _results[index].Bytes ?? new byte[0];
        }

        public int GetDecodeVersion(int index) { return Valid(index) ? _results[index].Version : -1; }
        public int GetDecodeLevel(int index) { return Valid(index) ? (int)_results[index].Level : -1; }
        public int GetDecodeMaskingNo(int index) { return Valid(index) ? _results[index].MaskPattern : -1; }

        /// <summary>
        /// Structured-append information of a symbol: fills the sequence number and
        /// parity and returns the symbol count.
        /// Returns -1 if the index is invalid, 0 if the symbol is not structured-append.
        /// </summary>
        public int GetConcatenationInfo(int index, out int sequenceNo, out byte checkDigit)
        {
            // Outputs are zeroed first so callers see 0 for both when the index is invalid or the
            // symbol is not structured-append.
            sequenceNo = 0;
            checkDigit = 0;
            if (!Valid(index)) return -1;
            QrConcatenation c = _results[index].Concatenation;
            if (c == null || !c.IsStructuredAppend) return 0;
            sequenceNo = c.Sequence;
            checkDigit = c.Parity;
            return c.Count;
        }

        /// <summary>Fills position[0..7] with the four corner coordinates; returns 0 on success.</summary>
        public int GetSymbolePosition(int index, int[] position)
        {
            // position must hold at least 8 ints; only the first 8 are written, as four x,y pairs.
            if (!Valid(index) || position == null || position.Length < 8) return -1;
            Array.Copy(_results[index].Position.ToArray(), position, 8);
            return 0;
        }

        public void SetBrightnessBorder(byte border) { _brightnessBorder = border; }

        /// <summary>
        /// Minimum accepted pixels per module (legacy name kept for compatibility).
        /// Forwarded to DecodeOptions.MinimumModuleSize.  Values below 1 are raised to 1.
        /// </summary>
        public void SetMinimumModuleSize(byte size) { _minimumModuleSize = size < 1 ? (byte)1 : size; }

        /// <summary>
        /// Finder-pattern candidate limit.  Values below 3 are raised to 3.
        /// </summary>
        public void SetFinderPatternLimit(int limit) { _finderPatternLimit = limit < 3 ? 3 : limit; }

        /// <summary>Soft decode time budget in milliseconds. 0 disables it.</summary>
        public void SetTimeBudget(int milliseconds) { _timeBudgetMs = milliseconds < 0 ? 0 : milliseconds; }

        /// <summary>
        /// Writes up to <paramref name="length"/> characters of <paramref name="data"/>
        /// (all of it when length is 0) as a QR code image.
        /// </summary>
        /// <param name="level">0 = L, 1 = M, 2 = Q, 3 = H.</param>
        /// <param name="version">1-40, otherwise 0 (automatic).</param>
        public int EncodeBitmap(string filePath, string data, int length = 0,
                                int moduleSize = 4, int level = 1, int version = 1, bool autoExtent = true)
        {
            if (string.IsNullOrEmpty(filePath) || data == null) return QRE_ERROR_PARAMETER;
            if (level < 0 || level > 3) return QRE_ERROR_PARAMETER;
            // A length of 0, a negative one, or one not shorter than the text encodes the whole
            // string; for example length 5 on "ABCDEFG" encodes "ABCDE".
            string text = (length > 0 && length < data.Length) ? data.Substring(0, length) : data;

            var opts = new EncodeOptions
            {
                ModuleSize = moduleSize,
                Level = (EcLevel)level,
                Version = version >= 1 && version <= 40 ? version : 0,
                AutoExtent = autoExtent,
                CharacterSet = "SHIFT_JIS",
            };

            EncodeResult er;
            try
            {
                er = _encoder.Encode(text, opts);
            }
            catch
            {
                // Every encoder failure is reported as a capacity error, whatever its actual
                // cause.
                return QRE_ERROR_CAPACITY;
            }

            try
            {
                // The bitmap is disposed even when Save throws; any save failure maps to
                // QRE_ERROR_FILEWRITE.
                using (er.Bitmap)
                    er.Bitmap.Save(filePath, ImageFormatFromPath(filePath));
                return QRE_NOERROR;
            }
            catch
            {
                return QRE_ERROR_FILEWRITE;
            }
        }

        /// <summary>Smallest version that fits <paramref name="data"/> at the level, or 0 on invalid input.</summary>
        public int CheckEncodeVersion(string data, int level = 1)
        {
            // Null data or an out-of-range level gives 0, the same value as the documented
            // invalid-input result.
            if (data == null || level < 0 || level > 3) return 0;
            return _encoder.CheckVersion(data, (EcLevel)level);
        }

        /// <summary>Extension (additive): the symbols found by the most recent decode call.</summary>
        public IList<QrSymbol> Results { get { return _results; } }

        private bool Valid(int index)
        {
            // Guards every per-symbol getter; negative or too-large indexes are rejected rather
            // than throwing.
            return _results != null && index >= 0 && index < _results.Count;
        }

        private static ImageFormat ImageFormatFromPath(string path)
        {
            // Matching is case-insensitive, so ".PNG" selects PNG.
            string ext = (Path.GetExtension(path) ?? string.Empty).ToLowerInvariant();
            switch (ext)
            {
                case ".png": return ImageFormat.Png;
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".gif": return ImageFormat.Gif;
                case ".tif":
                case ".tiff": return ImageFormat.Tiff;
                // Unknown or missing extensions are written as BMP.
                default: return ImageFormat.Bmp;
            }
        }
    }
}
