/*
 * Holds a fixed list of annotations returned by a search, addressable by 1-based index or by
 * annotation Key, and lets callers remove entries or narrow them with a further search. A list and
 * a Key dictionary are kept in step. Removing through this collection also calls each annotation's
 * own Remove. Slot 0 of the list is a null placeholder, so Count is one less than the list size,
 * and an annotation whose Key reads as null is treated as no longer existing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BelvoRo
{
    public class DocuWorksAnnotationSearchResultCollection : DocuWorksBaseAnnotationCollectionEtc, IEnumerable<DocuWorksAnnotation>
    {
        private List<DocuWorksAnnotation> mAnnotations;
        private Dictionary<string, DocuWorksAnnotation> mKeyValueAnnotations;
        private DocuWorksAnnotationSearchResultCollection()
        {
            // The null at index 0 makes list positions equal the public 1-based indexes.
            mAnnotations = new List<DocuWorksAnnotation> { null };
            mKeyValueAnnotations = new Dictionary<string, DocuWorksAnnotation>();
        }
        public DocuWorksAnnotationSearchResultCollection(IEnumerable<DocuWorksAnnotation> annotationSearchResults)
            : this()
        {
            if (annotationSearchResults != null)
            {
                mAnnotations.AddRange(annotationSearchResults);
            }
            // This loop goes through the indexer, so an input annotation with a null Key makes the
            // constructor throw. Duplicate keys leave the last annotation in the dictionary.
            foreach (DocuWorksAnnotation annotation in this)
            {
                mKeyValueAnnotations[annotation.Key] = annotation;
            }
        }
        public int Count => mAnnotations.Count - 1;
        public void Clear()
        {
            for (int i = Count; 1 <= i; i--)
            {
                Remove(i);
            }
        }
        public IEnumerator<DocuWorksAnnotation> GetEnumerator()
        {
            // Count is re-read on every step rather than fixed at the start.
            for (int index = 1; index <= Count; index++)
            {
                yield return this[index];
            }
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public bool ContainsKey(string annotationKey)
        {
            if (mKeyValueAnnotations.ContainsKey(annotationKey))
            {
                // An entry whose Key is now null is dropped from the dictionary and reported as
                // absent.
                if (mKeyValueAnnotations[annotationKey]?.Key != null)
                {
                    return true;
                }
                mKeyValueAnnotations.Remove(annotationKey);
            }
            return false;
        }
        public DocuWorksAnnotation this[int annotationIndex]
        {
            get
            {
                // Valid range is 1..Count; with Count 2 the list size is 3, so index 3 is
                // rejected.
                if (annotationIndex < 1 || mAnnotations.Count <= annotationIndex)
                {
                    throw new DocuWorksException("指定されたアノテーションは存在しません。指定された値 [" + annotationIndex + "]");
                }
                if (mAnnotations[annotationIndex]?.Key == null)
                {
                    throw new DocuWorksException("指定されたアノテーションは存在しません。指定された値 [" + annotationIndex + "]");
                }
                return mAnnotations[annotationIndex];
            }
        }
        public DocuWorksAnnotation this[string annotationKey]
        {
            get
            {
                if (ContainsKey(annotationKey))
                {
                    return mKeyValueAnnotations[annotationKey];
                }
                throw new DocuWorksException("指定されたアノテーションは存在しません。指定された値 [" + annotationKey + "]");
            }
        }
        public void Remove(int annotationIndex)
        {
            if (annotationIndex < 1 || mAnnotations.Count <= annotationIndex)
            {
                throw new DocuWorksException(string.Format("指定されたアノテーションは存在しません。指定された値 [{0}]", annotationIndex));
            }
            // Key is read before removal. The annotation's Remove runs only when Key is non-null,
            // but the slot is removed either way, shifting later indexes down by one.
            string key = mAnnotations[annotationIndex]?.Key;
            if (key != null)
            {
                mAnnotations[annotationIndex].Remove();
            }
            mAnnotations.RemoveAt(annotationIndex);
            if (key != null)
            {
                mKeyValueAnnotations.Remove(key);
            }
        }
        public void Remove(string annotationKey)
        {
            // Throws if the key is unknown. Only the first matching list slot is found; if none
            // matches, the annotation is still removed but the list is left unchanged.
            DocuWorksAnnotation anntation = this[annotationKey];
            int index = 0;
            for (int loop = 1; loop < mAnnotations.Count; loop++)
            {
                if (mAnnotations[loop]?.Key == annotationKey)
                {
                    index = loop;
                    break;
                }
            }
            anntation.Remove();
            if (0 < index)
            {
                mAnnotations.RemoveAt(index);
                mKeyValueAnnotations.Remove(annotationKey);
            }
        }
        public new DocuWorksAnnotationSearchResultCollection Search(params DocuWorks.AnnotationSearchCondition[] annotationSearchConditions)
        {
            // Passes this collection to the base search as the set to narrow.
            return base.Search(annotationSearchConditions, null, this);
        }
        public DocuWorksAnnotationSearchResultCollection Search(IEnumerable<DocuWorks.AnnotationSearchCondition> annotationSearchConditions)
        {
            // A null sequence throws ArgumentNullException from ToArray.
            return Search(annotationSearchConditions.ToArray());
        }
    }
}
