/*
 * Turns bitmaps, image files and headerless Windows DIBs into a single-channel luminance buffer
 * and hands that buffer to ZXing. File and DIB input are both decoded by GDI+ into a Bitmap and
 * then passed through FromBitmap, so every built GrayImage gets the same BT.601 weighting. Crop
 * copies rows into a new buffer and clips to the image. GrayLuminanceSource wraps the buffer
 * itself without copying, and its crop throws on any rectangle outside the image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ZXing;

namespace BelvoRo.EDocQR.Imaging
{
    /// <summary>Luminance image passed to the QR detection engine. Can be built from a bitmap, an image file or an uncompressed DIB.</summary>
    public sealed class GrayImage
    {
        /// <summary>Luminance array (width × height, top-left origin, row-major order, 1 byte per pixel).</summary>
        public byte[] Luminance { get; }
        /// <summary>Image width (pixels).</summary>
        public int Width { get; }
        /// <summary>Image height (pixels).</summary>
        public int Height { get; }

        /// <summary>
        /// Only checks that the array holds at least width × height bytes. A longer array is
        /// accepted, because all row arithmetic uses y × Width and never reaches the tail. Width
        /// and height are not checked for sign.
        /// </summary>
        public GrayImage(byte[] luminance, int width, int height)
        {
            if (luminance == null)
            {
                throw new ArgumentNullException("luminance");
            }
            if (luminance.Length < width * height)
            {
                throw new ArgumentException("luminance array too small");
            }
            this.Luminance = luminance;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>Convert a <see cref="Bitmap"/> to a grayscale luminance image. ITU-R BT.601 weights (77R+150G+29B)>>8.</summary>
        public static GrayImage FromBitmap(Bitmap bmp)
        {
            if (bmp == null)
            {
                throw new ArgumentNullException("bmp");
            }
            int w = bmp.Width;
            int h = bmp.Height;
            byte[] lum = new byte[w * h];
            Rectangle rect = new Rectangle(0, 0, w, h);
            // Locking as Format32bppArgb makes GDI+ convert whatever the source pixel format is,
            // indexed or 24-bit for example, into 4-byte BGRA, so the loop below needs only one
            // layout.
            BitmapData data = bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                int stride = data.Stride;
                // The whole locked block, padding included, is copied to managed memory in one
                // call. Rows are then addressed by stride, so any padding at a row end is skipped.
                byte[] raw = new byte[stride * h];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, raw, 0, raw.Length);
                for (int y = 0; y < h; y++)
                {
                    int srcRow = y * stride;
                    int dstRow = y * w;
                    for (int x = 0; x < w; x++)
                    {
                        int i = srcRow + x * 4; // BGRA
                        // Alpha at i + 3 is never read, so transparent pixels count by their
                        // colour channels alone.
                        int b = raw[i];
                        int g = raw[i + 1];
                        // The weights sum to 256, so the result always fits a byte: white (255,
                        // 255, 255) gives 255 × 256 >> 8 = 255, and pure red gives 255 × 77 >> 8 =
                        // 76.
                        int r = raw[i + 2];
                        // ITU-R BT.601 luminance (77R+150G+29B)/256
                        lum[dstRow + x] = (byte)((r * 77 + g * 150 + b * 29) >> 8);
                    }
                }
            }
            finally
            {
                // Unlocking in finally releases the bitmap even if the copy or the loop throws.
                bmp.UnlockBits(data);
            }
            return new GrayImage(lum, w, h);
        }

        /// <summary>Read any image file (BMP/TIFF/PNG/JPEG etc.) from disk and convert it to grayscale.</summary>
        public static GrayImage FromFile(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("image file not found", path);
            }
            // Reading the bytes first means the file is closed before GDI+ works on the image. A
            // Bitmap built on a stream needs that stream open for its lifetime, and the nested
            // using blocks keep it open until FromBitmap has copied the pixels.
            byte[] bytes = File.ReadAllBytes(path);
            using (MemoryStream ms = new MemoryStream(bytes))
            using (Bitmap bmp = new Bitmap(ms))
            {
                return FromBitmap(bmp);
            }
        }

        /// <summary>Decode a Windows DIB (BITMAPINFOHEADER + palette + pixels) by prefixing a file header, and convert it to grayscale.</summary>
        public static GrayImage FromDib(byte[] dib)
        {
            if (dib == null)
            {
                throw new ArgumentNullException("dib");
            }
            if (dib.Length < 40)
            {
                throw new ArgumentException("DIB too small");
            }
            // Fields are read at fixed BITMAPINFOHEADER offsets: header size at 0, bit count at
            // 14, compression at 16 and colours used at 32.
            int dibHeaderSize = BitConverter.ToInt32(dib, 0);
            int bitCount = BitConverter.ToInt16(dib, 14);
            int colorsUsed = BitConverter.ToInt32(dib, 32); // offset 32 of BITMAPINFOHEADER = biClrUsed
            int paletteEntries = 0;
            if (bitCount <= 8)
            {
                // At 8 bits or fewer a palette follows the header. When biClrUsed is 0 the palette
                // holds the full 2^bitCount entries, for example 256 entries (1024 bytes) for
                // 8-bit.
                paletteEntries = (colorsUsed != 0) ? colorsUsed : (1 << bitCount);
            }
            int paletteSize = paletteEntries * 4; // RGBQUAD are 4 bytes per entry
            if (dibHeaderSize == 40 && BitConverter.ToInt32(dib, 16) == 3)
            {
                // BI_BITFIELDS: three DWORD colour masks follow a 40-byte header.
                paletteSize += 12;
            }
            // The file header must point at the pixels: 14 file-header bytes, then the DIB header,
            // then palette or masks. An 8-bit DIB with a 40-byte header and full palette gives 14
            // + 40 + 1024 = 1078; a 24-bit one with no palette gives 54.
            int pixelOffset = 14 + dibHeaderSize + paletteSize;
            // The file is the DIB with 14 bytes in front, and bfSize records that total length.
            int bfSize = 14 + dib.Length;
            byte[] file = new byte[bfSize];
            // BITMAPFILEHEADER (14 bytes): "BM" + file size + reserved + pixel data offset
            file[0] = 0x42;
            file[1] = 0x4D;
            WriteInt32(file, 2, bfSize);
            WriteInt32(file, 6, 0);
            WriteInt32(file, 10, pixelOffset);
            Buffer.BlockCopy(dib, 0, file, 14, dib.Length);
            using (MemoryStream ms = new MemoryStream(file))
            using (Bitmap bmp = new Bitmap(ms))
            {
                return FromBitmap(bmp);
            }
        }

        /// <summary>Crop a sub-region as a new image. Coordinates outside the range are clipped; the whole image returns this instance.</summary>
        public GrayImage Crop(int left, int top, int width, int height)
        {
            // Clipping shrinks the size by whatever lies outside. left = -10, width = 50 becomes
            // left = 0, width = 40. On a 100-px-wide image, left = 80, width = 50 becomes width =
            // 20.
            if (left < 0) { width += left; left = 0; }
            if (top < 0) { height += top; top = 0; }
            if (left + width > this.Width) { width = this.Width - left; }
            if (top + height > this.Height) { height = this.Height - top; }
            // A region wholly outside the image ends up with a non-positive size and is rejected
            // rather than returned as an empty image.
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException("empty crop region");
            }
            // Callers can get this same instance back, sharing its Luminance array, so a crop
            // result is not always an independent copy.
            if (left == 0 && top == 0 && width == this.Width && height == this.Height)
            {
                return this;
            }
            byte[] dst = new byte[width * height];
            for (int y = 0; y < height; y++)
            {
                // Each destination row is one contiguous span of the source row, starting at the
                // clipped left edge.
                Buffer.BlockCopy(this.Luminance, (top + y) * this.Width + left, dst, y * width, width);
            }
            return new GrayImage(dst, width, height);
        }

        /// <summary>
        /// Writes the value little-endian, as BITMAPFILEHEADER fields require, whatever the host
        /// byte order.
        /// </summary>
        private static void WriteInt32(byte[] buf, int offset, int value)
        {
            buf[offset] = (byte)(value & 0xFF);
            buf[offset + 1] = (byte)((value >> 8) & 0xFF);
            buf[offset + 2] = (byte)((value >> 16) & 0xFF);
            buf[offset + 3] = (byte)((value >> 24) & 0xFF);
        }
    }

    /// <summary>Adapter that passes GrayImage to ZXing as a luminance source.</summary>
    internal sealed class GrayLuminanceSource : LuminanceSource
    {
        /// <summary>
        /// Holds the same array as the GrayImage's Luminance, not a copy.
        /// </summary>
        private readonly byte[] _lum;

        public GrayLuminanceSource(GrayImage image) : base(image.Width, image.Height)
        {
            this._lum = image.Luminance;
        }

        /// <summary>
        /// Used only by crop, which passes in a freshly copied buffer.
        /// </summary>
        private GrayLuminanceSource(byte[] lum, int width, int height) : base(width, height)
        {
            this._lum = lum;
        }

        public override byte[] getRow(int y, byte[] row)
        {
            // The caller's buffer is reused when it is large enough; otherwise a new one of
            // exactly Width bytes is returned, so callers must use the return value.
            if (row == null || row.Length < this.Width)
            {
                row = new byte[this.Width];
            }
            Buffer.BlockCopy(this._lum, y * this.Width, row, 0, this.Width);
            return row;
        }

        public override byte[] Matrix
        {
            // Returns the backing array itself, so ZXing gets the full image buffer without a copy
            // on each call.
            get { return this._lum; }
        }

        public override bool CropSupported
        {
            get { return true; }
        }

        public override LuminanceSource crop(int left, int top, int width, int height)
        {
            // Unlike GrayImage.Crop, there is no clipping here: any rectangle that reaches outside
            // the source throws.
            if (left < 0 || top < 0 || left + width > this.Width || top + height > this.Height)
            {
                throw new ArgumentException("crop rectangle out of range");
            }
            byte[] dst = new byte[width * height];
            for (int y = 0; y < height; y++)
            {
                Buffer.BlockCopy(this._lum, (top + y) * this.Width + left, dst, y * width, width);
            }
            return new GrayLuminanceSource(dst, width, height);
        }
    }
}
