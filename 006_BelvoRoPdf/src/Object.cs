/*
 * Runs PDF work in a separate module process and talks to it. The constructor finds and starts the
 * module executable with a random eight-character key. It then opens two small shared memory
 * blocks, one for progress and one for a cancel flag, whose names carry that key. Each public
 * command resets progress and cancel, packs its arguments into a DataClass, writes it to the
 * module's standard input as Base64 ended by a blank line, and waits for the reply that the output
 * handlers decode and queue. Only one command runs at a time per instance, and waiting gives up
 * once progress has stood still for ten seconds.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Library;
using BelvoRo.Data;

namespace BelvoRo.Pdf
{
    /// <summary>
    /// Pdfオブジェクトクラス
    /// </summary>
    public class Object : IDisposable
    {
        /// <summary>
        /// モジュールを判定するときのモジュール名
        /// </summary>
        private static readonly string ModuleName = "BelvoRo.Pdf";

        /// <summary>
        /// モジュールが格納されるフォルダ名
        /// </summary>
        private static readonly string ModuleFolder = ModuleName;

        /// <summary>
        /// モジュールのファイル名
        /// </summary>
        private static readonly string ModuleFileName = $"{ModuleName}.Module.exe";

        /// <summary>
        /// 少しだけ待つ時間
        /// </summary>
        private static readonly int WaitLittleMilliSecond = 5;

        /// <summary>
        /// モジュールが終了するまで待つ時間
        /// </summary>
        private static readonly int WaitUntilEndMilliSecond = 3000;

        /// <summary>
        /// モジュールからの処理結果を待つ時間
        /// </summary>
        private static readonly int WaitUntilReceiveResultMilliSecond = 10000;

        /// <summary>
        /// 結果の受信をリトライするときの待ち時間
        /// </summary>
        private static readonly int WaitRetryReceiveResultMilliSecond = 33;

        /// <summary>
        /// 共有メモリアクセスのミューテックスで待ちが大量発生しないようにする待ち時間
        /// </summary>
        private static readonly int WaitRetryMutexMillisecond = 17;

        /// <summary>
        /// 共有メモリアクセスのミューテックスで待ち時間にゆらぎを入れる時間の幅
        /// </summary>
        private static readonly int WaitRetryMutexFluctuatingRangeMillisecond = 10;

        /// <summary>
        /// 共有メモリアクセスのミューテックス名
        /// </summary>
        private static readonly string MutexName = ModuleName;

        /// <summary>
        /// 共有メモリ（キャンセル）名
        /// </summary>
        private static readonly string SharedMemoryNameCancel = $"{ModuleName}.Cancel";

        /// <summary>
        /// 共有メモリ（進捗）名
        /// </summary>
        private static readonly string SharedMemoryNameProgress = $"{ModuleName}.Progress";

        /// <summary>
        /// 共有メモリのバッファサイズ
        /// </summary>
        private static readonly int SharedMemoryBufferSize = 64;

        /// <summary>
        /// 乱数
        /// </summary>
        private static Random mRandom = new Random();

        /// <summary>
        /// Pdfモジュールプロセス
        /// </summary>
        private Process mPdfModuleProcess;

        /// <summary>
        /// Pdfモジュールからの応答
        /// </summary>
        private ConcurrentQueue<DataClass> mPdfModuleResponses;

        /// <summary>
        /// Pdfモジュールの処理中フラグ
        /// </summary>
        private bool mPdfModuleIsBusy;

        /// <summary>
        /// タイムアウトしたコマンドに対して後から届く応答の数
        /// </summary>
        private int mStaleResponseCount;

        /// <summary>
        /// ロック用オブジェクト
        /// </summary>
        private object mLock;

        /// <summary>
        /// データのセーブ/ロード
        /// </summary>
        private DataSaveLoadClass mDataSaveLoad;

        /// <summary>
        /// 共有メモリ名（キャンセル）
        /// </summary>
        private string mSharedMemoryNameCancel = SharedMemoryNameCancel;

        /// <summary>
        /// 共有メモリ名（進捗）
        /// </summary>
        private string mSharedMemoryNameProgress = SharedMemoryNameProgress;

        /// <summary>
        /// 共有メモリ（進捗）
        /// </summary>
        private MemoryMappedFile mSharedMemoryProgress;

        /// <summary>
        /// 共有メモリ（キャンセル）
        /// </summary>
        private MemoryMappedFile mSharedMemoryCancel;

        /// <summary>
        /// アクセサ（共有メモリ（進捗））
        /// </summary>
        private MemoryMappedViewAccessor mAccessorProgress;

        /// <summary>
        /// アクセサ（共有メモリ（キャンセル））
        /// </summary>
        private MemoryMappedViewAccessor mAccessorCancel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Object()
        {
            // CreateProcess has to run first because it appends the key to both shared memory
            // names. Opening before it would attach to the unkeyed names "BelvoRo.Pdf.Progress"
            // and "BelvoRo.Pdf.Cancel" instead of the keyed ones that match the -id given to the
            // process.
            CreateProcess();

            // Both blocks are 64 bytes. Progress uses the first 8 bytes and cancel the first byte,
            // as WriteProgress and Cancel show.
            mSharedMemoryProgress = OpenSharedMemory(mSharedMemoryNameProgress);
            mSharedMemoryCancel = OpenSharedMemory(mSharedMemoryNameCancel);
            
            // These accessors stay open for the object's whole lifetime, and every progress and
            // cancel read or write goes through them. Dispose(true) releases them before the
            // mapped files they view.
            mAccessorProgress = mSharedMemoryProgress.CreateViewAccessor();
            mAccessorCancel = mSharedMemoryCancel.CreateViewAccessor();
        }

        /// <summary>
        /// 共有メモリを開く。Mono の名前付き共有メモリは 1 プロセス内だけなので、Windows 以外では
        /// 一時フォルダーの同名ファイルで裏付けし、モジュールも同じファイルを開く。
        /// </summary>
        private static MemoryMappedFile OpenSharedMemory(string name)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // CreateOrOpen attaches to an existing mapping of this name if there is one,
                // otherwise it creates a new 64-byte mapping.
                return MemoryMappedFile.CreateOrOpen(name, SharedMemoryBufferSize);
            }
            // The backing file is the temporary folder plus the keyed name, for example
            // /tmp/BelvoRo.Pdf.Progress.1a2b3c4d. OpenOrCreate reuses such a file if it already
            // exists, and Dispose(true) deletes it afterwards.
            return MemoryMappedFile.CreateFromFile(Path.Combine(Path.GetTempPath(), name), FileMode.OpenOrCreate, null, SharedMemoryBufferSize);
        }

        /// <summary>
        /// プロセスを作る
        /// </summary>
        private void CreateProcess()
        {
            // A host with no entry assembly (a test runner's domain) looks in its domain's base folder.
            var appDir = Assembly.GetEntryAssembly() is Assembly entryAssembly ? Path.GetDirectoryName(entryAssembly.Location) : AppDomain.CurrentDomain.BaseDirectory;

            // The executable is looked for next to the entry assembly first, then in the
            // BelvoRo.Pdf subfolder. The first existing path wins.
            var fileName = new string[] { Library.IO.Path.Combine(appDir, ModuleFileName), Library.IO.Path.Combine(appDir, ModuleFolder, ModuleFileName), }
                            .FirstOrDefault(x => File.Exists(x));
            // FirstOrDefault returns null when neither candidate exists. The constructor then
            // fails here, before any process or shared memory has been created.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new Exception($"Pdfモジュールファイルが存在しません。 {ModuleFileName}");
            }

            // The key is the first 8 hex digits of a new GUID. It is passed to the module as -id
            // and suffixed onto both shared memory names, for example
            // "BelvoRo.Pdf.Cancel.1a2b3c4d".
            var key = Guid.NewGuid().ToString().Substring(0, 8);

            this.mPdfModuleIsBusy = true;
            this.mLock = new object();
            // The DataSaveLoadClass and the queue are created before the process starts, because
            // the output handlers use both as soon as the first reply line arrives.
            this.mDataSaveLoad = new DataSaveLoadClass();
            this.mPdfModuleResponses = new ConcurrentQueue<DataClass>();

            // Standard input carries commands, and both output streams carry replies.
            // UseShellExecute must be false for redirection to work, and CreateNoWindow keeps the
            // module from opening a console window.
            var processStartInfo = new ProcessStartInfo
            {
                FileName = fileName,
                Arguments = $"-id \"{key}\"",
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };

            // Each stream has its own line buffer, captured by its handler, so replies arriving on
            // the two streams are built up separately.
            var stdoutLines = new List<string>();
            var stderrLines = new List<string>();

            this.mPdfModuleProcess = new Process
            {
                StartInfo = processStartInfo,
            };
            // Lines arrive on a thread-pool thread. The queue is concurrent because
            // SendCommandToPdfModuleAndReceiveResult dequeues from it on the caller's thread.
            this.mPdfModuleProcess.OutputDataReceived += (s, dataReceive) =>
            {
                // A null line means the stream has closed, so nothing is buffered for it.
                if (dataReceive.Data == null) { return; }
                stdoutLines.Add(dataReceive.Data);
                // An empty line ends one reply. The buffered Base64 lines, including the blank
                // one, are joined with no separator, so "AAAA", "BBBB", "" becomes "AAAABBBB"
                // before decoding.
                if (dataReceive.Data == string.Empty)
                {
                    // LoadPdfModuleResult swallows decode and parse errors, so a malformed
                    // message still produces a response: an empty DataClass.
                    mPdfModuleResponses.Enqueue(LoadPdfModuleResult(string.Join(string.Empty, stdoutLines)));
                    // Without this clear, the next reply would start with the previous reply's
                    // text and fail to decode.
                    stdoutLines.Clear();
                }
            };
            // Standard error is framed the same way and feeds the same queue. A reply written
            // there is returned to the waiting command exactly like one from standard output.
            this.mPdfModuleProcess.ErrorDataReceived += (s, dataReceive) =>
            {
                if (dataReceive.Data == null) { return; }
                stderrLines.Add(dataReceive.Data);
                if (dataReceive.Data == string.Empty)
                {
                    mPdfModuleResponses.Enqueue(LoadPdfModuleResult(string.Join(string.Empty, stderrLines)));
                    stderrLines.Clear();
                }
            };
            this.mPdfModuleProcess.Start();
            // The handlers are attached before asynchronous reading begins. Both Begin calls must
            // follow Start, or they throw.
            this.mPdfModuleProcess.BeginOutputReadLine();
            this.mPdfModuleProcess.BeginErrorReadLine();
            // From here on, commands are accepted; SendCommandToPdfModuleAndReceiveResult rejects
            // calls while this flag is true.
            this.mPdfModuleIsBusy = false;

            // The suffix is applied here, before the constructor opens the shared memory. This
            // gives each instance its own progress and cancel blocks.
            if (!string.IsNullOrWhiteSpace(key))
            {
                this.mSharedMemoryNameCancel += $".{key}";
                this.mSharedMemoryNameProgress += $".{key}";
            }

            return;
        }

        /// <summary>
        /// ディポーザブルパターンの実装
        /// </summary>
        public void Dispose()
        {
            // The lock and the disposed flag make a second Dispose return at once. Concurrent
            // callers are serialised, so the process and memory are released only once.
            lock (thisForLock)
            {
                if (disposed)
                {
                    return;
                }
                Dispose(true);
                // This stops the finalizer from running Dispose(false) later on an object that is
                // already cleaned up.
                GC.SuppressFinalize(this);
                // The flag is set only after cleanup finishes. If Dispose(true) throws, the flag
                // stays false and a later Dispose tries again.
                disposed = true;
            }
            return;
        }

        /// <summary>
        /// ディポーザブルパターンの実装
        /// </summary>
        private readonly object thisForLock = new object();

        /// <summary>
        /// ディポーザブルパターンの実装
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// ディポーザブルパターンの実装
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Close runs on both paths, including the finalizer, so the module process is shut
            // down even when Dispose was never called.
            Close();

            // The accessors and mapped files are released only on the explicit Dispose path. Each
            // release is wrapped in its own try, so one failure does not stop the rest.
            if (disposing)
            {
                try { mAccessorCancel?.Dispose(); } catch { }
                try { mAccessorProgress?.Dispose(); } catch { }
                try { mSharedMemoryCancel?.Dispose(); } catch { }
                try { mSharedMemoryProgress?.Dispose(); } catch { }
                // Only non-Windows platforms leave backing files in the temporary folder. The
                // keyed names make these paths unique to this instance.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    try { File.Delete(Path.Combine(Path.GetTempPath(), mSharedMemoryNameCancel)); } catch { }
                    try { File.Delete(Path.Combine(Path.GetTempPath(), mSharedMemoryNameProgress)); } catch { }
                }
            }
            return;
        }

        /// <summary>
        /// ディポーザブルパターンの実装
        /// </summary>
        ~Object()
        {
            // With false, Close still runs, but the accessors, mapped files and backing files are
            // not touched.
            Dispose(false);
            return;
        }

        /// <summary>
        /// パラメータを標準入力に書く
        /// </summary>
        /// <param name="parameterData"></param>
        private void ProcessStdinWriteParameterData(DataClass parameterData)
        {
            // A missing or exited process is reported as an exception instead of writing into a
            // closed pipe.
            if (this.mPdfModuleProcess == null || this.mPdfModuleProcess.HasExited)
            {
                throw new Exception("Pdfモジュールは起動していません。");
            }

            // The DataClass is saved to text, encoded as UTF-8, then as Base64 with a line break
            // every 76 characters. A non-empty payload therefore never yields an empty line, so a
            // blank line can safely serve as the terminator.
            var parametersBase64 = Convert.ToBase64String(
                Encoding.UTF8.GetBytes(mDataSaveLoad.GetSaveString(parameterData, string.Empty)),
                Base64FormattingOptions.InsertLineBreaks);

            mPdfModuleProcess.StandardInput.WriteLine(parametersBase64);
            // This blank line ends the message, the same framing the output handlers expect for
            // replies.
            mPdfModuleProcess.StandardInput.WriteLine(string.Empty);

            return;
        }

        /// <summary>
        /// クローズする
        /// </summary>
        private void Close()
        {
            // A polite shutdown is tried only while the process is still running.
            if (this.mPdfModuleProcess != null && !this.mPdfModuleProcess.HasExited)
            {
                try
                {
                    // The End command is written directly rather than through
                    // SendCommandToPdfModuleAndReceiveResult. It is sent even while another
                    // command is marked busy, and no reply is awaited.
                    var data = new DataClass();
                    data.AddData("End", "command");
                    ProcessStdinWriteParameterData(data);

                    // Retry gets the exit check, 3000 ms and 5 ms. A false result is treated as
                    // the module not having exited in time.
                    var ret = Library.Standard.Retry(() =>
                    {
                        if (this.mPdfModuleProcess.HasExited) { return true; }
                        return false;
                    },
                    WaitUntilEndMilliSecond,
                    WaitLittleMilliSecond);
                    if (!ret)
                    {
                        // Kill is the fallback. Any exception from writing, waiting or killing is
                        // swallowed, so disposal always goes on to release the Process object.
                        this.mPdfModuleProcess.Kill();
                    }
                }
                catch
                {
                }
            }
            // The Process object is disposed and the field nulled, so any later command finds null
            // and throws the "not started" exception.
            if (this.mPdfModuleProcess != null)
            {
                try { this.mPdfModuleProcess.Dispose(); } catch { }
                this.mPdfModuleProcess = null;
            }

            return;
        }

        /// <summary>
        /// Pdfモジュールにコマンド送受信
        /// </summary>
        /// <param name="parameterData"></param>
        /// <returns></returns>
        private DataClass SendCommandToPdfModuleAndReceiveResult(DataClass parameterData)
        {
            // This is checked before the busy flag, so a dead module is reported as not running
            // rather than as busy.
            if (this.mPdfModuleProcess == null || this.mPdfModuleProcess.HasExited)
            {
                throw new Exception("Pdfモジュールは起動していません。");
            }

            // The check and the set happen under one lock, so of two concurrent callers only one
            // proceeds. The other gets an exception at once; calls are never queued.
            lock (this.mLock)
            {
                if (this.mPdfModuleIsBusy)
                {
                    throw new Exception("Pdfモジュールは実行中です。");
                }
                this.mPdfModuleIsBusy = true;
            }

            // The finally clears the busy flag on every exit, including a timeout or a failed
            // write, so one failed command does not block later ones.
            try
            {
                ProcessStdinWriteParameterData(parameterData);

                DataClass result = null;
                var ret = false;
                // The baseline is (0, 0), matching the WriteProgress(0, 0) that every public
                // command does first. An untouched progress block therefore does not count as
                // activity.
                var countProgressPrevious = 0;
                var maxProgressPrevious = 0;
                // This stopwatch measures time since progress last changed, not time since the
                // command was sent.
                var stopwatchProgress = Stopwatch.StartNew();

                // Each pass checks the reply queue first, then progress, then sleeps 33 ms. The
                // loop ends only with a reply or after 10000 ms without a progress change.
                while (true)
                {
                    // Stale replies belong to earlier commands that timed out. Example: command A
                    // times out and the count becomes 1. When command B runs, A's late reply is
                    // dequeued first and dropped, the count returns to 0, and B's own reply is
                    // returned.
                    if (mPdfModuleResponses.TryDequeue(out result))
                    {
                        // タイムアウトしたコマンドの応答は読み捨てる
                        if (0 < mStaleResponseCount)
                        {
                            mStaleResponseCount--;
                            continue;
                        }
                        // 結果が来たとき
                        ret = true;
                        // Any reply ends the wait, including an empty DataClass produced by a
                        // reply that failed to decode.
                        break;
                    }

                    // 結果が来ない場合は、進捗を確認して時間経過を判定

                    // 進捗を取得して前回と同じかどうかを調べる
                    var countProgress = 0;
                    var maxProgress = 0;
                    // GetProgress retries until it wins the shared mutex, so each poll can take
                    // longer than the 33 ms sleep alone.
                    GetProgress(ref countProgress, ref maxProgress);
                    // Any change in count or max counts as activity. Example: if the module writes
                    // (3, 10) at 9 s, the stopwatch restarts and the command may now wait until
                    // about 19 s. Progress that keeps changing lets a command run without limit.
                    if (countProgressPrevious != countProgress || maxProgressPrevious != maxProgress)
                    {
                        // 前回と違う場合は、応答があったとみなして時間カウントを再スタートする
                        countProgressPrevious = countProgress;
                        maxProgressPrevious = maxProgress;
                        stopwatchProgress.Restart();
                    }

                    // With no progress change at all, the wait ends after roughly 10000 ms, about
                    // 300 polls.
                    if (stopwatchProgress.ElapsedMilliseconds > WaitUntilReceiveResultMilliSecond)
                    {
                        break;
                    }

                    // This blocking wait keeps the method synchronous, so the caller's thread is
                    // held for the whole command.
                    Task.Delay(WaitRetryReceiveResultMilliSecond).Wait();
                }

                if (!ret)
                {
                    // The reply to this command may still arrive later. Counting it lets the next
                    // command discard that reply instead of returning it as its own result.
                    mStaleResponseCount++;
                    // 処理が指定時間以内に終わらないとき
                    throw new Exception("Pdfモジュールとの通信でタイムアウトが発生しました。");
                }
                // The reply DataClass is returned as decoded, and no status inside it is checked
                // here.
                return result;
            }
            finally
            {
                this.mPdfModuleIsBusy = false;
            }
        }

        /// <summary>
        /// ミューテックスのためのディレイのゆらぎ
        /// </summary>
        private void FluctuatingDelayForMutex()
        {
            // Random.Next excludes its upper bound, so the delay is 7 to 26 ms. The spread keeps
            // callers that lost the mutex together from retrying in lockstep.
            Task.Delay(mRandom.Next(WaitRetryMutexMillisecond - WaitRetryMutexFluctuatingRangeMillisecond, WaitRetryMutexMillisecond + WaitRetryMutexFluctuatingRangeMillisecond))
                .Wait();
        }

        /// <summary>
        /// キャンセルの初期化
        /// </summary>
        private void InitializeCancel()
        {
            // The mutex uses the unkeyed module name, so every user of that name contends for one
            // lock across both blocks. The loop has no limit and repeats until the mutex is taken.
            while (true)
            {
                using (var mutex = new Library.Tasks.Mutex(MutexName))
                {
                    // The block is touched only when WaitOneNonBlocking reports success. Otherwise
                    // the using block disposes the mutex object, and the loop sleeps a jittered
                    // delay before trying again.
                    if (mutex.WaitOneNonBlocking())
                    {
                        // Writing false clears a cancel left over from a previous command before
                        // the new one is sent.
                        mAccessorCancel.Write(0, false); // 先頭の 1 バイトにデータを書く
                        break;
                    }
                }
                FluctuatingDelayForMutex();
            }
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        public void Cancel()
        {
            // Cancel neither checks nor sets the busy flag, so another thread can call it while a
            // command is waiting. The flag stays true until the next command's InitializeCancel.
            while (true)
            {
                using (var mutex = new Library.Tasks.Mutex(MutexName))
                {
                    if (mutex.WaitOneNonBlocking())
                    {
                        mAccessorCancel.Write(0, true); // 先頭の 1 バイトにデータを書く
                        break;
                    }
                }
                FluctuatingDelayForMutex();
            }
        }

        /// <summary>
        /// キャンセル判定
        /// </summary>
        public bool IsCanceled
        {
            get
            {
                while (true)
                {
                    // This reads the same byte Cancel writes, so it reports true from a Cancel
                    // until the next command resets the flag.
                    using (var mutex = new Library.Tasks.Mutex(MutexName))
                    {
                        if (mutex.WaitOneNonBlocking())
                        {
                            var isCanceled = mAccessorCancel.ReadBoolean(0); // 先頭の 1 バイトからデータを読み込む
                            return isCanceled;
                        }
                    }
                    FluctuatingDelayForMutex();
                }
            }
        }

        /// <summary>
        /// 進捗を書く
        /// </summary>
        /// <param name="count"></param>
        /// <param name="max"></param>
        public void WriteProgress(int count, int max)
        {
            while (true)
            {
                using (var mutex = new Library.Tasks.Mutex(MutexName))
                {
                    if (mutex.WaitOneNonBlocking())
                    {
                        // Count takes bytes 0 to 3 and max bytes 4 to 7, as Int32 values. Writing
                        // both under one mutex hold keeps a reader from pairing the count of one
                        // update with the max of another.
                        mAccessorProgress.Write(0, count); // 先頭の 4 バイトにデータを書く
                        mAccessorProgress.Write(4, max); // 次の 4 バイトにデータを書く
                        break;
                    }
                }
                FluctuatingDelayForMutex();
            }
        }

        /// <summary>
        /// 進捗を取得
        /// </summary>
        /// <param name="count"></param>
        /// <param name="max"></param>
        public void GetProgress(ref int count, ref int max)
        {
            while (true)
            {
                using (var mutex = new Library.Tasks.Mutex(MutexName))
                {
                    if (mutex.WaitOneNonBlocking())
                    {
                        // Both values are read under one mutex hold for the same reason. The ref
                        // arguments are overwritten, not added to.
                        count = mAccessorProgress.ReadInt32(0); // 先頭の 4 バイトからデータを読み込む
                        max = mAccessorProgress.ReadInt32(4); // 次の 4 バイトからデータを読み込む
                        break;
                    }
                }
                FluctuatingDelayForMutex();
            }
        }

        /// <summary>
        /// 受信したlines文字列をDataClassに変換する
        /// </summary>
        /// <param name="resultBase64"></param>
        /// <returns></returns>
        private DataClass LoadPdfModuleResult(string resultBase64)
        {
            // The DataClass is created before the try, so a failure in Base64 decoding, UTF-8
            // conversion or parsing still returns an object. It holds nothing, or whatever
            // LoadString had added before failing.
            var data = new DataClass();
            try
            {
                var result = Convert.FromBase64String(resultBase64);
                var resultUTF8 = Encoding.UTF8.GetString(result);
                mDataSaveLoad.LoadString(data, resultUTF8, string.Empty);
            }
            catch
            {
            }
            return data;
        }

        /// <summary>
        /// PDF→画像の変換
        /// </summary>
        /// <param name="inputPdfFileName"></param>
        /// <param name="outputImageFolderName"></param>
        /// <param name="dpi"></param>
        /// <param name="smoothText"></param>
        /// <param name="smoothImage"></param>
        /// <param name="smoothPath"></param>
        /// <returns></returns>
        public DataClass ConvertToImage(
            string inputPdfFileName, string outputImageFolderName, double dpi = 144.0,
            bool smoothText = false, bool smoothImage = false, bool smoothPath = false)
        {
            // Every command first resets progress to (0, 0) and clears cancel. This gives the wait
            // loop its baseline and drops any cancel from an earlier command.
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            // AddData takes the value first and the name second. The "command" entry names the
            // operation the module is asked to run.
            data.AddData("ConvertToImage", "command");
            data.AddData(inputPdfFileName, "inputPdfFileName");
            data.AddData(outputImageFolderName, "outputImageFolderName");
            // double.ToString uses the current culture, so 144.0 becomes "144", and 1.5 becomes
            // "1,5" under a culture with a comma decimal separator.
            data.AddData(dpi.ToString(), "dpi");
            // bool.ToString gives "True" or "False".
            data.AddData(smoothText.ToString(), "smoothText");
            data.AddData(smoothImage.ToString(), "smoothImage");
            data.AddData(smoothPath.ToString(), "smoothPath");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// 開いているPDFのページ→画像の変換
        /// </summary>
        /// <param name="key"></param>
        /// <param name="page"></param>
        /// <param name="outputImageFolderName"></param>
        /// <param name="dpi"></param>
        /// <param name="smoothText"></param>
        /// <param name="smoothImage"></param>
        /// <param name="smoothPath"></param>
        /// <returns></returns>
        public DataClass ConvertPageToImage(
            string key, string page, string outputImageFolderName, double dpi = 144.0,
            bool smoothText = false, bool smoothImage = false, bool smoothPath = false)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("ConvertPageToImage", "command");
            // Key and page are passed on as the given strings, with no checking here.
            data.AddData(key, "key");
            data.AddData(page, "page");
            data.AddData(outputImageFolderName, "outputImageFolderName");
            data.AddData(dpi.ToString(), "dpi");
            data.AddData(smoothText.ToString(), "smoothText");
            data.AddData(smoothImage.ToString(), "smoothImage");
            data.AddData(smoothPath.ToString(), "smoothPath");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// 画像→PDFの変換
        /// </summary>
        /// <param name="inputImageFileNames"></param>
        /// <param name="outputPdfFileName"></param>
        /// <param name="grayScale"></param>
        /// <param name="grayScaleJpegQuality"></param>
        /// <returns></returns>
        public DataClass ConvertFromImage(DataClass inputImageFileNames, string outputPdfFileName, bool grayScale = false, int grayScaleJpegQuality = 75)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("ConvertFromImage", "command");
            // A null list leaves the inputImageFileNames entry out of the message entirely, rather
            // than sending an empty one.
            if (inputImageFileNames != null)
            {
                // SetThread nests the caller's DataClass under this name, so the list travels
                // inside the same message.
                data.SetThread("inputImageFileNames", inputImageFileNames);
            }
            data.AddData(outputPdfFileName, "outputPdfFileName");
            data.AddData(grayScale.ToString(), "grayScale");
            // The quality is sent as given, with no range check here; the default is 75.
            data.AddData(grayScaleJpegQuality.ToString(), "grayScaleJpegQuality");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// テキスト上の矩形を作成する
        /// </summary>
        /// <param name="inputPdfFileName"></param>
        /// <param name="page"></param>
        /// <param name="outputHtmlFileName"></param>
        /// <param name="htmlFileNameSuffixFormat"></param>
        /// <param name="dpi"></param>
        /// <returns></returns>
        public DataClass CreateRectOnText(string inputPdfFileName, string page, string outputHtmlFileName = "", string htmlFileNameSuffixFormat = "", double dpi = 144.0)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("CreateRectOnText", "command");
            data.AddData(inputPdfFileName, "inputPdfFileName");
            data.AddData(page, "page");
            // Empty defaults are still sent as values, so both entries are always present in the
            // message.
            data.AddData(outputHtmlFileName, "outputHtmlFileName");
            data.AddData(htmlFileNameSuffixFormat, "htmlFileNameSuffixFormat");
            data.AddData(dpi.ToString(), "dpi");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// Pdf情報一覧取得
        /// </summary>
        /// <returns></returns>
        public DataClass GetPdfInfos()
        {
            // 進捗値とキャンセルの初期化
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("GetPdfInfos", "command");

            // Only the command name is sent for this request.
            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// PDFを開く
        /// </summary>
        /// <param name="key"></param>
        /// <param name="pdfFileName"></param>
        /// <returns></returns>
        public DataClass Open(string key, string pdfFileName)
        {
            // 進捗値とキャンセルの初期化
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("Open", "command");
            data.AddData(key, "key");
            data.AddData(pdfFileName, "pdfFileName");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// PDFを閉じる
        /// </summary>
        /// <param name="key"></param>
        /// <param name="autoSave"></param>
        /// <returns></returns>
        public DataClass Close(string key, bool autoSave = true)
        {
            // 進捗値とキャンセルの初期化
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("Close", "command");
            data.AddData(key, "key");
            // autoSave defaults to true and is sent as "True".
            data.AddData(autoSave.ToString(), "autoSave");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// PDFをすべて閉じる
        /// </summary>
        /// <param name="autoSave"></param>
        /// <returns></returns>
        public DataClass CloseAll(bool autoSave = true)
        {
            // 進捗値とキャンセルの初期化
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("CloseAll", "command");
            // The same autoSave flag as in Close, but without a key, so it applies to the whole
            // request.
            data.AddData(autoSave.ToString(), "autoSave");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// テキスト情報の取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="page"></param>
        /// <param name="textRectInfos"></param>
        /// <returns></returns>
        public DataClass ExtractText(string key, string page, DataClass textRectInfos = null)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("ExtractText", "command");
            data.AddData(key, "key");
            data.AddData(page, "page");
            // textRectInfos is optional, and a null value omits the entry.
            if (textRectInfos != null)
            {
                data.SetThread("textRectInfos", textRectInfos);
            }

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// ページを切り出す
        /// </summary>
        /// <param name="key"></param>
        /// <param name="page"></param>
        /// <param name="splitedFileName"></param>
        /// <param name="splitedFileNameSuffixFormat"></param>
        /// <returns></returns>
        public DataClass SplitPages(string key, string page, string splitedFileName, string splitedFileNameSuffixFormat = "")
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("SplitPages", "command");
            data.AddData(key, "key");
            data.AddData(page, "page");
            data.AddData(splitedFileName, "splitedFileName");
            // The empty default for the suffix format is still sent as an entry.
            data.AddData(splitedFileNameSuffixFormat, "splitedFileNameSuffixFormat");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// ページを指定してまとめる
        /// </summary>
        /// <param name="key"></param>
        /// <param name="page"></param>
        /// <param name="bundledPdfFileName"></param>
        /// <param name="bundlePosition"></param>
        /// <returns></returns>
        public DataClass BundlePages(string key, string page, string bundledPdfFileName, string bundlePosition = "tail")
        {
            // 進捗値とキャンセルの初期化
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("BundlePages", "command");
            data.AddData(key, "key");
            data.AddData(page, "page");
            data.AddData(bundledPdfFileName, "bundledPdfFileName");
            // bundlePosition defaults to "tail" and is sent unchecked.
            data.AddData(bundlePosition, "bundlePosition");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// PDFファイルをまとめる
        /// </summary>
        /// <param name="inputPdfFileNames"></param>
        /// <param name="mergedPdfFileName"></param>
        /// <param name="bundlePosition"></param>
        /// <returns></returns>
        public DataClass MergeFiles(DataClass inputPdfFileNames, string mergedPdfFileName, string bundlePosition = "tail")
        {
            // 進捗値とキャンセルの初期化
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("MergeFiles", "command");
            if (inputPdfFileNames != null)
            {
                // As with ConvertFromImage, a null list omits the entry.
                data.SetThread("inputPdfFileNames", inputPdfFileNames);
            }
            data.AddData(mergedPdfFileName, "mergedPdfFileName");
            data.AddData(bundlePosition, "bundlePosition");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// ページを削除する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public DataClass RemovePages(string key, string page)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("RemovePages", "command");
            data.AddData(key, "key");
            data.AddData(page, "page");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// ドキュメント情報の取得
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public DataClass GetDocumentInfo(string key)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("GetDocumentInfo", "command");
            data.AddData(key, "key");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// ドキュメントのプロパティの取得
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public DataClass GetDocumentProperties(string key)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("GetDocumentProperties", "command");
            data.AddData(key, "key");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// ドキュメントのプロパティの設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="documentProperties"></param>
        /// <returns></returns>
        public DataClass SetDocumentProperties(string key, DataClass documentProperties)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("SetDocumentProperties", "command");
            data.AddData(key, "key");
            // Unlike the optional lists, a null argument here becomes an empty DataClass, so the
            // documentPropertyKeys or documentProperties entry is always present.
            data.SetThread("documentProperties", documentProperties ?? new DataClass());

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// ドキュメントのプロパティの削除
        /// </summary>
        /// <param name="key"></param>
        /// <param name="documentPropertyKeys"></param>
        /// <returns></returns>
        public DataClass RemoveDocumentProperties(string key, DataClass documentPropertyKeys)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("RemoveDocumentProperties", "command");
            data.AddData(key, "key");
            // A null key list is likewise replaced by an empty DataClass.
            data.SetThread("documentPropertyKeys", documentPropertyKeys ?? new DataClass());

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// 画像の埋め込み
        /// </summary>
        /// <param name="key"></param>
        /// <param name="page"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="imageFileName"></param>
        /// <returns></returns>
        public DataClass EmbedImage(string key, string page, double x, double y, string imageFileName, bool grayScale = false)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("EmbedImage", "command");
            data.AddData(key, "key");
            data.AddData(page, "page");
            // x and y are formatted with the current culture, like dpi in the conversion commands.
            data.AddData(x.ToString(), "x");
            data.AddData(y.ToString(), "y");
            data.AddData(imageFileName, "imageFileName");
            data.AddData(grayScale.ToString(), "grayScale");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// 画像オブジェクト情報の取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public DataClass GetImageObjectInfos(string key, string page)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("GetImageObjectInfos", "command");
            data.AddData(key, "key");
            data.AddData(page, "page");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }

        /// <summary>
        /// 画像オブジェクトの削除
        /// </summary>
        /// <param name="key"></param>
        /// <param name="page"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public DataClass RemoveImageObject(string key, string page, double x, double y, double tolerance = 1.0)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            var data = new DataClass();
            data.AddData("RemoveImageObject", "command");
            data.AddData(key, "key");
            data.AddData(page, "page");
            // String interpolation also uses the current culture. The tolerance default of 1.0 is
            // therefore sent as "1".
            data.AddData($"{x}", "x");
            data.AddData($"{y}", "y");
            data.AddData($"{tolerance}", "tolerance");

            return SendCommandToPdfModuleAndReceiveResult(data);
        }
    }
}
