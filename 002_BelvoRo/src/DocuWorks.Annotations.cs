using ScrollPosition = BelvoRo.DocuWorksPage.ScrollPosition;
using ABS_HORI_POS_TYPE = BelvoRo.DocuWorksAnnotation.ABS_HORI_POS_TYPE;
using ABS_HORI_SIZE_TYPE = BelvoRo.DocuWorksAnnotation.ABS_HORI_SIZE_TYPE;
using ABS_VER_POS_TYPE = BelvoRo.DocuWorksAnnotation.ABS_VER_POS_TYPE;
using ABS_VER_SIZE_TYPE = BelvoRo.DocuWorksAnnotation.ABS_VER_SIZE_TYPE;
using ANNOTATION_DISPOP_TYPE = BelvoRo.DocuWorksAnnotation.ANNOTATION_DISPOP_TYPE;
using ANNOTATION_GROUP_TYPE = BelvoRo.DocuWorksAnnotation.ANNOTATION_GROUP_TYPE;
using ANNOTATION_ICON_TYPE = BelvoRo.DocuWorksAnnotation.ANNOTATION_ICON_TYPE;
using ANNOTATION_ICON_TYPE_V2 = BelvoRo.DocuWorksAnnotation.ANNOTATION_ICON_TYPE_V2;
using ANNOTATION_SAVE_TYPE = BelvoRo.DocuWorksAnnotation.ANNOTATION_SAVE_TYPE;
using ANNO_TYPE = BelvoRo.DocuWorksAnnotation.ANNO_TYPE;
using DEFAULT_SIZE_FORM_TYPE = BelvoRo.DocuWorksAnnotation.DEFAULT_SIZE_FORM_TYPE;
using LINE_END_POINT_TYPE = BelvoRo.DocuWorksAnnotation.LINE_END_POINT_TYPE;
using LINE_TYPE = BelvoRo.DocuWorksAnnotation.LINE_TYPE;
using ORIGIN_TYPE = BelvoRo.DocuWorksAnnotation.ORIGIN_TYPE;
using REASON_TYPE = BelvoRo.DocuWorksAnnotation.REASON_TYPE;
using REF_POINT_TYPE = BelvoRo.DocuWorksAnnotation.REF_POINT_TYPE;
using REF_POINT_TYPE_V2 = BelvoRo.DocuWorksAnnotation.REF_POINT_TYPE_V2;
using RELATIVE_HORI_POS_TYPE = BelvoRo.DocuWorksAnnotation.RELATIVE_HORI_POS_TYPE;
using RELATIVE_HORI_SIZE_TYPE = BelvoRo.DocuWorksAnnotation.RELATIVE_HORI_SIZE_TYPE;
using RELATIVE_VER_POS_TYPE = BelvoRo.DocuWorksAnnotation.RELATIVE_VER_POS_TYPE;
using RELATIVE_VER_SIZE_TYPE = BelvoRo.DocuWorksAnnotation.RELATIVE_VER_SIZE_TYPE;
using STAMP_MODE_TYPE = BelvoRo.DocuWorksAnnotation.STAMP_MODE_TYPE;
using STAMP_MODE_TYPE_V2 = BelvoRo.DocuWorksAnnotation.STAMP_MODE_TYPE_V2;
using LINE_EDGE_TYPE = BelvoRo.DocuWorksAnnotation.LINE_EDGE_TYPE;
using STAMP_SIZE_TYPE = BelvoRo.DocuWorksAnnotation.STAMP_SIZE_TYPE;
using BELVORO_GETONLY_VERPOS_PAGEBOUND_ANNOSIZE = BelvoRo.DocuWorksAnnotation.BELVORO_GETONLY_VERPOS_PAGEBOUND_ANNOSIZE;
using BELVORO_GETONLY_VERPOS_PAGEBOUND_ABS = BelvoRo.DocuWorksAnnotation.BELVORO_GETONLY_VERPOS_PAGEBOUND_ABS;
using BELVORO_GETONLY_HORIPOS_PAGEBOUND_ANNOSIZE = BelvoRo.DocuWorksAnnotation.BELVORO_GETONLY_HORIPOS_PAGEBOUND_ANNOSIZE;
using BELVORO_GETONLY_HORIPOS_PAGEBOUND_ABS = BelvoRo.DocuWorksAnnotation.BELVORO_GETONLY_HORIPOS_PAGEBOUND_ABS;
using DST_COLOR_TYPE = BelvoRo.DocuWorksAnnotation.DST_COLOR_TYPE;
using FLAG_TYPE = BelvoRo.DocuWorksAnnotation.FLAG_TYPE;
using IMAGE_APPLY_RANGE_TYPE = BelvoRo.DocuWorksAnnotation.IMAGE_APPLY_RANGE_TYPE;
using LEADER_TYPE = BelvoRo.DocuWorksAnnotation.LEADER_TYPE;
using RECT_BACK_STYLE_TYPE = BelvoRo.DocuWorksAnnotation.RECT_BACK_STYLE_TYPE;
using FONT_CODESET_TYPE = BelvoRo.DocuWorksFonts.CODESET_TYPE;
using FONT_PITCH_TYPE = BelvoRo.DocuWorksFonts.PITCH_TYPE;
using ATTRIBUTE_TYPE = BelvoRo.DocuWorksPageAttributes.ATTRIBUTE_TYPE;
using ABS_HORI_POS_TYPE_V2 = BelvoRo.DocuWorksAnnotation.ABS_HORI_POS_TYPE_V2;
using REL_HORI_POS_TYPE_V2 = BelvoRo.DocuWorksAnnotation.REL_HORI_POS_TYPE_V2;
using ABS_VER_POS_TYPE_V2 = BelvoRo.DocuWorksAnnotation.ABS_VER_POS_TYPE_V2;
using REL_VER_POS_TYPE_V2 = BelvoRo.DocuWorksAnnotation.REL_VER_POS_TYPE_V2;
using ABS_HORI_POS_TYPE_V3 = BelvoRo.DocuWorksAnnotation.ABS_HORI_POS_TYPE_V3;
using ABS_VER_POS_TYPE_V3 = BelvoRo.DocuWorksAnnotation.ABS_VER_POS_TYPE_V3;
using URI_MODE_TYPE = BelvoRo.DocuWorksAnnotation.URI_MODE_TYPE;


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
            /// Converts the stored page-based vertical position into one measured from this
            /// annotation's own origin, using the origin the parent uses as reference. With no
            /// parent annotation the stored value passes through unchanged in both directions.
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
                        // Page height is read on every get and set, so the result changes if the
                        // page is resized, even when the stored position stays the same.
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
                        // Only three origin pairings convert. A top parent origin with a top own
                        // origin, and any origin that is neither top nor bottom, fall through to
                        // the raw stored value.
                        if(mParentAnnotation.ParentOrigin == ORIGIN_TYPE.ORIGIN_TOP_LEFT
                        || mParentAnnotation.ParentOrigin == ORIGIN_TYPE.ORIGIN_TOP_RIGHT )
                        {                               
                            //親から見た時にページ上端が参照原点
                            if(mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_BOTTOM_LEFT
                            || mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_BOTTOM_RIGHT)
                            {
                                //親の原点から見て同方向 下端
                                if(DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("  value [{0}] = mVerPosPageBased.Value [{1}] + mHeight.Value [{2}]", mVerPosPageBased.Value + mHeight.Value, mVerPosPageBased.Value, mHeight.Value);
                                    DocuWorks.DebugWriteLine("");
                                }
                                // The parent measures from the top and this annotation from the
                                // bottom, so the annotation's height is added. For example, stored
                                // 1000 with height 300 gives 1300.
                                return  mVerPosPageBased.Value + mHeight.Value;
                            }
                        }    
                        else
                        if(mParentAnnotation.ParentOrigin == ORIGIN_TYPE.ORIGIN_BOTTOM_LEFT
                        || mParentAnnotation.ParentOrigin == ORIGIN_TYPE.ORIGIN_BOTTOM_RIGHT)
                        {
                            //親から見た時にページ下端が参照原点
                            if(mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_TOP_LEFT
                            || mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_TOP_RIGHT)
                            {
                                //親の原点から見て同方向 上端
                                if(DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("  value [{0}] = pageHeight [{1}] - mVerPosPageBased.Value [{2}]", pageHeight - mVerPosPageBased.Value, pageHeight, mVerPosPageBased.Value);
                                    DocuWorks.DebugWriteLine("");
                                }
                                // The top edge is measured from the bottom of the page. For
                                // example, a page height of 29700 with stored 1000 gives 28700.
                                return  pageHeight - mVerPosPageBased.Value;
                            }
                            else
                            if(mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_BOTTOM_LEFT
                            || mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_BOTTOM_RIGHT)
                            {
                                //親の原点から見て反対方向 下端
                                if(DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("  value [{0}] = pageHeight [{1}] - mVerPosPageBased.Value [{2}] - mHeight.Value [{3}]", pageHeight - mVerPosPageBased.Value - mHeight.Value, pageHeight, mVerPosPageBased.Value, mHeight.Value);
                                    DocuWorks.DebugWriteLine("");
                                }
                                // Measuring from the bottom to the far edge removes both the
                                // offset and the height. For example, 29700 - 1000 - 300 gives
                                // 28400.
                                return  pageHeight - mVerPosPageBased.Value - mHeight.Value;
                            }                        
                        }
                        // 見つからない
                        if(DocuWorks.Debug)
                        {
                            DocuWorks.DebugWriteLine("  value [{0}] = mVerPos.Value [{0}]", mVerPosPageBased.Value);
                            DocuWorks.DebugWriteLine("");
                        }
                        return mVerPosPageBased.Value;
                    }
                }
                // Each branch here inverts the matching branch of the getter, so a value that is
                // set reads back unchanged. If one side changes, the other must change with it.
                set
                {
                    // 値が変わらない時は何もしない
                    if(Value == value)
                    {
                        // Comparing against the converted getter, not the raw field, means an
                        // unchanged value never writes to the store.
                        return;
                    }
                    else
                    {
                        // 親の注釈を参照している場合は、親のページから高さを取得したいので値取得チェックをしない
                        if(mParentAnnotation == null)
                        {
                            mVerPosPageBased.Value = value;
                        }
                        else
                        {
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

                            if(mParentAnnotation.ParentOrigin == ORIGIN_TYPE.ORIGIN_TOP_LEFT
                            || mParentAnnotation.ParentOrigin == ORIGIN_TYPE.ORIGIN_TOP_RIGHT)
                            {
                                //親から見た時にページ上端が参照原点
                                if(mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_BOTTOM_LEFT
                                || mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_BOTTOM_RIGHT)
                                {
                                    //親の原点から見て同方向 下端
                                    mVerPosPageBased.Value = value - mHeight.Value;
                                    if(DocuWorks.Debug)
                                    {
                                        DocuWorks.DebugWriteLine("  mVerPosPageBased.Value [{0}] = value [{1}] - mHeight.Value [{2}]", mVerPosPageBased.Value, value, mHeight.Value);
                                        DocuWorks.DebugWriteLine("");
                                    }
                                    // The inverse of the getter's sum. For example, setting 1300
                                    // with height 300 stores 1000.
                                    return;
                                }
                            }    
                            else
                            if(mParentAnnotation.ParentOrigin == ORIGIN_TYPE.ORIGIN_BOTTOM_LEFT
                            || mParentAnnotation.ParentOrigin == ORIGIN_TYPE.ORIGIN_BOTTOM_RIGHT)
                            {
                                //親から見た時にページ下端が参照原点
                                if(mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_TOP_LEFT
                                || mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_TOP_RIGHT)
                                {
                                    //親の原点から見て同方向 上端
                                    mVerPosPageBased.Value = pageHeight - value;
                                    if(DocuWorks.Debug)
                                    {
                                        DocuWorks.DebugWriteLine("  mVerPosPageBased.Value [{0}] = pageHeight [{1}] - value [{2}]", mVerPosPageBased.Value, pageHeight, value);
                                        DocuWorks.DebugWriteLine("");
                                    }
                                    // Subtracting from the page height is its own inverse. For
                                    // example, setting 28700 on a page of height 29700 stores
                                    // 1000.
                                    return;
                                }
                                else
                                if(mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_BOTTOM_LEFT
                                || mParentAnnotation.Origin == ORIGIN_TYPE.ORIGIN_BOTTOM_RIGHT)
                                {
                                    //親の原点から見て反対方向 下端
                                    mVerPosPageBased.Value = pageHeight - value - mHeight.Value;
                                    if(DocuWorks.Debug)
                                    {
                                        DocuWorks.DebugWriteLine("  mVerPosPageBased.Value [{0}] = pageHeight [{1}] - value [{2}] - mHeight.Value [{3}]", mVerPosPageBased.Value, pageHeight, value, mHeight.Value);
                                        DocuWorks.DebugWriteLine("");
                                    }
                                    // For example, setting 28400 on a page of height 29700 with
                                    // height 300 stores 1000.
                                    return;
                                }
                            }
                            // Pairings that have no conversion store the value as given, matching
                            // the getter's fallback.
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
                    // The text is the integer value divided by mUnit, so it can show a fraction.
                    // It is formatted with the current culture, so the decimal separator depends
                    // on the thread culture.
                    return ((decimal)this.Value / (decimal)mUnit).ToString();
                }
                set
                {
                    // Empty or whitespace input is ignored and leaves the position unchanged
                    // rather than throwing.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    if (decimal.TryParse(value, out decimal num))
                    {
                        // The cast to int truncates toward zero, so digits finer than one unit are
                        // dropped. For example, "1.2345" with mUnit 100 stores 123. A value too
                        // large for int throws OverflowException.
                        this.Value = (int)(num * (decimal)mUnit);
                        return;
                    }
                    // Only text that does not parse as a decimal in the current culture reaches
                    // this point.
                    ThrowExceptionMustUseNumeric(value);
                }
            }
            public override string Ja
            {
                get
                {
                    // The Japanese accessor uses the same formatting and parsing as En, so both
                    // give the same text.
                    return ((decimal)this.Value / (decimal)mUnit).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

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
