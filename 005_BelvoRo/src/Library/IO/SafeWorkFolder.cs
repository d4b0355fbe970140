/*
 * Creates a new, uniquely named folder under a base folder, or under the system temp folder when
 * none is given, and deletes the folder with everything in it on disposal. The folder name joins
 * the prefix, the process ID and managed thread ID in hex, and a hex counter, so names made by
 * different processes or threads differ in their middle parts. When deletion fails, it is retried
 * on a background task, so the folder can outlive the Dispose call for a while.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Library.IO
{
    /// <summary>
    /// db:クラス説明＝セーフ作業フォルダー
    /// <para>指定されたフォルダーを使用して作業を行います。</para>
    /// <para>指定された作業フォルダーは破棄(Dispose)されます。</para>
    /// </summary>
    /// <seealso cref="Library.Base" />
    /// <seealso cref="System.IDisposable" />
    public class SafeWorkFolder : Base, IDisposable
    {
        /// <summary>db:項目説明＝破棄(Dispose)できるまでのリトライ時間（ミリ秒）</summary>
        private static readonly int RETRY_DELETE_WORK_FOLDER_WAIT_TIME = 1000;
        /// <summary>db:項目説明＝破棄(Dispose)するまでのリトライ回数</summary>
        private static readonly int RETRY_DELETE_WORK_FOLDER_MAX_COUNT = 60;
        /// <summary>db:項目説明＝破棄(Dispose)するまでのリトライのタイムアウト（ミリ秒）</summary>
        private static readonly int RETRY_DELETE_WORK_FOLDER_MAX_TIMEOUT = RETRY_DELETE_WORK_FOLDER_WAIT_TIME * RETRY_DELETE_WORK_FOLDER_MAX_COUNT;

        /// <summary>作業フォルダーの名称</summary>
        private string mPath = "";
        /// <summary>同期用オブジェクト</summary>
        private readonly Object thisForLock = new Object();

        /// <summary>重複 Dispose の呼び出しを検出する</summary>
        private bool disposed = false;

        /// <summary>
        /// コンストラクタ
        /// <para>作業フォルダー(セーフ)を作成する。</para>
        /// <para>指定されたフォルダー内で接頭文が付いた使われていないフォルダー名を作成して返す。</para>
        /// <para>指定された作業フォルダー(セーフ)は破棄(Dispose)される。</para>
        /// <para>指定された作業フォルダー(セーフ)が破棄(Dispose)できなかった場合、失敗して指定された作業フォルダーが残る場合がある。</para>
        /// <code>
        /// // デスクトップ
        /// Environment.SpecialFolder.DesktopDirectory
        /// // ドキュメント
        /// Environment.SpecialFolder.MyDocuments
        /// // ユーザープロファイル
        /// Environment.SpecialFolder.UserProfile
        /// </code>
        /// </summary>
        /// <param name="baseFolderName">基底フォルダー</param>
        /// <param name="prefix">接頭文字</param>
        /// <returns>破棄(Dispose)した後でフォルダー(セーフ)を開く</returns>
        /// <exception cref="Exception">
        /// 指定された作業ディレクトリのフルパス名が見つかりません。<br/>
        /// 作業ディレクトリの作成に失敗しました。
        /// </exception>
        public SafeWorkFolder(string baseFolderName = "", string prefix = "")
        {
            // A blank or whitespace base becomes the temp path. A base folder that does not exist
            // is an error and is not created.
            if (string.IsNullOrWhiteSpace(baseFolderName))
            {
                baseFolderName = System.IO.Path.GetTempPath();
            }
            if (!Directory.Exists(baseFolderName))
            {
                throw new Exception(
                    "指定されたフォルダーが見つかりません。" +
                    "指定された値 [" + baseFolderName + "]");
            }

            int processID = 0;
            // The Process object is disposed right after its ID is read, because only the number
            // is needed.
            using (var thisProc = System.Diagnostics.Process.GetCurrentProcess())
            {
                processID = thisProc.Id;
            }
            int threadID = System.Threading.Thread.CurrentThread.ManagedThreadId;

            // For prefix "safeFileOperation", process 4660 and thread 10 this gives
            // "safeFileOperation~1234~a", and the first candidate folder is
            // "safeFileOperation~1234~a~0".
            string fmt1 = $"{prefix}~{(processID):x}~{(threadID):x}";
            string sFolderPath = "";
            try
            {
                // Up to 0x100000 (1,048,576) counter values are tried; the first name with no
                // existing folder is created and kept.
                for (int i = 0; i < 0x100000; i++)
                {
                    var n = $"{fmt1}~{(i):x}";
                    // IO.Path is written in full because inside this class the Path property hides
                    // the Path class.
                    sFolderPath = IO.Path.Combine(baseFolderName, n);
                    if (!Directory.Exists(sFolderPath))
                    {
                        Directory.CreateDirectory(sFolderPath);
                        mPath = sFolderPath;
                        break;
                    }
                }
                // mPath is still empty only when every candidate existed. The bare exception jumps
                // to the catch, which reports it in the same way as a creation failure, with
                // sFolderPath naming the last candidate tried.
                if (string.IsNullOrEmpty(mPath))
                {
                    throw new Exception();
                }
            }
            catch
            {
                throw new Exception(
                    "作業フォルダーの作成に失敗しました。" +
                    "指定された値 [" + sFolderPath + "]");
            }
        }

        /// <summary>作業フォルダーのフルパス名を取得する</summary>
        public string Path
        {
            get { return mPath; }
        }

        /// <summary>
        /// Disposeパターンによるリソースの解放
        /// <para>破棄(Dispose)する。</para>
        /// <para>破棄(Dispose)した後は使用できなくなる。</para>
        /// dst:メソッド説明＝Disposeパターンによるリソースの解放
        /// <para>指定された作業フォルダー(セーフ)を破棄(Dispose)する。</para>
        /// </summary>
        public void Dispose()
        {
            // The lock and the disposed flag make repeated or concurrent Dispose calls delete only
            // once.
            lock (thisForLock)
            {
                if (disposed)
                {
                    return;
                }
                Dispose(true);
                // このオブジェクトに対する Dispose を呼び出してもらう必要がある。ファイナライザを迂回する
                System.GC.SuppressFinalize(this);
                disposed = true;
            }
        }

        /// <summary>
        /// リソースの解放
        /// <para>マネージドリソースを解放し、管理されていないリソースを解放して、Disposeメソッドをオーバーライドします。</para>
        /// <para>呼び出し時にガーベジコレクションが作用していない場合は、false がパラメーターとして渡され、それ以上の作用は実行されません。</para>
        /// dst:メソッド説明＝リソースの解放
        /// <para>指定された作業フォルダー(セーフ)を破棄(Dispose)する。</para>
        /// <para>ガーベジコレクションが作用していない場合はfalseが渡されこれ以上作用しない。</para>
        /// <para>ファイナライザから呼ばれた場合はfalseが渡されこれ以上作用しない。</para>
        /// <para>その場合、作業フォルダーが作業ディレクトリの場合にはエラーが発生しリソースの解放に失敗する。</para>
        /// dst:param_disposing=falseが渡されこれ以上作用しない
        /// <para>ガーベジコレクションが作用していない場合はfalseが渡されこれ以上作用しない。</para>
        /// <para>ファイナライザから呼ばれた場合はfalseが渡されこれ以上作用しない。</para>
        /// <para>その場合、作業フォルダーが作業ディレクトリの場合にはエラーが発生しリソースの解放に失敗する。</para>
        /// </summary>
        /// <param name="disposing">ガーベジコレクションが作用中の場合はtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            bool success = false;
            try
            {
                // A missing folder counts as success, so an empty mPath or a folder that is
                // already gone needs no retry. The disposing flag is never checked, so the
                // finalizer deletes the folder too.
                if (Directory.Exists(mPath))
                {
                    Directory.Delete(mPath, true);
                }
                success = true;
            }
            catch
            {
            }
            if (!success)
            {
                // A recursive delete can throw while an entry inside is in use. The retry first
                // waits 1000 ms, then passes a 60 × 1000 = 60000 ms timeout and the 1000 ms wait
                // to Standard.Retry; Dispose does not wait for this task.
                Task.Run(() =>
                {
                    Task.Delay(RETRY_DELETE_WORK_FOLDER_WAIT_TIME).Wait();
                    Standard.Retry(() =>
                    {
                        try
                        {
                            if (Directory.Exists(mPath))
                            {
                                Directory.Delete(mPath, true);
                            }
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    }, RETRY_DELETE_WORK_FOLDER_MAX_TIMEOUT, RETRY_DELETE_WORK_FOLDER_WAIT_TIME);
                });
            }
        }

        /// <summary>
        /// ファイナライザ
        /// <para>マネージドリソースを解放し、管理されていないリソースを解放して、Dispose メソッドをオーバーライドします。</para>
        /// <para>呼び出し時にガーベジコレクションが作用していない場合は、false がパラメーターとして渡され、それ以上の作用は実行されません。</para>
        /// dst:メソッド説明＝ファイナライザ
        /// <para>指定された作業フォルダー(セーフ)を破棄(Dispose)する。</para>
        /// <para>ガーベジコレクションが作用していない場合はfalseが渡されこれ以上作用しない。</para>
        /// <para>ファイナライザから呼ばれた場合はfalseが渡されこれ以上作用しない。</para>
        /// <para>その場合、作業フォルダーが作業ディレクトリの場合にはエラーが発生しリソースの解放に失敗する。</para>
        /// </summary>
        ~SafeWorkFolder()
        {
            // Runs only when Dispose was never called, because Dispose suppresses finalization.
            Dispose(false);
        }
    }
}
