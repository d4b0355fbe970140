/*
 * Exposes each attribute of a DocuWorks annotation as its own wrapper object, so callers read or
 * write one attribute at a time through a typed property such as Text, FontSize or BorderColor.
 * Nearly every getter follows one pattern. On first access it builds a wrapper from
 * mParentAnnotation and a DocuWorksAPI.XDW_ATN identifier, stores it in a backing field, and
 * returns that cached object on every later call. The composite positions are built from the
 * cached HorPos, VerPos, Width and Height wrappers rather than from identifiers, so reading them
 * creates those wrappers first. HorPosSpecified and VerPosSpecified take a number read from the
 * parent annotation instead of an identifier.
 */
using System.Drawing;

namespace BelvoRo
{
    /// <summary>
    /// XDWアノテーション属性情報を記録・詳細情報取得するクラス。
    /// 属性情報の種類に応じた値の取得・設定手段を用意している。
    /// </summary>
    public partial class DocuWorksAnnotationAttribute : DocuWorksBase
    {
        #region 属性プロパティ

        #region // string属性値 //
        /// <summary>
        /// テキスト内容
        /// </summary>
        public PropertyAttributeString Text
        {
            get
            {
                // The null check makes creation lazy. The wrapper receives whatever
                // mParentAnnotation holds at first access, and nothing here clears mText, so every
                // later call returns that same object.
                if (mText == null) { mText = new PropertyAttributeString(mParentAnnotation, DocuWorksAPI.XDW_ATN.Text); }
                return mText;
            }
        }
        /// <summary>
        /// フォント名
        /// </summary>
        public PropertyAttributeString FontName
        {
            get
            {
                // FontName uses the same wrapper type as Text, so only the XDW_ATN.FontName
                // identifier decides which attribute this instance reads and writes.
                if (mFontName == null) { mFontName = new PropertyAttributeString(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontName); }
                return mFontName;
            }
        }
        #endregion // string属性値 //
        #region // enum属性値 //
        /// <summary>
        /// フォントスタイル
        /// </summary>
        public PropertyAttributeFontStyle FontStyle
        {
            get
            {
                // This is the combined font style attribute. The four getters below wrap the
                // Italic, Bold, Underline and StrikeOut identifiers separately, each with its own
                // wrapper type and cache field.
                if (mFontStyle == null) { mFontStyle = new PropertyAttributeFontStyle(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontStyle); }
                return mFontStyle;
            }
        }
        /// <summary>
        /// フォントスタイル
        /// </summary>
        public PropertyAttributeFontStyleItalic FontStyleItalic
        {
            get
            {
                // The italic flag is independent of FontStyle. Reading both properties creates two
                // separate objects over the same parent annotation.
                if (mFontStyleItalic == null) { mFontStyleItalic = new PropertyAttributeFontStyleItalic(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontStyleItalic); }
                return mFontStyleItalic;
            }
        }
        /// <summary>
        /// フォントスタイル
        /// </summary>
        public PropertyAttributeFontStyleBold FontStyleBold
        {
            get
            {
                // The bold flag follows the italic pattern, using PropertyAttributeFontStyleBold
                // with XDW_ATN.FontStyleBold.
                if (mFontStyleBold == null) { mFontStyleBold = new PropertyAttributeFontStyleBold(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontStyleBold); }
                return mFontStyleBold;
            }
        }
        /// <summary>
        /// フォントスタイル
        /// </summary>
        public PropertyAttributeFontStyleUnderline FontStyleUnderline
        {
            get
            {
                // The underline flag gets its own wrapper type and cache field, keyed by
                // XDW_ATN.FontStyleUnderline.
                if (mFontStyleUnderline == null) { mFontStyleUnderline = new PropertyAttributeFontStyleUnderline(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontStyleUnderline); }
                return mFontStyleUnderline;
            }
        }
        /// <summary>
        /// フォントスタイル
        /// </summary>
        public PropertyAttributeFontStyleStrikeOut FontStyleStrikeOut
        {
            get
            {
                // The strike-out flag follows the same pattern, keyed by
                // XDW_ATN.FontStyleStrikeOut.
                if (mFontStyleStrikeOut == null) { mFontStyleStrikeOut = new PropertyAttributeFontStyleStrikeOut(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontStyleStrikeOut); }
                return mFontStyleStrikeOut;
            }
        }
        /// <summary>
        /// フォントサイズ
        /// </summary>
        public PropertyAttributeFontSize FontSize
        {
            get
            {
                // The size goes through PropertyAttributeFontSize, so any range or unit handling
                // for the value lives in that type, not in this getter.
                if (mFontSize == null) { mFontSize = new PropertyAttributeFontSize(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontSize); }
                return mFontSize;
            }
        }
        /// <summary>
        /// 文字色
        /// </summary>
        public PropertyAttributeColor ForeColor
        {
            get
            {
                // PropertyAttributeColor is shared with BorderColor and FillColor. Each property
                // keeps a separate instance keyed by its own identifier.
                if (mForeColor == null) { mForeColor = new PropertyAttributeColor(mParentAnnotation, DocuWorksAPI.XDW_ATN.ForeColor); }
                return mForeColor;
            }
        }
        /// <summary>
        /// フォントピッチとファミリ
        /// </summary>
        public PropertyAttributeFontPitchAndFamily FontPitchAndFamily
        {
            get
            {
                // This is the combined pitch-and-family attribute. FontPitch and FontFamily below
                // are separate wrappers on their own identifiers, each cached independently of
                // this one.
                if (mFontPitchAndFamily == null) { mFontPitchAndFamily = new PropertyAttributeFontPitchAndFamily(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontPitchAndFamily); }
                return mFontPitchAndFamily;
            }
        }
        /// <summary>
        /// フォントピッチ
        /// </summary>
        public PropertyAttributeFontPitch FontPitch
        {
            get
            {
                // Pitch alone, keyed by XDW_ATN.FontPitch, with its own wrapper type.
                if (mFontPitch == null) { mFontPitch = new PropertyAttributeFontPitch(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontPitch); }
                return mFontPitch;
            }
        }
        /// <summary>
        /// フォントファミリ
        /// </summary>
        public PropertyAttributeFontFamily FontFamily
        {
            get
            {
                // Family alone, keyed by XDW_ATN.FontFamily, with its own wrapper type.
                if (mFontFamily == null) { mFontFamily = new PropertyAttributeFontFamily(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontFamily); }
                return mFontFamily;
            }
        }
        /// <summary>
        /// フォント割り当て情報
        /// </summary>
        public PropertyAttributeCharSet FontCharSet
        {
            get
            {
                // The property is named FontCharSet while the wrapper type is
                // PropertyAttributeCharSet; the identifier XDW_ATN.FontCharSet selects the
                // attribute.
                if (mFontCharSet == null) { mFontCharSet = new PropertyAttributeCharSet(mParentAnnotation, DocuWorksAPI.XDW_ATN.FontCharSet); }
                return mFontCharSet;
            }
        }
        /// <summary>
        /// 背景色
        /// </summary>
        public PropertyAttributeBackColor BackColor
        {
            get
            {
                // This uses PropertyAttributeBackColor rather than the PropertyAttributeColor
                // shared by the text, border and fill colours, so background colour values pass
                // through that dedicated type.
                if (mBackColor == null) { mBackColor = new PropertyAttributeBackColor(mParentAnnotation, DocuWorksAPI.XDW_ATN.BackColor); }
                return mBackColor;
            }
        }
        /// <summary>
        /// 折り返し
        /// </summary>
        public PropertyAttributeWordWrap WordWrap
        {
            get
            {
                // Wrapping is held in its own PropertyAttributeWordWrap type rather than the
                // shared toggle type.
                if (mWordWrap == null) { mWordWrap = new PropertyAttributeWordWrap(mParentAnnotation, DocuWorksAPI.XDW_ATN.WordWrap); }
                return mWordWrap;
            }
        }
        /// <summary>
        /// 文字方向
        /// </summary>
        public PropertyAttributeTextDirection TextDirection
        {
            get
            {
                // TextDirection and TextOrientation carry the same summary but use different
                // identifiers and wrapper types, so they are two separate attributes with separate
                // caches.
                if (mTextDirection == null) { mTextDirection = new PropertyAttributeTextDirection(mParentAnnotation, DocuWorksAPI.XDW_ATN.TextDirection); }
                return mTextDirection;
            }
        }
        /// <summary>
        /// 文字方向
        /// </summary>
        public PropertyAttributeTextOrientation TextOrientation
        {
            get
            {
                // This is the second text-direction attribute, keyed by XDW_ATN.TextOrientation.
                if (mTextOrientation == null) { mTextOrientation = new PropertyAttributeTextOrientation(mParentAnnotation, DocuWorksAPI.XDW_ATN.TextOrientation); }
                return mTextOrientation;
            }
        }
        /// <summary>
        /// 行送り
        /// </summary>
        public PropertyAttributeLineSpace LineSpace
        {
            get
            {
                // Line spacing has its own wrapper type, keyed by XDW_ATN.LineSpace.
                if (mLineSpace == null) { mLineSpace = new PropertyAttributeLineSpace(mParentAnnotation, DocuWorksAPI.XDW_ATN.LineSpace); }
                return mLineSpace;
            }
        }
        /// <summary>
        /// 文字送り
        /// </summary>
        public PropertyAttributeTextSpacing TextSpacing
        {
            get
            {
                // Character spacing has its own wrapper type, keyed by XDW_ATN.TextSpacing.
                if (mTextSpacing == null) { mTextSpacing = new PropertyAttributeTextSpacing(mParentAnnotation, DocuWorksAPI.XDW_ATN.TextSpacing); }
                return mTextSpacing;
            }
        }
        /// <summary>
        /// テキスト枠-上余白
        /// </summary>
        public PropertyAttributeTextMargin TextTopMargin
        {
            get
            {
                // The four margin properties share PropertyAttributeTextMargin. Only the
                // identifier picks the edge, so each getter must keep its own identifier.
                if (mTextTopMargin == null) { mTextTopMargin = new PropertyAttributeTextMargin(mParentAnnotation, DocuWorksAPI.XDW_ATN.TextTopMargin); }
                return mTextTopMargin;
            }
        }
        /// <summary>
        /// テキスト枠-左余白
        /// </summary>
        public PropertyAttributeTextMargin TextLeftMargin
        {
            get
            {
                // This is the left edge, keyed by XDW_ATN.TextLeftMargin.
                if (mTextLeftMargin == null) { mTextLeftMargin = new PropertyAttributeTextMargin(mParentAnnotation, DocuWorksAPI.XDW_ATN.TextLeftMargin); }
                return mTextLeftMargin;
            }
        }
        /// <summary>
        /// テキスト枠-下余白
        /// </summary>
        public PropertyAttributeTextMargin TextBottomMargin
        {
            get
            {
                // This is the bottom edge, keyed by XDW_ATN.TextBottomMargin.
                if (mTextBottomMargin == null) { mTextBottomMargin = new PropertyAttributeTextMargin(mParentAnnotation, DocuWorksAPI.XDW_ATN.TextBottomMargin); }
                return mTextBottomMargin;
            }
        }
        /// <summary>
        /// テキスト枠-右余白
        /// </summary>
        public PropertyAttributeTextMargin TextRightMargin
        {
            get
            {
                // This is the right edge, keyed by XDW_ATN.TextRightMargin.
                if (mTextRightMargin == null) { mTextRightMargin = new PropertyAttributeTextMargin(mParentAnnotation, DocuWorksAPI.XDW_ATN.TextRightMargin); }
                return mTextRightMargin;
            }
        }
        /// <summary>
        /// 行送りの自動調整
        /// </summary>
        public PropertyAttributeToggle TextAutoResizeHeight
        {
            get
            {
                // The property is typed as PropertyAttributeToggle, but the cached object is a
                // PropertyAttributeTextAutoResizeHeight. Callers see only the toggle members
                // unless they cast.
                if (mTextAutoResizeHeight == null) { mTextAutoResizeHeight = new PropertyAttributeTextAutoResizeHeight(mParentAnnotation, DocuWorksAPI.XDW_ATN.TextAutoResizeHeight); }
                return mTextAutoResizeHeight;
            }
        }
        /// <summary>
        /// キャプション・注釈の名前
        /// </summary>
        public PropertyAttributeString Caption
        {
            get
            {
                // The caption uses the plain PropertyAttributeString type.
                if (mCaption == null) { mCaption = new PropertyAttributeString(mParentAnnotation, DocuWorksAPI.XDW_ATN.Caption); }
                return mCaption;
            }
        }
        /// <summary>
        /// アイコン・注釈オブジェクトの表示・非表示
        /// </summary>
        public PropertyAttributeToggle ShowIcon
        {
            get
            {
                // This is one of several on/off attributes sharing PropertyAttributeToggle,
                // together with Invisible, AutoResize, Tooltip, BorderStyle, FillStyle,
                // FillTransparent and BasisYearStyle.
                if (mShowIcon == null) { mShowIcon = new PropertyAttributeToggle(mParentAnnotation, DocuWorksAPI.XDW_ATN.ShowIcon); }
                return mShowIcon;
            }
        }
        /// <summary>
        /// 見えない注釈
        /// </summary>
        public PropertyAttributeToggle Invisible
        {
            get
            {
                // This toggle is keyed by XDW_ATN.Invisible.
                if (mInvisible == null) { mInvisible = new PropertyAttributeToggle(mParentAnnotation, DocuWorksAPI.XDW_ATN.Invisible); }
                return mInvisible;
            }
        }
        /// <summary>
        /// 文書への自動調整
        /// </summary>
        public PropertyAttributeToggle AutoResize
        {
            get
            {
                // This toggle is keyed by XDW_ATN.AutoResize.
                if (mAutoResize == null) { mAutoResize = new PropertyAttributeToggle(mParentAnnotation, DocuWorksAPI.XDW_ATN.AutoResize); }
                return mAutoResize;
            }
        }
        /// <summary>
        /// マウスタッチ文字列表示の有無
        /// </summary>
        public PropertyAttributeToggle Tooltip
        {
            get
            {
                // Tooltip is only the on/off flag. The tooltip text is the separate Tooltip_String
                // attribute below, cached in its own field.
                if (mTooltip == null) { mTooltip = new PropertyAttributeToggle(mParentAnnotation, DocuWorksAPI.XDW_ATN.Tooltip); }
                return mTooltip;
            }
        }
        /// <summary>
        /// 吹き出し情報
        /// </summary>
        public PropertyAttributeString255Byte Tooltip_String
        {
            get
            {
                // This uses PropertyAttributeString255Byte rather than PropertyAttributeString, as
                // do Url, XdwPath, LinkAtn_Title, OtherFilePath and MailAddress. Those values go
                // through that type's handling.
                if (mTooltip_String == null) { mTooltip_String = new PropertyAttributeString255Byte(mParentAnnotation, DocuWorksAPI.XDW_ATN.Tooltip_String); }
                return mTooltip_String;
            }
        }
        /// <summary>
        /// リンク情報
        /// </summary>
        public PropertyAttributeLinkType LinkType
        {
            get
            {
                // LinkType is its own attribute. Nothing in this getter ties it to the link-target
                // properties that follow; each of them is a separate wrapper.
                if (mLinkType == null) { mLinkType = new PropertyAttributeLinkType(mParentAnnotation, DocuWorksAPI.XDW_ATN.LinkType); }
                return mLinkType;
            }
        }
        /// <summary>
        /// Webページのアドレス
        /// </summary>
        public PropertyAttributeString255Byte Url
        {
            get
            {
                // The URL uses the PropertyAttributeString255Byte type, keyed by XDW_ATN.Url.
                if (mUrl == null) { mUrl = new PropertyAttributeString255Byte(mParentAnnotation, DocuWorksAPI.XDW_ATN.Url); }
                return mUrl;
            }
        }
        /// <summary>
        /// リンク先を直接指定
        /// </summary>
        public PropertyAttributeString255Byte XdwPath
        {
            get
            {
                // The direct document path uses the PropertyAttributeString255Byte type, keyed by
                // XDW_ATN.XdwPath.
                if (mXdwPath == null) { mXdwPath = new PropertyAttributeString255Byte(mParentAnnotation, DocuWorksAPI.XDW_ATN.XdwPath); }
                return mXdwPath;
            }
        }
        /// <summary>
        /// 文書リンクの相対・絶対選択
        /// </summary>
        public PropertyAttributePathRelative XdwPath_Relative
        {
            get
            {
                // PropertyAttributePathRelative is shared with OtherFilePath_Relative. The
                // identifier decides whether the document-link or the file-link setting is used.
                if (mXdwPath_Relative == null) { mXdwPath_Relative = new PropertyAttributePathRelative(mParentAnnotation, DocuWorksAPI.XDW_ATN.XdwPath_Relative); }
                return mXdwPath_Relative;
            }
        }
        /// <summary>
        /// リンク先を注釈で指定 
        /// </summary>
        public PropertyAttributeXdwLink XdwLink
        {
            get
            {
                // The link to another annotation has its own PropertyAttributeXdwLink type.
                if (mXdwLink == null) { mXdwLink = new PropertyAttributeXdwLink(mParentAnnotation, DocuWorksAPI.XDW_ATN.XdwLink); }
                return mXdwLink;
            }
        }
        /// <summary>
        /// リンク移動の適用フラグ
        /// </summary>
        public PropertyAttributePageFrom PageFrom
        {
            get
            {
                // This uses PropertyAttributePageFrom, keyed by XDW_ATN.PageFrom.
                if (mPageFrom == null) { mPageFrom = new PropertyAttributePageFrom(mParentAnnotation, DocuWorksAPI.XDW_ATN.PageFrom); }
                return mPageFrom;
            }
        }
        /// <summary>
        /// XDWのファイル名
        /// </summary>
        public PropertyAttributeString XdwNameInXbd
        {
            get
            {
                // This is a plain PropertyAttributeString, not the 255Byte variant used by the
                // nearby path properties.
                if (mXdwNameInXbd == null) { mXdwNameInXbd = new PropertyAttributeString(mParentAnnotation, DocuWorksAPI.XDW_ATN.XdwNameInXbd); }
                return mXdwNameInXbd;
            }
        }
        /// <summary>
        /// 文書リンク-ページ番号
        /// </summary>
        public PropertyAttributeInt XdwPage
        {
            get
            {
                // Unlike the other identifier-based getters, this constructor gets a third
                // argument, 0, alongside the parent and XDW_ATN.XdwPage. PropertyAttributeInt
                // decides how that argument is used.
                if (mXdwPage == null) { mXdwPage = new PropertyAttributeInt(mParentAnnotation, DocuWorksAPI.XDW_ATN.XdwPage, 0); }
                return mXdwPage;
            }
        }
        /// <summary>
        /// リンク先の注釈名
        /// </summary>
        public PropertyAttributeString255Byte LinkAtn_Title
        {
            get
            {
                // The linked annotation's title uses the PropertyAttributeString255Byte type.
                if (mLinkAtn_Title == null) { mLinkAtn_Title = new PropertyAttributeString255Byte(mParentAnnotation, DocuWorksAPI.XDW_ATN.LinkAtn_Title); }
                return mLinkAtn_Title;
            }
        }
        /// <summary>
        /// ファイルリンクの絶対パス
        /// </summary>
        public PropertyAttributeString255Byte OtherFilePath
        {
            get
            {
                // The file-link path uses the PropertyAttributeString255Byte type, keyed by
                // XDW_ATN.OtherFilePath.
                if (mOtherFilePath == null) { mOtherFilePath = new PropertyAttributeString255Byte(mParentAnnotation, DocuWorksAPI.XDW_ATN.OtherFilePath); }
                return mOtherFilePath;
            }
        }
        /// <summary>
        /// ファイルリンクの相対・絶対選択
        /// </summary>
        public PropertyAttributePathRelative OtherFilePath_Relative
        {
            get
            {
                // This is the file-link counterpart of XdwPath_Relative. It has the same wrapper
                // type but a different identifier.
                if (mOtherFilePath_Relative == null) { mOtherFilePath_Relative = new PropertyAttributePathRelative(mParentAnnotation, DocuWorksAPI.XDW_ATN.OtherFilePath_Relative); }
                return mOtherFilePath_Relative;
            }
        }
        /// <summary>
        /// メールリンクの送付先
        /// </summary>
        public PropertyAttributeString255Byte MailAddress
        {
            get
            {
                // The mail address uses the PropertyAttributeString255Byte type, keyed by
                // XDW_ATN.MailAddress.
                if (mMailAddress == null) { mMailAddress = new PropertyAttributeString255Byte(mParentAnnotation, DocuWorksAPI.XDW_ATN.MailAddress); }
                return mMailAddress;
            }
        }
        /// <summary>
        /// 付箋カラー設定
        /// </summary>
        public PropertyAttributeFusenColor FillColorFusen
        {
            get
            {
                // This has its own PropertyAttributeFusenColor type instead of the
                // PropertyAttributeColor used by FillColor.
                if (mFillColorFusen == null) { mFillColorFusen = new PropertyAttributeFusenColor(mParentAnnotation, DocuWorksAPI.XDW_ATN.FillColorFusen); }
                return mFillColorFusen;
            }
        }
        /// <summary>
        /// 枠線の幅
        /// </summary>
        public PropertyAttributeBorderWidth BorderWidth
        {
            get
            {
                // Border width goes through PropertyAttributeBorderWidth, keyed by
                // XDW_ATN.BorderWidth.
                if (mBorderWidth == null) { mBorderWidth = new PropertyAttributeBorderWidth(mParentAnnotation, DocuWorksAPI.XDW_ATN.BorderWidth); }
                return mBorderWidth;
            }
        }
        /// <summary>
        /// 枠線の色
        /// </summary>
        public PropertyAttributeColor BorderColor
        {
            get
            {
                // This is the second user of the shared PropertyAttributeColor type, keyed by
                // XDW_ATN.BorderColor.
                if (mBorderColor == null) { mBorderColor = new PropertyAttributeColor(mParentAnnotation, DocuWorksAPI.XDW_ATN.BorderColor); }
                return mBorderColor;
            }
        }
        /// <summary>
        /// 枠線の透過性
        /// </summary>
        public PropertyAttributeBorderTransparent BorderTransparent
        {
            get
            {
                // Border transparency uses PropertyAttributeBorderTransparent, whereas
                // FillTransparent uses the plain toggle type.
                if (mBorderTransparent == null) { mBorderTransparent = new PropertyAttributeBorderTransparent(mParentAnnotation, DocuWorksAPI.XDW_ATN.BorderTransparent); }
                return mBorderTransparent;
            }
        }
        /// <summary>
        /// 矢印の形
        /// </summary>
        public PropertyAttributeArrowheadType ArrowheadType
        {
            get
            {
                // The arrowhead shape has its own wrapper type, keyed by XDW_ATN.ArrowheadType.
                if (mArrowheadType == null) { mArrowheadType = new PropertyAttributeArrowheadType(mParentAnnotation, DocuWorksAPI.XDW_ATN.ArrowheadType); }
                return mArrowheadType;
            }
        }
        /// <summary>
        /// 矢印の線端
        /// </summary>
        public PropertyAttributeArrowheadStyle ArrowheadStyle
        {
            get
            {
                // The arrowhead line end is a separate attribute from ArrowheadType, with its own
                // wrapper and cache.
                if (mArrowheadStyle == null) { mArrowheadStyle = new PropertyAttributeArrowheadStyle(mParentAnnotation, DocuWorksAPI.XDW_ATN.ArrowheadStyle); }
                return mArrowheadStyle;
            }
        }
        /// <summary>
        /// 点の集合（相対点情報）
        /// </summary>
        public PropertyAttributePoints Points
        {
            get
            {
                // The point set goes through PropertyAttributePoints, so any conversion of the
                // relative points happens in that type.
                if (mPoints == null) { mPoints = new PropertyAttributePoints(mParentAnnotation, DocuWorksAPI.XDW_ATN.Points); }
                return mPoints;
            }
        }
        /// <summary>
        /// 枠線の形
        /// </summary>
        public PropertyAttributeBorderType BorderType
        {
            get
            {
                // BorderType holds the shape through its own type, while BorderStyle below is a
                // plain toggle.
                if (mBorderType == null) { mBorderType = new PropertyAttributeBorderType(mParentAnnotation, DocuWorksAPI.XDW_ATN.BorderType); }
                return mBorderType;
            }
        }
        /// <summary>
        /// 枠線の表示
        /// </summary>
        public PropertyAttributeToggle BorderStyle
        {
            get
            {
                // This toggle is keyed by XDW_ATN.BorderStyle.
                if (mBorderStyle == null) { mBorderStyle = new PropertyAttributeToggle(mParentAnnotation, DocuWorksAPI.XDW_ATN.BorderStyle); }
                return mBorderStyle;
            }
        }
        /// <summary>
        /// 塗りつぶし情報表示
        /// </summary>
        public PropertyAttributeToggle FillStyle
        {
            get
            {
                // This toggle is keyed by XDW_ATN.FillStyle.
                if (mFillStyle == null) { mFillStyle = new PropertyAttributeToggle(mParentAnnotation, DocuWorksAPI.XDW_ATN.FillStyle); }
                return mFillStyle;
            }
        }
        /// <summary>
        /// 塗りつぶしの色
        /// </summary>
        public PropertyAttributeColor FillColor
        {
            get
            {
                // This is the third user of PropertyAttributeColor, keyed by XDW_ATN.FillColor.
                if (mFillColor == null) { mFillColor = new PropertyAttributeColor(mParentAnnotation, DocuWorksAPI.XDW_ATN.FillColor); }
                return mFillColor;
            }
        }
        /// <summary>
        /// 塗りつぶしの透過性
        /// </summary>
        public PropertyAttributeToggle FillTransparent
        {
            get
            {
                // Fill transparency is a plain toggle, unlike BorderTransparent.
                if (mFillTransparent == null) { mFillTransparent = new PropertyAttributeToggle(mParentAnnotation, DocuWorksAPI.XDW_ATN.FillTransparent); }
                return mFillTransparent;
            }
        }
        /// <summary>
        /// 上欄
        /// </summary>
        public PropertyAttributeTopBottomField TopField
        {
            get
            {
                // TopField and BottomField share PropertyAttributeTopBottomField and differ only
                // in identifier.
                if (mTopField == null) { mTopField = new PropertyAttributeTopBottomField(mParentAnnotation, DocuWorksAPI.XDW_ATN.TopField); }
                return mTopField;
            }
        }
        /// <summary>
        /// 下欄
        /// </summary>
        public PropertyAttributeTopBottomField BottomField
        {
            get
            {
                // This is the bottom counterpart of TopField, keyed by XDW_ATN.BottomField.
                if (mBottomField == null) { mBottomField = new PropertyAttributeTopBottomField(mParentAnnotation, DocuWorksAPI.XDW_ATN.BottomField); }
                return mBottomField;
            }
        }
        /// <summary>
        /// 年表示の設定
        /// </summary>
        public PropertyAttributeDateStyle DateStyle
        {
            get
            {
                // DateStyle has its own wrapper type, keyed by XDW_ATN.DateStyle.
                if (mDateStyle == null) { mDateStyle = new PropertyAttributeDateStyle(mParentAnnotation, DocuWorksAPI.XDW_ATN.DateStyle); }
                return mDateStyle;
            }
        }
        /// <summary>
        /// 元号設定
        /// </summary>
        public PropertyAttributeToggle BasisYearStyle
        {
            get
            {
                // BasisYearStyle is a plain toggle, while the related BasisYear below has its own
                // type.
                if (mBasisYearStyle == null) { mBasisYearStyle = new PropertyAttributeToggle(mParentAnnotation, DocuWorksAPI.XDW_ATN.BasisYearStyle); }
                return mBasisYearStyle;
            }
        }
        /// <summary>
        /// 元号の解釈基準年
        /// </summary>
        public PropertyAttributeBasisYear BasisYear
        {
            get
            {
                // This uses PropertyAttributeBasisYear, keyed by XDW_ATN.BasisYear.
                if (mBasisYear == null) { mBasisYear = new PropertyAttributeBasisYear(mParentAnnotation, DocuWorksAPI.XDW_ATN.BasisYear); }
                return mBasisYear;
            }
        }
        /// <summary>
        /// 公用符又は年月日
        /// </summary>
        public PropertyAttributeString DateField_FirstChar
        {
            get
            {
                // DateField_FirstChar, YearField, MonthField, DayField and DateFormat all use
                // plain PropertyAttributeString, each cached in its own field.
                if (mDateField_FirstChar == null) { mDateField_FirstChar = new PropertyAttributeString(mParentAnnotation, DocuWorksAPI.XDW_ATN.DateField_FirstChar); }
                return mDateField_FirstChar;
            }
        }
        /// <summary>
        /// 年表示
        /// </summary>
        public PropertyAttributeString YearField
        {
            get
            {
                // This string is keyed by XDW_ATN.YearField.
                if (mYearField == null) { mYearField = new PropertyAttributeString(mParentAnnotation, DocuWorksAPI.XDW_ATN.YearField); }
                return mYearField;
            }
        }
        /// <summary>
        /// 月表示
        /// </summary>
        public PropertyAttributeString MonthField
        {
            get
            {
                // This string is keyed by XDW_ATN.MonthField.
                if (mMonthField == null) { mMonthField = new PropertyAttributeString(mParentAnnotation, DocuWorksAPI.XDW_ATN.MonthField); }
                return mMonthField;
            }
        }
        /// <summary>
        /// 日表示
        /// </summary>
        public PropertyAttributeString DayField
        {
            get
            {
                // This string is keyed by XDW_ATN.DayField.
                if (mDayField == null) { mDayField = new PropertyAttributeString(mParentAnnotation, DocuWorksAPI.XDW_ATN.DayField); }
                return mDayField;
            }
        }
        /// <summary>
        /// 区切り文字
        /// </summary>
        public PropertyAttributeString DateFormat
        {
            get
            {
                // This string is keyed by XDW_ATN.DateFormat.
                if (mDateFormat == null) { mDateFormat = new PropertyAttributeString(mParentAnnotation, DocuWorksAPI.XDW_ATN.DateFormat); }
                return mDateFormat;
            }
        }
        /// <summary>
        /// 年月日順序
        /// </summary>
        public PropertyAttributeDateOrder DateOrder
        {
            get
            {
                // The date order has its own PropertyAttributeDateOrder type.
                if (mDateOrder == null) { mDateOrder = new PropertyAttributeDateOrder(mParentAnnotation, DocuWorksAPI.XDW_ATN.DateOrder); }
                return mDateOrder;
            }
        }
        /// <summary>
        /// 表示する日付
        /// </summary>
        public PropertyAttributeStampDate StampDate
        {
            get
            {
                // The stamp date has its own PropertyAttributeStampDate type.
                if (mStampDate == null) { mStampDate = new PropertyAttributeStampDate(mParentAnnotation, DocuWorksAPI.XDW_ATN.StampDate); }
                return mStampDate;
            }
        }
        /// <summary>
        /// 署名
        /// </summary>
        public PropertyAttributeClose Close
        {
            get
            {
                // This uses PropertyAttributeClose, keyed by XDW_ATN.Close.
                if (mClose == null) { mClose = new PropertyAttributeClose(mParentAnnotation, DocuWorksAPI.XDW_ATN.Close); }
                return mClose;
            }
        }
        /// <summary>
        /// 基準点からの水平位置
        /// </summary>
        public PropertyAnnotationInfoPosition HorPos
        {
            get
            {
                // HorPosRight, HorPosOrigin and HorPosPageBased each receive this cached object at
                // their own first access. Left also reads through this getter.
                if (mHorPos == null) { mHorPos = new PropertyAnnotationInfoPosition(mParentAnnotation, DocuWorksAPI.XDW_ATN.HorPos); }
                return mHorPos;
            }
        }
        /// <summary>
        /// 基準点からの垂直位置
        /// </summary>
        public PropertyAnnotationInfoPosition VerPos
        {
            get
            {
                // VerPosBottom, VerPosOrigin and VerPosPageBased each receive this cached object
                // at their own first access. Top also reads through this getter.
                if (mVerPos == null) { mVerPos = new PropertyAnnotationInfoPosition(mParentAnnotation, DocuWorksAPI.XDW_ATN.VerPos); }
                return mVerPos;
            }
        }
        /// <summary>
        /// 幅
        /// </summary>
        public PropertyAnnotationInfoSize Width
        {
            get
            {
                // The Width size wrapper is passed into HorPosRight, HorPosOrigin and
                // HorPosOriginPageBased.
                if (mWidth == null) { mWidth = new PropertyAnnotationInfoSize(mParentAnnotation, DocuWorksAPI.XDW_ATN.Width); }
                return mWidth;
            }
        }
        /// <summary>
        /// 高さ
        /// </summary>
        public PropertyAnnotationInfoSize Height
        {
            get
            {
                // The Height size wrapper is passed into VerPosBottom, VerPosOrigin and
                // VerPosOriginPageBased.
                if (mHeight == null) { mHeight = new PropertyAnnotationInfoSize(mParentAnnotation, DocuWorksAPI.XDW_ATN.Height); }
                return mHeight;
            }
        }
        #endregion // enum属性値 //
        #region // (合成プロパティ) //
        /// <summary>
        /// アノテーション基準点からの水平位置（右端）(ピクセル単位)
        /// </summary>
        public PropertyAnnotationInfoHorPosRight HorPosRight
        {
            get
            {
                // This composite receives the HorPos and Width wrappers rather than an identifier.
                // Evaluating those arguments creates both wrappers first if they do not exist yet.
                if (mHorPosRight == null) { mHorPosRight = new PropertyAnnotationInfoHorPosRight(HorPos, Width); }
                return mHorPosRight;
            }
        }
        /// <summary>
        /// アノテーション基準点からの垂直位置（高さの最大値）(ピクセル単位)
        /// </summary>
        public PropertyAnnotationInfoVerPosBottom VerPosBottom
        {
            get
            {
                // This is the vertical counterpart of HorPosRight, built from the VerPos and
                // Height wrappers.
                if (mVerPosBottom == null) { mVerPosBottom = new PropertyAnnotationInfoVerPosBottom(VerPos, Height); }
                return mVerPosBottom;
            }
        }
        /// <summary>
        /// 原点を中心としたアノテーションの水平位置(左端)(ピクセル単位)
        /// </summary>
        public PropertyAnnotationInfoHorPosOrigin HorPosOrigin
        {
            get
            {
                // This one also needs ParentAnnotation, which it reads through the property rather
                // than the mParentAnnotation field used by the identifier-based getters.
                if (mHorPosOrigin == null) { mHorPosOrigin = new PropertyAnnotationInfoHorPosOrigin(ParentAnnotation, HorPos, Width); }
                return mHorPosOrigin;
            }
        }
        /// <summary>
        /// 原点を中心としたアノテーションの垂直位置(上端)(ピクセル単位)
        /// </summary>
        public PropertyAnnotationInfoVerPosOrigin VerPosOrigin
        {
            get
            {
                // This is the vertical counterpart of HorPosOrigin, combining the parent with the
                // VerPos and Height wrappers.
                if (mVerPosOrigin == null) { mVerPosOrigin = new PropertyAnnotationInfoVerPosOrigin(ParentAnnotation, VerPos, Height); }
                return mVerPosOrigin;
            }
        }
        /// <summary>
        /// 文書基準点からの水平位置（左端）（ピクセル単位）
        /// </summary>
        public PropertyAnnotationInfoHorPosPageBased HorPosPageBased
        {
            get
            {
                // This receives only the parent and HorPos; Width plays no part in this one.
                if (mHorPosPageBased == null) { mHorPosPageBased = new PropertyAnnotationInfoHorPosPageBased(ParentAnnotation, HorPos); }
                return mHorPosPageBased;
            }
        }
        /// <summary>
        /// 文書基準点からの垂直位置（上端）（ピクセル単位）
        /// </summary>
        public PropertyAnnotationInfoVerPosPageBased VerPosPageBased
        {
            get
            {
                // This receives only the parent and VerPos; Height plays no part in this one.
                if (mVerPosPageBased == null) { mVerPosPageBased = new PropertyAnnotationInfoVerPosPageBased(ParentAnnotation, VerPos); }
                return mVerPosPageBased;
            }
        }
        /// <summary>
        /// 原点を中心とした文書基準点からの水平位置（左端）（ピクセル単位）
        /// </summary>
        public PropertyAnnotationInfoHorPosOriginPageBased HorPosOriginPageBased
        {
            get
            {
                // This chains through HorPosPageBased. A first access can therefore create HorPos,
                // HorPosPageBased and Width before creating this object.
                if (mHorPosOriginPageBased == null) { mHorPosOriginPageBased = new PropertyAnnotationInfoHorPosOriginPageBased(ParentAnnotation, HorPosPageBased, Width); }
                return mHorPosOriginPageBased;
            }
        }
        /// <summary>
        /// 原点を中心とした文書基準点からの垂直位置（上端）（ピクセル単位）
        /// </summary>
        public PropertyAnnotationInfoVerPosOriginPageBased VerPosOriginPageBased
        {
            get
            {
                // This chains through VerPosPageBased, so VerPos, VerPosPageBased and Height may
                // all be created before this object.
                if (mVerPosOriginPageBased == null) { mVerPosOriginPageBased = new PropertyAnnotationInfoVerPosOriginPageBased(ParentAnnotation, VerPosPageBased, Height); }
                return mVerPosOriginPageBased;
            }
        }
        #endregion // (合成プロパティ) //

        #region ■追加属性（エイリアス定義）

        /// <summary>
        /// 基準点からの水平位置
        /// </summary>
        public PropertyAnnotationInfoInt Left { get { return HorPos; } }
        /// <summary>
        /// 基準点からの垂直位置
        /// </summary>
        public PropertyAnnotationInfoInt Top { get { return VerPos; } }
        /// <summary>
        /// アノテーション基準点からの水平位置（右端）(ピクセル単位)
        /// </summary>
        public PropertyAnnotationInfoHorPosRight Right { get { return HorPosRight; } }
        /// <summary>
        /// アノテーション基準点からの垂直位置（高さの最大値）(ピクセル単位)
        /// </summary>
        public PropertyAnnotationInfoVerPosBottom Bottom { get { return VerPosBottom; } }

        #endregion // ■追加属性 //


        #region ■追加属性

        /// <summary>
        /// 水平方向基準点の指定有無
        /// </summary>
        public PropertyAttributeInt HorPosSpecified
        {
            get
            {
                // This getter is not tied to an identifier. It receives the Info.HorPos.Value read
                // from the parent at first access, plus the argument 2. Only mParentAnnotation is
                // null-checked: when it is null the chain gives 0, and a value of 120 builds the
                // wrapper from 120. The wrapper gets only that number, and the object is cached.
                if (mHorPosSpecified == null) { mHorPosSpecified = new PropertyAttributeInt(mParentAnnotation?.Info.HorPos.Value ?? 0, 2); }
                return mHorPosSpecified;
            }
        }
        /// <summary>
        /// 垂直方向基準点の指定有無
        /// </summary>
        public PropertyAttributeInt VerPosSpecified
        {
            get
            {
                // This mirrors HorPosSpecified using Info.VerPos.Value. A null mParentAnnotation
                // likewise falls back to 0, and the number is read only once, on first access.
                if (mVerPosSpecified == null) { mVerPosSpecified = new PropertyAttributeInt(mParentAnnotation?.Info.VerPos.Value ?? 0, 2); }
                return mVerPosSpecified;
            }
        }
        /// <summary>
        /// 水平方向相対座標点
        /// </summary>
        public PropertyAttributeVectorOfStraightLine HorVec
        {
            get
            {
                // PropertyAttributeVectorOfStraightLine is shared with VerVec, and the identifier
                // picks the axis.
                if (mHorVec == null) { mHorVec = new PropertyAttributeVectorOfStraightLine(mParentAnnotation, DocuWorksAPI.XDW_ATN.HorVec); }
                return mHorVec;
            }
        }

        /// <summary>
        /// 垂直方向相対座標点
        /// </summary>
        public PropertyAttributeVectorOfStraightLine VerVec
        {
            get
            {
                // This is the vertical vector, keyed by XDW_ATN.VerVec.
                if (mVerVec == null) { mVerVec = new PropertyAttributeVectorOfStraightLine(mParentAnnotation, DocuWorksAPI.XDW_ATN.VerVec); }
                return mVerVec;
            }
        }
        /// <summary>
        /// 水平方向始点位置
        /// </summary>
        public PropertyAttributeStartPositionOfStraightLine HorPosStart
        {
            get
            {
                // PropertyAttributeStartPositionOfStraightLine is shared with VerPosStart, and the
                // identifier picks the axis.
                if (mHorPosStart == null) { mHorPosStart = new PropertyAttributeStartPositionOfStraightLine(mParentAnnotation, DocuWorksAPI.XDW_ATN.HorPosStart); }
                return mHorPosStart;
            }
        }
        /// <summary>
        /// 垂直方向始点位置
        /// </summary>
        public PropertyAttributeStartPositionOfStraightLine VerPosStart
        {
            get
            {
                // This is the vertical start position, keyed by XDW_ATN.VerPosStart.
                if (mVerPosStart == null) { mVerPosStart = new PropertyAttributeStartPositionOfStraightLine(mParentAnnotation, DocuWorksAPI.XDW_ATN.VerPosStart); }
                return mVerPosStart;
            }
        }
        #endregion // ■追加属性 //


        #endregion // 属性プロパティ //
    }
}
