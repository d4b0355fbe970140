/*
 * Presents the attributes of a parent DocuWorksDocument as an enumerable of name/Element pairs.
 * Nothing is cached: each access reads or writes through DocuWorksAPI. Every accessor first
 * validates the parent's handle. It then calls the wide-character API entry point when
 * DocuWorks.CheckVersion(7, 0, 0) holds, and the older entry point otherwise. It turns a failing
 * return code into a DocuWorksException. Enumeration, Keys, Values and Clear are built on Count
 * and the 1-based ordinal indexer, while the name indexers and Remove work by name. DATE values
 * become yyyy/MM/dd text when read, and UTC total seconds when written.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace BelvoRo
{
    /// <summary>
    /// ドキュメントのアトリビュート情報を管理するクラス。
    /// DocuWorksDocumentのAttributesプロパティで使用する。
    /// </summary>
    public class DocuWorksDocumentAttribute : DocuWorksBase, IEnumerable<KeyValuePair<string, DocuWorksDocumentAttribute.Element>>
    {
        /// <summary>
        /// The parent whose handle every API call uses. It is null only when the private
        /// constructor is used on its own.
        /// </summary>
        private DocuWorksDocument mParentDocument; //親ドキュメント

        /// <summary>
        /// 引数なしの初期化ルーチン。
        /// </summary>
        private DocuWorksDocumentAttribute()
        {
            mParentDocument = null;
        }

        /// <summary>
        /// 初期化ルーチン。
        /// </summary>
        /// <param name="document">親となるDocuWorksDocument型オブジェクト。</param>
        public DocuWorksDocumentAttribute(DocuWorksDocument document)
            : this()
        {
            mParentDocument = document;
        }

        /// <summary>
        /// ハンドル取得ルーチン。
        /// </summary>
        /// <param name="stackCount">オプション、内部実装確認用、直接指定しない事。</param>
        private void ValidateDocumentHandle(int stackCount = 0)
        {
            // Hands the parent document to the base-class check and passes stackCount on
            // unchanged.
            ValidateDocumentHandle(mParentDocument, stackCount);
        }

        /// <summary>
        /// ドキュメントのハンドルを取得する、内部利用プロパティ。
        /// </summary>
        private DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle
        {
            // With no parent, a newly constructed default handle is returned in place of null.
            // Every member that calls the API validates the handle first.
            get { return mParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE(); }
        }

        /// <summary>
        /// 親ドキュメントを取得プロパティ。
        /// </summary>
        public DocuWorksDocument ParentDocument
        {
            get { return mParentDocument; }
        }

        /// <summary>
        /// ドキュメントのアトリビュート数を取得のみのプロパティ。
        /// </summary>
        public int Count
        {
            get
            {
                // Count is queried from the API on every read, so it follows additions and
                // removals made through this handle. A negative return is the error code.
                ValidateDocumentHandle();
                int returnData = DocuWorksAPI.XDW_GetDocumentAttributeNumber(_DocumentHandle);
                if (returnData < 0) { throw new DocuWorksException(returnData, "ドキュメントアトリビュート数の取得に失敗しました。"); }
                return returnData;
            }
        }

        /// <summary>
        /// アトリビュートデータクリアメソッド
        /// </summary>
        public void Clear()
        {
            // Counts down so that each ordinal read stays within the shrinking count. With Count
            // 3, it reads ordinal 3 and removes that attribute by name, then does the same for 2
            // and 1.
            for (int i = Count; 1 <= i; i--)	// [0] start index is 1
            {
                // The entry is read by ordinal only to learn its name, because Remove accepts a
                // name.
                Remove(this[i].Name);
            }
        }

        /// <summary>
        /// IEnumerable継承GetEnumeratorメソッド
        /// </summary>
        /// <returns>列挙子を返す。</returns>
        public IEnumerator<KeyValuePair<string, Element>> GetEnumerator()
        {
            // The count is taken once before the loop, so attributes added or removed during
            // enumeration do not change the bound. Each step reads ordinal i afresh from the API.
            int countDocuments = Count;
            for (int i = 1; i <= countDocuments; i++)	// [0] start index is 1
            {
                Element element = this[i];
                yield return new KeyValuePair<string, Element>(element.Name, element);
            }
        }

        /// <summary>
        /// IEnumerable継承IEnumerator.GetEnumeratorメソッド
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// キープロパティ
        /// </summary>
        public Dictionary<string, Element>.KeyCollection Keys
        {
            get
            {
                // Builds a new dictionary from a full enumeration on every access. The
                // KeyCollection returned is a snapshot rather than a live view, and if a name
                // repeats, the last Element wins.
                Dictionary<string, Element> data = new Dictionary<string, Element>();
                foreach (var v in this) { data[v.Key] = v.Value; }
                return data.Keys;
            }
        }

        /// <summary>
        /// 値プロパティ
        /// </summary>
        public Dictionary<string, Element>.ValueCollection Values
        {
            get
            {
                // Same snapshot approach as Keys. Each Element is a detached copy, so editing one
                // does not write back.
                Dictionary<string, Element> data = new Dictionary<string, Element>();
                foreach (var v in this) { data[v.Key] = v.Value; }
                return data.Values;
            }
        }

        /// <summary>
        /// キー存在確認メソッド
        /// </summary>
        /// <param name="key">存在確認対象のキー文字列</param>
        /// <returns>キー存在の有無</returns>
        public bool ContainsKey(string key)
        {
            // Existence is tested by trying a read by name. Any exception from the name indexer,
            // whatever its cause, yields false.
            try { _ = this[key]; }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// ドキュメントのアトリビュートを取得する数値添字のインデクサ。
        /// </summary>
        /// <param name="attributeNo">ドキュメントのアトリビュート番号を指定する。1 OriginBaseで指定する。</param>
        /// <returns>指定されたドキュメントのアトリビュートの値を返す。</returns>
        public Element this[int attributeNo]
        {
            get
            {
                ValidateDocumentHandle();
                // name, type and value are filled through ref by the API. type starts as STRING
                // only as a placeholder.
                string name = "";
                DocuWorksAPI.XDW_ATYPE type = DocuWorksAPI.XDW_ATYPE.STRING;
                string value = "";
                // Ordinals are 1-based. An out-of-range number surfaces as a nonzero API return
                // and is thrown below.
                int returnData = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_GetDocumentAttributeByOrderW(_DocumentHandle, attributeNo, ref name, ref type, ref value) : DocuWorksAPI.XDW_GetDocumentAttributeByOrder(_DocumentHandle, attributeNo, ref name, ref type, ref value);
                if (returnData != 0) { throw new DocuWorksException(returnData, string.Format("ドキュメントアトリビュートの取得に失敗しました。指定された値 [{0}]", attributeNo)); }
                int time;
                // A DATE attribute comes back as a numeric string of seconds and is shown as
                // yyyy/MM/dd. If that string does not parse as an int, the raw text is kept.
                if (type == DocuWorksAPI.XDW_ATYPE.DATE && int.TryParse(value, out time)) { value = new DocuWorksAPI.PropertyDateTime(time).Value.ToString("yyyy/MM/dd"); }
                // The returned Element is a copy. Changing its Value has no effect until it is
                // assigned back through the name indexer.
                return new Element(name, value, type);
            }
        }

        /// <summary>
        /// ドキュメントのアトリビュートを取得・設定するインデクサ。
        /// ※DocuWorks6.6以前では SetAttributesFuncFlag = 0 と等価。ドキュメントアトリビュートの追加はDocuWorksで出来ない事へ注意。
        /// </summary>
        /// <param name="attributeName">ドキュメントのアトリビュート名を指定する。</param>
        /// <returns>指定されたドキュメントアトリビュート名の値を返す。</returns>
        public Element this[string attributeName]
        {
            get
            {
                ValidateDocumentHandle();
                // The name is checked before the API call, with the label used in error messages.
                ValidateAttributeName(attributeName, "ドキュメント");
                DocuWorksAPI.XDW_ATYPE type = DocuWorksAPI.XDW_ATYPE.STRING;
                string value = "";
                int returnData = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_GetDocumentAttributeByNameW(_DocumentHandle, attributeName, ref type, ref value) : DocuWorksAPI.XDW_GetDocumentAttributeByName(_DocumentHandle, attributeName, ref type, ref value);
                if (returnData != 0) { throw new DocuWorksException(returnData, "ドキュメントアトリビュートの取得に失敗しました。指定された値 [" + attributeName + "]"); }
                int time;
                // Same DATE formatting as the ordinal indexer, so both indexers return the same
                // text for the same attribute.
                if (type == DocuWorksAPI.XDW_ATYPE.DATE && int.TryParse(value, out time)) { value = new DocuWorksAPI.PropertyDateTime(time).Value.ToString("yyyy/MM/dd"); }
                // The Element is named with the requested name rather than a name reported by the
                // API.
                return new Element(attributeName, value, type);
            }
            set
            {
                ValidateDocumentHandle();
                ValidateAttributeName(attributeName, "ドキュメント");
                Element element = value;
                // The API type is taken from the Element's Type, so a DATE Element triggers the
                // conversion below.
                DocuWorksAPI.XDW_ATYPE type = element.Type.Value;
                // Control codes are removed and line feeds adjusted before any type handling, so
                // the date pattern test sees the cleaned text.
                string sValue = DocuWorksLib.DeletingControlCodesAndAdjustingLineFeedCodes(element.Value);
                if (type == DocuWorksAPI.XDW_ATYPE.DATE)
                {
                    // A value made only of three digit groups separated by slashes or hyphens,
                    // with no time part, gets " 9:0:0" appended. The conversion therefore starts
                    // from 9:00 rather than midnight.
                    if (System.Text.RegularExpressions.Regex.IsMatch(sValue, @"^\d+[/-]\d+[/-]\d+$")) { sValue += " 9:0:0"; }
                    // Converts the text to UTC total seconds. If PropertyDateTime throws, the
                    // exception is swallowed and the cleaned text is sent to the API as it is.
                    try { sValue = new DocuWorksAPI.PropertyDateTime(sValue).UtcTotalSeconds.ToString(); } catch { }
                }
                int returnData = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_SetDocumentAttributeW(_DocumentHandle, attributeName, type, sValue) : DocuWorksAPI.XDW_SetDocumentAttribute(_DocumentHandle, attributeName, type, sValue);
                if (returnData != 0) { throw new DocuWorksException(returnData, "ドキュメントアトリビュートの設定に失敗しました。指定された値 [" + attributeName + "]"); }
            }
        }

        /// <summary>
        /// ドキュメントアトリビュートの取得・設定インデクサ。
        /// </summary>
        /// <param name="attributeName">ドキュメントのアトリビュート名を表す定数を指定する。</param>
        /// <returns>指定されたドキュメント・アトリビュートのデータを返す。</returns>
        public string this[DocuWorksAPI.XDW_PROP attributeName]
        {
            get
            {
                ValidateDocumentHandle();
                string attributeValue = "";
                // These overloads take the property constant and return plain text. No type
                // handling or DATE formatting happens on this path.
                int returnData = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_GetDocumentAttributeByNameW(_DocumentHandle, attributeName, ref attributeValue) : DocuWorksAPI.XDW_GetDocumentAttributeByName(_DocumentHandle, attributeName, ref attributeValue);
                if (returnData != 0) { throw new DocuWorksException(returnData, string.Format("ドキュメントアトリビュートの取得に失敗しました。指定された値 [{0}]", attributeName)); }
                return attributeValue;
            }
            set
            {
                ValidateDocumentHandle();
                // Cleaned the same way as in the name setter. No name validation is needed,
                // because the constant selects the attribute.
                string attributeValue = DocuWorksLib.DeletingControlCodesAndAdjustingLineFeedCodes(value);
                int returnData = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_SetDocumentAttributeW(_DocumentHandle, attributeName, attributeValue) : DocuWorksAPI.XDW_SetDocumentAttribute(_DocumentHandle, attributeName, attributeValue);
                if (returnData != 0) { throw new DocuWorksException(returnData, string.Format("ドキュメントアトリビュートの設定に失敗しました。指定された値 [{0}]", attributeName)); }
            }
        }

        /// <summary>
        /// 指定した文字列の指すドキュメントアトリビュートがサマリー情報に属しているかどうか検査する関数。
        /// </summary>
        /// <param name="propertyName">検査対象の文字列を指定する。</param>
        /// <returns>指定した文字列がドキュメントサマリー情報で使用される文字列なら true を返す。</returns>
        public  bool IsSummaryPropertyName(string propertyName)
        {
            // Only forwards to DocuWorksAPI; no handle is needed.
            return DocuWorksAPI.isDocumentAttributeSummaryPropertyName(propertyName);
        }

        /// <summary>
        /// ドキュメントのアトリビュートを削除するメソッド。
        /// </summary>
        /// <param name="attributeName">ドキュメントのアトリビュート名を指定する。</param>
        public void Remove(string attributeName)
        {
            ValidateDocumentHandle();
            ValidateAttributeName(attributeName, "ドキュメント");
            // Removal is done by writing a null value with STRING type through the same set call
            // the name setter uses. A nonzero return throws with the name.
            int returnData = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_SetDocumentAttributeW(_DocumentHandle, attributeName, DocuWorksAPI.XDW_ATYPE.STRING, null) : DocuWorksAPI.XDW_SetDocumentAttribute(_DocumentHandle, attributeName, DocuWorksAPI.XDW_ATYPE.STRING, null);
            if (returnData != 0) { throw new DocuWorksException(returnData, "ドキュメントアトリビュートの削除に失敗しました。指定された値 [" + attributeName + "]"); }
        }

        /// <summary>
        /// ドキュメントの設定されているアトリビュートを消去するメソッド。
        /// </summary>
        /// <param name="attributeName">ドキュメントのアトリビュートを表す定数を指定する。</param>
        public void Remove(DocuWorksAPI.XDW_PROP attributeName)
        {
            ValidateDocumentHandle();
            // Same null-value removal, through the property-constant overload.
            int returnData = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_SetDocumentAttributeW(_DocumentHandle, attributeName, null) : DocuWorksAPI.XDW_SetDocumentAttribute(_DocumentHandle, attributeName, null);
            if (returnData != 0) { throw new DocuWorksException(returnData, string.Format("ドキュメントアトリビュートの削除に失敗しました。指定された値 [{0}]", attributeName)); }
        }

        /// <summary>
        /// ドキュメントのアトリビュート情報管理クラス。
        /// ＤｏｃｕＷｏｒｋｓのドキュメントアトリビュートと等価。
        /// </summary>
        public class Element
        {
            /// <summary>
            /// ドキュメントのアトリビュート名
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// ドキュメントのアトリビュート値
            /// </summary>
            public string Value { get; set; }

            /// <summary>
            /// ドキュメントのアトリビュート型情報
            /// </summary>
            public DocuWorksAPI.PropertyAttributeType Type { get; }

            /// <summary>
            /// デフォルトコンストラクタ。
            /// </summary>
            public Element()
            {
                // A default Element is an unnamed, empty STRING attribute.
                Name = "";
                Value = "";
                Type = new DocuWorksAPI.PropertyAttributeType(DocuWorksAPI.XDW_ATYPE.STRING);
            }

            /// <summary>
            /// 全て設定済みのコンストラクタ。
            /// </summary>
            /// <param name="attributeName">アトリビュート名</param>
            /// <param name="attributeValue">アトリビュート値</param>
            /// <param name="attributeType">アトリビュート型情報</param>
            public Element(string attributeName, string attributeValue, object attributeType)
                : this(attributeValue, attributeType)
            {
                // Value and type are set by the two-argument constructor first; only the name is
                // added here.
                Name = attributeName;
            }

            /// <summary>
            /// 名前付きでないアトリビュートを作成するコンストラクタ。
            /// </summary>
            /// <param name="attributeValue">アトリビュート値</param>
            /// <param name="attributeType">アトリビュート型情報</param>
            public Element(string attributeValue, object attributeType)
            {
                Name = "";
                Value = attributeValue;
                // attributeType is accepted as object and handed straight to
                // PropertyAttributeType, which decides how to read it.
                Type = new DocuWorksAPI.PropertyAttributeType(attributeType);
            }

            /// <summary>
            /// 名前なしでオブジェクトからアトリビュートを作成するコンストラクタ。
            /// </summary>
            /// <param name="attributeValue">アトリビュート値</param>
            public Element(object attributeValue)
                : this()
            {
                // Chooses value text and type from the runtime type of the argument. A string
                // stays STRING. Decimal, double and float are floored and stored as INT, so 2.7
                // gives "2" and -2.3 gives "-3". An int becomes INT, and a DateTime becomes DATE
                // text in yyyy/MM/dd HH:mm:ss form. Another Element is copied, name included. Null
                // gives an empty STRING, and anything else uses ToString as STRING. Type has no
                // setter, so its Value is changed on the instance created by this().
                if (attributeValue is string @string) { Value = @string; Type.Value = DocuWorksAPI.XDW_ATYPE.STRING; }
                else if (attributeValue is decimal dec) { Value = Math.Floor(dec).ToString(); Type.Value = DocuWorksAPI.XDW_ATYPE.INT; }
                else if (attributeValue is double dbl) { Value = Math.Floor(dbl).ToString(); Type.Value = DocuWorksAPI.XDW_ATYPE.INT; }
                else if (attributeValue is float flt) { Value = Math.Floor(flt).ToString(); Type.Value = DocuWorksAPI.XDW_ATYPE.INT; }
                else if (attributeValue is int i32) { Value = i32.ToString(); Type.Value = DocuWorksAPI.XDW_ATYPE.INT; }
                else if (attributeValue is DateTime datetime) { Value = datetime.ToString("yyyy/MM/dd HH:mm:ss"); Type.Value = DocuWorksAPI.XDW_ATYPE.DATE; }
                else if (attributeValue is Element element) { Name = element.Name; Value = element.Value; Type.Value = element.Type.Value; }
                else if (attributeValue == null) { Value = ""; Type.Value = DocuWorksAPI.XDW_ATYPE.STRING; }
                else { Value = attributeValue.ToString(); Type.Value = DocuWorksAPI.XDW_ATYPE.STRING; }
            }
        }
    }
}
