/*
 * Exposes the attributes of one DocuWorks page form as typed property objects: its text, font,
 * colours, alignment, margins, page range, zoom and numbering. Each object reads its value from
 * the open document on first use and writes each change straight back. Every nested
 * PropertyAttribute class keeps a local mValue plus a link to the parent page form. Its Value
 * getter fetches the raw string once through XDW_GetPageFormAttribute, and its setter skips equal
 * values, validates, stores and calls XDW_SetPageFormAttribute. En, Ja and Any turn English names,
 * Japanese names, numbers and other types into Value, throwing DocuWorksException on input they
 * cannot use. Italic, bold, underline, strike-out, pitch and family have no storage of their own:
 * they edit bits of FontStyle or FontPitchAndFamily, and without a parent page form every object
 * only holds its value locally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static BelvoRo.DocuWorksAPI;

namespace BelvoRo
{
    /// <summary>
    /// ドキュワークスのページ環境の属性情報クラス
    /// </summary>
    public class DocuWorksPageFormAttribute : DocuWorksBase
    {
        // データメンバー
        private DocuWorksPageForm mParentPageForm;

        /// <summary>
        /// Every field in this block starts null and is created the first time its matching
        /// property is read. From then on that property hands out the same object, so its cached
        /// value and its link to mParentPageForm are shared by all callers, by the indexers and by
        /// the Japanese-named aliases.
        /// </summary>
        private PropertyAttributeString mText;                    // テキスト
        private PropertyAttributeString mFontName;                // フォント名
        private PropertyAttributeFontStyle mFontStyle;            // フォントスタイル
        private PropertyAttributeFontStyleItalic mFontStyleItalic;            // フォントスタイルイタリック
        private PropertyAttributeFontStyleBold mFontStyleBold;            // フォントスタイルボールド
        private PropertyAttributeFontStyleUnderline mFontStyleUnderline;            // フォントスタイル下線
        private PropertyAttributeFontStyleStrikeOut mFontStyleStrikeOut;            // フォントスタイル取り消し線
        private PropertyAttributeFontSize mFontSize;              // フォントサイズ

        private PropertyAttributeColor mForeColor;                // 文字色
        private PropertyAttributeFontPitchAndFamily mFontPitchAndFamily;  // フォントのピッチとファミリー
        private PropertyAttributeFontPitch mFontPitch;            // フォントのピッチ
        private PropertyAttributeFontFamily mFontFamily;          // フォントのファミリー
        private PropertyAttributeCharSet mFontCharSet;            // フォントの文字セット
        private PropertyAttributeBackColor mBackColor;            // 背景色

        private PropertyAttributeAlignHor mAlignment;             // 横位置
        private PropertyAttributeMargin mTopBottomMargin;         // 上下マージン
        private PropertyAttributeMargin mLeftRightMargin;         // 左右マージン
        private PropertyAttributePageRange mPageRange;            // ページ範囲
        private PropertyAttributeInt mBeginningPage;              // 開始ページ
        private PropertyAttributeInt mEndingPage;                 // 終了ページ
        private PropertyAttributeString mImageFile;               // 画像ファイル

        private PropertyAttributeZoom mZoom;                      // 表示倍率
        private PropertyAttributeAlignVer mVerPosition;           // 縦位置
        private PropertyAttributeInt mStartingNumber;             // 開始番号
        private PropertyAttributeInt mDigit;                      // 桁数


        // デフォルトコンストラクタ
        public DocuWorksPageFormAttribute()
        {
        }

        // コンストラクタ：属性値によって属性を作る
        public DocuWorksPageFormAttribute(string attributeName, string value)
            : this()
        {
            // The parameterless constructor leaves mParentPageForm null, so this assignment only
            // fills a detached property object and nothing reaches a document. The value is
            // handled as text: the Japanese form is tried first, then the English one.
            this[attributeName, XDW_ATYPE.STRING] = value;
        }

        // コンストラクタ：属性値によって属性を作る
        public DocuWorksPageFormAttribute(XDW_ATN attributeName, string value)
            : this()
        {
            // Same as the string overload but without the name lookup. An attribute id that
            // _Attribute has no case for leaves nothing set, because the switch default returns
            // before any property object is touched.
            this[attributeName, XDW_ATYPE.STRING] = value;
        }

        // コンストラクタ：親のページ環境からコンストラクトする
        public DocuWorksPageFormAttribute(DocuWorksPageForm pageForm)
        {
            // Binding the parent here is what lets each property object created later read from
            // and write to the document behind pageForm. No attribute object is created yet; each
            // one appears on the first read of its property.
            this.mParentPageForm = pageForm;
        }


        // プロパティ：ドキュワークスページ環境タイプ
        private XDW_PAGE_FORM _PageFormType
        {
            // Falls back to XDW_PAGE_FORM.HEADER when this object has no parent page form, the
            // same rule PropertyAttributeBase._PageFormType applies.
            get { return this.mParentPageForm?.Type ?? XDW_PAGE_FORM.HEADER; }
        }

        // プロパティ：親のページ環境情報管理
        public DocuWorksPageForm ParentPageForm
        {
            // Null for objects built by the parameterless or the name/value constructors, which is
            // how the property objects tell a detached holder from a document-backed one.
            get { return this.mParentPageForm; }
        }


        // アクセサ：属性値にアクセス
        public string this[string attributeName, XDW_ATYPE attributeType = XDW_ATYPE.STRING]
        {
            // Resolves the text name through PropertyAttributeName to an XDW_ATN and forwards it
            // to the id-based indexer, so both indexers end in the same _Attribute call and follow
            // the same rules.
            get { return this[(new PropertyAttributeName(attributeName).Value), attributeType]; }
            // A null value reaches _Attribute as a read, so assigning null neither clears nor
            // changes the attribute.
            set { this[(new PropertyAttributeName(attributeName).Value), attributeType] = value; }
        }

        // アクセサ：属性値にアクセス
        public string this[XDW_ATN attributeName, XDW_ATYPE attributeType = XDW_ATYPE.STRING]
        {
            // The getter passes no value, which _Attribute takes as a request to read only; the
            // setter passes the text, and a non-null text is what selects the write path.
            get { return _Attribute(attributeName, attributeType); }
            set { _Attribute(attributeName, attributeType, value); }
        }

        // 属性値にアクセスするメソッド
        private string _Attribute(XDW_ATN attributeName, XDW_ATYPE attributeType = XDW_ATYPE.STRING, string value = null)
        {
            // 入力値がintか？
            bool isInt = (attributeType == XDW_ATYPE.INT);

            // セットするのか取得するのか
            bool isSet = (value != null);

            // Each case follows one plan. With XDW_ATYPE.INT the text is parsed with int.Parse,
            // stored through Value, and the number is returned as text; int.Parse throws
            // FormatException on non-numeric text, and that exception is not caught here.
            // Otherwise the text goes to Ja, falls back to En on ErrorNo -1, and the Ja form is
            // returned. For example, FontSize with INT "105" stores 105 and returns "105", while
            // STRING "10.5" stores the same 105 and returns "10.5".
            switch (attributeName)
            {
                // テキスト
                case XDW_ATN.Text:
                    // Text has only a string form, so in this case the INT type is ignored and the
                    // value is handled as text.
                    if (isSet)
                    {
                        // The Japanese setter is tried first. Only a DocuWorksException whose
                        // ErrorNo is -1 sends the same text to the English setter; any other
                        // exception leaves this method.
                        try
                        {
                            Text.Ja = value;
                        }
                        catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                        {
                            Text.En = value;
                        }
                    }
                    // Reading back through Ja after a set returns the value as now held. That is
                    // the text just written, or the unchanged value when the set was skipped
                    // because it equalled the current one.
                    return Text.Ja;

                // フォント名
                case XDW_ATN.FontName:
                    // セットの場合
                    if (isSet)
                    {
                        try
                        {
                            // For a string attribute Ja and En both assign Value, so the English
                            // fallback repeats the same assignment.
                            FontName.Ja = value;
                        }
                        catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                        {
                            FontName.En = value;
                        }
                    }

                    // 取得して返す
                    return FontName.Ja;

                // フォントスタイル
                case XDW_ATN.FontStyle:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            FontStyle.Value = (XDW_FS)(int.Parse(value));
                        }

                        // Returns the raw XDW_FS number, so a combined style comes back as one
                        // integer holding all set bits, not as names.
                        return ((int)FontStyle.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // In text form the value may list several style names joined with
                                // '|'. Each part must parse as an XDW_FS_JA name for Ja, or as an
                                // XDW_FS name for En.
                                FontStyle.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                FontStyle.En = value;
                            }
                        }

                        // 取得して返す
                        return FontStyle.Ja;
                    }

                // フォントスタイルイタリック
                case XDW_ATN.FontStyleItalic:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            FontStyleItalic.Value = (XDW_TOGGLE)(int.Parse(value));
                        }

                        // Italic has no attribute of its own when a parent exists:
                        // FontStyleItalic.Value reads the ITALIC_FLAG bit of the parent's
                        // FontStyle, so the number returned is the toggle derived from that bit.
                        return ((int)FontStyleItalic.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // Setting italic by text ends in FontStyle.Value being OR-ed with
                                // or cleared of ITALIC_FLAG, which writes the whole font style
                                // number to the page form once.
                                FontStyleItalic.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                FontStyleItalic.En = value;
                            }
                        }

                        // 取得して返す
                        return FontStyleItalic.Ja;
                    }

                // フォントスタイルボールド
                case XDW_ATN.FontStyleBold:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            FontStyleBold.Value = (XDW_TOGGLE)(int.Parse(value));
                        }

                        // Same as italic but driven by the BOLD_FLAG bit of FontStyle.
                        return ((int)FontStyleBold.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                FontStyleBold.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                FontStyleBold.En = value;
                            }
                        }

                        // 取得して返す
                        return FontStyleBold.Ja;
                    }

                // フォントスタイル下線
                case XDW_ATN.FontStyleUnderline:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            FontStyleUnderline.Value = (XDW_TOGGLE)(int.Parse(value));
                        }

                        // Same as italic but driven by the UNDERLINE_FLAG bit of FontStyle.
                        return ((int)FontStyleUnderline.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                FontStyleUnderline.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                FontStyleUnderline.En = value;
                            }
                        }

                        // 取得して返す
                        return FontStyleUnderline.Ja;
                    }

                // フォントスタイル取り消し線
                case XDW_ATN.FontStyleStrikeOut:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            FontStyleStrikeOut.Value = (XDW_TOGGLE)(int.Parse(value));
                        }

                        // Same as italic but driven by the STRIKEOUT_FLAG bit of FontStyle.
                        return ((int)FontStyleStrikeOut.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                FontStyleStrikeOut.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                FontStyleStrikeOut.En = value;
                            }
                        }

                        // 取得して返す
                        return FontStyleStrikeOut.Ja;
                    }

                // フォントサイズ
                case XDW_ATN.FontSize:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            FontSize.Value = int.Parse(value);
                        }

                        // FontSize keeps tenths of a point (mUnit 10), so the INT path reads and
                        // writes raw tenths. An INT value of "120" is 12 points, and its range
                        // check accepts 10 to 10000.
                        return (FontSize.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // The text form is in points: "10.5" becomes 105 tenths before
                                // validation, and values outside 1 to 1000 points raise a
                                // DocuWorksException before anything is stored.
                                FontSize.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                FontSize.En = value;
                            }
                        }

                        // 取得して返す
                        return FontSize.Ja;
                    }

                // 文字色
                case XDW_ATN.ForeColor:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            ForeColor.Value = (XDW_COLOR)(int.Parse(value));
                        }

                        // ForeColor.Value is in RGB order (0xRRGGBB). The byte swap to and from
                        // the document's order happens inside the property, so the number returned
                        // here is the RGB one.
                        return ((int)ForeColor.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // The text form must be a member name of XDW_COLOR_JA for Ja or
                                // XDW_COLOR for En. Colours that are not members can still be set
                                // through the INT path or the Color property.
                                ForeColor.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                ForeColor.En = value;
                            }
                        }

                        // 取得して返す
                        return ForeColor.Ja;
                    }

                // フォントのピッチとファミリー
                case XDW_ATN.FontPitchAndFamily:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            FontPitchAndFamily.Value = (XDW_FPAF)(int.Parse(value));
                        }

                        // Returns the combined number, with pitch in the low four bits and family
                        // in the next four.
                        return ((int)FontPitchAndFamily.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // The text form is one or more names joined with '|', each OR-ed
                                // onto DEFAULT_PITCH.
                                FontPitchAndFamily.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                FontPitchAndFamily.En = value;
                            }
                        }

                        // 取得して返す
                        return FontPitchAndFamily.Ja;
                    }

                // フォントのピッチ
                case XDW_ATN.FontPitch:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            FontPitch.Value = (XDW_FONT_PITCH)(int.Parse(value));
                        }

                        // Pitch is the low nibble (value & 0x0F) of FontPitchAndFamily. Setting it
                        // rewrites that combined attribute and keeps its family bits.
                        return ((int)FontPitch.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // Pitch text must be an XDW_FONT_PITCH_JA name for Ja or an
                                // XDW_FONT_PITCH name for En.
                                FontPitch.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                FontPitch.En = value;
                            }
                        }

                        // 取得して返す
                        return FontPitch.Ja;
                    }

                // フォントのファミリー
                case XDW_ATN.FontFamily:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            FontFamily.Value = (XDW_FONT_FAMILY)(int.Parse(value));
                        }

                        // Family is the high nibble (value & 0xF0) of FontPitchAndFamily, so the
                        // number returned is a multiple of 16: a stored 0x31 gives 0x30, which
                        // prints as "48".
                        return ((int)FontFamily.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // Family text must be an XDW_FONT_FAMILY_JA name for Ja or an
                                // XDW_FONT_FAMILY name for En.
                                FontFamily.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                FontFamily.En = value;
                            }
                        }

                        // 取得して返す
                        return FontFamily.Ja;
                    }

                // フォントの文字セット
                case XDW_ATN.FontCharSet:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            FontCharSet.Value = (XDW_FCS)(int.Parse(value));
                        }

                        // The character set is a plain enum number, read from and written to the
                        // document unchanged.
                        return ((int)FontCharSet.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // Character-set text must be an XDW_FCS_JA name for Ja or an
                                // XDW_FCS name for En.
                                FontCharSet.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                FontCharSet.En = value;
                            }
                        }

                        // 取得して返す
                        return FontCharSet.Ja;
                    }

                // 背景色
                case XDW_ATN.BackColor:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            BackColor.Value = (XDW_BACK_COLOR)(int.Parse(value));
                        }

                        // Same RGB and document-order handling as ForeColor, applied to the
                        // background colour attribute.
                        return ((int)BackColor.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // Besides XDW_BACK_COLOR_JA and XDW_BACK_COLOR names, the text
                                // "なし" is mapped to XDW_BACK_COLOR.NONE through the property's
                                // dictionary.
                                BackColor.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                BackColor.En = value;
                            }
                        }

                        // 取得して返す
                        return BackColor.Ja;
                    }

                // 横位置
                case XDW_ATN.Alignment:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            Alignment.Value = (XDW_ALIGN_HOR)(int.Parse(value));
                        }

                        // The horizontal alignment is the enum number exactly as stored in the
                        // document.
                        return ((int)Alignment.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // Alignment text must be an XDW_ALIGN_HOR_JA name for Ja or an
                                // XDW_ALIGN_HOR name for En.
                                Alignment.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                Alignment.En = value;
                            }
                        }

                        // 取得して返す
                        return Alignment.Ja;
                    }

                // 上下マージン
                case XDW_ATN.TopBottomMargin:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            TopBottomMargin.Value = int.Parse(value);
                        }

                        // Margins use mUnit 1, so the INT and text paths carry the same number.
                        // Values outside 0 to 50 raise a DocuWorksException.
                        return (TopBottomMargin.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // Margin text is parsed as a decimal in the current culture, and
                                // any fraction is cut toward zero: "12.7" stores 12.
                                TopBottomMargin.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                TopBottomMargin.En = value;
                            }
                        }

                        // 取得して返す
                        return TopBottomMargin.Ja;
                    }

                // 左右マージン
                case XDW_ATN.LeftRightMargin:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            LeftRightMargin.Value = int.Parse(value);
                        }

                        // Same rules as the top and bottom margin: mUnit 1 and a range of 0 to 50.
                        return (LeftRightMargin.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                LeftRightMargin.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                LeftRightMargin.En = value;
                            }
                        }

                        // 取得して返す
                        return LeftRightMargin.Ja;
                    }

                // ページ範囲
                case XDW_ATN.PageRange:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            PageRange.Value = (XDW_PAGE_RANGE)(int.Parse(value));
                        }

                        // The page range is the enum number exactly as stored in the document.
                        return ((int)PageRange.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // Page range text must be an XDW_PAGE_RANGE_JA name for Ja or an
                                // XDW_PAGE_RANGE name for En.
                                PageRange.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                PageRange.En = value;
                            }
                        }

                        // 取得して返す
                        return PageRange.Ja;
                    }

                // 開始ページ
                case XDW_ATN.BeginningPage:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            BeginningPage.Value = int.Parse(value);
                        }

                        // The beginning page is a plain PropertyAttributeInt with no range check
                        // of its own, so any integer reaches XDW_SetPageFormAttribute.
                        return (BeginningPage.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // The text must parse as a decimal in the current culture, and any
                                // fraction is cut toward zero, so "3.9" sets page 3.
                                BeginningPage.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                BeginningPage.En = value;
                            }
                        }

                        // 取得して返す
                        return BeginningPage.Ja;
                    }

                // 終了ページ
                case XDW_ATN.EndingPage:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            EndingPage.Value = int.Parse(value);
                        }

                        // Same handling as the beginning page: mUnit 1 and no range check.
                        return (EndingPage.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                EndingPage.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                EndingPage.En = value;
                            }
                        }

                        // 取得して返す
                        return EndingPage.Ja;
                    }

                // 画像ファイル
                case XDW_ATN.ImageFile:
                    // セットの場合
                    if (isSet)
                    {
                        try
                        {
                            // The image file text is stored and written as given, with no path or
                            // existence check.
                            ImageFile.Ja = value;
                        }
                        catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                        {
                            ImageFile.En = value;
                        }
                    }

                    // 取得して返す
                    return ImageFile.Ja;

                // 表示倍率
                case XDW_ATN.Zoom:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            Zoom.Value = int.Parse(value);
                        }

                        // Zoom uses mUnit 1 and accepts 10 to 400. A value of 5 or 401 raises a
                        // DocuWorksException before anything is written.
                        return (Zoom.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // Zoom text is a decimal percentage with its fraction cut off, so
                                // "150.5" stores 150.
                                Zoom.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                Zoom.En = value;
                            }
                        }

                        // 取得して返す
                        return Zoom.Ja;
                    }

                // 縦位置
                case XDW_ATN.VerPosition:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            VerPosition.Value = (XDW_ALIGN_VER)(int.Parse(value));
                        }

                        // The vertical position is the enum number exactly as stored in the
                        // document.
                        return ((int)VerPosition.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                // Vertical position text must be an XDW_ALIGN_VER_JA name for Ja
                                // or an XDW_ALIGN_VER name for En.
                                VerPosition.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                VerPosition.En = value;
                            }
                        }

                        // 取得して返す
                        return VerPosition.Ja;
                    }

                // 開始番号
                case XDW_ATN.StartingNumber:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            StartingNumber.Value = int.Parse(value);
                        }

                        // The starting number uses the plain integer class, with mUnit 1 and no
                        // range check.
                        return (StartingNumber.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                StartingNumber.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                StartingNumber.En = value;
                            }
                        }

                        // 取得して返す
                        return StartingNumber.Ja;
                    }

                // 桁数
                case XDW_ATN.Digit:
                    // 数値型の場合は数値型のまま扱う
                    if (isInt)
                    {
                        // Int型で指定されたなら
                        if (isSet)
                        {
                            // 設定処理
                            Digit.Value = int.Parse(value);
                        }

                        // The digit count uses the plain integer class, with mUnit 1 and no range
                        // check.
                        return (Digit.Value).ToString();
                    }
                    else
                    {
                        // セットの場合
                        if (isSet)
                        {
                            try
                            {
                                Digit.Ja = value;
                            }
                            catch (DocuWorksException ers) when (ers.ErrorNo == -1)
                            {
                                Digit.En = value;
                            }
                        }

                        // 取得して返す
                        return Digit.Ja;
                    }


                // その他：空文字を返す
                default:
                    // Attribute ids without a case are neither read nor written. Both get and set
                    // return the empty string, so a caller cannot tell an unknown id from an empty
                    // text attribute.
                    return "";
            }
        }


        // プロパティ：テキスト
        public PropertyAttributeString Text
        {
            get
            {
                // Created on first access only. mParentPageForm may be null here; in that case the
                // object holds its value locally and never touches a document.
                if (this.mText == null)
                {
                    this.mText = new PropertyAttributeString(
                        this.mParentPageForm,
                        XDW_ATN.Text);
                }

                return this.mText;
            }
        }

        // プロパティ：フォント名
        public PropertyAttributeString FontName
        {
            get
            {
                if (this.mFontName == null)
                {
                    this.mFontName = new PropertyAttributeString(
                        this.mParentPageForm,
                        XDW_ATN.FontName);
                }

                return this.mFontName;
            }
        }

        // プロパティ：フォントスタイル
        public PropertyAttributeFontStyle FontStyle
        {
            get
            {
                if (this.mFontStyle == null)
                {
                    // FontStyle is the storage behind the italic, bold, underline and strike-out
                    // properties, which read and change its bits through the parent page form's
                    // Attributes.FontStyle.
                    this.mFontStyle = new PropertyAttributeFontStyle(
                        this.mParentPageForm,
                        XDW_ATN.FontStyle);
                }

                return this.mFontStyle;
            }
        }

        // プロパティ：フォントスタイルイタリック
        public PropertyAttributeFontStyleItalic FontStyleItalic
        {
            get
            {
                if (this.mFontStyleItalic == null)
                {
                    // The italic object takes the parent and the id through its own constructor.
                    // When a parent exists, its state is taken from the FontStyle bits on every
                    // read instead of from a fetched attribute of its own.
                    this.mFontStyleItalic = new PropertyAttributeFontStyleItalic(
                        this.mParentPageForm,
                        XDW_ATN.FontStyleItalic);
                }

                return this.mFontStyleItalic;
            }
        }

        // プロパティ：フォントスタイルボールド
        public PropertyAttributeFontStyleBold FontStyleBold
        {
            get
            {
                if (this.mFontStyleBold == null)
                {
                    // Bold is built the same way as italic and depends on BOLD_FLAG in the
                    // parent's FontStyle.
                    this.mFontStyleBold = new PropertyAttributeFontStyleBold(
                        this.mParentPageForm,
                        XDW_ATN.FontStyleBold);
                }

                return this.mFontStyleBold;
            }
        }

        // プロパティ：フォントスタイル下線
        public PropertyAttributeFontStyleUnderline FontStyleUnderline
        {
            get
            {
                if (this.mFontStyleUnderline == null)
                {
                    this.mFontStyleUnderline = new PropertyAttributeFontStyleUnderline(
                        this.mParentPageForm,
                        XDW_ATN.FontStyleUnderline);
                }

                return this.mFontStyleUnderline;
            }
        }

        // プロパティ：フォントスタイル取り消し線
        public PropertyAttributeFontStyleStrikeOut FontStyleStrikeOut
        {
            get
            {
                if (this.mFontStyleStrikeOut == null)
                {
                    this.mFontStyleStrikeOut = new PropertyAttributeFontStyleStrikeOut(
                        this.mParentPageForm,
                        XDW_ATN.FontStyleStrikeOut);
                }

                return this.mFontStyleStrikeOut;
            }
        }

        // プロパティ：フォントサイズ
        public PropertyAttributeFontSize FontSize
        {
            get
            {
                if (this.mFontSize == null)
                {
                    // Created with exponent 1, so mUnit is 10 and the value is kept in tenths of a
                    // point.
                    this.mFontSize = new PropertyAttributeFontSize(
                        this.mParentPageForm,
                        XDW_ATN.FontSize);
                }

                return this.mFontSize;
            }
        }

        // プロパティ：文字色
        public PropertyAttributeColor ForeColor
        {
            get
            {
                if (this.mForeColor == null)
                {
                    // The colour object swaps byte order between the document number and its RGB
                    // Value on every fetch and write.
                    this.mForeColor = new PropertyAttributeColor(
                        this.mParentPageForm,
                        XDW_ATN.ForeColor);
                }

                return this.mForeColor;
            }
        }

        // プロパティ：フォントのピッチとファミリー
        public PropertyAttributeFontPitchAndFamily FontPitchAndFamily
        {
            get
            {
                if (this.mFontPitchAndFamily == null)
                {
                    // The combined pitch-and-family attribute is the single stored number that
                    // FontPitch and FontFamily both edit through the parent's Attributes.
                    this.mFontPitchAndFamily = new PropertyAttributeFontPitchAndFamily(
                        this.mParentPageForm,
                        XDW_ATN.FontPitchAndFamily);
                }

                return this.mFontPitchAndFamily;
            }
        }

        // プロパティ：フォントのピッチ
        public PropertyAttributeFontPitch FontPitch
        {
            get
            {
                if (this.mFontPitch == null)
                {
                    // The pitch object keeps no document value of its own. With a parent, each
                    // read and write goes to the parent's FontPitchAndFamily object.
                    this.mFontPitch = new PropertyAttributeFontPitch(
                        this.mParentPageForm,
                        XDW_ATN.FontPitch);
                }

                return this.mFontPitch;
            }
        }

        // プロパティ：フォントのファミリー
        public PropertyAttributeFontFamily FontFamily
        {
            get
            {
                if (this.mFontFamily == null)
                {
                    // Like pitch, the family object works only through the parent's
                    // FontPitchAndFamily, on the high nibble.
                    this.mFontFamily = new PropertyAttributeFontFamily(
                        this.mParentPageForm,
                        XDW_ATN.FontFamily);
                }

                return this.mFontFamily;
            }
        }

        // プロパティ：フォントの文字セット
        public PropertyAttributeCharSet FontCharSet
        {
            get
            {
                if (this.mFontCharSet == null)
                {
                    this.mFontCharSet = new PropertyAttributeCharSet(
                        this.mParentPageForm,
                        XDW_ATN.FontCharSet);
                }

                return this.mFontCharSet;
            }
        }

        // プロパティ：背景色
        public PropertyAttributeBackColor BackColor
        {
            get
            {
                if (this.mBackColor == null)
                {
                    // The background colour object uses the same byte swap as ForeColor and also
                    // accepts "なし" as text.
                    this.mBackColor = new PropertyAttributeBackColor(
                        this.mParentPageForm,
                        XDW_ATN.BackColor);
                }

                return this.mBackColor;
            }
        }

        // プロパティ：横位置
        public PropertyAttributeAlignHor Alignment
        {
            get
            {
                if (this.mAlignment == null)
                {
                    this.mAlignment = new PropertyAttributeAlignHor(
                        this.mParentPageForm,
                        XDW_ATN.Alignment);
                }

                return this.mAlignment;
            }
        }

        // プロパティ：上下マージン
        public PropertyAttributeMargin TopBottomMargin
        {
            get
            {
                if (this.mTopBottomMargin == null)
                {
                    // Created with exponent 0, so mUnit is 1 and the integer stored is the number
                    // given; both margins share the 0 to 50 check.
                    this.mTopBottomMargin = new PropertyAttributeMargin(
                        this.mParentPageForm,
                        XDW_ATN.TopBottomMargin);
                }

                return this.mTopBottomMargin;
            }
        }

        // プロパティ：左右マージン
        public PropertyAttributeMargin LeftRightMargin
        {
            get
            {
                if (this.mLeftRightMargin == null)
                {
                    this.mLeftRightMargin = new PropertyAttributeMargin(
                        this.mParentPageForm,
                        XDW_ATN.LeftRightMargin);
                }

                return this.mLeftRightMargin;
            }
        }

        // プロパティ：ページ範囲
        public PropertyAttributePageRange PageRange
        {
            get
            {
                if (this.mPageRange == null)
                {
                    // The page range is a plain enum attribute read lazily from the document.
                    this.mPageRange = new PropertyAttributePageRange(
                        this.mParentPageForm,
                        XDW_ATN.PageRange);
                }

                return this.mPageRange;
            }
        }

        // プロパティ：開始ページ
        public PropertyAttributeInt BeginningPage
        {
            get
            {
                if (this.mBeginningPage == null)
                {
                    // BeginningPage, EndingPage, StartingNumber and Digit all use the plain
                    // integer class, with mUnit 1 and no range check.
                    this.mBeginningPage = new PropertyAttributeInt(
                        this.mParentPageForm,
                        XDW_ATN.BeginningPage);
                }

                return this.mBeginningPage;
            }
        }

        // プロパティ：終了ページ
        public PropertyAttributeInt EndingPage
        {
            get
            {
                if (this.mEndingPage == null)
                {
                    this.mEndingPage = new PropertyAttributeInt(
                        this.mParentPageForm,
                        XDW_ATN.EndingPage);
                }

                return this.mEndingPage;
            }
        }

        // プロパティ：画像ファイル
        public PropertyAttributeString ImageFile
        {
            get
            {
                if (this.mImageFile == null)
                {
                    // ImageFile is a plain string attribute, like Text and FontName.
                    this.mImageFile = new PropertyAttributeString(
                        this.mParentPageForm,
                        XDW_ATN.ImageFile);
                }

                return this.mImageFile;
            }
        }

        // プロパティ：表示倍率
        public PropertyAttributeZoom Zoom
        {
            get
            {
                if (this.mZoom == null)
                {
                    // Zoom uses exponent 0 and enforces 10 to 400 through its _ValidateValue
                    // override.
                    this.mZoom = new PropertyAttributeZoom(
                        this.mParentPageForm,
                        XDW_ATN.Zoom);
                }

                return this.mZoom;
            }
        }

        // プロパティ：縦位置
        public PropertyAttributeAlignVer VerPosition
        {
            get
            {
                if (this.mVerPosition == null)
                {
                    // The vertical position is a plain enum attribute read lazily from the
                    // document.
                    this.mVerPosition = new PropertyAttributeAlignVer(
                        this.mParentPageForm,
                        XDW_ATN.VerPosition);
                }

                return this.mVerPosition;
            }
        }

        // プロパティ：開始番号
        public PropertyAttributeInt StartingNumber
        {
            get
            {
                if (this.mStartingNumber == null)
                {
                    this.mStartingNumber = new PropertyAttributeInt(
                        this.mParentPageForm,
                        XDW_ATN.StartingNumber);
                }

                return this.mStartingNumber;
            }
        }

        // プロパティ：桁数
        public PropertyAttributeInt Digit
        {
            get
            {
                if (this.mDigit == null)
                {
                    // Digit is read lazily like the other integer attributes and never checked for
                    // range.
                    this.mDigit = new PropertyAttributeInt(
                        this.mParentPageForm,
                        XDW_ATN.Digit);
                }

                return this.mDigit;
            }
        }

        // プロパティ：テキスト
        public PropertyAttributeString テキスト { get { return Text; } }
        // プロパティ：フォント名
        public PropertyAttributeString フォント名 { get { return FontName; } }
        // プロパティ：フォントスタイル
        public PropertyAttributeFontStyle フォントスタイル { get { return FontStyle; } }
        // プロパティ：フォントスタイルイタリック
        public PropertyAttributeFontStyleItalic フォントスタイルイタリック { get { return FontStyleItalic; } }
        // プロパティ：フォントスタイルボールド
        public PropertyAttributeFontStyleBold フォントスタイルボールド { get { return FontStyleBold; } }
        // プロパティ：フォントスタイル下線
        public PropertyAttributeFontStyleUnderline フォントスタイル下線 { get { return FontStyleUnderline; } }
        // プロパティ：フォントスタイル取り消し線
        public PropertyAttributeFontStyleStrikeOut フォントスタイル取り消し線 { get { return FontStyleStrikeOut; } }
        // プロパティ：フォントサイズ
        public PropertyAttributeFontSize フォントサイズ { get { return FontSize; } }
        // プロパティ：文字色
        public PropertyAttributeColor 文字色 { get { return ForeColor; } }
        // プロパティ：フォントのピッチとファミリー
        public PropertyAttributeFontPitchAndFamily フォントのピッチとファミリー { get { return FontPitchAndFamily; } }
        // プロパティ：フォントのピッチ
        public PropertyAttributeFontPitch フォントのピッチ { get { return FontPitch; } }
        // プロパティ：フォントのファミリー
        public PropertyAttributeFontFamily フォントのファミリー { get { return FontFamily; } }
        // プロパティ：フォントの文字セット
        public PropertyAttributeCharSet フォントの文字セット { get { return FontCharSet; } }
        // プロパティ：背景色
        public PropertyAttributeBackColor 背景色 { get { return BackColor; } }
        // プロパティ：横位置
        public PropertyAttributeAlignHor 横位置 { get { return Alignment; } }
        // プロパティ：上下マージン
        public PropertyAttributeMargin 上下マージン { get { return TopBottomMargin; } }
        // プロパティ：左右マージン
        public PropertyAttributeMargin 左右マージン { get { return LeftRightMargin; } }
        // プロパティ：ページ範囲
        public PropertyAttributePageRange ページ範囲 { get { return PageRange; } }
        // プロパティ：開始ページ
        public PropertyAttributeInt 開始ページ { get { return BeginningPage; } }
        // プロパティ：終了ページ
        public PropertyAttributeInt 終了ページ { get { return EndingPage; } }
        // プロパティ：画像ファイル
        public PropertyAttributeString 画像ファイル { get { return ImageFile; } }
        // プロパティ：表示倍率
        public PropertyAttributeZoom 表示倍率 { get { return Zoom; } }
        // プロパティ：縦位置
        public PropertyAttributeAlignVer 縦位置 { get { return VerPosition; } }
        // プロパティ：開始番号
        public PropertyAttributeInt 開始番号 { get { return StartingNumber; } }
        // プロパティ：桁数
        public PropertyAttributeInt 桁数 { get { return Digit; } }


        // プロパティオブジェクト属性value基底クラス
        // =====================================================================

        // プロパティオブジェクト属性value基底クラス
        public class PropertyAttributeBase : DocuWorksBase
        {
            // データメンバー
            protected DocuWorksPageForm mParentPageForm;
            /// <summary>
            /// Selects which page form attribute this object reads and writes. The parameterless
            /// constructor sets Text until a derived constructor overwrites it.
            /// </summary>
            protected XDW_ATN mAttributeName;
            /// <summary>
            /// Holds the raw text last read from the document and doubles as the lazy-load flag:
            /// null means not fetched yet, so the next Value read calls _GetPageFormAttribute.
            /// </summary>
            protected string mAttributeValue;
            /// <summary>
            /// The same text parsed as an integer, and 0 when the text is not a number; the enum
            /// and integer subclasses build their values from this field.
            /// </summary>
            protected int mIntAttributeValue;


            // コンストラクタ
            protected PropertyAttributeBase()
            {
                this.mParentPageForm = null;
                this.mAttributeName = XDW_ATN.Text;
                this.mAttributeValue = "";
                // These defaults leave mAttributeValue non-null, so an object built without the
                // two-argument constructor never triggers a fetch.
                this.mIntAttributeValue = 0;
            }

            // コンストラクタ
            protected PropertyAttributeBase(
                DocuWorksPageForm pageForm,
                XDW_ATN attributeName)
                : this()
            {
                this.mParentPageForm = pageForm;
                this.mAttributeName = attributeName;

                // When the owning document has no open handle (IntPtr.Zero), mAttributeValue keeps
                // its empty default. Value getters then return the locally held value instead of
                // asking the document.
                if (this._DocumentHandle.Value == IntPtr.Zero)
                {
                    return;
                }

                // Setting null arms the lazy load: the first Value read fetches this attribute
                // from the document.
                this.mAttributeValue = (null);    // 初回get呼び出し時にバリューのセットを行う
            }


            // オーバーライド関数
            protected void ValidateDocumentHandle(int stackCount = 0)
            {
                // Passes the owning document, reached through the parent page form and its
                // page-form collection, to the inherited check, with stackCount raised by one. Any
                // missing link gives null.
                this.ValidateDocumentHandle(
                    this.mParentPageForm?.ParentPageForms?.ParentDocument,
                    stackCount + 1);
            }

            // プロパティ：親のドキュメントハンドル
            protected XDW_DOCUMENT_HANDLE _DocumentHandle
            {
                // An empty XDW_DOCUMENT_HANDLE is returned when any link from the page form to its
                // document is missing; the constructor checks its Value against IntPtr.Zero.
                get { return this.mParentPageForm?.ParentPageForms?.ParentDocument?.Handle ?? new XDW_DOCUMENT_HANDLE(); }
            }

            // プロパティ：ドキュワークスページ環境タイプ
            protected XDW_PAGE_FORM _PageFormType
            {
                // HEADER is only a fallback. Both the get and set methods return before the native
                // call when there is no parent, so the fallback does not reach the API from them.
                get { return this.mParentPageForm?.Type ?? XDW_PAGE_FORM.HEADER; }
            }

            // メソッド：ドキュワークスページ環境属性値を取得
            protected void _GetPageFormAttribute()
            {
                // システムで使うページ環境は設定しない
                if (this.mParentPageForm == null)
                {
                    // Without a parent page form nothing is fetched, and mAttributeValue,
                    // mIntAttributeValue and the caller's mValue stay as they were.
                    return;
                }

                // The document handle is validated before each native read.
                this.ValidateDocumentHandle();

                // 文字列を取得する
                this.mAttributeValue = "";
                // The native call fills mAttributeValue through ref. The field was reset to ""
                // just before, so the lazy-load state ends even for an empty attribute.
                XDW_GetPageFormAttribute(
                    this._DocumentHandle,
                    this._PageFormType,
                    this.mAttributeName,
                    ref this.mAttributeValue);

                // int型に変換したものも持っておく
                this.mIntAttributeValue = 0;
                // TryParse sets mIntAttributeValue to 0 on non-numeric text, so a text attribute
                // such as a font name gives 0 here while its string stays in mAttributeValue.
                int.TryParse(this.mAttributeValue, out this.mIntAttributeValue);
            }

            // メソッド：ドキュワークスページ環境属性値を設定する
            protected void _SetPageFormAttribute(string value)
            {
                // システムで使うページ環境は設定しない
                if (this.mParentPageForm == null)
                {
                    // Without a parent the document is not touched; callers have already stored
                    // the new value in their own mValue, so the object still reports it.
                    return;
                }

                // Validated before each write, as on the read path.
                this.ValidateDocumentHandle();

                // 文字列を設定する
                XDW_SetPageFormAttribute(
                    this._DocumentHandle,
                    this._PageFormType,
                    this.mAttributeName,
                    value);
            }

            // 属性名を返す
            protected string _AttributeName()
            {
                // Detached objects report an empty name, so messages built from it start directly
                // with their fixed text.
                if (this.mParentPageForm == null)
                {
                    return "";
                }
                // Casts the attribute id to XDW_ATN_JA and uses that member's name, so the
                // Japanese enum is read through the same numbers as XDW_ATN.
                return ((XDW_ATN_JA)this.mAttributeName).ToString();
            }

            // 属性名に助詞をつける類
            protected string _AttributeNameAndParticle(AttributeNameParticleType particle)
            {
                var name = this._AttributeName();
                // An empty name stays empty, so no particle is left alone at the start of a
                // message.
                if (name.Length == 0)
                {
                    return name;
                }
                // The particle member's name is the particle itself, so the result is the
                // attribute name followed by は or に.
                return name + particle.ToString();
            }


            // 色コード系は BGR と RGB が逆順なので入れ替えて解釈する
            protected int ConvertColorCode_BGR_to_RGB(int colorBGR)
            {
                // Swaps the lowest and third bytes and keeps the middle one: 0x0000FF becomes
                // 0xFF0000 and 0x123456 becomes 0x563412. Bits above the lowest 24 are dropped.
                return ((colorBGR & 0xff0000) >> 16) |
                       ((colorBGR & 0x00ff00)) |
                       ((colorBGR & 0x0000ff) << 16);
            }
            protected int ConvertColorCode_RGB_to_BGR(int colorRGB)
            {
                // The swap is its own inverse, so this body matches the one above. Applying both
                // returns the original 24-bit number: 0x123456 to 0x563412 and back.
                return ((colorRGB & 0xff0000) >> 16) |
                       ((colorRGB & 0x00ff00)) |
                       ((colorRGB & 0x0000ff) << 16);
            }
            // 色コードをColor型へ
            protected Color ConvertColorCode_RGB_to_Color(int colorRGB)
            {
                // Splits 0xRRGGBB into its three bytes. Color.FromArgb with three arguments gives
                // an opaque colour, so 0x123456 becomes R=0x12, G=0x34, B=0x56 with alpha 255.
                return Color.FromArgb((colorRGB & 0xff0000) >> 16,
                                      (colorRGB & 0x00ff00) >> 8,
                                      (colorRGB & 0x0000ff));
            }
            // Colorを色コードへ
            protected int ConvertColorCode_Color_to_RGB(Color color)
            {
                // Packs R, G and B into 0xRRGGBB and drops alpha, so a half-transparent colour
                // maps to the same number as its opaque form.
                return (color.R << 16) | (color.G << 8) | color.B;
            }


            // 使用不可エラーを発生させる
            protected void ThrowExceptionCanNotUse(object value)
            {
                // The message is prefixed with the attribute name and に, or with nothing for
                // detached objects, and the rejected value is shown in brackets. Because this
                // method always throws, code after a call to it in the same block is not reached.
                throw new DocuWorksException(
                    new DocuWorksException.StackInfo(1),
                    string.Format("{0}使用できない値が指定されています。指定された値 [{1}]", _AttributeNameAndParticle(AttributeNameParticleType.に), value));
            }
            // 数値指定エラーを発生させる
            protected void ThrowExceptionMustUseNumeric(object value)
            {
                // Same as the can-not-use error, but with the particle は and the numeric-input
                // wording; it is raised for text or types that cannot be read as a number.
                throw new DocuWorksException(
                    new DocuWorksException.StackInfo(1),
                    string.Format("{0}数字を指定してください。指定された値 [{1}]", _AttributeNameAndParticle(AttributeNameParticleType.は), value));
            }

            /// <summary>
            /// The member names are the particles themselves, turned into text by
            /// _AttributeNameAndParticle through ToString.
            /// </summary>
            protected enum AttributeNameParticleType
            {
                は,
                に,
            }
        }

        // プロパティオブジェクト整数属性値クラス
        public class PropertyAttributeInt : PropertyAttributeBase
        {
            // データメンバー
            protected int mValue;
            /// <summary>
            /// The scale between the stored integer and the text forms, 10 to the power of the
            /// constructor's exponent: 1 for margins, zoom and the plain integer attributes, and 10
            /// for font size.
            /// </summary>
            protected int mUnit;

            // コンストラクタ
            public PropertyAttributeInt(double exponent = 0)
            {
                this.mValue = 0;
                this.CalcUnit(exponent);
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeInt(int value, double exponent = 0)
            {
                this.mValue = value;
                this.CalcUnit(exponent);
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeInt(string value, double exponent = 0)
            {
                this.mValue = 0;
                this.CalcUnit(exponent);
                // The string is parsed through Any, so it is read as a decimal and scaled by
                // mUnit. With no parent, nothing is written anywhere.
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeInt(object value, double exponent = 0)
            {
                this.mValue = 0;
                this.CalcUnit(exponent);
                // The object overload also goes through Any, so unsupported types raise the
                // must-use-numeric error from the constructor.
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeInt(DocuWorksPageForm pageForm, XDW_ATN attributeName, double exponent = 0)
                : base(pageForm, attributeName)
            {
                // mValue is filled only by the first Value read, because the base constructor
                // leaves mAttributeValue null when a document handle is open.
                this.CalcUnit(exponent);
            }


            // メソッド：mUnit を計算する
            private void CalcUnit(double exponent)
            {
                // The power is cut to int, so exponent 1 gives 10, 0 gives 1, and a fractional
                // exponent such as 0.5 gives 3.
                this.mUnit = (int)Math.Pow(10.0, exponent);
            }


            // アクセサ：属性値
            public virtual int Value
            {
                get
                {
                    // On the first read the attribute is fetched and its integer form becomes
                    // mValue. Later reads return mValue without asking the document again, as long
                    // as mAttributeValue is no longer null.
                    if (this.mAttributeValue == (null))
                    {
                        this._GetPageFormAttribute();
                        this.mValue = this.mIntAttributeValue;
                    }
                    return this.mValue;
                }
                set
                {
                    // Reading Value first makes sure the document value is loaded, so assigning
                    // what the document already holds skips both validation and the write.
                    if (this.Value == value)
                    {
                        return;
                    }
                    // Validation runs before mValue changes, so a rejected value throws and leaves
                    // both mValue and the document untouched.
                    this._ValidateValue(value);
                    this.mValue = value;
                    // The integer is written in scaled units, for example 105 for a 10.5-point
                    // font size.
                    this._SetPageFormAttribute(this.mValue.ToString());
                }
            }

            // アクセサ：属性値（英語：en-US）
            public virtual string En
            {
                get
                {
                    // Divides by mUnit as a decimal, so 105 with mUnit 10 prints "10.5" and 120
                    // prints "12". The number is formatted with the current culture.
                    return string.Format("{0}", ((decimal)this.Value / this.mUnit));
                }
                set
                {
                    // Blank or null text is ignored and the value stays as it was.
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 数値変換試行
                    decimal dec;
                    // Parsed with the current culture's number rules, so which decimal separator
                    // is accepted depends on the culture of the running thread.
                    if (!decimal.TryParse(value, out dec))
                    {
                        // Non-numeric text throws here, so the assignment below is not reached.
                        this.ThrowExceptionMustUseNumeric(value);
                    }

                    // 数値指定でメンバ変更
                    this.Value = (int)(dec * mUnit);
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public virtual string Ja
            {
                get
                {
                    // Identical to En: both divide by mUnit and use the current culture; the two
                    // differ only in name.
                    return string.Format("{0}", ((decimal)this.Value / this.mUnit));
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 数値変換試行
                    decimal dec;
                    if (!decimal.TryParse(value, out dec))
                    {
                        this.ThrowExceptionMustUseNumeric(value);
                    }

                    // 数値指定でメンバ変更
                    this.Value = (int)(dec * mUnit);
                }
            }


            // アクセサ：属性値（任意の型）
            public virtual object Any
            {
                get
                {
                    // Returns the scaled text form, not the raw integer, so a 105-tenths font size
                    // reads back as "10.5".
                    return this.Ja;
                }
                set
                {
                    // Null leaves the value unchanged.
                    if (value == null) { return; }

                    // 文字列の場合
                    if (value is string)
                    {
                        string txt = (string)value;

                        // 現在のカルチャーで数値として評価する
                        try
                        {
                            // Ja and En parse the same way, so the En retry only matters when Ja
                            // fails with ErrorNo -1, and then it sees the same text again.
                            this.Ja = txt;
                        }
                        catch (DocuWorksException err) when (err.ErrorNo == -1)
                        {
                            this.En = txt;
                        }

                        return;
                    }

                    if (value is decimal)
                    {
                        decimal num = (decimal)value;
                        // Decimal, double and float values are turned into text and parsed again,
                        // so they count as scaled units: 10.5 for a font size stores 105.
                        this.Ja = num.ToString();
                    }
                    else
                    if (value is double)
                    {
                        double num = (double)value;
                        // A double that prints in exponent form, such as 1E-05, is not accepted by
                        // decimal.TryParse with its default number style, so it raises the
                        // must-use-numeric error.
                        this.Ja = num.ToString();
                    }
                    else
                    if (value is float)
                    {
                        float num = (float)value;
                        this.Ja = num.ToString();
                    }
                    else
                    if (value is int)
                    {
                        int num = (int)value;
                        // An int skips the text path and the mUnit scaling and is stored as the
                        // raw number. For a font size, 12 means 1.2 points, while the string "12"
                        // means 12 points.
                        this.Value = num;
                    }
                    else
                    {
                        // Other types, long and short included, are refused with the
                        // must-use-numeric error.
                        this.ThrowExceptionMustUseNumeric(value);
                    }
                }
            }


            /// <summary>
            /// The base accepts any integer; FontSize, Margin and Zoom override it with their range
            /// checks.
            /// </summary>
            protected virtual void _ValidateValue(int value)
            {
                // オーバーライドされたものだけチェックが入る
            }
        }




        // プロパティオブジェクト文字列属性値クラス
        public class PropertyAttributeString : PropertyAttributeBase
        {
            // データメンバー
            protected string mValue;

            // コンストラクタ
            public PropertyAttributeString()
            {
                // A detached string attribute defaults to the empty string.
                this.mValue = "";
            }

            // 文字列指定オーバーロード
            public PropertyAttributeString(string value)
            {
                // Stored as given without going through Value, so no validation and no write take
                // place.
                this.mValue = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeString(object value)
            {
                // Goes through Any, so a non-string object is stored as its ToString text.
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeString(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName)
            {
            }


            // アクセサ：属性値
            public virtual string Value
            {
                get
                {
                    if (this.mAttributeValue == (null))
                    {
                        this._GetPageFormAttribute();
                        // The fetched text becomes mValue. A detached object does not reach this
                        // line, because its mAttributeValue is non-null from the start.
                        this.mValue = this.mAttributeValue;
                    }
                    return this.mValue;
                }
                set
                {
                    // Equal text, compared ordinally with ==, skips the write; this read also
                    // triggers the first fetch.
                    if (this.Value == value)
                    {
                        return;
                    }
                    // The base hook accepts any text.
                    this._ValidateValue(value);
                    this.mValue = value;
                    this._SetPageFormAttribute(this.mValue);
                }
            }

            // アクセサ：属性値（英語：en-US）
            public virtual string En
            {
                get
                {
                    // Both language forms are the raw text, with no translation between them.
                    return this.Value;
                }
                set
                {
                    this.Value = value;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public virtual string Ja
            {
                get
                {
                    return this.Value;
                }
                set
                {
                    this.Value = value;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    // Returns mValue directly, without the lazy fetch done by Value. On a
                    // document-backed object it shows the fetched text only after Value has been
                    // read once.
                    return this.mValue;
                }
                set
                {
                    if (value == null) { return; }
                    // Strings pass unchanged, and any other object is stored as its ToString text,
                    // so 12 becomes "12".
                    this.Value = (value as string) ?? value.ToString();
                }
            }


            /// <summary>
            /// No check in the base class, and none of the string attributes used here overrides
            /// it.
            /// </summary>
            protected virtual void _ValidateValue(string value)
            {
                // オーバーライドされたものだけチェックが入る
            }
        }




        // プロパティオブジェクト "トグル" 属性値クラス
        public class PropertyAttributeToggle : PropertyAttributeBase
        {
            // データメンバー
            protected XDW_TOGGLE mValue;

            // コンストラクタ
            public PropertyAttributeToggle()
            {
                // A detached toggle starts as OFF.
                this.mValue = XDW_TOGGLE.OFF;
            }

            // enum型による指定オーバーロード
            public PropertyAttributeToggle(XDW_TOGGLE value)
            {
                this.mValue = value;
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeToggle(XDW_TOGGLE_JA value)
            {
                // The cast copies the number, so XDW_TOGGLE_JA members map to the XDW_TOGGLE
                // members that have the same value.
                this.mValue = (XDW_TOGGLE)value;
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeToggle(int value)
            {
                // Any int is kept as is, including numbers that match no member; IsDefined()
                // reports that case.
                this.mValue = (XDW_TOGGLE)value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeToggle(string value)
            {
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeToggle(object value)
            {
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeToggle(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName)
            {
            }


            // アクセサ：属性値
            public virtual XDW_TOGGLE Value
            {
                get
                {
                    // Subclasses that derive their state from another attribute refresh mValue
                    // themselves and return true here, which skips the document fetch below.
                    if (!this._GetAnnotationAttributeSelf())
                    {
                        if (this.mAttributeValue == (null))
                        {
                            this._GetPageFormAttribute();
                            // The integer form of the fetched text becomes the toggle, and 0 when
                            // the text is not a number.
                            this.mValue = (XDW_TOGGLE)mIntAttributeValue;
                        }
                    }
                    return this.mValue;
                }
                set
                {
                    // Reading Value refreshes the current state first, so assigning the state
                    // already held does nothing.
                    if (this.Value == value)
                    {
                        return;
                    }
                    this._ValidateValue(value);
                    this.mValue = value;
                    // Subclasses write the value in their hook and return true; only the plain
                    // toggle falls through to writing its number to the page form.
                    if (!this._SetAnnotationAttributeSelf())
                    {
                        this._SetPageFormAttribute(((int)this.mValue).ToString());
                    }
                }
            }

            // アクセサ：属性値（英語：en-US）
            public virtual string En
            {
                get
                {
                    // The English form is the XDW_TOGGLE member name, or the digits when no member
                    // has that number, as Enum.ToString does.
                    return this.Value.ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_TOGGLE.OFF;
                    try
                    {
                        // Enum.Parse also accepts numeric text, so "1" is taken as the toggle with
                        // number 1, even when no member has that number.
                        num = (XDW_TOGGLE)Enum.Parse(typeof(XDW_TOGGLE), value);
                    }
                    catch
                    {
                        // オンオフ解析
                        if (reOnEn.IsMatch(value))
                        {
                            num = XDW_TOGGLE.ON;
                        }
                        else
                        if (reOffEn.IsMatch(value))
                        {
                            num = XDW_TOGGLE.OFF;
                        }
                        else
                        {
                            // Text that is neither a member name nor matched by reOnEn or reOffEn
                            // ends here with a DocuWorksException, so the assignment below is
                            // skipped.
                            this.ThrowExceptionCanNotUse(value);
                        }
                    }

                    // 例外がなければメンバ変更
                    this.Value = (XDW_TOGGLE)num;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public virtual string Ja
            {
                get
                {
                    // The number is cast to XDW_TOGGLE_JA and shown by that enum's member name.
                    return ((XDW_TOGGLE_JA)this.Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_TOGGLE.OFF;
                    try
                    {
                        // The Japanese member names are tried first, then the reOnJa and reOffJa
                        // patterns; anything else raises the can-not-use error.
                        num = (XDW_TOGGLE)Enum.Parse(typeof(XDW_TOGGLE_JA), value);
                    }
                    catch
                    {
                        // オンオフ解析
                        if (reOnJa.IsMatch(value))
                        {
                            num = XDW_TOGGLE.ON;
                        }
                        else
                        if (reOffJa.IsMatch(value))
                        {
                            num = XDW_TOGGLE.OFF;
                        }
                        else
                        {
                            this.ThrowExceptionCanNotUse(value);
                        }
                    }

                    // 例外がなければメンバ変更
                    this.Value = (XDW_TOGGLE)num;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    // Reading Any gives the Japanese name, not the enum value.
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    // Failures other than DocuWorksException, such as a failed cast or the plain
                    // Exception below, become the can-not-use error in the filter at the end. A
                    // DocuWorksException from the setters passes through unchanged.
                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            // The text is tried in Japanese first; ErrorNo -1 from Ja sends the
                            // same text to En.
                            var str = (string)value;
                            // まず日本語の読みでTRY
                            try
                            {
                                // 日本語として解析する
                                this.Ja = str;
                            }
                            catch (DocuWorksException err) when (err.ErrorNo == -1)
                            {
                                // ダメなら英語で解析する
                                this.En = str;
                            }
                        }
                        else
                        if (value is bool)
                        {
                            // ブーリアンであれば1か0のバリューとして扱う
                            var sel = (bool)value;
                            // true stores 1 and false stores 0, passed through Value like the
                            // other types.
                            this.Value = (XDW_TOGGLE)(sel ? 1 : 0);
                        }
                        else
                        if (value is int)
                        {
                            // Any non-zero int counts as 1; for example 5 gives ON. The value is
                            // assigned through Value, like the other types.
                            int num = (int)value;
                            // バリューに渡すのは 0 or 1 なので
                            this.Value = (XDW_TOGGLE)(num == 0 ? 0 : 1);
                        }
                        else
                        if (value is XDW_TOGGLE)
                        {
                            // エラー処理簡略化のため
                            var tog = (XDW_TOGGLE)value;
                            // An XDW_TOGGLE is assigned directly, with no check that it is a
                            // defined member.
                            this.Value = tog;
                        }
                        else
                        if (value is XDW_TOGGLE_JA)
                        {
                            // エラー処理簡略化のため
                            var tog = (XDW_TOGGLE_JA)value;
                            this.Value = (XDW_TOGGLE)tog;
                        }
                        else
                        if (value is PropertyAttributeToggle)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributeToggle)value;
                            // Copies the other object's current Value, which may first fetch it
                            // from that object's own document.
                            this.Value = pro.Value;
                        }
                        else
                        {
                            // Unsupported types throw a plain Exception so that the filter below
                            // reports them as can-not-use.
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        // The rejected object itself is shown in the message.
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// The base accepts any toggle value.
            /// </summary>
            protected virtual void _ValidateValue(XDW_TOGGLE value)
            {
                // オーバーライドされたものだけチェックが入る
            }

            /// <summary>
            /// Returning false tells the Value getter to use this object's own page form attribute.
            /// </summary>
            protected virtual bool _GetAnnotationAttributeSelf()
            {
                // オーバーライドされたものだけが使う
                return false;
            }

            /// <summary>
            /// Returning false tells the Value setter to write the number to this object's own page
            /// form attribute.
            /// </summary>
            protected virtual bool _SetAnnotationAttributeSelf()
            {
                // オーバーライドされたものだけが使う
                return false;
            }

            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public virtual bool IsDefined()
            {
                // Checks the held mValue without the fetch that Value performs.
                return Enum.IsDefined(typeof(XDW_TOGGLE), this.mValue);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public virtual bool IsDefined(XDW_TOGGLE value)
            {
                return Enum.IsDefined(typeof(XDW_TOGGLE), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public virtual bool IsDefined(XDW_TOGGLE_JA value)
            {
                return Enum.IsDefined(typeof(XDW_TOGGLE), (XDW_TOGGLE)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public virtual bool IsDefined(int value)
            {
                // With an int argument, Enum.IsDefined compares it against the member numbers.
                return Enum.IsDefined(typeof(XDW_TOGGLE), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public virtual bool IsDefined(string value)
            {
                // Strings are matched against member names, case-sensitively, in either enum;
                // after that the on/off patterns of both languages are tried.
                if (Enum.IsDefined(typeof(XDW_TOGGLE), value) ||
                    Enum.IsDefined(typeof(XDW_TOGGLE_JA), value))
                {
                    return true;
                }

                // 連動語
                if (reOnEn.IsMatch(value) ||
                    reOnJa.IsMatch(value) ||
                    reOffEn.IsMatch(value) ||
                    reOffJa.IsMatch(value))
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public virtual bool HasFlag(XDW_TOGGLE value)
            {
                // Enum.HasFlag is true when every bit of the argument is set in Value, so an
                // argument whose number is 0 always gives true.
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public virtual bool HasFlag(XDW_TOGGLE_JA value)
            {
                return this.Value.HasFlag((XDW_TOGGLE)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public virtual bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_TOGGLE)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public virtual bool HasFlag(string value)
            {
                try
                {
                    // The text is parsed into a temporary detached toggle, and any parse failure
                    // gives false instead of an exception.
                    return this.Value.HasFlag((new PropertyAttributeToggle(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }



        // プロパティオブジェクト「フォントスタイル」属性値クラス
        public class PropertyAttributeFontStyle : PropertyAttributeBase
        {
            // データメンバー
            private XDW_FS mValue;

            // コンストラクタ
            public PropertyAttributeFontStyle()
            {
                // A detached font style starts with no style bits set.
                this.mValue = XDW_FS.NONE;
            }

            // enum型による指定オーバーロード
            public PropertyAttributeFontStyle(XDW_FS value)
            {
                this.mValue = value;
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeFontStyle(XDW_FS_JA value)
            {
                // The cast copies the number, so each XDW_FS_JA member stands for the XDW_FS bits
                // with the same value.
                this.mValue = (XDW_FS)value;
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeFontStyle(int value)
            {
                this.mValue = (XDW_FS)value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeFontStyle(string value)
            {
                // Parsed through Any, so '|'-joined names in English, Japanese or both are
                // accepted.
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeFontStyle(object value)
            {
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeFontStyle(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName)
            {
            }


            // アクセサ：属性値
            public XDW_FS Value
            {
                get
                {
                    if (this.mAttributeValue == (null))
                    {
                        this._GetPageFormAttribute();
                        // The integer form of the fetched text is taken as the combined style
                        // bits.
                        this.mValue = (XDW_FS)mIntAttributeValue;
                    }
                    return this.mValue;
                }
                set
                {
                    if (this.Value == value)
                    {
                        return;
                    }
                    // There is no _ValidateValue step here, so any bit combination reaches the
                    // page form.
                    this.mValue = value;
                    this._SetPageFormAttribute(((int)this.mValue).ToString());
                }
            }

            // アクセサ：属性値（英語：en-US）
            public string En
            {
                get
                {
                    List<string> list = new List<string>();

                    // Enum.GetValues lists the members in ascending number order, so the names
                    // come out in that order.
                    foreach (XDW_FS value in Enum.GetValues(typeof(XDW_FS)))
                    {
                        // The flag list reads Value, so the stored style is fetched when needed.
                        if ((int)value != 0 && this.Value.HasFlag(value))
                        {
                            list.Add(value.ToString());
                        }
                    }
                    // With no nonzero flag set the text is the NONE name, so the result is never
                    // empty.
                    if (list.Count == 0) list.Add(XDW_FS.NONE.ToString());

                    // A value holding both BOLD_FLAG and ITALIC_FLAG prints both names joined with
                    // '|'.
                    return string.Join("|", list.ToArray());
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // '|' 区切りで文字列解釈
                    var fs = XDW_FS.NONE;
                    try
                    {
                        foreach (string txt in value.Split('|'))
                        {
                            // Each '|' part must be an XDW_FS name, and the bits are OR-ed
                            // together. One bad part rejects the whole text before anything is
                            // assigned.
                            fs |= (XDW_FS)Enum.Parse(typeof(XDW_FS), txt);
                        }
                    }
                    catch
                    {
                        // The can-not-use error shows the whole text, not just the part that
                        // failed.
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = fs;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public string Ja
            {
                get
                {
                    List<string> list = new List<string>();

                    foreach (XDW_FS_JA value in Enum.GetValues(typeof(XDW_FS_JA)))
                    {
                        // The Japanese member is cast to XDW_FS for the bit test, so both enums
                        // are read through the same numbers.
                        if ((int)value != 0 && this.Value.HasFlag((XDW_FS)value))
                        {
                            list.Add(value.ToString());
                        }
                    }
                    // 無し is used when no style bit is set.
                    if (list.Count == 0) list.Add(XDW_FS_JA.無し.ToString());

                    return string.Join("|", list.ToArray());
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // '|' 区切りで文字列解釈
                    var fs = XDW_FS.NONE;
                    try
                    {
                        foreach (string txt in value.Split('|'))
                        {
                            // Each part is parsed as an XDW_FS_JA name and cast to XDW_FS before
                            // being OR-ed in.
                            fs |= (XDW_FS)Enum.Parse(typeof(XDW_FS_JA), txt);
                        }
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = fs;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            var str = (string)value;
                            // Unlike En and Ja, each part may be in either language: an English
                            // parse failure falls back to the Japanese enum for that part alone,
                            // so both kinds of names can be mixed in one text.
                            var fs = XDW_FS.NONE;
                            // 区切って、一つずつ解析を行う
                            foreach (string txt in str.Split(new char[] { '|', }))
                            {
                                try
                                {
                                    // 英語として解析する
                                    fs |= (XDW_FS)Enum.Parse(typeof(XDW_FS), txt);
                                }
                                catch
                                {
                                    // 英語としてダメなら日本語として解析する
                                    fs |= (XDW_FS)Enum.Parse(typeof(XDW_FS_JA), txt);
                                }
                            }
                            // A part that fails in both languages throws from Enum.Parse; the
                            // filter below turns that into the can-not-use error before anything
                            // is assigned.
                            this.Value = fs;
                        }
                        else
                        if (value is int)
                        {
                            int num = (int)value;
                            // Any int is taken as the bit combination, unchecked.
                            this.Value = (XDW_FS)num;
                        }
                        else
                        if (value is XDW_FS)
                        {
                            // エラー処理簡略化のため
                            var en = (XDW_FS)value;
                            this.Value = en;
                        }
                        else
                        if (value is XDW_FS_JA)
                        {
                            // エラー処理簡略化のため
                            var ja = (XDW_FS_JA)value;
                            this.Value = (XDW_FS)ja;
                        }
                        else
                        if (value is PropertyAttributeFontStyle)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributeFontStyle)value;
                            // Copies the other object's style bits, fetching them from its
                            // document first if needed.
                            this.Value = pro.Value;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        // The rejected input object is shown in the message.
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined()
            {
                // Enum.IsDefined only knows single members, so a combination of two flags reports
                // false unless the enum has a member with that exact number.
                return Enum.IsDefined(typeof(XDW_FS), this.mValue);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_FS value)
            {
                return Enum.IsDefined(typeof(XDW_FS), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_FS_JA value)
            {
                return Enum.IsDefined(typeof(XDW_FS), (XDW_FS)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_FS), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(string value)
            {
                // Matches member names only, case-sensitively, so a '|'-joined text reports false.
                return Enum.IsDefined(typeof(XDW_FS), value) ||
                       Enum.IsDefined(typeof(XDW_FS_JA), value);
            }

            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FS value)
            {
                // True when every bit of the argument is set in the current style.
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FS_JA value)
            {
                return this.Value.HasFlag((XDW_FS)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_FS)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text into a detached font style, so '|'-joined names are tested
                    // together: the result is true only when all their bits are set, and false on
                    // any parse failure.
                    return this.Value.HasFlag((new PropertyAttributeFontStyle(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }




        // プロパティオブジェクト「フォントスタイル・イタリック」属性値クラス
        public class PropertyAttributeFontStyleItalic : PropertyAttributeToggle
        {
            // コンストラクタ
            public PropertyAttributeFontStyleItalic() : base()
            {
            }

            // enum型による指定オーバーロード
            public PropertyAttributeFontStyleItalic(XDW_TOGGLE value)
                : base(value)
            {
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeFontStyleItalic(XDW_TOGGLE_JA value)
                : base(value)
            {
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeFontStyleItalic(int value)
                : base(value)
            {
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeFontStyleItalic(string value)
                : base(value)
            {
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeFontStyleItalic(object value)
                : base(value)
            {
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeFontStyleItalic(DocuWorksPageForm pageForm, XDW_ATN attributeName)
            {
                // The fields are set directly instead of through the base two-argument
                // constructor, so mAttributeValue keeps its non-null default. With a parent, the
                // state comes from the parent's FontStyle instead.
                this.mParentPageForm = pageForm;
                this.mAttributeName = attributeName;
            }


            // オーバーライド関数
            protected override bool _GetAnnotationAttributeSelf()
            {
                // 保持している親のメンバを読みに行く
                if (this.mParentPageForm != null)
                {
                    // Re-reads the ITALIC_FLAG bit of the parent's FontStyle on every call and
                    // turns it into 1 or 0. Without a parent, mValue is left as held, so the
                    // object acts as a plain local toggle.
                    this.mValue = ((this.mParentPageForm.Attributes.FontStyle.Value & XDW_FS.ITALIC_FLAG) == XDW_FS.ITALIC_FLAG) ? (XDW_TOGGLE)1 : (XDW_TOGGLE)0;
                }

                // 成功
                return true;
            }

            // オーバーライド関数
            protected override bool _SetAnnotationAttributeSelf()
            {
                // 保持している親のメンバを書いてくる
                if (this.mParentPageForm != null)
                {
                    // mValue already holds the requested state. The Value read below re-reads the
                    // current bit from FontStyle, so the flag is OR-ed in only when it is not yet
                    // set and cleared only when it is; that read also overwrites mValue with the
                    // old state, but later reads refresh it from FontStyle.
                    if (this.mValue == XDW_TOGGLE.ON)
                    {
                        if (this.Value == XDW_TOGGLE.OFF)
                        {
                            // Goes through FontStyle.Value, which writes the whole new style
                            // number to the page form in one call.
                            this.mParentPageForm.Attributes.FontStyle.Value |= XDW_FS.ITALIC_FLAG;
                        }
                    }
                    else
                    {
                        if (this.Value == XDW_TOGGLE.ON)
                        {
                            // Clearing keeps the other style bits, so a style with both bold and
                            // italic becomes bold only.
                            this.mParentPageForm.Attributes.FontStyle.Value &= ~XDW_FS.ITALIC_FLAG;
                        }
                    }
                }

                // 成功扱い
                return true;
            }
        }




        // プロパティオブジェクト「フォントスタイル・ボールド」属性値クラス
        public class PropertyAttributeFontStyleBold : PropertyAttributeToggle
        {
            // コンストラクタ
            public PropertyAttributeFontStyleBold() : base()
            {
            }

            // enum型による指定オーバーロード
            public PropertyAttributeFontStyleBold(XDW_TOGGLE value)
                : base(value)
            {
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeFontStyleBold(XDW_TOGGLE_JA value)
                : base(value)
            {
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeFontStyleBold(int value)
                : base(value)
            {
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeFontStyleBold(string value)
                : base(value)
            {
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeFontStyleBold(object value)
                : base(value)
            {
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeFontStyleBold(DocuWorksPageForm pageForm, XDW_ATN attributeName)
            {
                // As for italic, the fields are set directly and the state is taken from the
                // parent's FontStyle.
                this.mParentPageForm = pageForm;
                this.mAttributeName = attributeName;
            }


            // オーバーライド関数
            protected override bool _GetAnnotationAttributeSelf()
            {
                // 保持している親のメンバを読みに行く
                if (this.mParentPageForm != null)
                {
                    // Reads BOLD_FLAG from the parent's FontStyle each time and maps it to 1 or 0.
                    this.mValue = ((this.mParentPageForm.Attributes.FontStyle.Value & XDW_FS.BOLD_FLAG) == XDW_FS.BOLD_FLAG) ? (XDW_TOGGLE)1 : (XDW_TOGGLE)0;
                }

                // 成功
                return true;
            }

            // オーバーライド関数
            protected override bool _SetAnnotationAttributeSelf()
            {
                // 保持している親のメンバを書いてくる
                if (this.mParentPageForm != null)
                {
                    // The Value read re-reads BOLD_FLAG, so the flag changes only when the
                    // requested state differs from the stored bit.
                    if (this.mValue == XDW_TOGGLE.ON)
                    {
                        if (this.Value == XDW_TOGGLE.OFF)
                        {
                            // Adds BOLD_FLAG without touching the other style bits.
                            this.mParentPageForm.Attributes.FontStyle.Value |= XDW_FS.BOLD_FLAG;
                        }
                    }
                    else
                    {
                        if (this.Value == XDW_TOGGLE.ON)
                        {
                            // Removes BOLD_FLAG and keeps italic, underline and strike-out as they
                            // are.
                            this.mParentPageForm.Attributes.FontStyle.Value &= ~XDW_FS.BOLD_FLAG;
                        }
                    }
                }

                // 成功扱い
                return true;
            }
        }




        // プロパティオブジェクト「フォントスタイル下線」属性値クラス
        public class PropertyAttributeFontStyleUnderline : PropertyAttributeToggle
        {
            // コンストラクタ
            public PropertyAttributeFontStyleUnderline() : base()
            {
            }

            // enum型による指定オーバーロード
            public PropertyAttributeFontStyleUnderline(XDW_TOGGLE value)
                : base(value)
            {
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeFontStyleUnderline(XDW_TOGGLE_JA value)
                : base(value)
            {
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeFontStyleUnderline(int value)
                : base(value)
            {
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeFontStyleUnderline(string value)
                : base(value)
            {
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeFontStyleUnderline(object value)
                : base(value)
            {
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeFontStyleUnderline(DocuWorksPageForm pageForm, XDW_ATN attributeName)
            {
                // As for italic, the fields are set directly and the state is taken from the
                // parent's FontStyle.
                this.mParentPageForm = pageForm;
                this.mAttributeName = attributeName;
            }


            // オーバーライド関数
            protected override bool _GetAnnotationAttributeSelf()
            {
                // 保持している親のメンバを読みに行く
                if (this.mParentPageForm != null)
                {
                    // Reads UNDERLINE_FLAG from the parent's FontStyle each time and maps it to 1
                    // or 0.
                    this.mValue = ((this.mParentPageForm.Attributes.FontStyle.Value & XDW_FS.UNDERLINE_FLAG) == XDW_FS.UNDERLINE_FLAG) ? (XDW_TOGGLE)1 : (XDW_TOGGLE)0;
                }

                // 成功
                return true;
            }

            // オーバーライド関数
            protected override bool _SetAnnotationAttributeSelf()
            {
                // 保持している親のメンバを書いてくる
                if (this.mParentPageForm != null)
                {
                    // The Value read re-reads UNDERLINE_FLAG, so the flag changes only when the
                    // requested state differs from the stored bit.
                    if (this.mValue == XDW_TOGGLE.ON)
                    {
                        if (this.Value == XDW_TOGGLE.OFF)
                        {
                            // Adds UNDERLINE_FLAG without touching the other style bits.
                            this.mParentPageForm.Attributes.FontStyle.Value |= XDW_FS.UNDERLINE_FLAG;
                        }
                    }
                    else
                    {
                        if (this.Value == XDW_TOGGLE.ON)
                        {
                            // Removes UNDERLINE_FLAG and keeps the other style bits.
                            this.mParentPageForm.Attributes.FontStyle.Value &= ~XDW_FS.UNDERLINE_FLAG;
                        }
                    }
                }

                // 成功扱い
                return true;
            }
        }




        // プロパティオブジェクト「フォントスタイル取り消し線」属性値クラス
        public class PropertyAttributeFontStyleStrikeOut : PropertyAttributeToggle
        {
            // コンストラクタ
            public PropertyAttributeFontStyleStrikeOut() : base()
            {
            }

            // enum型による指定オーバーロード
            public PropertyAttributeFontStyleStrikeOut(XDW_TOGGLE value)
                : base(value)
            {
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeFontStyleStrikeOut(XDW_TOGGLE_JA value)
                : base(value)
            {
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeFontStyleStrikeOut(int value)
                : base(value)
            {
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeFontStyleStrikeOut(string value)
                : base(value)
            {
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeFontStyleStrikeOut(object value)
                : base(value)
            {
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeFontStyleStrikeOut(DocuWorksPageForm pageForm, XDW_ATN attributeName)
            {
                // As for italic, the fields are set directly and the state is taken from the
                // parent's FontStyle.
                this.mParentPageForm = pageForm;
                this.mAttributeName = attributeName;
            }


            // オーバーライド関数
            protected override bool _GetAnnotationAttributeSelf()
            {
                // 保持している親のメンバを読みに行く
                if (this.mParentPageForm != null)
                {
                    // Reads STRIKEOUT_FLAG from the parent's FontStyle each time and maps it to 1
                    // or 0.
                    this.mValue = ((this.mParentPageForm.Attributes.FontStyle.Value & XDW_FS.STRIKEOUT_FLAG) == XDW_FS.STRIKEOUT_FLAG) ? (XDW_TOGGLE)1 : (XDW_TOGGLE)0;
                }

                // 成功
                return true;
            }

            // オーバーライド関数
            protected override bool _SetAnnotationAttributeSelf()
            {
                // 保持している親のメンバを書いてくる
                if (this.mParentPageForm != null)
                {
                    // The Value read re-reads STRIKEOUT_FLAG, so the flag changes only when the
                    // requested state differs from the stored bit.
                    if (this.mValue == XDW_TOGGLE.ON)
                    {
                        if (this.Value == XDW_TOGGLE.OFF)
                        {
                            // Adds STRIKEOUT_FLAG without touching the other style bits.
                            this.mParentPageForm.Attributes.FontStyle.Value |= XDW_FS.STRIKEOUT_FLAG;
                        }
                    }
                    else
                    {
                        if (this.Value == XDW_TOGGLE.ON)
                        {
                            // Removes STRIKEOUT_FLAG and keeps the other style bits.
                            this.mParentPageForm.Attributes.FontStyle.Value &= ~XDW_FS.STRIKEOUT_FLAG;
                        }
                    }
                }

                // 成功扱い
                return true;
            }
        }




        // プロパティオブジェクト「フォントサイズ」属性値クラス
        public class PropertyAttributeFontSize : PropertyAttributeInt
        {
            // コンストラクタ
            public PropertyAttributeFontSize()
                : base(1.0)
            {
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeFontSize(int value)
                : base(value, 1)
            {
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeFontSize(string value)
                : base(value, 1)
            {
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeFontSize(object value)
                : base(value, 1)
            {
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeFontSize(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName, 1)
            {
            }


            // オーバーライド関数
            protected override void _ValidateValue(int value)
            {
                // With mUnit 10 the limits are 10 and 10000 tenths, that is 1 to 1000 points: 0.9
                // points (9) and 1000.1 points (10001) are rejected. The message shows the value
                // divided back to points.
                if ((this.mUnit > value) ||
                    (value > (1000 * this.mUnit)))
                {
                    throw new DocuWorksException(
                        new DocuWorksException.StackInfo(1),
                        string.Format("{0}1～1000ポイントの範囲で指定してください。指定された値 [{1}]", this._AttributeNameAndParticle(AttributeNameParticleType.は), ((decimal)value / this.mUnit)));
                }
            }
        }




        // プロパティオブジェクト「文字色」属性値クラス
        public class PropertyAttributeColor : PropertyAttributeBase
        {
            // データメンバー
            private XDW_COLOR mValue;

            // コンストラクタ
            public PropertyAttributeColor()
            {
                // A detached colour starts as XDW_COLOR.BLACK.
                this.mValue = XDW_COLOR.BLACK;
            }

            // enum型による指定オーバーロード
            public PropertyAttributeColor(XDW_COLOR value)
            {
                this.mValue = value;
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeColor(XDW_COLOR_JA value)
            {
                // The cast copies the number, so XDW_COLOR_JA members are read as the RGB numbers
                // of the XDW_COLOR members with the same value.
                this.mValue = (XDW_COLOR)value;
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeColor(int value)
            {
                // An int is taken as an RGB number and kept even when no member has it.
                this.mValue = (XDW_COLOR)value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeColor(string value)
            {
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeColor(object value)
            {
                this.Any = value;
            }

            // Colorによる指定オーバーロード
            public PropertyAttributeColor(Color value)
            {
                // Goes through the Color property, so the Color is packed to 0xRRGGBB with its
                // alpha dropped.
                this.Color = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeColor(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName)
            {
            }


            // アクセサ：属性値
            public XDW_COLOR Value
            {
                get
                {
                    if (this.mAttributeValue == (null))
                    {
                        this._GetPageFormAttribute();
                        // The document number is in the swapped byte order and is turned around
                        // before the cast, so a stored 255 (0x0000FF) becomes 0xFF0000 here.
                        this.mValue = (XDW_COLOR)this.ConvertColorCode_BGR_to_RGB(this.mIntAttributeValue);
                    }
                    return this.mValue;
                }
                set
                {
                    if (this.Value == value)
                    {
                        return;
                    }
                    this.mValue = value;
                    // Swapped back before writing, so the RGB value 0x123456 is written as the
                    // decimal text of 0x563412.
                    this._SetPageFormAttribute(this.ConvertColorCode_RGB_to_BGR((int)this.mValue).ToString());
                }
            }

            // アクセサ：属性値（英語：en-US）
            public string En
            {
                get
                {
                    // Numbers that match no member print as digits, as Enum.ToString does.
                    return this.Value.ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) 
                    { 
                        return; 
                    }

                    // 列挙型による解析
                    var num = XDW_COLOR.BLACK;
                    try
                    {
                        // Only XDW_COLOR member names, or numeric text that Enum.Parse also
                        // accepts, are taken; numeric text is read as an RGB number.
                        num = (XDW_COLOR)Enum.Parse(typeof(XDW_COLOR), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                } // En
            }

            // アクセサ：属性値（日本語：ja-JP）
            public string Ja
            {
                get
                {
                    // The RGB number is cast to XDW_COLOR_JA and shown by that enum's member name.
                    return ((XDW_COLOR_JA)this.Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_COLOR.BLACK;
                    try
                    {
                        // Japanese colour names are cast through the same numbers into XDW_COLOR.
                        num = (XDW_COLOR)Enum.Parse(typeof(XDW_COLOR_JA), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }

            public Color Color
            {
                get
                {
                    // The RGB number of Value is split into an opaque Color.
                    return this.ConvertColorCode_RGB_to_Color((int)this.Value);
                }
                set
                {
                    // 列挙型による解析
                    XDW_COLOR num = XDW_COLOR.BLACK;
                    try
                    {
                        // Any Color maps to a number, including colours that are not XDW_COLOR
                        // members; IsDefined(Color) can test for that.
                        num = (XDW_COLOR)ConvertColorCode_Color_to_RGB(value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            // The text is tried as a Japanese name first; ErrorNo -1 from Ja sends
                            // it to En.
                            var str = (string)value;
                            // まず日本語の読みでTRY
                            try
                            {
                                // 日本語として解析する
                                this.Ja = str;
                            }
                            catch (DocuWorksException err) when (err.ErrorNo == -1)
                            {
                                // ダメなら英語で解析する
                                this.En = str;
                            }
                        }
                        else
                        if (value is int)
                        {
                            int num = (int)value;
                            // An int is taken as an RGB number, for example 0xFF0000.
                            this.Value = (XDW_COLOR)num;
                        }
                        else
                        if (value is XDW_COLOR)
                        {
                            // エラー処理簡略化のため
                            var en = (XDW_COLOR)value;
                            this.Value = en;
                        }
                        else
                        if (value is XDW_COLOR_JA)
                        {
                            // エラー処理簡略化のため
                            var ja = (XDW_COLOR_JA)value;
                            this.Value = (XDW_COLOR)ja;
                        }
                        else
                        if (value is Color)
                        {
                            // エラー処理簡略化のため
                            var sys = (Color)value;
                            // Goes through the Color setter, which drops the alpha channel.
                            this.Color = sys;
                        }
                        else
                        if (value is PropertyAttributeColor)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributeColor)value;
                            // Copies the other object's RGB value, fetching it first if that
                            // object is document-backed.
                            this.Value = pro.Value;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined()
            {
                // Checks the held mValue without fetching.
                return Enum.IsDefined(typeof(XDW_COLOR), this.mValue);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_COLOR value)
            {
                return Enum.IsDefined(typeof(XDW_COLOR), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_COLOR_JA value)
            {
                return Enum.IsDefined(typeof(XDW_COLOR), (XDW_COLOR)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_COLOR), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(string value)
            {
                // Member names only, case-sensitive, in either enum.
                return Enum.IsDefined(typeof(XDW_COLOR), value) ||
                       Enum.IsDefined(typeof(XDW_COLOR_JA), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(Color value)
            {
                // Converts the Color to RGB first, so only colours whose exact RGB number is a
                // member count.
                return Enum.IsDefined(typeof(XDW_COLOR), ConvertColorCode_Color_to_RGB(value));
            }

            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_COLOR value)
            {
                // Treats the colour number as bits: true when every bit of the given colour is
                // also set in Value, so 0xFFFFFF holds the bits of any colour.
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_COLOR_JA value)
            {
                return this.Value.HasFlag((XDW_COLOR)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_COLOR)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    // The text becomes a detached colour first, and names that do not parse give
                    // false.
                    return this.Value.HasFlag((new PropertyAttributeColor(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }




        // プロパティオブジェクト「背景色」属性値クラス
        public class PropertyAttributeBackColor : PropertyAttributeBase
        {
            // データメンバー
            private XDW_BACK_COLOR mValue;

            // ディクショナリー
            private static readonly Dictionary<string, XDW_BACK_COLOR> mBackColorDictionaries = new Dictionary<string, XDW_BACK_COLOR>(){
                { "なし",   XDW_BACK_COLOR.NONE },
            };

            // コンストラクタ
            public PropertyAttributeBackColor()
            {
                // A detached background colour starts as XDW_BACK_COLOR.BLACK.
                this.mValue = XDW_BACK_COLOR.BLACK;
            }

            // enum型による指定オーバーロード
            public PropertyAttributeBackColor(XDW_BACK_COLOR value)
            {
                this.mValue = value;
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeBackColor(XDW_BACK_COLOR_JA value)
            {
                this.mValue = (XDW_BACK_COLOR)value;
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeBackColor(int value)
            {
                this.mValue = (XDW_BACK_COLOR)value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeBackColor(string value)
            {
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeBackColor(object value)
            {
                this.Any = value;
            }

            // Colorによる指定オーバーロード
            public PropertyAttributeBackColor(Color value)
            {
                // Goes through the Color property, so alpha is dropped and the colour is kept as
                // an RGB number.
                this.Color = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeBackColor(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName)
            {
            }


            // アクセサ：属性値
            public XDW_BACK_COLOR Value
            {
                get
                {
                    if (this.mAttributeValue == (null))
                    {
                        this._GetPageFormAttribute();
                        // Same byte swap as ForeColor: a stored 0x0000FF becomes 0xFF0000.
                        this.mValue = (XDW_BACK_COLOR)ConvertColorCode_BGR_to_RGB(this.mIntAttributeValue);
                    }
                    return this.mValue;
                }
                set
                {
                    if (this.Value == value)
                    {
                        return;
                    }
                    this.mValue = value;
                    // Written back in the document's byte order, as decimal text.
                    this._SetPageFormAttribute(this.ConvertColorCode_RGB_to_BGR((int)this.mValue).ToString());
                }
            }

            // アクセサ：属性値（英語：en-US）
            public string En
            {
                get
                {
                    return this.Value.ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    XDW_BACK_COLOR num = XDW_BACK_COLOR.BLACK;
                    try
                    {
                        // XDW_BACK_COLOR names are tried first. Failing that, the lower-cased text
                        // is looked up in mBackColorDictionaries, whose only entry is なし.
                        num = (XDW_BACK_COLOR)Enum.Parse(typeof(XDW_BACK_COLOR), value);
                    }
                    catch
                    {
                        try
                        {
                            var key = value.ToLower();
                            if (mBackColorDictionaries.ContainsKey(key))
                            {
                                num = mBackColorDictionaries[key];
                            }
                            else
                            {
                                // Text found neither way throws; the inner catch turns that into
                                // the can-not-use error.
                                throw new Exception();
                            }
                        }
                        catch
                        {
                            this.ThrowExceptionCanNotUse(value);
                        }
                    }
                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public string Ja
            {
                get
                {
                    return ((XDW_BACK_COLOR_JA)this.Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    XDW_BACK_COLOR num = XDW_BACK_COLOR.BLACK;
                    try
                    {
                        // Japanese names come first, then the same dictionary, so なし is accepted
                        // by both Ja and En.
                        num = (XDW_BACK_COLOR)Enum.Parse(typeof(XDW_BACK_COLOR_JA), value);
                    }
                    catch
                    {
                        try
                        {
                            var key = value.ToLower();
                            if (mBackColorDictionaries.ContainsKey(key))
                            {
                                num = mBackColorDictionaries[key];
                            }
                            else
                            {
                                throw new Exception();
                            }
                        }
                        catch
                        {
                            this.ThrowExceptionCanNotUse(value);
                        }
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }

            public Color Color
            {
                get
                {
                    // The RGB value is split into an opaque Color.
                    return this.ConvertColorCode_RGB_to_Color((int)this.Value);
                }
                set
                {
                    // 列挙型による解析
                    XDW_BACK_COLOR num = XDW_BACK_COLOR.BLACK;
                    try
                    {
                        // Packing a Color gives any RGB number, even one that is not a member.
                        num = (XDW_BACK_COLOR)ConvertColorCode_Color_to_RGB(value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            var str = (string)value;
                            // まず日本語の読みでTRY
                            try
                            {
                                // 日本語として解析する
                                this.Ja = str;
                            }
                            catch (DocuWorksException err) when (err.ErrorNo == -1)
                            {
                                // ダメなら英語で解析する
                                this.En = str;
                            }
                        }
                        else
                        if (value is int)
                        {
                            int num = (int)value;
                            // An int is taken as an RGB number and kept as is.
                            this.Value = (XDW_BACK_COLOR)num;
                        }
                        else
                        if (value is XDW_BACK_COLOR)
                        {
                            // エラー処理簡略化のため
                            var en = (XDW_BACK_COLOR)value;
                            this.Value = en;
                        }
                        else
                        if (value is XDW_BACK_COLOR_JA)
                        {
                            // エラー処理簡略化のため
                            var ja = (XDW_BACK_COLOR_JA)value;
                            this.Value = (XDW_BACK_COLOR)ja;
                        }
                        else
                        if (value is Color)
                        {
                            // エラー処理簡略化のため
                            var sys = (Color)value;
                            // Goes through the Color setter, so alpha is dropped.
                            this.Color = sys;
                        }
                        else
                        if (value is PropertyAttributeBackColor)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributeBackColor)value;
                            this.Value = pro.Value;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined()
            {
                // Checks the held mValue without fetching.
                return Enum.IsDefined(typeof(XDW_BACK_COLOR), this.mValue);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_BACK_COLOR value)
            {
                return Enum.IsDefined(typeof(XDW_BACK_COLOR), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_BACK_COLOR_JA value)
            {
                return Enum.IsDefined(typeof(XDW_BACK_COLOR), (XDW_BACK_COLOR)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_BACK_COLOR), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(string value)
            {
                // Member names only, case-sensitive, in either enum; なし counts here only if an
                // enum has a member with that name.
                return Enum.IsDefined(typeof(XDW_BACK_COLOR), value) ||
                       Enum.IsDefined(typeof(XDW_BACK_COLOR_JA), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(Color value)
            {
                // Converts the Color to RGB and checks that exact number against the members.
                return Enum.IsDefined(typeof(XDW_BACK_COLOR), ConvertColorCode_Color_to_RGB(value));
            }

            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_BACK_COLOR value)
            {
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_BACK_COLOR_JA value)
            {
                return this.Value.HasFlag((XDW_BACK_COLOR)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_BACK_COLOR)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text into a detached background colour, and any failure gives
                    // false.
                    return this.Value.HasFlag((new PropertyAttributeBackColor(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }




        // プロパティオブジェクト「フォントのピッチとファミリー」属性値クラス
        public class PropertyAttributeFontPitchAndFamily : PropertyAttributeBase
        {
            // データメンバー
            private XDW_FPAF mValue;

            // コンストラクタ
            public PropertyAttributeFontPitchAndFamily()
            {
                // A detached object starts as DEFAULT_PITCH.
                this.mValue = XDW_FPAF.DEFAULT_PITCH;
            }

            // enum型による指定オーバーロード
            public PropertyAttributeFontPitchAndFamily(XDW_FPAF value)
            {
                this.mValue = value;
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeFontPitchAndFamily(XDW_FPAF_JA value)
            {
                this.mValue = (XDW_FPAF)value;
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeFontPitchAndFamily(int value)
            {
                // Any int is taken as the combined value, pitch in bits 0 to 3 and family in bits
                // 4 to 7.
                this.mValue = (XDW_FPAF)value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeFontPitchAndFamily(string value)
            {
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeFontPitchAndFamily(object value)
            {
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeFontPitchAndFamily(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName)
            {
            }


            // アクセサ：属性値
            public XDW_FPAF Value
            {
                get
                {
                    if (this.mAttributeValue == (null))
                    {
                        this._GetPageFormAttribute();
                        // The integer form of the fetched text is the combined pitch-and-family
                        // number.
                        this.mValue = (XDW_FPAF)mIntAttributeValue;
                    }
                    return this.mValue;
                }
                set
                {
                    if (this.Value == value)
                    {
                        return;
                    }
                    this.mValue = value;
                    // No validation step; the combined number is written as given.
                    this._SetPageFormAttribute(((int)this.mValue).ToString());
                }
            }

            // アクセサ：属性値（英語：en-US）
            public string En
            {
                get
                {
                    List<string> list = new List<string>();
                    // Pitch is read through Value first, which loads mValue, so reading family
                    // from mValue on the next line sees the same fetched number. For 0x31, pitch
                    // is 1 and family is 0x30, and each part is named by casting to XDW_FPAF.
                    var pitch = ((int)Value & 0x000F);
                    list.Add(pitch == 0 ? XDW_FPAF.DEFAULT_PITCH.ToString() : ((XDW_FPAF)pitch).ToString());
                    var family = ((int)mValue & 0x00F0);
                    // A family of 0 is shown as the fixed text FF_DONTCARE instead of an enum
                    // name.
                    list.Add(family == 0 ? "FF_DONTCARE" : ((XDW_FPAF)family).ToString());
                    return string.Join("|", list.ToArray());
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // '|' 区切りで文字列解釈
                    var fs = XDW_FPAF.DEFAULT_PITCH;
                    try
                    {
                        foreach (string txt in value.Split('|'))
                        {
                            // Each part is OR-ed onto DEFAULT_PITCH, so pitch and family names can
                            // be joined with '|' in any order. One bad part rejects the whole
                            // text.
                            fs |= (XDW_FPAF)Enum.Parse(typeof(XDW_FPAF), txt);
                        }
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = fs;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public string Ja
            {
                get
                {
                    List<string> list = new List<string>();
                    var pitch = ((int)Value & 0x000F);
                    // A pitch of 0 is shown by the デフォルト幅 member; other pitches are cast to
                    // XDW_FPAF_JA.
                    list.Add(pitch == 0 ? XDW_FPAF_JA.デフォルト幅.ToString() : ((XDW_FPAF_JA)pitch).ToString());
                    var family = ((int)mValue & 0x00F0);
                    // A family of 0 is shown as a fixed Japanese text instead of a member name.
                    list.Add(family == 0 ? "一般的なファミリー" : ((XDW_FPAF_JA)family).ToString());
                    return string.Join("|", list.ToArray());
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // '|' 区切りで文字列解釈
                    var fs = XDW_FPAF.DEFAULT_PITCH;
                    try
                    {
                        foreach (string txt in value.Split('|'))
                        {
                            // Japanese names are cast through the same numbers into XDW_FPAF and
                            // OR-ed together.
                            fs |= (XDW_FPAF)Enum.Parse(typeof(XDW_FPAF_JA), txt);
                        }
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = fs;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            // Unlike En and Ja, each part may be English or Japanese, parsed one
                            // by one.
                            var str = (string)value;
                            // まず "英語として解析" を行う

                            var fs = XDW_FPAF.DEFAULT_PITCH;
                            // 区切って、一つずつ解析を行う
                            foreach (string txt in str.Split(new char[] { '|', }))
                            {
                                try
                                {
                                    // 英語として解析する
                                    fs |= (XDW_FPAF)Enum.Parse(typeof(XDW_FPAF), txt);
                                }
                                catch
                                {
                                    // 日本語として解析する
                                    fs |= (XDW_FPAF)Enum.Parse(typeof(XDW_FPAF_JA), txt);
                                }
                            }
                            // Assigned only after every part has parsed; a part failing in both
                            // languages throws before this line.
                            this.Value = fs;
                        }
                        else
                        if (value is int)
                        {
                            int num = (int)value;
                            // Any int is taken as the combined number, unchecked.
                            this.Value = (XDW_FPAF)num;
                        }
                        else
                        if (value is XDW_FPAF)
                        {
                            // エラー処理簡略化のため
                            var en = (XDW_FPAF)value;
                            this.Value = en;
                        }
                        else
                        if (value is XDW_FPAF_JA)
                        {
                            // エラー処理簡略化のため
                            var ja = (XDW_FPAF_JA)value;
                            this.Value = (XDW_FPAF)ja;
                        }
                        else
                        if (value is PropertyAttributeFontPitchAndFamily)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributeFontPitchAndFamily)value;
                            this.Value = pro.Value;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined()
            {
                // A combined pitch and family is defined only if the enum has a member with that
                // exact number.
                return Enum.IsDefined(typeof(XDW_FPAF), this.mValue);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_FPAF value)
            {
                return Enum.IsDefined(typeof(XDW_FPAF), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_FPAF_JA value)
            {
                return Enum.IsDefined(typeof(XDW_FPAF), (XDW_FPAF)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_FPAF), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(string value)
            {
                // Member names only, so '|'-joined text reports false.
                return Enum.IsDefined(typeof(XDW_FPAF), value) ||
                       Enum.IsDefined(typeof(XDW_FPAF_JA), value);
            }

            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FPAF value)
            {
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FPAF_JA value)
            {
                return this.Value.HasFlag((XDW_FPAF)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_FPAF)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text into a detached object, and any failure gives false.
                    return this.Value.HasFlag((new PropertyAttributeFontPitchAndFamily(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }




        // プロパティオブジェクト「フォントのピッチ」属性値クラス
        public class PropertyAttributeFontPitch : PropertyAttributeBase
        {
            // データメンバー
            private XDW_FONT_PITCH mValue;

            // コンストラクタ
            public PropertyAttributeFontPitch()
            {
            }

            // enum型による指定オーバーロード
            public PropertyAttributeFontPitch(XDW_FONT_PITCH value)
            {
                // With no parent, this held value is what Value returns.
                this.mValue = value;
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeFontPitch(XDW_FONT_PITCH_JA value)
            {
                this.mValue = (XDW_FONT_PITCH)value;
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeFontPitch(int value)
            {
                this.mValue = (XDW_FONT_PITCH)value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeFontPitch(string value)
            {
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeFontPitch(object value)
            {
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeFontPitch(DocuWorksPageForm pageForm, XDW_ATN attributeName)
            {
                this.mParentPageForm = pageForm;
                // The fields are set directly. With a parent, Value is always taken from the
                // parent's FontPitchAndFamily, never from a fetch of this object's own.
                this.mAttributeName = attributeName;
            }


            // アクセサ：属性値
            public XDW_FONT_PITCH Value
            {
                get
                {
                    if (this.mParentPageForm == null)
                    {
                        // Detached objects return their own mValue.
                        return this.mValue;
                    }
                    // Masks the low four bits of the parent's combined value, so 0x31 gives 1.
                    return (XDW_FONT_PITCH)((int)this.mParentPageForm.Attributes.FontPitchAndFamily.Value & 0x000F);
                }
                set
                {
                    if (this.Value == value)
                    {
                        return;
                    }
                    if (this.mParentPageForm == null)
                    {
                        // Without a parent only mValue changes.
                        this.mValue = value;
                        return;
                    }
                    // Keeps the family bits (& 0xF0) and ORs in the new pitch, so with 0x31
                    // stored, setting pitch 2 writes 0x32. The pitch number is OR-ed in as given,
                    // without masking.
                    this.mParentPageForm.Attributes.FontPitchAndFamily.Value = (XDW_FPAF)((int)(this.mParentPageForm.Attributes.FontPitchAndFamily.Value & (XDW_FPAF)0x00F0) | (int)value);
                }
            }

            // アクセサ：属性値（英語：en-US）
            public string En
            {
                get
                {
                    return this.Value.ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_FONT_PITCH.DEFAULT;
                    try
                    {
                        // Only XDW_FONT_PITCH member names or numeric text are accepted.
                        num = (XDW_FONT_PITCH)Enum.Parse(typeof(XDW_FONT_PITCH), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public string Ja
            {
                get
                {
                    // The pitch number is cast to XDW_FONT_PITCH_JA and shown by that enum's
                    // member name.
                    return ((XDW_FONT_PITCH_JA)this.Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_FONT_PITCH.DEFAULT;
                    try
                    {
                        num = (XDW_FONT_PITCH)Enum.Parse(typeof(XDW_FONT_PITCH_JA), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            // Japanese first; ErrorNo -1 from Ja sends the text to En.
                            var str = (string)value;
                            // まず日本語の読みでTRY
                            try
                            {
                                // 日本語として解析する
                                this.Ja = str;
                            }
                            catch (DocuWorksException err) when (err.ErrorNo == -1)
                            {
                                // ダメなら英語で解析する
                                this.En = str;
                            }
                        }
                        else
                        if (value is int)
                        {
                            int num = (int)value;
                            // Any int is taken as the pitch number and merged into the parent's
                            // low nibble when a parent exists.
                            this.Value = (XDW_FONT_PITCH)num;
                        }
                        else
                        if (value is XDW_FONT_PITCH)
                        {
                            // エラー処理簡略化のため
                            var en = (XDW_FONT_PITCH)value;
                            this.Value = en;
                        }
                        else
                        if (value is XDW_FONT_PITCH_JA)
                        {
                            // エラー処理簡略化のため
                            var ja = (XDW_FONT_PITCH_JA)value;
                            this.Value = (XDW_FONT_PITCH)ja;
                        }
                        else
                        if (value is PropertyAttributeFontPitch)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributeFontPitch)value;
                            this.Value = pro.Value;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined()
            {
                // Uses Value, so with a parent the check runs against the pitch taken from the
                // parent's attribute.
                return Enum.IsDefined(typeof(XDW_FONT_PITCH), this.Value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_FONT_PITCH value)
            {
                return Enum.IsDefined(typeof(XDW_FONT_PITCH), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_FONT_PITCH_JA value)
            {
                return Enum.IsDefined(typeof(XDW_FONT_PITCH), (XDW_FONT_PITCH)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_FONT_PITCH), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(string value)
            {
                return Enum.IsDefined(typeof(XDW_FONT_PITCH), value) ||
                       Enum.IsDefined(typeof(XDW_FONT_PITCH_JA), value);
            }

            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FONT_PITCH value)
            {
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FONT_PITCH_JA value)
            {
                return this.Value.HasFlag((XDW_FONT_PITCH)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_FONT_PITCH)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text into a detached pitch, and any failure gives false.
                    return this.Value.HasFlag((new PropertyAttributeFontPitch(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }




        // プロパティオブジェクト「フォントのファミリー」属性値クラス
        public class PropertyAttributeFontFamily : PropertyAttributeBase
        {
            // データメンバー
            private XDW_FONT_FAMILY mValue;

            // コンストラクタ
            public PropertyAttributeFontFamily()
            {
            }

            // enum型による指定オーバーロード
            public PropertyAttributeFontFamily(XDW_FONT_FAMILY value)
            {
                // With no parent, this held value is what Value returns.
                this.mValue = value;
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeFontFamily(XDW_FONT_FAMILY_JA value)
            {
                this.mValue = (XDW_FONT_FAMILY)value;
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeFontFamily(int value)
            {
                this.mValue = (XDW_FONT_FAMILY)value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeFontFamily(string value)
            {
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeFontFamily(object value)
            {
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeFontFamily(DocuWorksPageForm pageForm, XDW_ATN attributeName)
            {
                this.mParentPageForm = pageForm;
                // The fields are set directly. With a parent, Value is always taken from the
                // parent's FontPitchAndFamily.
                this.mAttributeName = attributeName;
            }


            // アクセサ：属性値
            public XDW_FONT_FAMILY Value
            {
                get
                {
                    if (this.mParentPageForm == null)
                    {
                        // Detached objects return their own mValue.
                        return this.mValue;
                    }
                    // Masks bits 4 to 7 of the parent's combined value, so 0x31 gives 0x30.
                    return (XDW_FONT_FAMILY)((int)this.mParentPageForm.Attributes.FontPitchAndFamily.Value & 0x00F0);
                }
                set
                {
                    if (this.Value == value)
                    {
                        return;
                    }
                    if (this.mParentPageForm == null)
                    {
                        // Without a parent only mValue changes.
                        this.mValue = value;
                        return;
                    }
                    // Keeps the pitch bits (& 0x0F) and ORs in the family, so 0x31 with family
                    // 0x20 gives 0x21.
                    this.mParentPageForm.Attributes.FontPitchAndFamily.Value = (XDW_FPAF)((int)(this.mParentPageForm.Attributes.FontPitchAndFamily.Value & (XDW_FPAF)0x000F) | (int)value);
                }
            }

            // アクセサ：属性値（英語：en-US）
            public string En
            {
                get
                {
                    return this.Value.ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_FONT_FAMILY.DONTCARE;
                    try
                    {
                        // Only XDW_FONT_FAMILY member names or numeric text are accepted.
                        num = (XDW_FONT_FAMILY)Enum.Parse(typeof(XDW_FONT_FAMILY), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public string Ja
            {
                get
                {
                    // The family number is cast to XDW_FONT_FAMILY_JA and shown by that enum's
                    // member name.
                    return ((XDW_FONT_FAMILY_JA)this.Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_FONT_FAMILY.DONTCARE;
                    try
                    {
                        num = (XDW_FONT_FAMILY)Enum.Parse(typeof(XDW_FONT_FAMILY_JA), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            var str = (string)value;
                            // まず日本語の読みでTRY
                            try
                            {
                                // 日本語として解析する
                                this.Ja = str;
                            }
                            catch (DocuWorksException err) when (err.ErrorNo == -1)
                            {
                                // ダメなら英語で解析する
                                this.En = str;
                            }
                        }
                        else
                        if (value is int)
                        {
                            int num = (int)value;
                            // Any int is taken as the family number and merged into the parent's
                            // high nibble when a parent exists.
                            this.Value = (XDW_FONT_FAMILY)num;
                        }
                        else
                        if (value is XDW_FONT_FAMILY)
                        {
                            // エラー処理簡略化のため
                            var en = (XDW_FONT_FAMILY)value;
                            this.Value = en;
                        }
                        else
                        if (value is XDW_FONT_FAMILY_JA)
                        {
                            // エラー処理簡略化のため
                            var ja = (XDW_FONT_FAMILY_JA)value;
                            this.Value = (XDW_FONT_FAMILY)ja;
                        }
                        else
                        if (value is PropertyAttributeFontFamily)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributeFontFamily)value;
                            this.Value = pro.Value;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined()
            {
                // Uses Value, so with a parent the check runs against the family taken from the
                // parent's attribute.
                return Enum.IsDefined(typeof(XDW_FONT_FAMILY), this.Value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_FONT_FAMILY value)
            {
                return Enum.IsDefined(typeof(XDW_FONT_FAMILY), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_FONT_FAMILY_JA value)
            {
                return Enum.IsDefined(typeof(XDW_FONT_FAMILY), (XDW_FONT_FAMILY)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_FONT_FAMILY), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(string value)
            {
                return Enum.IsDefined(typeof(XDW_FONT_FAMILY), value) ||
                       Enum.IsDefined(typeof(XDW_FONT_FAMILY_JA), value);
            }

            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FONT_FAMILY value)
            {
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FONT_FAMILY_JA value)
            {
                return this.Value.HasFlag((XDW_FONT_FAMILY)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_FONT_FAMILY)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text into a detached family, and any failure gives false.
                    return this.Value.HasFlag((new PropertyAttributeFontFamily(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }




        // プロパティオブジェクト「フォントの文字セット」属性値クラス
        public class PropertyAttributeCharSet : PropertyAttributeBase
        {
            // データメンバー
            private XDW_FCS mValue;

            // コンストラクタ
            public PropertyAttributeCharSet()
            {
                // A detached character set starts as ANSI_CHARSET.
                this.mValue = XDW_FCS.ANSI_CHARSET;
            }

            // enum型による指定オーバーロード
            public PropertyAttributeCharSet(XDW_FCS value)
            {
                this.mValue = value;
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeCharSet(XDW_FCS_JA value)
            {
                this.mValue = (XDW_FCS)value;
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeCharSet(int value)
            {
                this.mValue = (XDW_FCS)value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeCharSet(string value)
            {
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeCharSet(object value)
            {
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeCharSet(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName)
            {
            }


            // アクセサ：属性値
            public XDW_FCS Value
            {
                get
                {
                    if (this.mAttributeValue == (null))
                    {
                        this._GetPageFormAttribute();
                        // The integer form of the fetched text is the character set number.
                        this.mValue = (XDW_FCS)mIntAttributeValue;
                    }
                    return this.mValue;
                }
                set
                {
                    if (this.Value == value)
                    {
                        return;
                    }
                    this.mValue = value;
                    // Written as the decimal enum number, with no validation.
                    this._SetPageFormAttribute(((int)this.mValue).ToString());
                }
            }

            // アクセサ：属性値（英語：en-US）
            public string En
            {
                get
                {
                    return this.Value.ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_FCS.ANSI_CHARSET;
                    try
                    {
                        // Only XDW_FCS member names or numeric text are accepted.
                        num = (XDW_FCS)Enum.Parse(typeof(XDW_FCS), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public string Ja
            {
                get
                {
                    // The number is shown by its XDW_FCS_JA member name, or as digits when no
                    // member has it.
                    return ((XDW_FCS_JA)this.Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_FCS.ANSI_CHARSET;
                    try
                    {
                        // Japanese names are cast through the same numbers into XDW_FCS.
                        num = (XDW_FCS)Enum.Parse(typeof(XDW_FCS_JA), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            var str = (string)value;
                            // まず日本語の読みでTRY
                            try
                            {
                                // 日本語として解析する
                                this.Ja = str;
                            }
                            catch (DocuWorksException err) when (err.ErrorNo == -1)
                            {
                                // ダメなら英語で解析する
                                this.En = str;
                            }
                        }
                        else
                        if (value is int)
                        {
                            int num = (int)value;
                            // Any int is taken as the character set number, unchecked.
                            this.Value = (XDW_FCS)num;
                        }
                        else
                        if (value is XDW_FCS)
                        {
                            // エラー処理簡略化のため
                            var en = (XDW_FCS)value;
                            this.Value = en;
                        }
                        else
                        if (value is XDW_FCS_JA)
                        {
                            // エラー処理簡略化のため
                            var ja = (XDW_FCS_JA)value;
                            this.Value = (XDW_FCS)ja;
                        }
                        else
                        if (value is PropertyAttributeCharSet)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributeCharSet)value;
                            this.Value = pro.Value;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined()
            {
                // Checks the held mValue without fetching.
                return Enum.IsDefined(typeof(XDW_FCS), this.mValue);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_FCS value)
            {
                return Enum.IsDefined(typeof(XDW_FCS), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_FCS_JA value)
            {
                return Enum.IsDefined(typeof(XDW_FCS), (XDW_FCS)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_FCS), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(string value)
            {
                return Enum.IsDefined(typeof(XDW_FCS), value) ||
                       Enum.IsDefined(typeof(XDW_FCS_JA), value);
            }

            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FCS value)
            {
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FCS_JA value)
            {
                return this.Value.HasFlag((XDW_FCS)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_FCS)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text into a detached character set, and any failure gives false.
                    return this.Value.HasFlag((new PropertyAttributeCharSet(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }




        // プロパティオブジェクト「縦位置」属性値クラス
        public class PropertyAttributeAlignVer : PropertyAttributeBase
        {
            // データメンバー
            private XDW_ALIGN_VER mValue;

            // コンストラクタ
            public PropertyAttributeAlignVer()
            {
                // A detached vertical position starts as TOP.
                this.mValue = XDW_ALIGN_VER.TOP;
            }

            // enum型による指定オーバーロード
            public PropertyAttributeAlignVer(XDW_ALIGN_VER value)
            {
                this.mValue = value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeAlignVer(string value)
            {
                // Parsed through Any, which tries the Japanese name first and then the English
                // one.
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeAlignVer(object value)
            {
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeAlignVer(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName)
            {
            }


            // アクセサ：属性値
            public XDW_ALIGN_VER Value
            {
                get
                {
                    if (this.mAttributeValue == (null))
                    {
                        this._GetPageFormAttribute();
                        // The integer form of the fetched text is the vertical position number.
                        this.mValue = (XDW_ALIGN_VER)mIntAttributeValue;
                    }
                    return this.mValue;
                }
                set
                {
                    if (this.Value == value)
                    {
                        return;
                    }
                    this.mValue = value;
                    // Written as the decimal enum number, with no validation.
                    this._SetPageFormAttribute(((int)this.mValue).ToString());
                }
            }

            // アクセサ：属性値（英語：en-US）
            public string En
            {
                get
                {
                    return this.Value.ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_ALIGN_VER.TOP;
                    try
                    {
                        // Only XDW_ALIGN_VER member names or numeric text are accepted.
                        num = (XDW_ALIGN_VER)Enum.Parse(typeof(XDW_ALIGN_VER), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public string Ja
            {
                get
                {
                    // Shown by the XDW_ALIGN_VER_JA member with the same number.
                    return ((XDW_ALIGN_VER_JA)this.Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_ALIGN_VER.TOP;
                    try
                    {
                        num = (XDW_ALIGN_VER)Enum.Parse(typeof(XDW_ALIGN_VER_JA), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            var str = (string)value;
                            // まず日本語の読みでTRY
                            try
                            {
                                // 日本語として解析する
                                this.Ja = str;
                            }
                            catch (DocuWorksException err) when (err.ErrorNo == -1)
                            {
                                // ダメなら英語で解析する
                                this.En = str;
                            }
                        }
                        else
                        if (value is int)
                        {
                            int num = (int)value;
                            // Any int is taken as the position number, unchecked.
                            this.Value = (XDW_ALIGN_VER)num;
                        }
                        else
                        if (value is XDW_ALIGN_VER)
                        {
                            // エラー処理簡略化のため
                            var en = (XDW_ALIGN_VER)value;
                            this.Value = en;
                        }
                        else
                        if (value is XDW_ALIGN_VER_JA)
                        {
                            // エラー処理簡略化のため
                            var ja = (XDW_ALIGN_VER_JA)value;
                            this.Value = (XDW_ALIGN_VER)ja;
                        }
                        else
                        if (value is PropertyAttributeAlignVer)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributeAlignVer)value;
                            this.Value = pro.Value;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined()
            {
                // Checks the held mValue without fetching.
                return Enum.IsDefined(typeof(XDW_ALIGN_VER), this.mValue);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_ALIGN_VER value)
            {
                return Enum.IsDefined(typeof(XDW_ALIGN_VER), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_ALIGN_VER_JA value)
            {
                return Enum.IsDefined(typeof(XDW_ALIGN_VER), (XDW_ALIGN_VER)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_ALIGN_VER), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(string value)
            {
                return Enum.IsDefined(typeof(XDW_ALIGN_VER), value) ||
                       Enum.IsDefined(typeof(XDW_ALIGN_VER_JA), value);
            }

            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_ALIGN_VER value)
            {
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_ALIGN_VER_JA value)
            {
                return this.Value.HasFlag((XDW_ALIGN_VER)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_ALIGN_VER)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text into a detached vertical position, and any failure gives
                    // false.
                    return this.Value.HasFlag((new PropertyAttributeAlignVer(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }




        // プロパティオブジェクト「横位置」属性値クラス
        public class PropertyAttributeAlignHor : PropertyAttributeBase
        {
            // データメンバー
            private XDW_ALIGN_HOR mValue;

            // コンストラクタ
            public PropertyAttributeAlignHor()
            {
                // A detached horizontal position starts as LEFT.
                this.mValue = XDW_ALIGN_HOR.LEFT;
            }

            // enum型による指定オーバーロード
            public PropertyAttributeAlignHor(XDW_ALIGN_HOR value)
            {
                this.mValue = value;
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributeAlignHor(XDW_ALIGN_HOR_JA value)
            {
                this.mValue = (XDW_ALIGN_HOR)value;
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeAlignHor(int value)
            {
                this.mValue = (XDW_ALIGN_HOR)value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeAlignHor(string value)
            {
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeAlignHor(object value)
            {
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeAlignHor(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName)
            {
            }


            // アクセサ：属性値
            public XDW_ALIGN_HOR Value
            {
                get
                {
                    if (this.mAttributeValue == (null))
                    {
                        this._GetPageFormAttribute();
                        // The integer form of the fetched text is the alignment number.
                        this.mValue = (XDW_ALIGN_HOR)mIntAttributeValue;
                    }
                    return this.mValue;
                }
                set
                {
                    if (this.Value == value)
                    {
                        return;
                    }
                    this.mValue = value;
                    // Written as the decimal enum number, with no validation.
                    this._SetPageFormAttribute(((int)this.mValue).ToString());
                }
            }

            // アクセサ：属性値（英語：en-US）
            public string En
            {
                get
                {
                    return this.Value.ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_ALIGN_HOR.LEFT;
                    try
                    {
                        // Only XDW_ALIGN_HOR member names or numeric text are accepted.
                        num = (XDW_ALIGN_HOR)Enum.Parse(typeof(XDW_ALIGN_HOR), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public string Ja
            {
                get
                {
                    // Shown by the XDW_ALIGN_HOR_JA member with the same number.
                    return ((XDW_ALIGN_HOR_JA)this.Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_ALIGN_HOR.LEFT;
                    try
                    {
                        num = (XDW_ALIGN_HOR)Enum.Parse(typeof(XDW_ALIGN_HOR_JA), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            var str = (string)value;
                            // まず日本語の読みでTRY
                            try
                            {
                                // 日本語として解析する
                                this.Ja = str;
                            }
                            catch (DocuWorksException err) when (err.ErrorNo == -1)
                            {
                                // ダメなら英語で解析する
                                this.En = str;
                            }
                        }
                        else
                        if (value is int)
                        {
                            int num = (int)value;
                            // Any int is taken as the alignment number, unchecked.
                            this.Value = (XDW_ALIGN_HOR)num;
                        }
                        else
                        if (value is XDW_ALIGN_HOR)
                        {
                            // エラー処理簡略化のため
                            var en = (XDW_ALIGN_HOR)value;
                            this.Value = en;
                        }
                        else
                        if (value is XDW_ALIGN_HOR_JA)
                        {
                            // エラー処理簡略化のため
                            var ja = (XDW_ALIGN_HOR_JA)value;
                            this.Value = (XDW_ALIGN_HOR)ja;
                        }
                        else
                        if (value is PropertyAttributeAlignHor)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributeAlignHor)value;
                            this.Value = pro.Value;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined()
            {
                // Checks the held mValue without fetching.
                return Enum.IsDefined(typeof(XDW_ALIGN_HOR), this.mValue);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_ALIGN_HOR value)
            {
                return Enum.IsDefined(typeof(XDW_ALIGN_HOR), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_ALIGN_HOR_JA value)
            {
                return Enum.IsDefined(typeof(XDW_ALIGN_HOR), (XDW_ALIGN_HOR)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_ALIGN_HOR), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(string value)
            {
                return Enum.IsDefined(typeof(XDW_ALIGN_HOR), value) ||
                       Enum.IsDefined(typeof(XDW_ALIGN_HOR_JA), value);
            }

            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_ALIGN_HOR value)
            {
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_ALIGN_HOR_JA value)
            {
                return this.Value.HasFlag((XDW_ALIGN_HOR)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_ALIGN_HOR)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text into a detached alignment, and any failure gives false.
                    return this.Value.HasFlag((new PropertyAttributeAlignHor(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }




        // プロパティオブジェクト "マージン" 属性値クラス
        public class PropertyAttributeMargin : PropertyAttributeInt
        {
            // コンストラクタ
            public PropertyAttributeMargin()
                : base()
            {
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeMargin(int value)
                : base(value, 0)
            {
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeMargin(string value)
                : base(value, 0)
            {
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeMargin(object value)
                : base(value, 0)
            {
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeMargin(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName, 0)
            {
            }


            // オーバーライド関数
            protected override void _ValidateValue(int value)
            {
                // mUnit is 1 for margins, so the limits below are plain numbers.
                var unit = this.mUnit;

                // The range is 0 to 50 inclusive: -1 and 51 are rejected, while 0 and 50 pass. The
                // message shows the rejected number.
                if (((0 * unit) > value) ||
                    (value > (50 * this.mUnit)))
                {
                    throw new DocuWorksException(
                        new DocuWorksException.StackInfo(1),
                        string.Format("{0}0～50mmの範囲で指定してください。指定された値 [{1}]", this._AttributeNameAndParticle(AttributeNameParticleType.は), ((decimal)value / this.mUnit)));
                }
            }
        }




        // プロパティオブジェクト「ページ範囲」属性値クラス
        public class PropertyAttributePageRange : PropertyAttributeBase
        {
            // データメンバー
            private XDW_PAGE_RANGE mValue;

            // コンストラクタ
            public PropertyAttributePageRange()
            {
                // A detached page range starts as ALL.
                this.mValue = XDW_PAGE_RANGE.ALL;
            }

            // enum型による指定オーバーロード
            public PropertyAttributePageRange(XDW_PAGE_RANGE value)
            {
                this.mValue = value;
            }

            // enum型（日本語）による指定オーバーロード
            public PropertyAttributePageRange(XDW_PAGE_RANGE_JA value)
            {
                this.mValue = (XDW_PAGE_RANGE)value;
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributePageRange(int value)
            {
                this.mValue = (XDW_PAGE_RANGE)value;
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributePageRange(string value)
            {
                this.Any = value;
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributePageRange(object value)
            {
                this.Any = value;
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributePageRange(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName)
            {
            }


            // アクセサ：属性値
            public XDW_PAGE_RANGE Value
            {
                get
                {
                    if (this.mAttributeValue == (null))
                    {
                        this._GetPageFormAttribute();
                        // The integer form of the fetched text is the page range number.
                        this.mValue = (XDW_PAGE_RANGE)mIntAttributeValue;
                    }
                    return this.mValue;
                }
                set
                {
                    if (this.Value == value)
                    {
                        return;
                    }
                    this.mValue = value;
                    // Written as the decimal enum number, with no validation.
                    this._SetPageFormAttribute(((int)this.mValue).ToString());
                }
            }

            // アクセサ：属性値（英語：en-US）
            public string En
            {
                get
                {
                    return this.Value.ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_PAGE_RANGE.ALL;
                    try
                    {
                        // Only XDW_PAGE_RANGE member names or numeric text are accepted.
                        num = (XDW_PAGE_RANGE)Enum.Parse(typeof(XDW_PAGE_RANGE), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }

            // アクセサ：属性値（日本語：ja-JP）
            public string Ja
            {
                get
                {
                    // Shown by the XDW_PAGE_RANGE_JA member with the same number.
                    return ((XDW_PAGE_RANGE_JA)this.Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) { return; }

                    // 列挙型による解析
                    var num = XDW_PAGE_RANGE.ALL;
                    try
                    {
                        num = (XDW_PAGE_RANGE)Enum.Parse(typeof(XDW_PAGE_RANGE_JA), value);
                    }
                    catch
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }

                    // 例外がなければメンバ変更
                    this.Value = num;
                }
            }


            // アクセサ：属性値（任意の型）
            public object Any
            {
                get
                {
                    return this.Ja;
                }
                set
                {
                    if (value == null) { return; }

                    try
                    {
                        // 文字列の場合
                        if (value is string)
                        {
                            var str = (string)value;
                            // まず日本語の読みでTRY
                            try
                            {
                                // 日本語として解析する
                                this.Ja = str;
                            }
                            catch (DocuWorksException err) when (err.ErrorNo == -1)
                            {
                                // ダメなら英語で解析する
                                this.En = str;
                            }
                        }
                        else
                        if (value is int)
                        {
                            int num = (int)value;
                            // Any int is taken as the page range number, unchecked.
                            this.Value = (XDW_PAGE_RANGE)num;
                        }
                        else
                        if (value is XDW_PAGE_RANGE)
                        {
                            // エラー処理簡略化のため
                            var en = (XDW_PAGE_RANGE)value;
                            this.Value = en;
                        }
                        else
                        if (value is XDW_PAGE_RANGE_JA)
                        {
                            // エラー処理簡略化のため
                            var ja = (XDW_PAGE_RANGE_JA)value;
                            this.Value = (XDW_PAGE_RANGE)ja;
                        }
                        else
                        if (value is PropertyAttributePageRange)
                        {
                            // エラー処理簡略化のため
                            var pro = (PropertyAttributePageRange)value;
                            this.Value = pro.Value;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    // エラー処理簡略化のために、stringとboolを元の型である Int にしてから受け付ける。
                    catch (Exception err) when (!(err is DocuWorksException))
                    {
                        this.ThrowExceptionCanNotUse(value);
                    }
                }
            }


            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined()
            {
                // Checks the held mValue without fetching.
                return Enum.IsDefined(typeof(XDW_PAGE_RANGE), this.mValue);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_PAGE_RANGE value)
            {
                return Enum.IsDefined(typeof(XDW_PAGE_RANGE), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(XDW_PAGE_RANGE_JA value)
            {
                return Enum.IsDefined(typeof(XDW_PAGE_RANGE), (XDW_PAGE_RANGE)value);
            }
            /// <summary>
            /// 指定した整数値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_PAGE_RANGE), value);
            }
            /// <summary>
            /// 指定した値がこの列挙体のメンバーに定義されているかどうかを示します。
            /// </summary>
            public bool IsDefined(string value)
            {
                return Enum.IsDefined(typeof(XDW_PAGE_RANGE), value) ||
                       Enum.IsDefined(typeof(XDW_PAGE_RANGE_JA), value);
            }


            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FPAF value)
            {
                // Takes an XDW_FPAF argument and reinterprets its number as XDW_PAGE_RANGE for the
                // bit test.
                return this.Value.HasFlag((XDW_PAGE_RANGE)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(XDW_FPAF_JA value)
            {
                return this.Value.HasFlag((XDW_PAGE_RANGE)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(int value)
            {
                return this.Value.HasFlag((XDW_PAGE_RANGE)value);
            }
            /// <summary>
            /// このインスタンス内で 1 つ以上のビット フィールドが設定されているかどうかを判断します。
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text into a detached page range, and any failure gives false.
                    return this.Value.HasFlag((new PropertyAttributePageRange(value)).Value);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }




        // プロパティオブジェクト "表示倍率" 属性値クラス
        public class PropertyAttributeZoom : PropertyAttributeInt
        {
            // コンストラクタ
            public PropertyAttributeZoom()
                : base()
            {
            }

            // 数値（整数）指定オーバーロード
            public PropertyAttributeZoom(int value)
                : base(value, 0)
            {
            }

            // 文字列（テキスト）による指定オーバーロード
            public PropertyAttributeZoom(string value)
                : base(value, 0)
            {
            }

            // オブジェクト（対応型のみ）指定オーバーロード
            public PropertyAttributeZoom(object value)
                : base(value, 0)
            {
            }

            // 親のページ環境情報管理からコンストラクトする
            public PropertyAttributeZoom(DocuWorksPageForm pageForm, XDW_ATN attributeName)
                : base(pageForm, attributeName, 0)
            {
            }


            // オーバーライド関数
            protected override void _ValidateValue(int value)
            {
                // With mUnit 1 the range is 10 to 400 inclusive: 9 and 401 throw before mValue
                // changes, and the message shows the rejected number.
                if (((10 * this.mUnit) > value) ||
                    (value > (400 * this.mUnit)))
                {
                    throw new DocuWorksException(
                        new DocuWorksException.StackInfo(1),
                        string.Format("{0}10～400% です。指定された値 [{1}]", this._AttributeNameAndParticle(AttributeNameParticleType.は), ((decimal)value / this.mUnit)));
                }
            }
        }
    }
}
