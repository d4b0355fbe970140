/*
 * Converts between GDI+ Bitmaps and packed device-independent bitmaps (DIBs) held in movable Win32
 * global memory. It also finds image encoders, reads the TIFF compression tag, builds hashed and
 * counter-based IDs, normalises line breaks and control characters, and runs delegates one at a
 * time on a dedicated thread. ConvertBitmapToDib allocates a SafeGlobalAlloc and locks it through
 * a SafeGlobalLock. It then writes the header, colour table and bottom-up rows. ConvertDibToBitmap
 * locks such a handle, wraps its pixels in a temporary Bitmap and returns a copy. SafeGlobalAlloc
 * records every lock it hands out and releases them before freeing the handle. ResidentThread
 * queues MethodEntry objects to one background thread and blocks each caller on that entry's own
 * result queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace BelvoRo
{
    /// <summary>
    /// DocuWorks Linker .NET Library
    /// </summary>
    public static class DocuWorksLib
    {
        /// <summary>
        /// BitmapからDIBに変換
        /// </summary>
        /// <param name="bmp">Bitmap</param>
        /// <returns>DIBを解放するSafeGlobalAllocクラス参照</returns>
        public static SafeGlobalAlloc ConvertBitmapToDib(Bitmap bmp)
        {
            // A null bitmap yields a wrapper around a zero handle. Disposing it frees nothing, and
            // locking it gives a zero pointer, so callers must check Pointer before use.
            if (bmp == null)
            {
                return new SafeGlobalAlloc(IntPtr.Zero);
            }

            BITMAPINFOHEADER stBitmapinfo = new BITMAPINFOHEADER();
            // biSize comes from the marshalled struct size, 40 bytes, which is also the offset of
            // the colour table written below.
            stBitmapinfo.biSize = (uint)Marshal.SizeOf(stBitmapinfo);
            stBitmapinfo.biWidth = bmp.Width;
            stBitmapinfo.biHeight = bmp.Height;
            stBitmapinfo.biPlanes = 1;
            // biBitCount starts at 0 and is replaced by the pixel-format switch below. Formats it
            // does not list keep 0.
            stBitmapinfo.biBitCount = BI_RGB;
            stBitmapinfo.biCompression = BI_RGB;
            stBitmapinfo.biSizeImage = BI_RGB;
            // Converts dots per inch to pixels per metre: 96 dpi × 39.3701 = 3779.53, rounded to
            // 3780.
            stBitmapinfo.biXPelsPerMeter = (int)Math.Round(bmp.HorizontalResolution * DPI_TO_DPM);
            stBitmapinfo.biYPelsPerMeter = (int)Math.Round(bmp.VerticalResolution * DPI_TO_DPM);
            // The palette length sets both biClrUsed and the colour-table size below, so the
            // header and the table always agree. A bitmap with an empty palette gets 0 and no
            // table.
            stBitmapinfo.biClrUsed = (uint)bmp.Palette.Entries.Length;
            stBitmapinfo.biClrImportant = BI_RGB;

            // Maps the GDI+ format to bits per pixel. Indexed, 16, 24, 32, 48 and 64 bpp variants
            // are each listed. ConvertDibToBitmap maps these depths back, though not always to the
            // same variant.
            System.Drawing.Imaging.PixelFormat bmpPixelFormat = bmp.PixelFormat;
            switch (bmpPixelFormat)
            {
                case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                    stBitmapinfo.biBitCount = 1;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
                    stBitmapinfo.biBitCount = 4;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                    stBitmapinfo.biBitCount = 8;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format16bppRgb555:
                case System.Drawing.Imaging.PixelFormat.Format16bppRgb565:
                case System.Drawing.Imaging.PixelFormat.Format16bppArgb1555:
                case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
                    stBitmapinfo.biBitCount = 16;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                    stBitmapinfo.biBitCount = 24;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                    stBitmapinfo.biBitCount = 32;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format48bppRgb:
                    stBitmapinfo.biBitCount = 48;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format64bppPArgb:
                case System.Drawing.Imaging.PixelFormat.Format64bppArgb:
                    stBitmapinfo.biBitCount = 64;
                    break;
                default:
                    break;
            }

            //ピクセルフォーマット
            System.Drawing.Imaging.BitmapData bmData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, bmp.PixelFormat);
            // The try ensures UnlockBits runs even if allocation or the row copy throws.
            try
            {
                //行バイト数 (4バイト境界)
                int stride = Math.Abs(bmData.Stride);//バイト数に無い場合はabsする

                //画像データサイズ
                int imageSize = stride * bmp.Height;

                //カラーテーブル
                int sizeRGBQuad = Marshal.SizeOf(typeof(RGBQUAD));
                // Each palette entry takes one 4-byte RGBQUAD, so a 256-colour palette adds 1024
                // bytes after the header.
                int rgbQuadHeaderSize = bmp.Palette.Entries.Length * sizeRGBQuad;

                //全体
                int dibHeaderSize = Marshal.SizeOf(typeof(BITMAPINFOHEADER));
                // Total size is header + colour table + stride × height. A 100×50 24bpp image has
                // stride 300, so it needs 40 + 0 + 15000 = 15040 bytes. The handle is returned
                // undisposed, so the caller owns it and must dispose it to free the memory.
                SafeGlobalAlloc dibPointer = new SafeGlobalAlloc(dibHeaderSize + rgbQuadHeaderSize + imageSize);
                // The lock is registered in dibPointer's list and released when this using block
                // ends. The allocation itself stays alive for the caller.
                using (SafeGlobalLock dibPointerAlloc = dibPointer.GlobalLock())
                {
                    // This address is valid only while the lock is held. It must not be stored
                    // beyond this block.
                    IntPtr pDib = dibPointerAlloc.Pointer;

                    //Bitmapinfo情報書き込み
                    Marshal.StructureToPtr(stBitmapinfo, pDib, false);

                    //Bitmapinfo RGBQuad情報書き込み
                    RGBQUAD rgbQuad = new RGBQUAD();
                    for (int li = 0; li < bmp.Palette.Entries.Length; li++)
                    {
                        Color colorEntry = bmp.Palette.Entries[li];
                        rgbQuad.rgbRed = colorEntry.R;
                        rgbQuad.rgbGreen = colorEntry.G;
                        rgbQuad.rgbBlue = colorEntry.B;
                        rgbQuad.rgbReserved = 0;
                        // Entry li goes at offset 40 + li × 4. The RGBQUAD field order (blue,
                        // green, red, reserved) matches the byte order a DIB colour table expects.
                        Marshal.StructureToPtr(rgbQuad, (IntPtr)(pDib.ToInt64() + dibHeaderSize + li * sizeRGBQuad), false);
                    }

                    //BITMAPBITSへのデータコピー
                    byte[] lineBits = new byte[stride];
                    // The pointers are kept as 64-bit numbers, so the copy works in a 64-bit process.
                    long bmpLine = bmData.Scan0.ToInt64();//画像データ
                    // Pixel rows start after the header and the colour table. Both buffers use the
                    // same 4-byte-aligned stride taken from LockBits.
                    long dibLine = pDib.ToInt64() + dibHeaderSize + rgbQuadHeaderSize;//DIB出力先
                    // A positive biHeight declares a bottom-up DIB, so source row i lands at
                    // destination row j. With height 3, row 0 goes to row 2, row 1 stays at 1, and
                    // row 2 goes to row 0.
                    for (int i = 0, j = bmp.Height - 1; i < bmp.Height; i++, j--)
                    {
                        // Rows are copied through a managed buffer one stride at a time, because
                        // there is no direct pointer-to-pointer Marshal.Copy overload.
                        Marshal.Copy((IntPtr)(bmpLine + i * stride), lineBits, 0, stride);//画像データから1疎通ずつbyte配列にコピー
                        Marshal.Copy(lineBits, 0, (IntPtr)(dibLine + j * stride), stride);//逆順に出力
                    }

                    // Returning inside the using still runs its Dispose first. The caller
                    // therefore receives the handle unlocked, and the finally then unlocks the
                    // Bitmap's bits.
                    return dibPointer;
                }
            }
            finally
            {
                //Hoist Check
                bmp.UnlockBits(bmData);
            }
        }

        /// <summary>
        /// DIBからBitmapに変換
        /// </summary>
        /// <param name="dib">変換するDIB</param>
        /// <returns>Bitmap</returns>
        public static Bitmap ConvertDibToBitmap(SafeGlobalAlloc dib)
        {
            // The lock is added to the caller's SafeGlobalAlloc and released at the end of this
            // block. The DIB memory itself stays owned by the caller.
            using (SafeGlobalLock sgl = dib.GlobalLock())
            {
                // The packed layout expected here is a 40-byte header, optional colour masks, a
                // colour table, then the pixels.
                IntPtr pDib = sgl.Pointer;
                //DIBのフォーマットをbmp構造体にマッピング
                BITMAPINFOHEADER dibHeader = (BITMAPINFOHEADER)Marshal.PtrToStructure(pDib, typeof(BITMAPINFOHEADER));

                //1行あたりのビットサイズ取得
                int biSizePerline = (((dibHeader.biWidth * dibHeader.biPlanes * dibHeader.biBitCount) + 31) / 32 * 4); ;

                //イメージフォーマット
                System.Drawing.Imaging.PixelFormat pixelFormat = System.Drawing.Imaging.PixelFormat.Undefined;
                // The stride computed above rounds each row up to 32 bits: width 10 at 24 bpp
                // gives (240 + 31) / 32 × 4 = 32 bytes. The bit depth maps back to a GDI+ format:
                // 16 bpp always reads as RGB555, 32 bpp as RGB without alpha, and other depths
                // stay Undefined.
                switch (dibHeader.biBitCount)
                {
                    case 1:
                        pixelFormat = System.Drawing.Imaging.PixelFormat.Format1bppIndexed;
                        break;
                    case 4:
                        pixelFormat = System.Drawing.Imaging.PixelFormat.Format4bppIndexed;
                        break;
                    case 8:
                        pixelFormat = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
                        break;
                    case 16:
                        pixelFormat = System.Drawing.Imaging.PixelFormat.Format16bppRgb555;
                        break;
                    case 24:
                        pixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                        break;
                    case 32:
                        pixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppRgb;
                        break;
                    case 48:
                        pixelFormat = System.Drawing.Imaging.PixelFormat.Format48bppRgb;
                        break;
                    case 64:
                        pixelFormat = System.Drawing.Imaging.PixelFormat.Format64bppArgb;
                        break;
                    default:
                        break;
                }

                //バイト数を取得
                int rgbQuadCount = (int)((dibHeader.biBitCount < 16 && dibHeader.biClrUsed == 0) ? Math.Pow(2, dibHeader.biBitCount) : dibHeader.biClrUsed);

                // Below 16 bpp with biClrUsed 0, the table holds 2^biBitCount entries (8 bpp gives
                // 256 entries, 1024 bytes). Otherwise biClrUsed is used as given, so a 24 bpp DIB
                // with biClrUsed 0 has no table.
                int sizeRGBQuad = Marshal.SizeOf(typeof(RGBQUAD));
                int rgbQuadHeaderSize = rgbQuadCount * sizeRGBQuad;
                // BI_BITFIELDS: three DWORD colour masks follow a 40-byte header.
                if (dibHeader.biSize == 40 && dibHeader.biCompression == BI_BITFIELDS) rgbQuadHeaderSize += 12;
                // Offsets use the 40-byte struct size rather than biSize, so the layout is read as
                // if the header were exactly BITMAPINFOHEADER.
                int dibHeaderSize = Marshal.SizeOf(typeof(BITMAPINFOHEADER));

                // The pixel pointer skips the header, the colour masks and the colour table.
                Bitmap dibBitmap = new Bitmap(dibHeader.biWidth, Math.Abs(dibHeader.biHeight), biSizePerline, pixelFormat, (IntPtr)(pDib.ToInt64() + dibHeaderSize + rgbQuadHeaderSize));

                //解像度取得
                float dibds = dibHeader.biXPelsPerMeter * DPM_TO_DPI;
                float dibhs = dibHeader.biYPelsPerMeter * DPM_TO_DPI;
                // Both values are converted from pixels per metre, so 3780 gives 3780 × 0.0254 =
                // 96.012 dpi. The resolution is applied only when both are positive; otherwise the
                // Bitmap keeps its default.
                if (0 < dibds && 0 < dibhs)
                {
                    dibBitmap.SetResolution(dibds, dibhs);
                }

                //色テーブルがあったら描く
                if (0 < rgbQuadCount)
                {
                    // The Palette getter hands back a copy, so the edited copy must be assigned
                    // back at the end. Entries are read from offset 40 + i × 4, capped by the
                    // palette size of the chosen format, and made fully opaque.
                    ColorPalette palette = dibBitmap.Palette;
                    for (int i = 0; i < rgbQuadCount && i < palette.Entries.Length; i++)
                    {
                        //フレームデータ
                        RGBQUAD item = (RGBQUAD)Marshal.PtrToStructure((IntPtr)(pDib.ToInt64() + dibHeaderSize + i * sizeRGBQuad), typeof(RGBQUAD));
                        palette.Entries[i] = Color.FromArgb(item.rgbRed, item.rgbGreen, item.rgbBlue);
                    }
                    dibBitmap.Palette = palette;
                }

                //画像を正常なビット配列順に変換
                if (0 < dibHeader.biHeight)
                {
                    // For positive heights the rows were read in bottom-up order as if top-down,
                    // so a vertical flip (Rotate180FlipX equals RotateNoneFlipY) restores the
                    // image. Negative heights are already top-down. The clone that follows copies
                    // the pixels, so the result stays valid after the lock is released and the
                    // caller frees the DIB.
                    dibBitmap.RotateFlip(RotateFlipType.Rotate180FlipX);//垂直反転
                }

                //生成したDIBを返す（DIBのメモリは呼び出し側が解放するため、画素を複製する）
                using (dibBitmap) { return dibBitmap.Clone(new Rectangle(0, 0, dibBitmap.Width, dibBitmap.Height), dibBitmap.PixelFormat); }
            }
        }

        /// <summary>
        /// 画像フォーマットに変換するコーデック取得
        /// </summary>
        /// <param name="imageFormat">画像フォーマット</param>
        /// <returns>画像フォーマットに変換するコーデック</returns>
        public static ImageCodecInfo GetImageCodecInfo(ImageFormat imageFormat)
        {
            //コーデック取得
            IEnumerable<ImageCodecInfo> codecEncoders = ImageCodecInfo.GetImageEncoders();
            // Linear search over the installed GDI+ encoders by format GUID. It returns null when
            // no encoder exists for the format.
            foreach (ImageCodecInfo encoder in codecEncoders)
            {
                if (encoder.FormatID == imageFormat.Guid)
                {
                    return encoder;
                }
            }
            return null;
        }

        /// <summary>
        /// MIMEコードを基に指定した画像フォーマットに変換するコーデック取得
        /// </summary>
        /// <param name="mimeType">MIMEタイプ名称</param>
        /// <returns>画像フォーマットに変換するコーデック</returns>
        public static ImageCodecInfo GetImageCodecInfo(string mimeType)
        {
            //コーデック取得
            IEnumerable<ImageCodecInfo> codecEncoders = ImageCodecInfo.GetImageEncoders();
            // The MIME comparison is exact and case-sensitive, for example "image/png". It returns
            // null when nothing matches.
            foreach (ImageCodecInfo encoder in codecEncoders)
            {
                if (encoder.MimeType == mimeType)
                {
                    return encoder;
                }
            }
            return null;
        }
        /// <summary>
        /// ImageFormat.Rawの場合にImageFormatを返す。ImageFormat.Rawでない場合、返す値は同じ第一引数
        /// </summary>
        /// <param name="imageFormatRaw"></param>
        /// <returns>正しいImageFormat</returns>
        public static ImageFormat GetImageFormatFromRawFormat(ImageFormat imageFormatRaw)
        {
            // The format is first resolved to an encoder, whose description is then matched
            // case-insensitively to one of five static ImageFormat values. Null comes back when
            // there is no encoder or the description is something else.
            ImageCodecInfo encoder = GetImageCodecInfo(imageFormatRaw);
            if (encoder == null)
            {
                return null;
            }
            switch (encoder.FormatDescription.ToLower())
            {
                case "bmp":
                    return ImageFormat.Bmp;
                case "gif":
                    return ImageFormat.Gif;
                case "jpeg":
                    return ImageFormat.Jpeg;
                case "png":
                    return ImageFormat.Png;
                case "tiff":
                    return ImageFormat.Tiff;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Tiffの圧縮形式取得用のプロパティのID
        /// </summary>
        static readonly int TIFF_COMPRESSION_PROPERTY_ID = 0x103;

        /// <summary>
        /// TiffBitmapから圧縮情報を取得
        /// </summary>
        /// <param name="bmpTiff">出力対象Tiff</param>
        /// <returns>
        /// EncoderValue.ColorTypeCMYK:圧縮なし
        /// EncoderValue.CompressionNone
        /// EncoderValue.CompressionCCITT3
        /// EncoderValue.CompressionCCITT4(アルゴリズム4での圧縮：MH[モディファイドハフマン])
        /// EncoderValue.CompressionLZW
        /// EncoderValue.CompressionRle(アルゴリズム2での圧縮：MR[モディファイドリード])
        /// </returns>
        public static EncoderValue GetCompressionEncoderValueFromTiffBitmap(Bitmap bmpTiff)
        {
            // ColorTypeCMYK serves as the "no result" value here. It is also returned when the tag
            // is not 2 bytes long or holds an unlisted code.
            if (bmpTiff == null)
            {
                return EncoderValue.ColorTypeCMYK;
            }

            EncoderValue encoderValue = EncoderValue.ColorTypeCMYK;
            // 0x103 is the TIFF Compression tag (259). Its value is a single 16-bit SHORT, hence
            // the 2-byte length check below.
            PropertyItem propertyItem = bmpTiff.GetPropertyItem(TIFF_COMPRESSION_PROPERTY_ID);
            if (propertyItem != null && propertyItem.Value.Length == 2)
            {
                // The 16-bit compression code is read from the start of the property value.
                UInt16 outData = BitConverter.ToUInt16(propertyItem.Value, 0);
                switch (outData)
                {
                    // Code 2 leaves the result at ColorTypeCMYK, the same as an unknown code. Code
                    // 32773 (PackBits in TIFF) maps to CompressionRle, and codes 1, 3, 4 and 5 map
                    // to None, CCITT3, CCITT4 and LZW.
                    case 2: //アルゴリズム２(1次元)だがFAXの規格で詳細不明
                        break;
                    case 1: //圧縮なし
                        encoderValue = EncoderValue.CompressionNone;
                        break;
                    case 3: //1次元符号
                        encoderValue = EncoderValue.CompressionCCITT3;
                        break;
                    case 4: //2次元符号
                        encoderValue = EncoderValue.CompressionCCITT4;
                        break;
                    case 5: //LZW
                        encoderValue = EncoderValue.CompressionLZW;
                        break;
                    case 32773: //アルゴリズム２(1次元)
                        encoderValue = EncoderValue.CompressionRle;
                        break;
                    default:
                        break;
                }
            }

            return encoderValue;
        }

        /// <summary>
        /// GUIDを基に一意なidを生成
        /// </summary>
        /// <returns>唯一であることを期待されているID</returns>
        public static string GetUniqueId()
        {
            //４疎通得る
            string bytesToHexaDeciamlString(byte[] targetBytes)
            {
                // Each byte becomes two lowercase hex digits ("x2"), so a 32-byte SHA-256 digest
                // becomes 64 characters.
                StringBuilder builder = new StringBuilder();
                foreach (byte targetByte in targetBytes)
                {
                    builder.Append(targetByte.ToString(HEXA_DECIMAL_FORMAT));
                }
                return builder.ToString();
            }

            //ダイジェスト
            int charLength = 256;
            // The 256 random characters are drawn from this printable-ASCII alphabet.
            string uniqueIdChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz!\"#$%&'()-=^~\\|@`[{;+:*]},<.>/?_";

            //digest計算用インスタンス
            HashAlgorithm digest = null;
            string stringToDigest(string targetString)
            {
                // The text is encoded as UTF-16, converted to UTF-8 and then hashed. The digest
                // variable is captured from the enclosing method, so this helper works only after
                // the switch below has assigned it.
                return bytesToHexaDeciamlString(digest.ComputeHash(Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(targetString))));
            }

            //算出メソッド確定
            switch (DIGEST_ALGORITHM.ToLower())
            {
                // Names are compared in lower case. Any unrecognised name falls back to SHA-256.
                case "md5":
                    digest = new MD5Cng();
                    break;
                case "sha1":
                case "sha-1":
                case "sha_1":
                    digest = new SHA1Cng();
                    break;
                case "sha256":
                case "sha-256":
                case "sha_256":
                    digest = new SHA256Cng();
                    break;
                case "sha384":
                case "sha-384":
                case "sha_384":
                    digest = new SHA384Cng();
                    break;
                case "sha512":
                case "sha-512":
                case "sha_512":
                    digest = new SHA512Cng();
                    break;
                default:
                    //未指定時はsha256
                    digest = new SHA256Cng();
                    break;
            }

            //ダイジェストの計算
            // One shared source: a new time-seeded Random per call repeats its draw within a clock tick.
            var uniqueIdCharsRandamSource = UNIQUE_ID_RANDOM_SOURCE;
            var unique = new StringBuilder(charLength);
            // System.Random is not thread-safe, and concurrent Next calls can corrupt its state.
            // Every call shares the one static instance, so all draws happen under this lock.
            lock (uniqueIdCharsRandamSource)
            {
                // The digest input is these 256 characters, a space and the local time to
                // microseconds. With SHA-256 the returned ID is always 64 hex characters.
                for (int i = 0; i < charLength; i++)
                {
                    unique.Append(uniqueIdChars[uniqueIdCharsRandamSource.Next(uniqueIdChars.Length)]);
                }
            }

            //返値確定
            return stringToDigest($"{unique} {DateTime.Now:yyyy/MM/dd HH:mm:ss.ffffff}");
        }

        /// <summary>
        /// ダイジェスト用アルゴリズム
        /// </summary>
        private readonly static string DIGEST_ALGORITHM = "sha256";

        /// <summary>
        /// 一意なid用の乱数 (呼び出し間で共有)
        /// </summary>
        private readonly static Random UNIQUE_ID_RANDOM_SOURCE = new Random();

        /// <summary>
        /// ダイジェストバイトデータを性的可能な文字列にする変換形式
        /// </summary>
        private readonly static string HEXA_DECIMAL_FORMAT = "x2";

        /// <summary>
        /// constrol codeとcarriage return(改行不能のみ)を削除して、改行可能に調整する
        /// </summary>
        /// <param name="value">入力文字列</param>
        /// <returns>調整された文字列</returns>
        public static string DeletingControlCodesAndAdjustingLineFeedCodes(string value)
        {
            // Removes each CR that is not followed by LF, so "a\rb" becomes "ab". A null value
            // throws from Regex.Replace.
            value = mReNoLfAfterCr.Replace(value, string.Empty);
            // Turns each LF that is not preceded by CR into CRLF, so "a\nb" becomes "a\r\nb" and
            // all line breaks end up as CRLF.
            value = mReNoCrBeforeLf.Replace(value, "\r\n");
            return mReAllChar.Replace(value, delegate (Match m)
            {
                if (!m.Success) return string.Empty;

                string matchedValue = m.Groups[0].Value;
                char mc = matchedValue[0];
                // Only C0 controls (U+0000–U+001F) and DEL are candidates for removal. C1 controls
                // and all other characters pass through.
                if ((mc >= '\0' && mc <= '\u001f') || mc == '\u007f')
                {
                    switch (mc)
                    {
                        case '\t':
                        case '\n':
                        case '\r':
                            return matchedValue;
                        //制御コードは削除
                        default:
                            return string.Empty; // line feed(\n) / carriage return(\r) / tab (\t)以外の制御文字列は削除する
                    }
                }
                return matchedValue;
            });
        }


        // collection relational

        /// <summary>リソース解放漏れ用 方法：メソッドにて生成したIntPtr(pinn)を本クラスにて解放する</summary>
        public class SafeGlobalAlloc : IDisposable
        {
            /// <summary>IntPtrのアロケータの参照</summary>
            private IntPtr mPointer = IntPtr.Zero;

            /// <summary>IntPtrのアロケータの参照</summary>
            private List<SafeGlobalLock> mSafeGlobalLocks = new List<SafeGlobalLock>();

            /// <summary>ロック用オブジェクト</summary>
            private readonly object thisForLock = new object();

            /// <summary>
            /// 構築子
            /// </summary>
            /// <param name="param">メモリ確保ポインタ</param>
            public SafeGlobalAlloc(IntPtr param)
            {
                // Takes ownership of an existing handle. Dispose frees it unless it is zero.
                mPointer = param;
            }

            /// <summary>
            /// 構築子
            /// </summary>
            /// <param name="param">メモリ確保サイズ GlobalAllocの初期値相当GMEM_MOVEABLE = 0x0002が指定される</param>
            public SafeGlobalAlloc(Int32 param)
            {
                // The memory is movable and not zero-filled, so it must be locked before use.
                // GlobalAlloc returns zero on failure, which is stored as is without an exception.
                mPointer = _GlobalAlloc(GMEM_MOVEABLE, param);
            }

            /// <summary>
            /// 構築子
            /// </summary>
            /// <param name="flg">フラグ値</param>
            /// <param name="param">メモリ確保サイズ</param>
            public SafeGlobalAlloc(Int32 flg, Int32 param)
            {
                // Flags pass straight to GlobalAlloc, for example GHND for zero-filled movable
                // memory.
                mPointer = _GlobalAlloc(flg, param);
            }
            /// <summary>
            /// ポインタ取得
            /// </summary>
            public IntPtr Pointer
            {
                get
                {
                    // For movable memory this is a handle, not an address. Use GlobalLock to get a
                    // usable pointer.
                    return mPointer;
                }
            }

            /// <summary>
            /// ロックポインタ変数を作りその中にロックされたメモリへのポインターを返す
            /// </summary>
            /// <returns>ポインターのアロケータ参照</returns>
            public SafeGlobalLock GlobalLock()
            {
                // Each call takes a new Win32 lock and records it. The list is only emptied by
                // freeing the handle, so every lock is unlocked again at disposal even if the
                // caller forgot.
                SafeGlobalLock sgl = new SafeGlobalLock(mPointer);
                mSafeGlobalLocks.Add(sgl);
                return sgl;
            }

            /// <summary>
            /// 現在実行中のオブジェクトが破棄済みかどうか判定
            /// 破棄後の動作で、例外を発生させることを目的としている
            /// 破棄後は x == nullが通用しないので
            /// </summary>
            private bool disposed = false;
            /// <summary>
            /// ランタイム以外から呼ばれることを想定したメソッド
            /// </summary>
            public void Dispose()
            {
                //多重スレッド実行防止保護
                lock (thisForLock)
                {
                    // The lock plus flag make a second Dispose a no-op, so the handle is freed
                    // once.
                    if (disposed) { return; }

                    //継承先実装を含めてDispose
                    Dispose(true);

                    //HoistCheckのためGCを抑制
                    GC.SuppressFinalize(this);

                    disposed = true;
                }
            }

            /// <summary>
            /// 自分がした解放に追加でDispose済みの要素を解放
            /// </summary>
            /// <param name="disposing">継承先の実装の解放を忘れない</param>
            protected virtual void Dispose(bool disposing)
            {
                // Locks already disposed skip their unlock through their own flag. The others are
                // unlocked before GlobalFree. Both the disposing and finalizer paths free the
                // memory.
                foreach (SafeGlobalLock item in mSafeGlobalLocks)
                {
                    item.Dispose();
                }
                // Zero handles, from a null bitmap or a failed allocation, skip GlobalFree.
                if (mPointer != IntPtr.Zero)
                {
                    _GlobalFree(mPointer);
                }
            }

            /// <summary>
            /// ランタイムがFinalize時によぶメソッドの定義
            /// </summary>
            ~SafeGlobalAlloc()
            {
                // Frees the memory if Dispose was never called. After Dispose, SuppressFinalize
                // stops this from freeing it a second time.
                Dispose(false);
            }
        }

        /// <summary>
        /// SafeGlobalAllocと併用して利用するメモリ確保ロックのリソース解放漏れ用クラス
        /// </summary>
        public class SafeGlobalLock : IDisposable
        {
            /// <summary>IntPtrのアロケータの参照</summary>
            private IntPtr mPointerAlloc;

            /// <summary>IntPtrのアロケータの参照 = _GlobalLock(mPointerAlloc)の値</summary>
            private IntPtr mPointer;

            /// <summary>ロック用オブジェクト</summary>
            private readonly object thisForLock = new object();

            /// <summary>
            /// 構築子
            /// </summary>
            /// <param name="param">メモリ確保ポインタ</param>
            public SafeGlobalLock(IntPtr param)
            {
                mPointerAlloc = param;
                // GlobalLock raises the handle's lock count and returns an address that stays
                // fixed until the matching unlock. A zero handle yields a zero pointer without
                // calling Win32.
                mPointer = (mPointerAlloc != IntPtr.Zero) ? _GlobalLock(mPointerAlloc) : mPointerAlloc;
            }

            /// <summary>
            /// ポインタ取得
            /// </summary>
            public IntPtr Pointer
            {
                get
                {
                    // The address is valid only until this object is disposed.
                    return mPointer;
                }
            }

            /// <summary>
            /// 現在実行中のオブジェクトが破棄済みかどうか判定
            /// 破棄後の動作で、例外を発生させることを目的としている
            /// 破棄後は x == nullが通用しないので
            /// </summary>
            private bool disposed = false;
            /// <summary>
            /// ランタイム以外から呼ばれることを想定したメソッド
            /// </summary>
            public void Dispose()
            {
                //多重スレッド実行防止保護
                lock (thisForLock)
                {
                    // Guarded so that an explicit second Dispose does not unlock the handle again.
                    if (disposed) { return; }

                    //継承先実装を含めてDispose
                    Dispose(true);

                    //HoistCheckのためGCを抑制
                    GC.SuppressFinalize(this);

                    disposed = true;
                }
            }

            /// <summary>
            /// 自分がした解放に追加でDispose済みの要素を解放
            /// </summary>
            /// <param name="disposing">継承先の実装の解放を忘れない</param>
            protected virtual void Dispose(bool disposing)
            {
                // One unlock per instance balances the single GlobalLock taken in the constructor.
                if (mPointerAlloc != IntPtr.Zero) _GlobalUnlock(mPointerAlloc);
            }

            /// <summary>
            /// ランタイムがFinalize時によぶメソッドの定義
            /// </summary>
            ~SafeGlobalLock()
            {
                // Unlocks the handle if the owner never disposed this lock.
                Dispose(false);
            }
        }

        /// <summary>
        /// 削除予定の旧ThreadPool
        /// </summary>
        public class ResidentThread : IDisposable
        {
            //コンテクストのApartmentState
            private ApartmentState mApartmentState;

            //常駐管理用スレッド
            private Thread mResidentThread;

            //常駐管理用スレッドの終了直前に実行される処理
            private Action mFinalizer;

            /// <summary>
            /// MethodとResultの保存用混合クラス
            /// </summary>
            private class MethodEntry : IDisposable
            {
                /// <summary>
                /// 提供する操作
                /// </summary>
                public Func<int> Method { get; set; }

                /// <summary>
                /// 常駐時処理の処理戻り値保存先
                /// </summary>
                public BlockingCollection<MethodResult> ResultQueues { get; }

                /// <summary>
                /// ロック用オブジェクト
                /// </summary>
                private readonly object thisForLock = new object();

                /// <summary>
                /// 構築子
                /// </summary>
                /// <param name="method">実行する事の出来る事</param>
                public MethodEntry(Func<int> method = null)
                {
                    // Each entry carries its own result queue, so the resident thread hands the
                    // result back to the caller that queued it.
                    Method = method;
                    ResultQueues = new BlockingCollection<MethodResult>();
                }

                /// <summary>
                /// 現在実行中のオブジェクトが破棄済みかどうか判定
                /// 破棄後の動作で、例外を発生させることを目的としている
                /// 破棄後は x == nullが通用しないので
                /// </summary>
                private bool disposed = false;
                /// <summary>
                /// ランタイム以外から呼ばれることを想定したメソッド
                /// </summary>
                public void Dispose()
                {
                    //多重スレッド実行防止保護
                    lock (thisForLock)
                    {
                        // The flag makes repeated Dispose calls harmless.
                        if (disposed) { return; }

                        //継承先実装を含めてDispose
                        Dispose(true);

                        //HoistCheckのためGCを抑制
                        GC.SuppressFinalize(this);

                        disposed = true;
                    }
                }

                /// <summary>
                /// 自分がした解放に追加でDispose済みの要素を解放
                /// </summary>
                /// <param name="disposing">継承先の実装の解放を忘れない</param>
                protected virtual void Dispose(bool disposing)
                {
                    if (disposing)
                    {
                        // The result queue is disposed only on explicit disposal, not from the
                        // finalizer.
                        ResultQueues?.Dispose();
                    }
                }

                /// <summary>
                /// ランタイムがFinalize時によぶメソッドの定義
                /// </summary>
                ~MethodEntry()
                {
                    // Finalizer path. It leaves the managed result queue alone.
                    Dispose(false);
                }
            }

            /// <summary>
            /// MethodEntryの要素になるmethodの戻り値クラス
            /// </summary>
            private class MethodResult
            {
                /// <summary>
                /// 由来する戻り値を格納する参照
                /// </summary>
                public int Result { get; set; }

                /// <summary>
                /// 由来する戻り値の不正値を格納する参照
                /// </summary>
                public Exception Ex { get; set; }
            }

            /// <summary>
            /// 常駐時の処理要素用コレクション
            /// </summary>
            private BlockingCollection<MethodEntry> mMethodEntryQueues = new BlockingCollection<MethodEntry>();

            /// <summary>
            /// ロック用オブジェクト
            /// </summary>
            private readonly object thisForLock = new object();

            /// <summary>
            /// 構築子
            /// </summary>
            /// <param name="apartmentState">属せられたコンテクストのApartmentState</param>
            /// <param name="finalizer">常駐管理用スレッドの終了直前に実行される処理</param>
            public ResidentThread(ApartmentState apartmentState = ApartmentState.STA, Action finalizer = null)
            {
                // The apartment state is kept only for the ApartmentState getter; the thread
                // itself gets it through SetApartmentState below.
                mApartmentState = apartmentState;
                mFinalizer = finalizer;

                // The thread takes entries one at a time, runs each Method and posts a
                // MethodResult carrying either the value or the exception. Any exception other
                // than ThreadAbortException is swallowed inside the loop, so one failing entry
                // does not stop the thread. An abort leaves the loop, the queue is disposed, and
                // the finally runs the finalizer action on this thread.
                mResidentThread = new Thread(
                    () =>
                    {
                        try
                        {
                            using (mMethodEntryQueues)
                            {
                                //try-callが入れ子になっているのでまとめたくなるがまとめると例外の発生源のcatchに失敗するのでまとめない
                                while (true)
                                {
                                    try
                                    {
                                        //takeで得たentryの呼び出しは非ロック
                                        if (mMethodEntryQueues.TryTake(out var methodEntry, Timeout.Infinite))
                                        {
                                            //処理の戻り値保存用
                                            var methodResult = new MethodResult();
                                            try
                                            {
                                                //手続きの実行と非実行の判断が無い保存形式結果の登録処理
                                                methodResult.Result = methodEntry.Method();
                                            }
                                            catch (ThreadAbortException tae)
                                            {
                                                throw tae;
                                            }
                                            catch (Exception ex)
                                            {
                                                // The exception is stored rather than thrown so that
                                                // Invoke can rethrow it on the caller's thread.
                                                methodResult.Ex = ex;
                                            }

                                            //手続きの実行と非実行の判断が無い保存形式結果の登録処理
                                            methodEntry.ResultQueues.Add(methodResult);
                                        }
                                    }
                                    catch (ThreadAbortException tae)
                                    {
                                        // An abort must escape the loop, while any other error,
                                        // such as adding to a disposed result queue, is ignored.
                                        throw tae;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Reached after an abort. The finally below still runs before the
                            // thread ends.
                            return;
                        }
                        finally
                        {
                            try
                            {
                                // Errors from the finalizer action are ignored so they cannot
                                // escape the thread.
                                mFinalizer?.Invoke();
                            }
                            catch {
                            }
                        }
                    }
                );
                // The apartment state can only be set before Start.
                mResidentThread.SetApartmentState(apartmentState);
                // A background thread does not keep the process alive at exit.
                mResidentThread.IsBackground = true;
                mResidentThread.Start();
            }

            /// <summary>
            /// 属性「ApartmentState」を参照、使用する場合は必ずこのメソッドを使使用してください。
            /// </summary>
            public ApartmentState ApartmentState
            {
                get
                {
                    return mApartmentState;
                }
            }

            /// <summary>
            /// 属性「Finalizer」を設定、使用する場合は必ずこのメソッドを使使用してください。
            /// </summary>
            public Action Finalizer
            {
                set
                {
                    // The new action takes effect when the thread exits and runs its finally.
                    mFinalizer = value;
                }
            }

            /// <summary>
            /// 現在実行中のオブジェクトが破棄済みかどうか判定
            /// 破棄後の動作で、例外を発生させることを目的としている
            /// 破棄後は x == nullが通用しないので
            /// </summary>
            private bool disposed = false;
            /// <summary>
            /// ランタイム以外から呼ばれることを想定したメソッド
            /// </summary>
            public void Dispose()
            {
                //多重スレッド実行防止保護
                lock (thisForLock)
                {
                    // Only the first Dispose aborts the thread.
                    if (disposed) { return; }

                    //継承先実装を含めてDispose
                    Dispose(true);

                    //HoistCheckのためGCを抑制
                    GC.SuppressFinalize(this);

                    disposed = true;
                }
            }

            /// <summary>
            /// 自分がした解放に追加でDispose済みの要素を解放
            /// </summary>
            /// <param name="disposing">継承先の実装の解放を忘れない</param>
            protected virtual void Dispose(bool disposing)
            {
                // Aborts the thread blocked in TryTake and waits until it has run the finalizer
                // action. It then clears the fields, so later Invoke calls throw because no thread
                // is present.
                if (mResidentThread != null)
                {
                    mResidentThread.Abort();
                    mResidentThread.Join();
                    mResidentThread = null;
                    mFinalizer = null;
                }
            }

            /// <summary>
            /// ランタイムがFinalize時によぶメソッドの定義
            /// </summary>
            ~ResidentThread()
            {
                // Also aborts and joins the thread if the owner never disposed it.
                Dispose(false);
            }

            /// <summary>
            /// スレッド処理の呼び出し
            /// </summary>
            /// <param name="method">実行させる処理</param>
            /// <returns>処理の戻り値</returns>
            public int Invoke(Func<int> method)
            {
                //本クラスの開放漏れが予測されるので基本例外を出さない(常駐スレッドが開放されても例外とする)
                if (mResidentThread == null) throw new DocuWorksException("メソッドを実行する常駐スレッドが存在しません。");

                //method参照設定漏れ許可
                if (method == null) throw new DocuWorksException("実行するメソッドを指定してください。");

                //登録とスレッド実行の分離版
                using (var methodEntry = new MethodEntry(method))
                {
                    //登録処理 常駐するスレッドで実行
                    mMethodEntryQueues.Add(methodEntry);

                    //実行結果の待機
                    if (methodEntry.ResultQueues.TryTake(out var result, Timeout.Infinite))
                    {
                        // Invoke blocks until the resident thread posts this entry's result.
                        // Calling Invoke from inside a queued method would therefore wait forever,
                        // since only that thread can run the new entry. The method's exception is
                        // rethrown here.
                        if (result.Ex != null) throw result.Ex;
                        return result.Result;
                    }
                }

                // Reached only if TryTake on the result queue returns false.
                throw new DocuWorksException("常駐スレッドによるメソッド実行にて、実行結果の取得に失敗しました。");
            }
        }

        /// <summary>
        /// 復元用Uniqueinfo保存処理
        /// </summary>
        public class SimpleUniqueIdGenerator
        {
            /// <summary>
            /// 将来の暗号値
            /// </summary>
            private int mUniqueIdSource;

            /// <summary>
            /// IDを作るための規則
            /// </summary>
            private string mUniqueIdChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

            /// <summary>
            /// 構築子
            /// mUniqueIdCharsはrandom
            /// </summary>
            public SimpleUniqueIdGenerator()
            {
                // The counter starts at 0 for each instance.
                mUniqueIdSource = 0;
                // Sorting by fresh GUID keys shuffles the 62 characters, so each instance has its
                // own digit order. IDs from different instances therefore do not correspond.
                mUniqueIdChars = string.Join("", mUniqueIdChars.ToCharArray().OrderBy(c => Guid.NewGuid()));
            }

            /// <summary>
            /// 暗号値生成メソッド
            /// </summary>
            /// <returns>生成したID</returns>
            public string Id()
            {
                //要素ルーチン
                List<int> idChars = new List<int>();

                //使用する数値にオーバーフローの影があるかの確認
                int src = mUniqueIdSource;
                // The current value is used before advancing. After int.MaxValue is used, the
                // counter wraps to 0 and earlier IDs repeat.
                if (int.MaxValue <= mUniqueIdSource)
                {
                    //mUniqueIdSourceをオーバーフローさせる処理
                    mUniqueIdSource = 0;
                }
                else
                {
                    //IDソースが無限に大きな値をとることへの足止め
                    mUniqueIdSource++;
                }

                // Converts src to base 62, least significant digit first. For 62: 62 % 62 = 0, src
                // becomes 1; 1 % 62 = 1, src becomes 0. That gives [0, 1], and 0 still produces
                // one digit.
                while (true)
                {
                    //規則に基づき数値を文字にする準備
                    idChars.Add(src % mUniqueIdChars.Length);

                    //現在の位置を基に次の要素を探す
                    src = (int)Math.Floor((double)src / mUniqueIdChars.Length);

                    //idCharsが目的のbitに達しIDの作製がもう待たない事を確認
                    if (src == 0)
                    {
                        break;
                    }
                }
                // Reversed so the most significant digit comes first, so 62 becomes alphabet[1]
                // followed by alphabet[0].
                idChars.Reverse();

                //記録用領域
                StringBuilder id = new StringBuilder();
                // Each digit value indexes the shuffled alphabet.
                foreach (int idChar in idChars)
                {
                    //文字の列作成
                    id.Append(mUniqueIdChars[idChar]);
                }

                //IDになる値の生成
                return id.ToString();
            }
        }

        /// <summary>
        /// Bitmap変換用定数
        /// </summary>
        private const int BI_RGB = 0;
        private const int BI_RLE8 = 1;
        private const int BI_RLE4 = 2;
        /// <summary>
        /// BI_BITFIELDS tells ConvertDibToBitmap that three 4-byte colour masks follow a 40-byte
        /// header.
        /// </summary>
        private const int BI_BITFIELDS = 3;
        private const int BI_JPEG = 4;
        private const int BI_PNG = 5;

        /// <summary>
        /// 1 / 0.0254 ≈ 39.3701, converting dots per inch to pixels per metre.
        /// </summary>
        private readonly static float DPI_TO_DPM = 39.3701f;//1inch=0.0254m
        /// <summary>
        /// Multiplying pixels per metre by 0.0254 gives dots per inch.
        /// </summary>
        private readonly static float DPM_TO_DPI = 0.0254f;
        /// <summary>
        /// Marshalled directly to and from DIB memory with sequential layout (40 bytes), so the
        /// field order and types must match the Windows BITMAPINFOHEADER.
        /// </summary>
        private struct BITMAPINFOHEADER
        {
            public uint biSize;
            public int biWidth;
            /// <summary>
            /// A positive height means bottom-up rows and a negative one top-down.
            /// ConvertDibToBitmap flips only the positive case.
            /// </summary>
            public int biHeight;
            public ushort biPlanes;
            public ushort biBitCount;
            public uint biCompression;
            public uint biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public uint biClrUsed;
            public uint biClrImportant;
        }
        /// <summary>
        /// A colour-table entry stored in blue, green, red, reserved order, 4 bytes each.
        /// </summary>
        private struct RGBQUAD
        {
            public byte rgbBlue;
            public byte rgbGreen;
            public byte rgbRed;
            public byte rgbReserved;
        }

        //http://pinvoke.net/default.aspx/kernel32.globalalloc
        [DllImport("kernel32.dll", EntryPoint = "GlobalAlloc", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern IntPtr _GlobalAlloc(Int32 uFlags, Int32 dwBytes);
        /// <summary>
        /// GlobalFree releases a handle from GlobalAlloc. SafeGlobalAlloc calls it once, after its
        /// locks are released.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GlobalFree", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern IntPtr _GlobalFree(IntPtr hMem);
        /// <summary>
        /// GlobalLock returns the current address of a movable block and raises its lock count.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GlobalLock", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern IntPtr _GlobalLock(IntPtr hMem);
        /// <summary>
        /// GlobalUnlock lowers the lock count that GlobalLock raised.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GlobalUnlock", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern bool _GlobalUnlock(IntPtr hMem);
        /// <summary>
        /// GHND is 0x0042 (movable and zero-filled). GPTR is 0x0040 (fixed and zero-filled).
        /// </summary>
        private const Int32 GHND = GMEM_MOVEABLE | GMEM_ZEROINIT;
        private const Int32 GMEM_FIXED = 0x0000;
        /// <summary>
        /// Used by the size-only SafeGlobalAlloc constructor.
        /// </summary>
        private const Int32 GMEM_MOVEABLE = 0x0002;
        private const Int32 GMEM_ZEROINIT = 0x0040;
        private const Int32 GPTR = GMEM_FIXED | GMEM_ZEROINIT;

        /// <summary>
        /// constrol codeとcarriage return(改行不能のみ)を削除して、改行可能に調整する
        /// </summary>
        private static Regex mReNoLfAfterCr = new Regex("\\r(?!\\n)");
        /// <summary>
        /// The lookbehind matches an LF only when no CR precedes it, so existing CRLF pairs are
        /// left alone.
        /// </summary>
        private static Regex mReNoCrBeforeLf = new Regex("(?<!\\r)\\n");
        /// <summary>
        /// [\w\W] matches any single character, including newlines that '.' would skip. Static
        /// Regex instances can be shared across threads for matching.
        /// </summary>
        private static Regex mReAllChar = new Regex("[\\w\\W]");
    }
}
