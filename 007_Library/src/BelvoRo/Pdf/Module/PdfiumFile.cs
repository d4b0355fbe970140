using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;


namespace BelvoRo.Pdf.Module
{
    /// <summary>
    /// PDFium実装
    /// </summary>
    internal partial class PdfiumFile : BasePdfModule, IDisposable
    {
        #region PDFium

        // ライブラリファイル名
        private const string PDFIUM_DLL_FILENAME = "pdfium.dll";

        // ポイントからミリメートルへの変換係数
        private const double PtToMm = 0.35277777777777775;

        /// <summary>
        /// FPDF_SaveAsCopyフラグ
        /// </summary>
        private enum FPDF
        {
            /// <summary>
            /// Values for the flags argument of FPDF_SaveAsCopy, cast to int at the call. Both
            /// conversion methods in this class pass NO_INCREMENTAL when they write their newly
            /// built document to disk.
            /// </summary>
            INCREMENTAL        = 1, // インクリメンタルな保存を行う。
            NO_INCREMENTAL     = 2, // インクリメンタルな保存を行わない。
            REMOVE_SECURITY    = 3, // 暗号化を解除する。
        }

        /// <summary>
        /// PDFium描画フラグ
        /// </summary>
        private enum FPDF_RENDER
        {
            /// <summary>
            /// Bit flags that are OR-ed together and cast to int for the last argument of
            /// FPDF_RenderPageBitmap. ConvertPageToTiff sets each NO_SMOOTH* bit when the matching
            /// smooth* argument is false, so with all three defaults the value passed is 0x1000 |
            /// 0x2000 | 0x4000 = 0x7000; with all three arguments true it is 0.
            /// </summary>
            LIMITEDIMAGECACHE  =  0x0200,
            FORCEHALFTONE      =  0x0400,
            PRINTING           =  0x0800,
            NO_SMOOTHTEXT      =  0x1000,
            NO_SMOOTHIMAGE     =  0x2000,
            NO_SMOOTHPATH      =  0x4000,
        }

        /// <summary>
        /// PDFiumビットマップ形式
        /// </summary>
        private enum FPDFBitmap
        {
            /// <summary>
            /// Pixel layout codes passed as the format argument of FPDFBitmap_CreateEx. The image
            /// conversion picks Gray for one byte per pixel, BGR for three and BGRA for four;
            /// Unknown is kept as the marker that a frame's pixel format matched no conversion
            /// branch, which then aborts the conversion.
            /// </summary>
            Unknown = 0,
            Gray    = 1,
            BGR     = 2,
            BGRx    = 3,
            BGRA    = 4,
            BGRA_Premul = 5,
        }

        /// <summary>
        /// RGBA色
        /// </summary>
        private struct Color
        {
            /// <summary>
            /// Local RGBA holder; inside this class it hides System.Drawing.Color, which is why the
            /// 8-bit palette code has to spell out System.Drawing.Color. Only the two 16-bit
            /// decoders in ConvertImageToPdf fill it, always with A set to 255.
            /// </summary>
            public byte R;
            public byte G;
            public byte B;
            public byte A;
        }

        #endregion

        #region PDFiumライブラリ初期化・解放

        /// <summary>
        /// PDFiumを初期化
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FPDF_InitLibrary();

        /// <summary>
        /// PDFiumのリソースを解放
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FPDF_DestroyLibrary();

        /// <summary>
        /// PDFiumライブラリの参照カウント
        /// </summary>
        private static int mPdfiumLibraryReferenceCount = 0;

        /// <summary>
        /// PDFiumライブラリの参照カウントを操作するロックオブジェクト
        /// </summary>
        private static readonly object mPdfiumLibraryLock = new object();

        /// <summary>
        /// PDFiumの初期化
        /// </summary>
        private static void InitializeLibrary()
        {
            // The lock makes the check and the increment one atomic step across threads, so two
            // first callers cannot both run FPDF_InitLibrary; only the transition from 0 to 1
            // initialises the native library.
            lock (mPdfiumLibraryLock)
            {
                if (mPdfiumLibraryReferenceCount == 0)
                {
                    FPDF_InitLibrary();
                }
                // Every call must later be balanced by one DestroyLibrary. The constructor is
                // balanced by Close (or by its own catch block), and each static builder balances
                // itself in its outer finally.
                mPdfiumLibraryReferenceCount++;
            }
        }

        /// <summary>
        /// PDFiumのリソースの解放
        /// </summary>
        private static void DestroyLibrary()
        {
            lock (mPdfiumLibraryLock)
            {
                // A call made while the count is already 0 returns without touching PDFium, so an
                // extra DestroyLibrary cannot drive the count negative or free the library twice.
                if (mPdfiumLibraryReferenceCount == 0)
                {
                    return;
                }

                mPdfiumLibraryReferenceCount--;

                // Only the transition from 1 to 0 frees the library. For example, with two open
                // PdfiumFile objects the count is 2; closing the first leaves 1 and PDFium stays
                // loaded for the second.
                if (mPdfiumLibraryReferenceCount == 0)
                {
                    FPDF_DestroyLibrary();
                }
            }
        }

        #endregion

        #region PDFiumエラー情報

        /// <summary>
        /// 直前のPDFium呼び出しにおけるエラーコードを取得
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern uint FPDF_GetLastError();

        /// <summary>
        /// 直前のPDFium呼び出しにおけるエラーコードを取得
        /// </summary>
        /// <returns>エラーコード</returns>
        private static int GetLastPdfiumError()
        {
            // Reinterprets the native unsigned error code as an int for callers; the code
            // describes the most recent failing PDFium call made on this thread.
            return (int)FPDF_GetLastError();
        }

        #endregion

        #region 文書操作（読み込み）

        /// <summary>
        /// 文書の読み込み
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDF_LoadDocument(
            [MarshalAs(UnmanagedType.LPStr)] string file_path,
            [MarshalAs(UnmanagedType.LPStr)] string password);

        /// <summary>
        /// メモリ上のデータからの文書の読み込み
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDF_LoadMemDocument(
            IntPtr data_buf, int size,
            [MarshalAs(UnmanagedType.LPStr)] string password);

        #endregion

        #region 文書操作

        /// <summary>
        /// ページ数を取得する。
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDF_GetPageCount(IntPtr document);

        /// <summary>
        /// 文書のバージョンを取得
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDF_GetFileVersion(IntPtr document, ref int fileVersion);

        #endregion

        #region ページ操作

        /// <summary>
        /// ページの読み込み
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDF_LoadPage(IntPtr document, int page_index);

        /// <summary>
        /// ページの幅を取得
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern double FPDF_GetPageWidth(IntPtr page);

        /// <summary>
        /// ページの高さを取得
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern double FPDF_GetPageHeight(IntPtr page);

        /// <summary>
        /// ビットマップへの描画
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page,
            int start_x, int start_y, int size_x, int size_y, int rotate, int flags);

        /// <summary>
        /// ページのクローズ
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FPDF_ClosePage(IntPtr page);

        /// <summary>
        /// 文書のクローズ
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FPDF_CloseDocument(IntPtr document);

        #endregion

        #region ビットマップ操作

        /// <summary>
        /// ビットマップの作成
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDFBitmap_Create(int width, int height, int alpha);

        /// <summary>
        /// ビットマップの塗りつぶし矩形の描画
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FPDFBitmap_FillRect(IntPtr bitmap,
            int left, int top, int width, int height, uint color);

        /// <summary>
        /// ビットマップの外部メモリの取得
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDFBitmap_GetBuffer(IntPtr bitmap);

        /// <summary>
        /// ビットマップの横の幅を取得
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDFBitmap_GetWidth(IntPtr bitmap);

        /// <summary>
        /// ビットマップの縦の幅を取得
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDFBitmap_GetHeight(IntPtr bitmap);

        /// <summary>
        /// ビットマップの1行あたりのバイト数を取得
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDFBitmap_GetStride(IntPtr bitmap);

        /// <summary>
        /// ビットマップの破棄
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FPDFBitmap_Destroy(IntPtr bitmap);

        #endregion

        #region ドキュメント生成

        /// <summary>
        /// 文書の作成
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDF_CreateNewDocument();

        #endregion

        #region ページ生成

        /// <summary>
        /// ページの作成
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDFPage_New(IntPtr document, int page_index, double width, double height);

        #endregion

        #region オブジェクト生成

        /// <summary>
        /// 画像オブジェクトの作成
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDFPageObj_NewImageObj(IntPtr document);

        /// <summary>
        /// オブジェクトの破棄
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern void FPDFPageObj_Destroy(IntPtr pageObject);

        #endregion

        #region ページ書き込み

        /// <summary>
        /// 文書の保存
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool FPDF_SaveAsCopy(IntPtr doc, IntPtr fileWrite, int flags);

        #endregion

        #region イメージオブジェクト

        /// <summary>
        /// マトリックスのセット
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool FPDFImageObj_SetMatrix(IntPtr image_object,
            double a, double b, double c, double d, double e, double f);

        /// <summary>
        /// ビットマップのセット
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool FPDFImageObj_SetBitmap([In] IntPtr[] pages,
            int count, IntPtr image_object, IntPtr bitmap);

        #endregion

        #region ページ操作（書き込み）

        /// <summary>
        /// オブジェクトをページに挿入します。
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool FPDFPage_InsertObject(IntPtr page, IntPtr page_object);

        /// <summary>
        /// コンテンツ生成
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool FPDFPage_GenerateContent(IntPtr page);

        #endregion

        #region ビットマップ操作（外部メモリーからのビットマップ生成）

        /// <summary>
        /// 指定されたメモリを使ってビットマップを生成
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDFBitmap_CreateEx(int width, int height,
            int format, IntPtr buffer, int stride);

        #endregion

        #region JPEGイメージの読み込み

        /// <summary>
        /// 画像オブジェクトにJPEGを読み込ませる
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool FPDFImageObj_LoadJpegFile([In] IntPtr[] pages, int nCount,
            IntPtr imageObject, IntPtr fileAccess);

        /// <summary>
        /// 画像オブジェクトのピクセルサイズを取得する
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FPDFImageObj_GetImagePixelSize(IntPtr imageObject, ref uint width, ref uint height);

        #endregion

        #region ページ回転取得用

        /// <summary>
        /// ページ回転角度取得
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDFPage_GetRotation(IntPtr page);

        #endregion

        #region テキスト抽出

        /// <summary>
        /// テキスト情報の読み込み
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FPDFText_LoadPage(IntPtr page);

        /// <summary>
        /// 文字数の取得
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDFText_CountChars(IntPtr text_page);

        /// <summary>
        /// ページからのテキストを抽出
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDFText_GetText(IntPtr text_page, int start_index, int count,
            [Out] ushort[] result);

        /// <summary>
        /// ページからの文字の矩形を抽出
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FPDFText_GetCharBox(IntPtr text_page, int index,
            out double left, out double right, out double bottom, out double top);

        /// <summary>
        /// テキスト情報のクローズ
        /// </summary>
        [DllImport(PDFIUM_DLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FPDFText_ClosePage(IntPtr text_page);

        #endregion

        #region テキスト抽出情報要素クラス

        /// <summary>
        /// テキスト抽出情報
        /// </summary>
        public class TextElement
        {
            /// <summary>左端</summary>
            public double X { get; set; }
            /// <summary>上端</summary>
            public double Y { get; set; }
            /// <summary>幅</summary>
            public double Width { get; set; }
            /// <summary>高さ</summary>
            public double Height { get; set; }

            /// <summary>左座標</summary>
            public double Left => X;
            /// <summary>上座標</summary>
            public double Top => Y;
            /// <summary>右座標</summary>
            public double Right
            {
                // Right and Bottom are computed from the stored X, Y and size rather than stored
                // themselves. Setting Right keeps X and changes Width: with X = 10 and Right set
                // to 25, Width becomes 15 and Right then reads back as 25.
                get => X + Width;
                set => Width = value - X;
            }
            /// <summary>下座標</summary>
            public double Bottom
            {
                // Bottom is Y + Height because ExtractText stores Y as the distance from the top
                // of the page, so larger values lie further down and this is the lower edge.
                get => Y + Height;
                // The setter measures Height from the current Y, so when moving a box set Y before
                // Bottom; setting Bottom first and then Y would leave Height relative to the old
                // Y.
                set => Height = value - Y;
            }

            /// <summary>文字列</summary>
            public string Text { get; set; }

            /// <summary>
            /// 座標の丸めを行う
            /// </summary>
            public TextElement Rounding()
            {
                // Returns a new element instead of changing this one, with all four coordinates
                // rounded to two places with midpoints away from zero (2.125 becomes 2.13) and
                // Text copied unchanged. CreateRectOnText applies it to every element before the
                // HTML tables and rectangles are written.
                return new TextElement {
                    X = Math.Round(X, 2, MidpointRounding.AwayFromZero),
                    Y = Math.Round(Y, 2, MidpointRounding.AwayFromZero),
                    Width = Math.Round(Width, 2, MidpointRounding.AwayFromZero),
                    Height = Math.Round(Height, 2, MidpointRounding.AwayFromZero),
                    Text = Text,
                };
            }
        }

        #endregion

        #region PDFファイルパス

        // PDFファイルパス
        private string mPdfFileName;

        #endregion

        #region 状態

        /// <summary>
        /// 更新フラグ
        /// </summary>
        private bool Update { get; set; }

        /// <summary>
        /// デバッグフラグ
        /// </summary>
        public bool Debug { get; set; }

        #endregion

        #region PDFファイルオープン

        // Pdfiumドキュメント
        private IntPtr mPdfiumDocument;

        // ピン止めしたファイルデータ
        private GCHandle mPinnedArray;

        /// <summary>
        /// PDFファイルを開く
        /// </summary>
        /// <param name="pdfFileName">PDFファイルパス</param>
        public PdfiumFile(string pdfFileName)
        {
            // Set first so the handle reads as not open if anything below throws. The finalizer
            // still runs for an object whose constructor threw, and this zero makes the Close it
            // reaches return at once.
            mPdfiumDocument = IntPtr.Zero;

            // Records whether the shared reference count was raised, so the catch block undoes an
            // InitializeLibrary only when one actually ran.
            bool libraryInitialized = false;

            try
            {
                mPdfFileName = pdfFileName;

                // Raises the shared library count before any PDFium call. The matching
                // DestroyLibrary is made by Close on success or by the catch block below on
                // failure.
                InitializeLibrary();
                libraryInitialized = true;

                // Captured by the lambda passed to Retry; it stays null until one read attempt
                // succeeds, and a later successful attempt replaces it.
                byte[] fileData = null;
                // Retry is given a lambda that returns true after a successful read and turns any
                // read exception into false. If Retry itself returns false the open is abandoned
                // with the exception below, which the outer catch then wraps.
                if (!Library.Standard.Retry(
                    () => {

                        try
                        {
                            // Loads the whole file into memory because PDFium is handed a memory
                            // buffer rather than the path; ReadAllBytes closes the file again, so
                            // the PDF on disk is not locked while the document is open.
                            fileData = File.ReadAllBytes(mPdfFileName);
                        }
                        catch
                        {
                            return false;
                        }

                        return true;
                    }
                    ))
                {
                    throw new Exception("PDFファイルのオープンでリトライ回数が上限に達しました。");
                }

                // ファイルデータをピン止めバッファに読み込む
                mPinnedArray = GCHandle.Alloc(fileData, GCHandleType.Pinned);

                // Pdfiumドキュメントを取得
                mPdfiumDocument = FPDF_LoadMemDocument(
                    mPinnedArray.AddrOfPinnedObject(), fileData.Length, "");

                // A zero handle means PDFium rejected the data. The buffer pinned above must stay
                // pinned while the handle lives, because PDFium reads the document from that
                // memory, so it is freed only in Close or in the catch block below.
                if (mPdfiumDocument == IntPtr.Zero)
                {
                    throw new Exception("PDFiumハンドルの取得に失敗しました。");
                }
            }
            catch (Exception ex)
            {
                // Undoes only what was acquired: the library count if InitializeLibrary ran, and
                // the pin if GCHandle.Alloc ran. A default GCHandle reports IsAllocated as false,
                // so a failure during the read skips the Free.
                if (libraryInitialized)
                {
                    DestroyLibrary();
                }
                if (mPinnedArray.IsAllocated)
                {
                    mPinnedArray.Free();
                }
                // Every failure in the constructor, including the retry limit and a zero handle,
                // reaches the caller as this one wrapper exception with the cause kept as
                // InnerException.
                throw new Exception("PDFファイルのオープン(PDFium)に失敗しました。", ex);
            }
        }

        #endregion

        #region PDFファイルクローズ

        /// <summary>
        /// PDFファイルクローズ
        /// </summary>
        public bool Close()
        {
            // A zero handle means never opened or already closed, so repeated Close calls,
            // including those from Dispose and the finalizer, return false without calling PDFium
            // again.
            if (mPdfiumDocument == IntPtr.Zero)
            {
                return false;
            }

            // The return value tells the caller whether the document was written back to
            // mPdfFileName before it was closed.
            bool saved = false;

            try
            {
                // Writes back only when the document was changed (Update) and AutoSave is on; both
                // must be true, so Close never rewrites an unchanged file or one opened with
                // AutoSave off.
                if (this.Update && this.AutoSave)
                {
                    // 編集している場合上書き保存
                    if (!saved)
                    {
                        // Saving has to come before FPDF_CloseDocument because it needs the live
                        // document handle. If SaveDocument throws, control jumps to the outer
                        // catch, so the release steps below are not run on that path.
                        SaveDocument(mPdfFileName);
                        saved = true;
                    }
                }

                // Each release step has its own catch so a failure in one does not prevent the
                // next. The order is the document first, then the pinned buffer it was read from,
                // then this instance's share of the library count.
                try
                {
                    FPDF_CloseDocument(mPdfiumDocument);
                }
                catch
                {
                    // ignore
                }

                // Zeroed right after closing so any later Close call sees the document as closed
                // and returns false.
                mPdfiumDocument = IntPtr.Zero;

                try
                {
                    // Freed only after FPDF_CloseDocument, because PDFium may read from this
                    // memory for as long as the document is open.
                    mPinnedArray.Free();
                }
                catch
                {
                    // ignore
                }

                try
                {
                    // Drops the share of the library count that the constructor took for this
                    // instance.
                    DestroyLibrary();
                }
                catch
                {
                    // ignore
                }
            }
            catch
            {
                // The release steps above each swallow their own exceptions, so an exception
                // reaching here comes from the save step; the message names the file that was
                // being written.
                throw new Exception("PDFファイルの保存に失敗しました。 " + mPdfFileName);
            }

            return saved;
        }

        #endregion

        #region PDFファイルページ数取得

        /// <summary>
        /// Reads the count from PDFium on every access rather than caching it, so it needs the
        /// document to be open.
        /// </summary>
        public int PageCount => FPDF_GetPageCount(mPdfiumDocument);

        #endregion

        #region PDFファイルバージョン取得

        public string FileVersion
        {
            get
            {
                // PDFium writes the version as major × 10 + minor, for example 17 for PDF 1.7, and
                // the call returns 0 when it cannot determine the version.
                int version = 0;

                if (FPDF_GetFileVersion(mPdfiumDocument, ref version) == 0)
                {
                    // バージョンを取得できない場合は空文字
                    return string.Empty;
                }

                // Values below 10 would produce a major version of 0, so they are reported as
                // unknown in the same way as a failed call.
                if (version < 10)
                {
                    return string.Empty;
                }

                // Splits the tens and units digits: 17 gives 17 / 10 = 1 and 17 % 10 = 7, so the
                // result is "1.7".
                return string.Format("{0}.{1}", version / 10, version % 10);
            }
        }

        #endregion

        #region ページ指定文字列分割

        /// <summary>
        /// ページ指定文字列分割
        /// </summary>
        /// <param name="targetPage"></param>
        /// <param name="targetPages"></param>
        public void ParseTargetPages(string targetPage, Dictionary<int, bool> targetPages)
        {
            // Delegates to the three-argument ParseTargetPages with the live page count, so this
            // overload requires the document to still be open.
            ParseTargetPages(targetPage, targetPages, this.PageCount);
        }

        #endregion

        #region ページの書き出し

        /// <summary>
        /// ページの変換
        /// </summary>
        public string ConvertPageToTiff(int pageNo, string outputImageFolderName, double dpi,
            bool smoothText = false, bool smoothImage = false, bool smoothPath = false)
        {
            // pageNo is 1-based, as used in the output file name, while PDFium page indices are
            // 0-based, so page 1 loads index 0.
            int pageIndex = pageNo - 1;
            // Stays empty until the output path has been built; it is returned as the path of the
            // written TIFF file.
            string outputFileName = string.Empty;

            // An out-of-range page number gives a zero page handle, which is reported below with
            // the caller's 1-based number.
            IntPtr page = FPDF_LoadPage(mPdfiumDocument, pageIndex);
            if (page == IntPtr.Zero)
            {
                throw new Exception(string.Format("ページ {0} を読み込めませんでした", pageNo));
            }


            // Starts from no flags; each smooth* argument left false adds the matching NO_SMOOTH*
            // bit, so by default text, images and paths are all rendered without anti-aliasing.
            FPDF_RENDER flags = 0;
            if (!smoothText)
            {
                // 文字をなめらかにしない。
                flags |= FPDF_RENDER.NO_SMOOTHTEXT;
            }
            if (!smoothImage)
            {
                // 画像をなめらかにしない
                flags |= FPDF_RENDER.NO_SMOOTHIMAGE;
            }
            if (!smoothPath)
            {
                // パスをなめらかにしない。
                flags |= FPDF_RENDER.NO_SMOOTHPATH;
            }

            // The page is loaded before this try, so the finally always closes it, even when the
            // bitmap creation, rendering or file writing below throws.
            try
            {
                // PDFium reports the page size in PDF points of 1/72 inch; these values are before
                // any rotation is applied, since rendering below passes rotate 0.
                double pageWidth = FPDF_GetPageWidth(page);     // 幅 [pt]
                double pageHeight = FPDF_GetPageHeight(page);   // 高さ [pt]

                // Points are 1/72 inch, so dpi / 72 converts points to pixels: at 300 dpi zoom is
                // about 4.1667, at 72 dpi it is exactly 1.
                double zoom = dpi / 72; // 指定解像度に拡大する

                // The cast truncates instead of rounding: an A4 width of 595 pt at 300 dpi is
                // 2479.17 px and becomes 2479.
                int bmpWidth = (int)(pageWidth * zoom);     // 幅 [px]
                int bmpHeight = (int)(pageHeight * zoom);   // 高さ [px]

                // ビットマップを生成
                IntPtr bitmap = FPDFBitmap_Create(bmpWidth, bmpHeight, 1);
                // FPDFBitmap_Create with alpha set to 1 allocates four bytes per pixel, which
                // matches the Format32bppArgb view wrapped around the same buffer below. A zero
                // handle, for instance at very large sizes or high dpi, is reported here.
                if (bitmap == IntPtr.Zero)
                {
                    throw new Exception("ビットマップの作成に失敗しました");
                }

                try
                {
                    // ビットマップを白で塗りつぶす
                    FPDFBitmap_FillRect(bitmap, 0, 0, bmpWidth, bmpHeight, 0xFFFFFFFF);
                    // ビットマップにページを描画する
                    FPDF_RenderPageBitmap(bitmap, page, 0, 0, bmpWidth, bmpHeight, 0, (int)flags);

                    // Buffer and stride both come from PDFium rather than being computed, so the
                    // GDI+ wrapper below reads rows with whatever padding PDFium used.
                    IntPtr buffer = FPDFBitmap_GetBuffer(bitmap);
                    int stride = FPDFBitmap_GetStride(bitmap);

                    // Any failure inside this block reaches the caller wrapped as a conversion
                    // error, with the inner message appended to the text.
                    try
                    {
                        // When RLE is enabled, the compression value is passed to the TIFF encoder
                        // through EncoderParameters, in both the normal save and the fallback save.
                        bool useRleCompression = false;
                        EncoderValue rleEncoderValue = EncoderValue.CompressionRle;

                        // BitmapオブジェクトにビットマップのバッファをBitmapオブジェクトに割り当てます
                        using (Bitmap image = new Bitmap(
                            bmpWidth, bmpHeight, stride, PixelFormat.Format32bppArgb, buffer))
                        {
                            // The Bitmap above shares PDFium's buffer instead of copying it, so it
                            // has to be disposed before FPDFBitmap_Destroy runs in the outer
                            // finally; the using block guarantees that order.
                            try
                            {
                                // Needed for the fallback path below, which saves this image
                                // itself; the main path copies into trimmedImage and stamps that
                                // copy again.
                                image.SetResolution((float)(dpi), (float)(dpi));

                                // ファイル名を設定する
                                string outputTifFileName =
                                    Library.IO.Path.Combine(new string[] { outputImageFolderName, string.Format("{0}.tiff", pageNo) });

                                // Recorded before saving; if saving fails the method throws, so
                                // the name is returned only after a successful write.
                                outputFileName = outputTifFileName;

                                // ビットマップをTIFF形式で保存
                                try
                                {
                                    // Copies the page into a 24-bit RGB bitmap, dropping the alpha
                                    // channel. Because the page was rendered over an opaque white
                                    // fill, the alpha carries nothing the copy needs, and the TIFF
                                    // is written without it.
                                    using (Bitmap trimmedImage = new Bitmap(
                                        image.Width, image.Height, PixelFormat.Format24bppRgb))
                                    {
                                        // Drawing at the exact source width and height makes the
                                        // copy pixel for pixel, with no scaling from resolution
                                        // differences between the two bitmaps.
                                        using (Graphics g = Graphics.FromImage(trimmedImage))
                                        {
                                            g.DrawImage(image, 0, 0,
                                                image.Width, image.Height);
                                        }

                                        // The new bitmap does not take its resolution from the
                                        // source, so the requested dpi is stamped again before
                                        // saving.
                                        trimmedImage.SetResolution((float)(dpi), (float)(dpi));

                                        if (useRleCompression)
                                        {
                                            // RLE圧縮を使用してTIFF形式で保存
                                            using (EncoderParameters ep = new EncoderParameters(1))
                                            {
                                                ep.Param[0] = new EncoderParameter(
                                                    System.Drawing.Imaging.Encoder.Compression,
                                                    (long)rleEncoderValue);

                                                trimmedImage.Save(
                                                    outputTifFileName, GetImageCodecInfo(ImageFormat.Tiff), ep);
                                            }
                                        }
                                        else
                                        {
                                            // Saves with the default GDI+ TIFF encoder settings
                                            // through the ImageFormat overload.
                                            trimmedImage.Save(outputTifFileName, ImageFormat.Tiff);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Fallback when the 24-bit save fails: the 32-bit image is
                                    // encoded into memory and only then written to disk in one
                                    // call, so an encoding failure on this path does not create a
                                    // partly written file.
                                    try
                                    {
                                        using (MemoryStream ms = new MemoryStream())
                                        {
                                            if (useRleCompression)
                                            {
                                                using (EncoderParameters ep = new EncoderParameters(1))
                                                {
                                                    ep.Param[0] = new EncoderParameter(
                                                        System.Drawing.Imaging.Encoder.Compression,
                                                        (long)rleEncoderValue);

                                                    image.Save(ms, GetImageCodecInfo(ImageFormat.Tiff), ep);
                                                }
                                            }
                                            else
                                            {
                                                // Encodes the 32-bit image, alpha channel included,
                                                // with default TIFF settings.
                                                image.Save(ms, ImageFormat.Tiff);
                                            }

                                            // Creates or overwrites the target file in a single
                                            // write of the encoded bytes.
                                            File.WriteAllBytes(outputTifFileName, ms.ToArray());
                                        }
                                    }
                                    catch (Exception ex2)
                                    {
                                        // Both messages are kept in the text and the first failure
                                        // becomes InnerException, so the cause of the primary save
                                        // failure is not hidden behind the fallback's.
                                        throw new Exception(
                                            "ビットマップの保存に失敗しました: " + ex.Message + ", 代替手段も失敗: " + ex2.Message, ex);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Each enclosing catch wraps again, so a save failure reaches the
                                // caller nested three exceptions deep, with the messages joined at
                                // every level.
                                throw new Exception("ビットマップの処理中にエラーが発生しました: " + ex.Message, ex);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ビットマップの変換中にエラーが発生しました: " + ex.Message, ex);
                    }
                }
                finally
                {
                    // Destroyed only after the GDI+ Bitmap over its buffer has already been
                    // disposed by the using block above.
                    FPDFBitmap_Destroy(bitmap);
                }
            }
            finally
            {
                // Runs even when the bitmap could not be created, so no page handle is left open
                // on any path.
                FPDF_ClosePage(page);
            }

            // Returns the path of the TIFF named after the 1-based page number, for example page 3
            // becomes "3.tiff" in the output folder.
            return outputFileName;
        }

        #endregion

        #region 画像ファイルからのPDFファイルの生成（複数画像対応）

        /// <summary>
        /// 指定された画像ファイルからPDFファイルを作成します。
        /// </summary>
        /// <param name="inputImageFileNames">入力画像のパスのコレクション</param>
        /// <param name="outputPdfFileName">保存先のPDFファイルパス</param>
        /// <param name="grayScale">グレースケールでファイルを保存する</param>
        /// <param name="progressMethod">処理の経過状況を受け取るメソッド</param>
        /// <param name="cancelMethod">処理をキャンセルするかどうかを判定するメソッド</param>
        /// <returns>成功した場合はTrue、それ以外はFalse</returns>
        public static bool ConvertImageToPdf(IEnumerable<string> inputImageFileNames,
            string outputPdfFileName, bool grayScale = false,
            Action<int, int> progressMethod=null, Func<bool> cancelMethod= null)
        {
            // GIFアニメーションもあるので実際のページ数と一致しない
            int allTotalPages = inputImageFileNames.Count();

            // The count enumerates the input sequence here and the loop enumerates it again, so
            // the sequence must yield the same items both times. An empty sequence is a no-op
            // success: the library is not initialised and no output file is created.
            if (0 == allTotalPages)
            {
                return true;
            }

            // No-op callbacks are substituted so the rest of the method, including the background
            // progress task, can call both delegates without null checks.
            if (progressMethod == null)
            {
                progressMethod = (count, max) => { };
            }

            if (cancelMethod == null)
            {
                cancelMethod = () => { return false; };
            }

            // Expands packed 5-6-5 pixels by shifting each field to the top of a byte: 0xF800
            // gives R = 31 << 3 = 248, G = 0 and B = 0. The low bits stay zero, so red and blue
            // reach at most 248 and green at most 252.
            Color fromRGB565(ushort pixelData)
            {
                Color color_ = new Color();
                color_.R = (byte)(((pixelData >> 11) & 0x1F) << 3); // 5ビットを8ビットに拡張
                color_.G = (byte)(((pixelData >> 5) & 0x3F) << 2);  // 6ビットを8ビットに拡張
                color_.B = (byte)((pixelData & 0x1F) << 3);         // 5ビットを8ビットに拡張
                color_.A = 255;
                return color_;
            }

            // Same expansion for the 5-5-5 layout, where bit 15 is ignored and green also has five
            // bits: 0x7C00 gives R = 248, G = 0, B = 0.
            Color fromRGB555(ushort pixelData)
            {
                Color color_ = new Color();
                color_.R = (byte)(((pixelData >> 10) & 0x1F) << 3);
                color_.G = (byte)(((pixelData >> 5) & 0x1F) << 3);
                color_.B = (byte)((pixelData & 0x1F) << 3);
                color_.A = 255;
                return color_;
            }

            // Pdfiumライブラリを初期化
            InitializeLibrary();

            // Created before the try, so every path inside the try reaches the finally that closes
            // this document.
            IntPtr outputDocument = IntPtr.Zero;

            // 新規ドキュメントの生成
            outputDocument = FPDF_CreateNewDocument();

            // A zero handle stops the conversion before any input file has been opened.
            if (outputDocument == IntPtr.Zero)
            {
                throw new Exception("ドキュメントの作成に失敗しました。");
            }

            // JPEG readers are kept here instead of being disposed per page. The outer finally
            // disposes them only after FPDF_SaveAsCopy, so the file stream and callback each JPEG
            // image object was loaded from stay valid for the whole save.
            List<PdfJpegReader> readers = new List<PdfJpegReader>();

            try
            {
                // Index at which the next page is inserted; it rises by one for each page written,
                // across all input files and all their frames.
                int pageIndex = 0;

                foreach (string inputImageFileName in inputImageFileNames)
                {
                    // Cancellation is polled before each file and each frame. Returning false here
                    // still runs the finally, so the document is closed and the library released,
                    // and no output file exists because the writer is only created after the loop.
                    if (cancelMethod())
                    {
                        return false;
                    }

                    // These are read from the first frame. The page size is then used for every
                    // page produced from this file, and the pixel size is read again per frame.
                    int widthPx = 0;
                    int heightPx = 0;
                    double hResolution = 0;
                    double vResolution = 0;
                    ImageFormat imageFormat = null;

                    // Opened once only to read size, resolution and format, then disposed so the
                    // file is not held during the page work that follows.
                    using (Bitmap image = new Bitmap(inputImageFileName))
                    {
                        widthPx = image.Width;
                        heightPx = image.Height;
                        hResolution = image.HorizontalResolution;
                        vResolution = image.VerticalResolution;

                        imageFormat = GetImageFormatFromRawFormat(image.RawFormat);
                    }

                    // A null format from GetImageFormatFromRawFormat rejects the whole batch with
                    // an exception, not just this file; pages already built are discarded with the
                    // document.
                    if (imageFormat == null)
                    {
                        throw new Exception("対応していないフォーマットのイメージファイルです。");
                    }

                    // A resolution of 0 is replaced by 72 so PxToPt always receives a usable
                    // value.
                    if (hResolution == 0)
                    {
                        hResolution = 72.0;
                    }
                    if (vResolution == 0)
                    {
                        vResolution = 72.0;
                    }

                    // Each axis is converted with its own resolution, because horizontal and
                    // vertical dpi can differ, for example in fax-style images.
                    double widthPt = PxToPt(widthPx, hResolution);
                    double heightPt = PxToPt(heightPx, vResolution);

                    // 小数点以下2桁に丸める
                    widthPt = Math.Round(widthPt, 2);
                    // Rounded to two decimal places with Math.Round's default midpoint handling
                    // (to even); these rounded sizes are used for every page made from this file.
                    heightPt = Math.Round(heightPt, 2);

                    // Colour JPEGs are embedded through PDFium's JPEG loader without decoding the
                    // pixels here; a grayscale request or any other format goes through the GDI+
                    // pixel conversion in the else branch.
                    if (imageFormat == ImageFormat.Jpeg && !grayScale)
                    {
                        // FPDFPage_New inserts a page of the given size in points at pageIndex in
                        // the new document.
                        IntPtr page = FPDFPage_New(outputDocument, pageIndex, widthPt, heightPt);
                        if (page == IntPtr.Zero)
                        {
                            throw new Exception("ページの作成に失敗しました。");
                        }

                        try
                        {
                            // The image object belongs to the document but to no page until it is
                            // inserted below.
                            IntPtr imageObject = FPDFPageObj_NewImageObj(outputDocument);
                            if (imageObject == IntPtr.Zero)
                            {
                                throw new Exception("イメージオブジェクトの生成に失敗しました。");
                            }

                            // Tracks whether the page has taken ownership of the image object;
                            // until then the object has to be destroyed here if a later step
                            // fails.
                            bool finished = false;
                            try
                            {
                                // Created inside the try and added to readers immediately, so it
                                // is disposed in the outer finally even if loading the JPEG fails.
                                PdfJpegReader reader = new PdfJpegReader(inputImageFileName);
                                readers.Add(reader);

                                // PDFium takes an array of the pages that use this image; only the
                                // current page is passed.
                                IntPtr[] hPage = { page };
                                if (!FPDFImageObj_LoadJpegFile(hPage, hPage.Length, imageObject, reader.AccessHandle))
                                {
                                    throw new Exception("JPEGファイルの読み込みに失敗しました。");
                                }

                                // Image objects are drawn into a unit square, so the matrix
                                // (widthPt, 0, 0, heightPt, 0, 0) scales it to the full page size
                                // with its corner at the page origin, filling the page exactly.
                                if (!FPDFImageObj_SetMatrix(imageObject, widthPt, 0, 0, heightPt, 0, 0))
                                {
                                    throw new Exception("イメージオブジェクトの配置に失敗しました。");
                                }

                                // Assignment inside the condition: finished becomes true the
                                // moment the insert succeeds, after which the page owns the object
                                // and the finally must not destroy it.
                                if (!(finished = FPDFPage_InsertObject(page, imageObject)))
                                {
                                    throw new Exception("ページに対してのイメージオブジェクトの追加に失敗しました。");
                                }

                                // Writes the inserted object into the page's content stream; the
                                // insert alone does not update the saved content.
                                if (!FPDFPage_GenerateContent(page))
                                {
                                    throw new Exception("ページの生成に失敗しました。");
                                }
                            }
                            finally
                            {
                                // Runs on every exit and destroys the object only when it never
                                // reached the page.
                                if (!finished)
                                {
                                    FPDFPageObj_Destroy(imageObject);
                                }
                            }
                        }
                        finally
                        {
                            // Closing releases only the page handle; the page itself stays in the
                            // document and is written by the save.
                            FPDF_ClosePage(page);
                        }

                        // Reports pages done against the running total, which can still grow when
                        // a later file turns out to have several frames.
                        progressMethod(pageIndex + 1, allTotalPages); // 総ページ数はあとで修正する
                        pageIndex++;
                    }
                    else
                    {
                        // Reopened for pixel access. Every frame of a multi-frame file, such as an
                        // animated GIF or a multi-page TIFF, becomes its own page.
                        using (Bitmap bitmap = new Bitmap(inputImageFileName))
                        {
                            // フレーム情報を取得
                            FrameDimension dimension = new FrameDimension(bitmap.FrameDimensionsList[0]);

                            // フレーム数を取得
                            int frameCount = bitmap.GetFrameCount(dimension);
                            // The starting total counted one page per file, so the extra frames
                            // are added here: three files where the second has four frames start
                            // at 3 and become 6.
                            if (1 < frameCount)
                            {
                                allTotalPages += frameCount - 1;
                            }

                            // Pages are produced in frame order, each at the next pageIndex.
                            for (int frameIndex = 0; frameIndex < frameCount; frameIndex++)
                            {
                                if (cancelMethod())
                                {
                                    return false;
                                }

                                // フレームを選択
                                bitmap.SelectActiveFrame(dimension, frameIndex);
                                // Width and height are read again for each frame because frames
                                // can differ in size; the page size still comes from the first
                                // frame's values computed earlier.
                                widthPx = bitmap.Width;
                                heightPx = bitmap.Height;

                                // stride, pdfiumFormat and pixelData keep these defaults when no
                                // branch below handles the frame, which the check after the switch
                                // turns into an exception.
                                int stride = 0;
                                FPDFBitmap pdfiumFormat = FPDFBitmap.Unknown;
                                byte[] pixelData = null;

                                // When colour is kept, the source pixel format selects the branch
                                // below; the grayscale path ignores it and always redraws through
                                // GDI+.
                                var pixelFormat = bitmap.PixelFormat;

                                // RGB888に変換
                                if (grayScale)
                                {
                                    // For each output channel the weights on R, G and B sum to
                                    // about 1 (0.298912 + 0.586611 + 0.114478), so white stays
                                    // white and all three output channels come out equal; the
                                    // fourth row passes alpha through.
                                    ImageAttributes att = new ImageAttributes();
                                    att.SetColorMatrix(new ColorMatrix(new float[][] {
                                        new float[] {0.298912f, 0.298912f, 0.298912f,  0, 0},
                                        new float[] {0.586611f, 0.586611f, 0.586611f,  0, 0},
                                        new float[] {0.114478f, 0.114478f, 0.114478f,  0, 0},
                                        new float[] {0,         0,         0,          1, 0},
                                        new float[] {0,         0,         0,          0, 1}
                                    }));
                                    // The ImageAttributes is disposed together with the temporary
                                    // 24-bit bitmap that receives the converted frame.
                                    using (att)
                                    using (Bitmap rgb888 = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb))
                                    {
                                        using (Graphics g = Graphics.FromImage(rgb888))
                                        {
                                            // Drawing the active frame onto the 24-bit canvas
                                            // applies the colour matrix and flattens any palette
                                            // or alpha into plain RGB, whatever the source format
                                            // was.
                                            g.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                                                0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, att);
                                        }

                                        // The rectangle uses widthPx and heightPx of the current
                                        // frame.
                                        var bitmapData = rgb888.LockBits(new Rectangle(0, 0, widthPx, heightPx),
                                            ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                                        byte[] colorData = null;
                                        try
                                        {
                                            // Copies whole rows including the padding GDI+ adds to
                                            // reach a multiple of four bytes, which is why source
                                            // rows are indexed with bitmapData.Stride below.
                                            colorData = new byte[bitmapData.Stride * heightPx];
                                            Marshal.Copy(bitmapData.Scan0, colorData, 0, colorData.Length);
                                        }
                                        finally
                                        {
                                            // Unlocked in finally so the bitmap is released even
                                            // if the copy throws.
                                            rgb888.UnlockBits(bitmapData);
                                        }

                                        // One byte per pixel with no row padding, so the stride
                                        // equals the width: a 1001-pixel row is 1001 bytes in the
                                        // Gray buffer, against 3004 bytes in the padded source.
                                        stride = widthPx;
                                        pdfiumFormat = FPDFBitmap.Gray;
                                        pixelData = new byte[widthPx * heightPx];

                                        for (int y = 0; y < heightPx; y++)
                                        {
                                            int offsetRGB = y * bitmapData.Stride;
                                            int offsetPixel = y * stride;

                                            for (int x = 0; x < widthPx; x++)
                                            {
                                                int colorIndex = offsetRGB + (x * 3);
                                                int dataIndex = offsetPixel + x;

                                                // All three channels are equal after the colour
                                                // matrix, so the first byte of each BGR triple, the
                                                // blue one, is used as the gray value.
                                                pixelData[dataIndex] = colorData[colorIndex];
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    switch (pixelFormat)
                                    {
                                        // One bit per pixel, most significant bit first within
                                        // each byte: x = 10 reads byte 1 of the row (10 / 8) at
                                        // bit 7 − 2 = 5.
                                        case PixelFormat.Format1bppIndexed:
                                            {
                                                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, widthPx, heightPx),
                                                    ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
                                                byte[] bits = null;
                                                try
                                                {
                                                    bits = new byte[bitmapData.Stride * heightPx];
                                                    Marshal.Copy(bitmapData.Scan0, bits, 0, bits.Length);
                                                }
                                                finally
                                                {
                                                    bitmap.UnlockBits(bitmapData);
                                                }

                                                stride = widthPx;
                                                pdfiumFormat = FPDFBitmap.Gray;
                                                pixelData = new byte[widthPx * heightPx];

                                                for (int y = 0; y < heightPx; y++)
                                                {
                                                    int srcOffset = y * bitmapData.Stride;
                                                    int dstOffset = y * stride;

                                                    for (int x = 0; x < widthPx; x++)
                                                    {
                                                        int index = dstOffset + x;
                                                        int bitIndex = srcOffset + (x / 8);
                                                        int bitPos = 7 - (x % 8);
                                                        // The palette is not consulted: a clear bit becomes
                                                        // 0 and a set bit becomes 255 in the Gray output.
                                                        bool b = (bits[bitIndex] & (1 << bitPos)) == 0;

                                                        pixelData[index] = (byte)(b ? (int)0 : (int)255);
                                                    }
                                                }
                                            }
                                            break;

                                        // Each byte is a palette index; the colour is looked up
                                        // per pixel and written as BGR, so palettes with colour
                                        // keep their colours even though the source is 8-bit.
                                        case PixelFormat.Format8bppIndexed:
                                            {

                                                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, widthPx, heightPx),
                                                    ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
                                                byte[] grayData = null;
                                                try
                                                {
                                                    grayData = new byte[bitmapData.Stride * heightPx];
                                                    Marshal.Copy(bitmapData.Scan0, grayData, 0, grayData.Length);
                                                }
                                                finally
                                                {
                                                    bitmap.UnlockBits(bitmapData);
                                                }

                                                // Three bytes per pixel with no row padding.
                                                stride = widthPx * 3;
                                                pdfiumFormat = FPDFBitmap.BGR;

                                                // Taken once before the loop because Bitmap.Palette
                                                // returns a new copy on each access; indexing that
                                                // single copy keeps the per-pixel lookup cheap.
                                                var palette = bitmap.Palette;
                                                pixelData = new byte[stride * heightPx];

                                                for (int y = 0; y < heightPx; y++)
                                                {
                                                    int srcOffset = y * bitmapData.Stride;
                                                    int dstOffset = y * stride;

                                                    for (int x = 0; x < widthPx; x++)
                                                    {
                                                        int srcIndex = srcOffset + x;
                                                        int dstIndex = dstOffset + (x * 3);

                                                        // パレット -> BGR24
                                                        byte colorIndex = grayData[srcIndex];
                                                        System.Drawing.Color color = palette.Entries[colorIndex];
                                                        pixelData[dstIndex + 0] = color.B;    // B
                                                        pixelData[dstIndex + 1] = color.G;    // G
                                                        pixelData[dstIndex + 2] = color.R;    // R
                                                    }
                                                }
                                            }
                                            break;

                                        // Sixteen-bit gray samples are read little-endian and
                                        // reduced to their high byte, so 0x8040 becomes 0x80.
                                        case PixelFormat.Format16bppGrayScale:
                                            {
                                                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, widthPx, heightPx),
                                                    ImageLockMode.ReadOnly, PixelFormat.Format16bppGrayScale);
                                                byte[] grayData = null;
                                                try
                                                {
                                                    grayData = new byte[bitmapData.Stride * heightPx];
                                                    Marshal.Copy(bitmapData.Scan0, grayData, 0, grayData.Length);
                                                }
                                                finally
                                                {
                                                    bitmap.UnlockBits(bitmapData);
                                                }

                                                stride = widthPx;
                                                pdfiumFormat = FPDFBitmap.Gray;
                                                pixelData = new byte[stride * heightPx];

                                                for (int y = 0; y < heightPx; y++)
                                                {
                                                    int srcOffset = y * bitmapData.Stride;
                                                    int dstOffset = y * stride;

                                                    for (int x = 0; x < widthPx; x++)
                                                    {
                                                        int srcIndex = srcOffset + (x * 2);
                                                        int dstIndex = dstOffset + x;

                                                        // Combines the two stored bytes, low byte first,
                                                        // into one 16-bit sample.
                                                        ushort gray = (ushort)(grayData[srcIndex] | (grayData[srcIndex + 1] << 8));

                                                        // Gray16 -> Gray8
                                                        pixelData[dstIndex] = (byte)(gray >> 8);  // 16bit値を8bit値に変換
                                                    }
                                                }
                                            }
                                            break;

                                        // Both 16-bit RGB layouts share this branch; only the
                                        // decoder differs, and it is chosen below.
                                        case PixelFormat.Format16bppRgb555:
                                        case PixelFormat.Format16bppRgb565:
                                            {
                                                // Locked in the frame's own format so GDI+ returns
                                                // the raw packed words unconverted.
                                                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, widthPx, heightPx),
                                                    ImageLockMode.ReadOnly, pixelFormat);
                                                byte[] pixelDataRaw = null;
                                                try
                                                {
                                                    pixelDataRaw = new byte[bitmapData.Stride * heightPx];
                                                    Marshal.Copy(bitmapData.Scan0, pixelDataRaw, 0, pixelDataRaw.Length);
                                                }
                                                finally
                                                {
                                                    bitmap.UnlockBits(bitmapData);
                                                }

                                                // Starts with the 5-6-5 decoder and switches to
                                                // 5-5-5 only for Format16bppRgb555.
                                                Func<ushort, Color> rgbToColor = fromRGB565;
                                                if (pixelFormat == PixelFormat.Format16bppRgb555)
                                                {
                                                    rgbToColor = fromRGB555;
                                                }

                                                Color currentColor = new Color { };

                                                stride = widthPx * 3;
                                                pdfiumFormat = FPDFBitmap.BGR;
                                                pixelData = new byte[stride * heightPx];

                                                for (int y = 0; y < heightPx; y++)
                                                {
                                                    int srcOffset = y * bitmapData.Stride;
                                                    int dstOffset = y * stride;

                                                    for (int x = 0; x < widthPx; x++)
                                                    {
                                                        int srcIndex = srcOffset + (x * 2);
                                                        int dstIndex = dstOffset + (x * 3);

                                                        // Reads each packed pixel little-endian from two
                                                        // bytes.
                                                        ushort pixel = (ushort)(pixelDataRaw[srcIndex] | (pixelDataRaw[srcIndex + 1] << 8));

                                                        currentColor = rgbToColor(pixel);

                                                        pixelData[dstIndex] = currentColor.B;   // B
                                                        pixelData[dstIndex + 1] = currentColor.G;   // G
                                                        pixelData[dstIndex + 2] = currentColor.R;   // R
                                                    }
                                                }
                                            }
                                            break;

                                        // GDI+ stores 24-bit pixels in blue, green, red byte
                                        // order, which matches PDFium's BGR, so bytes are copied
                                        // straight across and the loop only removes the row
                                        // padding.
                                        case PixelFormat.Format24bppRgb:
                                            {
                                                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, widthPx, heightPx),
                                                    ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                                                byte[] bgrData = null;
                                                try
                                                {
                                                    bgrData = new byte[bitmapData.Stride * heightPx];
                                                    Marshal.Copy(bitmapData.Scan0, bgrData, 0, bgrData.Length);
                                                }
                                                finally
                                                {
                                                    bitmap.UnlockBits(bitmapData);
                                                }

                                                stride = widthPx * 3;
                                                pdfiumFormat = FPDFBitmap.BGR;
                                                pixelData = new byte[stride * heightPx];

                                                // BGR24 -> BGR
                                                for (int y = 0; y < heightPx; y++)
                                                {
                                                    int srcOffset = y * bitmapData.Stride;
                                                    int dstOffset = y * stride;

                                                    for (int x = 0; x < widthPx; x++)
                                                    {
                                                        int srcIndex = srcOffset + (x * 3);
                                                        int dstIndex = dstOffset + (x * 3);

                                                        pixelData[dstIndex] = bgrData[srcIndex];         // B
                                                        pixelData[dstIndex + 1] = bgrData[srcIndex + 1]; // G
                                                        pixelData[dstIndex + 2] = bgrData[srcIndex + 2]; // R
                                                    }
                                                }
                                            }
                                            break;

                                        // Format32bppRgb frames are also locked as
                                        // Format32bppArgb, so GDI+ supplies an alpha byte and both
                                        // layouts can be handed to PDFium as BGRA.
                                        case PixelFormat.Format32bppRgb:
                                        case PixelFormat.Format32bppArgb:
                                            {
                                                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, widthPx, heightPx),
                                                    ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                                                byte[] bgraData = null;
                                                try
                                                {
                                                    bgraData = new byte[bitmapData.Stride * heightPx];
                                                    Marshal.Copy(bitmapData.Scan0, bgraData, 0, bgraData.Length);
                                                }
                                                finally
                                                {
                                                    bitmap.UnlockBits(bitmapData);
                                                }

                                                // Keeps the locked stride; at four bytes per pixel a
                                                // row is already a multiple of four, so no padding
                                                // is involved and the loop is a byte-for-byte
                                                // transfer.
                                                stride = bitmapData.Stride;
                                                pdfiumFormat = FPDFBitmap.BGRA;
                                                pixelData = new byte[stride * heightPx];

                                                // BGRA32 -> BGRA
                                                for (int y = 0; y < heightPx; y++)
                                                {
                                                    int srcOffset = y * bitmapData.Stride;
                                                    int dstOffset = y * stride;

                                                    for (int x = 0; x < widthPx; x++)
                                                    {
                                                        int srcIndex = srcOffset + (x * 4);
                                                        int dstIndex = dstOffset + (x * 4);

                                                        pixelData[dstIndex] = bgraData[srcIndex];         // B
                                                        pixelData[dstIndex + 1] = bgraData[srcIndex + 1]; // G
                                                        pixelData[dstIndex + 2] = bgraData[srcIndex + 2]; // R
                                                        pixelData[dstIndex + 3] = bgraData[srcIndex + 3]; // A
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                }

                                // A frame whose format matched no case, for example a 48- or
                                // 64-bit format, keeps the defaults and aborts the whole
                                // conversion with an exception.
                                if ((stride == 0) || (pdfiumFormat == FPDFBitmap.Unknown) || (pixelData == null))
                                {
                                    throw new Exception("対応していないフォーマットのイメージファイルです。");
                                }

                                // フレーム毎に処理
                                using (Library.IS.SafePinnedObject spo_pixelData = new Library.IS.SafePinnedObject(pixelData))
                                {
                                    // The bitmap handle points into pixelData, which
                                    // SafePinnedObject keeps pinned; the nested try/finally
                                    // destroys the handle before the using block releases that
                                    // pin.
                                    IntPtr bitmapHandle = FPDFBitmap_CreateEx(
                                        widthPx, heightPx, (int)pdfiumFormat,
                                        spo_pixelData.AddrOfPinnedObject, stride);
                                    if (bitmapHandle == IntPtr.Zero)
                                    {
                                        throw new Exception("ビットマップの生成に失敗しました。");
                                    }

                                    try
                                    {
                                        // Each frame gets its own page at the next index, sized
                                        // with the first frame's widthPt and heightPt.
                                        IntPtr page = FPDFPage_New(outputDocument, pageIndex, widthPt, heightPt);
                                        if (page == IntPtr.Zero)
                                        {
                                            throw new Exception("ページの作成に失敗しました。");
                                        }

                                        try
                                        {
                                            // Same ownership rule as the JPEG path: the image
                                            // object must be destroyed here unless a page takes
                                            // it.
                                            IntPtr imageObject = FPDFPageObj_NewImageObj(outputDocument);
                                            if (imageObject == IntPtr.Zero)
                                            {
                                                throw new Exception("イメージオブジェクトの生成に失敗しました。");
                                            }

                                            bool finished = false;
                                            try
                                            {
                                                IntPtr[] hPage = { page };
                                                // Attaches this frame's pixels to the image object;
                                                // the bitmap handle and its pinned buffer are
                                                // released at the end of this frame, before the
                                                // save.
                                                if (!FPDFImageObj_SetBitmap(hPage, hPage.Length, imageObject, bitmapHandle))
                                                {
                                                    throw new Exception("イメージオブジェクトに対してのビットマップの設定に失敗しました。");
                                                }

                                                // Scales the unit-square image to the full page, as
                                                // in the JPEG path.
                                                if (!FPDFImageObj_SetMatrix(imageObject, widthPt, 0, 0, heightPt, 0, 0))
                                                {
                                                    throw new Exception("イメージオブジェクトの配置に失敗しました。");
                                                }

                                                // finished turns true as soon as the page owns the
                                                // object, which stops the finally from destroying
                                                // it.
                                                if (!(finished = FPDFPage_InsertObject(page, imageObject)))
                                                {
                                                    throw new Exception("ページに対してのイメージオブジェクトの追加に失敗しました。");
                                                }

                                                // Writes the inserted image into the page's content
                                                // stream before the page handle is closed.
                                                if (!FPDFPage_GenerateContent(page))
                                                {
                                                    throw new Exception("ページの生成に失敗しました。");
                                                }
                                            }
                                            finally
                                            {
                                                // Runs on every exit and frees the object only if it
                                                // never reached the page.
                                                if (!finished)
                                                {
                                                    FPDFPageObj_Destroy(imageObject);
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            // Releases the page handle; the page stays in the
                                            // document.
                                            FPDF_ClosePage(page);
                                        }
                                    }
                                    finally
                                    {
                                        // Destroyed while the pixel buffer is still pinned,
                                        // because the handle refers to that memory.
                                        FPDFBitmap_Destroy(bitmapHandle);
                                    }
                                }

                                // Progress for GDI+ pages is reported after each frame, against a
                                // total that already includes this file's extra frames.
                                progressMethod(pageIndex + 1, allTotalPages); // 総ページ数はあとで修正する
                                pageIndex++;
                            }
                        }
                    }
                }

                // Shared with the progress task; the finally below sets it to true to end that
                // task's loop.
                bool saveProcessIsComplete = false;
                // Keeps the progress callback alive during FPDF_SaveAsCopy, a blocking call that
                // reports nothing itself. After a first 125 ms wait it calls progressMethod(count,
                // count) every 125 ms with count rising from 0, and it does so on a thread-pool
                // thread, so a callback that touches UI has to marshal itself.
                var progressTask = Task.Run(() => {

                    const int interval = 125;
                    // 初回の表示はさせない
                    Task.Delay(interval).Wait();
                    // The loop ends through the completion flag rather than through its bound.
                    for (int count = 0; count < int.MaxValue; count++)
                    {
                        if (saveProcessIsComplete)
                        {
                            break;
                        }

                        progressMethod(count, count); // 総ページ数はあとで修正する

                        Task.Delay(interval).Wait();
                    }
                });

                try
                {
                    // ファイルに出力
                    using (PdfStreamWriter psw = new PdfStreamWriter(outputPdfFileName))
                    {
                        // PdfStreamWriter creates or truncates the output file and gives PDFium a
                        // callback that appends each block it produces; the writer is disposed
                        // right after the call, which closes the file.
                        FPDF_SaveAsCopy(outputDocument, psw.Handle, (int)FPDF.NO_INCREMENTAL);
                    }
                }
                finally
                {
                    // Set in a finally so the progress task stops on failure too, and waiting for
                    // it means no progress callback runs after the method has returned or thrown.
                    saveProcessIsComplete = true;
                    progressTask.Wait();
                }
            }
            finally
            {
                // Disposed only after the save, so the JPEG sources stay open for the whole write.
                // Each dispose is wrapped separately so one failure does not skip the others or
                // the document close.
                foreach (PdfJpegReader reader in readers)
                {
                    try
                    {
                        reader.Dispose();
                    }
                    catch
                    {
                        // ignore
                    }
                }

                // Closing the document frees every page and image object it owns.
                FPDF_CloseDocument(outputDocument);

                // Balances the InitializeLibrary at the top of the method on every exit from the
                // try, including cancellation and exceptions.
                DestroyLibrary();
            }

            // Reached only after the save has run; cancellation returns false earlier.
            return true;
        }

        /// <summary>
        /// PDFストリーム
        /// </summary>
        private class PdfStreamWriter : IDisposable
        {
            /// <summary>
            /// Output file, opened when the writer is constructed and closed by Dispose(true).
            /// </summary>
            private FileStream mFileStream;

            /// <summary>
            /// Pins the boxed FPDF_FILEWRITE so the address handed to PDFium as Handle does not
            /// move during the save.
            /// </summary>
            private GCHandle mWriteHandle;

            /// <summary>
            /// 書き込みデリゲート
            /// </summary>
            /// <param name="p0"></param>
            /// <param name="data"></param>
            /// <param name="size"></param>
            /// <returns></returns>
            private delegate int FPDF_FILEWRITE_WriteBlock(IntPtr p0, IntPtr data, uint size);

            /// <summary>
            /// Held in a field so the delegate behind the function pointer is not collected while
            /// PDFium can still call it.
            /// </summary>
            private readonly FPDF_FILEWRITE_WriteBlock mWriteBlockDelegate;

            /// <summary>
            /// 書き込み情報
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            private struct FPDF_FILEWRITE
            {
                /// <summary>
                /// Matches PDFium's FPDF_FILEWRITE layout, a version number followed by the
                /// WriteBlock function pointer; sequential layout keeps that field order for the
                /// native side.
                /// </summary>
                public int Version;
                public IntPtr WriteBlock;
            }

            /// <summary>
            /// Address of the pinned struct, passed to FPDF_SaveAsCopy; it stays valid until
            /// Dispose frees the pin.
            /// </summary>
            public IntPtr Handle { get; }

            private bool disposed = false;
            private readonly object thisForLock = new object();

            public PdfStreamWriter(string pdfFileName)
            {
                // FileMode.Create truncates an existing file, so the target is emptied as soon as
                // the writer is constructed, before any block has been written.
                mFileStream = new FileStream(pdfFileName, FileMode.Create, FileAccess.Write);
                mWriteBlockDelegate = new FPDF_FILEWRITE_WriteBlock(WriteBlock);

                FPDF_FILEWRITE writeStruct = new FPDF_FILEWRITE {
                    Version = 1,
                    WriteBlock = Marshal.GetFunctionPointerForDelegate(mWriteBlockDelegate)
                };

                // GCHandle.Alloc boxes a copy of the struct and pinning that box gives a stable
                // address; later changes to writeStruct would not reach PDFium.
                mWriteHandle = GCHandle.Alloc(writeStruct, GCHandleType.Pinned);
                Handle = mWriteHandle.AddrOfPinnedObject();
            }

            public void Dispose()
            {
                // The lock and flag make a second Dispose call return early; the flag is set only
                // after cleanup and finalizer suppression have run.
                lock (thisForLock)
                {
                    if (disposed)
                    {
                        return;
                    }

                    Dispose(true);
                    GC.SuppressFinalize(this);
                    disposed = true;
                }
            }

            /// <summary>
            /// Frees the pin on both paths, but disposes the FileStream only from Dispose(true),
            /// since a finalizer must not rely on other managed objects that may already be
            /// finalised.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                try
                {
                    // Freeing a handle that is not allocated throws, and that exception is
                    // swallowed here.
                    mWriteHandle.Free();
                }
                catch
                {
                    // ignore
                }

                if (disposing)
                {
                    mFileStream.Dispose();
                }
            }

            /// <summary>
            /// Runs only if Dispose was never called; it releases the pin and leaves the file
            /// stream to its own finalization.
            /// </summary>
            ~PdfStreamWriter()
            {
                Dispose(false);
                
            }

            /// <summary>
            /// PDFium calls this during the save with a pointer and a size for each block. The
            /// bytes are copied into a managed array and appended to the file, so the file receives
            /// the blocks in the order PDFium produces them; returning 1 reports the block as
            /// written.
            /// </summary>
            private int WriteBlock(IntPtr _, IntPtr data, uint size)
            {
                // A fresh array per block; the unsigned size from PDFium is cast to int for the
                // copy and the write.
                byte[] buffer = new byte[size];
                Marshal.Copy(data, buffer, 0, (int)size);
                mFileStream.Write(buffer, 0, (int)size);

                return 1;
            }
        }

        /// <summary>
        /// PDF用JPEG読み込みクラス
        /// </summary>
        private class PdfJpegReader : IDisposable
        {
            /// <summary>
            /// JPEG source file, opened read-only for the life of the reader and repositioned on
            /// every GetBlock request.
            /// </summary>
            private FileStream mFileStream;

            /// <summary>
            /// Kept in a field so the function pointer stored in the pinned struct stays valid as
            /// long as the reader lives.
            /// </summary>
            private readonly FPDF_GetBlockDelegate mGetBlockDelegate;

            /// <summary>
            /// JPEG読み込みデリゲートの実装
            /// </summary>
            /// <param name="param"></param>
            /// <param name="position"></param>
            /// <param name="buffer"></param>
            /// <param name="size"></param>
            /// <returns></returns>
            private delegate int FPDF_GetBlockDelegate(IntPtr param, uint position, IntPtr buffer, uint size);

            /// <summary>
            /// Pins the boxed FPDF_FILEACCESS whose address is handed to PDFium as AccessHandle.
            /// </summary>
            private GCHandle mAccessHandle;

            /// <summary>
            /// アクセス情報
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            private struct FPDF_FILEACCESS
            {
                /// <summary>
                /// Matches PDFium's FPDF_FILEACCESS layout: file length, the GetBlock callback and
                /// a user parameter, which is left zero because the callback is already bound to
                /// this instance.
                /// </summary>
                public uint FileLen;
                public IntPtr GetBlock;
                public IntPtr Param;
            }

            public IntPtr AccessHandle { get; }

            private bool disposed = false;
            private readonly object thisForLock = new object();

            /// <summary>
            /// JPEG画像ファイル読み込み
            /// </summary>
            /// <param name="jpegFileName"></param>
            public PdfJpegReader(string jpegFileName)
            {
                // FileMode.Open with read access, so a missing file throws here, inside the
                // caller's try, and the image object is then destroyed by the caller's finally.
                mFileStream = new FileStream(jpegFileName, FileMode.Open, FileAccess.Read);
                mGetBlockDelegate = new FPDF_GetBlockDelegate(GetBlock);

                // The file length is read once at construction, so the file must not change size
                // while PDFium reads from it.
                FPDF_FILEACCESS access = new FPDF_FILEACCESS {
                    FileLen = (uint)mFileStream.Length,
                    GetBlock = Marshal.GetFunctionPointerForDelegate(mGetBlockDelegate),
                    Param = IntPtr.Zero,
                };

                mAccessHandle = GCHandle.Alloc(access, GCHandleType.Pinned);
                AccessHandle = mAccessHandle.AddrOfPinnedObject();
            }

            /// <summary>
            /// PDFium asks for size bytes at an absolute position; because the stream is
            /// repositioned on each call, requests can come in any order. Any exception is reported
            /// to PDFium as failure by returning 0.
            /// </summary>
            private int GetBlock(IntPtr param, uint position, IntPtr buffer, uint size)
            {
                try
                {
                    byte[] block = new byte[size];

                    mFileStream.Position = position;
                    mFileStream.Read(block, 0, (int)size);
                    Marshal.Copy(block, 0, buffer, (int)size);
                }
                catch
                {
                    return 0;
                }

                return 1;
            }

            /// <summary>
            /// Same idempotent pattern as PdfStreamWriter: repeated calls return early once cleanup
            /// has run.
            /// </summary>
            public void Dispose()
            {
                lock (thisForLock)
                {
                    if (disposed)
                    {
                        return;
                    }

                    Dispose(true);
                    GC.SuppressFinalize(this);
                    disposed = true;
                }
            }

            /// <summary>
            /// Frees the pin on both paths and closes the file stream only from Dispose(true).
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                try
                {
                    mAccessHandle.Free();
                }
                catch
                {
                    // ignore
                }

                if (disposing)
                {
                    mFileStream.Dispose();
                }
            }

            /// <summary>
            /// Runs only for a reader that was never disposed; it releases the pin.
            /// </summary>
            ~PdfJpegReader()
            {
                Dispose(false);
            }
        }

        #endregion

        /// <summary>
        /// 指定されたイメージからPDFファイルを作成します。
        /// </summary>
        /// <param name="inputImageFileName">入力画像のファイルパス</param>
        /// <param name="outputPdfFileName">保存先のPDFファイルパス</param>
        /// <param name="grayScale">グレースケールでファイルを保存する</param>
        /// <param name="progressMethod">処理の経過状況を受け取るメソッド</param>
        /// <param name="cancelMethod">処理をキャンセルするかどうかを判定するメソッド</param>
        /// <returns>成功した場合はTrue、それ以外はFalse</returns>
        public static bool ConvertImageToPdf(string inputImageFileName, string outputPdfFileName, bool grayScale = false,
            Action<int, int> progressMethod = null, Func<bool> cancelMethod = null)
        {
            // Wraps the single path in a one-element array so the multi-file overload does all the
            // work, including the empty and cancellation rules.
            return ConvertImageToPdf(new string[] { inputImageFileName }, outputPdfFileName, grayScale, progressMethod, cancelMethod);
        }

        #region 画像ファイルからの白紙PDFファイルの生成

        /// <summary>
        /// 指定された画像ファイルから白紙の真っ白なPDFを作成します。
        /// </summary>
        /// <param name="inputImageFileNames">入力画像のパスのコレクション</param>
        /// <param name="outputPdfFileName">保存先のPDFファイルパス</param>
        /// <param name="progressMethod">処理の経過状況を受け取るメソッド</param>
        /// <param name="cancelMethod">処理をキャンセルするかどうかを判定するメソッド</param>
        /// <returns>成功した場合はTrue、それ以外はFalse</returns>
        public static bool CreateBlankPageFromImage(IEnumerable<string> inputImageFileNames,
            string outputPdfFileName,
            Action<int, int> progressMethod = null, Func<bool> cancelMethod = null)
        {
            // GIFアニメーションもあるので実際のページ数と一致しない
            int allTotalPages = inputImageFileNames.Count();

            // Same empty-input rule as ConvertImageToPdf: nothing is initialised or written and
            // true is returned.
            if (0 == allTotalPages)
            {
                return true;
            }

            // No-op callbacks are substituted so the loop and the progress task can call both
            // delegates without null checks.
            if (progressMethod == null)
            {
                progressMethod = (count, max) => { };
            }

            if (cancelMethod == null)
            {
                cancelMethod = () => { return false; };
            }

            // Pdfiumライブラリを初期化
            InitializeLibrary();

            // Assigned just below; the finally after the try closes it on every later exit.
            IntPtr outputDocument = IntPtr.Zero;

            // 新規ドキュメントの生成
            outputDocument = FPDF_CreateNewDocument();

            if (outputDocument == IntPtr.Zero)
            {
                throw new Exception("ドキュメントの作成に失敗しました。");
            }

            // Mirrors the structure of ConvertImageToPdf but never reads pixels: each frame only
            // contributes an empty page of matching size.
            try
            {
                int pageIndex = 0;

                foreach (string inputImageFileName in inputImageFileNames)
                {
                    if (cancelMethod())
                    {
                        return false;
                    }

                    // Every file, JPEG included, is opened through GDI+ here, and only its
                    // dimensions, resolution and frame count are used.
                    using (Bitmap bitmap = new Bitmap(inputImageFileName))
                    {
                        // フレーム情報を取得
                        FrameDimension dimension = new FrameDimension(bitmap.FrameDimensionsList[0]);

                        // フレーム数を取得
                        int frameCount = bitmap.GetFrameCount(dimension);
                        // Extra frames raise the progress total, as in ConvertImageToPdf.
                        if (1 < frameCount)
                        {
                            allTotalPages += frameCount - 1;
                        }

                        for (int frameIndex = 0; frameIndex < frameCount; frameIndex++)
                        {
                            if (cancelMethod())
                            {
                                return false;
                            }

                            // フレームを選択
                            bitmap.SelectActiveFrame(dimension, frameIndex);

                            // プロパティの取得
                            int widthPx = bitmap.Width; // px
                            // Unlike ConvertImageToPdf, size and resolution are taken from each
                            // frame, so frames of different sizes produce pages of different
                            // sizes.
                            int heightPx = bitmap.Height; // px
                            double hResolution = bitmap.HorizontalResolution;
                            double vResolution = bitmap.VerticalResolution;
                            // A resolution of 0 falls back to 72, as in ConvertImageToPdf, so
                            // PxToPt always receives a usable value.
                            if (hResolution == 0)
                            {
                                hResolution = 72.0;
                            }
                            if (vResolution == 0)
                            {
                                vResolution = 72.0;
                            }

                            double widthPt = PxToPt(widthPx, hResolution);
                            double heightPt = PxToPt(heightPx, vResolution);

                            // 小数点以下2桁に丸める
                            widthPt = Math.Round(widthPt, 2);
                            // Rounded to two decimal places before the page is created, as in
                            // ConvertImageToPdf.
                            heightPt = Math.Round(heightPt, 2);

                            // Creates an empty page of the frame's size; nothing is inserted into
                            // it.
                            IntPtr page = FPDFPage_New(outputDocument, pageIndex, widthPt, heightPt);
                            if (page == IntPtr.Zero)
                            {
                                throw new Exception("ページの作成に失敗しました。");
                            }

                            // Closed straight away; the page remains in the document and is
                            // written out blank by the save.
                            FPDF_ClosePage(page);

                            // Progress is reported after each page against the running total.
                            progressMethod(pageIndex + 1, allTotalPages); // 総ページ数はあとで修正する
                            pageIndex++;
                        }
                    }
                }

                bool saveProcessIsComplete = false;
                // Same heartbeat as in ConvertImageToPdf: progressMethod(count, count) every 125
                // ms from a thread-pool thread until the save has finished.
                var progressTask = Task.Run(() => {

                    const int interval = 125;
                    // 初回の表示はさせない
                    Task.Delay(interval).Wait();
                    for (int count = 0; count < int.MaxValue; count++)
                    {
                        if (saveProcessIsComplete)
                        {
                            break;
                        }

                        progressMethod(count, count); // 総ページ数はあとで修正する

                        Task.Delay(interval).Wait();
                    }
                });

                try
                {
                    // ファイルに出力
                    using (PdfStreamWriter psw = new PdfStreamWriter(outputPdfFileName))
                    {
                        // Writes the whole document through a PdfStreamWriter, which creates or
                        // truncates the output file.
                        FPDF_SaveAsCopy(outputDocument, psw.Handle, (int)FPDF.NO_INCREMENTAL);
                    }
                }
                finally
                {
                    // Stops and joins the heartbeat task on success and on failure alike.
                    saveProcessIsComplete = true;
                    progressTask.Wait();
                }
            }
            finally
            {
                // Releases the document and this call's share of the library count on every exit
                // from the try, cancellation included.
                FPDF_CloseDocument(outputDocument);

                DestroyLibrary();
            }

            return true;
        }

        /// <summary>
        /// 指定されたイメージファイルから白紙の真っ白なPDFファイルを作成します。
        /// </summary>
        /// <param name="inputImageFileName">入力画像のファイルパス</param>
        /// <param name="outputPdfFileName">保存先のPDFファイルパス</param>
        /// <param name="progressMethod">処理の経過状況を受け取るメソッド</param>
        /// <param name="cancelMethod">処理をキャンセルするかどうかを判定するメソッド</param>
        /// <returns>成功した場合はTrue、それ以外はFalse</returns>
        public static bool CreateBlankPageFromImage(string inputImageFileName, string outputPdfFileName,
            Action<int, int> progressMethod = null, Func<bool> cancelMethod = null)
        {
            // Wraps the single path in a one-element array and delegates to the multi-file
            // overload.
            return CreateBlankPageFromImage(new string[] { inputImageFileName }, outputPdfFileName, progressMethod, cancelMethod);
        }

        #endregion

        /// <summary>
        /// PDFからテキストを抽出
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TextElement> ExtractText(int pageNo)
        {
            // pageNo is 1-based. An out-of-range page gives a zero handle and an empty result here
            // rather than the exception ConvertPageToTiff throws.
            int pageIndex = pageNo - 1;

            // Shared empty result for the early exits where the page or its text layer cannot be
            // loaded.
            TextElement[] emptyList = new TextElement[0];
            List<TextElement> results = new List<TextElement>();

            var pdfPage = FPDF_LoadPage(mPdfiumDocument, pageIndex);
            if (pdfPage == IntPtr.Zero)
            {
                return emptyList;
            }

            try
            {
                // ページ基本情報
                double pageWidth = FPDF_GetPageWidth(pdfPage);
                // Page size in points, used below to flip bottom-left box coordinates into
                // top-left ones.
                double pageHeight = FPDF_GetPageHeight(pdfPage);
                // PDFium reports rotation as 0 to 3 for 0, 90, 180 and 270 degrees; any other
                // value falls to the default case below and is handled as 0.
                int pageRotation = FPDFPage_GetRotation(pdfPage); // 0度 90度 180度 270度

                // ページのテキストを抽出
                IntPtr pdfTextPage = FPDFText_LoadPage(pdfPage);
                // A page whose text layer cannot be loaded also yields an empty result; the page
                // itself is still closed by the outer finally.
                if (pdfTextPage == IntPtr.Zero)
                {
                    return emptyList;
                }

                try
                {
                    // ページ内の文字数を取得
                    int charCount = FPDFText_CountChars(pdfTextPage);

                    // テキストと座標を取得
                    List<TextElement> extractLists = new List<TextElement>();

                    // The inner loop also advances i, so each character joins at most one run. A
                    // character that ends a run is not consumed and is examined here again as a
                    // possible start of the next run.
                    int i = 0;
                    while (i < charCount)
                    {
                        // Room for one UTF-16 unit plus the terminating null that FPDFText_GetText
                        // writes; the returned count includes that null, so a result of 1 or less
                        // means no character was produced.
                        ushort[] charBuffer = new ushort[2];
                        if (FPDFText_GetText(pdfTextPage, i, 1, charBuffer) <= 1)
                        {
                            // 文字数0はゴミデータの可能性がある
                            i++;
                            continue;
                        }

                        // The character is in charBuffer[0]; charBuffer[1] only holds the
                        // terminator.
                        string text = ((char)charBuffer[0]).ToString(); // 左ワークに入っている
                        // Runs never begin with white space, and this includes the full-width
                        // space U+3000, which IsNullOrWhiteSpace also treats as white space.
                        if (string.IsNullOrWhiteSpace(text))
                        {
                            // 空白文字から開始しない
                            i++;
                            continue;
                        }

                        // 基本の座標を確定する。この基本座標を元に次の文字を検知する
                        FPDFText_GetCharBox(pdfTextPage, i,
                            out double baseLeft, out double baseRight, out double baseBottom, out double baseTop);

                        // 左上を原点とした座標に変換する
                        double baseWidth, baseHeight, baseToX, baseToY;
                        // PDF character boxes use a bottom-left origin; this switch turns each box
                        // into a top-left position plus width and height in page points, swapping
                        // the two axes for 90 and 270 degrees.
                        switch (pageRotation)
                        {
                            // For 90 degrees the box's vertical extent becomes the width and its
                            // horizontal extent the height, with X taken from the box bottom and Y
                            // from its left edge.
                            case 1: // 90度回転
                                baseWidth = baseTop - baseBottom;
                                baseHeight = baseRight - baseLeft;
                                baseToX = baseBottom;
                                baseToY = baseLeft;
                                break;
                            // For 180 degrees X is measured from the right page edge: pageWidth −
                            // left − width, which equals pageWidth − right.
                            case 2: // 180度回転
                                baseWidth = baseRight - baseLeft;
                                baseHeight = baseTop - baseBottom;
                                baseToX = pageWidth - baseLeft - baseWidth;
                                baseToY = pageHeight - baseBottom;
                                break;
                            // For 270 degrees width and height are swapped and both positions are
                            // measured from the far page edges.
                            case 3: // 270度回転
                                baseWidth = baseTop - baseBottom;
                                baseHeight = baseRight - baseLeft;
                                baseToX = pageWidth - baseBottom - baseWidth;
                                baseToY = pageHeight - baseLeft - baseHeight;
                                break;
                            // Unrotated: Y from the top is pageHeight minus the box's top edge,
                            // written as pageHeight − bottom − height. On an 842 pt page a box
                            // from 700 to 712 gives Y = 130 and a height of 12.
                            default: // 0度回転
                                baseWidth = baseRight - baseLeft;
                                baseHeight = baseTop - baseBottom;
                                baseToX = baseLeft;
                                baseToY = pageHeight - baseBottom - baseHeight;
                                break;
                        }

                        // 周辺文字の矩形
                        double minX = baseToX;
                        double maxX = baseToX + baseWidth;
                        double minY = baseToY;
                        double maxY = baseToY + baseHeight;

                        // 自動で続けてよい文字を動的に作る
                        StringBuilder extractChars = new StringBuilder();
                        // Collects the run's characters in reading order.
                        extractChars.Append(text);

                        // Moves past the first character before testing the characters that follow
                        // it.
                        i++;

                        while (i < charCount)
                        {
                            // An empty character ends the run without being consumed; the outer
                            // loop then reaches it and skips it.
                            if (FPDFText_GetText(pdfTextPage, i, 1, charBuffer) <= 1)
                            {
                                break;
                            }

                            string nextChar = ((char)charBuffer[0]).ToString(); // 左ワークに入っている
                            // Ordinary white space ends the run, but the full-width space U+3000
                            // is let through, so words separated by full-width spaces stay in one
                            // run.
                            if (string.IsNullOrWhiteSpace(nextChar) && (nextChar != "　"))
                            {
                                // 空白文字で区切る
                                break;
                            }

                            FPDFText_GetCharBox(pdfTextPage, i,
                                out double nextLeft, out double nextRight, out double nextBottom, out double nextTop);

                            double nextWidth, nextHeight, nextToX, nextToY;

                            // Same conversion as for the first character, so both are compared in
                            // the same top-left coordinate system.
                            switch (pageRotation)
                            {
                                case 1: // 90度回転
                                    nextWidth = nextTop - nextBottom;
                                    nextHeight = nextRight - nextLeft;
                                    nextToX = nextBottom;
                                    nextToY = nextLeft;
                                    break;
                                case 2: // 180度回転
                                    nextWidth = nextRight - nextLeft;
                                    nextHeight = nextTop - nextBottom;
                                    nextToX = pageWidth - nextLeft - nextWidth;
                                    nextToY = pageHeight - nextBottom;
                                    break;
                                case 3: // 270度回転
                                    nextWidth = nextTop - nextBottom;
                                    nextHeight = nextRight - nextLeft;
                                    nextToX = pageWidth - nextBottom - nextWidth;
                                    nextToY = pageHeight - nextLeft - nextHeight;
                                    break;
                                default: // 0度回転
                                    nextWidth = nextRight - nextLeft;
                                    nextHeight = nextTop - nextBottom;
                                    nextToX = nextLeft;
                                    nextToY = pageHeight - nextBottom - nextHeight;
                                    break;
                            }

                            // 以下の条件をすべて満たした場合に連続結合する
                            if (!IsNearChars(nextToX, nextToY, nextWidth, nextHeight, minX, maxX, minY, maxY,
                                pageRotation, extractChars.ToString(), nextChar))
                            {
                                // A character that is not adjacent ends the run and is left for
                                // the outer loop, which starts the next run with it.
                                break;
                            }

                            // Grows the run's box to include the new character; Y can extend
                            // upward as well as downward because the overlap test accepts
                            // characters that start above minY.
                            minX = Math.Min(minX, nextToX);
                            maxX = Math.Max(maxX, nextToX + nextWidth);

                            minY = Math.Min(minY, nextToY);
                            maxY = Math.Max(maxY, nextToY + nextHeight);

                            // 文字列を連結する
                            extractChars.Append(nextChar);

                            // Consumes the joined character only after it has been added to the
                            // run.
                            i++;

                            text = extractChars.ToString();
                        }

                        // Stores the run converted from points to millimetres with PtToMm, which
                        // is 25.4 / 72: a run 72 pt wide becomes 25.4 mm.
                        extractLists.Add(new TextElement {
                            Text = extractChars.ToString(),
                            X = minX * PtToMm,
                            Y = minY * PtToMm,
                            Width = (maxX - minX) * PtToMm,
                            Height = (maxY - minY) * PtToMm,
                        });
                    }

                    // 重複項目を削除
                    int index = 1;
                    // Two runs count as duplicates when their text and all four coordinates match
                    // to two decimals. The first occurrence is kept and the order of the remaining
                    // runs is unchanged.
                    HashSet<string> stringHashSet = new HashSet<string>();
                    foreach (var extract in extractLists)
                    {
                        // Tab-separated key; the F2 formatting makes positions such as 10.001 and
                        // 10.004 mm count as the same.
                        string extractHash = string.Format("{0}\t{1:F2}\t{2:F2}\t{3:F2}\t{4:F2}",
                            extract.Text, extract.X, extract.Y, extract.Width, extract.Height);

                        if (!stringHashSet.Contains(extractHash))
                        {
                            stringHashSet.Add(extractHash);
                            results.Add(extract);
                            index++;
                        }
                    }

                    // Returned while the text page and the page are still open; both finally
                    // blocks run afterwards, and results holds only managed copies, so nothing in
                    // it refers to those handles.
                    return results;
                }
                finally
                {
                    // The text page is closed before its page, the reverse of the order in which
                    // they were loaded.
                    FPDFText_ClosePage(pdfTextPage);
                }
            }
            finally
            {
                FPDF_ClosePage(pdfPage);
            }
        }

        /// <summary>
        /// レコードアイテムを連続で取得してもいいのか判定する
        /// </summary>
        /// <param name="cx"></param>
        /// <param name="cy"></param>
        /// <param name="cwidth"></param>
        /// <param name="cheight"></param>
        /// <param name="minX"></param>
        /// <param name="maxX"></param>
        /// <param name="minY"></param>
        /// <param name="maxY"></param>
        /// <param name="rotation"></param>
        /// <param name="currentText"></param>
        /// <param name="nextChar"></param>
        /// <returns></returns>
        private bool IsNearChars(double cx, double cy, double cwidth, double cheight,
            double minX, double maxX, double minY, double maxY, int rotation, string currentText, string nextChar)
        {
            // Y座標が重なっているかどうかをチェック
            if (!((minY <= cy && cy <= maxY) || (cy <= minY && minY <= cy + cheight)))
            {
                // Rejected unless the new character's vertical span meets the run's: either its
                // top lies within minY to maxY, or its span covers minY. For a run from 100 to
                // 112, a character from 105 to 117 passes and one from 120 to 132 fails.
                return false;
            }

            // 右方向の距離チェック
            // 左に戻ることはないと仮定
            if (cx < minX)
            {
                // A character starting left of the run's left edge never joins, so text continuing
                // on a new line at the left margin starts a new run.
                return false;
            }

            // Run width so far; together with the character width it sets the looser gap allowance
            // below.
            double currentWidth = maxX - minX;
            double distance = cx - maxX;

            // 次の文字の幅以内であれば連続とみなす
            if (cx <= maxX + cwidth)
            {
                // Close enough when the character starts no further right than one of its own
                // widths past the run: for a run from 10 to 20 and a character at 25 that is 6
                // wide, 25 ≤ 26, so it joins.
                return true;
            }

            // Otherwise the gap may be up to 90% of the larger of run width and character width:
            // run 10 to 20 (width 10) and a character at 30 that is 6 wide give a gap of 10
            // against 9 and are rejected, while at 28 the gap of 8 passes.
            double baseSize = Math.Max(currentWidth, cwidth) * 0.9;
            return distance <= baseSize;
        }

        public void CreateRectOnText(string imageFileName, IEnumerable<TextElement> textElements,
            string htmlFileName, double dpi)
        {
            // Rounds every element to two decimals before the page is built, so the table cells
            // and the SVG rectangles use the same rounded millimetres. dpi must be the resolution
            // the image was rendered at for the rectangles to line up.
            GenerateHtml(imageFileName, textElements.Select(e => e.Rounding()), htmlFileName, dpi);
        }

        /// <summary>
        /// Builds a data URI so the HTML carries the image inline and does not need the image file
        /// beside it. The MIME type follows the extension, compared in lower case; any unlisted
        /// extension, ".tiff" for example, is labelled image/png.
        /// </summary>
        private string ConvertImageToBase64(string imagePath)
        {
            try
            {
                var imageBytes = File.ReadAllBytes(imagePath);
                var base64String = Convert.ToBase64String(imageBytes);
                var extension = Path.GetExtension(imagePath).ToLower();
                string mimeType;
                if (extension == ".png")
                {
                    mimeType = "image/png";
                }
                else if (extension == ".jpg" || extension == ".jpeg")
                {
                    mimeType = "image/jpeg";
                }
                else if (extension == ".gif")
                {
                    mimeType = "image/gif";
                }
                else if (extension == ".bmp")
                {
                    mimeType = "image/bmp";
                }
                else if (extension == ".webp")
                {
                    mimeType = "image/webp";
                }
                else
                {
                    mimeType = "image/png"; // デフォルト
                }

                return $"data:{mimeType};base64,{base64String}";
            }
            catch (Exception ex)
            {
                // The new exception carries only the message text of the failure.
                throw new Exception($"Error converting image to base64: {ex.Message}");
            }
        }

        private void GenerateHtml(string imageFileName, IEnumerable<TextElement> textElements, string htmlFileName, double dpi)
        {
            // Materialised once because the elements are walked twice, for the SVG rectangles and
            // for the table rows, and the index i must refer to the same element in both.
            var textElementsList = new List<TextElement>(textElements);

            Size originalSize;
            // The image is opened only for its pixel size and disposed before the file is read
            // again for encoding.
            using (var image = Image.FromFile(imageFileName))
            {
                originalSize = image.Size;
            }

            // 画像をBase64エンコード
            var base64Image = ConvertImageToBase64(imageFileName);
            if (string.IsNullOrEmpty(base64Image))
            {
                throw new Exception("Failed to encode image. Using original file path.");
            }

            // 画像サイズを取得
            int imgW = originalSize.Width;
            // The SVG viewBox uses these pixel dimensions, so rectangle coordinates are image
            // pixels while the SVG itself stretches with the displayed image.
            int imgH = originalSize.Height;

            StringBuilder html = new StringBuilder();

            // HTMLドキュメントの開始部分
            html.AppendLine("<!DOCTYPE html>");
            html.AppendLine("<html lang=\"ja\">");
            html.AppendLine("<head>");
            html.AppendLine("    <meta charset=\"utf-8\">");
            html.AppendLine("    <title>PDFテキスト抽出支援ツール</title>");
            html.AppendLine("    <style>");

            // CSSインライン化
            GenerateInlineCss(html);

            html.AppendLine("    </style>");
            html.AppendLine("</head>");
            html.AppendLine("<body>");

            // タイトル要素
            html.AppendLine("    <div class=\"page-title\">");
            html.AppendLine("        <h1>eDocArrangement2 PDFテキスト抽出支援ツール</h1>");
            html.AppendLine("    </div>");
            html.AppendLine();

            // ズームコントロール
            html.AppendLine("    <div class=\"zoom-controls\">");
            // Zoom-out starts disabled because the page opens at the minimum zoom of 100%;
            // updateZoom in the script keeps both buttons in step after that.
            html.AppendLine("        <button id=\"zoomOutBtn\" onclick=\"zoomOut()\" disabled>縮小</button>");
            html.AppendLine("        <button id=\"zoomInBtn\" onclick=\"zoomIn()\">拡大</button>");
            html.AppendLine("        <span id=\"zoomLevel\">100%</span>");
            html.AppendLine("    </div>");
            html.AppendLine();

            // 画像表示領域
            html.AppendLine("    <div class=\"image-wrapper\">");
            html.AppendLine("        <div class=\"container\">");
            // The whole image is embedded as base64, so the HTML file is roughly a third larger
            // than the image file.
            html.AppendLine($"            <img src=\"{base64Image}\" class=\"image\">");
            html.AppendLine("            <div class=\"overlay\">");
            // preserveAspectRatio="none" lets the viewBox stretch exactly over the image box, so
            // image-pixel coordinates stay aligned at any zoom level.
            html.AppendLine($"                <svg viewBox=\"0 0 {imgW} {imgH}\" preserveAspectRatio=\"none\">");

            // 項目抽出矩形の描画
            for (int i = 0; i < textElementsList.Count; i++)
            {
                var el = textElementsList[i];
                // Millimetres are converted back to pixels with the same dpi the caller passed,
                // the value the script's pxToMm and mmToPx also use.
                double pxX = MmToPx(el.X, dpi);
                double pxY = MmToPx(el.Y, dpi);
                double pxW = MmToPx(el.Width, dpi);
                double pxH = MmToPx(el.Height, dpi);

                // rect{i} here and checkbox cb{i} in the table share the index i, which toggleRect
                // and toggleCheckbox rely on to find each other.
                html.AppendLine(
                    $"                <rect id=\"rect{i}\" class=\"existing-rect\" onclick=\"toggleCheckbox({i})\" " +
                    $"x=\"{pxX:F2}\" y=\"{pxY:F2}\" width=\"{pxW:F2}\" height=\"{pxH:F2}\" />");
            }

            html.AppendLine("                </svg>");
            html.AppendLine("            </div>");
            html.AppendLine("        </div>");
            html.AppendLine("    </div>");

            // ユーザー描画矩形テーブル
            html.AppendLine("    <h3>描画矩形</h3>");
            // The drawn-rectangle table starts empty; addDrawnRectToTable inserts one row for each
            // rectangle dragged on the image.
            html.AppendLine("    <table id=\"drawnTable\">");
            html.AppendLine("        <thead>");
            html.AppendLine("            <tr>");
            html.AppendLine("                <th style=\"width:60px;\">表示</th>");
            html.AppendLine("                <th style=\"width:80px;\">削除</th>");
            // The order of these headers matches the cells addDrawnRectToTable writes, and
            // generateMacro reads that row's six number inputs by position.
            html.AppendLine("                <th>左上X(mm)</th>");
            html.AppendLine("                <th>左上Y(mm)</th>");
            html.AppendLine("                <th>幅(mm)</th>");
            html.AppendLine("                <th>高さ(mm)</th>");
            html.AppendLine("                <th>右下X(mm)</th>");
            html.AppendLine("                <th>右下Y(mm)</th>");
            html.AppendLine("                <th style=\"width:200px;\">領域名</th>");
            html.AppendLine("                <th style=\"width:100px;\">カンマ削除</th>");
            html.AppendLine("            </tr>");
            html.AppendLine("        </thead>");
            html.AppendLine("        <tbody>");
            // 行はJSで追加するので空のbodyを作っておく
            html.AppendLine("        </tbody>");
            html.AppendLine("    </table>");
            html.AppendLine();

            // テキスト抽出矩形テーブル
            html.AppendLine("    <h3>テキスト抽出矩形 <button onclick=\"toggleTableVisibility('existingTable')\">表示/非表示</button></h3>");
            html.AppendLine("    <div class=\"button-container\">");
            html.AppendLine("        <button onclick=\"toggleAll(true)\">すべてチェック</button>");
            html.AppendLine("        <button onclick=\"toggleAll(false)\">すべて外す</button>");
            html.AppendLine("        <button onclick=\"toggleAll(null)\">チェックを反転</button>");
            html.AppendLine("        <button id=\"filterBtn\" onclick=\"toggleFilterChecked()\">チェック行のみ表示</button>");
            html.AppendLine("    </div>");
            html.AppendLine();

            // generateMacro reads this table's rows by cell position, cells 1 to 4 for X, Y, width
            // and height and cell 7 for the text, so the column order must stay as written.
            html.AppendLine("    <table id=\"existingTable\">");
            html.AppendLine("        <thead>");
            html.AppendLine("            <tr>");
            html.AppendLine("                <th>表示</th>");
            html.AppendLine("                <th>X(mm)</th>");
            html.AppendLine("                <th>Y(mm)</th>");
            html.AppendLine("                <th>幅(mm)</th>");
            html.AppendLine("                <th>高さ(mm)</th>");
            html.AppendLine("                <th style=\"width:200px;\">項目名</th>");
            html.AppendLine("                <th style=\"width:100px;\">カンマ削除</th>");
            html.AppendLine("                <th>テキスト</th>");
            html.AppendLine("            </tr>");
            html.AppendLine("        </thead>");

            for (int i = 0; i < textElementsList.Count; i++)
            {
                var el = textElementsList[i];

                html.AppendLine("            <tr>");
                // Checked by default so every extracted rectangle is visible at first. The ids
                // cb0, cb1, … must be consecutive from 0, because toggleAll and generateMacro stop
                // at the first missing index.
                html.AppendLine($"                <td><input type=\"checkbox\" id=\"cb{i}\" checked onchange=\"toggleRect({i}, this)\"></td>");
                // The rounded values go in as plain text; generateMacro later parses them back
                // with parseFloat.
                html.AppendLine($"                <td>{el.X}</td>");
                html.AppendLine($"                <td>{el.Y}</td>");
                html.AppendLine($"                <td>{el.Width}</td>");
                html.AppendLine($"                <td>{el.Height}</td>");
                // label{i} and removeComma{i} are found by name in generateMacro; a rectangle
                // enters the macro only when its checkbox is checked and this label is not blank.
                html.AppendLine($"                <td><input type=\"text\" name=\"label{i}\" style=\"width: 100%;\"></td>");
                html.AppendLine($"                <td><input type=\"checkbox\" name=\"removeComma{i}\"></td>");
                // Extracted text is HTML-encoded so characters such as < and & show literally
                // instead of being parsed as markup.
                html.AppendLine("                <td>" + System.Net.WebUtility.HtmlEncode(el.Text) + "</td>");
                html.AppendLine("            </tr>");
            }

            html.AppendLine("        </tbody>");
            html.AppendLine("    </table>");
            html.AppendLine();

            // マクロ生成ボタンなど
            html.AppendLine("    <div class=\"button-container\">");
            html.AppendLine("        <button onclick=\"generateMacro()\">マクロ作成</button>");
            html.AppendLine("    </div>");

            // オプション領域
            html.AppendLine("    <div class=\"macro-options\">");
            html.AppendLine("        <h3>マクロ作成オプション</h3>");
            html.AppendLine("        <div class=\"option-row\">");
            html.AppendLine("            <label for=\"pageOption\">対象ページ:</label>");
            // Switching to specific pages enables the page-number box through togglePageInput.
            html.AppendLine("            <select id=\"pageOption\" onchange=\"togglePageInput()\">");
            html.AppendLine("                <option value=\"all\">全ページ</option>");
            html.AppendLine("                <option value=\"specific\">指定ページ</option>");
            html.AppendLine("            </select>");
            html.AppendLine("            <input type=\"text\" id=\"specificPage\" placeholder=\"ページ番号\" disabled style=\"margin-left: 10px;\">");
            html.AppendLine("        </div>");
            html.AppendLine("        <div class=\"option-row\" style=\"margin-top: 10px;\">");
            html.AppendLine("            <label for=\"processOption\">処理内容:</label>");
            // The option values are matched in generateMacro: csv, property and filename select
            // their generators, and anything else, log included, selects the log macro.
            html.AppendLine("            <select id=\"processOption\">");
            html.AppendLine("                <option value=\"log\">ログ出力</option>");
            html.AppendLine("                <option value=\"property\">カスタムプロパティの設定</option>");
            html.AppendLine("                <option value=\"filename\">ファイル名付与</option>");
            html.AppendLine("                <option value=\"csv\">CSV出力</option>");
            html.AppendLine("            </select>");
            html.AppendLine("        </div>");
            html.AppendLine("    </div>");
            html.AppendLine();

            // マクロ表示用領域
            html.AppendLine("    <h2>マクロ</h2>");
            html.AppendLine("    <div class=\"macro-container\">");
            // Receives generateMacro's output and is the source that copyMacro copies.
            html.AppendLine("        <textarea id=\"macro1\" rows=\"15\" spellcheck=\"false\"></textarea>");
            html.AppendLine("        <button class=\"copy-button\" onclick=\"copyMacro()\" title=\"クリップボードにコピー\">");
            html.AppendLine("            <svg width=\"16\" height=\"16\" viewBox=\"0 0 16 16\" fill=\"currentColor\">");
            html.AppendLine("                <path d=\"M4 2a2 2 0 0 1 2-2h8a2 2 0 0 1 2 2v8a2 2 0 0 1-2 2H6a2 2 0 0 1-2-2V2zm2 0v8h8V2H6zM2 6a2 2 0 0 0-2 2v6a2 2 0 0 0 2 2h6a2 2 0 0 0 2-2v-2h-2v2H2V8h2V6H2z\"/>");
            html.AppendLine("            </svg>");
            html.AppendLine("        </button>");
            html.AppendLine("    </div>");
            html.AppendLine();

            // DPIを変数で渡す
            html.AppendLine($"    <script>const dpi = {dpi};</script>");

            // JavaScriptをインライン化
            html.AppendLine("    <script>");
            // The script written here reads the global dpi declared in the separate script element
            // just before it; that element must stay ahead of this one.
            GenerateInlineJavaScript(html);
            html.AppendLine("    </script>");

            html.AppendLine("</body>");
            html.AppendLine("</html>");

            // Written as UTF-8 to match the meta charset; Encoding.UTF8 also writes a byte-order
            // mark at the start of the file.
            File.WriteAllText(htmlFileName, html.ToString(), Encoding.UTF8);
        }

        // CSS部分をインライン化するメソッド
        private void GenerateInlineCss(StringBuilder css)
        {
            // border-box sizing makes padding count inside declared widths, so the width: 100%
            // inputs in table cells do not overflow their cells.
            css.AppendLine("* {");
            css.AppendLine("    box-sizing: border-box;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("body {");
            css.AppendLine("    font-family: \"Helvetica Neue\", Arial, \"Hiragino Kaku Gothic ProN\", \"Hiragino Sans\", \"Noto Sans JP\", Meiryo, sans-serif;"); // 日本語に対応
            css.AppendLine("    background-color: #f5f7fa;");
            css.AppendLine("    color: #2c3e50;");
            css.AppendLine("    margin: 0;");
            css.AppendLine("    padding: 20px;");
            css.AppendLine("    line-height: 1.6;");
            css.AppendLine("}");
            css.AppendLine();
            // タイトル要素
            css.AppendLine(".page-title {");
            css.AppendLine("    background: white;");
            css.AppendLine("    padding: 5px;");
            css.AppendLine("    border-radius: 12px;");
            css.AppendLine("    box-shadow: 0 2px 8px rgba(0, 0, 0, 0.1);");
            css.AppendLine("    margin-bottom: 20px;");
            css.AppendLine("    text-align: center;");
            css.AppendLine("    display: flex;");
            css.AppendLine("    justify-content: center;");
            css.AppendLine("    align-items: center;");
            css.AppendLine("    gap: 15px;");
            css.AppendLine("}");
            css.AppendLine(".page-title h1{");
            css.AppendLine("    line-height: 1;");
            css.AppendLine("    font-size: 25px;");
            css.AppendLine("}");
            css.AppendLine();
            // ズームコントロール
            css.AppendLine(".zoom-controls {");
            css.AppendLine("    background: white;");
            css.AppendLine("    padding: 5px;");
            css.AppendLine("    border-radius: 12px;");
            css.AppendLine("    box-shadow: 0 2px 8px rgba(0, 0, 0, 0.1);");
            css.AppendLine("    margin-bottom: 20px;");
            css.AppendLine("    text-align: center;");
            css.AppendLine("    display: flex;");
            css.AppendLine("    justify-content: center;");
            css.AppendLine("    align-items: center;");
            css.AppendLine("    gap: 15px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".zoom-controls button {");
            css.AppendLine("    background: #4a90e2;");
            css.AppendLine("    color: white;");
            css.AppendLine("    border: none;");
            css.AppendLine("    padding: 4px 20px;");
            css.AppendLine("    border-radius: 6px;");
            css.AppendLine("    font-size: 14px;");
            css.AppendLine("    font-weight: 500;");
            css.AppendLine("    cursor: pointer;");
            css.AppendLine("    transition: all 0.3s ease;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".zoom-controls button:hover:not(:disabled) {");
            css.AppendLine("    background: #357abd;");
            css.AppendLine("    transform: translateY(-1px);");
            css.AppendLine("    box-shadow: 0 4px 12px rgba(74, 144, 226, 0.3);");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".zoom-controls button:disabled {");
            css.AppendLine("    background: #e0e6ed;");
            css.AppendLine("    color: #a8b3c1;");
            css.AppendLine("    cursor: not-allowed;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".zoom-controls span {");
            css.AppendLine("    font-weight: 600;");
            css.AppendLine("    color: #2c3e50;");
            css.AppendLine("    background: #f0f4f8;");
            css.AppendLine("    padding: 3px 15px;");
            css.AppendLine("    border-radius: 20px;");
            css.AppendLine("}");
            css.AppendLine();
            // 画像表示領域
            css.AppendLine(".image-wrapper {");
            // The image area scrolls inside its own box, capped at 80% of the viewport height, and
            // resize: vertical lets the user drag its height.
            css.AppendLine("    max-height: 80vh;");
            css.AppendLine("    min-height: 200px;");
            css.AppendLine("    overflow: auto;");
            css.AppendLine("    border-radius: 12px;");
            css.AppendLine("    box-shadow: 0 4px 16px rgba(0, 0, 0, 0.1);");
            css.AppendLine("    background: white;");
            css.AppendLine("    position: relative;");
            css.AppendLine("    resize: vertical;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".image-wrapper::-webkit-scrollbar {");
            css.AppendLine("    width: 12px;");
            css.AppendLine("    height: 12px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".image-wrapper::-webkit-scrollbar-track {");
            css.AppendLine("    background: #f0f4f8;");
            css.AppendLine("    border-radius: 6px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".image-wrapper::-webkit-scrollbar-thumb {");
            css.AppendLine("    background: #cbd5e0;");
            css.AppendLine("    border-radius: 6px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".image-wrapper::-webkit-scrollbar-thumb:hover {");
            css.AppendLine("    background: #a8b3c1;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".image-wrapper::-webkit-resizer {");
            css.AppendLine("    background-color: #6366f1;");
            css.AppendLine("    background-image: url('data:image/svg+xml;utf8,<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"16\" height=\"16\" viewBox=\"0 0 16 16\"><path fill=\"white\" d=\"M8 12L12 8H4z\"/></svg>');");
            css.AppendLine("    background-repeat: no-repeat;");
            css.AppendLine("    background-position: center;");
            css.AppendLine("}");
            css.AppendLine();
            // The container's width is what updateZoom changes; the image inside follows at width
            // 100%, so image and overlay scale together.
            css.AppendLine(".container {");
            css.AppendLine("    position: relative;");
            css.AppendLine("    width: 100%;");
            css.AppendLine("    display: inline-block;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".image {");
            css.AppendLine("    width: 100%;");
            css.AppendLine("    height: auto;");
            css.AppendLine("    display: block;");
            css.AppendLine("}");
            css.AppendLine();
            // Absolutely positioned at full size over the relatively positioned container, which
            // puts the SVG exactly on top of the image.
            css.AppendLine(".overlay {");
            css.AppendLine("    position: absolute;");
            css.AppendLine("    top: 0;");
            css.AppendLine("    left: 0;");
            css.AppendLine("    width: 100%;");
            css.AppendLine("    height: 100%;");
            css.AppendLine("}");
            css.AppendLine();
            // The SVG fills the overlay; with the viewBox in image pixels, rectangle coordinates
            // scale along with it.
            css.AppendLine("svg {");
            css.AppendLine("    width: 100%;");
            css.AppendLine("    height: 100%;");
            css.AppendLine("}");
            css.AppendLine();
            // 矩形のクラス化。existing-rectはテキスト抽出矩形、drawn-rectは描画矩形
            css.AppendLine(".existing-rect {");
            css.AppendLine("    fill: rgba(239, 68, 68, 0.15);");
            css.AppendLine("    stroke: #ef4444;");
            css.AppendLine("    stroke-width: 1;");
            css.AppendLine("    cursor: pointer;");
            css.AppendLine("    transition: all 0.2s ease;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".existing-rect:hover {");
            css.AppendLine("    fill: rgba(239, 68, 68, 0.25);");
            css.AppendLine("    stroke-width: 2;");
            css.AppendLine("}");
            css.AppendLine();
            // Green styling for rectangles the user has drawn.
            css.AppendLine(".drawn-rect {");
            css.AppendLine("    fill: rgba(34, 197, 94, 0.15);");
            css.AppendLine("    stroke: #22c55e;");
            css.AppendLine("    stroke-width: 1.5;");
            css.AppendLine("    cursor: move;");
            css.AppendLine("    transition: all 0.2s ease;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".drawn-rect:hover {");
            css.AppendLine("    fill: rgba(34, 197, 94, 0.25);");
            css.AppendLine("    stroke-width: 2.5;");
            css.AppendLine("}");
            css.AppendLine();
            // Dashed outline for the temporary rectangle shown while dragging; !important keeps
            // other rect rules from overriding it.
            css.AppendLine("#drawRect {");
            css.AppendLine("    fill: rgba(59, 130, 246, 0.15) !important;");
            css.AppendLine("    stroke: #3b82f6 !important;");
            css.AppendLine("    stroke-width: 2 !important;");
            css.AppendLine("    stroke-dasharray: 5, 5;");
            css.AppendLine("    animation: dash 0.5s linear infinite;");
            css.AppendLine("}");
            css.AppendLine();
            // Shifting the dash offset over half a second, repeated, makes the outline appear to
            // crawl.
            css.AppendLine("@keyframes dash {");
            css.AppendLine("    to {");
            css.AppendLine("        stroke-dashoffset: -10;");
            css.AppendLine("    }");
            css.AppendLine("}");
            css.AppendLine();
            // ボタン、コントロール系スタイル
            css.AppendLine(".button-container {");
            css.AppendLine("    margin: 20px 0;");
            css.AppendLine("    display: flex;");
            css.AppendLine("    gap: 10px;");
            css.AppendLine("    flex-wrap: wrap;");
            css.AppendLine("    align-items: center;");
            css.AppendLine("}");
            css.AppendLine();
            // Base style for every button; more specific rules for the zoom, heading, table and
            // copy buttons override colours and padding.
            css.AppendLine("button {");
            css.AppendLine("    background: #6366f1;");
            css.AppendLine("    color: white;");
            css.AppendLine("    border: none;");
            css.AppendLine("    padding: 10px 20px;");
            css.AppendLine("    border-radius: 8px;");
            css.AppendLine("    font-size: 14px;");
            css.AppendLine("    font-weight: 500;");
            css.AppendLine("    cursor: pointer;");
            css.AppendLine("    transition: all 0.3s ease;");
            css.AppendLine("    box-shadow: 0 2px 4px rgba(0, 0, 0, 0.1);");
            css.AppendLine("    max-height: 39px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("button:hover {");
            css.AppendLine("    background: #4f46e5;");
            css.AppendLine("    transform: translateY(-2px);");
            css.AppendLine("    box-shadow: 0 4px 12px rgba(99, 102, 241, 0.3);");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("button:active {");
            css.AppendLine("    transform: translateY(0);");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("#filterBtn {");
            css.AppendLine("    transition: all 0.3s ease;");
            css.AppendLine("}");
            css.AppendLine();
            // !important lets the hover colour win over the inline background that
            // toggleFilterChecked sets while filtering is active.
            css.AppendLine("#filterBtn:hover {");
            css.AppendLine("    background: #4f46e5 !important;");
            css.AppendLine("}");
            // 「マクロ作成オプション」
            css.AppendLine(".macro-options {");
            css.AppendLine("    background: white;");
            css.AppendLine("    padding: 15px;");
            css.AppendLine("    border-radius: 8px;");
            css.AppendLine("    box-shadow: 0 2px 8px rgba(0, 0, 0, 0.08);");
            css.AppendLine("    margin-bottom: 20px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".option-row {");
            css.AppendLine("    display: flex;");
            css.AppendLine("    align-items: center;");
            css.AppendLine("    gap: 10px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("select {");
            css.AppendLine("    padding: 8px 12px;");
            css.AppendLine("    border: 1px solid #e2e8f0;");
            css.AppendLine("    border-radius: 6px;");
            css.AppendLine("    font-size: 14px;");
            css.AppendLine("    background: white;");
            css.AppendLine("    cursor: pointer;");
            css.AppendLine("}");
            css.AppendLine();
            // 見出し
            css.AppendLine("h2, h3 {");
            css.AppendLine("    color: #1e293b;");
            css.AppendLine("    margin-top: 15px;");
            css.AppendLine("    margin-bottom: 15px;");
            css.AppendLine("    font-weight: 600;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("h3 {");
            css.AppendLine("    display: flex;");
            css.AppendLine("    align-items: center;");
            css.AppendLine("    gap: 10px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("h3 button {");
            css.AppendLine("    background: #64748b;");
            css.AppendLine("    font-size: 12px;");
            css.AppendLine("    padding: 5px 12px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("h3 button:hover {");
            css.AppendLine("    background: #475569;");
            css.AppendLine("}");
            css.AppendLine();
            // テーブル
            css.AppendLine("table {");
            css.AppendLine("    width: 100%;");
            css.AppendLine("    border-collapse: separate;");
            css.AppendLine("    border-spacing: 0;");
            css.AppendLine("    background: white;");
            css.AppendLine("    border-radius: 12px;");
            css.AppendLine("    overflow: hidden;");
            css.AppendLine("    box-shadow: 0 2px 8px rgba(0, 0, 0, 0.08);");
            css.AppendLine("    margin-bottom: 20px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("thead {");
            css.AppendLine("    background: #f8fafc;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("th {");
            css.AppendLine("    background: #f1f5f9;");
            css.AppendLine("    color: #475569;");
            css.AppendLine("    font-weight: 600;");
            css.AppendLine("    text-align: left;");
            css.AppendLine("    padding: 10px 10px;");
            css.AppendLine("    font-size: 13px;");
            css.AppendLine("    letter-spacing: 0.05em;");
            css.AppendLine("    border-bottom: 2px solid #e2e8f0;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("td {");
            css.AppendLine("    padding: 10px 10px;");
            css.AppendLine("    border-bottom: 1px solid #f1f5f9;");
            css.AppendLine("    font-size: 14px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("tbody tr:hover {");
            css.AppendLine("    background: #f8fafc;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("tbody tr:last-child td {");
            css.AppendLine("    border-bottom: none;");
            css.AppendLine("}");
            css.AppendLine();
            // インライン編集可
            css.AppendLine("input[type=\"text\"],");
            css.AppendLine("input[type=\"number\"] {");
            css.AppendLine("    border: 1px solid #e2e8f0;");
            css.AppendLine("    border-radius: 6px;");
            css.AppendLine("    padding: 6px 10px;");
            css.AppendLine("    font-size: 14px;");
            css.AppendLine("    transition: all 0.2s ease;");
            css.AppendLine("    background: white;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("input[type=\"text\"]:focus,");
            css.AppendLine("input[type=\"number\"]:focus {");
            css.AppendLine("    outline: none;");
            css.AppendLine("    border-color: #6366f1;");
            css.AppendLine("    box-shadow: 0 0 0 3px rgba(99, 102, 241, 0.1);");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("input[type=\"checkbox\"] {");
            css.AppendLine("    width: 18px;");
            css.AppendLine("    height: 18px;");
            css.AppendLine("    cursor: pointer;");
            css.AppendLine("    accent-color: #6366f1;");
            css.AppendLine("}");
            css.AppendLine();
            // マクロ
            css.AppendLine("textarea {");
            css.AppendLine("    width: 100%;");
            css.AppendLine("    font-family: 'Consolas', 'Monaco', 'Courier New', monospace;");
            css.AppendLine("    background: #1e293b;");
            css.AppendLine("    color: #D8E3F3;");
            css.AppendLine("    border: 1px solid #334155;");
            css.AppendLine("    border-radius: 8px;");
            css.AppendLine("    padding: 16px;");
            css.AppendLine("    font-size: 13px;");
            css.AppendLine("    line-height: 1.5;");
            css.AppendLine("    resize: vertical;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("textarea:focus {");
            css.AppendLine("    outline: none;");
            css.AppendLine("    border-color: #475569;");
            css.AppendLine("    box-shadow: 0 0 0 3px rgba(71, 85, 105, 0.1);");
            css.AppendLine("}");
            css.AppendLine();
            // マクロコピー用ボタン
            css.AppendLine(".macro-container {");
            css.AppendLine("    position: relative;");
            css.AppendLine("}");
            css.AppendLine();
            // The copy button floats at the top right of the macro textarea, positioned inside the
            // relatively positioned .macro-container.
            css.AppendLine(".copy-button {");
            css.AppendLine("    position: absolute;");
            css.AppendLine("    top: 10px;");
            css.AppendLine("    right: 10px;");
            css.AppendLine("    background: rgba(255, 255, 255, 0.1);");
            css.AppendLine("    color: #94a3b8;");
            css.AppendLine("    border: 1px solid rgba(255, 255, 255, 0.2);");
            css.AppendLine("    padding: 6px 8px;");
            css.AppendLine("    border-radius: 6px;");
            css.AppendLine("    cursor: pointer;");
            css.AppendLine("    transition: all 0.2s ease;");
            css.AppendLine("    backdrop-filter: blur(4px);");
            css.AppendLine("    display: flex;");
            css.AppendLine("    align-items: center;");
            css.AppendLine("    justify-content: center;");
            css.AppendLine("    box-shadow: none;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".copy-button:hover {");
            css.AppendLine("    background: rgba(255, 255, 255, 0.2);");
            css.AppendLine("    color: #e2e8f0;");
            css.AppendLine("    border-color: rgba(255, 255, 255, 0.3);");
            css.AppendLine("    transform: translateY(0);");
            css.AppendLine("    box-shadow: 0 2px 8px rgba(0, 0, 0, 0.2);");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".copy-button:active {");
            css.AppendLine("    transform: scale(0.95);");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine(".copy-button svg {");
            css.AppendLine("    width: 16px;");
            css.AppendLine("    height: 16px;");
            css.AppendLine("}");
            css.AppendLine();
            // コピー成功時のスタイル
            css.AppendLine(".copy-button.copied {");
            css.AppendLine("    background: rgba(34, 197, 94, 0.2);");
            css.AppendLine("    color: #22c55e;");
            css.AppendLine("    border-color: rgba(34, 197, 94, 0.3);");
            css.AppendLine("}");
            css.AppendLine();
            // コピー成功時のフィードバック
            css.AppendLine("@keyframes fadeInOut {");
            css.AppendLine("    0% {");
            css.AppendLine("        opacity: 0;");
            css.AppendLine("        transform: translate(-50%, -50%) scale(0.8);");
            css.AppendLine("    }");
            css.AppendLine("    20% {");
            css.AppendLine("        opacity: 1;");
            css.AppendLine("        transform: translate(-50%, -50%) scale(1);");
            css.AppendLine("    }");
            css.AppendLine("    80% {");
            css.AppendLine("        opacity: 1;");
            css.AppendLine("        transform: translate(-50%, -50%) scale(1);");
            css.AppendLine("    }");
            css.AppendLine("    100% {");
            css.AppendLine("        opacity: 0;");
            css.AppendLine("        transform: translate(-50%, -50%) scale(0.8);");
            css.AppendLine("    }");
            css.AppendLine("}");
            // Red delete buttons in the drawn-rectangle rows.
            css.AppendLine("td button {");
            css.AppendLine("    background: #ef4444;");
            css.AppendLine("    padding: 5px 12px;");
            css.AppendLine("    font-size: 12px;");
            css.AppendLine("}");
            css.AppendLine();
            css.AppendLine("td button:hover {");
            css.AppendLine("    background: #dc2626;");
            css.AppendLine("}");
            css.AppendLine();
            // レスポンシブ
            css.AppendLine("@media (max-width: 768px) {");
            css.AppendLine("    body {");
            css.AppendLine("        padding: 10px;");
            css.AppendLine("    }");
            css.AppendLine();
            css.AppendLine("    .zoom-controls {");
            css.AppendLine("        flex-direction: column;");
            css.AppendLine("        gap: 10px;");
            css.AppendLine("    }");
            css.AppendLine();
            css.AppendLine("    table {");
            css.AppendLine("        font-size: 12px;");
            css.AppendLine("    }");
            css.AppendLine();
            css.AppendLine("    th, td {");
            css.AppendLine("        padding: 8px;");
            css.AppendLine("    }");
            css.AppendLine("}");
        }

        // JS部分をインライン化するメソッド
        private void GenerateInlineJavaScript(StringBuilder js)
        {
            // 全選択や個別トグルなどの関数
            js.AppendLine("// 矩形の表示/非表示を切り替え");
            // toggleRect shows or hides the SVG rectangle rect{id}; while the checked-rows filter
            // is on, unchecking also hides the table row.
            js.AppendLine("function toggleRect(id, checkbox) {");
            js.AppendLine("    const rect = document.getElementById(\"rect\" + id);");
            js.AppendLine("    if (rect) {");
            js.AppendLine("        rect.style.display = checkbox.checked ? \"block\" : \"none\";");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    // フィルタが有効な場合、行の表示も更新");
            // isFiltered is declared further down with let; it is read only when toggleRect runs,
            // which is after the whole script has executed, so the variable is initialised by
            // then.
            js.AppendLine("    if (isFiltered) {");
            js.AppendLine("        const row = checkbox.closest('tr');");
            js.AppendLine("        if (row) {");
            js.AppendLine("            row.style.display = checkbox.checked ? '' : 'none';");
            js.AppendLine("        }");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine();

            js.AppendLine("// 矩形クリック時のチェックボックス切り替え");
            // Clicking an extracted rectangle flips its checkbox and then reuses toggleRect, so
            // rectangle and row stay in step.
            js.AppendLine("function toggleCheckbox(id) {");
            js.AppendLine("    const checkbox = document.getElementById(\"cb\" + id);");
            js.AppendLine("    if (checkbox) {");
            js.AppendLine("        checkbox.checked = !checkbox.checked;");
            js.AppendLine("        toggleRect(id, checkbox);");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine();

            js.AppendLine("// 全選択/全解除/反転");
            js.AppendLine("function toggleAll(state) {");
            // Walks cb0, cb1, … until an id is missing; state true or false sets every box, while
            // null inverts each one.
            js.AppendLine("    for (let i = 0; ; i++) {");
            js.AppendLine("        const checkbox = document.getElementById(\"cb\" + i);");
            js.AppendLine("        if (!checkbox) break;");
            js.AppendLine("        if (state === null) {");
            js.AppendLine("            checkbox.checked = !checkbox.checked;");
            js.AppendLine("        } else {");
            js.AppendLine("            checkbox.checked = state;");
            js.AppendLine("        }");
            js.AppendLine("        toggleRect(i, checkbox);");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine();

            js.AppendLine("// テーブルの表示/非表示を切り替え");
            // The first click hides the table, because its initial inline display is empty rather
            // than 'none'.
            js.AppendLine("function toggleTableVisibility(tableId) {");
            js.AppendLine("    const table = document.getElementById(tableId);");
            js.AppendLine("    if (table) {");
            js.AppendLine("        if (table.style.display === 'none') {");
            js.AppendLine("            table.style.display = 'table';");
            js.AppendLine("        } else {");
            js.AppendLine("            table.style.display = 'none';");
            js.AppendLine("        }");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine();

            js.AppendLine("// チェックのある行だけを表示/全行表示を切り替え");
            // Filter state read by toggleRect and flipped by toggleFilterChecked.
            js.AppendLine("let isFiltered = false;");
            js.AppendLine("function toggleFilterChecked() {");
            js.AppendLine("    const table = document.getElementById('existingTable');");
            js.AppendLine("    const tbody = table.querySelector('tbody');");
            js.AppendLine("    const rows = tbody.querySelectorAll('tr');");
            js.AppendLine("    const filterBtn = document.getElementById('filterBtn');");
            js.AppendLine();
            js.AppendLine("    isFiltered = !isFiltered;");
            js.AppendLine();
            // Rows are matched to checkboxes by position, row i holding cb{i}, which holds because
            // the rows are emitted in element order.
            js.AppendLine("    rows.forEach((row, index) => {");
            js.AppendLine("        const checkbox = row.querySelector(`#cb${index}`);");
            js.AppendLine("        if (checkbox) {");
            js.AppendLine("            if (isFiltered && !checkbox.checked) {");
            js.AppendLine("                row.style.display = 'none';");
            js.AppendLine("            } else {");
            js.AppendLine("                row.style.display = '';");
            js.AppendLine("            }");
            js.AppendLine("        }");
            js.AppendLine("    });");
            js.AppendLine();
            js.AppendLine("    // ボタンのテキストを変更");
            js.AppendLine("    filterBtn.textContent = isFiltered ? '全行表示' : 'チェック行のみ表示';");
            js.AppendLine();
            js.AppendLine("    // フィルタ状態を示すスタイルを追加");
            js.AppendLine("    if (isFiltered) {");
            js.AppendLine("        filterBtn.style.background = '#22c55e';");
            js.AppendLine("    } else {");
            js.AppendLine("        filterBtn.style.background = '';");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine();

            js.AppendLine("// ページオプション切り替え");
            // Choosing specific pages enables the box and resets it to 1; choosing all pages
            // clears and disables it.
            js.AppendLine("function togglePageInput() {");
            js.AppendLine("    const pageOption = document.getElementById('pageOption');");
            js.AppendLine("    const specificPage = document.getElementById('specificPage');");
            js.AppendLine();
            js.AppendLine("    if (pageOption.value === 'all') {");
            js.AppendLine("        specificPage.disabled = true;");
            js.AppendLine("        specificPage.value = '';");
            js.AppendLine("    } else {");
            js.AppendLine("        specificPage.disabled = false;");
            js.AppendLine("        specificPage.value = '1'; // デフォルト値を1に設定");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine();

            js.AppendLine("// ページ読み込み時に処理内容のデフォルト値を設定");
            // On load the process option is preselected: log when any label already has text,
            // otherwise csv. On a freshly generated page every label is empty and the drawn table
            // has no rows, so csv is selected.
            js.AppendLine("document.addEventListener('DOMContentLoaded', function() {");
            js.AppendLine("    // specificPageのデフォルト値を設定");
            js.AppendLine("    document.getElementById('specificPage').value = '1';");
            js.AppendLine();
            js.AppendLine("    // 初期状態の処理内容を設定 (一度だけ)");
            js.AppendLine("    let hasInput = false;");
            js.AppendLine();
            js.AppendLine("    // 描画矩形の領域名をチェック");
            js.AppendLine("    const drawnTable = document.querySelector('#drawnTable tbody');");
            js.AppendLine("    if (drawnTable) {");
            js.AppendLine("        const inputs = drawnTable.querySelectorAll('input[type=\"text\"]');");
            js.AppendLine("        inputs.forEach(input => {");
            js.AppendLine("            if (input.value.trim() !== '') hasInput = true;");
            js.AppendLine("        });");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    // テキスト抽出矩形の項目名をチェック");
            js.AppendLine("    for (let i = 0; ; i++) {");
            js.AppendLine("        const label = document.querySelector(`input[name=\"label${i}\"]`);");
            js.AppendLine("        if (!label) break;");
            js.AppendLine("        if (label.value.trim() !== '') {");
            js.AppendLine("            hasInput = true;");
            js.AppendLine("            break;");
            js.AppendLine("        }");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    // 初期値を設定 (入力があればログ出力、なければCSV出力)");
            js.AppendLine("    document.getElementById('processOption').value = hasInput ? 'log' : 'csv';");
            js.AppendLine();
            js.AppendLine("});");

            js.AppendLine("");

            #region マクロ生成

            js.AppendLine("// マクロ生成");
            // Collects checked rectangles with non-blank names from both tables, emits the shared
            // opening lines and per-rectangle area settings, then hands off to one generator
            // according to processOption.
            js.AppendLine("function generateMacro() {");
            js.AppendLine("    const rectNames = [];");
            js.AppendLine("    let macroLines = [];");
            js.AppendLine("    const pageOption = document.getElementById('pageOption').value;");
            js.AppendLine("    const specificPageInput = document.getElementById('specificPage');");
            js.AppendLine("    const processOption = document.getElementById('processOption').value;");
            js.AppendLine();
            js.AppendLine("    // ページ指定の取得");
            js.AppendLine("    let pageTarget = 'All';");
            js.AppendLine("    let extractTarget = 'All';");
            js.AppendLine();
            js.AppendLine("    if (pageOption === 'specific') {");
            js.AppendLine("        const pageNum = specificPageInput.value.trim();");
            // Rejects an empty, non-numeric or non-positive page number; when it passes, the
            // trimmed text itself becomes extractTarget.
            js.AppendLine("        if (!pageNum || isNaN(pageNum) || parseInt(pageNum) <= 0) {");
            js.AppendLine("            alert('有効なページ番号を入力してください。');");
            js.AppendLine("            return;");
            js.AppendLine("        }");
            js.AppendLine("        extractTarget = pageNum;");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    // チェックされた矩形の情報を収集");
            js.AppendLine("    const checkedRects = [];");
            js.AppendLine();
            js.AppendLine("    // 既存矩形の処理");
            // Extracted rectangles are read back from the table cells as text; x2 and y2 are
            // computed here as x + width and y + height, fixed to two decimals, so x = 10.5 and
            // width 20.25 give x2 = "30.75".
            js.AppendLine("    for (let i = 0; ; i++) {");
            js.AppendLine("        const cb = document.getElementById(\"cb\" + i);");
            js.AppendLine("        const label = document.querySelector('input[name=\"label' + i + '\"]');");
            js.AppendLine("        const removeCommaCheck = document.querySelector('input[name=\"removeComma' + i + '\"]');");
            js.AppendLine("        const row = cb?.closest(\"tr\");");
            // Stops at the first index that lacks any of checkbox, label or row.
            js.AppendLine("        if (!cb || !label || !row) break;");
            js.AppendLine();
            js.AppendLine("        if (cb.checked && label.value.trim() !== \"\") {");
            js.AppendLine("            const x = parseFloat(row.children[1].textContent.trim());");
            js.AppendLine("            const y = parseFloat(row.children[2].textContent.trim());");
            js.AppendLine("            const w = parseFloat(row.children[3].textContent.trim());");
            js.AppendLine("            const h = parseFloat(row.children[4].textContent.trim());");
            js.AppendLine("            const name = label.value.trim();");
            js.AppendLine("            const x2 = (x + w).toFixed(2);");
            js.AppendLine("            const y2 = (y + h).toFixed(2);");
            js.AppendLine("            const text = row.children[7].textContent.trim();");
            js.AppendLine("            const removeComma = removeCommaCheck ? removeCommaCheck.checked : false;");
            js.AppendLine();
            js.AppendLine("            checkedRects.push({");
            js.AppendLine("                name: name,");
            js.AppendLine("                x: x,");
            js.AppendLine("                y: y,");
            js.AppendLine("                width: w,");
            js.AppendLine("                height: h,");
            js.AppendLine("                x2: x2,");
            js.AppendLine("                y2: y2,");
            js.AppendLine("                text: text,");
            js.AppendLine("                removeComma: removeComma");
            js.AppendLine("            });");
            js.AppendLine("            rectNames.push(name);");
            js.AppendLine("        }");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    // 描画矩形の処理");
            // Drawn rectangles are read from their six number inputs in the order x, y, w, h, x2,
            // y2; rows with fewer than six inputs are skipped.
            js.AppendLine("    const drawnRows = document.querySelectorAll('#drawnTable tbody tr');");
            js.AppendLine("    drawnRows.forEach((row, index) => {");
            js.AppendLine("        const cb = row.querySelector('input[type=\"checkbox\"]');");
            js.AppendLine("        const labelInput = row.querySelector('input[type=\"text\"]');");
            js.AppendLine("        const removeCommaCheck = row.querySelector('input[name=\"removeComma\"]');");
            js.AppendLine("        const numInputs = row.querySelectorAll('input[type=\"number\"]');");
            js.AppendLine("        if (cb && cb.checked && labelInput && labelInput.value.trim() !== \"\" && numInputs.length >= 6) {");
            js.AppendLine("            const x = parseFloat(numInputs[0].value);");
            js.AppendLine("            const y = parseFloat(numInputs[1].value);");
            js.AppendLine("            const w = parseFloat(numInputs[2].value);");
            js.AppendLine("            const h = parseFloat(numInputs[3].value);");
            js.AppendLine("            const x2 = parseFloat(numInputs[4].value);");
            js.AppendLine("            const y2 = parseFloat(numInputs[5].value);");
            js.AppendLine("            const name = labelInput.value.trim();");
            js.AppendLine("            const removeComma = removeCommaCheck ? removeCommaCheck.checked : false;");
            js.AppendLine();
            js.AppendLine("            checkedRects.push({");
            js.AppendLine("                name: name,");
            js.AppendLine("                x: x,");
            js.AppendLine("                y: y,");
            js.AppendLine("                width: w,");
            js.AppendLine("                height: h,");
            js.AppendLine("                x2: x2,");
            js.AppendLine("                y2: y2,");
            js.AppendLine("                text: \"\",");
            js.AppendLine("                removeComma: removeComma");
            js.AppendLine("            });");
            js.AppendLine("            rectNames.push(name);");
            js.AppendLine("        }");
            js.AppendLine("    });");
            js.AppendLine();
            js.AppendLine("    // 設定を追加する共通部分");
            // Every macro opens the PDF first, and the area settings below use the page key All
            // whichever page option is chosen.
            js.AppendLine("    macroLines.push('#PDFファイルをオープン');");
            js.AppendLine("    macroLines.push('{%PDF_OPEN({%GET(FullPathFileName)})}');");
            js.AppendLine();
            js.AppendLine("    // 矩形情報があれば座標領域を設定");
            js.AppendLine("    if (checkedRects.length > 0) {");
            js.AppendLine("        macroLines.push('# 座標領域を設定');");
            js.AppendLine("        checkedRects.forEach(rect => {");
            // Each rectangle contributes four settings under its own name: left X, top Y and the
            // bottom-right corner, all in millimetres.
            js.AppendLine("            macroLines.push(`{%SET_U(領域指定,Page,All,${rect.name},X,${rect.x})}`);");
            js.AppendLine("            macroLines.push(`{%SET_U(領域指定,Page,All,${rect.name},Y,${rect.y})}`);");
            js.AppendLine("            macroLines.push(`{%SET_U(領域指定,Page,All,${rect.name},BottomRightX,${rect.x2})}`);");
            js.AppendLine("            macroLines.push(`{%SET_U(領域指定,Page,All,${rect.name},BottomRightY,${rect.y2})}`);");
            js.AppendLine("        });");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    // 処理内容によって分岐");
            // CSV is checked before the empty-selection case, so a CSV macro can be produced with
            // no rectangles at all; every other option needs at least one.
            js.AppendLine("    if (processOption === 'csv') {");
            js.AppendLine("        // CSV出力の場合");
            js.AppendLine("        generateCsvMacro(macroLines, checkedRects, extractTarget);");
            js.AppendLine("    } else if (checkedRects.length === 0) {");
            js.AppendLine("        // CSV出力以外で、矩形が選択されていない場合");
            js.AppendLine("        macroLines = ['マクロを作成できません。領域名又は項目名を入力してください。'];");
            js.AppendLine("    } else if (processOption === 'property') {");
            js.AppendLine("        // カスタムプロパティの設定の場合");
            js.AppendLine("        generatePropertyMacro(macroLines, checkedRects, extractTarget, pageOption);");
            js.AppendLine("    } else if (processOption === 'filename') {");
            js.AppendLine("        // ファイル名付与の場合");
            js.AppendLine("        generateFilenameMacro(macroLines, checkedRects, extractTarget, pageOption);");
            js.AppendLine("    } else {");
            js.AppendLine("        // ログ出力の場合 (デフォルト)");
            js.AppendLine("        generateLogMacro(macroLines, checkedRects, extractTarget, pageOption);");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    // マクロをテキストエリアに出力");
            // Replaces the textarea's content with the collected lines joined by newlines.
            js.AppendLine("    document.getElementById(\"macro1\").value = macroLines.join(\"\\n\");");
            js.AppendLine("}");
            js.AppendLine("");
            js.AppendLine("// ログ出力マクロの生成");
            // Log macro: extracts text, then for each page (all pages) or for the single chosen
            // page joins each rectangle's texts with a space, optionally strips commas, and writes
            // each value to the log.
            js.AppendLine("function generateLogMacro(macroLines, checkedRects, extractTarget, pageOption) {");
            js.AppendLine("    macroLines.push('# PDFテキスト抽出');");
            js.AppendLine("    macroLines.push(`{%PDF_EXTRACT_TEXT(${extractTarget},抽出データ,領域指定)}`);");
            js.AppendLine();
            // With all pages, the per-rectangle lines are wrapped in a loop over the extracted
            // page count using [L_IDX(L1)] as the page; with a specific page, extractTarget is
            // used directly.
            js.AppendLine("    if (pageOption === 'all') {");
            js.AppendLine("        // 全ページの場合");
            js.AppendLine("        macroLines.push('{%LOOP L1 {%GET_U(抽出データ,PageCount)}(');");
            js.AppendLine("        macroLines.push('  {%WRITE_LOG(Page:[L_IDX(L1)])}');");
            js.AppendLine("        macroLines.push('  # テキストを取得');");
            js.AppendLine();
            js.AppendLine("        // 各矩形名について処理を追加 (直接rectを使用)");
            js.AppendLine("        checkedRects.forEach(rect => {");
            js.AppendLine("            macroLines.push(`  {%SET_U(属性,${rect.name},{%JOIN(抽出データ,Pages,[L_IDX(L1)],Rect,${rect.name},Texts, )})}`);");
            js.AppendLine();
            js.AppendLine("            // カンマ削除処理を追加");
            js.AppendLine("            if (rect.removeComma) {");
            js.AppendLine("                macroLines.push(`  #カンマを削除`);");
            js.AppendLine("                macroLines.push(`  {%SET_U(属性,${rect.name},{%REPLACE({%GET_U(属性,${rect.name})},|,,)})}`);");
            js.AppendLine("            }");
            js.AppendLine("        });");
            js.AppendLine();
            js.AppendLine("        // ログ出力 (直接rectを使用)");
            js.AppendLine("        checkedRects.forEach(rect => {");
            js.AppendLine("            macroLines.push(`  {%WRITE_LOG(${rect.name}:{%GET_U(属性,${rect.name})})}`);");
            js.AppendLine("        });");
            js.AppendLine();
            js.AppendLine("        macroLines.push(')}');");
            js.AppendLine("    } else {");
            js.AppendLine("        // 指定ページの場合");
            js.AppendLine("        macroLines.push(`{%WRITE_LOG(Page:${extractTarget})}`);");
            js.AppendLine("        macroLines.push('# テキストを取得');");
            js.AppendLine();
            js.AppendLine("        // 指定ページでも同様に直接rectを使用");
            js.AppendLine("        checkedRects.forEach(rect => {");
            js.AppendLine("            macroLines.push(`{%SET_U(属性,${rect.name},{%JOIN(抽出データ,Pages,${extractTarget},Rect,${rect.name},Texts, )})}`);");
            js.AppendLine();
            js.AppendLine("            // カンマ削除処理を追加");
            js.AppendLine("            if (rect.removeComma) {");
            js.AppendLine("                macroLines.push(`#カンマを削除`);");
            js.AppendLine("                macroLines.push(`{%SET_U(属性,${rect.name},{%REPLACE({%GET_U(属性,${rect.name})},|,,)})}`);");
            js.AppendLine("            }");
            js.AppendLine("        });");
            js.AppendLine();
            js.AppendLine("        // ログ出力 (直接rectを使用)");
            js.AppendLine("        checkedRects.forEach(rect => {");
            js.AppendLine("            macroLines.push(`{%WRITE_LOG(${rect.name}:{%GET_U(属性,${rect.name})})}`);");
            js.AppendLine("        });");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    macroLines.push('#クローズ');");
            js.AppendLine("    macroLines.push('{%PDF_CLOSE()}');");
            js.AppendLine("}");

            js.AppendLine("// カスタムプロパティ設定マクロの生成");
            // Property macro: like the log macro, but the values are set as document attributes;
            // with all pages each rectangle's per-page values are collected into {name}List and
            // joined before being set once.
            js.AppendLine("function generatePropertyMacro(macroLines, checkedRects, extractTarget, pageOption) {");
            js.AppendLine("    macroLines.push('# PDFテキスト抽出');");
            js.AppendLine("    macroLines.push(`{%PDF_EXTRACT_TEXT(${extractTarget},抽出データ,領域指定)}`);");
            js.AppendLine();
            js.AppendLine("    if (pageOption === 'all') {");
            js.AppendLine("        macroLines.push('{%LOOP L1 {%GET_U(抽出データ,PageCount)}(');");
            js.AppendLine("        macroLines.push('  {%WRITE_LOG(Page:[L_IDX(L1)])}');");
            js.AppendLine("        macroLines.push('  # テキストを取得');");
            js.AppendLine();
            js.AppendLine("        // 直接rectを使用");
            js.AppendLine("        checkedRects.forEach(rect => {");
            js.AppendLine("            macroLines.push(`  {%SET_U(属性,${rect.name},{%JOIN(抽出データ,Pages,[L_IDX(L1)],Rect,${rect.name},Texts, )})}`);");
            js.AppendLine();
            js.AppendLine("            // カンマ削除処理を追加");
            js.AppendLine("            if (rect.removeComma) {");
            js.AppendLine("                macroLines.push(`  #カンマを削除`);");
            js.AppendLine("                macroLines.push(`  {%SET_U(属性,${rect.name},{%REPLACE({%GET_U(属性,${rect.name})},|,,)})}`);");
            js.AppendLine("            }");
            js.AppendLine();
            js.AppendLine("            macroLines.push(`  {%ADD_USER_DATA(${rect.name}List,{%GET_U(属性,${rect.name})})}`);");
            js.AppendLine("        });");
            js.AppendLine();
            js.AppendLine("        macroLines.push(')}');");
            js.AppendLine();
            js.AppendLine("        macroLines.push('#文書属性にカンマ区切りで設定');");
            js.AppendLine("        // 直接rectを使用");
            js.AppendLine("        checkedRects.forEach(rect => {");
            js.AppendLine("            macroLines.push(`{%PDF_SET_DOCUMENT_ATTRIBUTE(${rect.name},{%JOIN(${rect.name}List,|,)})}`);");
            js.AppendLine("        });");
            js.AppendLine("    } else {");
            js.AppendLine("        macroLines.push('# テキストを取得');");
            js.AppendLine();
            js.AppendLine("        checkedRects.forEach(rect => {");
            js.AppendLine("            macroLines.push(`{%SET_U(属性,${rect.name},{%JOIN(抽出データ,Pages,${extractTarget},Rect,${rect.name},Texts, )})}`);");
            js.AppendLine();
            js.AppendLine("            // カンマ削除処理を追加");
            js.AppendLine("            if (rect.removeComma) {");
            js.AppendLine("                macroLines.push(`#カンマを削除`);");
            js.AppendLine("                macroLines.push(`{%SET_U(属性,${rect.name},{%REPLACE({%GET_U(属性,${rect.name})},|,,)})}`);");
            js.AppendLine("            }");
            js.AppendLine();
            js.AppendLine("            macroLines.push(`{%PDF_SET_DOCUMENT_ATTRIBUTE(${rect.name},{%GET_U(属性,${rect.name})})}`);");
            js.AppendLine("        });");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    macroLines.push('#クローズ');");
            js.AppendLine("    macroLines.push('{%PDF_CLOSE()}');");
            js.AppendLine("}");

            js.AppendLine("");
            js.AppendLine("// ファイル名付与マクロの生成");
            // Filename macro: builds a file name from the extracted values joined with '_' plus
            // .pdf and stores it as a work value; the closing comment lines tell the user to move
            // the document under that name afterwards.
            js.AppendLine("function generateFilenameMacro(macroLines, checkedRects, extractTarget, pageOption) {");
            js.AppendLine();
            js.AppendLine("    macroLines.push('# PDFテキスト抽出');");
            js.AppendLine("    macroLines.push(`{%PDF_EXTRACT_TEXT(${extractTarget},抽出データ,領域指定)}`);");
            js.AppendLine();
            js.AppendLine("    if (pageOption === 'all') {");
            js.AppendLine("        macroLines.push('{%LOOP L1 {%GET_U(抽出データ,PageCount)}(');");
            js.AppendLine("        macroLines.push('  # テキストを取得');");
            js.AppendLine();
            js.AppendLine("        // 各矩形名について処理を追加");
            js.AppendLine("        checkedRects.forEach(rect => {");
            js.AppendLine("            macroLines.push(`  {%SET_U(属性,${rect.name},{%JOIN(抽出データ,Pages,[L_IDX(L1)],Rect,${rect.name},Texts, )})}`);");
            js.AppendLine();
            js.AppendLine("            // カンマ削除処理を追加");
            js.AppendLine("            if (rect.removeComma) {");
            js.AppendLine("                macroLines.push(`  #カンマを削除`);");
            js.AppendLine("                macroLines.push(`  {%SET_U(属性,${rect.name},{%REPLACE({%GET_U(属性,${rect.name})},|,,)})}`);");
            js.AppendLine("            }");
            js.AppendLine();
            js.AppendLine("            macroLines.push(`  {%ADD_USER_DATA(${rect.name}List,{%GET_U(属性,${rect.name})})}`);");
            js.AppendLine("        });");
            js.AppendLine("        macroLines.push(')}');");
            js.AppendLine();
            js.AppendLine("        // ファイル名生成 (すべての矩形を使用)");
            js.AppendLine("        if (checkedRects.length > 0) {");
            js.AppendLine("            // すべての矩形の名前を '_' で連結したファイル名を生成");
            js.AppendLine("            const fileNameParts = checkedRects.map(rect => `{%JOIN(${rect.name}List,|,)}`);");
            js.AppendLine("            macroLines.push(`{%SET_U(work,ファイル名,${fileNameParts.join('_')}.pdf)}`);");
            js.AppendLine("        } else {");
            js.AppendLine("            macroLines.push('{%SET_U(work,ファイル名,{%GET(FileNameWithoutExtension)}.pdf)}');");
            js.AppendLine("        }");
            js.AppendLine("    } else {");
            js.AppendLine("        macroLines.push('# テキストを取得');");
            js.AppendLine();
            js.AppendLine("        // 指定ページの場合も同様に直接rectを使用");
            js.AppendLine("        checkedRects.forEach(rect => {");
            js.AppendLine("            macroLines.push(`{%SET_U(属性,${rect.name},{%JOIN(抽出データ,Pages,${extractTarget},Rect,${rect.name},Texts, )})}`);");
            js.AppendLine();
            js.AppendLine("            // カンマ削除処理を追加");
            js.AppendLine("            if (rect.removeComma) {");
            js.AppendLine("                macroLines.push(`#カンマを削除`);");
            js.AppendLine("                macroLines.push(`{%SET_U(属性,${rect.name},{%REPLACE({%GET_U(属性,${rect.name})},|,,)})}`);");
            js.AppendLine("            }");
            js.AppendLine("        });");
            js.AppendLine();
            js.AppendLine("        // ファイル名生成 (指定ページモード - すべての矩形を使用)");
            js.AppendLine("        if (checkedRects.length > 0) {");
            js.AppendLine("            // すべての矩形の名前を '_' で連結したファイル名を生成");
            js.AppendLine("            const fileNameParts = checkedRects.map(rect => `{%GET_U(属性,${rect.name})}`);");
            js.AppendLine("            macroLines.push(`{%SET_U(work,ファイル名,${fileNameParts.join('_')}.pdf)}`);");
            js.AppendLine("        } else {");
            js.AppendLine("            macroLines.push('{%SET_U(work,ファイル名,{%GET(FileNameWithoutExtension)}.pdf)}');");
            js.AppendLine("        }");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    macroLines.push('#クローズ');");
            js.AppendLine("    macroLines.push('{%PDF_CLOSE()}');");
            js.AppendLine("    macroLines.push('#この後で{%GET_U(work,ファイル名)}をファイル名にして文書移動を行ってください。');");
            js.AppendLine("    macroLines.push('#また、ファイルパスの文字長チェックを適切に行ってください。');");
            js.AppendLine("}");

            js.AppendLine("");
            js.AppendLine("// CSV出力マクロの生成");
            // CSV macro: without rectangles it writes every extracted text run with its page and
            // position; with rectangles it loops over pages, rectangle names and text blocks and
            // adds a RectName column. The PDF is closed before the rows are assembled, and
            // LineIndex starts at 1 for the header row.
            js.AppendLine("function generateCsvMacro(macroLines, checkedRects, extractTarget) {");
            js.AppendLine("    if (checkedRects.length === 0) {");
            js.AppendLine("        // 矩形指定なしの場合");
            js.AppendLine("        macroLines.push('# PDFテキスト抽出');");
            js.AppendLine("        macroLines.push('{%PDF_EXTRACT_TEXT(All,抽出データ)}');");
            js.AppendLine("        macroLines.push('#クローズ');");
            js.AppendLine("        macroLines.push('{%PDF_CLOSE()}');");
            js.AppendLine("");
            js.AppendLine("        macroLines.push('{%SET_U(work,LineIndex,1)}');");
            js.AppendLine("");
            js.AppendLine("        macroLines.push('#ヘッダー');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},1,Page)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},2,Text)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},3,X)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},4,Y)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},5,Width)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},6,Height)}');");
            js.AppendLine("        macroLines.push('#データ行のインデックスを1増やす');");
            js.AppendLine("        macroLines.push('{%SET_U(work,LineIndex,{%CALC({%GET_U(work,LineIndex)}+1)})}');");
            js.AppendLine("");
            js.AppendLine("        macroLines.push('{%LOOP L1 {%GET_USER_DATA_KEY_COUNT(抽出データ,Pages)}(');");
            js.AppendLine("        macroLines.push('  {%LOOP L2 {%GET_USER_DATA_KEY_COUNT(抽出データ,Pages,[L_IDX(L1)])}(');");
            js.AppendLine("        macroLines.push('    {%SET_U(writeData,{%GET_U(work,LineIndex)},1,[L_IDX(L1)])}');");
            js.AppendLine("        macroLines.push('    {%SET_U(writeData,{%GET_U(work,LineIndex)},2,{%GET_U(抽出データ,Pages,[L_IDX(L1)],[L_IDX(L2)],Text)})}');");
            js.AppendLine("        macroLines.push('    {%SET_U(writeData,{%GET_U(work,LineIndex)},3,{%GET_U(抽出データ,Pages,[L_IDX(L1)],[L_IDX(L2)],X)})}');");
            js.AppendLine("        macroLines.push('    {%SET_U(writeData,{%GET_U(work,LineIndex)},4,{%GET_U(抽出データ,Pages,[L_IDX(L1)],[L_IDX(L2)],Y)})}');");
            js.AppendLine("        macroLines.push('    {%SET_U(writeData,{%GET_U(work,LineIndex)},5,{%GET_U(抽出データ,Pages,[L_IDX(L1)],[L_IDX(L2)],Width)})}');");
            js.AppendLine("        macroLines.push('    {%SET_U(writeData,{%GET_U(work,LineIndex)},6,{%GET_U(抽出データ,Pages,[L_IDX(L1)],[L_IDX(L2)],Height)})}');");
            js.AppendLine("        macroLines.push('');");
            js.AppendLine("        macroLines.push('    #データ行のインデックスを1増やす');");
            js.AppendLine("        macroLines.push('    {%SET_U(work,LineIndex,{%CALC({%GET_U(work,LineIndex)}+1)})}');");
            js.AppendLine("        macroLines.push('  )}');");
            js.AppendLine("        macroLines.push(')}');");
            js.AppendLine("");
            js.AppendLine("        macroLines.push('#CSV出力');");
            // The doubled backslashes in the C# literal become two backslashes in the JavaScript
            // source, which the JavaScript string turns into one backslash path separator in the
            // macro text.
            js.AppendLine("        macroLines.push('{%WRITE_CSV_FILE({%GET(FolderPath)}\\\\{%GET(FileNameWithoutExtension)}.csv,writeData,SJIS)}');");
            js.AppendLine("    } else {");
            js.AppendLine("        // 矩形指定ありの場合");
            js.AppendLine("        macroLines.push('# PDFテキスト抽出');");
            js.AppendLine("        macroLines.push(`{%PDF_EXTRACT_TEXT(${extractTarget},抽出データ,領域指定)}`);");
            js.AppendLine("        macroLines.push('#クローズ');");
            js.AppendLine("        macroLines.push('{%PDF_CLOSE()}');");
            js.AppendLine("");
            js.AppendLine("        macroLines.push('{%SET_U(work,LineIndex,1)}');");
            js.AppendLine("        macroLines.push('#ヘッダー');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},1,Page)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},2,RectName)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},3,Text)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},4,X)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},5,Y)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},6,Width)}');");
            js.AppendLine("        macroLines.push('{%SET_U(writeData,{%GET_U(work,LineIndex)},7,Height)}');");
            js.AppendLine("        macroLines.push('#データ行のインデックスを1増やす');");
            js.AppendLine("        macroLines.push('{%SET_U(work,LineIndex,{%CALC({%GET_U(work,LineIndex)}+1)})}');");
            js.AppendLine("");
            js.AppendLine("        macroLines.push('{%LOOP L1 {%GET_USER_DATA_KEY_COUNT(抽出データ,Pages)}(');");
            js.AppendLine("        macroLines.push('  {%LOOP L2 {%GET_USER_DATA_KEY_COUNT(抽出データ,Pages,[L_IDX(L1)],Rect)}(');");
            js.AppendLine("        macroLines.push('    {%SET_U(work,RectName,{%GET_USER_DATA_KEY_BY_NUMBER(抽出データ,Pages,[L_IDX(L1)],Rect,[L_IDX(L2)])})}');");
            js.AppendLine("        macroLines.push('    {%LOOP L3 {%GET_USER_DATA_KEY_COUNT(抽出データ,Pages,[L_IDX(L1)],Rect,{%GET_U(work,RectName)},TextBlock)}(');");
            js.AppendLine("        macroLines.push('      {%SET_U(writeData,{%GET_U(work,LineIndex)},1,[L_IDX(L1)])}');");
            js.AppendLine("        macroLines.push('      {%SET_U(writeData,{%GET_U(work,LineIndex)},2,{%GET_U(work,RectName)})}');");
            js.AppendLine("        macroLines.push('      {%SET_U(writeData,{%GET_U(work,LineIndex)},3,{%GET_U(抽出データ,Pages,[L_IDX(L1)],Rect,{%GET_U(work,RectName)},TextBlock,[L_IDX(L3)],Text)})}');");
            js.AppendLine("        macroLines.push('      {%SET_U(writeData,{%GET_U(work,LineIndex)},4,{%GET_U(抽出データ,Pages,[L_IDX(L1)],Rect,{%GET_U(work,RectName)},TextBlock,[L_IDX(L3)],X)})}');");
            js.AppendLine("        macroLines.push('      {%SET_U(writeData,{%GET_U(work,LineIndex)},5,{%GET_U(抽出データ,Pages,[L_IDX(L1)],Rect,{%GET_U(work,RectName)},TextBlock,[L_IDX(L3)],Y)})}');");
            js.AppendLine("        macroLines.push('      {%SET_U(writeData,{%GET_U(work,LineIndex)},6,{%GET_U(抽出データ,Pages,[L_IDX(L1)],Rect,{%GET_U(work,RectName)},TextBlock,[L_IDX(L3)],Width)})}');");
            js.AppendLine("        macroLines.push('      {%SET_U(writeData,{%GET_U(work,LineIndex)},7,{%GET_U(抽出データ,Pages,[L_IDX(L1)],Rect,{%GET_U(work,RectName)},TextBlock,[L_IDX(L3)],Height)})}');");
            js.AppendLine("        macroLines.push('      #データ行のインデックスを1増やす');");
            js.AppendLine("        macroLines.push('      {%SET_U(work,LineIndex,{%CALC({%GET_U(work,LineIndex)}+1)})}');");
            js.AppendLine("        macroLines.push('    )}');");
            js.AppendLine("        macroLines.push('  )}');");
            js.AppendLine("        macroLines.push(')}');");
            js.AppendLine("        macroLines.push('#CSV出力');");
            js.AppendLine("        macroLines.push('{%WRITE_CSV_FILE({%GET(FolderPath)}\\\\{%GET(FileNameWithoutExtension)}.csv,writeData,SJIS)}');");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine("");
            js.AppendLine("// マクロをクリップボードにコピー");
            // Uses the asynchronous Clipboard API when it is present and falls back to selecting
            // the textarea and execCommand('copy') when it is missing or the write is rejected.
            js.AppendLine("function copyMacro() {");
            js.AppendLine("    const textarea = document.getElementById('macro1');");
            js.AppendLine("    const macroText = textarea.value;");
            js.AppendLine("");
            js.AppendLine("    if (!macroText) {");
            js.AppendLine("        alert('マクロが生成されていません。先にマクロを作成してください。');");
            js.AppendLine("        return;");
            js.AppendLine("    }");
            js.AppendLine("");
            js.AppendLine("    if (navigator.clipboard && navigator.clipboard.writeText) {");
            js.AppendLine("        navigator.clipboard.writeText(macroText)");
            js.AppendLine("            .then(() => {");
            js.AppendLine("                showCopyFeedback('コピーしました！');");
            js.AppendLine("            })");
            js.AppendLine("            .catch(err => {");
            js.AppendLine("                fallbackCopyTextToClipboard(macroText);");
            js.AppendLine("            });");
            js.AppendLine("    } else {");
            js.AppendLine("        fallbackCopyTextToClipboard(macroText);");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine("");
            js.AppendLine("function fallbackCopyTextToClipboard(text) {");
            js.AppendLine("    const textarea = document.getElementById('macro1');");
            js.AppendLine("    textarea.select();");
            // Selects the textarea's text up to 99999 characters, covering browsers where select()
            // alone does not set the range used for copying.
            js.AppendLine("    textarea.setSelectionRange(0, 99999);");
            js.AppendLine("");
            js.AppendLine("    try {");
            js.AppendLine("        const successful = document.execCommand('copy');");
            js.AppendLine("        if (successful) {");
            js.AppendLine("            showCopyFeedback('コピーしました！');");
            js.AppendLine("        } else {");
            js.AppendLine("            alert('コピーに失敗しました。手動でコピーしてください。');");
            js.AppendLine("        }");
            js.AppendLine("    } catch (err) {");
            js.AppendLine("        alert('コピーに失敗しました。手動でコピーしてください。');");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine("");
            // Swaps the copy icon for a check mark and shows a centred message; after two seconds
            // both are undone. A message still on screen from an earlier copy is removed first so
            // they do not stack.
            js.AppendLine("function showCopyFeedback(message) {");
            js.AppendLine("    const copyButton = document.querySelector('.copy-button');");
            js.AppendLine("    copyButton.classList.add('copied');");
            js.AppendLine();
            js.AppendLine("    const originalIcon = copyButton.innerHTML;");
            js.AppendLine("    copyButton.innerHTML = `");
            js.AppendLine("        <svg width=\"16\" height=\"16\" viewBox=\"0 0 16 16\" fill=\"currentColor\">");
            js.AppendLine("            <path d=\"M13.854 3.646a.5.5 0 0 1 0 .708l-7 7a.5.5 0 0 1-.708 0l-3.5-3.5a.5.5 0 1 1 .708-.708L6.5 10.293l6.646-6.647a.5.5 0 0 1 .708 0z\"/>");
            js.AppendLine("        </svg>");
            js.AppendLine("    `;");
            js.AppendLine();
            js.AppendLine("    const existingFeedback = document.querySelector('.copy-feedback');");
            js.AppendLine("    if (existingFeedback) {");
            js.AppendLine("        existingFeedback.remove();");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    const feedback = document.createElement('div');");
            js.AppendLine("    feedback.className = 'copy-feedback';");
            js.AppendLine("    feedback.textContent = message;");
            js.AppendLine("    feedback.style.cssText = `");
            js.AppendLine("        position: fixed;");
            js.AppendLine("        top: 50%;");
            js.AppendLine("        left: 50%;");
            js.AppendLine("        transform: translate(-50%, -50%);");
            js.AppendLine("        background: #22c55e;");
            js.AppendLine("        color: white;");
            js.AppendLine("        padding: 12px 24px;");
            js.AppendLine("        border-radius: 8px;");
            js.AppendLine("        font-weight: 500;");
            js.AppendLine("        box-shadow: 0 4px 12px rgba(0, 0, 0, 0.15);");
            js.AppendLine("        z-index: 10000;");
            js.AppendLine("        animation: fadeInOut 2s ease-in-out;");
            js.AppendLine("    `;");
            js.AppendLine();
            js.AppendLine("    document.body.appendChild(feedback);");
            js.AppendLine();
            js.AppendLine("    setTimeout(() => {");
            js.AppendLine("        feedback.remove();");
            js.AppendLine("        copyButton.classList.remove('copied');");
            js.AppendLine("        copyButton.innerHTML = originalIcon;");
            js.AppendLine("    }, 2000);");
            js.AppendLine("}");

            #endregion

            js.AppendLine("// 矩形ドラッグ描画用");
            // Drag state: svg is set on load, startX and startY hold the press point in viewBox
            // units, and drawnRectCount numbers drawn rectangles so their ids stay unique even
            // after deletions.
            js.AppendLine("let svg;");
            js.AppendLine("let isDrawing = false;");
            js.AppendLine("let startX = 0, startY = 0;");
            js.AppendLine("let drawRect = null;");
            js.AppendLine("let drawnRectCount = 0;");
            js.AppendLine();
            js.AppendLine("// px→mm変換");
            js.AppendLine("function pxToMm(px) {");
            // 25.4 mm per inch: at 300 dpi, 300 px is 25.4 mm, and mmToPx below is the exact
            // inverse.
            js.AppendLine("    return px * 25.4 / dpi;");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("// mm→px変換");
            js.AppendLine("function mmToPx(mm) {");
            js.AppendLine("    return mm * dpi / 25.4;");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("// SVG座標変換");
            // Converts a mouse position to viewBox coordinates by scaling with viewBox size over
            // on-screen size, so drawing stays accurate at any zoom: a 2000-unit viewBox shown
            // 1000 px wide doubles each offset.
            js.AppendLine("function getSvgPoint(e) {");
            js.AppendLine("    if (!svg) return { x: 0, y: 0 };");
            js.AppendLine("    const rect = svg.getBoundingClientRect();");
            js.AppendLine("    const viewBox = svg.viewBox.baseVal;");
            js.AppendLine("    const scaleX = viewBox.width / rect.width;");
            js.AppendLine("    const scaleY = viewBox.height / rect.height;");
            js.AppendLine("    const x = (e.clientX - rect.left) * scaleX;");
            js.AppendLine("    const y = (e.clientY - rect.top) * scaleY;");
            js.AppendLine("    return { x, y };");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("// 描画矩形を削除");
            // Removes both the SVG rectangle and its table row, which are linked through
            // data-rect-id.
            js.AppendLine("function deleteDrawnRect(id) {");
            js.AppendLine("    const rect = document.getElementById(id);");
            js.AppendLine("    if (rect) {");
            js.AppendLine("        rect.remove();");
            js.AppendLine("    }");
            js.AppendLine("    const row = document.querySelector(`tr[data-rect-id=\"${id}\"]`);");
            js.AppendLine("    if (row) {");
            js.AppendLine("        row.remove();");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("// 描画矩形の表示/非表示を切り替え");
            js.AppendLine("function toggleDrawnRect(id, checkbox) {");
            js.AppendLine("    const rect = document.getElementById(id);");
            js.AppendLine("    if (rect) {");
            js.AppendLine("        rect.style.display = checkbox.checked ? \"block\" : \"none\";");
            js.AppendLine("    }");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("// 描画矩形をテーブルに追加");
            // Adds the SVG rectangle in viewBox pixels and a table row in millimetres whose inputs
            // route every change through updateDrawnRect.
            js.AppendLine("function addDrawnRectToTable(x, y, w, h) {");
            js.AppendLine("    if (!svg) return;");
            js.AppendLine("    const rectId = `drawnRect${drawnRectCount}`;");
            js.AppendLine("    drawnRectCount++;");
            js.AppendLine();
            js.AppendLine("    // SVGに矩形を追加");
            js.AppendLine("    const newRect = document.createElementNS(\"http://www.w3.org/2000/svg\", \"rect\");");
            js.AppendLine("    newRect.setAttribute(\"id\", rectId);");
            js.AppendLine("    newRect.setAttribute(\"class\", \"drawn-rect\");");
            js.AppendLine("    newRect.setAttribute(\"x\", x);");
            js.AppendLine("    newRect.setAttribute(\"y\", y);");
            js.AppendLine("    newRect.setAttribute(\"width\", w);");
            js.AppendLine("    newRect.setAttribute(\"height\", h);");
            js.AppendLine("    svg.appendChild(newRect);");
            js.AppendLine();
            js.AppendLine("    // mm単位に変換");
            js.AppendLine("    const xmm = pxToMm(x).toFixed(2);");
            js.AppendLine("    const ymm = pxToMm(y).toFixed(2);");
            js.AppendLine("    const wmm = pxToMm(w).toFixed(2);");
            js.AppendLine("    const hmm = pxToMm(h).toFixed(2);");
            js.AppendLine("    const x2mm = pxToMm(x + w).toFixed(2);");
            js.AppendLine("    const y2mm = pxToMm(y + h).toFixed(2);");
            js.AppendLine();
            js.AppendLine("    // テーブルに行を追加");
            js.AppendLine("    const tbody = document.querySelector('#drawnTable tbody');");
            js.AppendLine("    const row = tbody.insertRow();");
            js.AppendLine("    row.setAttribute('data-rect-id', rectId);");
            js.AppendLine();
            js.AppendLine("    row.innerHTML = `");
            js.AppendLine("        <td><input type=\"checkbox\" checked onchange=\"toggleDrawnRect('${rectId}', this)\"></td>");
            js.AppendLine("        <td><button onclick=\"deleteDrawnRect('${rectId}')\">削除</button></td>");
            // The six number inputs are created in the order updateDrawnRect and generateMacro
            // read them: x, y, w, h, x2, y2.
            js.AppendLine("        <td><input type=\"number\" step=\"0.01\" value=\"${xmm}\" onchange=\"updateDrawnRect('${rectId}', 'x', this.value)\" style=\"width: 80px;\"></td>");
            js.AppendLine("        <td><input type=\"number\" step=\"0.01\" value=\"${ymm}\" onchange=\"updateDrawnRect('${rectId}', 'y', this.value)\" style=\"width: 80px;\"></td>");
            js.AppendLine("        <td><input type=\"number\" step=\"0.01\" value=\"${wmm}\" onchange=\"updateDrawnRect('${rectId}', 'w', this.value)\" style=\"width: 80px;\"></td>");
            js.AppendLine("        <td><input type=\"number\" step=\"0.01\" value=\"${hmm}\" onchange=\"updateDrawnRect('${rectId}', 'h', this.value)\" style=\"width: 80px;\"></td>");
            js.AppendLine("        <td><input type=\"number\" step=\"0.01\" value=\"${x2mm}\" onchange=\"updateDrawnRect('${rectId}', 'x2', this.value)\" style=\"width: 80px;\"></td>");
            js.AppendLine("        <td><input type=\"number\" step=\"0.01\" value=\"${y2mm}\" onchange=\"updateDrawnRect('${rectId}', 'y2', this.value)\" style=\"width: 80px;\"></td>");
            js.AppendLine("        <td><input type=\"text\" style=\"width: 100%;\"></td>");
            // All drawn rows share the plain name removeComma; generateMacro looks it up within
            // each row, so the shared name does not mix rows.
            js.AppendLine("        <td><input type=\"checkbox\" name=\"removeComma\"></td>");
            js.AppendLine("    `;");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("// 描画矩形を更新");
            // Recomputes the linked values after one field changes: editing x or w moves x2, and
            // editing x2 changes w. For example, x = 10, w = 20 and x2 set to 50 give w = 40.
            js.AppendLine("function updateDrawnRect(rectId, field, value) {");
            js.AppendLine("    if (!svg) return;");
            js.AppendLine("    const rect = document.getElementById(rectId);");
            js.AppendLine("    const row = document.querySelector(`tr[data-rect-id=\"${rectId}\"]`);");
            js.AppendLine("    if (!rect || !row) return;");
            js.AppendLine();
            js.AppendLine("    const inputs = row.querySelectorAll('input[type=\"number\"]');");
            js.AppendLine("    let x = parseFloat(inputs[0].value);");
            js.AppendLine("    let y = parseFloat(inputs[1].value);");
            js.AppendLine("    let w = parseFloat(inputs[2].value);");
            js.AppendLine("    let h = parseFloat(inputs[3].value);");
            js.AppendLine("    let x2 = parseFloat(inputs[4].value);");
            js.AppendLine("    let y2 = parseFloat(inputs[5].value);");
            js.AppendLine();
            js.AppendLine("    // 値を更新");
            js.AppendLine("    switch(field) {");
            js.AppendLine("        case 'x':");
            js.AppendLine("            x = parseFloat(value);");
            js.AppendLine("            x2 = x + w;");
            js.AppendLine("            break;");
            js.AppendLine("        case 'y':");
            js.AppendLine("            y = parseFloat(value);");
            js.AppendLine("            y2 = y + h;");
            js.AppendLine("            break;");
            js.AppendLine("        case 'w':");
            js.AppendLine("            w = parseFloat(value);");
            js.AppendLine("            x2 = x + w;");
            js.AppendLine("            break;");
            js.AppendLine("        case 'h':");
            js.AppendLine("            h = parseFloat(value);");
            js.AppendLine("            y2 = y + h;");
            js.AppendLine("            break;");
            js.AppendLine("        case 'x2':");
            js.AppendLine("            x2 = parseFloat(value);");
            js.AppendLine("            w = x2 - x;");
            js.AppendLine("            break;");
            js.AppendLine("        case 'y2':");
            js.AppendLine("            y2 = parseFloat(value);");
            js.AppendLine("            h = y2 - y;");
            js.AppendLine("            break;");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    // 有効性チェック");
            js.AppendLine("    const maxXmm = pxToMm(svg.viewBox.baseVal.width);");
            js.AppendLine("    const maxYmm = pxToMm(svg.viewBox.baseVal.height);");
            js.AppendLine();
            // A negative start, a non-positive size or a box reaching past the image (in
            // millimetres) restores every input from the SVG rectangle's current pixel attributes
            // and shows an alert.
            js.AppendLine("    if (x < 0 || y < 0 || w <= 0 || h <= 0 || ");
            js.AppendLine("        x + w > maxXmm || y + h > maxYmm) {");
            js.AppendLine("        // 無効な値の場合は元に戻す");
            js.AppendLine("        const xPx = parseFloat(rect.getAttribute('x'));");
            js.AppendLine("        const yPx = parseFloat(rect.getAttribute('y'));");
            js.AppendLine("        const wPx = parseFloat(rect.getAttribute('width'));");
            js.AppendLine("        const hPx = parseFloat(rect.getAttribute('height'));");
            js.AppendLine("        inputs[0].value = pxToMm(xPx).toFixed(2);");
            js.AppendLine("        inputs[1].value = pxToMm(yPx).toFixed(2);");
            js.AppendLine("        inputs[2].value = pxToMm(wPx).toFixed(2);");
            js.AppendLine("        inputs[3].value = pxToMm(hPx).toFixed(2);");
            js.AppendLine("        inputs[4].value = pxToMm(xPx + wPx).toFixed(2);");
            js.AppendLine("        inputs[5].value = pxToMm(yPx + hPx).toFixed(2);");
            js.AppendLine("        alert('無効な値です。画像の範囲内で指定してください。');");
            js.AppendLine("        return;");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    // 連動する値を更新");
            js.AppendLine("    inputs[0].value = x.toFixed(2);");
            js.AppendLine("    inputs[1].value = y.toFixed(2);");
            js.AppendLine("    inputs[2].value = w.toFixed(2);");
            js.AppendLine("    inputs[3].value = h.toFixed(2);");
            js.AppendLine("    inputs[4].value = x2.toFixed(2);");
            js.AppendLine("    inputs[5].value = y2.toFixed(2);");
            js.AppendLine();
            js.AppendLine("    // SVG矩形を更新");
            // Only after validation is the SVG rectangle moved, converted back to pixels.
            js.AppendLine("    rect.setAttribute('x', mmToPx(x));");
            js.AppendLine("    rect.setAttribute('y', mmToPx(y));");
            js.AppendLine("    rect.setAttribute('width', mmToPx(w));");
            js.AppendLine("    rect.setAttribute('height', mmToPx(h));");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("// ズーム機能");
            // Zoom starts at 100% and changes in 20% steps; only the minimum of 100% is enforced,
            // with no upper limit.
            js.AppendLine("let currentZoom = 1.0;");
            js.AppendLine("const minZoom = 1.0;");
            js.AppendLine("const zoomStep = 0.2;");
            js.AppendLine();
            js.AppendLine("function updateZoom() {");
            js.AppendLine("    const container = document.querySelector('.container');");
            js.AppendLine("    const zoomLevel = document.getElementById('zoomLevel');");
            js.AppendLine("    const zoomInBtn = document.getElementById('zoomInBtn');");
            js.AppendLine("    const zoomOutBtn = document.getElementById('zoomOutBtn');");
            js.AppendLine();
            // Widens the container as a percentage of the scrolling wrapper; the image and the SVG
            // scale with it.
            js.AppendLine("    container.style.width = `${currentZoom * 100}%`;");
            js.AppendLine("    zoomLevel.textContent = `${Math.round(currentZoom * 100)}%`;");
            js.AppendLine();
            js.AppendLine("    // ボタンの有効/無効を制御");
            js.AppendLine("    zoomOutBtn.disabled = currentZoom <= minZoom;");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("function zoomIn() {");
            js.AppendLine("    currentZoom += zoomStep;");
            js.AppendLine("    updateZoom();");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("function zoomOut() {");
            js.AppendLine("    currentZoom = Math.max(minZoom, currentZoom - zoomStep);");
            js.AppendLine("    updateZoom();");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("function resetZoom() {");
            js.AppendLine("    currentZoom = minZoom;");
            js.AppendLine("    updateZoom();");
            js.AppendLine("}");
            js.AppendLine();
            js.AppendLine("// ウィンドウリサイズ時の処理");
            js.AppendLine("let resizeTimer;");
            // Any window resize resets the zoom to 100% once resizing has paused for 250 ms,
            // debounced through resizeTimer.
            js.AppendLine("window.addEventListener('resize', function() {");
            js.AppendLine("    clearTimeout(resizeTimer);");
            js.AppendLine("    resizeTimer = setTimeout(function() {");
            js.AppendLine("        resetZoom();");
            js.AppendLine("    }, 250);");
            js.AppendLine("});");
            js.AppendLine();
            js.AppendLine("// 初期化処理");
            js.AppendLine("document.addEventListener('DOMContentLoaded', function() {");
            // Takes the first svg element in the document, which is the overlay, because the copy
            // button's icon svg comes later in the markup.
            js.AppendLine("    svg = document.querySelector('svg');");
            js.AppendLine("    if (!svg) {");
            js.AppendLine("        console.error('SVG element not found');");
            js.AppendLine("        return;");
            js.AppendLine("    }");
            js.AppendLine();
            js.AppendLine("    // SVGイベントハンドラの設定");
            js.AppendLine("    svg.addEventListener('mousedown', function(e) {");
            // Only the main mouse button starts a drag.
            js.AppendLine("        if (e.button !== 0) return;");
            js.AppendLine("        isDrawing = true;");
            js.AppendLine("        const svgPt = getSvgPoint(e);");
            js.AppendLine("        startX = svgPt.x;");
            js.AppendLine("        startY = svgPt.y;");
            js.AppendLine();
            // The temporary drag rectangle is created once and reused, and it is hidden between
            // drags.
            js.AppendLine("        drawRect = document.getElementById('drawRect');");
            js.AppendLine("        if (!drawRect) {");
            js.AppendLine("            drawRect = document.createElementNS('http://www.w3.org/2000/svg', 'rect');");
            js.AppendLine("            drawRect.setAttribute('id', 'drawRect');");
            js.AppendLine("            svg.appendChild(drawRect);");
            js.AppendLine("        }");
            js.AppendLine("        drawRect.setAttribute('x', startX);");
            js.AppendLine("        drawRect.setAttribute('y', startY);");
            js.AppendLine("        drawRect.setAttribute('width', 0);");
            js.AppendLine("        drawRect.setAttribute('height', 0);");
            js.AppendLine("        drawRect.style.display = 'block';");
            js.AppendLine("    });");
            js.AppendLine();
            js.AppendLine("    svg.addEventListener('mousemove', function(e) {");
            js.AppendLine("        if (!isDrawing) return;");
            js.AppendLine("        const svgPt = getSvgPoint(e);");
            js.AppendLine("        let x = Math.min(startX, svgPt.x);");
            js.AppendLine("        let y = Math.min(startY, svgPt.y);");
            js.AppendLine("        let w = Math.abs(svgPt.x - startX);");
            js.AppendLine("        let h = Math.abs(svgPt.y - startY);");
            js.AppendLine("        drawRect.setAttribute('x', x);");
            js.AppendLine("        drawRect.setAttribute('y', y);");
            js.AppendLine("        drawRect.setAttribute('width', w);");
            js.AppendLine("        drawRect.setAttribute('height', h);");
            js.AppendLine("    });");
            js.AppendLine();
            js.AppendLine("    svg.addEventListener('mouseup', function(e) {");
            js.AppendLine("        if (!isDrawing) return;");
            js.AppendLine("        isDrawing = false;");
            js.AppendLine("        const svgPt = getSvgPoint(e);");
            js.AppendLine("        let x = Math.min(startX, svgPt.x);");
            js.AppendLine("        let y = Math.min(startY, svgPt.y);");
            js.AppendLine("        let w = Math.abs(svgPt.x - startX);");
            js.AppendLine("        let h = Math.abs(svgPt.y - startY);");
            js.AppendLine();
            js.AppendLine("        // 最小サイズのチェック");
            // Drags of 5 viewBox units or less in either direction are not kept, so a plain click
            // on an extracted rectangle does not also create a drawn one.
            js.AppendLine("        if (w > 5 && h > 5) {");
            js.AppendLine("            addDrawnRectToTable(x, y, w, h);");
            js.AppendLine("        }");
            js.AppendLine();
            js.AppendLine("        // 描画用の一時矩形を非表示に");
            js.AppendLine("        drawRect.style.display = 'none';");
            js.AppendLine("    });");
            js.AppendLine();
            js.AppendLine("    svg.addEventListener('mouseleave', function(e) {");
            // Leaving the SVG in the middle of a drag cancels it without adding a rectangle.
            js.AppendLine("        if (isDrawing) {");
            js.AppendLine("            isDrawing = false;");
            js.AppendLine("            drawRect && (drawRect.style.display = 'none');");
            js.AppendLine("        }");
            js.AppendLine("    });");
            js.AppendLine();
            js.AppendLine("    // ズームレベルを初期化");
            js.AppendLine("    updateZoom();");
            js.AppendLine();
            js.AppendLine("    // 画像表示領域の高さを保存・復旧");
            js.AppendLine("    const imageWrapper = document.querySelector('.image-wrapper');");
            js.AppendLine();
            js.AppendLine("    // ResizeObserverで高さの変更を監視");
            // Watches the image area's height and only logs each change to the console.
            js.AppendLine("    if (window.ResizeObserver) {");
            js.AppendLine("        const resizeObserver = new ResizeObserver(entries => {");
            js.AppendLine("            for (let entry of entries) {");
            js.AppendLine("                const height = entry.contentRect.height;");
            js.AppendLine("                console.log('Image wrapper height:', height + 'px');");
            js.AppendLine("            }");
            js.AppendLine("        });");
            js.AppendLine("        resizeObserver.observe(imageWrapper);");
            js.AppendLine("    }");
            js.AppendLine("});");
        }

        #region IDisposable Support

        /// <summary>
        /// Ensures that Dispose(true) runs at most once per instance.
        /// </summary>
        private bool disposed = false;
        private readonly object thisForLock = new object();

        public void Dispose()
        {
            // The lock and flag make a second Dispose call return early; the flag is set only
            // after Close and finalizer suppression have run.
            lock (thisForLock)
            {
                if (disposed)
                {
                    return;
                }

                Dispose(true);
                GC.SuppressFinalize(this);
                disposed = true;
            }
        }

        /// <summary>
        /// Both paths simply call Close, which saves when needed and releases the document, the
        /// pinned buffer and the library count; exceptions are swallowed so Dispose does not throw.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                Close();
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Reached for an instance that was never disposed; Close returns at once when the handle
        /// is already zero, as it is after an explicit Close or a failed constructor.
        /// </summary>
        ~PdfiumFile()
        {
            Dispose(false);
        }

        #endregion
    }
}
