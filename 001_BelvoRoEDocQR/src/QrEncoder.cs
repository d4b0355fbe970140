/*
 * Renders text or raw bytes as a QR image with ZXing's internal encoder. Both Encode overloads
 * settle on a character set and call EncodeCore. EncodeCore gets a QRCode from TryEncode, draws
 * its module matrix with Render, and reports the version, level and mask actually used. Save also
 * writes the image to disk in a format chosen from the file extension. CheckVersion runs the
 * encoder alone to find the smallest version for a text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

namespace BelvoRo.EDocQR
{
    /// <summary>Encode options: module size, version, auto extent increase, quiet-zone margin, character encoding and colors.</summary>
    public sealed class EncodeOptions
    {
        /// <summary>Pixels per module.</summary>
        public int ModuleSize { get; set; } = 4;
        /// <summary>Error correction level (L/M/Q/H).</summary>
        public EcLevel Level { get; set; } = EcLevel.M;
        /// <summary>Version (capacity level). 0 = automatic (smallest fit).</summary>
        public int Version { get; set; }
        /// <summary>When a version is forced and capacity overflows, fall back to the automatic version.</summary>
        public bool AutoExtent { get; set; } = true;
        /// <summary>Quiet zone in modules. 0 allowed.</summary>
        public int Margin { get; set; } = 4;
        /// <summary>Character encoding. "" or null means SHIFT_JIS.</summary>
        public string CharacterSet { get; set; } = "SHIFT_JIS";
        /// <summary>Module color (dark cells).</summary>
        public Color Foreground { get; set; } = Color.Black;
        /// <summary>Color of non-module / quiet zone cells.</summary>
        public Color Background { get; set; } = Color.White;

        public EncodeOptions Clone()
        {
            return new EncodeOptions
            {
                ModuleSize = this.ModuleSize,
                Level = this.Level,
                Version = this.Version,
                AutoExtent = this.AutoExtent,
                Margin = this.Margin,
                CharacterSet = this.CharacterSet,
                Foreground = this.Foreground,
                Background = this.Background
            };
        }
    }

    /// <summary>Encoding result containing the generated image and meta information. version = actual version used; level = error correction level used.</summary>
    public sealed class EncodeResult
    {
        /// <summary>
        /// A fresh bitmap is created for each encode and is not disposed here, so disposing it is
        /// left to whoever holds the result.
        /// </summary>
        public Bitmap Bitmap { get; internal set; }
        public int Version { get; internal set; }
        public EcLevel Level { get; internal set; }
        public int MaskPattern { get; internal set; }
    }

    /// <summary>Encoder implementation based on ZXing's QR encoding. Save wraps Encode and outputs in a format inferred from the path.</summary>
    public sealed class QrEncoder
    {
        public EncodeResult Encode(string data, EncodeOptions options = null)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            EncodeOptions opt = (options != null) ? options : new EncodeOptions();
            // An empty or null CharacterSet falls back to SHIFT_JIS, the same value as the
            // default.
            string charset = string.IsNullOrEmpty(opt.CharacterSet) ? "SHIFT_JIS" : opt.CharacterSet;
            return EncodeCore(data, charset, opt);
        }

        public EncodeResult Encode(byte[] data, EncodeOptions options = null)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            EncodeOptions opt = (options != null) ? options : new EncodeOptions();
            // ISO-8859-1 maps each byte 0–255 to the character with the same code, so the string
            // carries the bytes unchanged, and encoding it with that charset restores them
            // exactly.
            string content = Encoding.GetEncoding("ISO-8859-1").GetString(data);
            return EncodeCore(content, "ISO-8859-1", opt);
        }

        public EncodeResult Save(string path, string data, EncodeOptions options = null)
        {
            EncodeResult er = this.Encode(data, options);
            // If choosing the format or writing the file fails, the bitmap is disposed before
            // rethrowing; on success the caller gets it in the result.
            try
            {
                ImageFormat fmt = FormatFromPath(path);
                er.Bitmap.Save(path, fmt);
            }
            catch
            {
                er.Bitmap.Dispose();
                throw;
            }
            return er;
        }

        /// <summary>Compute the minimum version (capacity level) for data × error correction level. Returns 0 when encoding fails.</summary>
        public int CheckVersion(string data, EcLevel level)
        {
            try
            {
                Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
                // Always measures with SHIFT_JIS, whatever EncodeOptions.CharacterSet says, so the
                // answer matches Encode only for that character set.
                hints[EncodeHintType.CHARACTER_SET] = "SHIFT_JIS";
                // A null text is measured as empty rather than throwing. Any encoder exception,
                // for example data beyond the largest capacity, yields 0.
                ZXing.QrCode.Internal.QRCode qr = ZXing.QrCode.Internal.Encoder.encode(data ?? string.Empty, ToZXingLevel(level), hints);
                return (qr != null && qr.Version != null) ? qr.Version.VersionNumber : 0;
            }
            catch
            {
                return 0;
            }
        }

        private EncodeResult EncodeCore(string content, string charset, EncodeOptions opt)
        {
            ZXing.QrCode.Internal.QRCode qr = TryEncode(content, charset, opt.Level, opt.Version, opt.AutoExtent);
            // A null result or a null matrix becomes one exception type for callers.
            if (qr == null || qr.Matrix == null)
            {
                throw new InvalidOperationException("QR encode failed (capacity overflow or invalid parameter).");
            }
            Bitmap bmp = Render(qr, opt);
            EncodeResult er = new EncodeResult();
            er.Bitmap = bmp;
            // The version is read from the code actually produced, so it can differ from the
            // requested Version when AutoExtent fell back to automatic sizing.
            er.Version = (qr.Version != null) ? qr.Version.VersionNumber : 0;
            er.Level = FromZXingLevel(qr.ECLevel);
            // The mask pattern is the one chosen by the ZXing encoder.
            er.MaskPattern = qr.MaskPattern;
            return er;
        }

        /// <summary>Encode with retry: if a forced version fails and AutoExtent is enabled, encode again with the automatic version; otherwise rethrow.</summary>
        private static ZXing.QrCode.Internal.QRCode TryEncode(string content, string charset, EcLevel level, int version, bool autoExtent)
        {
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
            hints[EncodeHintType.CHARACTER_SET] = charset;
            // Only 1–40 counts as a forced version; 0 and any other value go straight to automatic
            // sizing.
            if (version >= 1 && version <= 40)
            {
                hints[EncodeHintType.QR_VERSION] = version;
                try
                {
                    return ZXing.QrCode.Internal.Encoder.encode(content, ToZXingLevel(level), hints);
                }
                catch
                {
                    // Without AutoExtent the encoder's exception reaches the caller unchanged.
                    // With it, the version hint is removed and the same content is encoded again,
                    // and that attempt can still throw.
                    if (!autoExtent)
                    {
                        throw;
                    }
                    hints.Remove(EncodeHintType.QR_VERSION);
                }
            }
            return ZXing.QrCode.Internal.Encoder.encode(content, ToZXingLevel(level), hints);
        }

        private static Bitmap Render(ZXing.QrCode.Internal.QRCode qr, EncodeOptions opt)
        {
            ByteMatrix bm = qr.Matrix;
            int n = bm.Width;
            // A module size below 1 is raised to 1 and a negative margin becomes 0, so the bitmap
            // always has a positive size.
            int module = (opt.ModuleSize < 1) ? 1 : opt.ModuleSize;
            int margin = (opt.Margin < 0) ? 0 : opt.Margin;
            // Side length in pixels. Version 1 has 21 modules, so with margin 4 and module size 4
            // the image is (21 + 8) × 4 = 116 px square.
            int total = (n + margin * 2) * module;
            Bitmap bmp = new Bitmap(total, total, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bmp))
            using (SolidBrush back = new SolidBrush(opt.Background))
            using (SolidBrush fore = new SolidBrush(opt.Foreground))
            {
                // The whole image, quiet zone included, is filled with Background first; the dark
                // cells are painted over it.
                g.FillRectangle(back, 0, 0, total, total);
                for (int y = 0; y < n; y++)
                {
                    for (int x = 0; x < n; x++)
                    {
                        // Only cells equal to 1 are painted; any other value stays background.
                        if (bm[x, y] == 1)
                        {
                            int px = (x + margin) * module;
                            int py = (y + margin) * module;
                            g.FillRectangle(fore, px, py, module, module);
                        }
                    }
                }
            }
            return bmp;
        }

        /// <summary>
        /// Any level other than L, Q or H maps to M, the EncodeOptions default.
        /// </summary>
        private static ZXing.QrCode.Internal.ErrorCorrectionLevel ToZXingLevel(EcLevel level)
        {
            if (level == EcLevel.L)
            {
                return ZXing.QrCode.Internal.ErrorCorrectionLevel.L;
            }
            if (level == EcLevel.Q)
            {
                return ZXing.QrCode.Internal.ErrorCorrectionLevel.Q;
            }
            if (level == EcLevel.H)
            {
                return ZXing.QrCode.Internal.ErrorCorrectionLevel.H;
            }
            return ZXing.QrCode.Internal.ErrorCorrectionLevel.M;
        }

        /// <summary>
        /// The reverse mapping also falls back to M for any level it does not recognize.
        /// </summary>
        private static EcLevel FromZXingLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel level)
        {
            if (level == ZXing.QrCode.Internal.ErrorCorrectionLevel.L)
            {
                return EcLevel.L;
            }
            if (level == ZXing.QrCode.Internal.ErrorCorrectionLevel.Q)
            {
                return EcLevel.Q;
            }
            if (level == ZXing.QrCode.Internal.ErrorCorrectionLevel.H)
            {
                return EcLevel.H;
            }
            return EcLevel.M;
        }

        private static ImageFormat FormatFromPath(string path)
        {
            // Lower-casing makes the match case-insensitive. A null path gives an empty extension
            // here, and an unknown or missing extension saves as PNG.
            string ext = (Path.GetExtension(path) ?? string.Empty).ToLowerInvariant();
            switch (ext)
            {
                case ".bmp": return ImageFormat.Bmp;
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".gif": return ImageFormat.Gif;
                case ".tif":
                case ".tiff": return ImageFormat.Tiff;
                default: return ImageFormat.Png;
            }
        }
    }
}
