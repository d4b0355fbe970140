/*
 * Wraps one page of an open DocuWorks document and turns the native XDW_* page operations into
 * members that raise DocuWorksException when the native result signals failure. Each member that
 * calls the native API directly first checks the owning document through the parent page
 * collection, then passes that document's handle and the stored page number. Several members pick
 * a newer entry point when DocuWorks.CheckVersion reports a high enough version. Page information
 * and color information are read once and cached until cleared, and the signature collection is
 * built on first use. Image output either lets the library write the file or takes a Bitmap back
 * and encodes it by file extension; OCR chooses a V7 or V9 option set by version, runs on the
 * resident STA thread and then reads the page text back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using static BelvoRo.DocuWorksAPI;

namespace BelvoRo
{
    /// <summary>
    /// Native calls reach the page only through the parent collection's document handle plus
    /// mPageNo, so this object stays meaningful only while that pairing still matches the document.
    /// </summary>
    public class DocuWorksPage : DocuWorksBase
    {
        /// <summary>
        /// Route to the parent document and its handle, and the target of Remove; set to null by
        /// _Disable, after which _DocumentHandle falls back to a default handle.
        /// </summary>
        private DocuWorksPageCollection mParentPages;
        /// <summary>
        /// Page number passed to every native call; the multi-page TIFF loop runs from No + 1 up to
        /// the document's page count, so numbering starts at 1.
        /// </summary>
        private int mPageNo;

        /// <summary>
        /// Filled on the first read of Info; null means not yet read, or reset by ClearInfo or
        /// _Disable.
        /// </summary>
        private XDW_PAGE_INFO_EX mPageInfo;
        /// <summary>
        /// Same caching rule as mPageInfo, reset by ClearColorInfo or _Disable.
        /// </summary>
        private XDW_PAGE_COLOR_INFO mPageColorInfo;

        /// <summary>
        /// Bound to this page in the constructor and replaced by an instance bound to null in
        /// _Disable.
        /// </summary>
        private DocuWorksPageUserAttribute mPageUserAttributes;
        /// <summary>
        /// Bound to this page in the constructor and replaced by an instance bound to null in
        /// _Disable.
        /// </summary>
        private DocuWorksAnnotationCollection mAnnotations;

        /// <summary>
        /// Created on the first read of Signatures and dropped by ClearSignatures, so the next read
        /// builds a fresh collection.
        /// </summary>
        private DocuWorksSignatureCollection mSignatures;

        /// <summary>
        /// No native call happens here; page and color information stay null until first requested.
        /// </summary>
        public DocuWorksPage(DocuWorksPageCollection pages, int pageNo)
        {
            mParentPages = pages;
            mPageNo = pageNo;

            mPageInfo = null;
            mPageColorInfo = null;
            mPageUserAttributes =  new DocuWorksPageUserAttribute(this);
            mAnnotations =  new DocuWorksAnnotationCollection(this);
        }

        /// <summary>
        /// Hands the parent document to the base overload with stackCount raised by one, counting
        /// this wrapper as one more call level; ValidateOcr passes 1 to count itself too.
        /// </summary>
        private void ValidateDocumentHandle(int stackCount = 0)
        {
            ValidateDocumentHandle(mParentPages?.ParentDocument, stackCount + 1);
        }

        /// <summary>
        /// Returns a default-constructed handle instead of throwing when the page is detached or
        /// the collection has no document; reporting an invalid handle is left to
        /// ValidateDocumentHandle.
        /// </summary>
        private XDW_DOCUMENT_HANDLE _DocumentHandle
        {
            get { return mParentPages?.ParentDocument?.Handle ?? new XDW_DOCUMENT_HANDLE(); }
        }

        public DocuWorksPageCollection ParentPages
        {
            get { return mParentPages; }
        }

        /// <summary>
        /// The setter only changes which page later native calls target; cached Info, ColorInfo and
        /// Signatures are not reset here, so clear them when renumbering if they must describe the
        /// new page.
        /// </summary>
        public int No
        {
            get { return mPageNo; }
            set { mPageNo = value; }
        }

        /// <summary>
        /// The first read fills mPageInfo through the ref argument; later reads return the cached
        /// object without a native call, so page edits made since are not seen until ClearInfo is
        /// called.
        /// </summary>
        public XDW_PAGE_INFO_EX Info
        {
            get
            {
                ValidateDocumentHandle();

                if (mPageInfo == null)
                {
                    var ret = XDW_GetPageInformation(_DocumentHandle, mPageNo, ref mPageInfo);
                    if (ret != 0) { throw new DocuWorksException(ret, "ページ情報の取得に失敗しました。"); }
                }
                return mPageInfo;
            }
        }

        /// <summary>
        /// Cached like Info: one native read, then the stored object until ClearColorInfo resets
        /// it.
        /// </summary>
        public XDW_PAGE_COLOR_INFO ColorInfo
        {
            get
            {
                ValidateDocumentHandle();

                if (mPageColorInfo == null)
                {
                    var ret = XDW_GetPageColorInformation(_DocumentHandle, mPageNo, ref mPageColorInfo);
                    if (ret != 0) { throw new DocuWorksException(ret, "ページ色情報の取得に失敗しました。"); }
                }
                return mPageColorInfo;
            }
        }

        public DocuWorksPageUserAttribute UserAttributes
        {
            get { return mPageUserAttributes; }
        }

        public DocuWorksAnnotationCollection Annotations
        {
            get { return mAnnotations; }
        }

        /// <summary>
        /// The document handle is checked on every read, even when the collection is already
        /// cached.
        /// </summary>
        public DocuWorksSignatureCollection Signatures
        {
            get
            {
                ValidateDocumentHandle();

                if (mSignatures == null) { mSignatures = new DocuWorksSignatureCollection(this); }
                return mSignatures;
            }
        }

        public void ClearInfo()
        {
            mPageInfo = null;
        }

        public void ClearColorInfo()
        {
            mPageColorInfo = null;
        }

        public void ClearSignatures()
        {
            mSignatures = null;
        }

        /// <summary>
        /// Delegates to the parent collection by page number and does nothing when the page is
        /// detached; what becomes of this object afterwards is up to the collection.
        /// </summary>
        public void Remove()
        {
            mParentPages?.Remove(mPageNo);
        }

        /// <summary>
        /// Cuts the link to the document: ValidateDocumentHandle then receives a null document and
        /// Remove becomes a no-op. User attributes and annotations are replaced with objects bound
        /// to null rather than set to null, so those properties keep returning non-null values.
        /// </summary>
        public void _Disable()
        {
            mParentPages = null;
            mPageNo = 0;
            mPageInfo = null;
            mPageColorInfo = null;
            mPageUserAttributes = new DocuWorksPageUserAttribute(null);
            mAnnotations = new DocuWorksAnnotationCollection(null);
        }

        /// <summary>
        /// The untyped level is converted by PropertyReduceNoise before the call; the error message
        /// shows the argument as the caller passed it, not the converted value.
        /// </summary>
        public void ReduceNoise(object level)
        {
            ValidateDocumentHandle();

            var valLevel = new PropertyReduceNoise(level);

            var ret = XDW_ReducePageNoise(_DocumentHandle, mPageNo, valLevel.Value);
            if (ret != 0) { throw new DocuWorksException(ret, string.Format("ページのノイズ除去に失敗しました。指定された値 [{0}]", level)); }
        }

        /// <summary>
        /// The untyped degree is converted by PropertyRotation; the error message shows the raw
        /// argument.
        /// </summary>
        public void Rotate(object degree)
        {
            ValidateDocumentHandle();

            var valDegree = new PropertyRotation(degree);

            var ret = XDW_RotatePage(_DocumentHandle, mPageNo, valDegree.Value);
            if (ret != 0) { throw new DocuWorksException(ret, string.Format("ページの回転に失敗しました。指定された値 [{0}]", degree)); }
        }

        /// <summary>
        /// Auto-rotation is marshalled onto the resident STA thread through Invoke, which hands the
        /// native result back here; it fails up front when DocuWorks.InitializeStaThread has not
        /// created that thread.
        /// </summary>
        public void RotateAuto()
        {
            ValidateDocumentHandle();

            if (DocuWorks.ResidentStaThread == null) { throw new DocuWorksException("ページ自動正立を実行するスレッドが存在しません。プロセス起動の際に DocuWorks.InitializeStaThread() が実行されている必要があります。"); }

            var ret = DocuWorks.ResidentStaThread.Invoke(() =>
            {
                return XDW_RotatePageAuto(_DocumentHandle, mPageNo);
            });
            if (ret != 0) { throw new DocuWorksException(ret, "ページの自動正立に失敗しました。"); }
        }

        /// <summary>
        /// ValidateFileForWrite checks the output path before anything is written; with version 8
        /// or later the W entry point is used, otherwise the older one, and the library writes the
        /// file itself.
        /// </summary>
        public void ToDocumentFile(string documentOutputFileName)
        {
            ValidateDocumentHandle();
            ValidateFileForWrite(documentOutputFileName, "ドキュメント");

            var ret = DocuWorks.CheckVersion(8) ?
                      XDW_GetPageW(_DocumentHandle, mPageNo, documentOutputFileName) :
                      XDW_GetPage(_DocumentHandle, mPageNo, documentOutputFileName);
            if (ret != 0) { throw new DocuWorksException(ret, "ページのコピーに失敗しました。指定された値 [" + documentOutputFileName + "]"); }
        }

        public void ToImageFile(string imageOutputFileName)
        {
            ValidateDocumentHandle();
            ValidateFileForWrite(imageOutputFileName, "ページイメージ");

            var ret = DocuWorks.CheckVersion(8) ?
                      XDW_GetPageImageW(_DocumentHandle, mPageNo, imageOutputFileName) :
                      XDW_GetPageImage(_DocumentHandle, mPageNo, imageOutputFileName);
            if (ret != 0) { throw new DocuWorksException(ret, "ページイメージの取得に失敗しました。指定された値 [" + imageOutputFileName + "]"); }
        }

        /// <summary>
        /// Passes null as the output path and reads the return value as an XDW_IMAGE_TYPE instead
        /// of a 0-for-success code; only GIF, TIFF and JPEG count as success, and any other value
        /// is thrown with its raw number.
        /// </summary>
        public XDW_IMAGE_TYPE ToCompressedImageFile()
        {
            ValidateDocumentHandle();

            var ret = DocuWorks.CheckVersion(8) ?
                      XDW_GetCompressedPageImageW(_DocumentHandle, mPageNo, null) :
                      XDW_GetCompressedPageImage(_DocumentHandle, mPageNo, null);

            var imageType = (XDW_IMAGE_TYPE)ret;

            switch (imageType)
            {
                case XDW_IMAGE_TYPE.GIF:
                case XDW_IMAGE_TYPE.TIFF:
                case XDW_IMAGE_TYPE.JPEG:
                    break;

                default:
                    throw new DocuWorksException(ret, "圧縮ページイメージの取得に失敗しました。");
            }

            return imageType;
        }

        /// <summary>
        /// Same result check as the parameterless overload, but with an output path; the image type
        /// is checked and then discarded.
        /// </summary>
        public void ToCompressedImageFile(string imageOutputFileName)
        {
            ValidateDocumentHandle();
            ValidateFileForWrite(imageOutputFileName, "圧縮ページイメージ");

            var ret = DocuWorks.CheckVersion(8) ?
                      XDW_GetCompressedPageImageW(_DocumentHandle, mPageNo, imageOutputFileName) :
                      XDW_GetCompressedPageImage(_DocumentHandle, mPageNo, imageOutputFileName);

            var imageType = (XDW_IMAGE_TYPE)ret;

            switch (imageType)
            {
                case XDW_IMAGE_TYPE.GIF:
                case XDW_IMAGE_TYPE.TIFF:
                case XDW_IMAGE_TYPE.JPEG:
                    break;

                default:
                    throw new DocuWorksException(ret, "圧縮ページイメージの取得に失敗しました。指定された値 [" + imageOutputFileName + "]");
            }
        }

        /// <summary>
        /// Unlike the other writers this refuses a path that already exists; the thumbnail comes
        /// back as a Bitmap and is encoded in .NET according to the file extension.
        /// </summary>
        public void ToThumbnailImageFile(string thumbnailImageOutputFileName)
        {
            ValidateDocumentHandle();
            ValidateFileForWrite(thumbnailImageOutputFileName, "ページサムネイル");

            if (System.IO.File.Exists(thumbnailImageOutputFileName)) { throw new DocuWorksException("ページサムネイルファイルが存在します。指定された値 [" + thumbnailImageOutputFileName + "]"); }

            int ret = 0;
            Bitmap wkGetThumbnail;

            ret = XDW_GetThumbnailImageHandle(_DocumentHandle, mPageNo, out wkGetThumbnail);
            if (ret != 0) { throw new DocuWorksException(ret, "ページサムネイルの取得に失敗しました。指定された値 [" + thumbnailImageOutputFileName + "]"); }

            try
            {
                // The using block disposes the thumbnail on every exit from the try, including an
                // encoder failure.
                using (wkGetThumbnail)
                {
                    // The extension is compared in lower case, so "page.TIF" yields ".tif" and is
                    // written as TIFF; an unknown or missing extension falls to PNG, so "page.dat"
                    // receives PNG content under its .dat name.
                    var wkFileExtensionLow = System.IO.Path.GetExtension(thumbnailImageOutputFileName).ToLower();
                    switch (wkFileExtensionLow)
                    {
                        case ".tif":
                        case ".tiff":
                            using (var p1 = new EncoderParameters(1))
                            {
                                p1.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, DEFAULT_TIFF_COMPRESS);
                                wkGetThumbnail.Save(thumbnailImageOutputFileName, DocuWorksLib.GetImageCodecInfo(ImageFormat.Tiff), p1);
                            }
                            break;

                        case ".jpg":
                        case ".jpeg":
                            using (var p1 = new EncoderParameters(1))
                            {
                                p1.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, DEFAULT_JPEG_QUALITY);
                                wkGetThumbnail.Save(thumbnailImageOutputFileName, DocuWorksLib.GetImageCodecInfo(ImageFormat.Jpeg), p1);
                            }
                            break;

                        case ".bmp":
                            wkGetThumbnail.Save(thumbnailImageOutputFileName, ImageFormat.Bmp);
                            break;

                        case ".png":
                            wkGetThumbnail.Save(thumbnailImageOutputFileName, ImageFormat.Png);
                            break;

                        case ".gif":
                            wkGetThumbnail.Save(thumbnailImageOutputFileName, ImageFormat.Gif);
                            break;

                        default:
                            wkGetThumbnail.Save(thumbnailImageOutputFileName, ImageFormat.Png);
                            break;
                    }
                }
            }
            catch (Exception ex1)
            {
                // Any failure while encoding or saving is rewrapped here; ret is still 0 from the
                // successful fetch, so the error number does not identify the cause, and the
                // caught exception is not attached.
                throw new DocuWorksException(ret, "ページサムネイルの出力に失敗しました。指定された値 [" + thumbnailImageOutputFileName + "]");
            }
        }

        /// <summary>
        /// The returned Bitmap belongs to the caller, who must dispose it.
        /// </summary>
        public Bitmap ToThumbnailBitmap()
        {
            ValidateDocumentHandle();

            int ret = 0;
            Bitmap wkGetThumbnail;

            ret = XDW_GetThumbnailImageHandle(_DocumentHandle, mPageNo, out wkGetThumbnail);
            if (ret != 0) { throw new DocuWorksException(ret, "ページサムネイルの取得に失敗しました。"); }

            return wkGetThumbnail;
        }

        /// <summary>
        /// The four typed overloads differ only in the detail structure, which selects the matching
        /// native overload; the library writes the file itself and no .NET encoding takes place.
        /// </summary>
        public void ConvertToImageFile(string imageOutputFileName, XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_DIB imageOptionDetail)
        { 
            ValidateDocumentHandle();
            ValidateFileForWrite(imageOutputFileName, "ページイメージ");

            var ret = DocuWorks.CheckVersion(8) ?
                      XDW_ConvertPageToImageFileW(_DocumentHandle, mPageNo, imageOutputFileName, imageOption, imageOptionDetail) :
                      XDW_ConvertPageToImageFile(_DocumentHandle, mPageNo, imageOutputFileName, imageOption, imageOptionDetail);
            if (ret != 0) { throw new DocuWorksException(ret, "ページからイメージへの変換に失敗しました。指定された値 [" + imageOutputFileName + "]"); }
        }

        public void ConvertToImageFile(string imageOutputFileName, XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_TIFF imageOptionDetail)
        { 
            ValidateDocumentHandle();
            ValidateFileForWrite(imageOutputFileName, "ページイメージ");

            var ret = DocuWorks.CheckVersion(8) ?
                      XDW_ConvertPageToImageFileW(_DocumentHandle, mPageNo, imageOutputFileName, imageOption, imageOptionDetail) :
                      XDW_ConvertPageToImageFile(_DocumentHandle, mPageNo, imageOutputFileName, imageOption, imageOptionDetail);
            if (ret != 0) { throw new DocuWorksException(ret, "ページからイメージへの変換に失敗しました。指定された値 [" + imageOutputFileName + "]"); }
        }

        public void ConvertToImageFile(string imageOutputFileName, XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_JPEG imageOptionDetail)
        { 
            ValidateDocumentHandle();
            ValidateFileForWrite(imageOutputFileName, "ページイメージ");

            var ret = DocuWorks.CheckVersion(8) ?
                      XDW_ConvertPageToImageFileW(_DocumentHandle, mPageNo, imageOutputFileName, imageOption, imageOptionDetail) :
                      XDW_ConvertPageToImageFile(_DocumentHandle, mPageNo, imageOutputFileName, imageOption, imageOptionDetail);
            if (ret != 0) { throw new DocuWorksException(ret, "ページからイメージへの変換に失敗しました。指定された値 [" + imageOutputFileName + "]"); }
        }

        public void ConvertToImageFile(string imageOutputFileName, XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_PDF imageOptionDetail)
        { 
            ValidateDocumentHandle();
            ValidateFileForWrite(imageOutputFileName, "ページイメージ");

            var ret = DocuWorks.CheckVersion(8) ?
                      XDW_ConvertPageToImageFileW(_DocumentHandle, mPageNo, imageOutputFileName, imageOption, imageOptionDetail) :
                      XDW_ConvertPageToImageFile(_DocumentHandle, mPageNo, imageOutputFileName, imageOption, imageOptionDetail);
            if (ret != 0) { throw new DocuWorksException(ret, "ページからイメージへの変換に失敗しました。指定された値 [" + imageOutputFileName + "]"); }
        }

        /// <summary>
        /// Renders the page to a Bitmap and encodes it in .NET; numericOption means the last page
        /// to include for a TIFF path, the quality for a JPEG path, and is ignored for other
        /// extensions.
        /// </summary>
        public void ConvertToImageFile(string imageOutputFileName, XDW_IMAGE_OPTION imageOption, int numericOption = 0)
        {
            ValidateDocumentHandle();
            ValidateFileForWrite(imageOutputFileName, "ページイメージ");

            int ret = 0;
            Bitmap wkGetImage;

            ret = XDW_ConvertPageToImageHandle(_DocumentHandle, mPageNo, imageOption, out wkGetImage);
            if (ret != 0) { throw new DocuWorksException(ret, "ページイメージの取得に失敗しました。指定された値 [" + imageOutputFileName + "]"); }

            try
            {
                using (wkGetImage)
                {
                    var wkFileExtensionLow = System.IO.Path.GetExtension(imageOutputFileName).ToLower();
                    switch (wkFileExtensionLow)
                    {
                        case ".tif":
                        case ".tiff":
                            // The page count is read through ParentPages.ParentDocument directly,
                            // relying on the handle check at the top of the method.
                            var wkPageCount = ParentPages.ParentDocument.Info.Pages.Value;
                            // A multi-frame file is made only when numericOption is positive, lies
                            // beyond this page, and this page is not the last; for example No 2,
                            // numericOption 5 and 4 pages pass, while No 4 of 4 falls to the
                            // single-frame branch.
                            if (0 < numericOption && No < numericOption && No < wkPageCount)
                            {
                                // Frames are added through this clone, and every SaveAdd call must
                                // go to the same Image instance that made the first Save, so
                                // gdiImage is kept alive until the flush below.
                                using (var gdiImage = (Bitmap)wkGetImage.Clone())
                                {
                                    var wkOutputFrame = 0;

                                    using (var p1 = new EncoderParameters(2))
                                    {
                                        // The MultiFrame save flag starts a multi-frame file
                                        // holding the current page as its first frame.
                                        p1.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)System.Drawing.Imaging.EncoderValue.MultiFrame);
                                        p1.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, DEFAULT_TIFF_COMPRESS);
                                        gdiImage.Save(imageOutputFileName, DocuWorksLib.GetImageCodecInfo(ImageFormat.Tiff), p1);
                                    }
                                    if (DocuWorks.Debug) { DocuWorks.ElapsedDebugWriteLine("Output Frame index {0} マルチフレーム 先頭フレーム出力 [{1}]", ++wkOutputFrame, imageOutputFileName); }
                                    
                                    // The loop stops at whichever comes first, the page count or
                                    // numericOption; with No 2, numericOption 5 and 4 pages it
                                    // adds pages 3 and 4, giving three frames in all.
                                    for (int wkNo = No + 1; wkNo <= wkPageCount && wkNo <= numericOption; wkNo++)
                                    {
                                        Bitmap additionImage;
                                        // A failure here is thrown inside the try, caught below
                                        // and rewrapped with this nonzero ret.
                                        ret = XDW_ConvertPageToImageHandle(_DocumentHandle, wkNo, imageOption, out additionImage);
                                        if (ret != 0) { throw new DocuWorksException(ret, "ページイメージの取得に失敗しました。指定された値 [" + imageOutputFileName + "]"); }

                                        using (additionImage)
                                        {
                                            using (var p3 = new EncoderParameters(2))
                                            {
                                                // FrameDimensionPage appends the added image as the
                                                // next page of the open file.
                                                p3.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)System.Drawing.Imaging.EncoderValue.FrameDimensionPage);
                                                p3.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, DEFAULT_TIFF_COMPRESS);
                                                gdiImage.SaveAdd(additionImage, p3);
                                            }
                                        }

                                        if (DocuWorks.Debug) { DocuWorks.ElapsedDebugWriteLine("Output Frame index {0} マルチフレーム 2フレーム以降出力", ++wkOutputFrame); }
                                    }

                                    using (var p4 = new EncoderParameters(1))
                                    {
                                        // The Flush flag closes the multi-frame file; the frames
                                        // are only complete on disk after this call.
                                        p4.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)System.Drawing.Imaging.EncoderValue.Flush);
                                        gdiImage.SaveAdd(p4);
                                    }

                                    if (DocuWorks.Debug) { DocuWorks.ElapsedDebugWriteLine("マルチフレーム フラッシュ出力"); }
                                }
                            } else
                            {
                                // Single-frame TIFF, used whenever the multi-page condition above
                                // is not met.
                                using (var p1 = new EncoderParameters(1))
                                {
                                    p1.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, DEFAULT_TIFF_COMPRESS);
                                    wkGetImage.Save(imageOutputFileName, DocuWorksLib.GetImageCodecInfo(ImageFormat.Tiff), p1);
                                }
                            }
                            break;

                        case ".jpg":
                        case ".jpeg":
                            // Quality trace: numericOption 0 or below keeps DEFAULT_JPEG_QUALITY,
                            // 75 gives 75, and 150 is first taken as 150 and then capped at 100.
                            long wkQuality = DEFAULT_JPEG_QUALITY;
                            if (0 < numericOption) { wkQuality = numericOption; }
                            if (100 < numericOption) { wkQuality = 100; }
                            using (var p2 = new EncoderParameters(1))
                            {
                                p2.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, wkQuality);
                                wkGetImage.Save(imageOutputFileName, DocuWorksLib.GetImageCodecInfo(ImageFormat.Jpeg), p2);
                            }
                            break;

                        case ".bmp":
                            wkGetImage.Save(imageOutputFileName, ImageFormat.Bmp);
                            break;

                        case ".png":
                            wkGetImage.Save(imageOutputFileName, ImageFormat.Png);
                            break;

                        case ".gif":
                            wkGetImage.Save(imageOutputFileName, ImageFormat.Gif);
                            break;

                        default:
                            wkGetImage.Save(imageOutputFileName, ImageFormat.Png);
                            break;
                    }
                }
            }
            catch (Exception ex1)
            {
                throw new DocuWorksException(ret, "ページイメージの出力に失敗しました。指定された値 [" + imageOutputFileName + "]");
            }
        }

        /// <summary>
        /// Same conversion as the file overload but returns the Bitmap, which the caller must
        /// dispose.
        /// </summary>
        public Bitmap ConvertToBitmap(XDW_IMAGE_OPTION imageOption)
        {
            ValidateDocumentHandle();

            int ret = 0;
            Bitmap wkGetImage;

            ret = XDW_ConvertPageToImageHandle(_DocumentHandle, mPageNo, imageOption, out wkGetImage);
            if (ret != 0) { throw new DocuWorksException(ret, "ページイメージの取得に失敗しました。"); }

            return wkGetImage;
        }

        /// <summary>
        /// The same native conversion bound to a DocuWorksLib.SafeGlobalAlloc out value; the
        /// returned object is the caller's to dispose.
        /// </summary>
        public DocuWorksLib.SafeGlobalAlloc ConvertToImageHandle(XDW_IMAGE_OPTION imageOption)
        {
            ValidateDocumentHandle();

            int ret = 0;
            DocuWorksLib.SafeGlobalAlloc wkGetImage;

            ret = XDW_ConvertPageToImageHandle(_DocumentHandle, mPageNo, imageOption, out wkGetImage);
            if (ret != 0) { throw new DocuWorksException(ret, "ページイメージの取得に失敗しました。"); }

            return wkGetImage;
        }

        /// <summary>
        /// Only pages of type FROMIMAGE or FROMAPPL are queried; any other type returns an empty
        /// string with no text call, though reading Info may cost one native information fetch.
        /// </summary>
        public string Text
        {
            get
            {
                ValidateDocumentHandle();

                string wkValue;

                var pt = Info.PageType.Value;
                if (pt != XDW_PGT.FROMIMAGE && pt != XDW_PGT.FROMAPPL)
                {
                    return string.Empty;
                }

                // This switch uses version 7 as its threshold, unlike the file writers, which use
                // 8.
                var ret = DocuWorks.CheckVersion(7) ?
                          XDW_GetPageTextToMemoryW(_DocumentHandle, mPageNo, out wkValue) :
                          XDW_GetPageTextToMemory(_DocumentHandle, mPageNo, out wkValue);
                if (ret != 0) { throw new DocuWorksException(ret, "ページテキストの取得に失敗しました。"); }

                return wkValue;
            }
        }

        /// <summary>
        /// Passing null to XDW_SetOcrData empties the page text; the OCR methods call this before
        /// recognizing the page.
        /// </summary>
        public void ClearText()
        {
            ValidateDocumentHandle();

            var ret = XDW_SetOcrData(_DocumentHandle, mPageNo, null);
            if (ret != 0) { throw new DocuWorksException(ret, "ページテキストの初期化に失敗しました。"); }
        }

        /// <summary>
        /// The library writes the text file itself; ValidateFileForWrite checks the path first.
        /// </summary>
        public void TextToFile(string pageTextOutputFileName)
        {
            ValidateDocumentHandle();
            ValidateFileForWrite(pageTextOutputFileName, "ページテキスト");

            var ret = XDW_GetPageText(_DocumentHandle, mPageNo, pageTextOutputFileName);
            if (ret != 0) { throw new DocuWorksException(ret, "ページテキストの取得に失敗しました。指定された値 [" + pageTextOutputFileName + "]"); }
        }

        /// <summary>
        /// Returns one inner array per match, each holding that match's rectangles in the order
        /// they were read; the outer array is empty when nothing is found.
        /// </summary>
        public XDW_FOUND_RECT[][] FindText(string findText, object ignoreCase = null, object ignoreWidth = null, object ignoreHiraKata = null, object padding = null)
        {
            ValidateDocumentHandle();

            // パラメータチェック

            var wkFoundHandle = new XDW_FOUND_HANDLE();

            // Ignore flags are OR-ed into this option one by one, so any combination of the three
            // toggles can be set.
            var wkFindOption = new XDW_FIND_TEXT_OPTION();

            var valIgnoreCase = new PropertyToggle(ignoreCase);
            var valIgnoreWidth = new PropertyToggle(ignoreWidth);
            var valIgnoreHiraKata = new PropertyToggle(ignoreHiraKata);

            // Padding comes from PropertyInt, which also receives 2, and is applied below only to
            // HIT rectangles and only when positive.
            var valPadding = new PropertyInt(padding, 2);

            if (valIgnoreCase.Value == XDW_TOGGLE.ON) { wkFindOption.IgnoreMode.Value |= XDW_IGNORE.CASE; }
            if (valIgnoreWidth.Value == XDW_TOGGLE.ON) { wkFindOption.IgnoreMode.Value |= XDW_IGNORE.WIDTH; }
            if (valIgnoreHiraKata.Value == XDW_TOGGLE.ON) { wkFindOption.IgnoreMode.Value |= XDW_IGNORE.HIRAKATA; }

            // The search fills wkFoundHandle; a nonzero handle marks a current match, and zero
            // means none was found.
            var ret = XDW_FindTextInPage(_DocumentHandle, mPageNo, findText, ref wkFindOption, ref wkFoundHandle);
            if (ret != 0) { throw new DocuWorksException(ret, "テキスト検索に失敗しました。"); }

            var results = new List<XDW_FOUND_RECT[]>();
            while (wkFoundHandle.ToInt32() != 0)
            {
                // A negative value is an error code; otherwise it is the number of rectangles in
                // the current match.
                ret = XDW_GetNumberOfRectsInFoundObject(wkFoundHandle);
                if (ret < 0) { throw new DocuWorksException(ret, "テキスト検索の矩形情報数取得に失敗しました。"); }
                var cntRects = ret;

                var wkOutRect = new XDW_RECT();
                var wkOutStatus = XDW_FOUND_RECT_STATUS.HIT;
                var wkRect = new List<XDW_FOUND_RECT>();

                // Rectangles in a found object are indexed from 1 through cntRects inclusive.
                for (int j = 1; j <= cntRects; j++)
                {
                    ret = XDW_GetRectInFoundObject(wkFoundHandle, j, ref wkOutRect, ref wkOutStatus);
                    if (ret != 0) { throw new DocuWorksException(ret, "テキスト検索の矩形情報取得に失敗しました。"); }

                    if (wkOutStatus == XDW_FOUND_RECT_STATUS.HIT)
                    {
                        // With padding 2, Left 100 becomes 98 and Top 50 becomes 48, while Right
                        // 200 becomes 204 and Bottom 80 becomes 84.
                        if (0 < valPadding.Value)
                        {
                            wkOutRect.Left.Value -= valPadding.Value;
                            wkOutRect.Top.Value -= valPadding.Value;
                            wkOutRect.Right.Value += valPadding.Value * 2;
                            wkOutRect.Bottom.Value += valPadding.Value * 2;
                        }
                    }

                    // Rectangles whose status is not HIT are still kept, unpadded, together with
                    // their status.
                    wkRect.Add(new XDW_FOUND_RECT(wkOutRect, wkOutStatus));
                }

                results.Add(wkRect.ToArray());

                // FindNext advances the handle to the next match and sets it to zero after the
                // last, which ends the loop.
                ret = XDW_FindNext(ref wkFoundHandle);
                if (ret != 0) { throw new DocuWorksException(ret, "次のテキスト検索に失敗しました。"); }
            }

            return results.ToArray();
        }

        /// <summary>
        /// Collapses each match into one bounding rectangle; it makes no native call, so it needs
        /// no open document.
        /// </summary>
        public XDW_FOUND_RECT[] MergeFindTextResults(XDW_FOUND_RECT[][] findTextResults)
        {
            // wkMultiple is 100, so Left and Top start at 240000 and Right and Bottom at -240000;
            // the first rectangle replaces all four as long as its coordinates lie within that
            // range.
            var wkMultiple = (int)Math.Pow(10.0, 2.0);
            var results = new List<XDW_FOUND_RECT>();

            foreach (var rowResult in findTextResults)
            {
                var wkOutRect = new XDW_RECT();
                var wkOutStatus = XDW_FOUND_RECT_STATUS.HIT;

                wkOutRect.Left.Value = 2400 * wkMultiple;
                wkOutRect.Top.Value = 2400 * wkMultiple;
                wkOutRect.Right.Value = -2400 * wkMultiple;
                wkOutRect.Bottom.Value = -2400 * wkMultiple;

                foreach (var colResult in rowResult)
                {
                    if (colResult.Left.Value < wkOutRect.Left.Value)
                    {
                        wkOutRect.Left.Value = colResult.Left.Value;
                    }

                    if (colResult.Top.Value < wkOutRect.Top.Value)
                    {
                        wkOutRect.Top.Value = colResult.Top.Value;
                    }

                    // Right and Bottom are rebuilt from Left plus Width and Top plus Height;
                    // rectangles (10,20,w30,h5) and (50,18,w10,h8) merge to Left 10, Top 18, Right
                    // 60 and Bottom 26.
                    var right = colResult.Left.Value + colResult.Width.Value;
                    if (wkOutRect.Right.Value < right)
                    {
                        wkOutRect.Right.Value = right;
                    }

                    var bottom = colResult.Top.Value + colResult.Height.Value;
                    if (wkOutRect.Bottom.Value < bottom)
                    {
                        wkOutRect.Bottom.Value = bottom;
                    }

                    // The status stays HIT until the first rectangle whose status is not HIT, and
                    // that status then holds for the rest of the row.
                    if (wkOutStatus == XDW_FOUND_RECT_STATUS.HIT)
                    {
                        wkOutStatus = colResult.Status.Value;
                    }
                }

                // An empty row keeps the starting values, so its rectangle has Left 240000 and
                // Right -240000.
                results.Add(new XDW_FOUND_RECT(wkOutRect, wkOutStatus));
            }

            return results.ToArray();
        }

        //  -----------------------------------------------------------
        //     OCR 機能
        //  -----------------------------------------------------------

        public string ApplyOcr(
            object noiseReduction = null,        // ノイズ除去の指定                         -3 から 3 の数値。なし (ESS_OCR_V7NOISEREDUCTION_NONE) の場合は通常と判断。
                                                 //                                          ※ バージョン 8.0 以降は無視されます。
            
            object language = null,              // 想定言語の指定                           ESS_OCR_MAINLANGUAGE_ENGLISH / ESS_OCR_MAINLANGUAGE_JAPANESE / ESS_OCR_MAINLANGUAGE_ORIGINAL のいずれかを指定。
                                                 //                                          ※ 旧 XDW_SetOcrOption で設定可能であった ESS_OCR_MULTILINGUAL は指定不可となりました。
                                                 //                                             もし、 ESS_OCR_MULTILINGUAL を指定した場合、ESS_OCR_MAINLANGUAGE_JAPANESE と解釈して処理を進めますが、正しい OCR 結果は得られません。
                                                 //                                          ※ バージョン 9.0 では、MultipleLanguages で複数言語検出を可とする機能が追加されました。
                                                 //                                             バージョン 9.0 以降では、ESS_OCR_MULTILINGUAL と MultipleLanguages の両方が設定された状態の場合、A.MultipleLanguages が優先されます。

            object multipleLanguagesV9 = null,   // 使用言語数の指定                         ESS_OCR_V9LANGUAGE_1ST / ESS_OCR_V9LANGUAGE_MULTIPLE のいずれかを指定
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object insertSpaceCharacter = null,  // 空白補完機能のオン・オフ                 ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object form = null,                  // 業務帳票化機能のオン・オフ               ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定

            object column = null,                // 段組機能のオン・オフ                     ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
                                                 //                                          ※ 業務帳票化機能 (form) を指定しない場合は無視されます。

            object displayProcess = null,        // 処理中画面のオン・オフ

            object autoDeskew = null,            // 画像自動傾き補正機能のオン・オフ        ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定       

            object areaRects = null,             // OCR処理対象エリアの指定機能のオン・オフ [I] OCR対象エリアを示す矩形を格納するバッファへのポインタ。
                                                 //                                          矩形の個数分のバッファを用意して、それへのポインタを指定する。矩形個数が 0 の場合、バッファは不要。
                                                 //                                          ※ 矩形個数を多めに指定しても問題はない。無効な矩形は処理対象から削除される。
                                                 //                                          矩形個数が 0 の場合は対象外

            object priority = null,              // 認識処理優先度の指定                     -1 / 0 / 1 / N を実数で指定
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object priorityV9 = null,            // 認識処理優先度の指定                     ESS_OCR_V9PRIORITY_SPEED / ESS_OCR_V9PRIORITY_NORMAL / ESS_OCR_V9PRIORITY_ACCURACY / ESS_OCR_V9PRIORITY_FREQUENCY のいずれかを指定
                                                 //                                          ※ バージョン 7.0 以降は無視されます。

            object engineLevel = null,           // OCRエンジンの認識精度の指定              ESS_OCR_V7LEVEL_STANDARD / ESS_OCR_V7LEVEL_ACCURATE / ESS_OCR_V7LEVEL_SPECIAL / ESS_OCR_V7LEVEL_EMPHATIC / ESS_OCR_V7LEVEL_REFLECT_MIXED_CHARACTER_RATE / 実数値
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object languageMixedRate = null,     // 構造化機能のオン・オフ                   ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object halfSizeChar = null           // 半角英数記号文字認識機能のオン・オフ     ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
        )
        {
            // Below version 9 the V7 path receives language, priority and languageMixedRate; from
            // version 9 the V9 path receives multipleLanguagesV9 and priorityV9 instead, and the
            // other three arguments are dropped.
            if (!DocuWorks.CheckVersion(9))
            {
                return ApplyOcrV7(noiseReduction, language, insertSpaceCharacter, form, column, displayProcess, autoDeskew, areaRects, priority, engineLevel, languageMixedRate, halfSizeChar);
            }
            else
            {
                return ApplyOcrV9(noiseReduction, multipleLanguagesV9, insertSpaceCharacter, form, column, displayProcess, autoDeskew, areaRects, priorityV9, engineLevel, halfSizeChar);
            }
        }

        /// <summary>
        /// The checks run in order: document handle, version 7 or later, OCR license, resident STA
        /// thread, then page type; only image pages pass the last check.
        /// </summary>
        private void ValidateOcr()
        {
            ValidateDocumentHandle(1);

            if (!DocuWorks.CheckVersion(7)) { throw new DocuWorksException(new DocuWorksException.StackInfo(1), "OCR処理は、DocuWorks 7以降で動作します。(インストールされているバージョン [" + DocuWorks.Version() + "])"); }
            if (!DocuWorks.IsEnabledForOcr) { throw new DocuWorksException(new DocuWorksException.StackInfo(1), "OCRライセンスが無効の為、OCR機能は使用できません。OCRライセンスを有効にしてください。"); }
            if (DocuWorks.ResidentStaThread == null) { throw new DocuWorksException(new DocuWorksException.StackInfo(1), "OCR処理を実行するスレッドが存在しません。プロセス起動の際に DocuWorks.InitializeResidentStaThread() が実行されている必要があります。"); }
            // Info is read last, so a native information fetch happens only after the cheaper
            // checks have passed.
            if (Info.PageType.Value != XDW_PGT.FROMIMAGE) { throw new DocuWorksException(new DocuWorksException.StackInfo(1), "OCR処理は、ページタイプがイメージのページのみ可能です。"); }
        }

        /// <summary>
        /// Can also be called directly on any version from 7 upward, since only ValidateOcr guards
        /// it; the raw arguments go into an XDW_OCR_OPTION_V7 and the recognized text is returned.
        /// </summary>
        public string ApplyOcrV7(
            object noiseReduction = null,        // ノイズ除去の指定                         -3 から 3 の数値。なし (ESS_OCR_V7NOISEREDUCTION_NONE) の場合は通常と判断。
                                                 //                                          ※ バージョン 8.0 以降は無視されます。
            
            object language = null,              // 想定言語の指定                           ESS_OCR_MAINLANGUAGE_ENGLISH / ESS_OCR_MAINLANGUAGE_JAPANESE / ESS_OCR_MAINLANGUAGE_ORIGINAL のいずれかを指定。
                                                 //                                          ※ 旧 XDW_SetOcrOption で設定可能であった ESS_OCR_MULTILINGUAL は指定不可となりました。
                                                 //                                             もし、 ESS_OCR_MULTILINGUAL を指定した場合、ESS_OCR_MAINLANGUAGE_JAPANESE と解釈して処理を進めますが、正しい OCR 結果は得られません。
                                                 //                                          ※ バージョン 9.0 では、MultipleLanguages で複数言語検出を可とする機能が追加されました。
                                                 //                                             バージョン 9.0 以降では、ESS_OCR_MULTILINGUAL と MultipleLanguages の両方が設定された状態の場合、A.MultipleLanguages が優先されます。

            object insertSpaceCharacter = null,  // 空白補完機能のオン・オフ                 ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object form = null,                  // 業務帳票化機能のオン・オフ               ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定

            object column = null,                // 段組機能のオン・オフ                     ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
                                                 //                                          ※ 業務帳票化機能 (form) を指定しない場合は無視されます。

            object displayProcess = null,        // 処理中画面のオン・オフ

            object autoDeskew = null,            // 画像自動傾き補正機能のオン・オフ        ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定       

            object areaRects = null,             // OCR処理対象エリアの指定機能のオン・オフ [I] OCR対象エリアを示す矩形を格納するバッファへのポインタ。
                                                 //                                          矩形の個数分のバッファを用意して、それへのポインタを指定する。矩形個数が 0 の場合、バッファは不要。
                                                 //                                          ※ 矩形個数を多めに指定しても問題はない。無効な矩形は処理対象から削除される。
                                                 //                                          矩形個数が 0 の場合は対象外

            object priority = null,              // 認識処理優先度の指定                     -1 / 0 / 1 / N を実数で指定
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object engineLevel = null,           // OCRエンジンの認識精度の指定              ESS_OCR_V7LEVEL_STANDARD / ESS_OCR_V7LEVEL_ACCURATE / ESS_OCR_V7LEVEL_SPECIAL / ESS_OCR_V7LEVEL_EMPHATIC / ESS_OCR_V7LEVEL_REFLECT_MIXED_CHARACTER_RATE / 実数値
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object languageMixedRate = null,     // 構造化機能のオン・オフ                   ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object halfSizeChar = null           // 半角英数記号文字認識機能のオン・オフ     ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
        )
        {
            // Runs before any option is built, so a page that fails the checks does no work and
            // leaves its text untouched.
            ValidateOcr();

            var wkParam = new XDW_OCR_OPTION_V7();
            
            // Each raw argument is handed to the option member's Any setter, which does the
            // conversion; null arguments are passed through unchanged.
            wkParam.NoiseReduction.Any = noiseReduction;
            wkParam.Language.Any = language;
            wkParam.InsertSpaceCharacter.Any = insertSpaceCharacter;
            wkParam.Form.Any = form;
            wkParam.Column.Any = column;
            wkParam.DisplayProcess.Any = displayProcess;
            wkParam.AutoDeskew.Any = autoDeskew;

            // areaRects is accepted as an XDW_RECT array or a List of XDW_RECT; any other object,
            // including null, leaves AreaRects unset.
            var xdwRects = areaRects as XDW_RECT[];
            if (xdwRects != null) { wkParam.AreaRects = xdwRects; }
            else
            {
                var listRects = areaRects as List<XDW_RECT>;
                if (listRects != null) { wkParam.AreaRects = listRects.ToArray(); }
            }

            wkParam.Priority.Any = priority;
            wkParam.EngineLevel.Any = engineLevel;
            wkParam.LanguageMixedRate.Any = languageMixedRate;
            wkParam.HalfSizeChar.Any = halfSizeChar;

            // Existing page text is cleared before recognition, and a failure is rethrown as a new
            // DocuWorksException carrying the same error number and situation text.
            try { ClearText(); }
            catch (DocuWorksException ex) { throw new DocuWorksException(ex.ErrorNo, ex.ErrorMessageSituation); }

            // ValidateOcr has already confirmed the resident STA thread exists, so Invoke is
            // called without a further null check and returns the native result.
            var ret = DocuWorks.ResidentStaThread.Invoke(() =>
            {
                return XDW_ApplyOcr(_DocumentHandle, mPageNo, wkParam);
            });
            if (ret != 0) { throw new DocuWorksException(ret, "OCR処理に失敗しました。"); }

            // Text queries the native library here because ValidateOcr only lets FROMIMAGE pages
            // through; its failures are rethrown in the same way as ClearText's.
            try { return Text; }
            catch (DocuWorksException ex) { throw new DocuWorksException(ex.ErrorNo, ex.ErrorMessageSituation); }
        }

        /// <summary>
        /// Differs from ApplyOcrV7 in that multipleLanguagesV9 fills Language, priorityV9 fills
        /// Priority, there is no languageMixedRate, and the target rectangles are clamped to the
        /// page before recognition.
        /// </summary>
        public string ApplyOcrV9(
            object noiseReduction = null,        // ノイズ除去の指定                         -3 から 3 の数値。なし (ESS_OCR_V7NOISEREDUCTION_NONE) の場合は通常と判断。
                                                 //                                          ※ バージョン 8.0 以降は無視されます。
            
            object multipleLanguagesV9 = null,   // 使用言語数の指定                         ESS_OCR_V9LANGUAGE_1ST / ESS_OCR_V9LANGUAGE_MULTIPLE のいずれかを指定
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object insertSpaceCharacter = null,  // 空白補完機能のオン・オフ                 ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object form = null,                  // 業務帳票化機能のオン・オフ               ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定

            object column = null,                // 段組機能のオン・オフ                     ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
                                                 //                                          ※ 業務帳票化機能 (form) を指定しない場合は無視されます。

            object displayProcess = null,        // 処理中画面のオン・オフ

            object autoDeskew = null,            // 画像自動傾き補正機能のオン・オフ        ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定       

            object areaRects = null,             // OCR処理対象エリアの指定機能のオン・オフ [I] OCR対象エリアを示す矩形を格納するバッファへのポインタ。
                                                 //                                          矩形の個数分のバッファを用意して、それへのポインタを指定する。矩形個数が 0 の場合、バッファは不要。
                                                 //                                          ※ 矩形個数を多めに指定しても問題はない。無効な矩形は処理対象から削除される。
                                                 //                                          矩形個数が 0 の場合は対象外

            object priorityV9 = null,            // 認識処理優先度の指定                     ESS_OCR_V9PRIORITY_SPEED / ESS_OCR_V9PRIORITY_NORMAL / ESS_OCR_V9PRIORITY_ACCURACY / ESS_OCR_V9PRIORITY_FREQUENCY のいずれかを指定
                                                 //                                          ※ バージョン 7.0 以降は無視されます。

            object engineLevel = null,           // OCRエンジンの認識精度の指定              ESS_OCR_V7LEVEL_STANDARD / ESS_OCR_V7LEVEL_ACCURATE / ESS_OCR_V7LEVEL_SPECIAL / ESS_OCR_V7LEVEL_EMPHATIC / ESS_OCR_V7LEVEL_REFLECT_MIXED_CHARACTER_RATE / 実数値
                                                 //                                          ※ バージョン 8.0 以降は無視されます。

            object halfSizeChar = null           // 半角英数記号文字認識機能のオン・オフ     ESS_POWER_OFF / ESS_POWER_ON のいずれかを指定
        )
        {
            ValidateOcr();

            var wkParam = new XDW_OCR_OPTION_V9();
            
            wkParam.NoiseReduction.Any = noiseReduction;
            wkParam.Language.Any = multipleLanguagesV9;
            wkParam.InsertSpaceCharacter.Any = insertSpaceCharacter;
            wkParam.Form.Any = form;
            wkParam.Column.Any = column;
            wkParam.DisplayProcess.Any = displayProcess;
            wkParam.AutoDeskew.Any = autoDeskew;

            var xdwRects = areaRects as XDW_RECT[];
            if (xdwRects != null) { wkParam.AreaRects = xdwRects; }
            else
            {
                var listRects = areaRects as List<XDW_RECT>;
                if (listRects != null) { wkParam.AreaRects = listRects.ToArray(); }
            }

            wkParam.Priority.Any = priorityV9;
            wkParam.EngineLevel.Any = engineLevel;
            wkParam.HalfSizeChar.Any = halfSizeChar;

            // 矩形のチェック
            if (wkParam.AreaRects != null && wkParam.AreaRects.Length > 0)
            {
                // 矩形座標の論理座標値をページのサイズに基づいた値に調整
                var pageWidth = Info.Width.Value;
                var pageHeight = Info.Height.Value;

                // Each rectangle is clipped to the page: with width 21000, Left -50 becomes 0 and
                // Right 25000 becomes 21000; Top and Bottom are clipped in the same way against 0
                // and the page height.
                foreach (var rect in wkParam.AreaRects)
                {
                    if (rect.Left.Value < 0) { rect.Left.Value = 0; }
                    if (rect.Top.Value < 0) { rect.Top.Value = 0; }
                    if (pageWidth < rect.Right.Value) { rect.Right.Value = pageWidth; }
                    if (pageHeight < rect.Bottom.Value) { rect.Bottom.Value = pageHeight; }
                }
            }

            // Same clear-then-rethrow step as the V7 path, placed after the rectangle clamp.
            try { ClearText(); }
            catch (DocuWorksException ex) { throw new DocuWorksException(ex.ErrorNo, ex.ErrorMessageSituation); }

            // Runs on the resident STA thread, like the V7 call, with the V9 option set.
            var ret = DocuWorks.ResidentStaThread.Invoke(() =>
            {
                return XDW_ApplyOcr(_DocumentHandle, mPageNo, wkParam);
            });
            if (ret != 0) { throw new DocuWorksException(ret, "OCR処理に失敗しました。"); }

            // The text is read back through Text, whose failures are rethrown with the same error
            // number and situation text.
            try { return Text; }
            catch (DocuWorksException ex) { throw new DocuWorksException(ex.ErrorNo, ex.ErrorMessageSituation); }
        }
    }
}
