/*
 * Holds one file open with read-write access and no sharing for the object's whole lifetime, so no
 * other handle can open it until disposal. The constructor chooses how to open it from OpenMode;
 * in CreateNew it builds numbered alternative names from a sequence-suffix format until one can be
 * created or about three seconds pass. ExtractToFile copies the held file's bytes out to another
 * file. WriteBackFromFile copies the other way, first saving a backup in a SafeWorkFolder under
 * the constructor's base folder so the held file can be refilled if the copy fails. Disposal
 * closes the stream and retries in the background when closing throws.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Library.IO
{
    /// <summary>
    /// db:クラス説明＝セーフファイル操作
    /// <para>指定されたファイルを排他的に開いて作業を行います。</para>
    /// <para>開いたファイルは破棄(Dispose)されます。</para>
    /// </summary>
    /// <seealso cref="Library.Base" />
    /// <seealso cref="System.IDisposable" />
    public class SafeFileOperation : Base, IDisposable
    {
        /// <summary>db:項目説明＝CloseかDisposeでセーフファイルを開くためのリトライ時間（ミリ秒）</summary>
        private static readonly int RETRY_SAFE_FILE_CLOSE_WAIT_TIME = 200;
        /// <summary>db:項目説明＝CloseかDisposeでセーフファイルを開くためのリトライ回数</summary>
        private static readonly int RETRY_SAFE_FILE_CLOSE_MAX_COUNT = 150;
        /// <summary>db:項目説明＝CloseかDisposeでセーフファイルを開くためのリトライのタイムアウト（ミリ秒）</summary>
        private static readonly int RETRY_SAFE_FILE_CLOSE_MAX_TIMEOUT = RETRY_SAFE_FILE_CLOSE_WAIT_TIME * RETRY_SAFE_FILE_CLOSE_MAX_COUNT;
        /// <summary>db:項目説明＝セーフファイルを開くためのタイムアウト（ミリ秒）</summary>
        private static readonly int RETRY_SAFE_FILE_OPEN_MAX_TIMEOUT = 3000;
        /// <summary>db:項目説明＝バッファのある作業途中のデータのダンプファイルのバッファサイズ</summary>
        private static readonly int SAFE_FILE_BUFFER_SIZE = 65536;
        /// <summary>db:項目説明＝ファイルが既に存在した場合の既定の連番書式</summary>
        private static readonly string DefaultSequenceNoSuffixFormatWhenFileExists = " ({1})";
        /// <summary>db:項目説明＝波括弧 "{~}" 検出用の正規表現</summary>
        private static readonly Regex mReBrace = new Regex(@"\{\d*([^\}]*)\}");

        /// <summary>セーフファイル</summary>
        private FileStream mSafeFs = null;
        /// <summary>セーフファイル名</summary>
        private string mSafeFileName = null;

        /// <summary>
        /// セーフファイルを開くための方法を表す定数
        /// </summary>
        public enum OpenMode
        {
            /// <summary>作業フォルダー(セーフ)を開く</summary>
            Open = 0,
            /// <summary>作業フォルダー(セーフ)を開く。存在しなければ作成する</summary>
            OpenOrCreate = 1,
            /// <summary>作業フォルダー(セーフ)を作成する。同じパス名が存在した場合には連番を付ける</summary>
            CreateNew = 2
        }

        /// <summary>
        /// コンストラクタ
        /// <para>作業フォルダー(セーフ)からフォルダーを開くための初期化をします。作業フォルダー(セーフ)は破棄(Dispose)されます。</para>
        /// <code>
        /// // デスクトップ
        /// string baseWorkFolderName = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        /// // ドキュメント
        /// string baseWorkFolderName = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        /// // ユーザープロファイル
        /// string baseWorkFolderName = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        /// // 一時フォルダー
        /// string baseWorkFolderName = System.IO.Path.GetTempPath();
        /// </code>
        /// </summary>
        /// <param name="fileName">作業フォルダー(セーフ)から開くファイル名</param>
        /// <param name="baseWorkFolderName">作業フォルダーの基底フォルダー</param>
        /// <param name="sequenceNoSuffixFormatWhenFileExists">指定された作業フォルダー(セーフ)が既に存在した場合、指定された連番書式を付ける。</param>
        /// <param name="openMode">作業フォルダー(セーフ)からフォルダーを開くための動作指定。<see cref="OpenMode"/></param>
        /// <returns>作業フォルダー(セーフ)破棄した後でフォルダー(セーフ)を開く</returns>
        /// <exception cref="Exception">
        /// <para>作業フォルダーからファイルが見つかりませんでした。</para>
        /// <para>ファイルの作成に失敗しました。</para>
        /// </exception>
        public SafeFileOperation(string fileName, string baseWorkFolderName = "", OpenMode openMode = OpenMode.OpenOrCreate, string sequenceNoSuffixFormatWhenFileExists = null)
        {
            // The parent folder of fileName is created first so that every mode can create or open
            // the file; a bare file name gives an empty folder name and skips this step, and the
            // same value later prefixes the numbered names in CreateNew.
            string wFolderName = System.IO.Path.GetDirectoryName(fileName);
            if (!string.IsNullOrWhiteSpace(wFolderName))
            {
                if (!Directory.Exists(wFolderName))
                {
                    Directory.CreateDirectory(wFolderName);
                }
            }

            // Kept for WriteBackFromFile, which passes it to SafeWorkFolder; an empty value makes
            // that class fall back to the system temp folder.
            mBaseWorkFolderName = baseWorkFolderName;

            // Without a caller format the default " ({1})" is used, so the first numbered
            // alternative of a.csv is "a (1).csv".
            if (string.IsNullOrEmpty(sequenceNoSuffixFormatWhenFileExists))
            {
                sequenceNoSuffixFormatWhenFileExists = DefaultSequenceNoSuffixFormatWhenFileExists;
            }
            else
            {
                // インデックス指定波括弧 "{~}" を引数指定波括弧 "{~}" に変換する
                sequenceNoSuffixFormatWhenFileExists = mReBrace.Replace(sequenceNoSuffixFormatWhenFileExists, delegate (Match m)
                {
                    // Each brace group is rewritten to index 1 and keeps any text after the
                    // digits: "_{0:000}" becomes "_{1:000}", so the sequence number, which is
                    // argument 1 in the format built below, fills it (3 gives "_003").
                    return "{1" + m.Groups[1].Value + "}";
                });
            }

            // A format with no brace group at all, such as "-", gets the default appended ("-
            // ({1})"), so every candidate name still carries its number and differs from the
            // others.
            if (!mReBrace.IsMatch(sequenceNoSuffixFormatWhenFileExists))
            {
                sequenceNoSuffixFormatWhenFileExists += DefaultSequenceNoSuffixFormatWhenFileExists;
            }

            // isOpen stays false for Open on a missing file and for any mode the switch does not
            // handle; both lead to the exception at the end.
            bool isOpen = false;
            switch (openMode)
            {
                case OpenMode.OpenOrCreate:
                    // The lambda reports success through its return value, and isOpen takes the
                    // result of Standard.Retry. Because of FileShare.None, the FileStream
                    // constructor throws while another handle has the file, and the catch turns
                    // that into false.
                    isOpen = Standard.Retry(() =>
                    {
                        try
                        {
                            mSafeFs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                            // The name is recorded only after the stream exists, so SafeFileName
                            // stays null when opening fails.
                            mSafeFileName = fileName;
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    });
                    break;

                case OpenMode.Open:
                    // Open never creates the file: when it is absent no attempt is made and the
                    // constructor throws below.
                    if (File.Exists(fileName))
                    {
                        isOpen = Standard.Retry(() =>
                        {
                            try
                            {
                                mSafeFs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                                mSafeFileName = fileName;
                            }
                            catch
                            {
                                return false;
                            }
                            return true;
                        });
                    }
                    break;

                case OpenMode.CreateNew:
                    // The name is split into stem and extension so the number lands before the
                    // extension; once the folder is joined back onto the stem, the format
                    // arguments are {0} folder and stem, {1} sequence number and {2} extension.
                    string fFileNameWithoutExt = System.IO.Path.GetFileNameWithoutExtension(fileName);
                    string fExt = System.IO.Path.GetExtension(fileName);
                    string sFilename = "";
                    if (0 < wFolderName.Length)
                    {
                        fFileNameWithoutExt = Path.Combine(wFolderName, fFileNameWithoutExt);
                    }
                    // For "out\a.csv" with the default suffix, sFormat is "{0} ({1}){2}", and i =
                    // 2 yields "out\a (2).csv".
                    string sFormat = @"{0}" + sequenceNoSuffixFormatWhenFileExists + @"{2}";

                    // The search is bounded by time, not by count: the delay task completes after
                    // RETRY_SAFE_FILE_OPEN_MAX_TIMEOUT (3000 ms), and the check at the top of each
                    // pass then ends the loop with isOpen still false.
                    Task timeout = Task.Delay(RETRY_SAFE_FILE_OPEN_MAX_TIMEOUT);
                    foreach (int i in Standard.Range(int.MaxValue))
                    {
                        if (timeout.IsCompleted)
                        {
                            break;
                        }
                        try
                        {
                            // Index 0 tries the name exactly as given, and only later indexes use
                            // the format. A malformed format makes string.Format throw, and that
                            // is reported at once instead of being retried.
                            sFilename = 0 < i ? string.Format(sFormat, fFileNameWithoutExt, i, fExt) : fileName;
                        }
                        catch
                        {
                            throw new Exception("ファイル名の作成に失敗しました。 " + sequenceNoSuffixFormatWhenFileExists);
                        }
                        try
                        {
                            // FileMode.CreateNew throws when the name already exists, so a taken
                            // name simply moves on to the next index; any other creation failure
                            // is passed over in the same way until the time runs out.
                            mSafeFs = new FileStream(sFilename, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
                            mSafeFileName = sFilename;
                            isOpen = true;
                            break;
                        }
                        catch
                        {
                        }
                    }
                    break;
            }
            // All modes reach this single check, so a constructed instance always holds an open
            // stream.
            if (!isOpen)
            {
                throw new Exception("ファイルオープンに失敗しました。" +
                    "指定された値 [" + fileName + "]");
            }
        }

        /// <summary>セーフファイル名を取得する</summary>
        public string SafeFileName
        {
            // In CreateNew mode this can differ from the requested name, so callers must read the
            // name actually used from here.
            get { return mSafeFileName; }
        }

        /// <summary>
        /// 抽出ファイルの書き込みを行う。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <exception cref="Exception">ファイルオープンに失敗しました。</exception>
        public void ExtractToFile(string fileName)
        {
            FileStream tFs = null;
            // The target is created or truncated with exclusive access. tFs stays null unless an
            // attempt succeeds, and the check below relies on that rather than on the result of
            // Retry.
            Standard.Retry(() =>
            {
                try
                {
                    tFs = new FileStream(fileName, FileMode.Create,
                        FileAccess.Write, FileShare.None);
                }
                catch
                {
                    return false;
                }
                return true;
            });
            if (tFs == null)
            {
                throw new Exception("ファイルオープンに失敗しました。" +
                    "指定された値 [" + fileName + "]");
            }

            using (tFs)
            {
                long tLen = mSafeFs.Length;
                long tPos = 0;
                // The target is sized to the source length in one step before the chunked copy.
                // Both streams are rewound because the held stream's position is left wherever an
                // earlier copy stopped.
                tFs.SetLength(tLen);
                tFs.Seek(0, SeekOrigin.Begin);
                mSafeFs.Seek(0, SeekOrigin.Begin);

                byte[] buffer = new byte[SAFE_FILE_BUFFER_SIZE];
                // The loop counts the bytes actually read, so a last partial chunk is written at
                // its true length; 70000 bytes are copied as 65536 and then 4464.
                while (tPos < tLen)
                {
                    int readLen = mSafeFs.Read(buffer, 0, buffer.Length);
                    tFs.Write(buffer, 0, readLen);
                    tPos += readLen;
                }
            }
        }

        /// <summary>
        /// 抽出ファイルをロールバックする。この操作は復帰不能。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <exception cref="Exception">ファイルオープンに失敗しました。</exception>
        public void WriteBackFromFile(string fileName)
        {
            string backupFilename = "";
            // The backup lives in a new work folder under mBaseWorkFolderName, and that folder is
            // deleted when the using block ends, so the backup exists only for the length of this
            // call.
            using (SafeWorkFolder safeFolder
                = new SafeWorkFolder(mBaseWorkFolderName, "safeFileOperation"))
            {
                backupFilename = Path.Combine(safeFolder.Path, "backup");
                // The current contents are copied out before anything is overwritten; the catch
                // below restores from this copy.
                ExtractToFile(backupFilename);
                FileStream fromFs = null;
                Standard.Retry(() =>
                {
                    try
                    {
                        // The source is opened read-only and unshared. As in ExtractToFile,
                        // failure is decided by the null check, not by the result of Retry.
                        fromFs = new FileStream(fileName, FileMode.Open,
                            FileAccess.Read, FileShare.None);
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                });
                if (fromFs == null)
                {
                    throw new Exception(
                        "ファイルオープンに失敗しました。" +
                        "指定された値 [" + fileName + "]");
                }

                // The copy is a lambda so the same code can run for the source and, after a
                // failure, for the backup. It disposes whichever stream it is given, and SetLength
                // first trims the held file when the new content is shorter.
                Action<FileStream> action = fromFs_ =>
                  {
                      using (fromFs_)
                      {
                          long tLen = fromFs_.Length;
                          long tPos = 0;
                          mSafeFs.SetLength(tLen);
                          mSafeFs.Seek(0, SeekOrigin.Begin);
                          fromFs_.Seek(0, SeekOrigin.Begin);

                          byte[] buffer = new byte[SAFE_FILE_BUFFER_SIZE];
                          while (tPos < tLen)
                          {
                              int readLen = fromFs_.Read(buffer, 0, buffer.Length);
                              mSafeFs.Write(buffer, 0, readLen);
                              tPos += readLen;
                          }
                      }
                  };
                try
                {
                    action(fromFs);
                }
                catch (Exception e)
                {
                    // If copying from the source fails partway, the held file is refilled from the
                    // backup. A failure of this restore is ignored, so the exception rethrown is
                    // the one from the first copy.
                    try
                    {
                        action(new FileStream(backupFilename, FileMode.Open,
                            FileAccess.Read, FileShare.None));
                    }
                    catch
                    {
                    }
                    throw e;
                }
            }
        }

        /// <summary>指定された作業フォルダー(セーフ)の基底フォルダー</summary>
        private string mBaseWorkFolderName = "";
        /// <summary>同期用オブジェクト</summary>
        private readonly Object thisForLock = new Object();

        /// <summary>重複 Dispose の呼び出しを検出する</summary>
        private bool disposed = false;

        /// <summary>
        /// src:IDisposableパターンによるリソースの解放
        /// <para>破棄(Dispose)する。</para>
        /// <para>破棄(Dispose)した後は使用できなくなる。</para>
        /// dst:メソッド説明＝IDisposableパターンによるリソースの解放
        /// <para>指定された作業フォルダー(セーフ)を破棄(Dispose)する。</para>
        /// </summary>
        public void Dispose()
        {
            // The lock and the disposed flag make repeated or concurrent Dispose calls close the
            // stream only once, and finalization is suppressed after the first call.
            lock (thisForLock)
            {
                if (disposed)
                {
                    return;
                }
                Dispose(true);
                System.GC.SuppressFinalize(this);
                disposed = true;
            }
        }

        /// <summary>
        /// src:リソースの解放
        /// <para>マネージドリソースを解放し、管理されていないリソースを解放して、Dispose メソッドをオーバーライドします。</para>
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
            try
            {
                // The disposing flag is never checked, so the finalizer path closes the stream as
                // well. If the constructor threw, mSafeFs is null: the call throws, the catch
                // swallows it, and no retry follows because the field is null.
                mSafeFs.Dispose();
                mSafeFs = null;
            }
            catch
            {
            }
            // mSafeFs is still set only when Dispose threw. Closing is then retried on a
            // background task after a first 200 ms wait, passing RETRY_SAFE_FILE_CLOSE_MAX_TIMEOUT
            // (200 × 150 = 30000 ms) and the 200 ms wait to Standard.Retry. Dispose returns
            // without waiting for that task.
            if (mSafeFs != null)
            {
                Task.Run(() =>
                {
                    Task.Delay(RETRY_SAFE_FILE_CLOSE_WAIT_TIME).Wait();
                    Standard.Retry(() =>
                    {
                        try
                        {
                            mSafeFs.Dispose();
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    },RETRY_SAFE_FILE_CLOSE_MAX_TIMEOUT,RETRY_SAFE_FILE_CLOSE_WAIT_TIME);
                });
            }
        }

        /// <summary>
        /// src:ファイナライザ
        /// <para>マネージドリソースを解放し、管理されていないリソースを解放して、Dispose メソッドをオーバーライドします。</para>
        /// <para>呼び出し時にガーベジコレクションが作用していない場合は、false がパラメーターとして渡され、それ以上の作用は実行されません。</para>
        /// dst:メソッド説明＝ファイナライザ
        /// <para>指定された作業フォルダー(セーフ)を破棄(Dispose)する。</para>
        /// <para>ガーベジコレクションが作用していない場合はfalseが渡されこれ以上作用しない。</para>
        /// <para>ファイナライザから呼ばれた場合はfalseが渡されこれ以上作用しない。</para>
        /// <para>その場合、作業フォルダーが作業ディレクトリの場合にはエラーが発生しリソースの解放に失敗する。</para>
        /// </summary>
        ~SafeFileOperation()
        {
            // Runs only when Dispose was never called, because Dispose suppresses finalization.
            Dispose(false);
        }
    }
}
