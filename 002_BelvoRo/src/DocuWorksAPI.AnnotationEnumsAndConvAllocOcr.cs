/*
 * Defines the annotation attribute and annotation type identifiers for the DocuWorks API. It also
 * holds part of a helper that copies managed OCR options, document-creation options and point
 * arrays into unmanaged memory. Each convAlloc overload builds the matching struct in a local
 * variable, allocates a block with AllocCoTaskMem and records every block in mAllocInfo. It then
 * copies the struct in with one final StructureToPtr call. The resulting address is exposed
 * through Pointer so a native call can take it. An instance fills its pointer at most once,
 * because every overload returns early once mPointer is non-zero; the constructors simply forward
 * to the matching overload.
 */
using System;
using System.Runtime.InteropServices;

namespace BelvoRo
{
#pragma warning disable IDE1006 // 命名規則違反
#pragma warning disable CA1401 // P/Invoke メソッドは、表示されている必要があります。
#pragma warning disable CA1028 // Enum ストレージは Int32 である必要があります。

    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// 属性
        /// </summary>
        public enum XDW_ATN
        {
            /// <summary>
            /// アトリビュートなし (範囲チェック対象外を示す)
            /// </summary>
            NO = -1,
            /// <summary>
            /// Members without an explicit value count up by one from the previous member, so the
            /// explicit assignments act as checkpoints: Text to BackColor run 0 to 7. Adding or
            /// removing a member inside a run shifts every later implicit value, and the subset
            /// enums below copy those values.
            /// </summary>
            Text = 0,
            FontName,
            FontStyle,
            FontSize,
            ForeColor,
            FontPitchAndFamily,
            FontCharSet,
            BackColor,
            /// <summary>
            /// Caption = 8 continues the run exactly; counting on from here, BorderStyle is 22 and
            /// LineSpace ends the run at 35, just before the next explicit value.
            /// </summary>
            Caption = 8,
            Url,
            XdwPath,
            ShowIcon,
            LinkType,
            XdwPage,
            Tooltip,
            Tooltip_String,
            XdwPath_Relative,
            XdwLink,
            LinkAtn_Title,
            OtherFilePath,
            OtherFilePath_Relative,
            MailAddress,
            BorderStyle,
            BorderWidth,
            BorderColor,
            BorderTransparent,
            BorderType,
            FillStyle,
            FillColor,
            FillTransparent,
            ArrowheadType,
            ArrowheadStyle,
            WordWrap,
            TextDirection,
            TextOrientation,
            LineSpace,
            /// <summary>
            /// AutoResize = 36 again matches the count; the run from here ends with Close at 71.
            /// </summary>
            AutoResize = 36,
            Invisible,
            PageFrom,
            XdwNameInXbd,
            TopField,
            BottomField,
            DateStyle,
            YearField,
            MonthField,
            DayField,
            BasisYearStyle,
            BasisYear,
            DateField_FirstChar,
            Alignment,
            LeftRightMargin,
            TopBottomMargin,
            VerPosition,
            StartingNumber,
            Digit,
            PageRange,
            BeginningPage,
            EndingPage,
            Zoom,
            ImageFile,
            Points,
            DateFormat,
            DateOrder,
            TextSpacing,
            TextTopMargin,
            TextLeftMargin,
            TextBottomMargin,
            TextRightMargin,
            TextAutoResizeHeight,
            GUID,
            CustomData,
            Close,
            /// <summary>
            /// FontStyleItalic = 72 continues right after Close = 71; counting on, FillColorFusen
            /// is 78 and TextRecursiveOnFusen is 104.
            /// </summary>
            FontStyleItalic = 72,
            FontStyleBold,
            FontStyleUnderline,
            FontStyleStrikeOut,
            FontPitch,
            FontFamily,
            FillColorFusen,
            StampDate,
            /// <summary>
            /// HorPos, VerPos, Width and Height fall on 80 to 83; these are the members every
            /// subset enum below reuses.
            /// </summary>
            HorPos,
            VerPos,
            Width,
            Height,
            HorPosRight,
            VerPosBottom,
            HorPosOrigin,
            VerPosOrigin,
            HorPosPageBased,
            VerPosPageBased,
            HorPosOriginPageBased,
            VerPosOriginPageBased,
            Left,
            Top,
            Right,
            Bottom,
            HorPosSpecified,
            VerPosSpecified,
            HorVec,
            VerVec,
            HorPosStart,
            VerPosStart,
            Key,
            TextOnFusen,
            TextRecursiveOnFusen,
        }

        /// <summary>
        /// Each member takes its number from XDW_ATN, so a value cast between this enum and XDW_ATN
        /// keeps the same integer; for example, XDW_ATN_ARC.HorPos is 80 and BorderStyle is 22.
        /// Only the listed attributes have names here, so casting any other XDW_ATN value gives an
        /// unnamed number.
        /// </summary>
        public enum XDW_ATN_ARC
        {
            BorderStyle = XDW_ATN.BorderStyle,
            BorderWidth = XDW_ATN.BorderWidth,
            BorderColor = XDW_ATN.BorderColor,
            FillStyle = XDW_ATN.FillStyle,
            FillColor = XDW_ATN.FillColor,
            FillTransparent = XDW_ATN.FillTransparent,
            HorPos = XDW_ATN.HorPos,
            VerPos = XDW_ATN.VerPos,
            Width = XDW_ATN.Width,
            Height = XDW_ATN.Height,
        }

        /// <summary>
        /// ピクチャ専用
        /// </summary>
        public enum XDW_ATN_BITMAP
        {
            /// <summary>
            /// Same scheme as XDW_ATN_ARC, limited to the position and size attributes 80 to 83.
            /// </summary>
            HorPos = XDW_ATN.HorPos,
            VerPos = XDW_ATN.VerPos,
            Width = XDW_ATN.Width,
            Height = XDW_ATN.Height,
        }

        /// <summary>
        /// Position and size only, with the XDW_ATN numbers 80 to 83, identical in values to
        /// XDW_ATN_BITMAP and XDW_ATN_GROUP.
        /// </summary>
        public enum XDW_ATN_CUSTOM
        {
            HorPos = XDW_ATN.HorPos,
            VerPos = XDW_ATN.VerPos,
            Width = XDW_ATN.Width,
            Height = XDW_ATN.Height,
        }

        /// <summary>
        /// Adds FillColorFusen (78) and AutoResize (36) to the position and size attributes;
        /// because all values are borrowed from XDW_ATN, both enums stay in step if XDW_ATN
        /// changes.
        /// </summary>
        public enum XDW_ATN_FUSEN
        {
            FillColorFusen = XDW_ATN.FillColorFusen,
            AutoResize = XDW_ATN.AutoResize,
            HorPos = XDW_ATN.HorPos,
            VerPos = XDW_ATN.VerPos,
            Width = XDW_ATN.Width,
            Height = XDW_ATN.Height,
        }

        /// <summary>
        /// Position and size only, values 80 to 83 taken from XDW_ATN.
        /// </summary>
        public enum XDW_ATN_GROUP
        {
            HorPos = XDW_ATN.HorPos,
            VerPos = XDW_ATN.VerPos,
            Width = XDW_ATN.Width,
            Height = XDW_ATN.Height,
        }

        /// <summary>
        /// アノテーションID	
        /// </summary>
        public enum XDW_AID
        {
            /// <summary>
            /// アノテーションなし (アノテーション情報が空)
            /// </summary>
            NONE = 0,
            /// <summary>
            /// IDs are given in hex and are not consecutive, so no member can be derived from
            /// another by counting; NONE = 0 marks an empty annotation and is the only member not
            /// written in hex.
            /// </summary>
            FUSEN = 0x801A,
            TEXT = 0x8011,
            STAMP = 0x8033,
            STRAIGHTLINE = 0x803c,
            RECTANGLE = 0x803d,
            ARC = 0x803e,
            POLYGON = 0x8042,
            MARKER = 0x801B,
            LINK = 0xc02f,
            PAGEFORM = 0x802e,
            OLE = 0x800F,
            BITMAP = 0x803F,
            RECEIVEDSTAMP = 0x8040,
            CUSTOM = 0x8045,
            TITLE = 0x8046,
            GROUP = 0x8047,
        }

        /// <summary>
        /// アノテーションID(日本語版)
        /// </summary>
        public enum XDW_AID_JA
        {
            /// <summary>
            /// Each member has the same number as the XDW_AID member in the same position, so an
            /// integer cast between the two enums maps, for example, XDW_AID.FUSEN (0x801A) to 付箋.
            /// There is no counterpart of NONE, so casting XDW_AID.NONE gives the unnamed value 0.
            /// </summary>
            付箋 = 0x801A,
            テキスト = 0x8011,
            日付印 = 0x8033,
            直線 = 0x803c,
            矩形 = 0x803d,
            楕円 = 0x803e,
            多角形 = 0x8042,
            マーカー = 0x801B,
            リンク = 0xc02f,
            ページフォーム = 0x802e,
            OLE = 0x800F,
            ビットマップ = 0x803F,
            受領印 = 0x8040,
            カスタム = 0x8045,
            タイトル = 0x8046,
            グループ = 0x8047,
        }

        /// <summary>
        /// 垂直位置
        /// </summary>
        public enum XDW_ALIGN_VER
        {
            /// <summary>
            /// Explicit values 0 and 1; XDW_ALIGN_VER_JA uses the same pair, so a cast maps TOP to
            /// 上 and BOTTOM to 下.
            /// </summary>
            TOP = 0,
            BOTTOM = 1,
        }

        /// <summary>
        /// 垂直位置(日本語版)
        /// </summary>
        public enum XDW_ALIGN_VER_JA
        {
            上 = 0,
            下 = 1,
        }

        /// <summary>
        /// 水平位置
        /// </summary>
        public enum XDW_ALIGN_HOR
        {
            /// <summary>
            /// Values 0 to 2 in left-to-right order, mirrored by XDW_ALIGN_HOR_JA, so HCENTER (1)
            /// casts to 中央.
            /// </summary>
            LEFT = 0,
            HCENTER = 1,
            RIGHT = 2,
        }

        /// <summary>
        /// 水平位置(日本語版)
        /// </summary>
        public enum XDW_ALIGN_HOR_JA
        {
            左 = 0,
            中央 = 1,
            右 = 2,
        }

        private partial class ConvAlloc : IDisposable
        {
            /// <summary>
            /// Returns the unmanaged block filled by convAlloc, or IntPtr.Zero while nothing has
            /// been allocated, which is the state every overload's guard tests for.
            /// </summary>
            public IntPtr Pointer { get { return mPointer; } }
            public enum OPTION_INTEGER
            {
                Length,
                Value,
            }
            public enum OPTION_STRING
            {
                Ansi,
                Unicode
            }

            /// <summary>
            /// XDW_OCR_OPTION_V5_EXのアロケーション
            /// 既にPointerがある、optionが無い場合は何もしない
            /// </summary>
            public void convAlloc(BelvoRo.DocuWorksAPI.XDW_OCR_OPTION_V5_EX ocrOption)
            {
                // Builds the struct in a local value and writes it to unmanaged memory only at the
                // end. Because the struct is a value type, a field changed after the final
                // StructureToPtr would not reach the native copy, so every assignment must stay
                // above it.
                _XDW_OCR_OPTION_V5_EX structInfo;
                // Guard shared by every overload: once an instance owns a block, any further call
                // of any overload is ignored, and a null option leaves Pointer at IntPtr.Zero.
                if (mPointer != IntPtr.Zero || ocrOption == null) return;

                structInfo = new _XDW_OCR_OPTION_V5_EX();
                // The block is sized from the marshalled layout rather than the managed size. It
                // is added to mAllocInfo straight away, so it is listed even if a later step
                // throws.
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_OCR_OPTION_V5_EX>(structInfo));
                mAllocInfo.Add(mPointer);

                /* サイズ */
                structInfo.nSize = Marshal.SizeOf<_XDW_OCR_OPTION_V5_EX>(structInfo);
                 
                /* DWORD */
                structInfo.nNoiseReduction = (int)ocrOption.NoiseReduction.Value;
                // Each setting is read through .Value and cast to int to fill the DWORD fields;
                // nSize above already holds the same byte count used for the allocation.
                structInfo.nLanguage = (int)ocrOption.Language.Value;
                structInfo.nInsertSpaceCharacter = (int)ocrOption.InsertSpaceCharacter.Value;
                structInfo.nJapaneseKnowledgeProcessing = (int)ocrOption.JapaneseKnowledgeProcessing.Value;
                structInfo.nForm = (int)ocrOption.Form.Value;
                structInfo.nColumn = (int)ocrOption.Column.Value;
                structInfo.nDisplayProcess = (int)ocrOption.DisplayProcess.Value;
                structInfo.nAutoDeskew = (int)ocrOption.AutoDeskew.Value;

                // Count and pointer are reset first, so a null or empty AreaRects yields nAreaNum
                // = 0 and a null pAreaRects.
                structInfo.nAreaNum = 0;
                structInfo.pAreaRects = IntPtr.Zero;

                if (ocrOption.AreaRects != null && ocrOption.AreaRects.Length > 0)
                {
                    _XDW_RECT _XDW_ReCT        = new _XDW_RECT();
                            
                    //_XDW_RECT配列文
                    structInfo.nAreaNum = ocrOption.AreaRects.Length;
                    // pAreaRects does not point at the rectangles directly. It gets a
                    // pointer-sized cell (4 bytes in a 32-bit process, 8 in a 64-bit one), and the
                    // address of the rectangle array is written into that cell below, so the
                    // native struct sees two levels of indirection. Contrast pLineRect in the
                    // XDW_OCR_TEXTINFO overload, which points straight at its array.
                    structInfo.pAreaRects = Marshal.AllocCoTaskMem(Marshal.SizeOf<IntPtr>(mPointer));
                    mAllocInfo.Add(structInfo.pAreaRects);
                            
                    IntPtr pointer = Marshal.AllocCoTaskMem( Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * structInfo.nAreaNum);          //配列本体(要素数 × Recrの構造体サイズ)
                    // The array address goes into the cell allocated above; the cell and the array
                    // are separate blocks, and both are added to mAllocInfo.
                    Marshal.WriteIntPtr(structInfo.pAreaRects, pointer);
                    mAllocInfo.Add(pointer);

                    // The same _XDW_ReCT value is reused on every pass; all four edges are
                    // overwritten before each copy, so nothing carries over from the previous
                    // rectangle.
                    for (int i = 0; i < structInfo.nAreaNum; i++)
                    {
                                
                        _XDW_ReCT.left = (ocrOption.AreaRects[i].Left.Value);
                        _XDW_ReCT.top = (ocrOption.AreaRects[i].Top.Value);
                        _XDW_ReCT.right = (ocrOption.AreaRects[i].Right.Value);
                        _XDW_ReCT.bottom = (ocrOption.AreaRects[i].Bottom.Value);
                       
                                
                        // Element i starts i rect sizes past the array start: if a rect marshals
                        // to S bytes, AreaRects[2] lands at pointer + 2S. fDeleteOld is false
                        // because the target bytes come fresh from AllocCoTaskMem and hold nothing
                        // to release.
                        Marshal.StructureToPtr(_XDW_ReCT, pointer + Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * i, false);
                    }
                }
                /* 文書領域指定 */


                structInfo.nPriority = (int)ocrOption.Priority.Value;

                // Single copy of the finished struct, including the pAreaRects value set above,
                // into the block allocated first.
                Marshal.StructureToPtr(structInfo, mPointer, false);
            }

            /// <summary>
            /// XDW_OCR_OPTION_WRP構造体
            /// </summary>
            public void convAlloc(DocuWorksAPI.XDW_OCR_OPTION_WRP ocrOption)
            {
                // Same pattern as the V5_EX overload but with only scalar settings: there are no
                // area rectangles, so this overload makes exactly one allocation.
                _XDW_OCR_OPTION_WRP structInfo;
                if (mPointer != IntPtr.Zero || ocrOption == null) return;

                structInfo = new _XDW_OCR_OPTION_WRP();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_OCR_OPTION_WRP>(structInfo));
                mAllocInfo.Add(mPointer);

                /* サイズ */
                structInfo.nSize = Marshal.SizeOf<_XDW_OCR_OPTION_WRP>(structInfo);

                /* DWORD */
                structInfo.nNoiseReduction = (int)ocrOption.NoiseReduction.Value;
                structInfo.nLanguage = (int)ocrOption.Language.Value;
                structInfo.nInsertSpaceCharacter = (int)ocrOption.InsertSpaceCharacter.Value;
                structInfo.nForm = (int)ocrOption.Form.Value;
                structInfo.nColumn = (int)ocrOption.Column.Value;
                structInfo.nAutoDeskew = (int)ocrOption.AutoDeskew.Value;
                structInfo.nPriority = (int)ocrOption.Priority.Value;

                // The local struct is complete here, so this one copy is all the native side
                // receives.
                Marshal.StructureToPtr(structInfo, mPointer, false);
            }

            /// <summary>
            /// XDW_OCR_OPTION_WRP構造体
            /// </summary>
            public ConvAlloc(DocuWorksAPI.XDW_OCR_OPTION_WRP ocrOption)
            {
                // Constructors only forward to convAlloc. With a null option the instance is
                // created with Pointer still IntPtr.Zero, and a later convAlloc call on it can
                // still fill it.
                convAlloc(ocrOption);
            }

            /// <summary>
            /// XDW_OCR_OPTION_FRE構造体
            /// </summary>
            public void convAlloc(DocuWorksAPI.XDW_OCR_OPTION_FRE ocrOption)
            {
                // Same steps as V5_EX, with DocumentType in place of the space,
                // knowledge-processing, form and column settings; area rectangles use the same
                // cell-then-array scheme.
                _XDW_OCR_OPTION_FRE structInfo;
                if (mPointer != IntPtr.Zero || ocrOption == null) return;

                structInfo = new _XDW_OCR_OPTION_FRE();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_OCR_OPTION_FRE>(structInfo));
                mAllocInfo.Add(mPointer);

                /* サイズ */
                structInfo.nSize = Marshal.SizeOf<_XDW_OCR_OPTION_FRE>(structInfo);

                /* DWORD */
                structInfo.nNoiseReduction = (int)ocrOption.NoiseReduction.Value;
                structInfo.nLanguage = (int)ocrOption.Language.Value;
                structInfo.nDocumentType = (int)ocrOption.DocumentType.Value;
                structInfo.nDisplayProcess = (int)ocrOption.DisplayProcess.Value;
                structInfo.nAutoDeskew = (int)ocrOption.AutoDeskew.Value;

                structInfo.nAreaNum = 0;
                structInfo.pAreaRects = IntPtr.Zero;

                if (ocrOption.AreaRects != null && ocrOption.AreaRects.Length > 0)
                {
                    _XDW_RECT _XDW_ReCT = new _XDW_RECT();

                    //_XDW_RECT配列文
                    structInfo.nAreaNum = ocrOption.AreaRects.Length;
                    // Pointer-sized cell that will hold the array address, as in the V5_EX
                    // overload.
                    structInfo.pAreaRects = Marshal.AllocCoTaskMem(Marshal.SizeOf<IntPtr>(mPointer));
                    mAllocInfo.Add(structInfo.pAreaRects);

                    // Array body for all rectangles; its address is stored into the cell, and both
                    // blocks join mAllocInfo.
                    IntPtr pointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * structInfo.nAreaNum);          //配列本体(要素数 × Recrの構造体サイズ)
                    Marshal.WriteIntPtr(structInfo.pAreaRects, pointer);
                    mAllocInfo.Add(pointer);

                    for (int i = 0; i < structInfo.nAreaNum; i++)
                    {

                        _XDW_ReCT.left = (ocrOption.AreaRects[i].Left.Value);
                        _XDW_ReCT.top = (ocrOption.AreaRects[i].Top.Value);
                        _XDW_ReCT.right = (ocrOption.AreaRects[i].Right.Value);
                        _XDW_ReCT.bottom = (ocrOption.AreaRects[i].Bottom.Value);
                                
                        // Rect i is copied at offset SizeOf(rect) × i into the block whose address
                        // the cell holds.
                        Marshal.StructureToPtr(_XDW_ReCT, pointer + Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * i, false);
                    }
                }
                /* 文書領域指定 */

                structInfo.nPriority = (int)ocrOption.Priority.Value;

                Marshal.StructureToPtr(structInfo, mPointer, false);
            }

            /// <summary>
            /// XDW_OCR_OPTION_FRE構造体
            /// </summary>
            public ConvAlloc(DocuWorksAPI.XDW_OCR_OPTION_FRE ocrOption)
            {
                convAlloc(ocrOption);
            }

            /// <summary>
            /// XDW_OCR_OPTION_V7構造体
            /// </summary>
            public void convAlloc(DocuWorksAPI.XDW_OCR_OPTION_V7 ocrOption)
            {
                // V7 keeps the V5_EX order of steps and appends the engine level, language mixed
                // rate and half-size character settings after the area rectangles.
                _XDW_OCR_OPTION_V7 structInfo;
                if (mPointer != IntPtr.Zero || ocrOption == null) return;

                structInfo = new _XDW_OCR_OPTION_V7();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_OCR_OPTION_V7>(structInfo));
                mAllocInfo.Add(mPointer);

                /* サイズ */
                structInfo.nSize = Marshal.SizeOf<_XDW_OCR_OPTION_V7>(structInfo);

                /* DWORD */
                structInfo.nNoiseReduction = (int)ocrOption.NoiseReduction.Value;
                structInfo.nLanguage = (int)ocrOption.Language.Value;
                structInfo.nInsertSpaceCharacter = (int)ocrOption.InsertSpaceCharacter.Value;
                // nJapaneseKnowledgeProcessing is always written as 0 here; nothing on the option
                // object is read for it.
                structInfo.nJapaneseKnowledgeProcessing = (int)0;
                structInfo.nForm = (int)ocrOption.Form.Value;
                structInfo.nColumn = (int)ocrOption.Column.Value;
                structInfo.nDisplayProcess = (int)ocrOption.DisplayProcess.Value;
                structInfo.nAutoDeskew = (int)ocrOption.AutoDeskew.Value;
                structInfo.nAreaNum = 0;
                structInfo.pAreaRects = IntPtr.Zero;

                if (ocrOption.AreaRects != null && ocrOption.AreaRects.Length > 0)
                {
                    _XDW_RECT _XDW_ReCT = new _XDW_RECT();

                    //_XDW_RECT配列文
                    structInfo.nAreaNum = ocrOption.AreaRects.Length;
                    // As in the other OCR overloads, pAreaRects gets a cell holding the array
                    // address rather than the array itself.
                    structInfo.pAreaRects = Marshal.AllocCoTaskMem(Marshal.SizeOf<IntPtr>(mPointer));
                    mAllocInfo.Add(structInfo.pAreaRects);

                    IntPtr pointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * structInfo.nAreaNum);          //配列本体(要素数 × Recrの構造体サイズ)
                    Marshal.WriteIntPtr(structInfo.pAreaRects, pointer);
                    mAllocInfo.Add(pointer);

                    for (int i = 0; i < structInfo.nAreaNum; i++)
                    {

                        _XDW_ReCT.left = (ocrOption.AreaRects[i].Left.Value);
                        _XDW_ReCT.top = (ocrOption.AreaRects[i].Top.Value);
                        _XDW_ReCT.right = (ocrOption.AreaRects[i].Right.Value);
                        _XDW_ReCT.bottom = (ocrOption.AreaRects[i].Bottom.Value);

                        Marshal.StructureToPtr(_XDW_ReCT, pointer + Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * i, false);
                    }
                }
                // These fields are set after the rectangle block, so they are in place before the
                // single StructureToPtr below.
                structInfo.nPriority = (int)ocrOption.Priority.Value;
                structInfo.nEngineLevel = (int)ocrOption.EngineLevel.Value;
                structInfo.nLanguageMixedRate = (int)ocrOption.LanguageMixedRate.Value;
                structInfo.nHalfSizeChar = (int)ocrOption.HalfSizeChar.Value;

                Marshal.StructureToPtr(structInfo, mPointer, false);
            }

            /// <summary>
            /// XDW_OCR_OPTION_V7構造体
            /// </summary>
            public ConvAlloc(DocuWorksAPI.XDW_OCR_OPTION_V7 ocrOption)
            {
                convAlloc(ocrOption);
            }

            /// <summary>
            /// XDW_OCR_OPTION_FRE_V7構造体
            /// </summary>
            public void convAlloc(DocuWorksAPI.XDW_OCR_OPTION_FRE_V7 ocrOption)
            {
                // Mirrors the FRE overload step for step and adds only nEngineLevel at the end.
                _XDW_OCR_OPTION_FRE_V7 structInfo;
                if (mPointer != IntPtr.Zero || ocrOption == null) return;

                structInfo = new _XDW_OCR_OPTION_FRE_V7();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_OCR_OPTION_FRE_V7>(structInfo));
                mAllocInfo.Add(mPointer);

                /* サイズ */
                structInfo.nSize = Marshal.SizeOf<_XDW_OCR_OPTION_FRE_V7>(structInfo);

                /* DWORD */
                structInfo.nNoiseReduction = (int)ocrOption.NoiseReduction.Value;
                structInfo.nLanguage = (int)ocrOption.Language.Value;
                structInfo.nDocumentType = (int)ocrOption.DocumentType.Value;
                structInfo.nDisplayProcess = (int)ocrOption.DisplayProcess.Value;
                structInfo.nAutoDeskew = (int)ocrOption.AutoDeskew.Value;
                structInfo.nAreaNum = 0;
                structInfo.pAreaRects = IntPtr.Zero;

                if (ocrOption.AreaRects != null && ocrOption.AreaRects.Length > 0)
                {
                    _XDW_RECT _XDW_ReCT = new _XDW_RECT();

                    //_XDW_RECT配列文
                    structInfo.nAreaNum = ocrOption.AreaRects.Length;
                    structInfo.pAreaRects = Marshal.AllocCoTaskMem(Marshal.SizeOf<IntPtr>(mPointer));
                    mAllocInfo.Add(structInfo.pAreaRects);

                    // Array body sized nAreaNum × rect size; its address goes into the cell, and
                    // both blocks are recorded in mAllocInfo.
                    IntPtr pointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * structInfo.nAreaNum);          //配列本体(要素数 × Recrの構造体サイズ)
                    Marshal.WriteIntPtr(structInfo.pAreaRects, pointer);
                    mAllocInfo.Add(pointer);

                    for (int i = 0; i < structInfo.nAreaNum; i++)
                    {

                        _XDW_ReCT.left = (ocrOption.AreaRects[i].Left.Value);
                        _XDW_ReCT.top = (ocrOption.AreaRects[i].Top.Value);
                        _XDW_ReCT.right = (ocrOption.AreaRects[i].Right.Value);
                        _XDW_ReCT.bottom = (ocrOption.AreaRects[i].Bottom.Value);

                        Marshal.StructureToPtr(_XDW_ReCT, pointer + Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * i, false);
                    }
                }
                structInfo.nPriority = (int)ocrOption.Priority.Value;
                /* OCRエンジンレベル */
                structInfo.nEngineLevel = (int)ocrOption.EngineLevel.Value;

                // One final copy; every block allocated by this call is already listed in
                // mAllocInfo.
                Marshal.StructureToPtr(structInfo, mPointer, false);
            }

            /// <summary>
            /// XDW_OCR_OPTION_FRE_V7構造体
            /// </summary>
            public ConvAlloc(DocuWorksAPI.XDW_OCR_OPTION_FRE_V7 ocrOption)
            {
                convAlloc(ocrOption);
            }

            /// <summary>
            /// XDW_OCR_OPTION_V9構造体
            /// </summary>
            public void convAlloc(DocuWorksAPI.XDW_OCR_OPTION_V9 ocrOption)
            {
                // Like V7 without JapaneseKnowledgeProcessing and LanguageMixedRate: scalar
                // settings first, then the optional area-rectangle block, then Priority,
                // EngineLevel and HalfSizeChar.
                _XDW_OCR_OPTION_V9 structInfo;
                if (mPointer != IntPtr.Zero || ocrOption == null) return;

                structInfo = new _XDW_OCR_OPTION_V9();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_OCR_OPTION_V9>(structInfo));
                mAllocInfo.Add(mPointer);

                /* サイズ */
                structInfo.nSize = Marshal.SizeOf<_XDW_OCR_OPTION_V9>(structInfo);

                /* DWORD */
                structInfo.nNoiseReduction = (int)ocrOption.NoiseReduction.Value;
                structInfo.nLanguage = (int)ocrOption.Language.Value;
                structInfo.nInsertSpaceCharacter = (int)ocrOption.InsertSpaceCharacter.Value;
                structInfo.nForm = (int)ocrOption.Form.Value;
                structInfo.nColumn = (int)ocrOption.Column.Value;
                structInfo.nDisplayProcess = (int)ocrOption.DisplayProcess.Value;
                structInfo.nAutoDeskew = (int)ocrOption.AutoDeskew.Value;

                structInfo.nAreaNum = 0;
                structInfo.pAreaRects = IntPtr.Zero;

                if (ocrOption.AreaRects != null && ocrOption.AreaRects.Length > 0)
                {
                    _XDW_RECT _XDW_ReCT = new _XDW_RECT();

                    //_XDW_RECT配列文
                    structInfo.nAreaNum = ocrOption.AreaRects.Length;
                    // Pointer-sized cell for the array address, the same two-level layout as the
                    // other OCR option overloads.
                    structInfo.pAreaRects = Marshal.AllocCoTaskMem(Marshal.SizeOf<IntPtr>(mPointer));
                    mAllocInfo.Add(structInfo.pAreaRects);

                    IntPtr pointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * structInfo.nAreaNum);          //配列本体(要素数 × Recrの構造体サイズ)
                    Marshal.WriteIntPtr(structInfo.pAreaRects, pointer);
                    mAllocInfo.Add(pointer);

                    for (int i = 0; i < structInfo.nAreaNum; i++)
                    {

                        _XDW_ReCT.left = (ocrOption.AreaRects[i].Left.Value);
                        _XDW_ReCT.top = (ocrOption.AreaRects[i].Top.Value);
                        _XDW_ReCT.right = (ocrOption.AreaRects[i].Right.Value);
                        _XDW_ReCT.bottom = (ocrOption.AreaRects[i].Bottom.Value);

                        Marshal.StructureToPtr(_XDW_ReCT, pointer + Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * i, false);
                    }
                }
                /* 文書領域指定 */

                structInfo.nPriority = (int)ocrOption.Priority.Value;
                /* OCRエンジンレベル */
                structInfo.nEngineLevel = (int)ocrOption.EngineLevel.Value;

                /* 半角文字検出モード */
                structInfo.nHalfSizeChar = (int)ocrOption.HalfSizeChar.Value;

                // Copies the struct last, after every field including nHalfSizeChar has been set.
                Marshal.StructureToPtr(structInfo, mPointer, false);
            }

            /// <summary>
            /// XDW_OCR_OPTION_V9構造体
            /// </summary>
            public ConvAlloc(DocuWorksAPI.XDW_OCR_OPTION_V9 ocrOption)
            {
                convAlloc(ocrOption);
            }
            /// <summary>
            /// XDW_OCRIMAGE_OPTION構造体
            /// </summary>
            public void convAlloc(DocuWorksAPI.XDW_OCRIMAGE_OPTION ocrImageOption)
            {
                // Scalar-only struct holding DPI, noise reduction and priority: one allocation and
                // one copy.
                _XDW_OCRIMAGE_OPTION structInfo;
                if (mPointer != IntPtr.Zero || ocrImageOption == null) return;

                structInfo = new _XDW_OCRIMAGE_OPTION();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_OCRIMAGE_OPTION>(structInfo));
                mAllocInfo.Add(mPointer);

                structInfo.nSize = Marshal.SizeOf<_XDW_OCRIMAGE_OPTION>(structInfo);
                // Dpi is assigned without a cast, while the other two settings are cast to int.
                structInfo.nDpi = ocrImageOption.Dpi.Value;
                structInfo.nNoiseReduction = (int)ocrImageOption.NoiseReduction.Value;
                structInfo.nPriority = (int)ocrImageOption.Priority.Value;

                Marshal.StructureToPtr(structInfo, this.mPointer, false);
            }

            /// <summary>
            /// XDW_OCRIMAGE_OPTION構造体
            /// </summary>
            public ConvAlloc(DocuWorksAPI.XDW_OCRIMAGE_OPTION ocrImageOption)
            {
                convAlloc(ocrImageOption);
            }
            /// <summary>
            /// XDW_OCR_TEXTINFO構造体
            /// </summary>
            public void convAlloc(DocuWorksAPI.XDW_OCR_TEXTINFO ocrTextInfo)
            {
                // Copies text-layout data: width, height, charset, the text and an optional array
                // of line rectangles.
                _XDW_OCR_TEXTINFO structInfo;
                if (mPointer != IntPtr.Zero || ocrTextInfo == null) return;

                structInfo = new _XDW_OCR_TEXTINFO();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_OCR_TEXTINFO>(structInfo));
                mAllocInfo.Add(mPointer);
                /* サイズ */
                structInfo.nSize = Marshal.SizeOf<_XDW_OCR_TEXTINFO>(structInfo);

                structInfo.nWidth = ocrTextInfo.Width.Value;
                structInfo.nHeight = ocrTextInfo.Height.Value;
                structInfo.charset = (int)ocrTextInfo.Charset.Value;

                // The text is handed over as part of the struct and converted to native form by
                // the final StructureToPtr.
                structInfo.lpszText = ocrTextInfo.Text.Value;

                // Reset first, so a null or empty LineRect gives a zero count and a null pointer.
                structInfo.nLineRect = 0;
                structInfo.pLineRect = IntPtr.Zero;

                if (ocrTextInfo.LineRect != null && ocrTextInfo.LineRect.Length > 0)
                {
                    _XDW_RECT _XDW_ReCT = new _XDW_RECT();

                    //_XDW_RECT配列文
                    structInfo.nLineRect = ocrTextInfo.LineRect.Length;

                    // Unlike the OCR option overloads, pLineRect points straight at the rectangle
                    // array, with no intermediate pointer cell; with 4 lines of S bytes each, the
                    // block is 4S bytes.
                    structInfo.pLineRect = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * structInfo.nLineRect);          //配列本体(要素数 × Recrの構造体サイズ)
                    mAllocInfo.Add(structInfo.pLineRect);

                    for (int i = 0; i < structInfo.nLineRect; i++)
                    {

                        _XDW_ReCT.left = (ocrTextInfo.LineRect[i].Left.Value);
                        _XDW_ReCT.top = (ocrTextInfo.LineRect[i].Top.Value);
                        _XDW_ReCT.right = (ocrTextInfo.LineRect[i].Right.Value);
                        _XDW_ReCT.bottom = (ocrTextInfo.LineRect[i].Bottom.Value);

                        // Offsets are computed from pLineRect itself, the same address stored in
                        // the struct, so line i begins i rect sizes in.
                        Marshal.StructureToPtr(_XDW_ReCT, structInfo.pLineRect + Marshal.SizeOf<_XDW_RECT>(_XDW_ReCT) * i, false);
                    }
                }

                Marshal.StructureToPtr(structInfo, mPointer, false);
            }

            /// <summary>
            /// XDW_OCR_TEXTINFO構造体
            /// </summary>
            public ConvAlloc(DocuWorksAPI.XDW_OCR_TEXTINFO ocrTextInfo)
            {
                convAlloc(ocrTextInfo);
            }
            /// <summary>
            /// XDW_BEGIN_CREATE_OPTION構造体
            /// </summary>
            public void convAlloc(DocuWorksAPI.XDW_BEGIN_CREATE_OPTION createOption)
            {
                // Holds only the size and one flag; the block is allocated and copied once.
                _XDW_BEGIN_CREATE_OPTION structInfo;
                if (mPointer != IntPtr.Zero || createOption == null) return;

                structInfo = new _XDW_BEGIN_CREATE_OPTION();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<_XDW_BEGIN_CREATE_OPTION>(structInfo));
                mAllocInfo.Add(mPointer);
                /* サイズ */
                structInfo.nSize = Marshal.SizeOf<_XDW_BEGIN_CREATE_OPTION>(structInfo);

                structInfo.bNoUseSpecifiedApp = createOption.NoUseSpecifiedApp.Value;

                Marshal.StructureToPtr(structInfo, mPointer, false);
            }

            /// <summary>
            /// XDW_BEGIN_CREATE_OPTION構造体
            /// </summary>
            public ConvAlloc(DocuWorksAPI.XDW_BEGIN_CREATE_OPTION createOption)
            {
                convAlloc(createOption);
            }

            /// <summary>
            /// XDW_POINT構造体配列をアロケーションする
            /// </summary>
            public void convAlloc(DocuWorksAPI.XDW_POINT[] value)
            {
                // Unlike the struct overloads, this writes a bare array into mPointer with no size
                // header, so Pointer is the address of the first point and the count is not stored
                // in the block.
                _XDW_POINT structPoint;
                if (mPointer != IntPtr.Zero || value == null) return;

                //配列要素分のメモリを先に確保しておく
                mPointer = (IntPtr)Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(_XDW_POINT)) * value.Length);
                // The whole block of value.Length points is recorded as one allocation; for an
                // empty array the loop below never runs.
                mAllocInfo.Add(mPointer);

                structPoint = new _XDW_POINT();
                for (int i = 0; i < value.Length; i++)
                {
                    // Byte offset of point i; if a point marshals to S bytes, value[3] starts at
                    // 3S.
                    int offset = Marshal.SizeOf(typeof(_XDW_POINT)) * i;
                    structPoint.x = value[i].X.Value;
                    structPoint.y = value[i].Y.Value;

                    // structPoint is reused, with both x and y overwritten on each pass;
                    // fDeleteOld is false because the memory is fresh.
                    Marshal.StructureToPtr(structPoint, (IntPtr)mPointer + offset, false);
                }
            }

            /// <summary>
            /// XDW_POINT構造体配列をアロケーションする
            /// </summary>
            public ConvAlloc(DocuWorksAPI.XDW_POINT[] value)
            {
                convAlloc(value);
            }
        }
    }
    #pragma warning restore CA1028 // Enum ストレージは Int32 である必要があります。
    #pragma warning restore CA1401 // P/Invoke メソッドは、表示されている必要があります。
    #pragma warning restore IDE1006 // 命名規則違反
}
