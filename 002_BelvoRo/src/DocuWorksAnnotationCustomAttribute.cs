/*
 * Exposes the custom attributes of one annotation as a name-keyed, enumerable collection that
 * reads and writes straight through DocuWorks API calls with no local cache, so every read of
 * Count, an indexer, Keys or Values queries the annotation again. Each access first validates the
 * owning document, found by walking annotation, annotation list, page, page list and document, and
 * then calls the API with the annotation handle. Element carries a name, a text value and an
 * attribute type. Values travel as strings, with dates converted between display text and a stored
 * integer, and an attribute is removed by setting it with a null value.
 */
using System.Collections;
using System.Collections.Generic;

namespace BelvoRo
{
    using static DocuWorksAPI;

    public class DocuWorksAnnotationCustomAttribute : DocuWorksBase, IEnumerable<KeyValuePair<string, DocuWorksAnnotationCustomAttribute.Element>>
    {
        /// <summary>
        /// Plain holder for one attribute; Type cannot be replaced, but its Value can be changed,
        /// which is how the object constructor sets the type.
        /// </summary>
        public class Element
        {
            public string Name { set; get; }
            public string Value { set; get; }
            public PropertyAttributeType Type { get; }
            public Element()
            {
                Name = "";
                Value = "";
                Type = new PropertyAttributeType(XDW_ATYPE.STRING);
            }
            /// <summary>
            /// Chains to the two-argument constructor, which sets Name to "" before it is
            /// overwritten here.
            /// </summary>
            public Element(string attributeName, string attributeValue, object attributeType)
                : this(attributeValue, attributeType)
            {
                Name = attributeName;
            }
            public Element(string attributeValue, object attributeType)
            {
                Name = "";
                Value = attributeValue;
                Type = new PropertyAttributeType(attributeType);
            }
            /// <summary>
            /// Maps a CLR value to text plus type, tested in this order. Fractional numbers are
            /// floored and stored as INT, so 3.7m gives "3" and -2.5 gives "-3".
            /// </summary>
            public Element(object attributeValue)
                : this()
            {
                if (attributeValue is string)
                {
                    Value = attributeValue as string;
                    Type.Value = XDW_ATYPE.STRING;
                    return;
                }
                if (attributeValue is decimal)
                {
                    decimal temp = (decimal)attributeValue;
                    decimal floor = System.Math.Floor(temp);
                    Value = floor.ToString();
                    Type.Value = XDW_ATYPE.INT;
                    return;
                }
                if (attributeValue is double)
                {
                    double temp = (double)attributeValue;
                    double floor = System.Math.Floor(temp);
                    Value = floor.ToString();
                    Type.Value = XDW_ATYPE.INT;
                    return;
                }
                // The float is widened to double before flooring.
                if (attributeValue is float)
                {
                    float temp = (float)attributeValue;
                    double floor = System.Math.Floor(temp);
                    Value = floor.ToString();
                    Type.Value = XDW_ATYPE.INT;
                    return;
                }
                if (attributeValue is int)
                {
                    int temp = (int)attributeValue;
                    Value = temp.ToString();
                    Type.Value = XDW_ATYPE.INT;
                    return;
                }
                // Produces the same text shape that the name setter turns back into seconds.
                if (attributeValue is System.DateTime)
                {
                    System.DateTime temp = (System.DateTime)attributeValue;
                    Value = temp.ToString("yyyy/MM/dd HH:mm:ss");
                    Type.Value = XDW_ATYPE.DATE;
                    return;
                }
                // Copies the fields, so the new Element shares no PropertyAttributeType with the
                // source.
                if (attributeValue is Element)
                {
                    Element temp = attributeValue as Element;
                    Name = temp.Name;
                    Value = temp.Value;
                    Type.Value = temp.Type.Value;
                    return;
                }
                // This test comes after the type tests because `is` is false for null. A null
                // value becomes an empty STRING.
                if (attributeValue == null)
                {
                    Value = "";
                    Type.Value = XDW_ATYPE.STRING;
                    return;
                }
                // Any other type falls back to ToString as STRING, so a long 5 gives "5" typed
                // STRING, not INT.
                Value = attributeValue.ToString();
                Type.Value = XDW_ATYPE.STRING;
            }
        }
        /// <summary>
        /// Owner whose handle and ancestor chain feed every API call; when it is null, both handles
        /// fall back to default-constructed values.
        /// </summary>
        private DocuWorksAnnotation mParentAnnotation;
        private DocuWorksAnnotationCustomAttribute()
        {
            mParentAnnotation = null;
        }
        public DocuWorksAnnotationCustomAttribute(DocuWorksAnnotation annotation)
            : this()
        {
            mParentAnnotation = annotation;
        }
        void ValidateDocumentHandle(int stackCount = 0)
        {
            // Passes null to the base check if any link in the parent chain is missing.
            ValidateDocumentHandle(mParentAnnotation?.ParentAnnotations?.ParentPage?.ParentPages?.ParentDocument, stackCount + 1);
        }
        /// <summary>
        /// Default handle when any link up to the document is missing.
        /// </summary>
        private XDW_DOCUMENT_HANDLE _DocumentHandle => mParentAnnotation?.ParentAnnotations?.ParentPage?.ParentPages?.ParentDocument?.Handle ?? new XDW_DOCUMENT_HANDLE();
        private XDW_ANNOTATION_HANDLE _AnnotationHandle => mParentAnnotation?.Info.Handle ?? new XDW_ANNOTATION_HANDLE();
        public DocuWorksAnnotation ParentAnnotation => mParentAnnotation;
        public int Count
        {
            get
            {
                ValidateDocumentHandle();
                // A negative result is an error code, not a count.
                int count = XDW_GetAnnotationCustomAttributeNumber(_AnnotationHandle);
                if (count < 0)
                {
                    throw new DocuWorksException(count, "アノテーションカスタムアトリビュート数の取得に失敗しました。");
                }
                return count;
            }
        }
        public void Clear()
        {
            // Counts down from Count so each removal leaves the lower orders still to be visited
            // unchanged; with Count 3 it removes orders 3, 2, 1.
            for (int i = Count; 1 <= i; i--)
            {
                Remove(this[i].Name);
            }
        }
        public IEnumerator<KeyValuePair<string, DocuWorksAnnotationCustomAttribute.Element>> GetEnumerator()
        {
            // Count is read once; each step then makes its own by-order API call through the
            // integer indexer.
            int count = Count;
            for (int i = 1; i <= count; i++)
            {
                Element element = this[i];
                yield return new KeyValuePair<string, Element>(element.Name, element);
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public System.Collections.Generic.Dictionary<string, DocuWorksAnnotationCustomAttribute.Element>.KeyCollection Keys
        {
            get
            {
                // Builds a fresh dictionary on each call, so duplicate names keep the last element
                // and later changes are not reflected.
                System.Collections.Generic.Dictionary<string, DocuWorksAnnotationCustomAttribute.Element> keyValue = new System.Collections.Generic.Dictionary<string, Element>();
                foreach (System.Collections.Generic.KeyValuePair<string, Element> kv in this)
                {
                    keyValue[kv.Key] = kv.Value;
                }
                return keyValue.Keys;
            }
        }
        public System.Collections.Generic.Dictionary<string, DocuWorksAnnotationCustomAttribute.Element>.ValueCollection Values
        {
            get
            {
                // Same snapshot as Keys, returning its values instead.
                System.Collections.Generic.Dictionary<string, DocuWorksAnnotationCustomAttribute.Element> keyValue = new System.Collections.Generic.Dictionary<string, Element>();
                foreach (System.Collections.Generic.KeyValuePair<string, Element> kv in this)
                {
                    keyValue[kv.Key] = kv.Value;
                }
                return keyValue.Values;
            }
        }
        public bool ContainsKey(string key)
        {
            // Any exception means false, including a name rejected by ValidateAttributeName or a
            // failed document check.
            try
            {
                var temp = this[key];
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// attributeNo is 1-based, matching the 1..Count range used by enumeration and Clear.
        /// </summary>
        public Element this[int attributeNo]
        {
            get
            {
                ValidateDocumentHandle();
                string attributeName = "";
                XDW_ATYPE attributeType = XDW_ATYPE.STRING;
                string attributeValue = "";
                int statementID = XDW_GetAnnotationCustomAttributeByOrder(_AnnotationHandle, attributeNo, ref attributeName, ref attributeType, ref attributeValue);
                if (statementID != 0)
                {
                    throw new DocuWorksException(statementID, string.Format("アノテーションカスタムアトリビュートの取得に失敗しました。指定された値 [{0}]", attributeNo));
                }
                int i;
                // DATE values arrive as an integer; PropertyDateTime turns it into date-only text,
                // dropping the time. Non-integer text is left as returned.
                if (attributeType == XDW_ATYPE.DATE && int.TryParse(attributeValue, out i))
                {
                    attributeValue = new PropertyDateTime(i).Value.ToString("yyyy/MM/dd");
                }
                return new Element(attributeName, attributeValue, attributeType);
            }
        }
        public Element this[string attributeName]
        {
            get
            {
                ValidateDocumentHandle();
                ValidateAttributeName(attributeName, "アノテーションカスタム");
                XDW_ATYPE attributeType = XDW_ATYPE.STRING;
                string attributeValue = "";
                // Any nonzero status is treated as failure.
                int statementID = XDW_GetAnnotationCustomAttributeByName(_AnnotationHandle, attributeName, ref attributeType, ref attributeValue);
                if (statementID != 0)
                {
                    throw new DocuWorksException(statementID, "アノテーションカスタムアトリビュートの取得に失敗しました。指定された値 [" + attributeName + "]");
                }
                int i;
                if (attributeType == XDW_ATYPE.DATE && int.TryParse(attributeValue, out i))
                {
                    attributeValue = new PropertyDateTime(i).Value.ToString("yyyy/MM/dd");
                }
                return new Element(attributeName, attributeValue, attributeType);
            }
            set
            {
                ValidateDocumentHandle();
                ValidateAttributeName(attributeName, "アノテーションカスタム");
                Element element = value;
                XDW_ATYPE attributeType = element.Type.Value;
                // The library strips control codes and adjusts line feeds before the value is
                // sent.
                string attributeValue = DocuWorksLib.DeletingControlCodesAndAdjustingLineFeedCodes(element.Value);
                if (attributeType == XDW_ATYPE.DATE)
                {
                    // A bare date of three digit groups split by slashes or hyphens gets " 9:0:0"
                    // appended, so PropertyDateTime parses it with a 09:00:00 time.
                    if (System.Text.RegularExpressions.Regex.IsMatch(attributeValue, @"^\d+[/-]\d+[/-]\d+$"))
                    {
                        attributeValue += " 9:0:0";
                    }
                    // Sends the date as UTC total seconds in text form; if PropertyDateTime cannot
                    // parse it, the cleaned text is sent unchanged.
                    try
                    {
                        attributeValue = new PropertyDateTime(attributeValue).UtcTotalSeconds.ToString();
                    }
                    catch
                    {
                    }
                }
                // Only a negative status is treated as failure here.
                int statementID = XDW_SetAnnotationCustomAttribute(_DocumentHandle, _AnnotationHandle, attributeName, attributeType, attributeValue);
                if (statementID < 0)
                {
                    throw new DocuWorksException(statementID, "アノテーションカスタムアトリビュートの設定に失敗しました。指定された値 [" + attributeName + "]");
                }
            }
        }
        public void Remove(string attributeName)
        {
            ValidateDocumentHandle();
            ValidateAttributeName(attributeName, "アノテーションカスタム");
            // A null value with STRING type is what deletes the attribute.
            int statementID = XDW_SetAnnotationCustomAttribute(_DocumentHandle, _AnnotationHandle, attributeName, XDW_ATYPE.STRING, null);
            if (statementID < 0)
            {
                throw new DocuWorksException(statementID, "アノテーションカスタムアトリビュートの削除に失敗しました。指定された値 [" + attributeName + "]");
            }
        }
    }
}
