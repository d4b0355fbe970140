/*
 * Wraps the native XDW entry points for document and page attributes, page-to-image conversion,
 * document creation from images, OCR, and text search, turning the public handle and option types
 * into the forms those entry points take. Many methods follow one path: convert the document
 * handle with conv, pack any option or value into a ConvAlloc, and pass its Pointer to the native
 * call inside a using block. The native result code is then returned unchanged. User attribute
 * reads use two passes, first asking for the needed size and then filling a StringBuilder of that
 * size, and user attribute reads and writes report success as 0. Image-handle methods either give
 * the caller a SafeGlobalAlloc to own or turn the DIB into a Bitmap and release the wrapper before
 * returning. Search starts with XDW_FindTextInPage, whose found handle is then passed to
 * XDW_FindNext.
 */
using System;
using System.Text;
using System.Reflection;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        #region 文書属性情報取得・登録

        //
        // 関数：XDW_SetDocumentAttributeW
        //
        // 説明：属性情報を文書に設定する
        //
        public static int XDW_SetDocumentAttributeW(
            XDW_DOCUMENT_HANDLE documentHandle,       // 文書ハンドル
            string attributeName,                     // 属性名称
            XDW_ATYPE attributeType,                  // 属性タイプ
            string attributeValue)                    // 属性値
        {
            // conv turns the public document handle into the handle type the native entry point
            // takes, and only this converted value reaches the native call at the end of the
            // method.
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // The ConvAlloc lives for the whole using block, so alloc.Pointer is still held when
            // the native call at the bottom reads it. A value is only converted into it when
            // attributeValue is non-null and its type is one the switch handles.
            using (ConvAlloc alloc = new ConvAlloc())
            {
                if (attributeValue != null)
                {
                    // The value always arrives as text. The attribute type decides whether that
                    // text is parsed to an int or sent as a Unicode string.
                    switch (attributeType)
                    {
                        case XDW_ATYPE.INT:
                        case XDW_ATYPE.DATE:
                        case XDW_ATYPE.BOOL:
                            // INT, DATE and BOOL all travel as one integer, so the text must parse
                            // as an int under the current culture. "42" gives 42 and "1" can set a
                            // BOOL, while "abc" throws FormatException and "3000000000" throws
                            // OverflowException, both before any native call is made.
                            alloc.convAlloc(int.Parse(attributeValue), ConvAlloc.OPTION_INTEGER.Value);
                            break;
                        case XDW_ATYPE.STRING:
                            // STRING values go as Unicode text here, unlike the Ansi buffer that
                            // the untyped XDW_PROP overload below builds.
                            alloc.convAlloc(attributeValue, ConvAlloc.OPTION_STRING.Unicode);
                            break;
                    }
                }
                // The attribute name is passed as given and the type as its int value, followed by
                // the same fixed 3 and 0 that the XDW_PROP Unicode overload passes. A null value
                // or an unhandled type still reaches this call, with alloc left unfilled.
                return _XDW_SetDocumentAttributeW(handle, attributeName, (int)attributeType, alloc.Pointer, 3, 0, IntPtr.Zero);
            }
        }

        //
        // 関数：XDW_SetDocumentAttribute
        //
        // 説明：XDW文書に属性情報(Ansi)を設定する
        //
        public static int XDW_SetDocumentAttribute(
            XDW_DOCUMENT_HANDLE documentHandle,           // 文書ハンドル
            XDW_PROP attributeName,                       // 属性名称
            string attributeValue)                        // 属性値
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // convPROP maps the XDW_PROP value to the attribute name string, so the name comes
            // from the enum rather than from free text supplied by the caller.
            string name = convPROP(attributeName);
            // The value goes straight to ConvAlloc as Ansi text, with no parsing by type as in the
            // typed overload above.
            using (ConvAlloc alloc = new ConvAlloc(attributeValue, ConvAlloc.OPTION_STRING.Ansi))
            {
                // The fixed 1 matches the type argument of the Unicode XDW_PROP overload. This
                // Ansi entry point takes no extra pair of numbers before the trailing IntPtr.Zero.
                return _XDW_SetDocumentAttribute(handle, name, 1, alloc.Pointer, IntPtr.Zero);
            }
        }

        //
        // 関数：XDW_SetDocumentAttributeW
        //
        // 説明：XDW文書に属性情報(Unicode)を設定する
        //
        public static int XDW_SetDocumentAttributeW(
            XDW_DOCUMENT_HANDLE documentHandle,          // 文書ハンドル
            XDW_PROP attributeName,                      // 属性名称
            string attributeValue)                       // 属性値
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            string name = convPROP(attributeName);
            // The value goes as a Unicode buffer, matching text type 3, with the same fixed type
            // argument 1 as the Ansi overload.
            using (ConvAlloc alloc = new ConvAlloc(attributeValue, ConvAlloc.OPTION_STRING.Unicode))
            {
                // The native result is returned as is, so unlike the user attribute setters
                // further down, a positive code is not turned into 0 here.
                return _XDW_SetDocumentAttributeW(handle, name, 1, alloc.Pointer, 3, 0, IntPtr.Zero);
            }
        }

        //
        // 関数：XDW_GetUserAttribute
        //
        // 説明：XDW文書に設定されているユーザー属性を取得する
        //
        public static int XDW_GetUserAttribute(
            XDW_DOCUMENT_HANDLE documentHandle,           // 文書ハンドル
            string attributeName,                        // 属性名称
            ref string attributeValue)    // 属性値
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // The builder starts empty, and its size is set only after the first native call
            // reports how much room the value needs.
            StringBuilder sb = new StringBuilder();
            // The first pass sends a null buffer of size 0 and so asks only for the required size,
            // which comes back as a non-negative result. A negative result is an error code and is
            // returned at once, leaving attributeValue untouched.
            int iRc = _XDW_GetUserAttribute(handle, attributeName, null, 0, IntPtr.Zero);
            if (iRc < 0)
            {
                return iRc;
            }
            sb.Capacity = iRc; // Mono marshals a builder back whole only when it is one chunk
            // Setting Length as well as Capacity makes sb.Length equal the reported size, so the
            // second call is told exactly that buffer size. For example, if the first call
            // returned 12, the builder holds 12 placeholder characters and 12 is passed. A
            // reported size of 0 still makes the second call, with an empty builder.
            sb.Length = iRc;
            // The second pass writes the value into the builder. A negative result here is
            // returned as is, and attributeValue again keeps whatever the caller passed in.
            iRc = _XDW_GetUserAttribute(handle, attributeName, sb, sb.Length, IntPtr.Zero);
            if (iRc < 0)
            {
                return iRc;
            }
            attributeValue = sb.ToString();
            // Success is reported as 0 rather than as the size from either native call, so callers
            // test for 0 or for a negative code.
            return 0;
        }

        //
        // 関数：XDW_SetUserAttribute
        //
        // 説明：文書にユーザー属性を設定する
        //
        public static int XDW_SetUserAttribute(
            XDW_DOCUMENT_HANDLE documentHandle,         // 文書ハンドル
            string attributeName,                      // 属性名称
            string attributeValue)                      // 属性値
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // The size passed is the value's Shift_JIS byte count plus one for the terminator.
            // "ABC" gives 3 + 1 = 4, each double-byte character such as a kanji adds 2, and a null
            // value gives 0.
            int bufferMemorySz = attributeValue != null ? System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(attributeValue) + 1 : 0;
            // The string goes directly to the native call with no ConvAlloc, together with the
            // byte size computed above.
            int iRc = _XDW_SetUserAttribute(handle, attributeName, attributeValue, bufferMemorySz, IntPtr.Zero);
            if (iRc < 0)
            {
                return iRc;
            }
            // Any non-negative native result becomes 0, matching the return convention of
            // XDW_GetUserAttribute.
            return 0;
        }

        //
        // 関数：XDW_GetPageUserAttribute
        //
        // 説明：XDW文書の指定ページに設定されているユーザー属性を取得する
        //
        public static int XDW_GetPageUserAttribute(
            XDW_DOCUMENT_HANDLE documentHandle,         // 文書ハンドル
            int pageNo,                                 // ページ番号
            string attributeName,                       // 属性名称
            ref string attributeValue)   // 属性値
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            StringBuilder sb = new StringBuilder();
            // This uses the same two-pass read as XDW_GetUserAttribute, with pageNo passed to both
            // native calls so that the size and the value are asked of the same page.
            int iRc = _XDW_GetPageUserAttribute(handle, pageNo, attributeName, null, 0, IntPtr.Zero);
            if (iRc < 0)
            {
                return iRc;
            }
            sb.Capacity = iRc; // Mono marshals a builder back whole only when it is one chunk
            // Length is set to the reported size so that sb.Length, passed below as the buffer
            // size, equals that size.
            sb.Length = iRc;
            // The second pass fills the builder from the same page and attribute name. A negative
            // result returns early, and attributeValue is not assigned.
            iRc = _XDW_GetPageUserAttribute(handle, pageNo, attributeName, sb, sb.Length, IntPtr.Zero);
            if (iRc < 0)
            {
                return iRc;
            }
            attributeValue = sb.ToString();
            // Success is 0, not the size that either pass reported.
            return 0;
        }

        //
        // 関数：XDW_SetPageUserAttribute
        //
        // 説明：XDW文書の指定ページにユーザー属性を設定する
        //
        public static int XDW_SetPageUserAttribute(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            string attributeName,               // 属性名称
            string attributeValue)              // 属性値
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // The buffer size is the Shift_JIS byte count plus one, or 0 for null, computed the
            // same way as in XDW_SetUserAttribute.
            int bufferMemorySz = attributeValue != null ? System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(attributeValue) + 1 : 0;
            int iRc = _XDW_SetPageUserAttribute(handle, pageNo, attributeName, attributeValue, bufferMemorySz, IntPtr.Zero);
            if (iRc < 0)
            {
                return iRc;
            }
            // Non-negative results collapse to 0, so only negative codes carry information back to
            // the caller.
            return 0;
        }

        #endregion

        #region 文書イメージ変換

        //
        // 関数：XDW_GetPage
        //
        // 説明：指定した文書ページを指定した書式(XDW)の文書ファイルに変換する
        //
        public static int XDW_GetPage(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            string documentOutputFileName)      // 出力ファイル名
        {
            // This is a pass-through: the converted handle, the page number and the output path go
            // straight to the native call, and its result code is returned unchanged.
            return _XDW_GetPage(conv(documentHandle), pageNo, documentOutputFileName, IntPtr.Zero);
        }

        //
        // 関数：XDW_GetPageW
        //
        // 説明：指定した文書ページを指定した書式(XDW)の文書ファイルに変換する
        //
        public static int XDW_GetPageW(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            string documentOutputFileName)      // 出力ファイル名
        {
            // Same arguments as XDW_GetPage, sent through the W entry point.
            return _XDW_GetPageW(conv(documentHandle), pageNo, documentOutputFileName, IntPtr.Zero);
        }

        //
        // 関数：XDW_GetPageImage
        //
        // 説明：指定した文書ページを BMP 形式のイメージファイルに変換する
        //
        public static int XDW_GetPageImage(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            string imageOutputFileName)         // 出力ファイル名
        {
            // The page is written to the named file by the native call with IntPtr.Zero as the
            // trailing argument, and the result code is returned unchanged.
            return _XDW_GetPageImage(conv(documentHandle), pageNo, imageOutputFileName, IntPtr.Zero);
        }

        //
        // 関数：XDW_GetPageImageW
        //
        // 説明：指定した文書ページを BMP 形式のイメージファイルに変換する
        //
        public static int XDW_GetPageImageW(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            string imageOutputFileName)         // 出力ファイル名
        {
            // Same as XDW_GetPageImage through the W entry point.
            return _XDW_GetPageImageW(conv(documentHandle), pageNo, imageOutputFileName, IntPtr.Zero);
        }

        //
        // 関数：XDW_GetCompressedPageImage
        //
        // 説明：指定した文書ページを圧縮 BMP 形式のイメージファイルに変換する
        //
        public static int XDW_GetCompressedPageImage(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            string imageOutputFileName)         // 出力ファイル名
        {
            // No option block is built. The trailing IntPtr.Zero is the only argument beyond
            // handle, page and file name.
            return _XDW_GetCompressedPageImage(conv(documentHandle), pageNo, imageOutputFileName, IntPtr.Zero);
        }

        //
        // 関数：XDW_GetCompressedPageImageW
        //
        // 説明：指定した文書ページを圧縮 BMP 形式のイメージファイルに変換する
        //
        public static int XDW_GetCompressedPageImageW(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            string imageOutputFileName)         // 出力ファイル名
        {
            // Same as XDW_GetCompressedPageImage through the W entry point.
            return _XDW_GetCompressedPageImageW(conv(documentHandle), pageNo, imageOutputFileName, IntPtr.Zero);
        }

        //
        // 関数：XDW_ConvertPageToImageFile
        //
        // 説明：指定した文書ページを画像ファイル(オプション付き)に変換する
        //
        public static int XDW_ConvertPageToImageFile(
            XDW_DOCUMENT_HANDLE documentHandle,                        // 文書ハンドル
            int pageNo,                                                // ページ番号
            string imageOutputFileName,                                // 出力ファイル名
            XDW_IMAGE_OPTION imageOption,                              // イメージ形式
            XDW_IMAGE_OPTION_DIB imageOptionDetail)                    // オプション(BMP)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // ConvAlloc packs the format in imageOption together with the DIB detail, so the one
            // pointer passed carries both. The overload itself is chosen at compile time by the
            // detail type, and that choice decides which ConvAlloc constructor runs.
            using (ConvAlloc alloc = new ConvAlloc(imageOption, imageOptionDetail))
            {
                return _XDW_ConvertPageToImageFile(handle, pageNo, imageOutputFileName, alloc.Pointer);
            }
        }
        /// <summary>
        /// This packs the DIB detail the same way as the overload above and sends it through the W
        /// entry point.
        /// </summary>
        public static int XDW_ConvertPageToImageFileW(
            XDW_DOCUMENT_HANDLE documentHandle,                        // 文書ハンドル
            int pageNo,                                                // ページ番号
            string imageOutputFileName,                                // 出力ファイル名
            XDW_IMAGE_OPTION imageOption,                              // イメージ形式
            XDW_IMAGE_OPTION_DIB imageOptionDetail)                    // オプション(BMP)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(imageOption, imageOptionDetail))
            {
                return _XDW_ConvertPageToImageFileW(handle, pageNo, imageOutputFileName, alloc.Pointer);
            }
        }
        //
        // 関数：XDW_ConvertPageToImageFile
        //
        // 説明：指定した文書ページを画像ファイル(オプション付き)に変換する
        //
        public static int XDW_ConvertPageToImageFile(
                XDW_DOCUMENT_HANDLE documentHandle,                        // 文書ハンドル
                int pageNo,                                                // ページ番号
                string imageOutputFileName,                                // 出力ファイル名
                XDW_IMAGE_OPTION imageOption,                              // イメージ形式
                XDW_IMAGE_OPTION_TIFF imageOptionDetail)                   // オプション(TIFF)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // The TIFF detail is packed with imageOption into the single option pointer. The using
            // block keeps it alive until the native call has returned.
            using (ConvAlloc alloc = new ConvAlloc(imageOption, imageOptionDetail))
            {
                return _XDW_ConvertPageToImageFile(handle, pageNo, imageOutputFileName, alloc.Pointer);
            }
        }
        /// <summary>
        /// This is the TIFF counterpart of the overload above, sent through the W entry point with
        /// the same packing.
        /// </summary>
        public static int XDW_ConvertPageToImageFileW(
                XDW_DOCUMENT_HANDLE documentHandle,                        // 文書ハンドル
                int pageNo,                                                // ページ番号
                string imageOutputFileName,                                // 出力ファイル名
                XDW_IMAGE_OPTION imageOption,                              // イメージ形式
                XDW_IMAGE_OPTION_TIFF imageOptionDetail)                   // オプション(TIFF)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(imageOption, imageOptionDetail))
            {
                return _XDW_ConvertPageToImageFileW(handle, pageNo, imageOutputFileName, alloc.Pointer);
            }
        }

        //
        // 関数：XDW_ConvertPageToImageFile
        //
        // 説明：指定した文書ページを画像ファイル(オプション付き)に変換する
        //
        public static int XDW_ConvertPageToImageFile(
                XDW_DOCUMENT_HANDLE documentHandle,                        // 文書ハンドル
                int pageNo,                                                // ページ番号
                string imageOutputFileName,                                // 出力ファイル名
                XDW_IMAGE_OPTION imageOption,                              // イメージ形式
                XDW_IMAGE_OPTION_JPEG imageOptionDetail)                   // オプション(JPEG)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // The JPEG detail type selects this overload and the matching ConvAlloc constructor.
            // The native call then receives the packed block as its only option argument.
            using (ConvAlloc alloc = new ConvAlloc(imageOption, imageOptionDetail))
            {
                return _XDW_ConvertPageToImageFile(handle, pageNo, imageOutputFileName, alloc.Pointer);
            }
        }
        /// <summary>
        /// This is the JPEG counterpart of the overload above, sent through the W entry point.
        /// </summary>
        public static int XDW_ConvertPageToImageFileW(
                XDW_DOCUMENT_HANDLE documentHandle,                        // 文書ハンドル
                int pageNo,                                                // ページ番号
                string imageOutputFileName,                                // 出力ファイル名
                XDW_IMAGE_OPTION imageOption,                              // イメージ形式
                XDW_IMAGE_OPTION_JPEG imageOptionDetail)                   // オプション(JPEG)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(imageOption, imageOptionDetail))
            {
                return _XDW_ConvertPageToImageFileW(handle, pageNo, imageOutputFileName, alloc.Pointer);
            }
        }

        //
        // 関数：XDW_ConvertPageToImageFile
        //
        // 説明：指定した文書ページを画像ファイル(オプション付き)に変換する
        //
        public static int XDW_ConvertPageToImageFile(
                XDW_DOCUMENT_HANDLE documentHandle,                        // 文書ハンドル
                int pageNo,                                                // ページ番号
                string imageOutputFileName,                                // 出力ファイル名
                XDW_IMAGE_OPTION imageOption,                              // イメージ形式
                XDW_IMAGE_OPTION_PDF imageOptionDetail)                    // オプション(PDF)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // The PDF detail is packed with imageOption the same way as the DIB, TIFF and JPEG
            // overloads. Only the constructor that ConvAlloc runs differs between them.
            using (ConvAlloc alloc = new ConvAlloc(imageOption, imageOptionDetail))
            {
                return _XDW_ConvertPageToImageFile(handle, pageNo, imageOutputFileName, alloc.Pointer);
            }
        }
        /// <summary>
        /// This is the PDF counterpart of the overload above, sent through the W entry point.
        /// </summary>
        public static int XDW_ConvertPageToImageFileW(
                XDW_DOCUMENT_HANDLE documentHandle,                        // 文書ハンドル
                int pageNo,                                                // ページ番号
                string imageOutputFileName,                                // 出力ファイル名
                XDW_IMAGE_OPTION imageOption,                              // イメージ形式
                XDW_IMAGE_OPTION_PDF imageOptionDetail)                    // オプション(PDF)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(imageOption, imageOptionDetail))
            {
                return _XDW_ConvertPageToImageFileW(handle, pageNo, imageOutputFileName, alloc.Pointer);
            }
        }
        //
        // 関数：XDW_ConvertPageToImageHandle
        //
        // 説明：指定した文書ページをWindows DIBハンドルに変換する
        //
        public static int XDW_ConvertPageToImageHandle(
            XDW_DOCUMENT_HANDLE documentHandle,              // 文書ハンドル
            int pageNo,                                      // ページ番号
            XDW_IMAGE_OPTION imageOption,                    // イメージ形式
            out Bitmap bmp)             // Windows DIBハンドル(hDib)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // bmp is cleared first so that the out parameter has a value on every return path,
            // including a failing native call.
            bmp = null;
            // The native call fills dib through ref. It starts as IntPtr.Zero so that a value is
            // always defined before the call.
            IntPtr dib = IntPtr.Zero;
            // Only imageOption is packed here. There is no per-format detail block as in the file
            // conversion overloads.
            using (ConvAlloc alloc = new ConvAlloc(imageOption))
            {
                int retvalue = _XDW_ConvertPageToImageHandle(handle, pageNo, ref dib, alloc.Pointer);
                // The handle is wrapped and converted only when the result is XDW_OK. On any other
                // code bmp stays null and that code is returned.
                if (retvalue == XDW_OK)
                {
                    // SafeGlobalAlloc takes the raw handle, and it is disposed at the end of this
                    // using block right after ConvertDibToBitmap returns. As a result, only the
                    // returned Bitmap outlives this call.
                    using (DocuWorksLib.SafeGlobalAlloc globalAlloc = new DocuWorksLib.SafeGlobalAlloc(dib))
                    {
                        bmp = DocuWorksLib.ConvertDibToBitmap(globalAlloc);
                    }
                }
                return retvalue;
            }
        }
        /// <summary>
        /// This variant skips Bitmap conversion and hands the wrapped DIB to the caller, who then
        /// owns it and must dispose it.
        /// </summary>
        public static int XDW_ConvertPageToImageHandle(
            XDW_DOCUMENT_HANDLE documentHandle,              // 文書ハンドル
            int pageNo,                                      // ページ番号
            XDW_IMAGE_OPTION imageOption,                    // イメージ形式
            out DocuWorksLib.SafeGlobalAlloc dib)             // Windows DIBハンドル(hDib)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            dib = null;
            IntPtr immediateDib = IntPtr.Zero;
            using (ConvAlloc alloc = new ConvAlloc(imageOption))
            {
                int retvalue = _XDW_ConvertPageToImageHandle(handle, pageNo, ref immediateDib, alloc.Pointer);
                if (retvalue == XDW_OK)
                {
                    // Wrapping happens only on XDW_OK, so dib is null after any failure. The
                    // caller has to check the code or the null before using it.
                    dib = new DocuWorksLib.SafeGlobalAlloc(immediateDib);
                }
                return retvalue;
            }
        }
        //
        // 関数：XDW_GetThumbnailImageHandle
        //
        // 説明：指定した文書ページのサムネイル画像をWindows DIBハンドルに変換する
        //
        public static int XDW_GetThumbnailImageHandle(
            XDW_DOCUMENT_HANDLE documentHandle,              // 文書ハンドル
            int pageNo,                                      // ページ番号
            out Bitmap bmp)             // Windows DIBハンドル(hDib)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // bmp starts null so that a failed call still leaves the out parameter assigned.
            bmp = null;
            IntPtr dib = IntPtr.Zero;
            // No option block is built for thumbnails. IntPtr.Zero goes in the trailing slot and
            // dib is filled through ref.
            int retvalue = _XDW_GetThumbnailImageHandle(handle, pageNo, ref dib, IntPtr.Zero);
            if (retvalue == XDW_OK)
            {
                using (DocuWorksLib.SafeGlobalAlloc globalAlloc = new DocuWorksLib.SafeGlobalAlloc(dib))
                {
                    bmp = DocuWorksLib.ConvertDibToBitmap(globalAlloc);
                    // SetResolution changes only the stored dots-per-inch, not the pixel size, so
                    // every thumbnail Bitmap from this method reports THUMBNAIL_RESOLUTION in both
                    // directions whatever the DIB header held.
                    bmp.SetResolution(THUMBNAIL_RESOLUTION, THUMBNAIL_RESOLUTION);
                }
            }
            return retvalue;
        }
        /// <summary>
        /// This is the raw-handle variant. Unlike the Bitmap overload it sets no resolution, so any
        /// DPI handling is left to the caller that owns dib.
        /// </summary>
        public static int XDW_GetThumbnailImageHandle(
            XDW_DOCUMENT_HANDLE documentHandle,              // 文書ハンドル
            int pageNo,                                      // ページ番号
            out DocuWorksLib.SafeGlobalAlloc dib)             // Windows DIBハンドル(hDib)
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            dib = null;
            IntPtr immediateDib = IntPtr.Zero;
            int retvalue = _XDW_GetThumbnailImageHandle(handle, pageNo, ref immediateDib, IntPtr.Zero);
            if (retvalue == XDW_OK)
            {
                // The wrapper is created only on XDW_OK, and from then on disposing it is the
                // caller's job.
                dib = new DocuWorksLib.SafeGlobalAlloc(immediateDib);
            }
            return retvalue;
        }
        #endregion

        #region XDW文書作成

        /// <summary>
        /// Windows DIBイメージおよび画像ファイルから新規XDW文書ファイルを作成する
        /// </summary>
        public static int XDW_CreateXdwFromImageFile(
            string imageInputFileName,        // 作成元イメージファイル名
            string documentOutputFileName,    // 出力XDW文書ファイル名
            XDW_CREATE_OPTION createOption)   // オプション情報を示す構造体へのポインタ
        {
            // The create option is packed into a ConvAlloc that lives across the call.
            // XDW_CREATE_OPTION, _EX and _EX2 each have their own overload, and the one picked at
            // compile time decides which ConvAlloc constructor runs.
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFile(imageInputFileName, documentOutputFileName, alloc.Pointer);
            }
        }

        /// <summary>
        /// Windows DIBイメージおよび画像ファイルから新規XDW文書ファイルを作成する
        /// </summary>
        public static int XDW_CreateXdwFromImageFileW(
            string imageInputFileName,        // 作成元イメージファイル名
            string documentOutputFileName,    // 出力XDW文書ファイル名
            XDW_CREATE_OPTION createOption)   // オプション情報を示す構造体へのポインタ
        {
            // Same packing as above, sent through the W entry point with the same two file names.
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFileW(imageInputFileName, documentOutputFileName, alloc.Pointer);
            }
        }

        /// <summary>
        /// Windows DIBイメージおよび画像ファイルから新規XDW文書ファイルを作成する
        /// </summary>
        public static int XDW_CreateXdwFromImageFile(
            string imageInputFileName,        // 作成元イメージファイル名
            string documentOutputFileName,    // 出力XDW文書ファイル名
            XDW_CREATE_OPTION_EX createOption)   // オプション情報を示す構造体へのポインタ
        {
            // This is the XDW_CREATE_OPTION_EX form. Only the ConvAlloc constructor differs from
            // the XDW_CREATE_OPTION overload.
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFile(imageInputFileName, documentOutputFileName, alloc.Pointer);
            }
        }

        /// <summary>
        /// Windows DIBイメージおよび画像ファイルから新規XDW文書ファイルを作成する
        /// </summary>
        public static int XDW_CreateXdwFromImageFileW(
            string imageInputFileName,        // 作成元イメージファイル名
            string documentOutputFileName,    // 出力XDW文書ファイル名
            XDW_CREATE_OPTION_EX createOption)   // オプション情報を示す構造体へのポインタ
        {
            // This is the XDW_CREATE_OPTION_EX form through the W entry point.
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFileW(imageInputFileName, documentOutputFileName, alloc.Pointer);
            }
        }


        /// <summary>
        /// Windows DIBイメージおよび画像ファイルから新規XDW文書ファイルを作成する
        /// </summary>
        public static int XDW_CreateXdwFromImageFile(
            string imageInputFileName,        // 作成元イメージファイル名
            string documentOutputFileName,    // 出力XDW文書ファイル名
            XDW_CREATE_OPTION_EX2 createOption)   // オプション情報を示す構造体へのポインタ
        {
            // This is the XDW_CREATE_OPTION_EX2 form. The option pointer is the native call's
            // third argument, and there is no trailing IntPtr.Zero.
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFile(imageInputFileName, documentOutputFileName, alloc.Pointer);
            }
        }

        /// <summary>
        /// Windows DIBイメージおよび画像ファイルから新規XDW文書ファイルを作成する
        /// </summary>
        public static int XDW_CreateXdwFromImageFileW(
            string imageInputFileName,        // 作成元イメージファイル名
            string documentOutputFileName,    // 出力XDW文書ファイル名
            XDW_CREATE_OPTION_EX2 createOption)   // オプション情報を示す構造体へのポインタ
        {
            // This is the XDW_CREATE_OPTION_EX2 form through the W entry point.
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFileW(imageInputFileName, documentOutputFileName, alloc.Pointer);
            }
        }


        /// <summary>
        /// Windows DIBイメージおよび画像ファイルをXDW文書の指定ページに挿入する
        /// </summary>
        public static int XDW_CreateXdwFromImageFileAndInsertDocument(
            XDW_DOCUMENT_HANDLE documentHandle,                 // 入力XDW文書ハンドル
            int pageNo,                                         // 挿入するページ番号(1-)
            string imageInputFileName,       // 作成元イメージファイル名
            XDW_CREATE_OPTION createOption)  // オプション情報を示す構造体へのポインタ
        {
            // This inserts into an already open document, so the handle is converted first. The
            // image file name and the packed option follow pageNo, and the last argument is
            // IntPtr.Zero.
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFileAndInsertDocument(handle, pageNo, imageInputFileName, alloc.Pointer, IntPtr.Zero);
            }
        }
        /// <summary>
        /// Windows DIBイメージおよび画像ファイルをXDW文書の指定ページに挿入する
        /// </summary>
        public static int XDW_CreateXdwFromImageFileAndInsertDocumentW(
            XDW_DOCUMENT_HANDLE documentHandle,                 // 入力XDW文書ハンドル
            int pageNo,                                         // 挿入するページ番号(1-)
            string imageInputFileName,       // 作成元イメージファイル名
            XDW_CREATE_OPTION createOption)  // オプション情報を示す構造体へのポインタ
        {
            // Same as the Ansi insert overload above, through the W entry point.
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFileAndInsertDocumentW(handle, pageNo, imageInputFileName, alloc.Pointer, IntPtr.Zero);
            }
        }
        /// <summary>
        /// Windows DIBイメージおよび画像ファイルをXDW文書の指定ページに挿入する
        /// </summary>
        public static int XDW_CreateXdwFromImageFileAndInsertDocument(
            XDW_DOCUMENT_HANDLE documentHandle,                 // 入力XDW文書ハンドル
            int pageNo,                                         // 挿入するページ番号(1-)
            string imageInputFileName,       // 作成元イメージファイル名
            XDW_CREATE_OPTION_EX createOption)  // オプション情報を示す構造体へのポインタ
        {
            // This is the XDW_CREATE_OPTION_EX insert. It differs from the XDW_CREATE_OPTION form
            // only in the ConvAlloc constructor.
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFileAndInsertDocument(handle, pageNo, imageInputFileName, alloc.Pointer, IntPtr.Zero);
            }
        }
        /// <summary>
        /// Windows DIBイメージおよび画像ファイルをXDW文書の指定ページに挿入する
        /// </summary>
        public static int XDW_CreateXdwFromImageFileAndInsertDocumentW(
            XDW_DOCUMENT_HANDLE documentHandle,                 // 入力XDW文書ハンドル
            int pageNo,                                         // 挿入するページ番号(1-)
            string imageInputFileName,       // 作成元イメージファイル名
            XDW_CREATE_OPTION_EX createOption)  // オプション情報を示す構造体へのポインタ
        {
            // This is the XDW_CREATE_OPTION_EX insert through the W entry point.
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFileAndInsertDocumentW(handle, pageNo, imageInputFileName, alloc.Pointer, IntPtr.Zero);
            }
        }
        /// <summary>
        /// Windows DIBイメージおよび画像ファイルをXDW文書の指定ページに挿入する
        /// </summary>
        public static int XDW_CreateXdwFromImageFileAndInsertDocument(
            XDW_DOCUMENT_HANDLE documentHandle,                 // 入力XDW文書ハンドル
            int pageNo,                                         // 挿入するページ番号(1-)
            string imageInputFileName,       // 作成元イメージファイル名
            XDW_CREATE_OPTION_EX2 createOption)  // オプション情報を示す構造体へのポインタ
        {
            // This is the XDW_CREATE_OPTION_EX2 insert. The packed option is freed when the using
            // block ends, right after the native call returns.
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFileAndInsertDocument(handle, pageNo, imageInputFileName, alloc.Pointer, IntPtr.Zero);
            }
        }
        /// <summary>
        /// Windows DIBイメージおよび画像ファイルをXDW文書の指定ページに挿入する
        /// </summary>
        public static int XDW_CreateXdwFromImageFileAndInsertDocumentW(
            XDW_DOCUMENT_HANDLE documentHandle,                 // 入力XDW文書ハンドル
            int pageNo,                                         // 挿入するページ番号(1-)
            string imageInputFileName,       // 作成元イメージファイル名
            XDW_CREATE_OPTION_EX2 createOption)  // オプション情報を示す構造体へのポインタ
        {
            // This is the XDW_CREATE_OPTION_EX2 insert through the W entry point.
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(createOption))
            {
                return _XDW_CreateXdwFromImageFileAndInsertDocumentW(handle, pageNo, imageInputFileName, alloc.Pointer, IntPtr.Zero);
            }
        }

        /// <summary>
        /// 画像PDFファイルから新規XDW文書ファイルを作成する
        /// </summary>
        public static int XDW_CreateXdwFromImagePdfFile(
            string imageInputFileName,          // 作成元画像PDFファイル名
            string documentOutputFileName)      // 出力XDW文書ファイル名
        {
            // No option block and no document handle are involved. Only the two file names and
            // IntPtr.Zero go to the native call.
            return _XDW_CreateXdwFromImagePdfFile(imageInputFileName, documentOutputFileName, System.IntPtr.Zero);
        }
        #endregion

        #region OCR

        /// <summary>
        /// 指定した文書ページをOCR処理してOCRヒントをXDW文書に設定する
        /// </summary>
        public static int XDW_ApplyOcr(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            XDW_OCR_OPTION_ABSTRACT ocrOption)   // オプション
        {
            // Each test binds the option to a variable of its concrete type, so the call inside
            // picks the matching typed overload below rather than this abstract one. Passing
            // ocrOption itself would call this method again. The tests run top to bottom and the
            // first match wins, so if one option class derived from another, the derived test
            // would have to stay above its base.
            if (ocrOption is XDW_OCR_OPTION_V9 optionV9)
            {
                return XDW_ApplyOcr(documentHandle, pageNo, optionV9);
            }
            else if (ocrOption is XDW_OCR_OPTION_V7 optionV7)
            {
                return XDW_ApplyOcr(documentHandle, pageNo, optionV7);
            }
            else if (ocrOption is XDW_OCR_OPTION_V5_EX optionV5_EX)
            {
                return XDW_ApplyOcr(documentHandle, pageNo, optionV5_EX);
            }
            else if (ocrOption is XDW_OCR_OPTION_V5 optionV5)
            {
                return XDW_ApplyOcr(documentHandle, pageNo, optionV5);
            }
            else if (ocrOption is XDW_OCR_OPTION_V4 optionV4)
            {
                return XDW_ApplyOcr(documentHandle, pageNo, optionV4);
            }
            else if (ocrOption is XDW_OCR_OPTION_FRE_V7 optionFRE_V7)
            {
                return XDW_ApplyOcr(documentHandle, pageNo, optionFRE_V7);
            }
            else if (ocrOption is XDW_OCR_OPTION_FRE optionFRE)
            {
                return XDW_ApplyOcr(documentHandle, pageNo, optionFRE);
            }
            else if (ocrOption is XDW_OCR_OPTION_WRP optionWRP)
            {
                return XDW_ApplyOcr(documentHandle, pageNo, optionWRP);
            }
            // A null option, or any type not tested above, gets -1 with no native call, since an
            // is test is false for null.
            return -1;

        }
        public static int XDW_ApplyOcr(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            XDW_OCR_OPTION_V4 ocrOption)   // オプション
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(ocrOption))
            {
                // V4 passes 1 as the third argument, as do V5, V5_EX, V7 and V9. WRP passes 2, and
                // FRE and FRE_V7 pass 4, so any new option type has to be given one of these
                // values.
                return _XDW_ApplyOcr(handle, pageNo, 1, alloc.Pointer, IntPtr.Zero);
            }
        }
        public static int XDW_ApplyOcr(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            XDW_OCR_OPTION_V5 ocrOption)   // オプション
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(ocrOption))
            {
                // V5 differs from V4 only in the packed option block. The third argument and the
                // trailing IntPtr.Zero are the same.
                return _XDW_ApplyOcr(handle, pageNo, 1, alloc.Pointer, IntPtr.Zero);
            }
        }
        public static int XDW_ApplyOcr(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            XDW_OCR_OPTION_V5_EX ocrOption)   // オプション
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(ocrOption))
            {
                // V5_EX is tested before V5 in the dispatcher above, and here it takes the same
                // third argument, 1.
                return _XDW_ApplyOcr(handle, pageNo, 1, alloc.Pointer, IntPtr.Zero);
            }
        }
        public static int XDW_ApplyOcr(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            XDW_OCR_OPTION_WRP ocrOption)   // オプション
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(ocrOption))
            {
                // WRP is the only option type that passes 2 as the third argument.
                return _XDW_ApplyOcr(handle, pageNo, 2, alloc.Pointer, IntPtr.Zero);
            }
        }
        public static int XDW_ApplyOcr(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            XDW_OCR_OPTION_FRE ocrOption)   // オプション
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(ocrOption))
            {
                // FRE passes 4, the same value as FRE_V7.
                return _XDW_ApplyOcr(handle, pageNo, 4, alloc.Pointer, IntPtr.Zero);
            }
        }
        public static int XDW_ApplyOcr(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            XDW_OCR_OPTION_V7 ocrOption)    // オプション
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(ocrOption))
            {
                // V7 shares the value 1 with V4, V5, V5_EX and V9.
                return _XDW_ApplyOcr(handle, pageNo, 1, alloc.Pointer, IntPtr.Zero);
            }
        }
        public static int XDW_ApplyOcr(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            XDW_OCR_OPTION_FRE_V7 ocrOption)    // オプション
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(ocrOption))
            {
                // FRE_V7 passes 4 like FRE, and it is tested before FRE in the dispatcher.
                return _XDW_ApplyOcr(handle, pageNo, 4, alloc.Pointer, IntPtr.Zero);
            }
        }
        public static int XDW_ApplyOcr(
            XDW_DOCUMENT_HANDLE documentHandle, // 文書ハンドル
            int pageNo,                         // ページ番号
            XDW_OCR_OPTION_V9 ocrOption)    // オプション
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(ocrOption))
            {
                // V9 shares the value 1 with V4 through V7. Only the packed option block differs
                // between them.
                return _XDW_ApplyOcr(handle, pageNo, 1, alloc.Pointer, IntPtr.Zero);
            }
        }
        #endregion

        #region OCRイメージ・テキスト情報取得・登録

        //
        // 関数：XDW_GetOcrImage
        //
        // 説明：XDW形式文書からOCRを指定した画像ファイル(伝送用・共有用)を抽出する
        //
        public static int XDW_GetOcrImage(
            XDW_DOCUMENT_HANDLE documentHandle,             // 文書ハンドル
            int pageNo,                                     // ページ番号
            string imageOutputFileName,                     // 出力ファイル名
            XDW_OCRIMAGE_OPTION ocrImageOption)             // オプション
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // The OCR image option is packed and kept alive by the using block while the native
            // call writes imageOutputFileName.
            using (var alloc = new ConvAlloc(ocrImageOption))
            {
                return _XDW_GetOcrImage(handle, pageNo, imageOutputFileName, alloc.Pointer, IntPtr.Zero);
            }
        }

        //
        // 関数：XDW_GetOcrImageW
        //
        // 説明：XDW形式文書からOCRを指定した画像ファイル(伝送用・共有用)を抽出する
        //
        public static int XDW_GetOcrImageW(
            XDW_DOCUMENT_HANDLE documentHandle,            // 文書ハンドル
            int pageNo,                                    // ページ番号
            string imageOutputFileName,                    // 出力ファイル名
            XDW_OCRIMAGE_OPTION ocrImageOption)            // オプション
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            using (ConvAlloc alloc = new ConvAlloc(ocrImageOption))
            {
                // Same as XDW_GetOcrImage through the W entry point, with the result code returned
                // unchanged.
                return _XDW_GetOcrImageW(handle, pageNo, imageOutputFileName, alloc.Pointer, IntPtr.Zero);
            }
        }

        //
        // 関数：XDW_SetOcrData
        //
        // 説明：XDW文書に全文テキスト情報を登録する
        //
        public static int XDW_SetOcrData(
            XDW_DOCUMENT_HANDLE documentHandle,       // 文書ハンドル
            int pageNo,                               // ページ番号
            XDW_OCR_TEXTINFO ocrOcrTextInfo)          // OCRテキスト情報
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // The text info structure is packed whole into ConvAlloc, so the native call gets a
            // single pointer to it along with the page number.
            using (ConvAlloc alloc = new ConvAlloc(ocrOcrTextInfo))
            {
                return _XDW_SetOcrData(handle, pageNo, alloc.Pointer, IntPtr.Zero);
            }
        }
        #endregion

        #region XDW文書内の文字列検索

        //
        // 関数：XDW_FindTextInPage
        //
        // 説明：XDW文書内の各種情報(全文OCRテキスト，手書きテキスト情報など）に簡易にアクセスし，
        //       指定文字列を含む矩形座標群を検索する。
        //
        public static int XDW_FindTextInPage(
            XDW_DOCUMENT_HANDLE documentHandle,     // 文書ハンドル
            int pageNo,                             // ページ番号
            string findText,                        // 検索文字列
            ref XDW_FIND_TEXT_OPTION option,        // オプション情報
            ref XDW_FOUND_HANDLE foundHandle)       // 検索ハンドル
        {
            _XDW_DOCUMENT_HANDLE handle = conv(documentHandle);
            // option and foundHandle are converted to their native forms before the call, because
            // the native function reads and writes those forms through ref.
            _XDW_FIND_TEXT_OPTION option_ = conv(option);
            _XDW_FOUND_HANDLE foundHandle_ = conv(foundHandle);
            // findText goes as given, the two converted values are passed by ref, and the trailing
            // argument is IntPtr.Zero.
            int retvalue = _XDW_FindTextInPage(handle, pageNo, findText, ref option_, ref foundHandle_, IntPtr.Zero);
            // Results are copied back to the caller only on XDW_OK. On any other code, option and
            // foundHandle keep the values the caller passed in.
            if (retvalue == XDW_OK)
            {
                option = conv(option_);
                foundHandle = conv(foundHandle_);
            }

            return retvalue;
        }

        //
        // 関数：XDW_FindNext
        //
        // 説明：XDW文書内の各種情報(全文OCRテキスト，手書きテキスト情報など）に簡易にアクセスし，
        //       指定文字列を含む矩形座標群を検索する。
        //
        public static int XDW_FindNext(
            ref XDW_FOUND_HANDLE foundHandle)   // 検索ハンドル
        {
            // This takes the found handle written back by XDW_FindTextInPage, converts it, and
            // lets the native call update it through ref.
            _XDW_FOUND_HANDLE foundHandle_ = conv(foundHandle);
            int retvalue = _XDW_FindNext(ref foundHandle_, IntPtr.Zero);
            if (retvalue == XDW_OK)
            {
                // The updated handle replaces the caller's only on XDW_OK, so a failing call
                // leaves the caller's handle as it was before.
                foundHandle = conv(foundHandle_);
            }
            return retvalue;
        }
        #endregion

    }

}
