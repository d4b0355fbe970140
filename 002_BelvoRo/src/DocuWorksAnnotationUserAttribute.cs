/*
 * Binds the shared user-attribute logic of DocuWorksBaseUserAttribute to one annotation by
 * supplying get and set calls aimed at its annotation handle.
 */
namespace BelvoRo
{
    using static DocuWorksAPI;

    public class DocuWorksAnnotationUserAttribute : DocuWorksBaseUserAttribute
    {
        private DocuWorksAnnotation mParentAnnotation;
        public DocuWorksAnnotationUserAttribute()
        {
        }
        public DocuWorksAnnotationUserAttribute(DocuWorksAnnotation annotation)
            : this()
        {
            mParentAnnotation = annotation;
            // Hands the base the owning document, reached through the parent chain (null if a link
            // is missing), and the label used in its messages.
            Initialize(mParentAnnotation?.ParentAnnotations?.ParentPage?.ParentPages?.ParentDocument, "アノテーション");
        }
        /// <summary>
        /// Default handle when there is no parent annotation.
        /// </summary>
        private XDW_ANNOTATION_HANDLE _AnnotationHandle => mParentAnnotation?.Info.Handle ?? new XDW_ANNOTATION_HANDLE();
        public DocuWorksAnnotation ParentAnnotation => mParentAnnotation;
        protected override int GetUserAttribute(string attributeName, ref string attributeValue)
        {
            return XDW_GetAnnotationUserAttribute(_AnnotationHandle, attributeName, ref attributeValue);
        }
        protected override int SetUserAttribute(string attributeName, string attributeValue)
        {
            // Setting also needs the document handle from the base, while getting needs only the
            // annotation handle.
            return XDW_SetAnnotationUserAttribute(_DocumentHandle, _AnnotationHandle, attributeName, attributeValue);
        }
    }
}
