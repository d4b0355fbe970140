/*
 * Represents one DocuWorks annotation. It is either an existing one found by its number under a
 * page or parent annotation, or a new one that a constructor adds through the native XDW add
 * calls. The adding constructors check the initial data, whose positions and sizes are in
 * hundredths of a millimetre. They turn bitmap sources into a 24-bit BMP in a work folder when
 * needed, then raise the parent's annotation count, number the annotation, build its attribute
 * objects and copy the requested coordinates into the origin attributes. Native information is
 * fetched lazily by Info and dropped by ClearInfo up the parent chain, while _FitOnPage moves the
 * annotation back onto its page.
 */
using System;
using System.Collections.Generic;
using static BelvoRo.DocuWorksAPI;
using System.Diagnostics;
using System.Drawing;


namespace BelvoRo
{
    /// <summary>
    /// Each instance reaches its page, parent annotation and document only through
    /// mParentAnnotations, so nearly every member that talks to DocuWorks depends on that chain
    /// being set.
    /// </summary>
    public class DocuWorksAnnotation : DocuWorksBase
    {
        #region メンバ変数

        /// <summary>
        /// Guards the test-and-set of mFitOnPageProcessFlg in _FitOnPage, so two entries cannot
        /// both see the flag clear and both start moving the annotation.
        /// </summary>
        private readonly object thisForLock = new object();
        /// <summary>
        /// ＜親＞アノテーション情報インスタンス
        /// </summary>
        private DocuWorksAnnotationCollection mParentAnnotations;
        /// <summary>
        /// 番号
        /// </summary>
        private int mNo;
        /// <summary>
        /// アノテーション情報インスタンス
        /// </summary>
        private XDW_ANNOTATION_INFO mInfo;
        /// <summary>
        /// アノテーション属性インスタンス
        /// </summary>
        private DocuWorksAnnotationAttribute mAttributes;
        /// <summary>
        /// アノテーションカスタム属性インスタンス
        /// </summary>
        private DocuWorksAnnotationCustomAttribute mCustomAttributes;
        /// <summary>
        /// アノテーションユーザー属性インスタンス
        /// </summary>
        private DocuWorksAnnotationUserAttribute mUserAttributes;
        /// <summary>
        /// <子>アノテーションコレクション
        /// </summary>
        private DocuWorksAnnotationCollection mAnnotations;
        /// <summary>
        /// <親>configに記載されている原点
        /// </summary>
        private ORIGIN_TYPE mParentOrigin;
        /// <summary>
        /// configに記載されている原点
        /// </summary>
        private ORIGIN_TYPE mOrigin;
        /// <summary>
        /// アノテーションをページ内に収めるフラグ
        /// </summary>
        private bool mFitOnPage;
        /// <summary>
        /// アノテーションをページ内に収める処理実行中フラグ
        /// </summary>
        private bool mFitOnPageProcessFlg;
        /// <summary>
        /// 追加済みフラグ
        /// </summary>
        private bool mAdded;
        /// <summary>
        /// キー
        /// </summary>
        private string mKey;

        #endregion メンバ変数

        #region コンストラクタ・デストラクタ

        /// <summary>
        /// Builds a detached instance: no parent collection, number 0, and attribute objects and a
        /// child collection with null owners, so the members that follow mParentAnnotations have no
        /// chain to walk.
        /// </summary>
        private DocuWorksAnnotation()
        {
            mParentAnnotations = null;
            mNo = 0;
            mInfo = null;
            mAttributes = new DocuWorksAnnotationAttribute(null);
            mCustomAttributes = new DocuWorksAnnotationCustomAttribute(null);
            mUserAttributes = new DocuWorksAnnotationUserAttribute(null);
            mAnnotations = new DocuWorksAnnotationCollection(null, null);
            mParentOrigin = ORIGIN_TYPE.LeftTop;
            mOrigin = ORIGIN_TYPE.LeftTop;
            mFitOnPage = false;
            mFitOnPageProcessFlg = false;
            mAdded = false;
            mKey = null;
        }
        /// <summary>
        /// 既存のアノテーションを番号で指定してインスタンスを生成します。
        /// </summary>
        /// <param name="annotations">親アノテーションコレクション</param>
        /// <param name="annotationNo">アノテーションの番号</param>
        public DocuWorksAnnotation(DocuWorksAnnotationCollection annotations, int annotationNo)
        {
            // Binds to an annotation that already exists in the document; nothing is sent to
            // DocuWorks here, and the native information is read only when Info is first used.
            mParentAnnotations = annotations;
            mNo = annotationNo;
            mInfo = null;
            // The document check runs before any attribute object or child collection is created,
            // so a failing check throws while those fields are still unset.
            ValidateDocumentHandle();
            mAttributes = new DocuWorksAnnotationAttribute(this);
            mCustomAttributes = new DocuWorksAnnotationCustomAttribute(this);
            mUserAttributes = new DocuWorksAnnotationUserAttribute(this);
            // Children share this annotation's page and name this instance as their parent; with
            // no parent collection the page passed on is null.
            mAnnotations = new DocuWorksAnnotationCollection((mParentAnnotations == null) ? null : mParentAnnotations.ParentPage, this);
            mParentOrigin = ORIGIN_TYPE.LeftTop;
            mOrigin = ORIGIN_TYPE.LeftTop;
            mFitOnPage = false;
            mFitOnPageProcessFlg = false;
            // mAdded stays false because this instance found the annotation rather than creating
            // it.
            mAdded = false;
            // Key comes from the owning document's unique-id source and is null when any link from
            // the collection up to the document is missing.
            mKey = mParentAnnotations?.ParentPage?.ParentPages?.ParentDocument?._GetUniqueId();

            // Passes this instance to the page's annotation collection; the null-conditional chain
            // skips the call when the page or its collection is absent.
            mParentAnnotations?.ParentPage?.Annotations?._InformAnnotationInstance(this);
        }
        /// <summary>
        /// Creates a new annotation in the document, in a fixed order: record origins and fit flag,
        /// validate or clamp the initial data, choose the page-level or child add call, prepare a
        /// bitmap file when needed, call DocuWorks, raise the parent's count, number the instance,
        /// build attribute objects, then copy the requested coordinates into the origin attributes.
        /// Every failed check throws DocuWorksException, and the checks on the initial data all
        /// come before the native add.
        /// </summary>
        public DocuWorksAnnotation(DocuWorksAnnotationCollection annotations, XDW_AA_INITIAL_DATA_ABSTRACT initialData, ORIGIN_TYPE parentOrigin = ORIGIN_TYPE.LeftTop, ORIGIN_TYPE origin = ORIGIN_TYPE.LeftTop, bool fitOnPage = false)
        {
            mParentAnnotations = annotations;
            mNo = 0;
            mInfo = null;
            // The document handle is checked before anything else is stored, so a bad handle stops
            // construction before any validation or native call.
            ValidateDocumentHandle();

            //===============================================================================
            // パラメータチェック用情報を登録
            //===============================================================================
            mParentOrigin = parentOrigin;
            mOrigin = origin;
            mFitOnPage = fitOnPage;
            mFitOnPageProcessFlg = false;
            // Both constructors that create an annotation set mAdded to true; only the
            // number-based constructor leaves it false.
            mAdded = true;
            mKey = mParentAnnotations?.ParentPage?.ParentPages?.ParentDocument?._GetUniqueId();

            mParentAnnotations?.ParentPage?.Annotations?._InformAnnotationInstance(this);

            // Debug output only; the logged values do not change what follows.
            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("new DocuWorksAnnotation");
                DocuWorks.DebugWriteLine("  mParentOrigin: [{0}]", mParentOrigin);
                DocuWorks.DebugWriteLine("  mOrigin:       [{0}]", mOrigin);
                DocuWorks.DebugWriteLine("  mFitOnPage:    [{0}]", mFitOnPage);
                DocuWorks.DebugWriteLine();
            }

            //===============================================================================
            // パラメータチェック
            //===============================================================================
            int intPow = (int)Math.Pow(10, 2);
            //--------------------------------------------------------------
            // 座標
            //   配置
            //     アノテーションをページ内に収める                         ：-2400～2400mm (範囲外は範囲内に補正)
            //     アノテーションをページ内に収める指定なし(3D空間への追加)  ：-2400～2400mm
            //--------------------------------------------------------------
            //   範囲指定
            //     XDW_ATN_FUSEN                                           ：  5  ～500  mm
            //     XDW_ATN_STRAIGHTLINE の X方向の長さ、Y方向の長さ          ：-2400～2400 mm
            //     XDW_ATN_RECT, XDW_ATN_ARC                               ：  3  ～500  mm
            //     XDW_ATN_STAMP                                           ： 10  ～500  mm
            var MIN_HOR_VER = new PropertyInt(  -2400 * intPow, 2);
            var MAX_HOR_VER = new PropertyInt(   2400 * intPow, 2);
            //--------------------------------------------------------------
            // アノテーションをページ内に収める指定あり
            if (mFitOnPage)
            {
                // 指定範囲外の場合は強制的に指定範囲内に収める
                if (initialData.HorPos.Value < MIN_HOR_VER.Value)
                {
                    initialData.HorPos.Value = MIN_HOR_VER.Value;
                }
                else if (MAX_HOR_VER.Value < initialData.HorPos.Value)
                {
                    initialData.HorPos.Value = MAX_HOR_VER.Value;
                }

                if (initialData.VerPos.Value < MIN_HOR_VER.Value)
                {
                    initialData.VerPos.Value = MIN_HOR_VER.Value;
                }
                else if (MAX_HOR_VER.Value < initialData.VerPos.Value)
                {
                    initialData.VerPos.Value = MAX_HOR_VER.Value;
                }
            }
            //--------------------------------------------------------------
            // アノテーションをページ内に収める指定なし
            else
            {
                // Without fitOnPage each coordinate must lie in -240000..240000 or construction
                // fails; the dictionary pairs each value with the name used in the message, e.g.
                // an X of 300000 throws and reports 3000.
                var listHorVer = new Dictionary<XDW_ATN_JA, int>
                {
                    { XDW_ATN_JA.X座標, initialData.HorPos.Value },
                    { XDW_ATN_JA.Y座標, initialData.VerPos.Value },
                };
                foreach (var keyValue in listHorVer)
                {
                    if ((MIN_HOR_VER.Value > keyValue.Value) || (keyValue.Value > MAX_HOR_VER.Value))
                    {
                        throw new DocuWorksException($"{keyValue.Key.ToString()}は{MIN_HOR_VER.Ja}～{MAX_HOR_VER.Ja}mmの範囲で指定してください。指定された値 [{(decimal)(keyValue.Value) / intPow}]");
                    }
                }
            }
            //--------------------------------------------------------------
            // 幅、高さ
            //--------------------------------------------------------------
            var initialDataFusen = initialData as XDW_AA_FUSEN_INITIAL_DATA;
            if (initialDataFusen != null)
            {
                // For FUSEN data, width and height must each lie in 500..50000, that is 5 to 500
                // mm; a width of 400 throws and the message shows 4.
                var min = new PropertyInt(   5 * intPow, 2);
                var max = new PropertyInt( 500 * intPow, 2);
                var listSize = new Dictionary<XDW_ATN_JA, int>
                {
                    { XDW_ATN_JA.幅  , initialDataFusen.Width.Value  },
                    { XDW_ATN_JA.高さ, initialDataFusen.Height.Value },
                };
                foreach (var keyValue in listSize)
                {
                    if ((min.Value > keyValue.Value) || (keyValue.Value > max.Value))
                    {
                        throw new DocuWorksException($"{keyValue.Key.ToString()}は{min.Ja}～{max.Ja}mmの範囲で指定してください。指定された値 [{(decimal)(keyValue.Value) / intPow}]");
                    }
                }
            }
            else
            {
                //--------------------------------------------------------------
                var initialDataStraightLine = initialData as XDW_AA_STRAIGHTLINE_INITIAL_DATA;
                if (initialDataStraightLine != null)
                {
                    // Straight lines are checked on HorVec and VerVec, which may be negative,
                    // within -240000..240000; the message still labels them as width and height.
                    var min = new PropertyInt( -2400 * intPow, 2);
                    var max = new PropertyInt(  2400 * intPow, 2);
                    var listSize = new Dictionary<XDW_ATN_JA, int>
                    {
                        { XDW_ATN_JA.幅  , initialDataStraightLine.HorVec.Value },
                        { XDW_ATN_JA.高さ, initialDataStraightLine.VerVec.Value },
                    };
                    foreach (var keyValue in listSize)
                    {
                        if ((min.Value > keyValue.Value) || (keyValue.Value > max.Value))
                        {
                            throw new DocuWorksException($"{keyValue.Key.ToString()}は{min.Ja}～{max.Ja}mmの範囲で指定してください。指定された値 [{(decimal)(keyValue.Value) / intPow}]");
                        }
                    }
                }
                else
                {
                    //--------------------------------------------------------------
                    var initialDataRect = initialData as XDW_AA_RECT_INITIAL_DATA;
                    if (initialDataRect != null)
                    {
                        // RECT data needs both width and height in 300..50000, that is 3 to 500
                        // mm, so a 2 mm rectangle (200) is rejected.
                        var min = new PropertyInt(   3 * intPow, 2);
                        var max = new PropertyInt( 500 * intPow, 2);
                        var listSize = new Dictionary<XDW_ATN_JA, int>
                        {
                            { XDW_ATN_JA.幅  , initialDataRect.Width.Value  },
                            { XDW_ATN_JA.高さ, initialDataRect.Height.Value },
                        };
                        foreach (var keyValue in listSize)
                        {
                            if ((min.Value > keyValue.Value) || (keyValue.Value > max.Value))
                            {
                                throw new DocuWorksException($"{keyValue.Key.ToString()}は{min.Ja}～{max.Ja}mmの範囲で指定してください。指定された値 [{(decimal)(keyValue.Value) / intPow}]");
                            }
                        }
                    }
                    else
                    {
                        //--------------------------------------------------------------
                        var initialDataArc = initialData as XDW_AA_ARC_INITIAL_DATA;
                        if (initialDataArc != null)
                        {
                            // ARC data uses the same 3 to 500 mm limits as RECT.
                            var min = new PropertyInt(   3 * intPow, 2);
                            var max = new PropertyInt( 500 * intPow, 2);
                            var listSize = new Dictionary<XDW_ATN_JA, int>
                            {
                                { XDW_ATN_JA.幅  , initialDataArc.Width.Value  },
                                { XDW_ATN_JA.高さ, initialDataArc.Height.Value },
                            };
                            foreach (var keyValue in listSize)
                            {
                                if ((min.Value > keyValue.Value) || (keyValue.Value > max.Value))
                                {
                                    throw new DocuWorksException($"{keyValue.Key.ToString()}は{min.Ja}～{max.Ja}mmの範囲で指定してください。指定された値 [{(decimal)(keyValue.Value) / intPow}]");
                                }
                            }
                        }
                        else
                        {
                            //--------------------------------------------------------------
                            var initialDataStamp = initialData as XDW_AA_STAMP_INITIAL_DATA;
                            if (initialDataStamp != null)
                            {
                                // STAMP data checks only its width, 1000..50000; no height is read
                                // from the stamp data.
                                var min = new PropertyInt(  10 * intPow, 2);
                                var max = new PropertyInt( 500 * intPow, 2);
                                var listSize = new Dictionary<XDW_ATN_JA, int>
                                {
                                    { XDW_ATN_JA.幅, initialDataStamp.Width.Value },
                                };
                                foreach (var keyValue in listSize)
                                {
                                    if ((min.Value > keyValue.Value) || (keyValue.Value > max.Value))
                                    {
                                        throw new DocuWorksException($"{keyValue.Key.ToString()}は{min.Ja}～{max.Ja}mmの範囲で指定してください。指定された値 [{(decimal)(keyValue.Value) / intPow}]");
                                    }
                                }
                            }
                            else
                            {
                                //--------------------------------------------------------------
                                var initialDataMarker = initialData as XDW_AA_MARKER_INITIAL_DATA;
                                if (initialDataMarker != null)
                                {
                                    // MARKER and POLYGON have no size limits, but a null or empty
                                    // Points array is rejected before anything is added.
                                    if ((initialDataMarker.Points == null) || (initialDataMarker.Points.Length == 0))
                                    {
                                        throw new DocuWorksException($"ポイントは1つ以上指定してください。");
                                    }
                                }
                                else
                                {
                                    var initialDataPolygon = initialData as XDW_AA_POLYGON_INITIAL_DATA;
                                    if (initialDataPolygon != null)
                                    {
                                        if ((initialDataPolygon.Points == null) || (initialDataPolygon.Points.Length == 0))
                                        {
                                            throw new DocuWorksException($"ポイントは1つ以上指定してください。");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //===============================================================================
            // アノテーション追加
            //===============================================================================
            var annotationHandle = new XDW_ANNOTATION_HANDLE();

            // The add lambdas capture mParentAnnotations, initialData and annotationHandle as
            // variables, so they use whatever initialData holds when they run; the bitmap path
            // relies on this to swap in a prepared file. When CheckVersion(8, 0, 0) succeeds the W
            // entry point is called, otherwise the older entry point with an extra trailing null
            // argument, and the new handle comes back through annotationHandle.
            Func<int> AddAnnotationOnPage = () =>
            {
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("ページ直下にアノテーション追加");
                    DocuWorks.DebugWriteLine();
                }

                return DocuWorks.CheckVersion(8, 0, 0)
                    ? DocuWorksAPI.XDW_AddAnnotationW(mParentAnnotations.ParentPage.ParentPages.ParentDocument.Handle, mParentAnnotations.ParentPage.No, initialData, ref annotationHandle)
                    : DocuWorksAPI.XDW_AddAnnotation( mParentAnnotations.ParentPage.ParentPages.ParentDocument.Handle, mParentAnnotations.ParentPage.No, initialData, ref annotationHandle, null);
            };
            // Adds beneath the parent annotation, which is identified by that parent's
            // Info.Handle; reading it can trigger the parent's own lazy information fetch.
            Func<int> AddAnnotationOnParentAnnotation = () =>
            {
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("子アノテーション追加");
                    DocuWorks.DebugWriteLine();
                }

                return DocuWorks.CheckVersion(8, 0, 0)
                    ? DocuWorksAPI.XDW_AddAnnotationOnParentAnnotationW(mParentAnnotations.ParentPage.ParentPages.ParentDocument.Handle, mParentAnnotations.ParentAnnotation.Info.Handle, initialData, ref annotationHandle)
                    : DocuWorksAPI.XDW_AddAnnotationOnParentAnnotation( mParentAnnotations.ParentPage.ParentPages.ParentDocument.Handle, mParentAnnotations.ParentAnnotation.Info.Handle, initialData, ref annotationHandle, null);
            };

            // The parent collection decides the target: a null ParentAnnotation means the
            // annotation goes directly on the page, otherwise it becomes a child of that
            // annotation.
            Func<int> delegateAddAnnotation = AddAnnotationOnPage;
            if (mParentAnnotations.ParentAnnotation == null)
            {
                // ページ直下にアノテーション追加する場合
                var _pageInfo = mParentAnnotations.ParentPage.Info; // ページ存在チェック

                delegateAddAnnotation = AddAnnotationOnPage;
            }
            else
            {
                // 親アノテーションに子アノテーション追加する場合
                delegateAddAnnotation = AddAnnotationOnParentAnnotation;
            }

            // resultApi is shared with the lambdas and Retry callbacks below; 0 means success, and
            // anything else ends in the exception after the bitmap block.
            int resultApi = 0;

            var initialDataBitmap = initialData as XDW_AA_BITMAP_INITIAL_DATA;
            // Only bitmap annotations get file preparation and retries; every other type makes a
            // single add call further down.
            if (initialDataBitmap != null)
            {
                //--------------------------------------------------------------
                // ビットマップの場合の特殊処理
                Action actionAddAnnotation = () =>
                {
                    Retry(() =>
                    {
                        resultApi = delegateAddAnnotation();

                        // XDW_AddAnnotation(W)は一時的に失敗(HRESULT=0x80070020)することがあるので、リトライする。
                        if (resultApi == -2147024864)
                        {
                            // 再試行
                            return false;
                        }

                        return true;
                    });

                };

                // The image path must name a readable file before its extension is examined; the
                // extension is lower-cased, so .BMP and .bmp take the same path.
                ValidateFileForRead(initialDataBitmap.ImagePath.Value, "ビットマップ");

                var extension = System.IO.Path.GetExtension(initialDataBitmap.ImagePath.Value).ToLower();

                bool convertFormatFlg = false;
                // The extension picks the handling: .bmp is inspected and converted only for the
                // pixel formats listed, the other listed image types are always converted, and any
                // other extension, including none at all, throws.
                switch (extension)
                {
                    case ".bmp":
                        //--------------------------------------------------------------------------------------------------------------------
                        // [bmp]  拡張子：.bmp  イメージタイプ：XDW_IMAGE_BMP24  ※アノテーション追加時に24bmpに変換
                        //          .bmp の32bmp、 XDW_IMAGE_BMP32_NOTRANSPARENT、XDW_IMAGE_BMP32_ALPHA_0_255 は、
                        //          XDW_AddAnnotation(W)で、24bmpに変換して格納されているぽ。
                        //!!!追加情報:
                        //!!!  24bppRGB不透明：
                        //!!!    そのままビットマップアノテーションを作成可能
                        //!!!    ※XDW_AddAnnotationで24bmp格納。XDW_GetAnnotationInformationでXDW_IMAGE_BMP24が返る。
                        //!!!  48bppRGB不透明、32bppRGB、32bppPRGB、64bppPRGB、64bppRGB：
                        //!!!    XDW_AddAnnotationで失敗する (ビットマップアノテーションを作成不可能)
                        //!!!    ※妥協案：24bppRGB不透明に自前で変換した上でビットマップアノテーション作成
                        //!!!  32bppPARGB、64bppARGB、32bppARGB：
                        //!!!    ビットマップアノテーションを作成できるけど  ※透明部分：黒、透明ではない部分：
                        //!!!    アノテーション詳細確認で見ると意味不明
                        //!!!    ※妥協案：24bppRGB不透明に自前で変換した上でビットマップアノテーション作成
                        //--------------------------------------------------------------------------------------------------------------------
                        resultApi = -1;
                        // The .bmp probe opens the image inside Retry; an exception while loading
                        // returns false for another attempt, and if Retry returns while resultApi
                        // is still -1 the format could not be read and construction fails.
                        Retry(() =>
                        {
                            try
                            {
                                using (var bitmap = new Bitmap(initialDataBitmap.ImagePath.Value))
                                {
                                    // These formats carry more than 24 bits per pixel or an alpha
                                    // channel. A .bmp in any other format leaves convertFormatFlg
                                    // false and goes to DocuWorks unchanged, unless a DPI option
                                    // sets the flag below.
                                    switch (bitmap.PixelFormat)
                                    {
                                        case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                                        case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
                                        case System.Drawing.Imaging.PixelFormat.Format48bppRgb:
                                        case System.Drawing.Imaging.PixelFormat.Format64bppPArgb:
                                        case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                                        case System.Drawing.Imaging.PixelFormat.Format64bppArgb:
                                            convertFormatFlg = true;
                                            break;
                                    }
                                }

                                // resultApi becomes 0 only after the image was opened and disposed
                                // without an exception, marking the probe as done.
                                resultApi = 0;
                            }
                            catch
                            {
                                return false;
                            }
                            return true;
                        });
                        if (resultApi != 0)
                        {
                            throw new DocuWorksException($"画像ピクセルフォーマットの取得に失敗しました。指定された値 [{initialDataBitmap.ImagePath.Value}]");
                        }
                        break;

                    case ".jpg":
                    case ".png":
                    case ".gif":
                    case ".tif": 
                    case ".jpeg":
                    case ".tiff":
                        convertFormatFlg = true;
                        break;
                    default:
                        throw new DocuWorksException($"画像ファイル(bmp, tif, jpg, png, gifの何れか)を指定してください。指定された値 [{initialDataBitmap.ImagePath.Value}]");
                }

                //----------------------------------------------------
                // 画像DPI設定有効フラグ
                bool imageDpiHandling = false;
                // 画像DPI
                float imageDpi = 200;
                //【DPI関連　初期値】
                // ※10～600
                switch (initialDataBitmap.ImageDpiHandling.Value)
                {
                    case XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING.MATCH_PAGE_DPI:
                        // MATCH_PAGE_DPI takes the mean of the page's horizontal and vertical
                        // resolution, e.g. 300 and 200 give 250; a page whose type is NULL uses 96
                        // instead.
                        var pageInfoEx = mParentAnnotations.ParentPage.Info;
                        if (pageInfoEx.PageType.Value == XDW_PGT.NULL)
                        {
                            imageDpi = 96f;  //【DPI関連　初期値】
                        }
                        else
                        {
                            imageDpi = (pageInfoEx.HorRes.Value + pageInfoEx.VerRes.Value) / 2;
                        }
                        imageDpiHandling = true;
                        convertFormatFlg = true;
                        break;
                    // SPECIFY rejects a value outside 10..600 with an exception instead of
                    // clamping it.
                    case XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING.SPECIFY:
                        //-------------------------------------------------------
                        // 画像DPIのパラメータチェック
                        // 画像DPIは10～600/inchまでの任意の値
                        if (initialDataBitmap.ImageDpi.Value < 10 || 600 < initialDataBitmap.ImageDpi.Value)
                        {
                            throw new DocuWorksException($"ビットマップアノテーションに使用するイメージのDPIは、10～600の範囲で指定してください。指定された値 [{initialDataBitmap.ImageDpi.Value}]");
                        }
                        imageDpi = initialDataBitmap.ImageDpi.Value;
                        imageDpiHandling = true;
                        convertFormatFlg = true;
                        break;
                }
                // 範囲外だったら補正して処理を継続する
                if (imageDpiHandling)
                {
                    // The clamp only changes the page-derived DPI, since SPECIFY has already
                    // thrown for out-of-range values; e.g. a page at 1200 by 1200 gives 1200,
                    // stored as 600.
                    if (imageDpi < 10)
                    {
                        imageDpi = 10;
                    }
                    if (600 < imageDpi)
                    {
                        imageDpi = 600;
                    }
                }

                if (convertFormatFlg)
                {
                    //--------------------------------------------------------------------------------------------------------------------
                    // 24bppRGB不透明以外のフォーマットは、24bppRGB不透明に変換した上でビットマップアノテーションを作成する
                    //--------------------------------------------------------------------------------------------------------------------
                    using (var work = new DocuWorksIO.SafeWorkFolder(DocuWorks.WorkFolder, "addAnnotationBitmap"))
                    {
                        // The converted image goes to work.bmp in a work folder, and the add call
                        // runs inside the same using block, so DocuWorks reads that file before
                        // the work folder is disposed.
                        var bmpFileName = DocuWorksIO.Path.Combine(work.Path, "work.bmp");

                        resultApi = -1;
                        // Reopens the source image inside Retry; a load or save exception returns
                        // false for another attempt, and resultApi stays -1 if no attempt succeeds
                        // before Retry returns.
                        Retry(() =>
                        {
                            try
                            {
                                using (var bitmap = new Bitmap(initialDataBitmap.ImagePath.Value))
                                {
                                    switch (bitmap.PixelFormat)
                                    {
                                        case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                                        case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
                                        case System.Drawing.Imaging.PixelFormat.Format48bppRgb:
                                        case System.Drawing.Imaging.PixelFormat.Format64bppPArgb:
                                        case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                                        case System.Drawing.Imaging.PixelFormat.Format64bppArgb:
                                            // Wide or alpha formats are redrawn onto a new 24-bit
                                            // canvas of the same pixel size. The white fill comes
                                            // first, so transparent pixels end up white, and
                                            // drawing into an explicit rectangle keeps the pixel
                                            // size independent of the source resolution.
                                            using (var newBitmap = new Bitmap(bitmap.Width, bitmap.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                                            {
                                                using (var graphics = Graphics.FromImage(newBitmap))
                                                {
                                                    var rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                                                    graphics.FillRectangle(Brushes.White, rect);
                                                    graphics.DrawImage(bitmap, rect);
                                                }
                                                // SetResolution runs after drawing and before Save,
                                                // so the saved BMP carries imageDpi, e.g. 250 by 250
                                                // in the page-matched example above.
                                                if (imageDpiHandling)
                                                {
                                                    newBitmap.SetResolution(imageDpi, imageDpi);
                                                }
                                                newBitmap.Save(bmpFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                                            }
                                            break;

                                        // Any other pixel format is saved straight to BMP from the
                                        // loaded image, with the DPI applied first when a DPI
                                        // option is active.
                                        default:
                                            if (imageDpiHandling)
                                            {
                                                bitmap.SetResolution(imageDpi, imageDpi);
                                            }
                                            bitmap.Save(bmpFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                                            break;
                                    }
                                }
                                // Set only after the work file was written without an exception;
                                // the check below throws when it is still -1.
                                resultApi = 0;
                            }
                            catch
                            {
                                return false;
                            }
                            return true;
                        });
                        if (resultApi != 0)
                        {
                            throw new DocuWorksException($"画像フォーマットの変換に失敗しました。指定された値 [{initialDataBitmap.ImagePath.Value}]");
                        }

                        // initialData is pointed at a new bitmap initial-data object built from
                        // the original, with its ImagePath set to work.bmp. Because the add
                        // lambdas captured the variable initialData, the call that follows uses
                        // the work file, and the coordinate sync at the end reads this replacement
                        // object.
                        var newInitialDataBitmap = new XDW_AA_BITMAP_INITIAL_DATA(initialDataBitmap);
                        newInitialDataBitmap.ImagePath.Value = bmpFileName;

                        initialData = newInitialDataBitmap;

                        actionAddAnnotation();
                    }
                }
                else
                {
                    // Without conversion the original image file is handed to DocuWorks, still
                    // through the retrying add.
                    actionAddAnnotation();
                }
            }
            else
            {
                // Non-bitmap annotations are added with one call and no retry.
                resultApi = delegateAddAnnotation();
            }
            // One check covers every path; the DocuWorks result code is passed into the exception
            // together with the message.
            if (resultApi != 0)
            {
                throw new DocuWorksException(resultApi, "アノテーションの追加に失敗しました。");
            }

            //===============================================================================
            // Annotationsの再取得必要
            //===============================================================================
            if (mParentAnnotations.ParentAnnotation == null)
            {
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("親ページのアノテーション数 +1");
                    DocuWorks.DebugWriteLine();
                }

                // After a successful add the parent's recorded count is raised by one: the page's
                // Annotations count for a top-level annotation, or the parent annotation's
                // ChildAnnotations count for a child, so the recorded totals include the new
                // annotation.
                mParentAnnotations.ParentPage.Info.Annotations.Value++;
            }
            else
            {
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("親アノテーションのアノテーション数 +1");
                    DocuWorks.DebugWriteLine();
                }

                mParentAnnotations.ParentAnnotation.Info.ChildAnnotations.Value++;
            }
            //--------------------------------------------------------------

            //===============================================================================
            // 初期化
            //===============================================================================
            mNo = mParentAnnotations.Count + 1;
            // The number is taken from the collection's Count after the count update above and is
            // one past it, e.g. Count 3 gives No 4. The attribute objects and child collection are
            // created only now, once the annotation exists and has a number.
            mAttributes = new DocuWorksAnnotationAttribute(this);
            mCustomAttributes = new DocuWorksAnnotationCustomAttribute(this);
            mUserAttributes = new DocuWorksAnnotationUserAttribute(this);
            // Children of the new annotation share its page and name it as their parent.
            mAnnotations = new DocuWorksAnnotationCollection(mParentAnnotations.ParentPage, this);
            //--------------------------------------------------------------

            //===============================================================================
            // X座標の値が、プロパティNo.809(X座標原点)の値と異なる
            //   XDW_AddAnnotation(W)では、X座標の初期属性は無指定と等価。
            //   XDW_GetAnnotationInformation(W)でX座標のデフォルト値を取得すると、
            //  「XDW_AddAnnotation(W)でX座標に指定した値」ではなく「X座標原点」の値が返る。
            //   このため、X座標の初期属性がある(X座標がデフォルト値ではない)場合に、属性値の整合性チェックエラーとなる。
            //
            // X座標原点の値から計算された値が「XDW_AddAnnotation(W)でX座標に指定した値」も返るので、それを「X座標の値→X座標原点」に反映する。
            //===============================================================================
            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("new DocuWorksAnnotation: アノテーション初期データのX座標の値を'X座標原点'に設定: 開始");
                DocuWorks.DebugWriteLine("  HorPosOrigin.Value       [{0}]", mAttributes.HorPosOrigin.Value);
                DocuWorks.DebugWriteLine("  initialData.HorPos.Value [{0}]", initialData.HorPos.Value);
                DocuWorks.DebugWriteLine();
            }
            // Runs after mAttributes is rebuilt above, because the write goes through this
            // annotation's own attribute object; the value is written only when it differs, e.g.
            // HorPosOrigin 0 and HorPos 5000 sets HorPosOrigin to 5000.
            if (mAttributes.HorPosOrigin.Value != initialData.HorPos.Value)
            {
                mAttributes.HorPosOrigin.Value = initialData.HorPos.Value;
            }
            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("new DocuWorksAnnotation: アノテーション初期データのX座標の値を'X座標原点'に設定: 終了");
                DocuWorks.DebugWriteLine("  HorPosOrigin.Value       [{0}]", mAttributes.HorPosOrigin.Value);
                DocuWorks.DebugWriteLine("  initialData.HorPos.Value [{0}]", initialData.HorPos.Value);
                DocuWorks.DebugWriteLine();
            }

            //===============================================================================
            // Y座標の値が、プロパティNo.810(Y座標原点)の値と異なる
            //   XDW_AddAnnotation(W)では、Y座標の初期属性は無指定と等価。
            //   XDW_GetAnnotationInformation(W)でY座標のデフォルト値を取得すると、
            //  「XDW_AddAnnotation(W)でY座標に指定した値」ではなく「Y座標原点」の値が返る。
            //   このため、Y座標の初期属性がある(Y座標がデフォルト値ではない)場合に、属性値の整合性チェックエラーとなる。
            //
            // Y座標原点の値から計算された値が「XDW_AddAnnotation(W)でY座標に指定した値」も返るので、それを「Y座標の値→Y座標原点」に反映する。
            //===============================================================================
            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("new DocuWorksAnnotation: アノテーション初期データのY座標の値を'Y座標原点'に設定: 開始");
                DocuWorks.DebugWriteLine("  VerPosOrigin.Value       [{0}]", mAttributes.VerPosOrigin.Value);
                DocuWorks.DebugWriteLine("  initialData.VerPos.Value [{0}]", initialData.VerPos.Value);
                DocuWorks.DebugWriteLine();
            }
            // Same step for the vertical coordinate; for bitmaps initialData is by now the
            // replacement object built before the add.
            if (mAttributes.VerPosOrigin.Value != initialData.VerPos.Value)
            {
                mAttributes.VerPosOrigin.Value = initialData.VerPos.Value;
            }
            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("new DocuWorksAnnotation: アノテーション初期データのY座標の値を'Y座標原点'に設定: 終了");
                DocuWorks.DebugWriteLine("  VerPosOrigin.Value       [{0}]", mAttributes.VerPosOrigin.Value);
                DocuWorks.DebugWriteLine("  initialData.VerPos.Value [{0}]", initialData.VerPos.Value);
                DocuWorks.DebugWriteLine();
            }
        }
        /// <summary>
        /// Creates an annotation from one entry of an annotation tool file, chosen by Index. It
        /// follows the same order as the constructor above, but checks only the coordinates, has no
        /// size checks or file conversion, and always retries the native call on the named result
        /// code.
        /// </summary>
        public DocuWorksAnnotation(DocuWorksAnnotationCollection annotations, XDW_AA_FROM_ATF_INITIAL_DATA initialData, ORIGIN_TYPE parentOrigin = ORIGIN_TYPE.LeftTop, ORIGIN_TYPE origin = ORIGIN_TYPE.LeftTop, bool fitOnPage = false)
        {
            mParentAnnotations = annotations;
            mNo = 0;
            mInfo = null;
            ValidateDocumentHandle();

            // Throws before anything else is stored when the installed DocuWorks is older than 8,
            // naming the installed version in the message.
            if (!DocuWorks.CheckVersion(8, 0, 0))
            {
                throw new DocuWorksException("アノテーションツールファイルからのアノテーション追加は、DocuWorks 8以降で動作します。 (インストールされているバージョン [" + DocuWorks.Version() + "])");
            }

            //===============================================================================
            // パラメータチェック用情報を登録
            //===============================================================================
            mParentOrigin = parentOrigin;
            mOrigin = origin;
            mFitOnPage = fitOnPage;
            mFitOnPageProcessFlg = false;
            mAdded = true;
            mKey = mParentAnnotations?.ParentPage?.ParentPages?.ParentDocument?._GetUniqueId();

            mParentAnnotations?.ParentPage?.Annotations?._InformAnnotationInstance(this);

            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("new DocuWorksAnnotation");
                DocuWorks.DebugWriteLine("  mParentOrigin: [{0}]", mParentOrigin);
                DocuWorks.DebugWriteLine("  mOrigin:       [{0}]", mOrigin);
                DocuWorks.DebugWriteLine("  mFitOnPage:    [{0}]", mFitOnPage);
                DocuWorks.DebugWriteLine();
            }

            //===============================================================================
            // パラメータチェック
            //===============================================================================
            int intPow = (int)Math.Pow(10, 2);
            //--------------------------------------------------------------
            // 座標
            //   配置
            //     アノテーションをページ内に収める                         ：-2400～2400mm (範囲外は範囲内に補正)
            //     アノテーションをページ内に収める指定なし(3D空間への追加)  ：-2400～2400mm
            //--------------------------------------------------------------
            // アノテーションをページ内に収める指定あり
            if (mFitOnPage)
            {
                // 指定範囲外の場合は強制的に指定範囲内に収める
                if (initialData.HorPos.Value < -2400 * intPow)
                {
                    // Same clamp as in the other constructor, with the -240000..240000 bounds
                    // written inline, e.g. -300000 becomes -240000.
                    initialData.HorPos.Value = -2400 * intPow;
                }
                else if (2400 * intPow < initialData.HorPos.Value)
                {
                    initialData.HorPos.Value = 2400 * intPow;
                }

                if (initialData.VerPos.Value < -2400 * intPow)
                {
                    initialData.VerPos.Value = -2400 * intPow;
                }
                else if (2400 * intPow < initialData.VerPos.Value)
                {
                    initialData.VerPos.Value = 2400 * intPow;
                }
            }
            //--------------------------------------------------------------
            // アノテーションをページ内に収める指定なし
            else
            {
                // Out-of-range coordinates throw; the message text itself states the -2400 to 2400
                // mm range.
                var listHorVer = new Dictionary<XDW_ATN_JA, int>
                {
                    { XDW_ATN_JA.X座標, initialData.HorPos.Value },
                    { XDW_ATN_JA.Y座標, initialData.VerPos.Value },
                };
                foreach (var keyValue in listHorVer)
                {
                    if ((-2400 * intPow > keyValue.Value) || (keyValue.Value > 2400 * intPow))
                    {
                        throw new DocuWorksException($"{keyValue.Key.ToString()}は-2400～2400mmの範囲で指定してください。指定された値 [{(decimal)(keyValue.Value) / intPow}]");
                    }
                }
            }
            //--------------------------------------------------------------

            //===============================================================================
            // アノテーション追加
            //===============================================================================
            DocuWorksBase.ValidateFileForRead(initialData.AnnotationToolFileName.Value, "アノテーションツール");
            // The tool file must be readable before any page lookup or native call; the page
            // lookup then runs only for a top-level annotation.
            if (mParentAnnotations.ParentAnnotation == null)
            {
                // ページ直下にアノテーション追加する場合
                var _pageInfo = mParentAnnotations.ParentPage.Info; // ページ存在チェック
            }
            //--------------------------------------------------------------
            var annotationHandle = new XDW_ANNOTATION_HANDLE();

            int resultApi = 0;
            // One call serves both targets: the page number is always passed, and the parent
            // handle is null when ParentAnnotation is null. The tool file name, entry index and
            // possibly clamped position all come from initialData.
            DocuWorksBase.Retry(() =>
            {
                resultApi = DocuWorks.CheckVersion(8, 0, 0)
                    ? DocuWorksAPI.XDW_AddAnnotationFromAnnFileW(mParentAnnotations.ParentPage.ParentPages.ParentDocument.Handle, initialData.AnnotationToolFileName.Value, initialData.Index.Value, mParentAnnotations.ParentPage.No, mParentAnnotations.ParentAnnotation?.Info.Handle, initialData.HorPos.Value, initialData.VerPos.Value, ref annotationHandle)
                    : DocuWorksAPI.XDW_AddAnnotationFromAnnFile( mParentAnnotations.ParentPage.ParentPages.ParentDocument.Handle, initialData.AnnotationToolFileName.Value, initialData.Index.Value, mParentAnnotations.ParentPage.No, mParentAnnotations.ParentAnnotation?.Info.Handle, initialData.HorPos.Value, initialData.VerPos.Value, ref annotationHandle);

                // XDW_AddAnnotationFromAnnFile(W)は一時的に失敗(HRESULT=0x80070020)することがあるので、リトライする。
                if (resultApi == -2147024864)
                {
                    // 再試行
                    return false;
                }

                return true;
            });
            if (resultApi != 0)
            {
                throw new DocuWorksException(resultApi, "アノテーションの追加に失敗しました。");
            }

            //===============================================================================
            // Annotationsの再取得必要
            //===============================================================================
            if (mParentAnnotations.ParentAnnotation == null)
            {
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("親ページのアノテーション数 +1");
                    DocuWorks.DebugWriteLine();
                }

                // Same count update as in the other constructor, chosen by whether a parent
                // annotation exists.
                mParentAnnotations.ParentPage.Info.Annotations.Value++;
            }
            else
            {
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("親アノテーションのアノテーション数 +1");
                    DocuWorks.DebugWriteLine();
                }

                mParentAnnotations.ParentAnnotation.Info.ChildAnnotations.Value++;
            }
            //--------------------------------------------------------------

            //===============================================================================
            // 初期化
            //===============================================================================
            mNo = mParentAnnotations.Count + 1;
            // Numbered and initialised the same way as a directly added annotation, after the
            // count update.
            mAttributes = new DocuWorksAnnotationAttribute(this);
            mCustomAttributes = new DocuWorksAnnotationCustomAttribute(this);
            mUserAttributes = new DocuWorksAnnotationUserAttribute(this);
            mAnnotations = new DocuWorksAnnotationCollection(mParentAnnotations.ParentPage, this);
            //--------------------------------------------------------------

            //===============================================================================
            // X座標の値が、プロパティNo.809(X座標原点)の値と異なる
            //   XDW_AddAnnotation(W)では、X座標の初期属性は無指定と等価。
            //   XDW_GetAnnotationInformation(W)でX座標のデフォルト値を取得すると、
            //  「XDW_AddAnnotation(W)でX座標に指定した値」ではなく「X座標原点」の値が返る。
            //   このため、X座標の初期属性がある(X座標がデフォルト値ではない)場合に、属性値の整合性チェックエラーとなる。
            //
            // X座標原点の値から計算された値が「XDW_AddAnnotation(W)でX座標に指定した値」も返るので、それを「X座標の値→X座標原点」に反映する。
            //===============================================================================
            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("new DocuWorksAnnotation: アノテーション初期データのX座標の値を'X座標原点'に設定: 開始");
                DocuWorks.DebugWriteLine("  HorPosOrigin.Value       [{0}]", mAttributes.HorPosOrigin.Value);
                DocuWorks.DebugWriteLine("  initialData.HorPos.Value [{0}]", initialData.HorPos.Value);
                DocuWorks.DebugWriteLine();
            }
            // The position was passed to DocuWorks as separate arguments, and the same origin sync
            // is applied afterwards, written only when the values differ.
            if (mAttributes.HorPosOrigin.Value != initialData.HorPos.Value)
            {
                mAttributes.HorPosOrigin.Value = initialData.HorPos.Value;
            }
            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("new DocuWorksAnnotation: アノテーション初期データのX座標の値を'X座標原点'に設定: 終了");
                DocuWorks.DebugWriteLine("  HorPosOrigin.Value       [{0}]", mAttributes.HorPosOrigin.Value);
                DocuWorks.DebugWriteLine("  initialData.HorPos.Value [{0}]", initialData.HorPos.Value);
                DocuWorks.DebugWriteLine();
            }

            //===============================================================================
            // Y座標の値が、プロパティNo.810(Y座標原点)の値と異なる
            //   XDW_AddAnnotation(W)では、Y座標の初期属性は無指定と等価。
            //   XDW_GetAnnotationInformation(W)でY座標のデフォルト値を取得すると、
            //  「XDW_AddAnnotation(W)でY座標に指定した値」ではなく「Y座標原点」の値が返る。
            //   このため、Y座標の初期属性がある(Y座標がデフォルト値ではない)場合に、属性値の整合性チェックエラーとなる。
            //
            // Y座標原点の値から計算された値が「XDW_AddAnnotation(W)でY座標に指定した値」も返るので、それを「Y座標の値→Y座標原点」に反映する。
            //===============================================================================
            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("new DocuWorksAnnotation: アノテーション初期データのY座標の値を'Y座標原点'に設定: 開始");
                DocuWorks.DebugWriteLine("  VerPosOrigin.Value       [{0}]", mAttributes.VerPosOrigin.Value);
                DocuWorks.DebugWriteLine("  initialData.VerPos.Value [{0}]", initialData.VerPos.Value);
                DocuWorks.DebugWriteLine();
            }
            if (mAttributes.VerPosOrigin.Value != initialData.VerPos.Value)
            {
                mAttributes.VerPosOrigin.Value = initialData.VerPos.Value;
            }
            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("new DocuWorksAnnotation: アノテーション初期データのY座標の値を'Y座標原点'に設定: 終了");
                DocuWorks.DebugWriteLine("  VerPosOrigin.Value       [{0}]", mAttributes.VerPosOrigin.Value);
                DocuWorks.DebugWriteLine("  initialData.VerPos.Value [{0}]", initialData.VerPos.Value);
                DocuWorks.DebugWriteLine();
            }
        }

        #endregion コンストラクタ・デストラクタ

        #region DocuWorksプロパティ

        /// <summary>
        /// Falls back to a default-constructed handle when any link up to the document is missing,
        /// so Info still makes its native call instead of failing on a null reference.
        /// </summary>
        private XDW_DOCUMENT_HANDLE _DocumentHandle
        {
            get
            {
                return mParentAnnotations?.ParentPage?.ParentPages?.ParentDocument?.Handle ?? new XDW_DOCUMENT_HANDLE();
            }
        }
        /// <summary>
        /// Page number of the owning page, or 0 when there is no page; Info passes it to the native
        /// call.
        /// </summary>
        private int _PageNo
        {
            get
            {
                return (mParentAnnotations?.ParentPage?.No) ?? 0;
            }
        }
        /// <summary>
        /// Handle of the parent annotation for a child; for a top-level annotation a
        /// default-constructed handle is returned. Reading it can trigger the parent's own Info
        /// fetch.
        /// </summary>
        private XDW_ANNOTATION_HANDLE _ParentAnnotationHandle
        {
            get
            {
                return mParentAnnotations?.ParentAnnotation?.Info.Handle ?? new XDW_ANNOTATION_HANDLE();
            }
        }

        #endregion DocuWorksプロパティ

        #region DocuWorksメソッド

        /// <summary>
        /// 親ドキュメントのハンドルをチェックします。
        /// </summary>
        /// <param name="stackCount">呼び出し階層</param>
        private void ValidateDocumentHandle(int stackCount = 0)
        {
            // Hands the parent document, or null when the chain is broken, to the base overload
            // and adds one to stackCount for this extra call level.
            ValidateDocumentHandle(mParentAnnotations?.ParentPage?.ParentPages?.ParentDocument, stackCount + 1);
        }

        #endregion DocuWorksメソッド

        #region プロパティ

        /// <summary>
        /// 親アノテーションコレクションを返します。
        /// </summary>
        public DocuWorksAnnotationCollection ParentAnnotations
        {
            get { return mParentAnnotations; }
        }
        /// <summary>
        /// アノテーションの番号
        /// </summary>
        public int No
        {
            get { return mNo; }
            // Only code in the same assembly can change the number; Info, Remove and UnGroup all
            // address the annotation by it, so a changed number changes which annotation they
            // reach.
            internal set { mNo = value; } 
        }
        /// <summary>
        /// キー (開いているドキュメントごとに一意の文字列)
        /// </summary>
        public string Key
        {
            get { return mKey; }
        }
        /// <summary>
        /// アノテーション情報を返します。(未取得の場合は取得します)
        /// </summary>
        public XDW_ANNOTATION_INFO Info
        {
            get
            {
                // The first read calls XDW_GetAnnotationInformation with the document handle, page
                // number, parent handle and mNo. Later reads return the stored object until
                // ClearInfo sets it to null, and a non-zero result throws.
                ValidateDocumentHandle();
                if (mInfo == null)
                {
                    int resultApi = XDW_GetAnnotationInformation(_DocumentHandle, _PageNo, _ParentAnnotationHandle, mNo, ref mInfo);
                    if (resultApi != 0)
                        throw new DocuWorksException(resultApi, "アノテーション情報の取得に失敗しました。");
                }
                return mInfo;
            }
        }
        /// <summary>
        /// アノテーション属性インスタンスを返します。
        /// </summary>
        public DocuWorksAnnotationAttribute Attributes
        {
            get { return mAttributes; }
        }
        /// <summary>
        /// アノテーションカスタム属性インスタンスを返します。
        /// </summary>
        public DocuWorksAnnotationCustomAttribute CustomAttributes
        {
            get { return mCustomAttributes; }
        }
        /// <summary>
        /// アノテーションユーザー属性インスタンスを返します。
        /// </summary>
        public DocuWorksAnnotationUserAttribute UserAttributes
        {
            get { return mUserAttributes; }
        }
        /// <summary>
        /// 子アノテーションを返します。
        /// </summary>
        public DocuWorksAnnotationCollection Annotations
        {
            get { return mAnnotations; }
        }

        #endregion プロパティ

        #region メソッド

        /// <summary>
        /// 取得済みのアノテーション情報をクリアします。
        /// </summary>
        public void ClearInfo()
        {
            // Drops the stored information and the cached position and size, then walks up: each
            // parent annotation's ClearInfo clears its own data and calls its parent's, so a
            // grandchild clears itself, its parent and the top-level annotation, stopping at one
            // that sits directly on a page.
            mInfo = null;
            mAttributes.ClearPositionAndSize();
            if ((mParentAnnotations != null) && (mParentAnnotations.ParentAnnotation != null))
            {
                mParentAnnotations.ParentAnnotation.ClearInfo();
            }
        }
        /// <summary>
        /// アノテーションを固定します。
        /// </summary>
        /// <param name="starch">固定の指定</param>
        public void Starch(XDW_STARCH starch)
        {
            ValidateDocumentHandle();
            // Info.Handle may fetch the information first; the document handle is checked before
            // that happens.
            int resultApi = DocuWorksAPI.XDW_StarchAnnotation(_DocumentHandle, Info.Handle, starch);
            if (resultApi != 0)
                throw new DocuWorksException(resultApi, "アノテーション固定の設定に失敗しました。");
        }

        /// <summary>
        /// <親>configに記載されている原点
        /// </summary>
        public ORIGIN_TYPE ParentOrigin
        {
            // _FitOnPage reads this value to pick the edge it aligns to when the annotation is
            // wider or taller than the page.
            get { return mParentOrigin; }
            set { mParentOrigin = value; }
        }
        /// <summary>
        /// configに記載されている原点
        /// </summary>
        public ORIGIN_TYPE Origin
        {
            // Only stored and returned here; _FitOnPage reads ParentOrigin, not this value.
            get { return mOrigin; }
            set { mOrigin = value; }
        }
        /// <summary>
        /// アノテーションをページ内に収めるフラグ
        /// </summary>
        public bool FitOnPage
        {
            get { return mFitOnPage; }
            set
            {
                // Setting true runs _FitOnPage at once; setting false only records the flag and
                // leaves the annotation where it is.
                mFitOnPage = value;
                if (mFitOnPage)
                {
                    _FitOnPage();
                }
            }
        }
        /// <summary>
        /// 追加済みフラグ
        /// </summary>
        public bool IsAdded
        {
            get { return mAdded; }
        }
        /// <summary>
        /// propCollectTextで取得したテキスト
        /// </summary>
        public string[][][] CapturedTexts { get; internal set; }
        /// <summary>
        /// 正規表現
        /// </summary>
        public enum CAPTURED_TYPE : int
        {
            /// <summary>
            /// Declaration order gives None 0, Regex 1 and RegexGlobalMatch 2.
            /// </summary>
            None,
            Regex,
            RegexGlobalMatch,
        }
        /// <summary>
        /// propCollectTextの正規表現
        /// </summary>
        public CAPTURED_TYPE[] CapturedTypes { get; internal set; }

        /// <summary>
        /// アノテーションを削除する
        /// </summary>
        public void Remove()
        {
            // Only an instance with a parent collection and a number above 0 can be removed; the
            // collection does the work by number, so an instance built by the private constructor
            // does nothing.
            if ((mParentAnnotations != null) && (0 < mNo))
            {
                mParentAnnotations.Remove(mNo);
            }
        }

        /// <summary>
        /// アノテーションをグループ化解除する
        /// </summary>
        public void UnGroup()
        {
            // Same guard as Remove; ungrouping is delegated to the collection by number.
            if ((mParentAnnotations != null) && (0 < mNo))
            {
                mParentAnnotations.UnGroup(mNo);
            }
        }

        /// <summary>
        /// アノテーションを1つページに収める。
        /// 
        /// ※アノテーションの形状によっては範囲外にアノテーションが残る可能性もあり得るけど、その辺は上手くやってく。
        /// (処理は必ず完了して正常終了する)
        /// </summary>
        private void _FitOnPage()
        {
            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage 開始");
                DocuWorks.DebugWriteLine();
            }

            // The flag is tested and set under thisForLock, and any call made while it is set
            // returns at once, so a re-entry during the attribute writes below does nothing.
            lock (thisForLock)
            {
                if (mFitOnPageProcessFlg)
                {
                    if (DocuWorks.Debug)
                    {
                        DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage 終了: 処理中の為、何もしない");
                        DocuWorks.DebugWriteLine();
                    }
                    return;
                }
                mFitOnPageProcessFlg = true;
            }
            // Every return inside this try, including the two early exits below, passes through
            // the outer finally, which clears the flag again.
            try
            {

                //========================================================
                // アノテーションをページ内に収めないオプションの指定がされていない
                //========================================================
                if (!mFitOnPage)
                {
                    if (DocuWorks.Debug)
                    {
                        DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage 終了: アノテーションをページ内に収めるオプションが指定されていない為、何もしない");
                        DocuWorks.DebugWriteLine();
                    }
                    return;
                }

                //========================================================
                // 親のページのサイズを取得
                //========================================================
                int pageWidth = 0;
                int pageHeight = 0;
                // Page size comes from the parent page's Info; with no page, or a width or height
                // of 0, the method returns without moving anything.
                if (mParentAnnotations.ParentPage != null)
                {
                    pageWidth = mParentAnnotations.ParentPage.Info.Width.Value;
                    pageHeight = mParentAnnotations.ParentPage.Info.Height.Value;
                }
                //---------------------------------
                if ((pageWidth == 0) || (pageHeight == 0))
                {
                    if (DocuWorks.Debug)
                    {
                        DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage ページサイズが取得できなかった為、何もしない ※ 想定外");
                        DocuWorks.DebugWriteLine();
                    }
                    return;
                }

                //========================================================
                // 指定された値を退避
                // ※退避しないとAnnotation操作時に指定された値が間違った値になることがある
                //========================================================
                var attrib = Attributes;

                // The specified positions are saved before any write, and HorPos and VerPos are
                // first reset to them, so fitting starts from the position the caller asked for
                // rather than from where an earlier fit left the annotation.
                var horPosSpecified = attrib.HorPosSpecified.Value;
                var verPosSpecified = attrib.VerPosSpecified.Value;
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage X座標とY座標の指定された値を取得");
                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage horPosSpecified [{0}] → HorPosSpecified.Value [{1}]", horPosSpecified, attrib.HorPosSpecified.Value);
                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage verPosSpecified [{0}] → VerPosSpecified.Value [{1}]", verPosSpecified, attrib.VerPosSpecified.Value);
                    DocuWorks.DebugWriteLine();
                    DocuWorks.DebugWriteLine();
                }
                //------------------------------------------------
                // X座標
                if (attrib.HorPos.Value != horPosSpecified)
                {
                    attrib.HorPos.Value = horPosSpecified;
                }
                //------------------------------------------------
                // Y座標
                if (attrib.VerPos.Value != verPosSpecified)
                {
                    attrib.VerPos.Value = verPosSpecified;
                }
                //------------------------------------------------

                try
                {

                    //========================================================
                    // X軸左 or X軸右 どちらを原点にするかのチェック
                    //========================================================
                    if (DocuWorks.Debug)
                    {
                        // Horizontal values are in hundredths of a millimetre: HorPos is the left
                        // edge and HorPosRight the right edge. When the annotation is wider than
                        // the page it cannot fit, so a non-FUSEN annotation is aligned to the
                        // origin side and a FUSEN one only when it lies entirely off the page.
                        DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage アノテーションの幅とページの幅のチェック");
                        DocuWorks.DebugWriteLine();
                    }
                    //--------------------------------------------------------
                    if (pageWidth < attrib.Width.Value) // アノテーションの幅がページの幅より大きい
                    {
                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage   アノテーションの幅がページの幅より大きい");
                            DocuWorks.DebugWriteLine();
                        }
                        // The type test reads Info.AnnotationType, which can trigger the lazy
                        // information fetch on the first use.
                        if ((Info.AnnotationType.Value != XDW_AID.FUSEN) ||
                             ((Info.AnnotationType.Value == XDW_AID.FUSEN) && ((attrib.HorPosRight.Value < 0) || (pageWidth < attrib.HorPos.Value))))
                        {     // (付箋以外のアノテーション)          
                              // or
                              //   (付箋アノテーションで、アノテーションが完全にページ外(ページの左側 or ページの右側)に配置されている)
                            if (DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage     付箋以外のアノテーション or 付箋アノテーションで、アノテーションが完全にページ外(ページの左側 or ページの右側)に配置されている");
                                DocuWorks.DebugWriteLine();
                            }

                            if (DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage     アノテーションをページ内の何処に配置してもはみ出してしまうが、アノテーションの位置を原点に合わせる");
                                DocuWorks.DebugWriteLine();
                            }
                            // Left origins put the left edge at 0, right origins put the right
                            // edge at the page width; e.g. a page 21000 wide, an annotation 30000
                            // wide and RightTop give a right edge of 21000 and a left edge of
                            // -9000. Any other value moves nothing.
                            switch (mParentOrigin)
                            {
                                case ORIGIN_TYPE.LeftTop:
                                case ORIGIN_TYPE.LeftBottom:
                                    attrib.HorPos.Value = 0;
                                    break;
                                case ORIGIN_TYPE.RightTop:
                                case ORIGIN_TYPE.RightBottom:
                                    attrib.HorPosRight.Value = pageWidth;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {     // アノテーションの幅がページの幅以下
                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage   アノテーションの幅がページの幅以下");
                            DocuWorks.DebugWriteLine();
                        }
                        //----------------------------------------------------------
                        if (Info.AnnotationType.Value == XDW_AID.FUSEN)
                        {   // 付箋アノテーション
                            // A FUSEN annotation that fits is moved only when it lies wholly
                            // outside the page; one that merely overlaps an edge stays where it
                            // is.
                            if (DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage     付箋アノテーション");
                                DocuWorks.DebugWriteLine();
                            }
                            //----------------------------------------------------------
                            if (attrib.HorPosRight.Value < 0)
                            {  // アノテーションが完全にページ外(ページの左側)に配置されている
                                if (DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage       アノテーションが完全にページ外(ページの左側)に配置されている → アノテーションの位置をページの左端に合わせる");
                                    DocuWorks.DebugWriteLine();
                                }
                                attrib.HorPos.Value = 0;
                            }
                            else if (pageWidth < attrib.HorPos.Value)
                            {  // アノテーションが完全にページ外(ページの右側)に配置されている
                                if (DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage       アノテーションが完全にページ外(ページの右側)に配置されている → アノテーションの位置をページの右端に合わせる");
                                    DocuWorks.DebugWriteLine();
                                }
                                attrib.HorPosRight.Value = pageWidth;
                            }
                            //----------------------------------------------------------
                        }
                        else
                        {   // 付箋以外のアノテーション
                            // A non-FUSEN annotation that fits is moved only as far as needed to
                            // bring the overflowing side in, and the left side is tested first, so
                            // at most one edge is adjusted.
                            if (DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage     付箋以外のアノテーション");
                                DocuWorks.DebugWriteLine();
                            }
                            //----------------------------------------------------------
                            if (attrib.HorPos.Value < 0)
                            {  // アノテーションの左がページに収まっていない
                                if (DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage       アノテーションの左がはみ出している → アノテーションの位置をページの左端に合わせる");
                                    DocuWorks.DebugWriteLine();
                                }
                                attrib.HorPos.Value = 0;
                            }
                            else if (pageWidth < attrib.HorPosRight.Value)
                            {  // アノテーションの右がページに収まっていない
                                if (DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage       アノテーションの右がはみ出している → アノテーションの位置をページの右端に合わせる");
                                    DocuWorks.DebugWriteLine();
                                }
                                // E.g. a page 21000 wide and an annotation 5000 wide at HorPos
                                // 18000 give a right edge of 23000, so the right edge is set to
                                // 21000 and the left edge becomes 16000.
                                attrib.HorPosRight.Value = pageWidth;
                            }
                            //----------------------------------------------------------
                        }
                    }


                    //========================================================
                    // Y軸上 or Y軸下 どちらを原点にするかのチェック
                    //========================================================
                    if (DocuWorks.Debug)
                    {
                        // The vertical rule mirrors the horizontal one: VerPos is the top edge and
                        // VerPosBottom the bottom edge, with values growing downward, so a
                        // negative VerPos means the top sticks out above the page.
                        DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage アノテーションの高さとページの高さのチェック");
                        DocuWorks.DebugWriteLine();
                    }
                    //--------------------------------------------------------
                    if (pageHeight < attrib.Height.Value) // アノテーションの高さがページの高さより大きい
                    {
                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage   アノテーションの高さがページの高さより大きい");
                            DocuWorks.DebugWriteLine();
                        }

                        if ((Info.AnnotationType.Value != XDW_AID.FUSEN) ||
                             ((Info.AnnotationType.Value == XDW_AID.FUSEN) && ((attrib.VerPosBottom.Value < 0) || (pageHeight < attrib.VerPos.Value))))
                        {     // (付箋以外のアノテーション)                 
                              // or
                              //   (付箋アノテーションで、アノテーションが完全にページ外(ページの上側 or ページの下側)に配置されている)
                            if (DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage     付箋以外のアノテーション or 付箋アノテーションで、アノテーションが完全にページ外(ページの上側 or ページの下側)に配置されている");
                                DocuWorks.DebugWriteLine();
                            }

                            if (DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage     アノテーションをページ内の何処に配置してもはみ出してしまうが、アノテーションの位置を原点に合わせる");
                                DocuWorks.DebugWriteLine();
                            }
                            // Top origins put the top edge at 0, bottom origins put the bottom
                            // edge at the page height; e.g. height 29700, an annotation 35000 tall
                            // and LeftBottom give a top edge of -5300.
                            switch (mParentOrigin)
                            {
                                case ORIGIN_TYPE.LeftTop:
                                case ORIGIN_TYPE.RightTop:
                                    attrib.VerPos.Value = 0;
                                    break;
                                case ORIGIN_TYPE.LeftBottom:
                                case ORIGIN_TYPE.RightBottom:
                                    attrib.VerPosBottom.Value = pageHeight;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {     // アノテーションの高さがページの高さ以下
                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage   アノテーションの高さがページの高さ以下");
                            DocuWorks.DebugWriteLine();
                        }
                        //----------------------------------------------------------
                        if (Info.AnnotationType.Value == XDW_AID.FUSEN)
                        {   // 付箋アノテーション            
                            // A FUSEN annotation is moved vertically only when its bottom is above
                            // the page top or its top is below the page bottom.
                            if (DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage     付箋アノテーション");
                                DocuWorks.DebugWriteLine();
                            }
                            //----------------------------------------------------------
                            if (attrib.VerPosBottom.Value < 0)
                            {  // アノテーションが完全にページ外(ページの上側)に配置されている
                                if (DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage       アノテーションが完全にページ外(ページの上側)に配置されている → アノテーションの位置をページの上端に合わせる");
                                    DocuWorks.DebugWriteLine();
                                }
                                attrib.VerPos.Value = 0;
                            }
                            else if (pageHeight < attrib.VerPos.Value)
                            {  // アノテーションが完全にページ外(ページの下側)に配置されている
                                if (DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage       アノテーションが完全にページ外(ページの下側)に配置されている → アノテーションの位置をページの下端に合わせる");
                                    DocuWorks.DebugWriteLine();
                                }
                                attrib.VerPosBottom.Value = pageHeight;
                            }
                            //----------------------------------------------------------
                        }
                        else
                        {   // 付箋以外のアノテーション
                            if (DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage     付箋以外のアノテーション");
                                DocuWorks.DebugWriteLine();
                            }
                            //----------------------------------------------------------
                            if (attrib.VerPos.Value < 0)
                            {  // アノテーションの上がページに収まっていない
                                if (DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage       アノテーションの上がページに収まっていない → アノテーションの位置をページの上端に合わせる");
                                    DocuWorks.DebugWriteLine();
                                }
                                attrib.VerPos.Value = 0;
                            }
                            else if (pageHeight < attrib.VerPosBottom.Value)
                            {  // アノテーションの下がページに収まっていない
                                if (DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage       アノテーションの下がページに収まっていない → アノテーションの位置をページの下端に合わせる");
                                    DocuWorks.DebugWriteLine();
                                }
                                // Top overflow is tested before bottom; e.g. a page 29700 tall and
                                // an annotation 4000 tall at VerPos 27000 give a bottom of 31000,
                                // so the bottom is set to 29700 and the top becomes 25700.
                                attrib.VerPosBottom.Value = pageHeight;
                            }
                            //----------------------------------------------------------
                        }
                    }

                }
                finally
                {
                    //========================================================
                    // 指定された値を復元
                    // ※退避しないとアノテーション操作時に指定された値が間違った値になることがある
                    //========================================================
                    if (DocuWorks.Debug)
                    {
                        DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage X座標とY座標の指定された値を復元");
                        DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage horPosSpecified [{0}] → HorPosSpecified.Value [{1}]", horPosSpecified, attrib.HorPosSpecified.Value);
                        DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage verPosSpecified [{0}] → VerPosSpecified.Value [{1}]", verPosSpecified, attrib.VerPosSpecified.Value);
                        DocuWorks.DebugWriteLine();
                    }
                    // Restored in the inner finally, so the specified values come back even when
                    // one of the writes above throws.
                    attrib.HorPosSpecified.Value = horPosSpecified;
                    attrib.VerPosSpecified.Value = verPosSpecified;
                }
            }
            finally
            {
                // Cleared in the outer finally, so the next FitOnPage call can fit again even
                // after an exception or early return.
                mFitOnPageProcessFlg = false;
            }

            if (DocuWorks.Debug)
            {
                DocuWorks.DebugWriteLine("DocuWorksAnnotation.FitOnPage 終了");
                DocuWorks.DebugWriteLine();
            }
            //========================================================
        }

        #endregion メソッド

        /// <summary>
        /// 原点プロパティ
        /// </summary>
        public class PropertyOrigin
        {
            /// <summary>
            /// Holds one ORIGIN_TYPE and converts it to and from its English or Japanese name;
            /// without an argument the value is LeftTop.
            /// </summary>
            private ORIGIN_TYPE mValue = ORIGIN_TYPE.LeftTop;
            public PropertyOrigin()
            {
                mValue = ORIGIN_TYPE.LeftTop;
            }
            public PropertyOrigin(ORIGIN_TYPE value)
            {
                mValue = value;
            }
            public PropertyOrigin(string value)
            {
                // The string is tried as a Japanese name first. If that attempt throws a
                // DocuWorksException whose ErrorNo is -1, the English names are tried, any other
                // exception propagates, and a string the English parse also rejects throws from
                // En. E.g. 左下 gives LeftBottom on the first attempt.
                try
                {
                    Ja = value;
                    return;
                }
                catch (DocuWorksException exception) when (exception.ErrorNo == -1)
                {
                    // 無視して次の処理へ
                }

                En = value;
            }

            public ORIGIN_TYPE Value
            {
                get { return mValue; }
                set { mValue = value; }
            }
            public string En
            {
                get { return mValue.ToString(); }
                set
                {
                    try
                    {
                        // Enum.Parse is case-sensitive here and also accepts a numeric string, so
                        // "2" gives LeftBottom and a number with no name, such as "9", is stored
                        // as is; IsDefined() tells those apart. Every parse failure is rethrown as
                        // DocuWorksException with the given text.
                        mValue = (ORIGIN_TYPE)Enum.Parse(typeof(ORIGIN_TYPE), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("原点に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            public string Ja
            {
                // The cast to ORIGIN_TYPE_JA works because both enums share the values 0 to 3, so
                // RightBottom reads back as 右下; a value with no name prints as its number.
                get { return ((ORIGIN_TYPE_JA)mValue).ToString(); }
                set
                {
                    try
                    {
                        // Parses against the Japanese names and casts the result back to
                        // ORIGIN_TYPE, e.g. 右上 gives RightTop.
                        mValue = (ORIGIN_TYPE)Enum.Parse(typeof(ORIGIN_TYPE_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("原点に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            public bool IsDefined()
            {
                // True only for the four declared values; a number stored through a numeric string
                // gives false.
                return Enum.IsDefined(typeof(ORIGIN_TYPE), mValue);
            }
            public bool IsDefined(ORIGIN_TYPE value)
            {
                return Enum.IsDefined(typeof(ORIGIN_TYPE), value);
            }
            public bool IsDefined(ORIGIN_TYPE_JA value)
            {
                return Enum.IsDefined(typeof(ORIGIN_TYPE), (ORIGIN_TYPE)value);
            }
            /// <summary>
            /// The int overload works because int is the underlying type of ORIGIN_TYPE; e.g. 3 is
            /// true and 4 is false.
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(ORIGIN_TYPE), value);
            }
            public bool IsDefined(string value)
            {
                // A string counts only as an exact English or Japanese name, so a numeric string
                // such as "1" returns false here even though the En and Ja setters accept it.
                return Enum.IsDefined(typeof(ORIGIN_TYPE), value) || Enum.IsDefined(typeof(ORIGIN_TYPE_JA), value);
            }

            public bool HasFlag(ORIGIN_TYPE value)
            {
                // ORIGIN_TYPE has no Flags attribute, but HasFlag still tests bits: RightBottom
                // (3) contains RightTop (1) and LeftBottom (2), and LeftTop (0) is contained in
                // every value.
                return Value.HasFlag(value);
            }
            public bool HasFlag(ORIGIN_TYPE_JA value)
            {
                return Value.HasFlag((ORIGIN_TYPE)value);
            }
            public bool HasFlag(int value)
            {
                return Value.HasFlag((ORIGIN_TYPE)value);
            }
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text the same way as the string constructor and returns false,
                    // instead of throwing, when it names no origin.
                    return Value.HasFlag(new PropertyOrigin(value).Value);
                }
                catch
                { }
                return false;
            }
        }
        /// <summary>
        /// アノテーションの原点。
        /// </summary>
        public enum ORIGIN_TYPE
        {
            /// <summary>
            /// _FitOnPage groups LeftTop with LeftBottom for left alignment and LeftTop with
            /// RightTop for top alignment; the numbers are shared with ORIGIN_TYPE_JA.
            /// </summary>
            LeftTop = 0,
            RightTop = 1,
            LeftBottom = 2,
            RightBottom = 3,
        }
        /// <summary>
        /// アノテーションの原点。
        /// </summary>
        public enum ORIGIN_TYPE_JA
        {
            /// <summary>
            /// Each Japanese name takes its value from the English member, which keeps the two
            /// enums castable into each other.
            /// </summary>
            左上 = ORIGIN_TYPE.LeftTop,
            右上 = ORIGIN_TYPE.RightTop,
            左下 = ORIGIN_TYPE.LeftBottom,
            右下 = ORIGIN_TYPE.RightBottom,
        }
    }
}
