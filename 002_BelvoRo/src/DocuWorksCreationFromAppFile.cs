using System;
using System.Threading.Tasks;

namespace BelvoRo
{
    public class DocuWorksCreationFromAppFile : DocuWorksBase, IDisposable
    {
        /// <summary>
        /// Guards mInstanceExists so the check and set in the constructor are atomic, which lets at
        /// most one instance hold the flag until Dispose(bool) clears it.
        /// </summary>
        private static readonly object mStaticlock = new object();
        private static bool mInstanceExists = false;

        /// <summary>
        /// Handle from the begin call. When it is null, no conversion is open, so End and Cancel do
        /// nothing and Status returns null.
        /// </summary>
        private DocuWorksAPI.XDW_CREATE_HANDLE mCreationHandle = null;
        /// <summary>
        /// Buffer that each Status read refreshes in place and returns to the caller.
        /// </summary>
        private DocuWorksAPI.XDW_CREATE_STATUS mCreationStatus = null;
        private string mApplicationInputFileName = null;
        private string mDocumentOutputFileName = null;

        /// <summary>
        /// Reserves the single-instance flag, validates both paths and starts the conversion. On
        /// any failure the flag is released and the exception is rethrown.
        /// </summary>
        public DocuWorksCreationFromAppFile( string applicationInputFileName, string documentOutputFileName, bool withOriginal = true, DocuWorksAPI.XDW_BEGIN_CREATE_OPTION createOption = null )
        {
            lock (mStaticlock)
            {
                if (mInstanceExists)
                {
                    // The refused object holds no instance, so its finalizer must not clear the flag.
                    GC.SuppressFinalize(this);
                    throw new DocuWorksException("DocuWorksCreationFromAppFile のインスタンスが既に存在します。");
                }
                mInstanceExists = true;
            }

            try
            {
                mCreationHandle = null;
                mCreationStatus = null;
                mApplicationInputFileName = applicationInputFileName;
                mDocumentOutputFileName = documentOutputFileName;

                // The check is case-insensitive through ToLower, so "a.XDW" and "b.Xbd" pass while
                // "c.pdf" throws before any file is validated.
                if (!mDocumentOutputFileName.ToLower().EndsWith(".xdw") && !mDocumentOutputFileName.ToLower().EndsWith(".xbd"))
                {
                    throw new DocuWorksException("拡張子が xdw か xbd では無いファイル名です。指定された値 [" + documentOutputFileName + "]");
                }

                // Validation runs before a handle is allocated, so a failure here leaves
                // mCreationHandle null.
                ValidateFileForRead( mApplicationInputFileName, "アプリケーション" );
                ValidateFileForWrite( mDocumentOutputFileName, "ドキュメント" );

                mCreationHandle = new DocuWorksAPI.XDW_CREATE_HANDLE();
                mCreationStatus = new DocuWorksAPI.XDW_CREATE_STATUS();

                int resultApi = 0;
                // Calls the wide-character entry point when version 8.0.0 or later is reported,
                // and the other one otherwise. The lambda returns false only for a sharing
                // violation, and resultApi keeps the last attempt's code for the check below.
                Retry( () =>
                    {
                        resultApi = DocuWorks.CheckVersion(8, 0, 0)
                            ? DocuWorksAPI.XDW_BeginCreationFromAppFileW( mApplicationInputFileName, mDocumentOutputFileName, withOriginal, ref mCreationHandle, createOption )
                            : DocuWorksAPI.XDW_BeginCreationFromAppFile( mApplicationInputFileName, mDocumentOutputFileName, withOriginal, ref mCreationHandle, createOption );
                        if (resultApi == unchecked((int)0x80070020)) //ERROR_SHARING_VIOLATION: The process cannot access the file because it is being used by another process.
                        {
                            return false;
                        }
                        return true;
                    }
                );
                if (resultApi != DocuWorksAPI.XDW_OK)
                {
                    // Clearing the handle stops End, Cancel and Status from acting on a conversion
                    // that never started.
                    mCreationHandle = null;
                    mCreationStatus = null;
                    throw new DocuWorksException(resultApi, "指定されたドキュメントのアプリケーションファイル変換に失敗しました。指定された値 [" + mApplicationInputFileName + "] → [" + mDocumentOutputFileName + "]");
                }
            }
            catch
            {
                // A failed construction holds no instance: the flag is released and nothing is
                // left for the finalizer.
                mInstanceExists = false;
                GC.SuppressFinalize(this);
                throw;
            }
        }

        /// <summary>
        /// Serialises Dispose so that concurrent calls run the cleanup at most once.
        /// </summary>
        private readonly object thisForLock = new object();

        private bool disposed = false;

        public void Dispose()
        {
            lock (thisForLock)
            {
                if (!disposed)
                {
                    Dispose( true ); //ユーザコードから呼び出し
                    GC.SuppressFinalize( this );
                    disposed = true;
                }
            }
        }

        /// <summary>
        /// Called with true from Dispose and with false from the finalizer. The argument is not
        /// read, so both paths do the same cleanup.
        /// </summary>
        protected virtual void Dispose( bool disposing )
        {
            try
            {
                // Cancels on a worker task when the phase is anything other than ENDING,
                // CANCELING, FINISHED or CANCELED. Errors are swallowed, including the
                // NullReferenceException from a null Status after End.
                var taskPostProcess = Task.Run( () =>
                    {
                        try
                        {
                            var status = Status.Phase.Value;
                            switch (status)
                            {
                            case DocuWorksAPI.XDW_CRTP.ENDING:
                            case DocuWorksAPI.XDW_CRTP.CANCELING:
                            case DocuWorksAPI.XDW_CRTP.FINISHED:
                            case DocuWorksAPI.XDW_CRTP.CANCELED:
                                break;
                            default:
                                Cancel();
                                break;
                            }
                        }
                        catch { }
                    }
                );
                // Only once that task has completed does it wait for the phase to reach FINISHED
                // or CANCELED. End is attempted whatever the outcome.
                if (Retry( () => taskPostProcess.IsCompleted ))
                {
                    Retry( () =>
                        {
                            var status = Status.Phase.Value;
                            switch (status)
                            {
                            case DocuWorksAPI.XDW_CRTP.FINISHED:
                            case DocuWorksAPI.XDW_CRTP.CANCELED:
                                return true;
                            default:
                                return false;
                            }
                        }, -1
                    );
                }
            }
            catch { }
            // End releases the handle. Its failure is ignored so that the instance flag below is
            // still cleared.
            try { End(); }
            catch { }
            mInstanceExists = false;
        }

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose and failed constructors
        /// suppress finalization.
        /// </summary>
        ~DocuWorksCreationFromAppFile()
        {
            Dispose( false );
        }

        /// <summary>
        /// Clears handle and status only after the API reports success, so a failed End throws with
        /// the handle still set and a later call can try again.
        /// </summary>
        public void End()
        {
            if (mCreationHandle == null)
            {
                return;
            }
            int resultApi = DocuWorksAPI.XDW_EndCreationFromAppFile( mCreationHandle );
            if (resultApi != DocuWorksAPI.XDW_OK)
            {
                throw new DocuWorksException(resultApi, "アプリケーションファイル変換の終了に失敗しました。指定された値 [" + mApplicationInputFileName + "] → [" + mDocumentOutputFileName + "]");
            }
            mCreationHandle = null;
            mCreationStatus = null;
        }

        /// <summary>
        /// Leaves the handle set, so Status can still report the CANCELING and CANCELED phases and
        /// End can close the conversion afterwards.
        /// </summary>
        public void Cancel()
        {
            if (mCreationHandle == null)
            {
                return;
            }
            int resultApi = DocuWorksAPI.XDW_CancelCreationFromAppFile( mCreationHandle );
            if (resultApi != DocuWorksAPI.XDW_OK)
            {
                throw new DocuWorksException(resultApi, "アプリケーションファイル変換のキャンセルに失敗しました。指定された値 [" + mApplicationInputFileName + "] → [" + mDocumentOutputFileName + "]");
            }
        }

        /// <summary>
        /// Returns null once End has succeeded. Otherwise each read queries the API into
        /// mCreationStatus, so repeated reads poll progress.
        /// </summary>
        public DocuWorksAPI.XDW_CREATE_STATUS Status
        {
            get
            {
                if (mCreationHandle == null)
                {
                    return null;
                }
                // Writes into the shared buffer, so a status object returned earlier changes along
                // with it.
                int resultApi = DocuWorksAPI.XDW_GetStatusCreationFromAppFile( mCreationHandle, ref mCreationStatus );
                if (resultApi != DocuWorksAPI.XDW_OK)
                {
                    throw new DocuWorksException(resultApi, "アプリケーションファイル変換ステータスの取得に失敗しました。指定された値 [" + mApplicationInputFileName + "] → [" + mDocumentOutputFileName + "]");
                }
                return mCreationStatus;
            }
        }
    }
}
