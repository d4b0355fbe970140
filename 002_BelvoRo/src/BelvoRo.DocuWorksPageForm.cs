/*
 * Represents one page form of a DocuWorks document: the dictionary that owns it, which page-form
 * kind it is, and its attribute object. The public constructor hands the new instance to its
 * attribute object, so attributes can reach back to their form and, through ParentPageForms, to
 * the dictionary. Parent and attributes are fixed after construction, while Type can be
 * reassigned.
 */
using System;

namespace BelvoRo
{
    public class DocuWorksPageForm : DocuWorksBase
    {
        #region private Properties
        // 親であるページフォームのディクショナリ
        private DocuWorksPageFormDictionary mParentPageForms;

        private DocuWorksAPI.XDW_PAGE_FORM mPageFormType;

        private DocuWorksPageFormAttribute mAttributes;
        #endregion

        #region constructor
        /// <summary>
        /// 引数なしのデフォルトコンストラクタは使用しない
        /// </summary>
        private DocuWorksPageForm()
        {
            mParentPageForms = null;
            // HEADER is only a default for the private constructor, which leaves the parent null.
            mPageFormType = DocuWorksAPI.XDW_PAGE_FORM.HEADER;
            mAttributes = new DocuWorksPageFormAttribute();
        }

        /// <summary>
        /// ページフォーム情報
        /// </summary>
        /// <param name="pageForms"></param>
        /// <param name="pageFormType"></param>
        public DocuWorksPageForm(DocuWorksPageFormDictionary pageForms, DocuWorksAPI.XDW_PAGE_FORM pageFormType)
        {
            mParentPageForms = pageForms;
            mPageFormType = pageFormType;

            // Runs after the parent and type are set, so the attribute object receives a form
            // whose fields are already filled.
            mAttributes = new DocuWorksPageFormAttribute(this);
        }
        #endregion

        #region public Method
        /// <summary>
        /// 親のページフォームのディクショナリ
        /// </summary>
        public DocuWorksPageFormDictionary ParentPageForms
        {
            get { return mParentPageForms; }
        }

        /// <summary>
        /// ページフォームのタイプ
        /// </summary>
        public DocuWorksAPI.XDW_PAGE_FORM Type
        {
            get { return mPageFormType; }
            // Changes only this field; the parent dictionary is not updated here.
            set { mPageFormType = value; }
        }

        /// <summary>
        /// ページフォームの属性
        /// </summary>
        public DocuWorksPageFormAttribute Attributes
        {
            get { return mAttributes; }
        }
        #endregion
    }
}
