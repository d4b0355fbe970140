/*
 * Holds the attributes of one DocuWorks annotation and exposes them through two indexers that read
 * or write a value as a string, with a chosen XDW_ATYPE that defaults to STRING. The name-keyed
 * indexer resolves the name through PropertyAttributeName and hands off with the same type, and
 * the XDW_ATN-keyed indexer routes both get and set through _Attribute. Every public constructor
 * chains to the private one. Only the annotation constructor sets ParentAnnotation; the two value
 * constructors leave it null and write one STRING attribute immediately. The many typed fields
 * below hold one property object per attribute.
 */
using System;

namespace BelvoRo
{
    /// <summary>
    /// 注釈の属性を表現するclassです。
    /// 主に、Annotation.AttributeList.Item(...) で利用されます。
    /// </summary>
    public partial class DocuWorksAnnotationAttribute : DocuWorksBase
    {
        /// <summary>
        /// Stays null unless the DocuWorksAnnotation constructor was used; ParentAnnotation returns
        /// it unchanged.
        /// </summary>
        private DocuWorksAnnotation mParentAnnotation = null;

        // --- 以下のメンバーを作成するためには、XDWAPI.hファイルの注釈の属性定義と比較して行う必要がある。
        private PropertyAttributeString mText;
        private PropertyAttributeString mFontName;
        private PropertyAttributeFontStyle mFontStyle;
        private PropertyAttributeFontStyleItalic mFontStyleItalic;
        private PropertyAttributeFontStyleBold mFontStyleBold;
        private PropertyAttributeFontStyleUnderline mFontStyleUnderline;
        private PropertyAttributeFontStyleStrikeOut mFontStyleStrikeOut;
        private PropertyAttributeFontSize mFontSize;
        private PropertyAttributeColor mForeColor;
        private PropertyAttributeFontPitchAndFamily mFontPitchAndFamily;
        private PropertyAttributeFontPitch mFontPitch;
        private PropertyAttributeFontFamily mFontFamily;
        private PropertyAttributeCharSet mFontCharSet;
        private PropertyAttributeBackColor mBackColor;
        private PropertyAttributeWordWrap mWordWrap;
        private PropertyAttributeTextDirection mTextDirection;
        private PropertyAttributeTextOrientation mTextOrientation;
        private PropertyAttributeLineSpace mLineSpace;
        private PropertyAttributeTextSpacing mTextSpacing;
        /// <summary>
        /// Top, left, bottom and right margins share PropertyAttributeTextMargin and differ only by
        /// field.
        /// </summary>
        private PropertyAttributeTextMargin mTextTopMargin;
        private PropertyAttributeTextMargin mTextLeftMargin;
        private PropertyAttributeTextMargin mTextBottomMargin;
        private PropertyAttributeTextMargin mTextRightMargin;
        private PropertyAttributeTextAutoResizeHeight mTextAutoResizeHeight;
        private PropertyAttributeString mCaption;
        private PropertyAttributeToggle mShowIcon;
        private PropertyAttributeToggle mInvisible;
        private PropertyAttributeToggle mAutoResize;
        private PropertyAttributeToggle mTooltip;
        /// <summary>
        /// Kept apart from the mTooltip toggle above, so the toggle and the tooltip text live in
        /// two fields of different types.
        /// </summary>
        private PropertyAttributeString255Byte mTooltip_String;
        private PropertyAttributeLinkType mLinkType;
        private PropertyAttributeString255Byte mUrl;
        private PropertyAttributeString255Byte mXdwPath;
        private PropertyAttributePathRelative mXdwPath_Relative;
        private PropertyAttributeXdwLink mXdwLink;
        private PropertyAttributePageFrom mPageFrom;
        private PropertyAttributeString mXdwNameInXbd;
        private PropertyAttributeInt mXdwPage;
        private PropertyAttributeString255Byte mLinkAtn_Title;
        private PropertyAttributeString255Byte mOtherFilePath;
        private PropertyAttributePathRelative mOtherFilePath_Relative;
        private PropertyAttributeString255Byte mMailAddress;
        private PropertyAttributeFusenColor mFillColorFusen;
        private PropertyAttributeBorderWidth mBorderWidth;
        private PropertyAttributeColor mBorderColor;
        private PropertyAttributeBorderTransparent mBorderTransparent;
        private PropertyAttributeArrowheadType mArrowheadType;
        private PropertyAttributeArrowheadStyle mArrowheadStyle;
        private PropertyAttributePoints mPoints;
        private PropertyAttributeBorderType mBorderType;
        private PropertyAttributeToggle mBorderStyle;
        private PropertyAttributeToggle mFillStyle;
        private PropertyAttributeColor mFillColor;
        private PropertyAttributeToggle mFillTransparent;
        private PropertyAttributeTopBottomField mTopField;
        private PropertyAttributeTopBottomField mBottomField;
        private PropertyAttributeDateStyle mDateStyle;
        private PropertyAttributeToggle mBasisYearStyle;
        private PropertyAttributeBasisYear mBasisYear;
        private PropertyAttributeString mDateField_FirstChar;
        private PropertyAttributeString mYearField;
        private PropertyAttributeString mMonthField;
        private PropertyAttributeString mDayField;
        private PropertyAttributeString mDateFormat;
        private PropertyAttributeDateOrder mDateOrder;
        private PropertyAttributeStampDate mStampDate;
        private PropertyAttributeClose mClose;
        /// <summary>
        /// Position and size fields use PropertyAnnotationInfo types rather than PropertyAttribute
        /// types, and come in horizontal and vertical pairs.
        /// </summary>
        private PropertyAnnotationInfoPosition mHorPos;
        private PropertyAnnotationInfoPosition mVerPos;
        private PropertyAnnotationInfoSize mWidth;
        private PropertyAnnotationInfoSize mHeight;
        private PropertyAnnotationInfoHorPosRight mHorPosRight;
        private PropertyAnnotationInfoVerPosBottom mVerPosBottom;
        private PropertyAnnotationInfoHorPosOrigin mHorPosOrigin;
        private PropertyAnnotationInfoVerPosOrigin mVerPosOrigin;
        private PropertyAnnotationInfoHorPosPageBased mHorPosPageBased;
        private PropertyAnnotationInfoVerPosPageBased mVerPosPageBased;
        private PropertyAnnotationInfoHorPosOriginPageBased mHorPosOriginPageBased;
        private PropertyAnnotationInfoVerPosOriginPageBased mVerPosOriginPageBased;
        private PropertyAttributeInt mHorPosSpecified;
        private PropertyAttributeInt mVerPosSpecified;
        private PropertyAttributeVectorOfStraightLine mHorVec;
        private PropertyAttributeVectorOfStraightLine mVerVec;
        private PropertyAttributeStartPositionOfStraightLine mHorPosStart;
        private PropertyAttributeStartPositionOfStraightLine mVerPosStart;
        private PropertyAttributeAnnotationKey mKey;
        /// <summary>
        /// Two fields share PropertyAttributeTextOnFusen, one for plain text and one for recursive
        /// text.
        /// </summary>
        private PropertyAttributeTextOnFusen mTextOnFusen;
        private PropertyAttributeTextOnFusen mTextRecursiveOnFusen;

        /// <summary>
        /// Constructor(Private)
        /// </summary>
        DocuWorksAnnotationAttribute()
        {
        }

        /// <summary>
        /// Constructor(Public)
        /// </summary>
        /// <param name="attributeName"></param>
        /// <param name="value"></param>
        public DocuWorksAnnotationAttribute(string attributeName, string value) : this()
        {
            // Writes the value as a STRING attribute through the name-keyed indexer, so the name
            // is resolved by PropertyAttributeName first, and ParentAnnotation stays null on this
            // path. For example, passing a name and "abc" ends in an _Attribute call with STRING
            // and "abc".
            this[attributeName, DocuWorksAPI.XDW_ATYPE.STRING] = value;
        }

        /// <summary>
        /// Constructor(Public)
        /// </summary>
        /// <param name="attributeName"></param>
        /// <param name="value"></param>
        public DocuWorksAnnotationAttribute(DocuWorksAPI.XDW_ATN attributeName, string value) : this()
        {
            // Skips name resolution and goes straight to the XDW_ATN indexer with type STRING,
            // leaving ParentAnnotation null.
            this[attributeName, DocuWorksAPI.XDW_ATYPE.STRING] = value;
        }

        /// <summary>
        /// Constructor(Public)
        /// </summary>
        /// <param name="annotation"></param>
        public DocuWorksAnnotationAttribute(DocuWorksAnnotation annotation) : this()
        {
            // Assigned before the two reads below, so their getters run with ParentAnnotation
            // already set.
            mParentAnnotation = annotation;

            // Both values are read only to evaluate the HorPosSpecified and VerPosSpecified
            // getters during construction; x and y are not used afterwards.
            var x = HorPosSpecified.Value;
            var y = VerPosSpecified.Value;
        }

        /// <summary>
        /// DocuWorksAnnotation Object
        /// </summary>
        public DocuWorksAnnotation ParentAnnotation
        {
            get { return mParentAnnotation; }
        }

        /// <summary>
        /// 属性値の設定・取得
        /// </summary>
        public string this[string attributeName, DocuWorksAPI.XDW_ATYPE attributeType = DocuWorksAPI.XDW_ATYPE.STRING]
        {
            // Builds a PropertyAttributeName from the string and passes its Value on with the same
            // attributeType, so both indexers end in the same _Attribute call.
            get { return this[new DocuWorksAPI.PropertyAttributeName(attributeName).Value, attributeType]; }
            set { this[new DocuWorksAPI.PropertyAttributeName(attributeName).Value, attributeType] = value; }
        }

        /// <summary>
        /// 属性値の設定・取得
        /// </summary>
        public string this[DocuWorksAPI.XDW_ATN attributeName, DocuWorksAPI.XDW_ATYPE attributeType = DocuWorksAPI.XDW_ATYPE.STRING]
        {
            // The get passes null as the value argument and returns whatever _Attribute yields for
            // that name and type.
            get { return _Attribute(attributeName, attributeType, null); }
            // The set passes the assigned value and discards _Attribute's result, so assigning
            // null reaches _Attribute in the same form as a get.
            set { _Attribute(attributeName, attributeType, value); }
        }
    }
}
