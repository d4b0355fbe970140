/*
 * Converts annotation positions between the form an annotation stores and the forms callers read
 * or write. These forms are a vertical position measured from a chosen corner of the enclosing
 * annotation or page, horizontal and vertical positions summed up to the page, and a horizontal
 * position measured from a chosen page corner. Each nested property class either creates its own
 * raw position object or wraps a position or size property handed to it with the owning
 * annotation. Its Value getter and setter apply inverse formulas, so reading back a written number
 * returns that number. The origin-based classes switch on the owning annotation's ParentOrigin and
 * Origin corners, while the page-based classes climb through ParentAnnotations to the enclosing
 * annotation's own page-based value, adding offsets level by level; En and Ja show and parse these
 * integers as decimals scaled by mUnit.
 */
using System;

namespace BelvoRo
{
    public partial class DocuWorksAnnotationAttribute : DocuWorksBase
    {
        /// <summary>
        /// 注釈の垂直原点に対する縦位置（単位はmm）
        /// </summary>
        public partial class PropertyAnnotationInfoVerPosOrigin : PropertyAnnotationInfoInt
        {
            /// <summary>
            /// 注釈の実際の値
            /// </summary>
            public override int Value
            {
                // Turns the stored vertical offset into a distance from the parent edge named by
                // ParentOrigin to the annotation edge named by Origin. The arithmetic reads
                // mVerPos as the gap from the parent's top edge to this annotation's top edge. A
                // bottom Origin adds mHeight to reach the lower edge, and a bottom ParentOrigin
                // measures from the parent's bottom by subtracting from parentHeight. Only top or
                // bottom matters here: the Left and Right forms of a corner always take the same
                // branch.
                get
                {
                    if (mParentAnnotation == null)
                    {
                        // 親がなければ直接返す
                        return mVerPos.Value;
                    }
                    else
                    {
                        // Computed before the switch even though the top-parent branches never use
                        // it. _parentHeight gives the enclosing annotation's height, else the
                        // page's height, else 0.
                        int parentHeight = _parentHeight();

                        // Diagnostic output only, written when DocuWorks.Debug is on; it reads the
                        // same values the switch uses and changes no state.
                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("PropertyAnnotationInfoVerPosOrigin.Value:get");
                            DocuWorks.DebugWriteLine("  ParentOrigin:  [{0}]", mParentAnnotation.ParentOrigin);
                            DocuWorks.DebugWriteLine("  Origin:        [{0}]", mParentAnnotation.Origin);
                            DocuWorks.DebugWriteLine("  parentHeight:  [{0}]", parentHeight);
                            DocuWorks.DebugWriteLine("  mVerPos.Value: [{0}]", mVerPos.Value);
                            DocuWorks.DebugWriteLine("  mHeight.Value: [{0}]", mHeight.Value);
                            DocuWorks.DebugWriteLine("");
                        }

                        // ParentOrigin picks the parent edge to measure from. Worked case:
                        // ParentOrigin LeftTop, Origin RightBottom, mVerPos 1000 and mHeight 2000
                        // take the branch below and return 3000, the distance from the parent's
                        // top to this annotation's lower edge.
                        switch (mParentAnnotation.ParentOrigin)
                        {
                            case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:  // 左上
                            case DocuWorksAnnotation.ORIGIN_TYPE.RightTop: // 右上
                                switch (mParentAnnotation.Origin)
                                {
                                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom: // 左下
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  value [{0}] = mVerPos.Value [{1}] + mHeight.Value [{2}]", (mVerPos.Value + mHeight.Value), mVerPos.Value, mHeight.Value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        // Top parent edge with a bottom annotation edge: the top
                                        // edge's offset plus the annotation's own height.
                                        return (mVerPos.Value + mHeight.Value);
                                }
                                // A top ParentOrigin paired with a top Origin falls out of this
                                // inner switch to the plain return at the end, since the stored
                                // offset is already measured that way.
                                break;

                            case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom: // 左下
                            case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                switch (mParentAnnotation.Origin)
                                {
                                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:  // 左上
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightTop: // 右上
                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  value [{0}] = parentHeight [{1}] - mVerPos.Value [{2}]", ((parentHeight - mVerPos.Value)), parentHeight, mVerPos.Value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        // Bottom parent edge with a top annotation edge. Example:
                                        // parentHeight 29700 and mVerPos 1000 give 28700, the gap
                                        // from the parent's bottom up to this annotation's top
                                        // edge.
                                        return (parentHeight - mVerPos.Value);

                                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom: // 左下
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  value [{0}] = parentHeight [{1}] - mVerPos.Value [{2}] - mHeight.Value [{3}]",
                                                                     (parentHeight - mVerPos.Value - mHeight.Value),
                                                                     parentHeight,
                                                                     mVerPos.Value,
                                                                     mHeight.Value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        // Both measured from the bottom. With parentHeight 29700,
                                        // mVerPos 1000 and mHeight 2000, the result is 26700, the
                                        // gap between the two bottom edges. When _parentHeight
                                        // found no parent size it returns 0, and these
                                        // bottom-based results come out negative.
                                        return (parentHeight - mVerPos.Value - mHeight.Value);
                                }
                                // An Origin outside the listed corners also leaves this branch and
                                // reaches the plain return below.
                                break;
                        }

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("  value [{0}] = mVerPos.Value [{0}]", mVerPos.Value);
                            DocuWorks.DebugWriteLine("");
                        }
                        // Reached for top-to-top combinations and for any ParentOrigin or Origin
                        // value the switches do not list.
                        return mVerPos.Value;
                    }
                }
                // Inverts the getter branch by branch. Writing a number and then reading Value
                // back, with unchanged origins, height and parent size, returns the same number.
                set
                {
                    // Compares against the converted getter result, not the raw field, so an
                    // unchanged position causes no write to mVerPos. Every set therefore runs the
                    // getter's parent lookup once before doing anything else.
                    if (Value == value)
                    {
                        return;
                    }

                    if (mParentAnnotation == null)
                    {
                        // 親がなければ直接設定
                        mVerPos.Value = value;
                    }
                    else
                    {
                        // Uses the same parent lookup as the getter, so both directions subtract
                        // from or add to the same parentHeight.
                        int parentHeight = _parentHeight();

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("PropertyAnnotationInfoVerPosOrigin.Value:set");
                            DocuWorks.DebugWriteLine("  ParentOrigin:  [{0}]", mParentAnnotation.ParentOrigin);
                            DocuWorks.DebugWriteLine("  Origin:        [{0}]", mParentAnnotation.Origin);
                            DocuWorks.DebugWriteLine("  parentHeight:  [{0}]", parentHeight);
                            DocuWorks.DebugWriteLine("  mVerPos.Value: [{0}]", mVerPos.Value);
                            DocuWorks.DebugWriteLine("  mHeight.Value: [{0}]", mHeight.Value);
                            DocuWorks.DebugWriteLine("  value:         [{0}]", value);
                            DocuWorks.DebugWriteLine("");
                        }

                        switch (mParentAnnotation.ParentOrigin)
                        {
                            case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:  // 左上
                            case DocuWorksAnnotation.ORIGIN_TYPE.RightTop: // 右上
                                switch (mParentAnnotation.Origin)
                                {
                                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom: // 左下
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                        // Inverse of mVerPos + mHeight: writing 3000 with mHeight
                                        // 2000 stores 1000.
                                        mVerPos.Value = value - mHeight.Value;

                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  mVerPos.Value [{0}] = value [{1}] - mHeight.Value [{2}]", mVerPos.Value, value, mHeight.Value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        return;
                                }
                                break;

                            case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom: // 左下
                            case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                switch (mParentAnnotation.Origin)
                                {
                                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:  // 左上
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightTop: // 右上
                                        // Inverse of parentHeight - mVerPos: writing 28700 with
                                        // parentHeight 29700 stores 1000.
                                        mVerPos.Value = parentHeight - value;

                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  mVerPos.Value [{0}] = parentHeight [{1}] - value [{2}]", mVerPos.Value, parentHeight, value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        return;
                                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom: // 左下
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                        // Inverse of the bottom-to-bottom formula: writing 26700
                                        // with parentHeight 29700 and mHeight 2000 stores 29700 -
                                        // 26700 - 2000 = 1000.
                                        mVerPos.Value = parentHeight - value - mHeight.Value;

                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  mVerPos.Value [{0}] = parentHeight [{1}] - value [{2}] - mHeight.Value [{3}]", mVerPos.Value, parentHeight, value, mHeight.Value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        return;
                                }
                                break;
                        }

                        // Top-to-top and unlisted origin combinations store the value unchanged,
                        // matching the getter's plain return.
                        mVerPos.Value = value;

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("  mVerPos.Value [{0}] = value [{1}]", mVerPos.Value, value);
                            DocuWorks.DebugWriteLine("");
                        }
                    }
                }
            }

            /// <summary>
            /// 注釈の英語表記
            /// </summary>
            public override string En
            {
                // Divides as decimal, so fractions are kept: with mUnit 100, a Value of 1234 reads
                // as 12.34. ToString formats with the current culture.
                get
                {
                    return (((decimal)Value / (decimal)mUnit).ToString());
                }
                // Blank or whitespace-only text is ignored and leaves the position as it was.
                set
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    decimal d;
                    // TryParse follows the current culture's number format. The cast to int
                    // truncates toward zero: with mUnit 100, "12.345" stores 1234 and "-0.005"
                    // stores 0. A product outside the int range makes the cast throw
                    // OverflowException. The result goes through the Value setter, so the origin
                    // conversion above applies.
                    if (decimal.TryParse(value, out d))
                    {
                        // 実際の値はmilimeterから1/100ミリメートルへ変換する
                        Value = (int)(d * (decimal)mUnit);
                    }
                    else
                    {
                        // Text that does not parse is handed to ThrowExceptionMustUseNumeric, and
                        // Value is not assigned.
                        ThrowExceptionMustUseNumeric(value);
                    }
                }
            }

            /// <summary>
            /// 注釈の日本語表記
            /// </summary>
            public override string Ja
            {
                // Same conversion as En, so both language properties show the identical
                // culture-formatted decimal.
                get
                {
                    return (((decimal)Value / (decimal)mUnit).ToString());
                }
                // Identical parsing to the En setter, so either property can be used to write the
                // position.
                set
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    decimal d;
                    if (decimal.TryParse(value, out d))
                    {
                        // 実際の値はmilimeterから1/100ミリメートルへ変換する
                        Value = (int)(d * (decimal)mUnit);
                    }
                    else
                    {
                        ThrowExceptionMustUseNumeric(value);
                    }
                }
            }

            /// <summary>
            /// 親の高さを返却する
            /// </summary>
            /// <returns>親の高さ（単位：1/100ミリメートル）</returns>
            private int _parentHeight()
            {
                // Climbs from the owning annotation to the collection that holds it; a missing
                // annotation or collection yields 0.
                if (mParentAnnotation != null)
                {
                    if (mParentAnnotation.ParentAnnotations != null)
                    {
                        // An annotation nested inside another is sized against that enclosing
                        // annotation, so its bottom-based positions are measured inside it rather
                        // than on the page.
                        DocuWorksAnnotation parentAnnotation = mParentAnnotation.ParentAnnotations.ParentAnnotation;

                        if (parentAnnotation != null)
                        {
                            return parentAnnotation.Info.Height.Value;
                        }
                        else
                        {
                            // A collection with no enclosing annotation falls back to the height
                            // of the page it belongs to.
                            DocuWorksPage parentPage = mParentAnnotation.ParentAnnotations.ParentPage;

                            if (parentPage != null)
                            {
                                return parentPage.Info.Height.Value;
                            }
                        }
                    }
                }

                // Returns 0 when no parent size can be found; the getter's and setter's
                // bottom-origin formulas then work against zero.
                return 0;
            }
        }

        /// <summary>
        /// 注釈のページを基準にした横位置（単位はmm）
        /// </summary>
        public class PropertyAnnotationInfoHorPosPageBased : PropertyAnnotationInfoInt
        {
            /// <summary>
            /// 横位置
            /// </summary>
            private PropertyAnnotationInfoPosition mHorPos;

            /// <summary>
            /// デフォルトコンストラクタ
            /// </summary>
            public PropertyAnnotationInfoHorPosPageBased() :
                base(0)
            {
                // A parameterless instance creates its own position object and has no
                // mParentAnnotation, so Value reads and writes that object directly.
                mHorPos = new PropertyAnnotationInfoPosition();
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoHorPosPageBased(int value)
                : this()
            {
                // No parent is set by this(), so this assignment goes straight into mHorPos.
                Value = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoHorPosPageBased(String value)
                : this()
            {
                // Routes the text through the base class's Any property after this() has created
                // mHorPos.
                Any = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoHorPosPageBased(Object value)
                : this()
            {
                // Object input also goes through Any, once mHorPos exists.
                Any = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="parentAnnotation">親の注釈</param>
            /// <param name="horPos">変更対象の水平位置</param>
            public PropertyAnnotationInfoHorPosPageBased(DocuWorksAnnotation parentAnnotation, PropertyAnnotationInfoPosition horPos) :
                base(2)
            {
                // Logs the constructor inputs when DocuWorks.Debug is on; parentAnnotation.No
                // identifies the owner in that output.
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("new PropertyAnnotationInfoHorPosPageBased");
                    if (parentAnnotation == null)
                    {
                        DocuWorks.DebugWriteLine("  parentAnnotation: null");
                    }
                    else
                    {
                        DocuWorks.DebugWriteLine("  parentAnnotation: [{0}]", parentAnnotation.No);
                    }
                    DocuWorks.DebugWriteLine("  horPos.Value:     [{0}]", horPos.Value);
                    DocuWorks.DebugWriteLine("");
                }

                // Links this property to the owning annotation and to its raw horizontal position.
                // From then on, Value adds the enclosing annotation's page-based offset on read
                // and removes it on write.
                mParentAnnotation = parentAnnotation;
                mHorPos = horPos;
            }

            /// <summary>
            /// 注釈の実際の値
            /// </summary>
            public override int Value
            {
                // Returns the position relative to the page. The raw mHorPos is relative to the
                // enclosing annotation, and _parentHorPosPageBased returns that annotation's own
                // page-based value, which is computed the same way, so offsets add up through
                // every nesting level.
                get
                {
                    if (mParentAnnotation == null)
                    {
                        // 親がなければ直接返す
                        return mHorPos.Value;
                    }
                    else
                    {
                        // Example: a grandparent at 1000 on the page, a parent stored at 500
                        // inside it, and this annotation stored at 200. The parent's page-based
                        // value is 1500, and this getter returns 1700.
                        int parentHorPosPageBased = _parentHorPosPageBased();

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("PropertyAnnotationInfoHorPosPageBased.Value:get");
                            DocuWorks.DebugWriteLine("  parentHorPosPageBased: [{0}]", parentHorPosPageBased);
                            DocuWorks.DebugWriteLine("  mHorPos.Value:         [{0}]", mHorPos.Value);
                            DocuWorks.DebugWriteLine("");
                        }

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("  value [{0}] = mHorPos.Value [{1}] + parentHorPosPageBased [{2}]", (mHorPos.Value + parentHorPosPageBased), mHorPos.Value, parentHorPosPageBased);
                            DocuWorks.DebugWriteLine("");
                        }
                        // For a top-level annotation the parent offset is 0, so the page-based
                        // value equals the stored one.
                        return (mHorPos.Value + parentHorPosPageBased);
                    }
                }
                set
                {
                    // An equal page-based value skips the write, leaving mHorPos untouched.
                    if (Value == value)
                    {
                        return;
                    }

                    if (mParentAnnotation == null)
                    {
                        // 親がなければ直接設定
                        mHorPos.Value = value;
                    }
                    else
                    {
                        // The parent's page-based offset does not depend on this annotation, so it
                        // is read once and used for the subtraction.
                        int parentHorPosPageBased = _parentHorPosPageBased();

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("PropertyAnnotationInfoHorPosPageBased.Value:set");
                            DocuWorks.DebugWriteLine("  parentHorPosPageBased: [{0}]", parentHorPosPageBased);
                            DocuWorks.DebugWriteLine("  mHorPos.Value:         [{0}]", mHorPos.Value);
                            DocuWorks.DebugWriteLine("  value:                 [{0}]", value);
                            DocuWorks.DebugWriteLine("");
                        }

                        // Stores the position relative to the enclosing annotation. Writing 1700
                        // when the parent sits at 1500 stores 200, which the getter turns back
                        // into 1700.
                        mHorPos.Value = value - parentHorPosPageBased;

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("  mHorPos.Value [{0}] = value [{1}] - parentHorPosPageBased [{2}]", mHorPos.Value, value, parentHorPosPageBased);
                            DocuWorks.DebugWriteLine("");
                        }
                    }
                }
            }

            /// <summary>
            /// 注釈の英語表記
            /// </summary>
            public override string En
            {
                // Shows the page-based value, not the stored relative one, so a nested annotation
                // displays its position on the page.
                get
                {
                    return (((decimal)Value / (decimal)mUnit).ToString());
                }
                set
                {
                    // Blank text is a no-op. Numeric text goes through the Value setter, so the
                    // enclosing annotation's offset is removed before storing.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    decimal d;
                    // Truncates toward zero after scaling by mUnit, as in the other position
                    // properties.
                    if (decimal.TryParse(value, out d))
                    {
                        // 実際の値はmilimeterから1/100ミリメートルへ変換する
                        Value = (int)(d * (decimal)mUnit);
                    }
                    else
                    {
                        // Unparsable text is handed to ThrowExceptionMustUseNumeric without
                        // changing Value.
                        ThrowExceptionMustUseNumeric(value);
                    }
                }
            }

            /// <summary>
            /// 注釈の日本語表記
            /// </summary>
            public override string Ja
            {
                // Same page-based decimal text as En.
                get
                {
                    return (((decimal)Value / (decimal)mUnit).ToString());
                }
                set
                {
                    // Same parsing and offset removal as the En setter.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    decimal d;
                    if (decimal.TryParse(value, out d))
                    {
                        // 実際の値はmilimeterから1/100ミリメートルへ変換する
                        Value = (int)(d * (decimal)mUnit);
                    }
                    else
                    {
                        ThrowExceptionMustUseNumeric(value);
                    }
                }
            }

            /// <summary>
            /// 水平位置属性から親のページを基準にした横位置を返却する
            /// </summary>
            private int _parentHorPosPageBased()
            {
                // Only an enclosing annotation contributes an offset. Unlike _parentHeight there
                // is no fallback to the page, whose own offset counts as 0.
                if (mParentAnnotation != null)
                {
                    if (mParentAnnotation.ParentAnnotations != null)
                    {
                        DocuWorksAnnotation parentAnnotation = mParentAnnotation.ParentAnnotations.ParentAnnotation;

                        if (parentAnnotation != null)
                        {
                            // Reads the enclosing annotation's HorPosPageBased attribute, whose
                            // getter repeats this lookup one level up. The recursion ends at the
                            // first annotation whose collection has no ParentAnnotation.
                            return parentAnnotation.Attributes.HorPosPageBased.Value;
                        }
                    }
                }

                // 0 for top-level annotations and for an owner with no collection, making the
                // page-based value equal the stored value.
                return 0;
            }
        }
        /// <summary>
        /// 注釈のページを基準にした縦位置（単位はmm）
        /// </summary>
        public class PropertyAnnotationInfoVerPosPageBased : PropertyAnnotationInfoInt
        {
            /// <summary>
            /// 縦位置
            /// </summary>
            private PropertyAnnotationInfoPosition mVerPos;

            /// <summary>
            /// デフォルトコンストラクタ
            /// </summary>
            public PropertyAnnotationInfoVerPosPageBased() :
                base(0)
            {
                // A parameterless instance has its own position object and no mParentAnnotation,
                // so Value maps straight onto mVerPos.
                mVerPos = new PropertyAnnotationInfoPosition();
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoVerPosPageBased(int value)
                : this()
            {
                // Goes straight into mVerPos, since this() leaves no parent.
                Value = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoVerPosPageBased(String value)
                : this()
            {
                // Text input is applied through the base class's Any after mVerPos exists.
                Any = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoVerPosPageBased(Object value)
                : this()
            {
                // Object input is likewise applied through Any after mVerPos exists.
                Any = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="parentAnnotation">親の注釈</param>
            /// <param name="verPos">変更対象の垂直位置</param>
            public PropertyAnnotationInfoVerPosPageBased(DocuWorksAnnotation parentAnnotation, PropertyAnnotationInfoPosition verPos) :
                base(2)
            {
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("new PropertyAnnotationInfoVerPosOrigin");
                    if (parentAnnotation == null)
                    {
                        DocuWorks.DebugWriteLine("  parentAnnotation: null");
                    }
                    else
                    {
                        DocuWorks.DebugWriteLine("  parentAnnotation: [{0}]", parentAnnotation.No);
                    }
                    DocuWorks.DebugWriteLine("  verPos.Value:     [{0}]", verPos.Value);
                    DocuWorks.DebugWriteLine("");
                }

                // Links this property to the owning annotation and its raw vertical position;
                // afterwards Value adds or removes the enclosing annotation's page-based vertical
                // offset.
                mParentAnnotation = parentAnnotation;
                mVerPos = verPos;
            }

            /// <summary>
            /// 注釈の実際の値
            /// </summary>
            public override int Value
            {
                // Vertical counterpart of the horizontal page-based getter. The stored offset is
                // relative to the enclosing annotation, and the enclosing annotation's own
                // page-based value is added on top, level by level.
                get
                {
                    if (mParentAnnotation == null)
                    {
                        // 親がなければ直接返す
                        return mVerPos.Value;
                    }
                    else
                    {
                        // Example: an enclosing annotation whose page-based value is 4000 and a
                        // stored mVerPos of 300 give 4300.
                        int parentVerPosPageBased = _parentVerPosPageBased();

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("PropertyAnnotationInfoVerPosPageBased.Value:get");
                            DocuWorks.DebugWriteLine("  parentVerPosPageBased: [{0}]", parentVerPosPageBased);
                            DocuWorks.DebugWriteLine("  mVerPos.Value:         [{0}]", mVerPos.Value);
                            DocuWorks.DebugWriteLine("");
                        }

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("  value [{0}] = mVerPos.Value [{1}] + parentVerPosPageBased [{2}]", (mVerPos.Value + parentVerPosPageBased), mVerPos.Value, parentVerPosPageBased);
                            DocuWorks.DebugWriteLine("");
                        }

                        // With no enclosing annotation the helper returns 0 and the stored value
                        // is returned as is.
                        return (mVerPos.Value + parentVerPosPageBased);
                    }
                }
                set
                {
                    // Skips the write when the page-based value is already equal.
                    if (Value == value)
                    {
                        return;
                    }

                    if (mParentAnnotation == null)
                    {
                        // 親がなければ直接設定
                        mVerPos.Value = value;
                    }
                    else
                    {
                        // Read once, since the enclosing annotation's offset is unaffected by this
                        // annotation's position.
                        int parentVerPosPageBased = _parentVerPosPageBased();

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("PropertyAnnotationInfoVerPosPageBased.Value:set");
                            DocuWorks.DebugWriteLine("  parentVerPosPageBased: [{0}]", parentVerPosPageBased);
                            DocuWorks.DebugWriteLine("  mVerPos.Value:         [{0}]", mVerPos.Value);
                            DocuWorks.DebugWriteLine("  value:                 [{0}]", value);
                            DocuWorks.DebugWriteLine("");
                        }

                        // Writing 4300 with an enclosing offset of 4000 stores 300, and reading
                        // Value back gives 4300.
                        mVerPos.Value = (value - parentVerPosPageBased);

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("  mVerPos.Value [{0}] = value [{1}] - parentVerPosPageBased [{2}]", mVerPos.Value, value, parentVerPosPageBased);
                            DocuWorks.DebugWriteLine("");
                        }
                    }
                }
            }

            /// <summary>
            /// 注釈の英語表記
            /// </summary>
            public override string En
            {
                get
                {
                    // Shows the page-based vertical value as a decimal in mUnit units.
                    return (((decimal)Value / (decimal)mUnit).ToString());
                }
                set
                {
                    // Blank text changes nothing.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    decimal d;
                    // Parsed with the current culture, scaled by mUnit and truncated toward zero,
                    // then stored through the Value setter, which removes the enclosing offset.
                    if (decimal.TryParse(value, out d))
                    {
                        // 実際の値はmilimeterから1/100ミリメートルへ変換する
                        Value = (int)(d * (decimal)mUnit);
                    }
                    else
                    {
                        ThrowExceptionMustUseNumeric(value);
                    }
                }
            }

            /// <summary>
            /// 注釈の日本語表記
            /// </summary>
            public override string Ja
            {
                get
                {
                    // Same text as the En getter.
                    return (((decimal)Value / (decimal)mUnit).ToString());
                }
                set
                {
                    // Same behaviour as the En setter.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    decimal d;
                    if (decimal.TryParse(value, out d))
                    {
                        // 実際の値はmilimeterから1/100ミリメートルへ変換する
                        Value = (int)(d * (decimal)mUnit);
                    }
                    else
                    {
                        ThrowExceptionMustUseNumeric(value);
                    }
                }
            }

            /// <summary>
            /// 垂直位置属性から親のページを基準にした縦位置を返却する
            /// </summary>
            private int _parentVerPosPageBased()
            {
                // Only an enclosing annotation adds an offset; top-level annotations and owners
                // with no collection get 0.
                if (mParentAnnotation != null)
                {
                    if (mParentAnnotation.ParentAnnotations != null)
                    {
                        DocuWorksAnnotation parentAnnotation = mParentAnnotation.ParentAnnotations.ParentAnnotation;

                        if (parentAnnotation != null)
                        {
                            // Recurses through the enclosing annotation's VerPosPageBased
                            // attribute, one level per call, until a collection without a
                            // ParentAnnotation is reached.
                            return parentAnnotation.Attributes.VerPosPageBased.Value;
                        }
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// 注釈の原点を基準にした横原点のページを基準にした横位置（単位はmm）
        /// </summary>
        public class PropertyAnnotationInfoHorPosOriginPageBased : PropertyAnnotationInfoInt
        {
            /// <summary>
            /// 横位置
            /// </summary>
            private PropertyAnnotationInfoHorPosPageBased mHorPosPageBased;

            /// <summary>
            /// 幅
            /// </summary>
            private PropertyAnnotationInfoSize mWidth;

            /// <summary>
            /// デフォルトコンストラクタ
            /// </summary>
            public PropertyAnnotationInfoHorPosOriginPageBased() :
                base(0)
            {
                // A parameterless instance wraps a fresh, unparented page-based position and a
                // fresh size, and has no mParentAnnotation itself.
                mHorPosPageBased = new PropertyAnnotationInfoHorPosPageBased();
                mWidth = new PropertyAnnotationInfoSize();
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoHorPosOriginPageBased(int value)
                : this()
            {
                // With no parent, this writes directly into the wrapped page-based position.
                Value = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoHorPosOriginPageBased(String value)
                : this()
            {
                // Text input goes through the base class's Any once the wrapped objects exist.
                Any = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoHorPosOriginPageBased(Object value)
                : this()
            {
                // Object input goes through Any as well.
                Any = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="parentAnnotation">親の注釈</param>
            /// <param name="horPosPageBased">変更対象の親の原点ページを基準にした横位置</param>
            /// <param name="width">幅</param>
            public PropertyAnnotationInfoHorPosOriginPageBased(DocuWorksAnnotation parentAnnotation, PropertyAnnotationInfoHorPosPageBased horPosPageBased, PropertyAnnotationInfoSize width) :
                base(2)
            {
                // Logs the inputs when DocuWorks.Debug is on; the values are read from the wrapped
                // properties.
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("new PropertyAnnotationInfoHorPosOriginPageBased");
                    if (parentAnnotation == null)
                    {
                        DocuWorks.DebugWriteLine("  parentAnnotation:         null");
                    }
                    else
                    {
                        DocuWorks.DebugWriteLine("  parentAnnotation:         [{0}]", parentAnnotation.No);
                    }
                    DocuWorks.DebugWriteLine("  horPosPageBased.Value:    [{0}]", horPosPageBased.Value);
                    DocuWorks.DebugWriteLine("  width.Value:              [{0}]", width.Value);
                    DocuWorks.DebugWriteLine("");
                }

                // Wraps the owner's page-based horizontal position and its width. Reads and writes
                // of Value go through horPosPageBased's own Value, so any enclosing-annotation
                // offset it handles is applied as well.
                mParentAnnotation = parentAnnotation;
                mHorPosPageBased = horPosPageBased;
                mWidth = width;
            }

            /// <summary>
            /// 注釈の実際の値
            /// </summary>
            public override int Value
            {
                // Converts the page-based left-edge position into a distance from the page side
                // named by ParentOrigin to the annotation side named by Origin. Only left or right
                // matters, so the Top and Bottom forms of a corner take the same branch.
                get
                {
                    if (mParentAnnotation == null)
                    {
                        // 親がなければ直接返す
                        return mHorPosPageBased.Value;
                    }
                    else
                    {
                        // Always the page width, never an enclosing annotation's, because the
                        // wrapped position is already measured from the page. The chain is read
                        // without null checks, so it expects the owning annotation to sit in a
                        // collection attached to a page.
                        int pageWidth = mParentAnnotation.ParentAnnotations.ParentPage.Info.Width.Value;

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("PropertyAnnotationInfoHorPosOriginPageBased.Value:get");
                            DocuWorks.DebugWriteLine("  ParentOrigin:              [{0}]", mParentAnnotation.ParentOrigin);
                            DocuWorks.DebugWriteLine("  Origin:                    [{0}]", mParentAnnotation.Origin);
                            DocuWorks.DebugWriteLine("  pageWidth:                 [{0}]", pageWidth);
                            DocuWorks.DebugWriteLine("  mHorPosPageBased.Value:    [{0}]", mHorPosPageBased.Value);
                            DocuWorks.DebugWriteLine("  mWidth.Value:              [{0}]", mWidth.Value);
                            DocuWorks.DebugWriteLine("");
                        }

                        // Worked case with pageWidth 21000, mHorPosPageBased 3000 and mWidth 5000:
                        // left parent with right origin gives 8000, right parent with left origin
                        // gives 18000, and right with right gives 13000.
                        switch (mParentAnnotation.ParentOrigin)
                        {
                            case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:    // 左上
                            case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom: // 左下
                                switch (mParentAnnotation.Origin)
                                {
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:    // 右上
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  value [{0}] = mHorPosPageBased.Value [{1}] + mWidth.Value [{2}]", (mHorPosPageBased.Value + mWidth.Value), mHorPosPageBased.Value, mWidth.Value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        // Right edge measured from the page's left side: left edge
                                        // plus width.
                                        return (mHorPosPageBased.Value + mWidth.Value);
                                }
                                // A left ParentOrigin paired with a left Origin leaves this switch
                                // and returns the page-based value unchanged.
                                break;

                            case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:    // 右上
                            case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                switch (mParentAnnotation.Origin)
                                {
                                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:    // 左上
                                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom: // 左下
                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  value [{0}] = pageWidth [{1}] - mHorPosPageBased.Value [{2}]", (pageWidth - mHorPosPageBased.Value), pageWidth, mHorPosPageBased.Value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        // Left edge measured from the page's right side.
                                        return (pageWidth - mHorPosPageBased.Value);
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:    // 右上
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  value [{0}] = pageWidth [{1}] - mHorPosPageBased.Value [{2}] - mWidth.Value [{3}]",
                                                                     (pageWidth - mHorPosPageBased.Value - mWidth.Value),
                                                                     pageWidth,
                                                                     mHorPosPageBased.Value,
                                                                     mWidth.Value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        // Right edge measured from the page's right side: the page
                                        // width minus the left edge and the width.
                                        return (pageWidth - mHorPosPageBased.Value - mWidth.Value);
                                }
                                break;
                        }

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("  value [{0}] = mHorPosPageBased.Value [{0}]", mHorPosPageBased.Value);
                            DocuWorks.DebugWriteLine("");
                        }
                        // Reached for left-to-left combinations and for origin values not listed
                        // above.
                        return mHorPosPageBased.Value;
                    }
                }
                set
                {
                    // Compares converted values, so an unchanged position skips the write to the
                    // wrapped property.
                    if (Value == value)
                    {
                        return;
                    }

                    if (mParentAnnotation == null)
                    {
                        // 親がなければ直接設定
                        mHorPosPageBased.Value = value;
                    }
                    else
                    {
                        // Same page width as the getter, so the inverse formulas below match the
                        // forward ones.
                        int pageWidth = mParentAnnotation.ParentAnnotations.ParentPage.Info.Width.Value;

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("PropertyAnnotationInfoHorPosOriginPageBased.Value:set");
                            DocuWorks.DebugWriteLine("  ParentOrigin:  [{0}]", mParentAnnotation.ParentOrigin);
                            DocuWorks.DebugWriteLine("  Origin:        [{0}]", mParentAnnotation.Origin);
                            DocuWorks.DebugWriteLine("  pageWidth:     [{0}]", pageWidth);
                            DocuWorks.DebugWriteLine("  mHorPos.Value: [{0}]", mHorPosPageBased.Value);
                            DocuWorks.DebugWriteLine("  mWidth.Value:  [{0}]", mWidth.Value);
                            DocuWorks.DebugWriteLine("  value:         [{0}]", value);
                            DocuWorks.DebugWriteLine("");
                        }

                        switch (mParentAnnotation.ParentOrigin)
                        {
                            case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:    // 左上
                            case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom: // 左下
                                switch (mParentAnnotation.Origin)
                                {
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:    // 右上
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                        // Inverse of left edge plus width: writing 8000 with width
                                        // 5000 stores 3000. The store goes through the wrapped
                                        // setter, which then subtracts any enclosing annotation's
                                        // offset.
                                        mHorPosPageBased.Value = value - mWidth.Value;

                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  mHorPosPageBased.Value [{0}] = value [{1}] - mWidth.Value [{2}]", mHorPosPageBased.Value, value, mWidth.Value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        return;
                                }
                                break;

                            case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:    // 右上
                            case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                switch (mParentAnnotation.Origin)
                                {
                                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:    // 左上
                                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom: // 左下
                                        // Inverse of pageWidth minus left edge: writing 18000 on a
                                        // 21000-wide page stores 3000.
                                        mHorPosPageBased.Value = pageWidth - value;

                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  mHorPosPageBased.Value [{0}] = pageWidth [{1}] - value [{2}]", mHorPosPageBased.Value, pageWidth, value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        return;
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:    // 右上
                                    case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom: // 右下
                                        // Inverse of the right-to-right formula: 21000 - 13000 -
                                        // 5000 stores 3000.
                                        mHorPosPageBased.Value = pageWidth - value - mWidth.Value;

                                        if (DocuWorks.Debug)
                                        {
                                            DocuWorks.DebugWriteLine("  mHorPosPageBased.Value [{0}] = pageWidth [{1}] - value [{2}] - mWidth.Value [{3}]", mHorPosPageBased.Value, pageWidth, value, mWidth.Value);
                                            DocuWorks.DebugWriteLine("");
                                        }
                                        return;
                                }
                                break;
                        }

                        // Left-to-left and unlisted combinations store the value as given.
                        mHorPosPageBased.Value = value;

                        if (DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("  mHorPosPageBased.Value [{0}] = value [{1}]", mHorPosPageBased.Value, value);
                            DocuWorks.DebugWriteLine("");
                        }
                    }
                }
            }

            /// <summary>
            /// 注釈の英語表記
            /// </summary>
            public override string En
            {
                get
                {
                    // Shows the origin-based horizontal value as a decimal in mUnit units.
                    return (((decimal)Value / (decimal)mUnit).ToString());
                }
                set
                {
                    // Blank text leaves the position unchanged.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    decimal d;
                    // Parsed with the current culture, scaled by mUnit and truncated toward zero.
                    // The Value setter then undoes the origin conversion before storing.
                    if (decimal.TryParse(value, out d))
                    {
                        // 実際の値はmilimeterから1/100ミリメートルへ変換する
                        Value = (int)(d * (decimal)mUnit);
                    }
                    else
                    {
                        ThrowExceptionMustUseNumeric(value);
                    }
                }
            }

            /// <summary>
            /// 注釈の日本語表記
            /// </summary>
            public override string Ja
            {
                get
                {
                    // Same text as the En getter.
                    return (((decimal)Value / (decimal)mUnit).ToString());
                }
                set
                {
                    // Same parsing and storing as the En setter.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    decimal d;
                    if (decimal.TryParse(value, out d))
                    {
                        // 実際の値はmilimeterから1/100ミリメートルへ変換する
                        Value = (int)(d * (decimal)mUnit);
                    }
                    else
                    {
                        ThrowExceptionMustUseNumeric(value);
                    }
                }
            }
        }

        /// <summary>
        /// 注釈の垂直原点に対する縦位置（単位はmm）
        /// </summary>
        public partial class PropertyAnnotationInfoVerPosOriginPageBased : PropertyAnnotationInfoInt
        {
            /// <summary>
            /// 垂直位置
            /// </summary>
            private PropertyAnnotationInfoVerPosPageBased mVerPosPageBased;

            /// <summary>
            /// 高さ
            /// </summary>
            private PropertyAnnotationInfoSize mHeight;

            /// <summary>
            /// デフォルトコンストラクタ
            /// </summary>
            public PropertyAnnotationInfoVerPosOriginPageBased() :
                base(0)
            {
                // A parameterless instance wraps a fresh, unparented page-based vertical position
                // and a fresh height.
                mVerPosPageBased = new PropertyAnnotationInfoVerPosPageBased();
                mHeight = new PropertyAnnotationInfoSize();
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoVerPosOriginPageBased(int value)
                : this()
            {
                // Assigned through Value once this() has created both wrapped objects.
                Value = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoVerPosOriginPageBased(String value)
                : this()
            {
                // Text input is applied through the base class's Any after the wrapped objects
                // exist.
                Any = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public PropertyAnnotationInfoVerPosOriginPageBased(Object value)
                : this()
            {
                // Object input is applied through Any in the same way.
                Any = value;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="parentAnnotation">親の注釈</param>
            /// <param name="verPosPageBased">変更対象の親の原点ページを基準にした垂直位置</param>
            /// <param name="height">高さ</param>
            public PropertyAnnotationInfoVerPosOriginPageBased(DocuWorksAnnotation parentAnnotation, PropertyAnnotationInfoVerPosPageBased verPosPageBased, PropertyAnnotationInfoSize height) :
                base(2)
            {
                // Logs the constructor inputs when DocuWorks.Debug is on, reading the wrapped
                // properties' current values.
                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("new PropertyAnnotationInfoVerPosOriginPageBased");
                    if (parentAnnotation == null)
                    {
                        DocuWorks.DebugWriteLine("  parentAnnotation:         null");
                    }
                    else
                    {
                        DocuWorks.DebugWriteLine("  parentAnnotation:         [{0}]", parentAnnotation.No);
                    }
                    DocuWorks.DebugWriteLine("  verPosPageBased.Value:    [{0}]", verPosPageBased.Value);
                    DocuWorks.DebugWriteLine("  height.Value:             [{0}]", height.Value);
                    DocuWorks.DebugWriteLine("");
                }

                // Binds this property to the owning annotation, its page-based vertical position
                // and its height. Origin-based conversions can then combine the page-based offset
                // with the height.
                mParentAnnotation = parentAnnotation;
                mVerPosPageBased = verPosPageBased;
                mHeight = height;
            }
        }
    }
}
