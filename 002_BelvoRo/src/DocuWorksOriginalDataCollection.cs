/*
 * Wraps the original-data entries of a DocuWorks document in a 1-based collection that mirrors the
 * API's own numbering. A list whose slot 0 is always null holds a lazily created
 * DocuWorksOriginalData per position. Empty slots are filled on first access through the indexer.
 * Insert, Update and Remove call the DocuWorks API first and then adjust the list, the parent's
 * original-data count and the stored numbers. They also set a flag so that Close, reached directly
 * or through Dispose, saves the parent document once rather than after every change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BelvoRo
{
    /**
     * <summary>
     * DocBase のオリジナルデータを格納するクラス, Ver.2
     * </summary>
     * 
     * <remarks>
     * Iterator, Array-Like-Referencing Indexer, + Count　を持つ。
     * C#3.0 からの拡張 Sub Class (sealed class) を持たない。
     * 各スライドのプロパティが必要な場合には、親クラスから反復して処理すること。
     * Index は、99から100に増えても、100のままです。つまり自動採番されません。
     * 指定してオリジナルデータのパースが失敗したときも、計上されています。 
     * エクセルシートで言えば1からはじまる欄を100や200しか使用しなくても、Countは100や200になります。
     * </remarks>
     */
    public class DocuWorksOriginalDataCollection : DocuWorksBaseOriginalDataCollectionEtc, IDisposable, IEnumerable<DocuWorksOriginalData>
    {
        #region Property and Variable

        /**
         * <summary>
         * DisposeManager一時利用するthis本体のロックオブジェクトです
         * </summary>
         */
        private readonly object thisForLock = new object();


        /**
         * <summary>
         * オリジナルデータを格納するためのリスト
         * オリジナルデータは配列の１番目から格納されているので
         * 配列の最初にnull入れる
         * 
         * 厳密に言うとこのArrayListの大きさがDocuWorksドキュメントの
         * オリジナルデータ数に一致するとは定まらない。
         * データの追加や削除のタイミングで整合をとれば一致させることも
         * 可能かもしれない。ただ、簡易ではない。
         * </summary>
         */
        private List<DocuWorksOriginalData> mOriginalData;


        /**
         * <summary>
         * xdw_save関数をそんなにたくさん呼ばないようにするためのフラグ
         * </summary>
         */
        private bool mSaveFlg;

        /**
         * <summary>
         * Dispose済みかどうかのフラグ
         * </summary>
         */
        private bool disposed;

        #endregion Property and Variable

        #region Constructor and Dispose

        /**
         * <summary>
         * 内部用の既定コンストラクタ。先頭にnullを入れたリストを用意する。
         * </summary>
         */
        private DocuWorksOriginalDataCollection()
        {
            mParentDocument = null;
            // The leading null makes list index i match DocuWorks original-data number i, so an
            // empty collection is a list of one element.
            mOriginalData = new List<DocuWorksOriginalData> { null };
            mSaveFlg = false;
        }

        /**
         * <summary>
         * DocBaseクラスのコンストラクタ
         * </summary>
         * 
         * <param name="document">DocBase本体かBinder本体のどちらか</param>
         */
        public DocuWorksOriginalDataCollection(DocuWorksDocument document)
            : this()
        {
            mParentDocument = document;

            this.ValidateDocumentHandle();

            // The list is padded to originalDataCount + 1 slots, all null; for example, a count of
            // 3 gives slots 0..3, and wrapper objects are only built later by the indexer.
            int originalDataCount = document.Info.OriginalData.Value;
            while (mOriginalData.Count <= originalDataCount) {
                mOriginalData.Add(null);
            }
        }


        /**
         * <summary>
         * このクラスのデストラクタ
         * </summary>
         * 
         * <remarks>
         * is used for dispose protocol follow
         * </remarks>
         */
        public void Dispose()
        {
            lock (thisForLock) {
                // The lock plus this flag makes repeated or concurrent Dispose calls run Close at
                // most once.
                if (disposed) return;
                Dispose(true);
                GC.SuppressFinalize(this);
                disposed = true;
            }
        }


        /**
         * <summary>
         * このクラスのデストラクタの実態
         * </summary>
         * 
         * <remarks>
         * is used for dispose protocol follow
         * </remarks>
         */
        protected virtual void Dispose(bool disposing)
        {
            if (disposing) {
                //// マネージ リソースを破棄する
                Close();
            }
        }
        #endregion //Constructor and Dispose


        /**
         * <summary>
         * DocumentHandleのプロパティを返す関数.
         * ParentがNullだったら、INVARIDを返す。
         * </summary>
         * 
         * <value>
         * DocumentHandle 値、またはINVALID (!mParentDocument.IsDisposed であると保証されていない）
         * </value>
         */
        private DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle {
            // With no parent, a default handle value is returned instead of throwing.
            get { return mParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE(); }
        }

        /**
         * <summary>
         * 親であるドキュメントオブジェクトのプロバティ値.
         * PageCollectionと親子関係の管理が相違する点に留意
         * </summary>
         */
        public DocuWorksDocument ParentDocument {
            get { return this.mParentDocument; }
        }


        /**
         * <summary>
         * オリジナルデータの画像データの数を数えます。
         * </summary>
         * 
         * <value>
         * オリジナルデータの数
         * </value>
         * 
         * <remarks>
         * null の格納されている index は除く実装が可能%
         * </remarks>
         */
        public int Count {
            // Subtracting one discounts the placeholder in slot 0, so this is the number of
            // positions, including ones whose wrapper has not been created yet.
            get { return mOriginalData.Count - 1; }
        }

        public void Clear()
        {
            // Removing from the highest number down means each Remove deletes the current last
            // entry, so the lower numbers still to be visited do not shift; with Count 3 the order
            // is 3, 2, 1.
            for (int i = this.Count; 1 <= i; i--)
                Remove(i);
        }

        /**
         * <summary>
         * DocuWorksClassLibrary.CollectionInterface for Iterator Pattern
         * </summary>
         * 
         * <remarks>
         * This should be IEnumerable&lt;DocuWorksPage>
         * </remarks>
         */
        public IEnumerator<DocuWorksOriginalData> GetEnumerator()
        {
            for (int i = 1; i <= Count; i++) {
                // Going through the indexer means enumeration creates and caches a wrapper for
                // every position, and each step revalidates the document handle.
                yield return this[i];
            }
        }

        /**
         * <summary>
         * this is impelemented for Iterator
         * </summary>
         */
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }


        /**
         * <summary>
         * Array-like-referencing property,
         * DocuWorksAPI uses 1 Index rule, 
         * To make .net-use compatible,
         * Index will be 1 based
         *
         * file.Orginaldata[1] ... 1st record will be accessed
         * </summary>
         */
        public DocuWorksOriginalData this[int originalDataNo] {
            get {
                this.ValidateDocumentHandle();

                // Valid numbers run from 1 to Count, because the list holds Count + 1 slots.
                if (originalDataNo < 1 || mOriginalData.Count <= originalDataNo) {
                    throw new DocuWorksException(string.Format("指定されたオリジナルデータは存在しません。指定された値 [{0}]", originalDataNo));
                }
                else if (mOriginalData[originalDataNo] != null) {
                    return mOriginalData[originalDataNo];
                }
                else {
                    // An empty slot gets a new wrapper for this position, which is stored so later
                    // reads return the same object.
                    return mOriginalData[originalDataNo] = new DocuWorksOriginalData(this, originalDataNo);
                }
            }
        }

        /**
         * <summary>
         * ドキュメントにオリジナルを追加する。
         * 
         * 追加位置に関しては、最後に追加される.
         * このメソッドは、Insertメソッドの射影系
         * </summary>
         * 
         * <returns>
         * 投入したオリジナルデータへの記録簿への参照が返されます。
         * もう一度Array-like indexerを呼んで画像データを係る必要はありません。
         * </returns>
         */
        public DocuWorksOriginalData Add(String originalDataInputFileName, String originalDataName = null)
        {
            // Count + 1 is the one position past the end that Insert accepts, so the entry becomes
            // the last one.
            return Insert(Count + 1, originalDataInputFileName, originalDataName);
        }


        /**
         * <summary>
         * ドキュメントにオリジナルを追加する。
         * </summary>
         * 
         * <remarks>
         * @return : 投入したオリジナルデータへの記録簿への参照が返されます。
         * @detail : もう一度Array-like indexerを呼んで画像データを係る必要はありません。
         * </remarks>
         */
        public DocuWorksOriginalData Insert(int originalDataNo, String originalDataInputFileName, String originalDataName = null)
        {
            this.ValidateDocumentHandle();

            if (mParentDocument != null && mParentDocument.Info.DocType.Value == DocuWorksAPI.XDW_DT.BINDER) {
                throw new DocuWorksException("バインダーにはオリジナルデータを追加できません。");
            }
            // Unlike the indexer, this bound allows originalDataNo up to Count + 1; for example,
            // with Count 3 the list has 4 slots and numbers 1..4 pass.
            if (originalDataNo < 1 || mOriginalData.Count + 1 <= originalDataNo) {
                throw new DocuWorksException(string.Format("ドキュメントの総オリジナルデータ数 + 1を超えるオリジナルデータNoが指定されています。指定された値 [{0}]", originalDataNo));
            }

            DocuWorksBase.ValidateFileForRead(originalDataInputFileName, "オリジナルデータ");

            // The API insertion runs before any list change, so if it throws, the list and the
            // stored count stay as they were.
            InsertLowLevel(originalDataNo, originalDataInputFileName, originalDataName);
            // A null placeholder goes in at the new position, and later entries shift up one place
            // in the list, matching the document.
            mOriginalData.Insert(originalDataNo, null);
            mParentDocument.Info.OriginalData.Value++;

            // Cached wrappers after the insertion point now sit one slot higher, so their stored
            // numbers are reset to their list positions.
            Renumber();
            mSaveFlg = true;
            // Reading back through the indexer builds the wrapper for the new entry.
            return this[originalDataNo];
        }



        /**
         * <summary>
         * 指定したインデックス番号のオリジナルを更新する。
         * Infoクラスにセットしたオリジナルの情報で更新する
         * </summary>
         */
        public void Update(int originalDataNo)
        {
            this.ValidateDocumentHandle();

            if (mParentDocument.Info.DocType.Value == DocuWorksAPI.XDW_DT.BINDER) {
                throw new DocuWorksException("バインダーのオリジナルデータは更新できません。");
            }
            else if (originalDataNo < 1 || mOriginalData.Count <= originalDataNo || mOriginalData[originalDataNo] == null || mOriginalData[originalDataNo].Document == null) {
                throw new DocuWorksException(string.Format("指定されたオリジナルデータは存在しません。指定された値 [{0}]", originalDataNo));
            }

            string originalDataName = mOriginalData[originalDataNo].Info.Name.Value;
            string originalDataInputFileName = mOriginalData[originalDataNo].Document.FileName;

            // Inserting the replacement at the same number pushes the existing entry to
            // originalDataNo + 1 in the document, which is then deleted.
            this.InsertLowLevel(originalDataNo, originalDataInputFileName, originalDataName);

            // For example, updating entry 2 inserts the new data as 2, and the old data, now 3, is
            // the one removed.
            int tmpDocuWorksIndex = originalDataNo + 1;
            int errOut = DocuWorksAPI.XDW_DeleteOriginalData(this._DocumentHandle, tmpDocuWorksIndex);
            if (errOut != 0) {
                throw new DocuWorksException(errOut, string.Format("オリジナルデータの削除に失敗しました。指定された値 [{0}] [{1}]", mParentDocument.FileName, tmpDocuWorksIndex));
            }

            mSaveFlg = true;
            // The list length does not change, so no renumbering is needed; clearing the slot
            // makes the next indexer read create a fresh wrapper for the new data.
            mOriginalData[originalDataNo].Close();
            mOriginalData[originalDataNo] = null;
        }

        /**
         * <summary>
         * オリジナルを削除する
         * </summary>
         */
        public void Remove(int originalDataNo)
        {
            this.ValidateDocumentHandle();

            if (originalDataNo < 1 || mOriginalData.Count <= originalDataNo) {
                throw new DocuWorksException(string.Format("指定されたオリジナルデータは存在しません。指定された値 [{0}]", originalDataNo));
            }

            // The API numbering is also 1-based, so the collection number is passed unchanged.
            int errOut = DocuWorksAPI.XDW_DeleteOriginalData(this._DocumentHandle, originalDataNo);
            if (errOut != 0) {
                throw new DocuWorksException(errOut, string.Format("オリジナルデータの削除に失敗しました。指定された値 [{0}] [{1}]", mParentDocument.FileName, originalDataNo));
            }

            mOriginalData[originalDataNo]?.Close();
            // RemoveAt shifts every later slot down one, matching the document after the deletion.
            mOriginalData.RemoveAt(originalDataNo);
            mParentDocument.Info.OriginalData.Value--;

            Renumber();
            mSaveFlg = true;
            return;
        }


        /**
         * <summary>
         * 格納済みのオリジナルデータの番号をリスト上の位置に合わせて振り直す。
         * </summary>
         */
        public void Renumber()
        {
            // Slot 0 is skipped and empty slots are left alone; each cached wrapper's number is
            // set to its list position.
            for (int i = 1; i < mOriginalData.Count; i++) {
                if (mOriginalData[i] != null) {
                    mOriginalData[i].No = i;
                }
            }
            return;
        }


        /**
         * <summary>
         * ドキュメントのクローズ。
         * 変更があった場合は、親ドキュメントを保存する。
         * </summary>
         */
        public void Close()
        {
            // Each cached wrapper is closed and its slot cleared, but the list length is kept, so
            // Count stays the same after Close.
            for (int i = 1; i < mOriginalData.Count; i++) {
                if (mOriginalData[i] != null) {
                    mOriginalData[i].Close();
                    mOriginalData[i] = null;
                }
            }
            
            if (mSaveFlg) {
                if (mParentDocument != null) {
                    // The parent is saved only once here, covering all Insert, Update and Remove
                    // calls since the last save.
                    mParentDocument.Save();
                }
                // The flag is cleared even when there is no parent, so a later Close does not try
                // to save again for the same changes.
                mSaveFlg = false;
            }
        }
    }
}
