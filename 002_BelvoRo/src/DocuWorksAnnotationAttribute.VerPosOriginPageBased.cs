/*
 * Converts an annotation's stored vertical position, kept in mVerPosPageBased, into a position
 * measured from the annotation's own Origin, using the page height and the annotation's height,
 * and converts written values back the same way. Both the getter and the setter pick a formula
 * from the pair (ParentOrigin, Origin). Each setter formula is the exact inverse of its getter
 * formula, so a value written and then read returns the same number as long as the page height and
 * annotation height stay the same. With no parent annotation, the stored value passes through
 * untouched. En and Ja expose the same value as a decimal string scaled by mUnit, and their
 * setters route through Value, so string writes get the same conversion.
 */
using ORIGIN_TYPE = BelvoRo.DocuWorksAnnotation.ORIGIN_TYPE;


namespace BelvoRo
{
    #region 注釈用アトリビュートクラス
    /// <summary>
    /// 注釈用アトリビュートクラス
    /// </summary>
    public partial class DocuWorksAnnotationAttribute : DocuWorksBase
    {
        #region PropertyAnnotationInfo 拡張クラス

        public partial class PropertyAnnotationInfoVerPosOriginPageBased : PropertyAnnotationInfoInt
        {
            /// <summary>
            /// Four cases apply. A top-edge ParentOrigin with a bottom-edge Origin adds mHeight. A
            /// bottom-edge ParentOrigin flips the value against pageHeight, and also subtracts
            /// mHeight when Origin is on the bottom edge. Every other pairing, including top with
            /// top, returns the stored value.
            /// </summary>
            public override int Value
            {
                get
                {
                    // 親の注釈を参照している場合は、親のページから高さを取得したいので値取得チェックをしない
                    if(mParentAnnotation == null)
                    {
                        return mVerPosPageBased.Value;
                    }
                    else
                    {
                        // The page height is read on every access, so after the page is resized
                        // the same stored value converts to a different result.
                        int pageHeight = mParentAnnotation.ParentAnnotations.ParentPage.Info.Height.Value;

                        if(DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("PropertyAnnotationInfoVerPosOriginPageBased.Value:get");
                            DocuWorks.DebugWriteLine("  ParentOrigin:              [{0}]", mParentAnnotation.ParentOrigin);
                            DocuWorks.DebugWriteLine("  Origin:                    [{0}]", mParentAnnotation.Origin);
                            DocuWorks.DebugWriteLine("  pageHeight:                [{0}]", pageHeight);
                            DocuWorks.DebugWriteLine("  mVerPosPageBased.Value:    [{0}]", mVerPosPageBased.Value);
                            DocuWorks.DebugWriteLine("  mHeight.Value:             [{0}]", mHeight.Value);
                            DocuWorks.DebugWriteLine("");
                        }
                        // Under a top-edge ParentOrigin, a top-edge Origin matches nothing inside
                        // this block and drops through to the plain return below.
                        if(mParentAnnotation.ParentOrigin == ORIGIN_TYPE.LeftTop
                        || mParentAnnotation.ParentOrigin == ORIGIN_TYPE.RightTop )
                        {                               
                            //親から見た時にページ上端が参照原点
                            if(mParentAnnotation.Origin == ORIGIN_TYPE.LeftBottom
                            || mParentAnnotation.Origin == ORIGIN_TYPE.RightBottom)
                            {
                                //親の原点から見て同方向 下端
                                if(DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("  value [{0}] = mVerPosPageBased.Value [{1}] + mHeight.Value [{2}]", mVerPosPageBased.Value + mHeight.Value, mVerPosPageBased.Value, mHeight.Value);
                                    DocuWorks.DebugWriteLine("");
                                }
                                // Example: a stored 1000 with height 500 reads as 1500, the bottom
                                // edge measured from the same top reference.
                                return  mVerPosPageBased.Value + mHeight.Value;
                            }
                        }    
                        else
                        if(mParentAnnotation.ParentOrigin == ORIGIN_TYPE.LeftBottom
                        || mParentAnnotation.ParentOrigin == ORIGIN_TYPE.RightBottom)
                        {
                            //親から見た時にページ下端が参照原点
                            if(mParentAnnotation.Origin == ORIGIN_TYPE.LeftTop
                            || mParentAnnotation.Origin == ORIGIN_TYPE.RightTop)
                            {
                                //親の原点から見て同方向 上端
                                if(DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("  value [{0}] = pageHeight [{1}] - mVerPosPageBased.Value [{2}]", pageHeight - mVerPosPageBased.Value, pageHeight, mVerPosPageBased.Value);
                                    DocuWorks.DebugWriteLine("");
                                }
                                // Example: page height 29700 and stored 1000 read as 28700, the
                                // distance flipped to the opposite edge of the page.
                                return  pageHeight - mVerPosPageBased.Value;
                            }
                            else
                            if(mParentAnnotation.Origin == ORIGIN_TYPE.LeftBottom
                            || mParentAnnotation.Origin == ORIGIN_TYPE.RightBottom)
                            {
                                //親の原点から見て反対方向 下端
                                if(DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("  value [{0}] = pageHeight [{1}] - mVerPosPageBased.Value [{2}] - mHeight.Value [{3}]", pageHeight - mVerPosPageBased.Value - mHeight.Value, pageHeight, mVerPosPageBased.Value, mHeight.Value);
                                    DocuWorks.DebugWriteLine("");
                                }
                                // Example: page height 29700, stored 1000 and height 500 read as
                                // 29700 - 1000 - 500 = 28200.
                                return  pageHeight - mVerPosPageBased.Value - mHeight.Value;
                            }                        
                        }
                        // 見つからない
                        if(DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("  value [{0}] = mVerPos.Value [{0}]", mVerPosPageBased.Value);
                            DocuWorks.DebugWriteLine("");
                        }
                        // Reached for a top-edge ParentOrigin with a top-edge Origin, and for any
                        // ParentOrigin value outside the four corner names.
                        return mVerPosPageBased.Value;
                    }
                }
                // The early exit compares against the converted getter result, not the stored
                // value, so writing back the value just read does nothing even when the stored and
                // shown numbers differ.
                set
                {
                    // 値が変わらない時は何もしない
                    if(Value == value)
                    {
                        return;
                    }
                    else
                    {
                        // 親の注釈を参照している場合は、親のページから高さを取得したいので値取得チェックをしない
                        if(mParentAnnotation == null)
                        {
                            // Without a parent annotation there is no page height to convert
                            // against, so the value is stored as given.
                            mVerPosPageBased.Value = value;
                        }
                        else
                        {
                            // This is the same page height the getter uses; if it changes between
                            // a write and a read, the value read back shifts with it.
                            int pageHeight = mParentAnnotation.ParentAnnotations.ParentPage.Info.Height.Value;
                            
                            if(DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("PropertyAnnotationInfoVerPosOriginPageBased.Value:set");
                                DocuWorks.DebugWriteLine("  ParentOrigin:              [{0}]", mParentAnnotation.ParentOrigin);
                                DocuWorks.DebugWriteLine("  Origin:                    [{0}]", mParentAnnotation.Origin);
                                DocuWorks.DebugWriteLine("  pageHeight:                [{0}]", pageHeight);
                                DocuWorks.DebugWriteLine("  mVerPosPageBased.Value:    [{0}]", mVerPosPageBased.Value);
                                DocuWorks.DebugWriteLine("  mHeight.Value:             [{0}]", mHeight.Value);
                                DocuWorks.DebugWriteLine("  value:                     [{0}]", value);
                                DocuWorks.DebugWriteLine("");
                            }

                            if(mParentAnnotation.ParentOrigin == ORIGIN_TYPE.LeftTop
                            || mParentAnnotation.ParentOrigin == ORIGIN_TYPE.RightTop)
                            {
                                //親から見た時にページ上端が参照原点
                                if(mParentAnnotation.Origin == ORIGIN_TYPE.LeftBottom
                                || mParentAnnotation.Origin == ORIGIN_TYPE.RightBottom)
                                {
                                    //親の原点から見て同方向 下端
                                    mVerPosPageBased.Value = value - mHeight.Value;
                                    // Trace: writing 1500 with height 500 stored 1000 above, which
                                    // the getter turns back into 1500.
                                    if(DocuWorks.Debug)
                                    {
                                        DocuWorks.DebugWriteLine("  mVerPosPageBased.Value [{0}] = value [{1}] - mHeight.Value [{2}]", mVerPosPageBased.Value, value, mHeight.Value);
                                        DocuWorks.DebugWriteLine("");
                                    }
                                    return;
                                }
                            }    
                            else
                            if(mParentAnnotation.ParentOrigin == ORIGIN_TYPE.LeftBottom
                            || mParentAnnotation.ParentOrigin == ORIGIN_TYPE.RightBottom)
                            {
                                //親から見た時にページ下端が参照原点
                                if(mParentAnnotation.Origin == ORIGIN_TYPE.LeftTop
                                || mParentAnnotation.Origin == ORIGIN_TYPE.RightTop)
                                {
                                    //親の原点から見て同方向 上端
                                    mVerPosPageBased.Value = pageHeight - value;
                                    // pageHeight - value is its own inverse: writing 28700 on a
                                    // 29700 page stores 1000, which reads back as 28700.
                                    if(DocuWorks.Debug)
                                    {
                                        DocuWorks.DebugWriteLine("  mVerPosPageBased.Value [{0}] = pageHeight [{1}] - value [{2}]", mVerPosPageBased.Value, pageHeight, value);
                                        DocuWorks.DebugWriteLine("");
                                    }
                                    return;
                                }
                                else
                                if(mParentAnnotation.Origin == ORIGIN_TYPE.LeftBottom
                                || mParentAnnotation.Origin == ORIGIN_TYPE.RightBottom)
                                {
                                    //親の原点から見て反対方向 下端
                                    mVerPosPageBased.Value = pageHeight - value - mHeight.Value;
                                    // Trace: writing 28200 with page height 29700 and height 500
                                    // stored 1000, matching the getter example.
                                    if(DocuWorks.Debug)
                                    {
                                        DocuWorks.DebugWriteLine("  mVerPosPageBased.Value [{0}] = pageHeight [{1}] - value [{2}] - mHeight.Value [{3}]", mVerPosPageBased.Value, pageHeight, value, mHeight.Value);
                                        DocuWorks.DebugWriteLine("");
                                    }
                                    return;
                                }
                            }
                            // Fallback pairings store the value unchanged, matching the getter's
                            // plain return.
                            mVerPosPageBased.Value = value;
                            if(DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("  mVerPosPageBased.Value [{0}] = value [{1}]", mVerPosPageBased.Value, value);
                                DocuWorks.DebugWriteLine("");
                            }
                        }
                    }
                }
            }

            public override string En
            {
                get
                {
                    // Value is divided by mUnit in decimal, so Value 1250 with mUnit 100 gives
                    // "12.5"; a zero mUnit throws DivideByZeroException.
                    return ((decimal)this.Value / (decimal)mUnit).ToString();
                }
                set
                {
                    // A blank string is ignored and leaves the position unchanged, rather than
                    // counting as zero.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    // Parsing follows the current culture's number format. The int cast truncates
                    // toward zero, so "12.345" with mUnit 100 becomes 1234, and a product outside
                    // the int range throws OverflowException.
                    if (decimal.TryParse(value, out decimal num))
                    {
                        // Writing through Value applies the origin conversion and the
                        // unchanged-value check.
                        this.Value = (int)(num * (decimal)mUnit);
                        return;
                    }
                    // Any non-blank text that does not parse as a decimal goes to
                    // ThrowExceptionMustUseNumeric.
                    ThrowExceptionMustUseNumeric(value);
                }
            }
            public override string Ja
            {
                get
                {
                    // Identical to the En getter: the same scaled decimal string.
                    return ((decimal)this.Value / (decimal)mUnit).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    // Same parsing and truncation as En, so both setters store the same integer
                    // for the same text.
                    if (decimal.TryParse(value, out decimal num))
                    {
                        this.Value = (int)(num * (decimal)mUnit);
                        return;
                    }
                    ThrowExceptionMustUseNumeric(value);
                }
            }
        }
        #endregion
    }
    #endregion

}
