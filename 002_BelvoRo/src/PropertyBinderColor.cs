/*
 * Holds a binder color together with the document type it belongs to, and reports the stored color
 * only when that type is BINDER, otherwise NAVY. Constructors that take a string or object set the
 * document type first and then pass the value to Any; the others assign both fields directly.
 */
namespace BelvoRo
{
    /// <summary>
    /// DocuWorksAPI関係の機能を格納するクラス
    /// </summary>
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// バインダ色プロパティのクラス
        /// </summary>
        public partial class PropertyBinderColor
        {
            /// <summary>
            /// Read by the Value getter to decide whether the stored color is exposed; every
            /// constructor without a type parameter sets it to DOCUMENT.
            /// </summary>
            private XDW_DT mDocType;
            private XDW_BINDER_COLOR mValue;
            /// <summary/>
            public PropertyBinderColor(XDW_DT docType = XDW_DT.DOCUMENT)
            {
                mDocType = docType;
                mValue = XDW_BINDER_COLOR.NAVY;
            }
            /// <summary/>
            public PropertyBinderColor(XDW_BINDER_COLOR value)
            {
                mDocType = XDW_DT.DOCUMENT;
                mValue = value;
            }
            /// <summary/>
            public PropertyBinderColor(XDW_DT docType, XDW_BINDER_COLOR value)
            {
                mDocType = docType;
                mValue = value;
            }
            /// <summary/>
            public PropertyBinderColor(string value)
            {
                mDocType = XDW_DT.DOCUMENT;
                Any = value;
            }
            /// <summary/>
            public PropertyBinderColor(XDW_DT docType, string value)
            {
                mDocType = docType;
                Any = value;
            }
            /// <summary/>
            public PropertyBinderColor(object value)
            {
                mDocType = XDW_DT.DOCUMENT;
                Any = value;
            }
            /// <summary/>
            public PropertyBinderColor(XDW_DT docType, object value)
            {
                mDocType = docType;
                Any = value;
            }
            /// <summary>
            /// ドキュメントタイプ
            /// </summary>
            public XDW_DT DocType
            {
                get { return mDocType; }
                set { mDocType = value; }
            }
            /// <summary>
            /// 実際の値
            /// </summary>
            public XDW_BINDER_COLOR Value
            {
                get
                {
                    // For any type other than BINDER the stored color is hidden, not cleared: a
                    // color given with the default DOCUMENT type reads as NAVY until DocType is
                    // set to BINDER, after which the stored color comes back.
                    if (mDocType != XDW_DT.BINDER)
                    {
                        return XDW_BINDER_COLOR.NAVY;
                    }
                    return mValue;
                }
                set { mValue = value; }
            }
        }
    }
}
