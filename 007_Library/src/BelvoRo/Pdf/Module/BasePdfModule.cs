/*
 * Base class for the PDF modules, with static helpers to find image formats and encoders and to
 * convert between pixels, points (1/72 in) and millimetres, plus a parser for one page
 * specification. For example, 300 px at 150 dpi gives 144 pt. ParseTargetPages fills a dictionary
 * owned by the caller and used as a set of 1-based page numbers.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;

namespace BelvoRo.Pdf.Module
{
    internal class BasePdfModule
    {
        public BasePdfModule()
        {
        }

        /// <summary>
        /// 画像の RawFormat を静的な ImageFormat (ImageFormat.Jpeg など) に置き換える。対応外は null。
        /// </summary>
        protected static ImageFormat GetImageFormatFromRawFormat(ImageFormat rawFormat)
        {
            // The match is by Guid, and the static instance is returned so callers can compare the
            // result with ImageFormat.Jpeg using ==. A format other than the five listed gives
            // null.
            return new[] { ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Gif, ImageFormat.Tiff }.FirstOrDefault(f => f.Guid == rawFormat.Guid);
        }

        /// <summary>
        /// ピクセルをポイント (1/72 インチ) に変換する。
        /// </summary>
        protected static double PxToPt(int px, double dpi) => px * 72.0 / dpi;

        /// <summary>
        /// ミリメートルをピクセルに変換する。
        /// </summary>
        protected static double MmToPx(double mm, double dpi) => mm * dpi / 25.4;

        /// <summary>
        /// ページ指定 ("All" またはページ番号) を解析し、対象ページ番号 (1 始まり) を pages に加える。範囲外や解析できない指定は何も加えない。
        /// </summary>
        public void ParseTargetPages(string page, Dictionary<int, bool> pages, int pageCount)
        {
            // "All" is matched after trimming, ignoring case; a page count of 0 adds nothing.
            // Otherwise one number in 1..pageCount is added, so "3" with 5 pages adds 3. Keys
            // already present stay, so repeated calls merge.
            if (string.Equals(page?.Trim(), "All", System.StringComparison.OrdinalIgnoreCase))
            {
                foreach (var i in Enumerable.Range(1, pageCount))
                {
                    pages[i] = true;
                }
            }
            else if (int.TryParse(page?.Trim(), out var pageNo) && 1 <= pageNo && pageNo <= pageCount)
            {
                pages[pageNo] = true;
            }
        }

        /// <summary>
        /// 画像フォーマットのエンコーダーを取得する。
        /// </summary>
        protected static ImageCodecInfo GetImageCodecInfo(ImageFormat format)
        {
            // Gives null when no installed encoder matches the format's Guid.
            return ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => c.FormatID == format.Guid);
        }
    }
}
