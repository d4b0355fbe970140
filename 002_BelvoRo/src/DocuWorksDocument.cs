/*
 * Wraps one opened document or binder handle. Every constructor ends in Open, which picks the
 * Unicode or ANSI API by checking for version 7 and then sets Handle, FileName and Name. Child
 * views such as Pages, Attributes and OriginalData are built on first access, after a handle
 * check, and kept in fields. Info is fetched once with the structure that suits the version and
 * then reused. Close runs in a set order: child binder documents and original data first, then the
 * handle, then every cache and the work folder. It takes the same lock as _GetUniqueId.
 */
using System;

namespace BelvoRo
{
    /// <summary>
    /// 開かれたドキュメント (またはバインダー) を表すクラス。
    /// DocuWorks.Documents (DocuWorksDocumentDictionary)、バインダー内ドキュメント (DocuWorksDocumentCollection)、
    /// 入れ物のオリジナルデータ (DocuWorksOriginalData) から生成される。
    /// </summary>
    public class DocuWorksDocument : DocuWorksBase
    {
        /// <summary>
        /// ファイルの追加位置
        /// </summary>
        public enum FILE_ADD_POSITION
        {
            Head,
            Tail,
        }

        /// <summary>
        /// Null means the information has not been fetched yet. ClearInfo, Close and a failed fetch
        /// all reset it to null.
        /// </summary>
        private DocuWorksAPI.XDW_DOCUMENT_INFO_V10 mInfo; //ドキュメント情報キャッシュ
        private DocuWorksPageCollection mPages;
        private DocuWorksPageFormDictionary mPageForms;
        private DocuWorksDocumentAttribute mAttributes;
        private DocuWorksDocumentUserAttribute mUserAttributes;
        private DocuWorksOriginalDataCollection mOriginalData;
        private DocuWorksDocumentCollection mDocuments;
        private DocuWorksDocumentInfoInBinderCollection mDocumentInfosInBinder;
        /// <summary>
        /// Each document has its own generator. Calls reach it only through _GetUniqueId, under
        /// thisForLock.
        /// </summary>
        private readonly DocuWorksLib.SimpleUniqueIdGenerator mUniqueIdGenerator = new DocuWorksLib.SimpleUniqueIdGenerator();

        //スレッドセーフ対応
        private readonly object thisForLock = new object();

        /// <summary>
        /// ドキュメントを開く。ファイルが存在しないときはバインダーを作成してから開く。
        /// </summary>
        /// <param name="documents">親となる DocuWorksDocumentDictionary</param>
        /// <param name="documentFileName">ドキュメントファイル名</param>
        /// <param name="openMode">オープンモード (既存ファイルの場合のみ使用)</param>
        /// <param name="binderInitialData">バインダー新規作成時の初期値 (既存ファイルの場合は使用しない)</param>
        public DocuWorksDocument(DocuWorksDocumentDictionary documents, string documentFileName, DocuWorksAPI.XDW_OPEN_MODE_EX openMode, DocuWorksAPI.XDW_BINDER_INITIAL_DATA_V10 binderInitialData)
        {
            // A missing file is created as a binder here and then opened. The other constructors
            // expect the file to exist already.
            if (!System.IO.File.Exists(documentFileName))
            {
                ValidateFileForWrite(documentFileName, "バインダー");
                // A null argument falls back to a default-built structure, so callers may pass
                // null.
                var initialData = binderInitialData ?? new DocuWorksAPI.XDW_BINDER_INITIAL_DATA_V10();
                // On version 7 or later, the W entry point takes the path as Unicode. The same
                // version test is repeated in Open.
                int result = DocuWorks.CheckVersion(7) ? DocuWorksAPI.XDW_CreateBinderW(documentFileName, initialData) : DocuWorksAPI.XDW_CreateBinder(documentFileName, initialData);
                // A nonzero result is a failure. No handle exists yet, so there is nothing to
                // release.
                if (result != 0) { throw new DocuWorksException(result, "バインダーの作成に失敗しました。指定された値 [" + documentFileName + "]"); }
            }
            Open(documentFileName, openMode);
        }

        /// <summary>
        /// バインダーから取り出したドキュメントを開く。
        /// </summary>
        public DocuWorksDocument(DocuWorksDocumentCollection binderDocuments, string documentFileName, DocuWorksAPI.XDW_OPEN_MODE_EX openMode)
        {
            Open(documentFileName, openMode);
        }

        /// <summary>
        /// 入れ物から作業フォルダーへ取り出したオリジナルデータをドキュメントとして開く。
        /// </summary>
        public DocuWorksDocument(DocuWorksOriginalData originalData, string documentFileName)
        {
            // Passing null makes Open use the plain open call with no mode.
            Open(documentFileName, null);
        }

        /// <summary>
        /// ドキュメントハンドルを取得する。オープンモード指定なしは OpenDocumentHandle、指定ありは OpenDocumentHandleEx を使う。
        /// </summary>
        private void Open(string documentFileName, DocuWorksAPI.XDW_OPEN_MODE_EX openMode)
        {
            ValidateFileForRead(documentFileName, "ドキュメント", 1);
            var handle = new DocuWorksAPI.XDW_DOCUMENT_HANDLE();
            bool unicode = DocuWorks.CheckVersion(7);
            // Four-way choice, made by mode presence and version. For example, version 7 with a
            // null mode calls XDW_OpenDocumentHandleW(path, ref handle, null), while a given mode
            // goes to the Ex variant.
            int result = openMode == null
                ? (unicode ? DocuWorksAPI.XDW_OpenDocumentHandleW(documentFileName, ref handle, null) : DocuWorksAPI.XDW_OpenDocumentHandle(documentFileName, ref handle, null))
                : (unicode ? DocuWorksAPI.XDW_OpenDocumentHandleExW(documentFileName, ref handle, openMode) : DocuWorksAPI.XDW_OpenDocumentHandleEx(documentFileName, ref handle, openMode));
            // On failure Handle is never assigned, so a later Close sees null and returns at once.
            if (result != 0) { throw new DocuWorksException(new DocuWorksException.StackInfo(1), result, "ドキュメントを開けませんでした。指定された値 [" + documentFileName + "]"); }
            Handle = handle;
            FileName = documentFileName;
            // For example, a path ending in report.xdw gives the name report. Name has a public
            // setter, so other code can set a different name.
            Name = System.IO.Path.GetFileNameWithoutExtension(documentFileName);
        }

        /// <summary>
        /// ドキュメントハンドル (閉じた後は Value が IntPtr.Zero)
        /// </summary>
        public DocuWorksAPI.XDW_DOCUMENT_HANDLE Handle { get; private set; }

        /// <summary>
        /// ドキュメントファイル名
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// ドキュメント名 (バインダー内ドキュメント名・オリジナルデータ名)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// バインダー内ドキュメント番号・オリジナルデータ番号 (1 オリジン、単独のドキュメントは 0)
        /// </summary>
        public int No { get; set; }

        /// <summary>
        /// 取り出したドキュメント用の作業フォルダー (Close で破棄する)
        /// </summary>
        public DocuWorksIO.SafeWorkFolder SafeWorkFolder { get; set; }

        /// <summary>
        /// ページ番号ごとの XDWAPI 署名番号 (キャッシュ)
        /// </summary>
        public int[][] _SignatureNoIndexes { get; set; }

        /// <summary>
        /// 署名番号のキャッシュを消す
        /// </summary>
        public void ClearSignatures()
        {
            // Close also clears this cache, as part of its teardown.
            _SignatureNoIndexes = null;
        }

        /// <summary>
        /// ドキュメント内で一意な ID を返す
        /// </summary>
        public string _GetUniqueId()
        {
            lock (thisForLock) { return mUniqueIdGenerator.Id(); }
        }

        /// <summary>
        /// ドキュメント情報 (XDW_GetDocumentInformation、キャッシュ)
        /// </summary>
        public DocuWorksAPI.XDW_DOCUMENT_INFO_V10 Info
        {
            get
            {
                if (mInfo == null)
                {
                    // The handle is checked only when a fetch is needed. A cached value is
                    // returned even after the handle is gone, unless the cache was cleared.
                    ValidateDocumentHandle(this, 1);
                    int result;
                    // Version 10 or later fills the V10 structure directly. Older versions fill
                    // the older structure and wrap it, so callers always get the V10 type.
                    if (DocuWorks.CheckVersion(10))
                    {
                        var info = new DocuWorksAPI.XDW_DOCUMENT_INFO_V10();
                        result = DocuWorksAPI.XDW_GetDocumentInformation(Handle, ref info);
                        mInfo = info;
                    }
                    else
                    {
                        var info = new DocuWorksAPI.XDW_DOCUMENT_INFO();
                        result = DocuWorksAPI.XDW_GetDocumentInformation(Handle, ref info);
                        mInfo = new DocuWorksAPI.XDW_DOCUMENT_INFO_V10(info);
                    }
                    if (result != 0)
                    {
                        // The result is checked only after mInfo was assigned. Resetting it keeps
                        // a failed fetch out of the cache, so the next access tries again.
                        mInfo = null;
                        throw new DocuWorksException(new DocuWorksException.StackInfo(1), result, "ドキュメント情報の取得に失敗しました。指定された値 [" + FileName + "]");
                    }
                }
                return mInfo;
            }
        }

        /// <summary>
        /// ドキュメント情報のキャッシュを消す
        /// </summary>
        public void ClearInfo()
        {
            mInfo = null;
        }

        /// <summary>
        /// ページ
        /// </summary>
        public DocuWorksPageCollection Pages
        {
            // The handle check runs before the cache lookup on every access, not only the first.
            // Each collection is built once per open handle.
            get { ValidateDocumentHandle(this); return mPages ?? (mPages = new DocuWorksPageCollection(this)); }
        }

        /// <summary>
        /// ページフォーム
        /// </summary>
        public DocuWorksPageFormDictionary PageForms
        {
            get { ValidateDocumentHandle(this); return mPageForms ?? (mPageForms = new DocuWorksPageFormDictionary(this)); }
        }

        /// <summary>
        /// ドキュメントのアトリビュート
        /// </summary>
        public DocuWorksDocumentAttribute Attributes
        {
            get { ValidateDocumentHandle(this); return mAttributes ?? (mAttributes = new DocuWorksDocumentAttribute(this)); }
        }

        /// <summary>
        /// ドキュメントのユーザーアトリビュート
        /// </summary>
        public DocuWorksDocumentUserAttribute UserAttributes
        {
            get { ValidateDocumentHandle(this); return mUserAttributes ?? (mUserAttributes = new DocuWorksDocumentUserAttribute(this)); }
        }

        /// <summary>
        /// オリジナルデータ
        /// </summary>
        public DocuWorksOriginalDataCollection OriginalData
        {
            get { ValidateDocumentHandle(this); return mOriginalData ?? (mOriginalData = new DocuWorksOriginalDataCollection(this)); }
        }

        /// <summary>
        /// バインダー内ドキュメント (バインダーのみ)
        /// </summary>
        public DocuWorksDocumentCollection Documents
        {
            get { ValidateDocumentHandle(this); return mDocuments ?? (mDocuments = new DocuWorksDocumentCollection(this)); }
        }

        /// <summary>
        /// バインダー内ドキュメントのドキュメント情報 (バインダーのみ)
        /// </summary>
        public DocuWorksDocumentInfoInBinderCollection DocumentInfosInBinder
        {
            get { ValidateDocumentHandle(this); return mDocumentInfosInBinder ?? (mDocumentInfosInBinder = new DocuWorksDocumentInfoInBinderCollection(this)); }
        }

        /// <summary>
        /// ドキュメントを保存する。
        /// </summary>
        public void Save()
        {
            ValidateDocumentHandle(this);
            int result = DocuWorksAPI.XDW_SaveDocument(Handle);
            if (result != 0) { throw new DocuWorksException(result, "ドキュメントの保存に失敗しました。指定された値 [" + FileName + "]"); }
        }

        /// <summary>
        /// ドキュメントを閉じる。子コレクションを閉じ (変更があれば保存され)、ハンドルを閉じて作業フォルダーを破棄する。
        /// </summary>
        public void Close()
        {
            lock (thisForLock)
            {
                // A second Close, or a Close after a failed open, returns quietly.
                if (Handle == null || Handle.Value == IntPtr.Zero) { return; }
                // The binder documents and original data are closed before this handle is
                // released, so they finish their own work while the parent handle is still valid.
                mDocuments?.Close();
                mOriginalData?.Close();
                int result = DocuWorksAPI.XDW_CloseDocumentHandle(Handle);
                // The handle is zeroed and all caches are cleared before the result is checked.
                // Even a failed close leaves the object marked closed, and the exception comes
                // only after cleanup.
                Handle.Value = IntPtr.Zero;
                mDocuments = null;
                mOriginalData = null;
                mPages = null;
                mPageForms = null;
                mAttributes = null;
                mUserAttributes = null;
                mDocumentInfosInBinder = null;
                mInfo = null;
                _SignatureNoIndexes = null;
                // The work folder is removed only after the handle that used it has been closed.
                SafeWorkFolder?.Dispose();
                SafeWorkFolder = null;
                if (result != 0) { throw new DocuWorksException(result, "ドキュメントを閉じられませんでした。指定された値 [" + FileName + "]"); }
            }
        }
    }
}
