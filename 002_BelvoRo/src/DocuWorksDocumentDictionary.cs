/*
 * Keeps the documents and binders opened at top level in a dictionary with string keys, owned by a
 * DocuWorks instance. Open and CreateBinder construct a DocuWorksDocument with this dictionary as
 * its parent. They close any document already stored under the same key and store the new one in
 * its place. Remove and Clear close documents as they drop them, and both Close and Dispose come
 * down to Clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BelvoRo
{
    /// <summary>
    /// 開かれているドキュメントを管理するクラス。
    /// DocuWorksクラス内にのみ宣言され。
    /// DocuWorksクラスのDocumentsプロパティにインスタンスが生成される。
    /// </summary>
    public class DocuWorksDocumentDictionary : DocuWorksBase, IDisposable, IEnumerable<KeyValuePair<string, DocuWorksDocument>>
    {
        private DocuWorks mParentDocuWorks; //DocuWorks
        private Dictionary<string, DocuWorksDocument> mDocuments; //ドキュメントリスト

        //スレッドセーフ対応
        private bool disposed = false;
        /// <summary>
        /// Guards only Dispose; other members take no lock.
        /// </summary>
        private readonly object thisForLock = new object();

        /// <summary>
        /// 引数なしの初期化ルーチン。
        /// </summary>
        private DocuWorksDocumentDictionary()
        {
            mParentDocuWorks = null;
            mDocuments = new Dictionary<string, DocuWorksDocument>();
        }

        /// <summary>
        /// 初期化ルーチン。
        /// </summary>
        /// <param name="docuWorks">親となるDocuWorksクラスを設定する。</param>
        public DocuWorksDocumentDictionary(DocuWorks docuWorks)
            : this()
        {
            mParentDocuWorks = docuWorks;
        }

        /// <summary>
        /// IDisposable継承Disposeメソッド
        /// 引数なしMustOverride Dispose IDisposable.Disposeで呼び出される。
        /// </summary>
        public void Dispose()
        {
            lock (thisForLock)
            {
                // disposed is set after Close returns, so a Close that throws leaves a later
                // Dispose free to retry.
                if (disposed == true) { return; }
                Dispose(true);
                GC.SuppressFinalize(this);
                disposed = true;
            }
        }

        /// <summary>
        /// IDisposable継承Dispose仮想メソッド
        /// 自身と継承先クラスの終了処理を呼び出す仮想メソッド。
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing) { Close(); }
        }

        /// <summary>
        /// 親となるDocuWorksクラスを設定する。
        /// </summary>
        public DocuWorks ParentDocuWorks
        {
            get { return mParentDocuWorks; }
        }

        /// <summary>
        /// 開かれているドキュメント数を取得するプロパティ。
        /// </summary>
        public int Count
        {
            get { return mDocuments.Count; }
        }

        /// <summary>
        /// 開かれているドキュメントをデータクリアするメソッド。
        /// </summary>
        public void Clear()
        {
            // The keys are copied first, because Remove changes the dictionary and would break
            // enumeration of the live KeyCollection.
            foreach (var k in new List<string>(Keys)) { Remove(k); }
        }

        /// <summary>
        /// IEnumerable継承GetEnumeratorメソッド
        /// 開かれているドキュメントの列挙を行う。
        /// </summary>
        /// <returns>列挙子を返す</returns>
        public IEnumerator<KeyValuePair<string, DocuWorksDocument>> GetEnumerator()
        {
            // Yields live entries. Changing the dictionary while enumerating makes the next step
            // throw InvalidOperationException.
            foreach (KeyValuePair<string, DocuWorksDocument> data in mDocuments) { yield return data; }
        }

        /// <summary>
        /// IEnumerable継承IEnumerator.GetEnumeratorメソッド
        /// 開かれているドキュメントの列挙を行う。
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// キープロパティ
        /// </summary>
        public Dictionary<string, DocuWorksDocument>.KeyCollection Keys
        {
            // Returns the live KeyCollection, unlike Values, which is a snapshot.
            get { return mDocuments.Keys; }
        }

        /// <summary>
        /// 値プロパティ
        /// </summary>
        public Dictionary<string, DocuWorksDocument>.ValueCollection Values
        {
            get
            {
                // Copies every entry into a new dictionary, so the returned ValueCollection does
                // not follow later opens or removals.
                Dictionary<string, DocuWorksDocument> data = new Dictionary<string, DocuWorksDocument>();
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
            return mDocuments.ContainsKey(key);
        }

        /// <summary>
        /// 開かれているドキュメントを取得する文字添字のインデクサ。
        /// </summary>
        /// <param name="key">ドキュメントのキー文字列を指定する。</param>
        /// <returns>指定されたドキュメントを表すDocuWorksDocumentを返す。</returns>
        public DocuWorksDocument this[string key]
        {
            get
            {
                // A missing key throws DocuWorksException rather than KeyNotFoundException.
                if (mDocuments.ContainsKey(key) == false) { throw new DocuWorksException("キーが存在しません。指定された値 [" + key + "]"); }
                return mDocuments[key];
            }
        }

        /// <summary>
        /// 指定したドキュメントを取り除くメソッド。
        /// </summary>
        /// <param name="key">キー文字列を指定する。</param>
        public void Remove(string key)
        {
            if (mDocuments.ContainsKey(key) == false) { throw new DocuWorksException("キーが存在しません。指定された値 [" + key + "]"); }
            // The document is closed before its entry is dropped.
            mDocuments[key].Close();
            mDocuments.Remove(key);
        }

        /// <summary>
        /// バインダー・ドキュメントを開くメソッド。
        /// </summary>
        /// <param name="documentFileName">ドキュメントファイル名を指定する。</param>
        /// <param name="openMode">オープンモードを指定する。</param>
        /// <param name="binderInitialData">バインダー新規作成時の初期値を指定する。</param>
        /// <param name="key">キー文字列を指定する。省略時はValuesの個数より求める。通常は省略する。</param>
        /// <returns>開かれたバインダー・ドキュメントをドキュメント型オブジェクトで返す。</returns>
        public DocuWorksDocument Open(string documentFileName, DocuWorksAPI.XDW_OPEN_MODE_EX openMode = null, DocuWorksAPI.XDW_BINDER_INITIAL_DATA_V10 binderInitialData = null, string key = null)
        {
            if (key == null)
            {
                // The default key starts at the current count as text and counts up until it is
                // free. With keys "0" and "2" present, Count is 2, "2" is taken and "3" is chosen.
                int i = mDocuments.Count;
                while (true)
                {
                    key = i.ToString();
                    if (mDocuments.ContainsKey(key) == false) { break; }
                    i++;
                }
            }
            // The new document is constructed before the existing one under this key is closed. If
            // construction throws, the stored entry stays untouched.
            DocuWorksDocument returnData = new DocuWorksDocument(this, documentFileName, openMode, binderInitialData);
            if (mDocuments.ContainsKey(key)) { mDocuments[key].Close(); }
            return mDocuments[key] = returnData;
        }

        /// <summary>
        /// バインダードキュメントを作成しファイルに保存するメソッド。
        /// </summary>
        /// <param name="binderFileName">バインダーのファイル名を指定する。</param>
        /// <param name="openMode">オープンモードを指定する。既存ファイルの場合のみ使用する。</param>
        /// <param name="binderInitialData">バインダーの初期データを指定する。既存ファイルの場合は使用しない。</param>
        /// <param name="key">キー文字列を指定する。省略時はValuesの個数より求める。通常は省略する。</param>
        /// <returns>作成されたバインダー・ドキュメントをドキュメント型オブジェクトで返す。</returns>
        public DocuWorksDocument CreateBinder(string binderFileName, DocuWorksAPI.XDW_OPEN_MODE_EX openMode = null, DocuWorksAPI.XDW_BINDER_INITIAL_DATA_V10 binderInitialData = null, string key = null)
        {
            // Key choice, construction and replacement are identical to Open. What is created
            // depends only on the arguments given to the DocuWorksDocument constructor.
            if (key == null)
            {
                int i = mDocuments.Count;
                while (true)
                {
                    key = i.ToString();
                    if (mDocuments.ContainsKey(key) == false) { break; }
                    i++;
                }
            }
            DocuWorksDocument returnData = new DocuWorksDocument(this, binderFileName, openMode, binderInitialData);
            if (mDocuments.ContainsKey(key)) { mDocuments[key].Close(); }
            return mDocuments[key] = returnData;
        }

        /// <summary>
        /// 自身と関連するドキュメントを終了するメソッド。
        /// </summary>
        public void Close()
        {
            // Closing the dictionary closes and removes every stored document.
            Clear();
        }
    }
}
