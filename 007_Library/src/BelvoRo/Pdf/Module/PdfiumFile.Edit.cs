/*
 * Editing side of PdfiumFile: it splits pages into new files, bundles pages or whole files into a
 * target PDF, deletes pages, reads and stages document information, places and removes image
 * objects, and saves. PDFium edits set Update. Document properties are only staged in
 * mDocumentProperties, and SaveDocument writes them with PdfSharp after PDFium has written the
 * file. Split and bundle work on a second PDFium document that is saved directly, so the open
 * document is left unchanged. Image queries and removals go through ForEachImageObject, which
 * loads a page, walks its image objects from last to first, and regenerates content only when a
 * callback reports a change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace BelvoRo.Pdf.Module
{
    /// <summary>
    /// PDFium実装 (ページの切り出し・まとめ・削除、文書情報とプロパティ、画像オブジェクト、保存)
    /// </summary>
    internal partial class PdfiumFile
    {
        #region PDFium (編集)

        /// <summary>
        /// Imports the pages named by a range string such as "1,3" from src_doc into dest_doc,
        /// inserting them before the 0-based index.
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool FPDF_ImportPages(IntPtr dest_doc, IntPtr src_doc, [MarshalAs(UnmanagedType.LPStr)] string pagerange, int index);

        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FPDFPage_Delete(IntPtr document, int page_index);

        /// <summary>
        /// Called once with a null buffer to learn the size, then again to fill the buffer; see
        /// GetMetaText.
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern uint FPDF_GetMetaText(IntPtr document, [MarshalAs(UnmanagedType.LPStr)] string tag, byte[] buffer, UIntPtr buflen);

        /// <summary>
        /// Counts every object on the page; ForEachImageObject filters for images itself.
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDFPage_CountObjects(IntPtr page);

        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDFPage_GetObject(IntPtr page, int index);

        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDFPageObj_GetType(IntPtr page_object);

        /// <summary>
        /// Bounds are in PDF points, with the origin at the page's bottom-left corner.
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool FPDFPageObj_GetBounds(IntPtr page_object, out float left, out float bottom, out float right, out float top);

        /// <summary>
        /// On success the object leaves the page and the caller must destroy it, as
        /// RemoveImageObject does.
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool FPDFPage_RemoveObject(IntPtr page, IntPtr page_object);

        /// <summary>
        /// Reads the JPEG data through the file access handle into imageObject.
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool FPDFImageObj_LoadJpegFileInline([In] IntPtr[] pages, int nCount, IntPtr imageObject, IntPtr fileAccess);

        // FPDF_PAGEOBJ_IMAGE
        private const int FPDF_PAGEOBJ_IMAGE = 3;

        #endregion

        /// <summary>
        /// PDFファイルパス
        /// </summary>
        public string FileName => mPdfFileName;

        /// <summary>
        /// Close時に更新内容を保存するか
        /// </summary>
        public bool AutoSave { get; set; } = true;

        /// <summary>
        /// 保存時に書き込む文書プロパティ (値 null は削除)
        /// </summary>
        private readonly Dictionary<string, string> mDocumentProperties = new Dictionary<string, string>();

        /// <summary>
        /// 文書を保存する。文書プロパティの変更はPDFiumでの保存の後に書き込む。
        /// </summary>
        private void SaveDocument(string pdfFileName)
        {
            // PDFium writes the file first. The PdfSharp pass runs only when properties are
            // staged, so a file without property changes is written once.
            SaveDocument(mPdfiumDocument, pdfFileName);

            if (0 < mDocumentProperties.Count)
            {
                // The saved file is read into a MemoryStream, so nothing holds the file open when
                // document.Save writes back to the same path.
                using (var document = PdfReader.Open(new MemoryStream(File.ReadAllBytes(pdfFileName)), PdfDocumentOpenMode.Modify))
                {
                    foreach (var property in mDocumentProperties)
                    {
                        if (property.Value == null)
                        {
                            // Keys are staged without the leading slash and get it here, so
                            // "Title" becomes "/Title"; a null value deletes the entry.
                            document.Info.Elements.Remove("/" + property.Key);
                        }
                        else
                        {
                            document.Info.Elements.SetString("/" + property.Key, property.Value);
                        }
                    }
                    document.Save(pdfFileName);
                }
            }
        }

        private static void SaveDocument(IntPtr document, string pdfFileName)
        {
            using (PdfStreamWriter psw = new PdfStreamWriter(pdfFileName))
            {
                // NO_INCREMENTAL writes a full copy instead of appending an update. A false return
                // becomes an exception that names the file.
                if (!FPDF_SaveAsCopy(document, psw.Handle, (int)FPDF.NO_INCREMENTAL))
                {
                    throw new Exception("PDFファイルの保存に失敗しました。 " + pdfFileName);
                }
            }
        }

        /// <summary>
        /// ページを別のPDFファイルに切り出す
        /// </summary>
        public void SplitPage(int pageNo, string splitedFileName)
        {
            // The new document is closed in finally, whether the import or the save fails.
            IntPtr document = FPDF_CreateNewDocument();
            try
            {
                // The 1-based page number is itself the range string, so page 3 becomes "3" and
                // lands at index 0 of the empty document.
                if (!FPDF_ImportPages(document, mPdfiumDocument, pageNo.ToString(), 0))
                {
                    throw new Exception(string.Format("ページ {0} の切り出しに失敗しました。", pageNo));
                }
                SaveDocument(document, splitedFileName);
            }
            finally
            {
                FPDF_CloseDocument(document);
            }
        }

        /// <summary>
        /// 指定ページをPDFファイルの先頭 (head) または末尾 (tail) にまとめる。ファイルが無ければ作成する。
        /// </summary>
        public void BundlePages(IEnumerable<int> pageNos, string bundledPdfFileName, bool head)
        {
            // Page numbers become a comma-separated range, so [1, 3, 4] gives "1,3,4", taken from
            // the open document.
            BundleDocuments(new[] { Tuple.Create(mPdfiumDocument, string.Join(",", pageNos)) }, bundledPdfFileName, head);
        }

        /// <summary>
        /// PDFファイルを一つのPDFファイルの先頭 (head) または末尾 (tail) にまとめる。ファイルが無ければ作成する。
        /// </summary>
        public static void MergeFiles(IEnumerable<string> inputPdfFileNames, string mergedPdfFileName, bool head)
        {
            // Each file opened so far is disposed in finally, even when a later file fails to open
            // or the merge throws.
            var files = new List<PdfiumFile>();
            try
            {
                foreach (var inputPdfFileName in inputPdfFileNames)
                {
                    files.Add(new PdfiumFile(inputPdfFileName));
                }
                // A null range asks PDFium to import all pages of each file.
                BundleDocuments(files.Select(f => Tuple.Create(f.mPdfiumDocument, (string)null)), mergedPdfFileName, head);
            }
            finally
            {
                files.ForEach(f => f.Dispose());
            }
        }

        private static void BundleDocuments(IEnumerable<Tuple<IntPtr, string>> sources, string pdfFileName, bool head)
        {
            // 既存ファイルはメモリに読み込んでから開くので、同じファイルに上書きできる
            PdfiumFile target = (File.Exists(pdfFileName) && 0 < new FileInfo(pdfFileName).Length) ? new PdfiumFile(pdfFileName) : null;
            InitializeLibrary();
            // This is either the opened target's document or a new empty one. A created document
            // is closed in finally; an opened one is released through target.Dispose.
            IntPtr document = target?.mPdfiumDocument ?? FPDF_CreateNewDocument();
            try
            {
                // Head inserts before page index 0; tail inserts after the last existing page.
                int index = head ? 0 : FPDF_GetPageCount(document);
                foreach (var source in sources)
                {
                    int before = FPDF_GetPageCount(document);
                    if (!FPDF_ImportPages(document, source.Item1, source.Item2, index))
                    {
                        throw new Exception("ページのまとめに失敗しました。 " + pdfFileName);
                    }
                    // index moves past the pages just imported, so sources keep their order. With
                    // head: source A adds 2 pages at 0–1 and index becomes 2, source B's 3 pages
                    // go to 2–4, and the original pages follow.
                    index += FPDF_GetPageCount(document) - before;
                }
                SaveDocument(document, pdfFileName);
            }
            finally
            {
                if (target == null)
                {
                    FPDF_CloseDocument(document);
                }
                target?.Dispose();
                // DestroyLibrary pairs with the InitializeLibrary call above and runs even when an
                // import fails.
                DestroyLibrary();
            }
        }

        /// <summary>
        /// ページを削除する
        /// </summary>
        public void RemovePages(IEnumerable<int> pageNos)
        {
            // Deleting from the highest page down keeps lower indexes valid. To remove pages 2 and
            // 5, index 4 goes first, then index 1; deleting index 1 first would shift page 5 to
            // index 3.
            foreach (var pageNo in pageNos.OrderByDescending(p => p))
            {
                FPDFPage_Delete(mPdfiumDocument, pageNo - 1);
                this.Update = true;
            }
        }

        /// <summary>
        /// 文書情報の項目 (Title, Author など) を取得する
        /// </summary>
        public string GetMetaText(string tag)
        {
            // 戻り値は終端の 2 バイトを含む UTF-16LE のバイト数
            uint length = FPDF_GetMetaText(mPdfiumDocument, tag, null, UIntPtr.Zero);
            // A length of 2 or less holds only the terminator, so a missing or empty item gives an
            // empty string.
            if (length <= 2)
            {
                return string.Empty;
            }
            var buffer = new byte[length];
            FPDF_GetMetaText(mPdfiumDocument, tag, buffer, (UIntPtr)length);
            // The two terminator bytes are dropped: "AB" reports 6 bytes, and 4 are decoded.
            return System.Text.Encoding.Unicode.GetString(buffer, 0, (int)length - 2);
        }

        /// <summary>
        /// 文書プロパティ (文書情報辞書の項目) を取得する。未保存の変更を含む。
        /// </summary>
        public Dictionary<string, string> GetDocumentProperties()
        {
            var properties = new Dictionary<string, string>();
            // Reads the document bytes held through mPinnedArray with PdfSharp in read-only mode;
            // keys lose their leading slash.
            using (var document = PdfReader.Open(new MemoryStream((byte[])mPinnedArray.Target), PdfDocumentOpenMode.ReadOnly))
            {
                foreach (var key in document.Info.Elements.Keys)
                {
                    properties[key.TrimStart('/')] = document.Info.Elements.GetString(key);
                }
            }
            // Staged changes override what was read, and a staged null removes the key, so the
            // result matches what the next save writes.
            foreach (var property in mDocumentProperties)
            {
                if (property.Value == null)
                {
                    properties.Remove(property.Key);
                }
                else
                {
                    properties[property.Key] = property.Value;
                }
            }
            return properties;
        }

        /// <summary>
        /// 文書プロパティを設定する (value が null なら削除)。保存時に書き込まれる。
        /// </summary>
        public void SetDocumentProperty(string name, string value)
        {
            // A later call for the same name replaces the earlier one; nothing reaches the file
            // until SaveDocument.
            mDocumentProperties[name] = value;
            this.Update = true;
        }

        /// <summary>
        /// 画像をページに埋め込む。x, y は画像の左上のページ左上からの位置 [mm]。
        /// </summary>
        public void EmbedImage(int pageNo, double x, double y, string imageFileName, bool grayScale)
        {
            // pageNo is 1-based, while PDFium's page index is 0-based.
            IntPtr page = FPDF_LoadPage(mPdfiumDocument, pageNo - 1);
            if (page == IntPtr.Zero)
            {
                throw new Exception(string.Format("ページ {0} を読み込めませんでした", pageNo));
            }

            IntPtr imageObject = FPDFPageObj_NewImageObj(mPdfiumDocument);
            // finished becomes true once the page has taken the object; until then finally
            // destroys the object, so a failure does not leak it.
            bool finished = false;
            try
            {
                IntPtr[] hPage = { page };
                double widthPt, heightPt;
                using (Bitmap image = new Bitmap(imageFileName))
                {
                    // Size in points comes from pixels and resolution, using 72 dpi when the
                    // resolution is 0: 600 px at 300 dpi gives 144 pt.
                    widthPt = PxToPt(image.Width, image.HorizontalResolution == 0 ? 72.0 : image.HorizontalResolution);
                    heightPt = PxToPt(image.Height, image.VerticalResolution == 0 ? 72.0 : image.VerticalResolution);

                    // A colour JPEG is embedded from the file without decoding and re-encoding;
                    // grayscale output and other formats go through a 24-bit bitmap.
                    if (GetImageFormatFromRawFormat(image.RawFormat) == ImageFormat.Jpeg && !grayScale)
                    {
                        // Inline版はその場で読み込むので、リーダーはすぐに破棄できる
                        using (PdfJpegReader reader = new PdfJpegReader(imageFileName))
                        {
                            if (!FPDFImageObj_LoadJpegFileInline(hPage, hPage.Length, imageObject, reader.AccessHandle))
                            {
                                throw new Exception("JPEGファイルの読み込みに失敗しました。");
                            }
                        }
                    }
                    else
                    {
                        // Drawing onto a white 24-bit canvas flattens any transparency to white
                        // and gives the BGR byte layout that FPDFBitmap_CreateEx is told to
                        // expect.
                        using (Bitmap rgb888 = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
                        {
                            using (Graphics g = Graphics.FromImage(rgb888))
                            using (ImageAttributes att = new ImageAttributes())
                            {
                                g.Clear(System.Drawing.Color.White);
                                if (grayScale)
                                {
                                    // Each output channel becomes 0.298912·R + 0.586611·G +
                                    // 0.114478·B, so all three channels carry the same value and
                                    // the image turns grey; alpha passes through.
                                    att.SetColorMatrix(new ColorMatrix(new float[][] {
                                        new float[] {0.298912f, 0.298912f, 0.298912f,  0, 0},
                                        new float[] {0.586611f, 0.586611f, 0.586611f,  0, 0},
                                        new float[] {0.114478f, 0.114478f, 0.114478f,  0, 0},
                                        new float[] {0,         0,         0,          1, 0},
                                        new float[] {0,         0,         0,          0, 1}
                                    }));
                                }
                                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, att);
                            }

                            var bitmapData = rgb888.LockBits(new Rectangle(0, 0, rgb888.Width, rgb888.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                            try
                            {
                                // The PDFium bitmap wraps the locked pixel buffer and its stride,
                                // so it is set into the image object and destroyed before
                                // UnlockBits releases that memory.
                                IntPtr bitmap = FPDFBitmap_CreateEx(rgb888.Width, rgb888.Height, (int)FPDFBitmap.BGR, bitmapData.Scan0, bitmapData.Stride);
                                try
                                {
                                    if (!FPDFImageObj_SetBitmap(hPage, hPage.Length, imageObject, bitmap))
                                    {
                                        throw new Exception("イメージオブジェクトに対してのビットマップの設定に失敗しました。");
                                    }
                                }
                                finally
                                {
                                    FPDFBitmap_Destroy(bitmap);
                                }
                            }
                            finally
                            {
                                rgb888.UnlockBits(bitmapData);
                            }
                        }
                    }
                }

                // PDFの座標は左下原点なので、左上からの位置 [mm] を変換する
                double pageHeight = FPDF_GetPageHeight(page);
                // The matrix scales the unit image to widthPt × heightPt and moves its bottom-left
                // corner. x and y are divided by PtToMm to get points, and y is flipped: page
                // height 842 pt, y of 100 pt and image height 144 pt put the bottom edge at 842 −
                // 100 − 144 = 598.
                if (!FPDFImageObj_SetMatrix(imageObject, widthPt, 0, 0, heightPt, x / PtToMm, pageHeight - (y / PtToMm) - heightPt))
                {
                    throw new Exception("イメージオブジェクトの配置に失敗しました。");
                }
                // Once inserted, the page owns the object, so finished stays true and finally no
                // longer destroys it.
                if (!(finished = FPDFPage_InsertObject(page, imageObject)))
                {
                    throw new Exception("ページに対してのイメージオブジェクトの追加に失敗しました。");
                }
                // GenerateContent writes the page's content stream so the new object is kept when
                // the document is saved.
                if (!FPDFPage_GenerateContent(page))
                {
                    throw new Exception("ページの生成に失敗しました。");
                }
                this.Update = true;
            }
            finally
            {
                if (!finished)
                {
                    FPDFPageObj_Destroy(imageObject);
                }
                FPDF_ClosePage(page);
            }
        }

        /// <summary>
        /// ページの画像オブジェクトの位置と大きさ [mm] (左上原点) を取得する
        /// </summary>
        public List<TextElement> GetImageObjectInfos(int pageNo)
        {
            var results = new List<TextElement>();
            ForEachImageObject(pageNo, (page, imageObject, element) => { results.Add(element); return false; });
            // Objects arrive last to first, so reversing the list gives their order on the page.
            results.Reverse();
            return results;
        }

        /// <summary>
        /// 左上の位置 [mm] が許容差以内の画像オブジェクトを削除し、削除した数を返す
        /// </summary>
        public int RemoveImageObject(int pageNo, double x, double y, double tolerance)
        {
            int count = 0;
            ForEachImageObject(pageNo, (page, imageObject, element) =>
            {
                // An object is removed only when both X and Y of its top-left corner are within
                // tolerance: an object at (10.2, 20.0) matches x 10, y 20 with tolerance 0.5.
                // After a successful removal the object belongs to this code and is destroyed
                // here.
                if (Math.Abs(element.X - x) > tolerance || Math.Abs(element.Y - y) > tolerance || !FPDFPage_RemoveObject(page, imageObject))
                {
                    return false;
                }
                FPDFPageObj_Destroy(imageObject);
                count++;
                return true;
            });
            if (0 < count)
            {
                this.Update = true;
            }
            return count;
        }

        /// <summary>
        /// ページの画像オブジェクトを後ろから順に処理する。action が true を返したらページのコンテンツを再生成する。
        /// </summary>
        private void ForEachImageObject(int pageNo, Func<IntPtr, IntPtr, TextElement, bool> action)
        {
            // pageNo is 1-based, as in EmbedImage.
            IntPtr page = FPDF_LoadPage(mPdfiumDocument, pageNo - 1);
            if (page == IntPtr.Zero)
            {
                throw new Exception(string.Format("ページ {0} を読み込めませんでした", pageNo));
            }
            try
            {
                double pageHeight = FPDF_GetPageHeight(page);
                bool changed = false;
                // Walking from the last index down lets the callback remove the current object
                // without shifting the indexes still to visit.
                for (int i = FPDFPage_CountObjects(page) - 1; 0 <= i; i--)
                {
                    IntPtr pageObject = FPDFPage_GetObject(page, i);
                    // Non-image objects, and images whose bounds cannot be read, are skipped.
                    if (FPDFPageObj_GetType(pageObject) != FPDF_PAGEOBJ_IMAGE || !FPDFPageObj_GetBounds(pageObject, out float left, out float bottom, out float right, out float top))
                    {
                        continue;
                    }
                    // Bounds become top-left-origin millimetres; Y is the distance from the top of
                    // the page to the object's top edge.
                    changed |= action(page, pageObject, new TextElement {
                        X = left * PtToMm,
                        Y = (pageHeight - top) * PtToMm,
                        Width = (right - left) * PtToMm,
                        Height = (top - bottom) * PtToMm,
                    }.Rounding());
                }
                // Content is regenerated once per page, and only when some callback returned true.
                if (changed && !FPDFPage_GenerateContent(page))
                {
                    throw new Exception("ページの生成に失敗しました。");
                }
            }
            finally
            {
                // The page is closed in finally, also when a callback or the regeneration throws.
                FPDF_ClosePage(page);
            }
        }
    }
}
