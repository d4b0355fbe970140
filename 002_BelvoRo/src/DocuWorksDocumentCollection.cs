/*
 * Tracks the documents inside one binder as a 1-based list whose length mirrors the binder's
 * document count. Slot 0 is never used. Each other slot stays null until the indexer extracts that
 * document to a file in a work folder and opens it. Insert, Update and Remove change the binder
 * through DocuWorksAPI first. They then adjust the list, the parent's Info.Documents counter and,
 * through Renumber, the No of opened documents, and set a save flag. Close closes every opened
 * document and saves the parent binder once if anything changed. Dispose runs Close through
 * Dispose(bool), under a lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BelvoRo
{
    /// <summary>
    /// ドキュメントを管理するクラス。
    /// DocumentsプロパティにDocuWorksBinderが指定された時に使用する。
    /// </summary>
    public class DocuWorksDocumentCollection : DocuWorksBaseDocumentCollectionEtc, IDisposable, IEnumerable<DocuWorksDocument>
    {
        /// <summary>
        /// Index i holds the opened document at binder position i, or null when it is not opened
        /// yet. Index 0 is padding so positions match the API's 1-based numbering, which is why
        /// Count is the length minus one.
        /// </summary>
        private List<DocuWorksDocument> mDocuments; //ドキュメントリスト
        /// <summary>
        /// Set by Insert, Update and Remove, and cleared once Close has saved the parent.
        /// </summary>
        private bool mSaveFlg; //保存必要フラグ

        //スレッドセーフ対応
        private bool disposed = false;
        /// <summary>
        /// Guards only Dispose; no other member takes this lock.
        /// </summary>
        private readonly object thisForLock = new object();

        /// <summary>
        /// 引数なしの初期化ルーチン。
        /// </summary>
        private DocuWorksDocumentCollection()
        {
            mParentBinder = null;
            mDocuments = new List<DocuWorksDocument>();
            mSaveFlg = false;
        }

        /// <summary>
        /// 初期化ルーチン。
        /// </summary>
        /// <param name="binder">親ドキュメントのバインダーを設定する。DocuWorksDocument型オブジェクト。</param>
        public DocuWorksDocumentCollection(DocuWorksDocument binder)
            : this()
        {
            // Only a binder can be expanded. The binder's Info is read first, so a null argument
            // fails here with a NullReferenceException.
            if (binder.Info.DocType.Value != DocuWorksAPI.XDW_DT.BINDER) { throw new DocuWorksException("バインダーではない為、ドキュメントファイルを展開できません。"); }
            mParentBinder = binder;
            int documentsCount = binder.Info.Documents.Value;
            // Pads the list with nulls up to documentsCount + 1 entries. For example, 3 documents
            // give slots 0 to 3, all null.
            while (mDocuments.Count <= documentsCount) { mDocuments.Add(null); }
        }

        /// <summary>
        /// IDisposable継承Dispose メソッド
        /// 引数なしMustOverride Dispose IDisposable.Dispose で呼び出される。
        /// </summary>
        public void Dispose()
        {
            lock (thisForLock)
            {
                // disposed is set only after Dispose(true) returns. If Close throws, a later
                // Dispose call runs it again.
                if (disposed == true) { return; }
                Dispose(true);
                GC.SuppressFinalize(this);
                disposed = true;
            }
        }

        /// <summary>
        /// IDisposable継承Dispose 仮想メソッド
        /// 自身と継承先クラスの終了処理を呼び出す仮想メソッド。
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed path does work; the class declares no finalizer.
            if (disposing) { Close(); }
        }

        /// <summary>
        /// 親ドキュメントを取得プロパティ。
        /// </summary>
        public DocuWorksDocument ParentBinder
        {
            get { return mParentBinder; }
        }

        /// <summary>
        /// ドキュメント数を取得のみプロパティ。
        /// </summary>
        public int Count
        {
            get { return mDocuments.Count - 1; }
        }

        /// <summary>
        /// 開かれたドキュメントをデータクリアするメソッド。
        /// </summary>
        public void Clear()
        {
            // Removes from the last position down, so each index is still valid as the list
            // shrinks.
            for (int i = Count; 1 <= i; i--) { Remove(i); }
        }

        /// <summary>
        /// IEnumerable継承GetEnumeratorメソッド
        /// 開かれたドキュメントの列挙を行う。
        /// </summary>
        /// <returns>列挙子を返す</returns>
        public IEnumerator<DocuWorksDocument> GetEnumerator()
        {
            // Count is read on every pass, and each step may extract and open a document through
            // the indexer.
            for (int i = 1; i <= Count; i++) { yield return this[i]; } //[0]は存在しない key[i]はDictionaryのキーではない。
        }

        /// <summary>
        /// IEnumerable継承IEnumerator.GetEnumeratorメソッド
        /// 開かれたドキュメントの列挙を行う。
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// 開かれたドキュメントを取得する添字のインデクサ。
        /// </summary>
        /// <param name="documentNo">ドキュメントのドキュメント番号を指定する。1 OriginBaseで指定する。</param>
        /// <returns>指定されたドキュメント番号のドキュメントを表すDocuWorksDocumentオブジェクトを返す。</returns>
        public DocuWorksDocument this[int documentNo]
        {
            get
            {
                ValidateDocumentHandle();
                // Valid numbers are 1 to Count.
                if (documentNo < 1 || mDocuments.Count <= documentNo) { throw new DocuWorksException(string.Format("指定されたドキュメントは存在しません。指定された値 [{0}]", documentNo)); }
                if (mDocuments[documentNo] == null)
                {
                    // The work folder is created on first extraction and stored on the parent
                    // binder, so later extractions reuse it.
                    if (mParentBinder.SafeWorkFolder == null) { mParentBinder.SafeWorkFolder = new DocuWorksIO.SafeWorkFolder(DocuWorks.WorkFolder, "binder"); }
                    int returnData = 0;
                    string fileName = "";
                    // The in-binder name is read before extraction so it can be given to the
                    // opened document.
                    returnData = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_GetDocumentNameInBinderW(mParentBinder.Handle, documentNo, ref fileName) : DocuWorksAPI.XDW_GetDocumentNameInBinder(mParentBinder.Handle, documentNo, ref fileName);
                    if (returnData != 0) { throw new DocuWorksException(returnData, string.Format("ドキュメント名の取得に失敗しました。指定された値 [{0}] [{1}]", mParentBinder.FileName, documentNo)); }
                    //バインダー内部ドキュメントファイル名を作る
                    string documentOutputFileName = "";
                    // Tries hexadecimal names 1.xdw, 2.xdw up to 9.xdw, then a.xdw, and takes the
                    // first one not on disk. Files from earlier extractions are therefore never
                    // overwritten.
                    int i = 1;
                    while (true)
                    {
                        documentOutputFileName = DocuWorksIO.Path.Combine(mParentBinder.SafeWorkFolder.Path, string.Format("{0:x}.xdw", i));
                        if (System.IO.File.Exists(documentOutputFileName) == false) { break; }
                        i++;
                    }
                    // The extraction switches to its wide-character call at version 8, not 7.
                    returnData = DocuWorks.CheckVersion(8, 0, 0) ? DocuWorksAPI.XDW_GetDocumentFromBinderW(mParentBinder.Handle, documentNo, documentOutputFileName) : DocuWorksAPI.XDW_GetDocumentFromBinder(mParentBinder.Handle, documentNo, documentOutputFileName);
                    if (returnData != 0) { throw new DocuWorksException(returnData, string.Format("ドキュメントの取得に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentBinder.FileName, documentNo, documentOutputFileName)); }
                    // The document is opened with this collection as its parent and a null open
                    // mode, then cached in its slot. Later reads return the same object.
                    mDocuments[documentNo] = new DocuWorksDocument(this, documentOutputFileName, (DocuWorksAPI.XDW_OPEN_MODE_EX)null);
                    mDocuments[documentNo].No = documentNo;
                    mDocuments[documentNo].Name = fileName;
                }
                return mDocuments[documentNo];
            }
        }

        /// <summary>
        /// ドキュメントをドキュメント・バインダー内に追加する関数。
        /// </summary>
        /// <param name="documentInputFileName">ドキュメントファイル名を指定する。</param>
        /// <param name="documentName">ドキュメントのドキュメント名を指定する。省略可能。</param>
        /// <returns>新たに追加したドキュメントをDocuWorksDocumentで返す。</returns>
        public DocuWorksDocument Add(string documentInputFileName, string documentName = null)
        {
            // Appends by inserting at Count + 1, the highest position Insert accepts.
            return Insert(Count + 1, documentInputFileName, documentName);
        }

        /// <summary>
        /// バインダー内に指定したドキュメントを挿入するメソッド。
        /// </summary>
        /// <param name="documentNo">ドキュメントNoを指定する。既存のドキュメントの場合は挿入となる。</param>
        /// <param name="documentInputFileName">ドキュメントファイル名を指定する。</param>
        /// <param name="documentName">ドキュメント名を指定する。[0]のときファイル名が設定される。省略可能。</param>
        /// <returns>新たに追加したドキュメントをDocuWorksDocumentで返す。</returns>
        public DocuWorksDocument Insert(int documentNo, string documentInputFileName, string documentName = null)
        {
            ValidateDocumentHandle();
            // Accepts 1 to Count + 1, because mDocuments.Count is Count + 1.
            if (documentNo < 1 || mDocuments.Count + 1 <= documentNo) { throw new DocuWorksException(string.Format("ドキュメント数 + 1を超えるドキュメントNoが指定されています。指定された値 [{0}]", documentNo)); }
            ValidateFileForRead(documentInputFileName, "ドキュメント");
            // The binder is changed first. Only when that returns without an exception are the
            // list, the counter and the numbering updated.
            InsertLowLevel(documentNo, documentInputFileName, documentName);
            // A null slot is inserted so opened documents after this position move up by one.
            mDocuments.Insert(documentNo, null);
            // Keeps the parent's document counter equal to Count.
            mParentBinder.Info.Documents.Value++;
            Renumber();
            mSaveFlg = true;
            // Reading the new slot extracts and opens the inserted document.
            return this[documentNo];
        }

        /// <summary>
        /// 指定したドキュメントを更新するメソッド。
        /// ドキュメントを更新した場合は挿入される為、既存のドキュメントは削除される。
        /// </summary>
        /// <param name="documentNo">ドキュメント番号を指定する。</param>
        public void Update(int documentNo)
        {
            ValidateDocumentHandle();
            // Requires the document to be open in its slot, since its file and name are the source
            // of the update.
            if (documentNo < 1 || mDocuments.Count <= documentNo || mDocuments[documentNo] == null) { throw new DocuWorksException(string.Format("指定されたドキュメントは存在しません。指定された値 [{0}]", documentNo)); }
            // The edited file is inserted at documentNo, which pushes the old binder entry to
            // documentNo + 1; that entry is deleted next. Updating 2 in a 3-document binder
            // inserts the new 2, moves the old one to 3, deletes 3, and the count is unchanged.
            InsertLowLevel(documentNo, mDocuments[documentNo].FileName, mDocuments[documentNo].Name);
            //イメージが乱れる現象対応
            //既存のドキュメントを削除する
            int deleteNo = documentNo + 1;
            int returnData = DocuWorksAPI.XDW_DeleteDocumentInBinder(mParentBinder.Handle, deleteNo);
            if (returnData != 0) { throw new DocuWorksException(returnData, string.Format("ドキュメントの削除に失敗しました。指定された値 [{0}] [{1}]", mParentBinder.FileName, deleteNo)); }
            mSaveFlg = true;
            //要素の削除、本来はドキュメント数の変更が無いので、Nullを設定する
            mDocuments[documentNo].Close();
            mDocuments[documentNo] = null;
        }

        /// <summary>
        /// バインダー内のドキュメントを削除するメソッド。
        /// </summary>
        /// <param name="documentNo">ドキュメントNoを指定する。</param>
        public void Remove(int documentNo)
        {
            ValidateDocumentHandle();
            if (documentNo < 1 || mDocuments.Count <= documentNo) { throw new DocuWorksException(string.Format("指定されたドキュメントは存在しません。指定された値 [{0}]", documentNo)); }
            // An opened document is closed before its binder entry is deleted.
            if (mDocuments[documentNo] != null) { mDocuments[documentNo].Close(); }
            int returnData = DocuWorksAPI.XDW_DeleteDocumentInBinder(mParentBinder.Handle, documentNo);
            if (returnData != 0) { throw new DocuWorksException(returnData, string.Format("ドキュメントの削除に失敗しました。指定された値 [{0}] [{1}]", mParentBinder.FileName, documentNo)); }
            // The list, the counter and the numbering change only after the API delete succeeds.
            mDocuments.RemoveAt(documentNo);
            mParentBinder.Info.Documents.Value--;
            Renumber();
            mSaveFlg = true;
        }

        /// <summary>
        /// 開かれているドキュメントのNoを振りなおすメソッド、一般的には使わない。
        /// </summary>
        public void Renumber()
        {
            // Sets No to the list index for every opened document and skips empty slots.
            for (int i = 1; i < mDocuments.Count; i++)
            {
                if (mDocuments[i] != null) { mDocuments[i].No = i; }
            }
        }

        /// <summary>
        /// バインダーからドキュメントファイルに出力する。
        /// </summary>
        /// <param name="documentNo">ドキュメント番号を指定する。1 OriginBaseで指定する。</param>
        /// <param name="documentOutputFileName">ドキュメント出力先のドキュメントファイル名を指定する。</param>
        public void ToDocumentFile(int documentNo, string documentOutputFileName)
        {
            ValidateDocumentHandle();
            if (documentNo < 1 || mDocuments.Count <= documentNo) { throw new DocuWorksException(string.Format("指定されたドキュメントは存在しません。指定された値 [{0}]", documentNo)); }
            // Writes straight from the binder; the list and opened documents are left untouched.
            ValidateFileForWrite(documentOutputFileName, "ドキュメント");
            int returnData = DocuWorks.CheckVersion(8, 0, 0) ? DocuWorksAPI.XDW_GetDocumentFromBinderW(mParentBinder.Handle, documentNo, documentOutputFileName) : DocuWorksAPI.XDW_GetDocumentFromBinder(mParentBinder.Handle, documentNo, documentOutputFileName);
            if (returnData != 0) { throw new DocuWorksException(returnData, string.Format("ドキュメントの取得に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentBinder.FileName, documentNo, documentOutputFileName)); }
        }

        /// <summary>
        /// 自身と関連するドキュメントを終了するメソッド。
        /// </summary>
        public void Close()
        {
            for (int i = 1; i < mDocuments.Count; i++)
            {
                // Every opened document is closed and its slot emptied, so the collection can
                // still be read afterwards by extracting again.
                if (mDocuments[i] != null)
                {
                    mDocuments[i].Close();
                    mDocuments[i] = null;
                }
            }
            if (mSaveFlg)
            {
                // The parent is saved at most once, and only when a change was flagged.
                if (mParentBinder != null) { mParentBinder.Save(); }
                mSaveFlg = false;
            }
        }
    }
}
