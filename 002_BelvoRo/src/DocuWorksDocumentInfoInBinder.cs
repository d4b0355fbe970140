/*
 * Takes a one-time snapshot of one document inside a binder: its information record, its in-binder
 * name, and the serial page numbers its pages occupy across the binder. All API reads happen in
 * the constructor through the parent collection's document handle. The properties return the
 * stored values and are not refreshed afterwards.
 */
using System;

namespace BelvoRo
{
    /// <summary>
    /// ドキュメントのバインダー内ドキュメント情報を管理するクラス。
    /// DocuWorksDocumentInfoInBinderCollectionのIndexerで使用する。
    /// </summary>
    public partial class DocuWorksDocumentInfoInBinder : DocuWorksBase
    {
        /// <summary>
        /// Supplies the binder handle and the earlier documents' page counts.
        /// </summary>
        private DocuWorksDocumentInfoInBinderCollection mParentDocumentInfosInBinder;	// 親ドキュメント情報コレクション
        private int mNo; //バインダー内ドキュメントNo
        private string mName; //バインダー内ドキュメント名
        private DocuWorksAPI.XDW_DOCUMENT_INFO_V10 mDocumentInfoInBinder; //ドキュメントのバインダー内ドキュメント情報
        private SerialPageNoCollection mSerialPageNos; //バインダー内ドキュメントのページ通し番号

        /// <summary>
        /// 引数ありの初期化ルーチン。
        /// </summary>
        /// <param name="documentInfosInBinder">親となるDocuWorksDocumentInfoInBinderCollectionを設定する。</param>
        /// <param name="documentNo">ドキュメントNoを設定する。</param>
        public DocuWorksDocumentInfoInBinder(DocuWorksDocumentInfoInBinderCollection documentInfosInBinder, int documentNo)
        {
            mParentDocumentInfosInBinder = documentInfosInBinder;
            mNo = documentNo;
            mName = "";
            int returnData = 0;
            // From version 10 the V10 record is filled directly. Older versions fill the older
            // record, which is then wrapped in a V10 object, so every property reads one shape.
            if (DocuWorks.CheckVersion(10, 0, 0)) { returnData = DocuWorksAPI.XDW_GetDocumentInformationInBinder(_DocumentHandle, mNo, ref mDocumentInfoInBinder); }
            else
            {
                DocuWorksAPI.XDW_DOCUMENT_INFO dataInfo = null;
                returnData = DocuWorksAPI.XDW_GetDocumentInformationInBinder(_DocumentHandle, mNo, ref dataInfo);
                mDocumentInfoInBinder = new DocuWorksAPI.XDW_DOCUMENT_INFO_V10(dataInfo);
            }
            // The return code is checked after either branch.
            if (returnData != 0) { throw new DocuWorksException(returnData, "バインダー内ドキュメント情報の取得に失敗しました。"); }
            returnData = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_GetDocumentNameInBinderW(_DocumentHandle, mNo, ref mName) : DocuWorksAPI.XDW_GetDocumentNameInBinder(_DocumentHandle, mNo, ref mName);
            if (returnData != 0) { throw new DocuWorksException(returnData, string.Format("バインダー内ドキュメント名の取得に失敗しました。指定された値 [{0}] [{1}]", mParentDocumentInfosInBinder.ParentDocument.FileName, mNo)); }
            //バインダー内ドキュメントのページ通し番号を作る
            int startSerialPageNo = 1;
            // The start is 1 plus the Pages of every earlier document, each read through the
            // parent collection's indexer. For example, earlier documents of 3 and 5 pages give
            // document 3 a start of 9.
            for (int i = 1; i < documentNo; i++)
            {
                startSerialPageNo += mParentDocumentInfosInBinder[i].Pages.Value;
            }
            // Uses this document's Pages, which excludes pending edited pages.
            mSerialPageNos = new SerialPageNoCollection(mDocumentInfoInBinder.Pages.Value, startSerialPageNo);
        }

        /// <summary>
        /// ハンドル取得ルーチン。
        /// </summary>
        /// <param name="stackCount">オプション、内部実装確認用、直接指定しない事。</param>
        private void ValidateDocumentHandle(int stackCount = 0)
        {
            // Checks the parent collection's document, passing stackCount + 1. A missing
            // collection is handed on as null.
            ValidateDocumentHandle(mParentDocumentInfosInBinder?.ParentDocument, stackCount + 1);
        }

        /// <summary>
        /// ドキュメントのハンドルを取得する、内部利用プロパティ。
        /// </summary>
        private DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle
        {
            // If the collection or its document is missing, a newly constructed default handle is
            // returned instead of null.
            get { return mParentDocumentInfosInBinder?.ParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE(); }
        }

        /// <summary>
        /// 親となるDocuWorksDocumentInfoInBinderCollectionを取得するプロパティ。
        /// </summary>
        public DocuWorksDocumentInfoInBinderCollection ParentDocumentInfos
        {
            get { return mParentDocumentInfosInBinder; }
        }

        /// <summary>
        /// バインダー内ドキュメントNoを取得するプロパティ。
        /// </summary>
        public int No
        {
            get { return mNo; }
        }

        /// <summary>
        /// バインダー内ドキュメント名を取得するプロパティ。
        /// </summary>
        public string Name
        {
            get { return mName; }
        }

        /// <summary>
        /// バインダー内ドキュメントの反映済みページ数を取得するプロパティ。
        /// バインダー内ドキュメントの編集仮ページ数は反映されない。
        /// DocumentsInfo.Pagesに読んで字の如く編集仮ページ数が含まれる。
        /// </summary>
        public DocuWorksAPI.PropertyInt Pages
        {
            get { return mDocumentInfoInBinder.Pages; }
        }

        /// <summary>
        /// バインダー内ドキュメントのバージョンを取得するプロパティ。
        /// </summary>
        public DocuWorksAPI.PropertyInt Version
        {
            get { return mDocumentInfoInBinder.Version; }
        }

        /// <summary>
        /// バインダー内ドキュメントの作成元の文書のバージョンを取得するプロパティ。
        /// </summary>
        public DocuWorksAPI.PropertyInt OriginalData
        {
            get { return mDocumentInfoInBinder.OriginalData; }
        }

        /// <summary>
        /// バインダー内ドキュメントの種類を取得するプロパティ。
        /// </summary>
        public DocuWorksAPI.PropertyDocumentType DocType
        {
            get { return mDocumentInfoInBinder.DocType; }
        }

        /// <summary>
        /// バインダー内ドキュメントの操作抑止情報を取得するプロパティ。
        /// </summary>
        public DocuWorksAPI.PropertyPermission Permission
        {
            get { return mDocumentInfoInBinder.Permission; }
        }

        /// <summary>
        /// バインダー内ドキュメントの開いた時に注釈の表示状態を取得するプロパティ。
        /// </summary>
        public DocuWorksAPI.PropertyShowAnnotation ShowAnnotations
        {
            get { return mDocumentInfoInBinder.ShowAnnotations; }
        }

        /// <summary>
        /// バインダー内ドキュメントの格納しているドキュメント数を取得するプロパティ。
        /// </summary>
        public DocuWorksAPI.PropertyInt Documents
        {
            get { return mDocumentInfoInBinder.Documents; }
        }

        /// <summary>
        /// バインダーのカラー表示を取得するプロパティ。
        /// </summary>
        public DocuWorksAPI.PropertyBinderColor BinderColor
        {
            get { return mDocumentInfoInBinder.BinderColor; }
        }

        /// <summary>
        /// バインダーのサイズのXDW_BINDER_SIZEを取得するプロパティ。
        /// </summary>
        public DocuWorksAPI.PropertyBinderSize BinderSize
        {
            get { return mDocumentInfoInBinder.BinderSize; }
        }

        /// <summary>
        /// SerialPageNoCollection型オブジェクトを取得するプロパティ。
        /// </summary>
        public SerialPageNoCollection SerialPageNos
        {
            get { return mSerialPageNos; }
        }
    }
}
