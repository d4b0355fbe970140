/*
 * Runs a separate module executable as a child process and drives it one command at a time over
 * redirected standard streams. Each request is serialized by DataSaveLoadClass, encoded as UTF-8
 * and sent as line-broken base64 ended by a blank line. Replies come back in the same framing on
 * stdout or stderr, where the output handlers rebuild each frame and queue it. Two small shared
 * memory maps, named with a per-instance id that is passed to the module as -id, hold a progress
 * pair and a cancel flag, and one named mutex guards every access to them. A command waits for a
 * queued reply for as long as the progress keeps changing, and Dispose sends End, kills the
 * process if it has not exited, then unmaps the memory.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using BelvoRo.Data;
using Library.IO;
using Library.Tasks;

namespace BelvoRo.Excel
{
    /// <summary>
    /// One instance owns one module process and its two maps. Commands are not queued: a second
    /// command issued while one is waiting throws.
    /// </summary>
    public class Object : IDisposable
    {
        static readonly string ModuleName = $"BelvoRo.Excel";
        static readonly string ModuleFolder = $"{ModuleName}";
        static readonly string ModuleFileName = $"{ModuleName}.Module.exe";
        /// <summary>
        /// All timings are in milliseconds. Close polls for exit every 5 ms for up to 3000 ms, a
        /// command fails after 10000 ms with no progress change, the reply queue is polled every 33
        /// ms, and mutex retries wait 17 ± 10 ms.
        /// </summary>
        static readonly int WaitLittleMilliSecond = 5;
        static readonly int WaitUntilEndMilliSecond = 3000;
        static readonly int WaitUntilReceiveResultMilliSecond = 10000;
        static readonly int WaitRetryReceiveResultMilliSecond = 33;
        static readonly int WaitRetryMutexMillisecond = 17;
        static readonly int WaitRetryMutexFluctuatingRangeMillisecond = 10;

        /// <summary>
        /// Set to null by Close, and later commands test for null to detect that the module is
        /// gone.
        /// </summary>
        private Process mExcelModuleProcess;
        /// <summary>
        /// The stdout and stderr handlers fill this queue on their own threads while the waiting
        /// command drains it, hence a concurrent queue. Each item is one decoded reply frame.
        /// </summary>
        private ConcurrentQueue<DataClass> mExcelModuleResponses;
        /// <summary>
        /// Shared by all instances; it only feeds the jitter of mutex retries.
        /// </summary>
        private static System.Random mRandom = new System.Random();
        /// <summary>
        /// True while a command waits for its reply. It is checked and set under mLock, so only one
        /// command is in flight per instance.
        /// </summary>
        private bool mExcelModuleIsBusy;
        /// <summary>
        /// Counts replies still owed to commands that timed out. Each late frame is dropped when it
        /// arrives so it is not taken as the next command's reply.
        /// </summary>
        private int mStaleResponseCount;
        private object mLock;
        /// <summary>
        /// Turns a request DataClass into its save string, and parses reply strings back into a
        /// DataClass.
        /// </summary>
        private DataSaveLoadClass mDataSaveLoad;

        /// <summary>
        /// Unlike the map names, the mutex name has no per-instance suffix. Every instance, and
        /// every process that opens this name, contends for the same lock.
        /// </summary>
        static readonly string MutexName = ModuleName;
        static readonly string SharedMemoryNameCancel = $"{ModuleName}.Cancel";
        static readonly string SharedMemoryNameProgress = $"{ModuleName}.Progress";
        /// <summary>
        /// In the progress map, bytes 0–3 hold count and bytes 4–7 hold max, both Int32. In the
        /// cancel map, byte 0 holds a bool. This class reads and writes no other bytes of the 64.
        /// </summary>
        static readonly int SharedMemoryBufferSize = 64;
        MemoryMappedFile mSharedMemoryProgress = null;
        MemoryMappedFile mSharedMemoryCancel = null;
        MemoryMappedViewAccessor mAccessorProgress = null;
        MemoryMappedViewAccessor mAccessorCancel = null;
        /// <summary>
        /// These start as the base names and gain the id suffix in the constructor. Dispose reuses
        /// them to find the backing files on non-Windows systems.
        /// </summary>
        string mSharedMemoryNameCancel = SharedMemoryNameCancel;
        string mSharedMemoryNameProgress = SharedMemoryNameProgress;

        /// <summary>
        /// Set under thisForLock, so a second Dispose call returns at once.
        /// </summary>
        bool disposed = false;
        readonly object thisForLock = new object();

        /// <summary>
        /// Finds the module executable, starts it with redirected streams and asynchronous line
        /// readers, then creates the shared maps. It throws before starting anything if neither
        /// candidate path exists.
        /// </summary>
        public Object()
        {
            string excelModuleFileName = null;

            // A host with no entry assembly (a test runner's domain) looks in its domain's base folder.
            string applicationPath = Assembly.GetEntryAssembly() is Assembly entryAssembly ? System.IO.Path.GetDirectoryName(entryAssembly.Location) : AppDomain.CurrentDomain.BaseDirectory;
            // The paths are tried in order: beside the host first, then in a BelvoRo.Excel
            // subfolder beside it. The first file that exists is used.
            var fileNames = new string[]
            {
                Library.IO.Path.Combine(applicationPath, $"{ModuleFileName}"),
                Library.IO.Path.Combine(applicationPath, $"{ModuleFolder}", $"{ModuleFileName}"),
            };
            foreach (var fileName in fileNames)
            {
                if (System.IO.File.Exists(fileName))
                {
                    excelModuleFileName = fileName;
                    break;
                }
            }
            // When both candidates are missing the name stays null, and construction ends here
            // with no process started.
            if (string.IsNullOrEmpty(excelModuleFileName))
            {
                throw new Exception($"Excelモジュールファイルが存在しません。 {ModuleFileName}");
            }

            // Keeps this instance's maps apart from those of other instances that share the same
            // base names.
            string uniqueId = Guid.NewGuid().ToString().Substring(0, 8);

            mExcelModuleIsBusy = true;
            mLock = new object();
            mDataSaveLoad = new DataSaveLoadClass();
            mExcelModuleResponses = new ConcurrentQueue<DataClass>();
            // All three streams are redirected: stdin carries requests, and stdout and stderr
            // carry reply frames. No console window is created.
            var processStartInfo = new ProcessStartInfo
            {
                FileName = excelModuleFileName,
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                Arguments = $"-id \"{uniqueId}\"",
            };
            // These hold the lines of the frame currently being received; each handler touches
            // only its own list.
            List<string> stdoutLines = new List<string>();
            List<string> stderrLines = new List<string>();
            mExcelModuleProcess = new Process()
            {
                StartInfo = processStartInfo,
            };
            // Builds frames from stdout: non-empty lines are collected and a blank line ends the
            // frame. Data is null when the stream closes, and that case is ignored, so no partial
            // frame is queued.
            mExcelModuleProcess.OutputDataReceived += (s, dataReceive) =>
            {
                if (dataReceive.Data == null) return;
                stdoutLines.Add(dataReceive.Data);
                // An empty line is the frame terminator. Base64 lines are never empty, so the
                // terminator cannot split a frame.
                if (dataReceive.Data == string.Empty)
                {
                    // Joining with no separator removes the sender's line breaks. For example,
                    // lines of 76 and 60 characters become one 136-character string; the blank
                    // terminator adds nothing.
                    mExcelModuleResponses.Enqueue(LoadExcelModuleResult(string.Join("", stdoutLines)));
                    stdoutLines.Clear();
                }
            };
            // Stderr frames go into the same queue as stdout frames, so a frame written to stderr
            // is taken as the waiting command's reply.
            mExcelModuleProcess.ErrorDataReceived += (s, dataReceive) =>
            {
                if (dataReceive.Data == null) return;
                stderrLines.Add(dataReceive.Data);
                if (dataReceive.Data == string.Empty)
                {
                    mExcelModuleResponses.Enqueue(LoadExcelModuleResult(string.Join("", stderrLines)));
                    stderrLines.Clear();
                }
            };
            // BeginOutputReadLine and BeginErrorReadLine are valid only after Start, and the
            // handlers above fire only once they are called.
            mExcelModuleProcess.Start();
            mExcelModuleProcess.BeginOutputReadLine();
            mExcelModuleProcess.BeginErrorReadLine();

            mExcelModuleIsBusy = false;

            if (!string.IsNullOrWhiteSpace(uniqueId))
            {
                // With the suffix the names become, for example, "BelvoRo.Excel.Cancel.1a2b3c4d".
                // The module must derive the same names from its "-id" argument.
                mSharedMemoryNameCancel = mSharedMemoryNameCancel + "." + uniqueId;
                mSharedMemoryNameProgress = mSharedMemoryNameProgress + "." + uniqueId;
            }

            // CreateOrOpen on Windows and OpenOrCreate elsewhere both attach to a map or file of
            // the same name if the module has already made one, so creating the maps after the
            // process starts still works.
            mSharedMemoryProgress = CreateOrOpenSharedMemory(mSharedMemoryNameProgress, SharedMemoryBufferSize);
            mSharedMemoryCancel = CreateOrOpenSharedMemory(mSharedMemoryNameCancel, SharedMemoryBufferSize);
            // The views cover the whole map, and every offset used below counts from the start of
            // its map.
            mAccessorProgress = mSharedMemoryProgress.CreateViewAccessor();
            mAccessorCancel = mSharedMemoryCancel.CreateViewAccessor();
        }

        /// <summary>
        /// Under Mono a named map is private to one process, so on a non-Windows system both sides
        /// back the map with a file of the same name in the temp folder.
        /// </summary>
        static MemoryMappedFile CreateOrOpenSharedMemory(string name, int size)
        {
            // FileMode.OpenOrCreate reuses a file of that name that already exists in the temp
            // folder.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) return MemoryMappedFile.CreateOrOpen(name, size);
            return MemoryMappedFile.CreateFromFile(System.IO.Path.Combine(System.IO.Path.GetTempPath(), name), FileMode.OpenOrCreate, null, size);
        }

        /// <summary>
        /// The lock and the flag together make repeated or concurrent calls run the cleanup only
        /// once.
        /// </summary>
        public void Dispose()
        {
            lock (thisForLock)
            {
                if (disposed)
                    return;

                Dispose(true);// Dispose managed and unmanaged resource. 
                GC.SuppressFinalize(this);// 自身が解放されているので、ファイナライザを実行しない
                disposed = true;// すでに解放した状態にする
            }
        }
        /// <summary>
        /// Ends the module first, then releases the views before their maps. On non-Windows systems
        /// it also deletes the backing files, found by the same temp-folder names that
        /// CreateOrOpenSharedMemory used.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Runs on both paths, so the finalizer also tries to end the module process.
            Close();

            if (disposing)
            {
                // Managed Resourceの解放
                try { mAccessorCancel?.Dispose(); } catch { }
                // Each release has its own try, so one failure does not stop the ones after it.
                try { mAccessorProgress?.Dispose(); } catch { }
                try { mSharedMemoryCancel?.Dispose(); } catch { }
                try { mSharedMemoryProgress?.Dispose(); } catch { }
                // Only the file-backed case leaves files in the temp folder.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    try { System.IO.File.Delete(System.IO.Path.Combine(System.IO.Path.GetTempPath(), mSharedMemoryNameCancel)); } catch { }
                    try { System.IO.File.Delete(System.IO.Path.Combine(System.IO.Path.GetTempPath(), mSharedMemoryNameProgress)); } catch { }
                }
                return;
            }
        }
        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization. On this
        /// path the views and maps are not released.
        /// </summary>
        ~Object()
        {
            Dispose(false);
        }

        /// <summary>
        /// Writes one request frame: the serialized DataClass as UTF-8, then base64 with line
        /// breaks, then a blank line. The output handlers read replies in the same framing.
        /// </summary>
        private void ProcessStdinWriteParameterData(DataClass parameterData)
        {
            // Fails at once instead of writing to the stdin of a process that is not running.
            if (mExcelModuleProcess == null || mExcelModuleProcess.HasExited)
            {
                throw new Exception("Excelモジュールは起動していません。");
            }

            var sw = System.Diagnostics.Stopwatch.StartNew();
            // GetSaveString gives the text form of the request. It is taken as UTF-8 bytes so
            // non-ASCII sheet or file names survive the base64 step.
            var jsonBytes = Encoding.UTF8.GetBytes(mDataSaveLoad.GetSaveString(parameterData));
            // InsertLineBreaks breaks the text every 76 characters. For example, 100 serialized
            // bytes give 136 base64 characters on two lines of 76 and 60.
            var base64 = Convert.ToBase64String(jsonBytes, Base64FormattingOptions.InsertLineBreaks);
            mExcelModuleProcess.StandardInput.WriteLine(base64);
            mExcelModuleProcess.StandardInput.WriteLine(string.Empty);
            // Logs the command name, or "?" when the request has none, together with the time
            // spent serializing and writing.
            PerfLog($"[CLI] send command={(parameterData.Exists("command") ? parameterData.DataValue("command") : "?")} serialize+write={sw.ElapsedMilliseconds}ms base64_len={base64.Length}");
        }

        /// <summary>
        /// On Windows only, appends a timestamped timing line to a fixed log file. Any I/O failure
        /// is swallowed, so logging cannot make a command fail.
        /// </summary>
        static void PerfLog(string message)
        {
            // The log folder is a Windows path; elsewhere it would become a folder named "D:\..." in the working folder.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            try
            {
                System.IO.Directory.CreateDirectory(@"D:\Home\temp\claude\Claude_Work");
                System.IO.File.AppendAllText(@"D:\Home\temp\claude\Claude_Work\excel_perf.log", $"{DateTime.Now:HH:mm:ss.fff} {message}\r\n");
            }
            catch
            {
            }
        }
        /// <summary>
        /// Ends the module process and releases it. Dispose calls this; the public Close(key,
        /// autoSave) is different and sends a Close command to the module instead.
        /// </summary>
        private void Close()
        {
            // There is nothing to end when the process is absent or has already exited, but the
            // Process object is still disposed below.
            if (mExcelModuleProcess == null || mExcelModuleProcess.HasExited)
            {
                // nop
            }
            else
            {
                // Failures while ending, such as a stdin that is already closed, are swallowed so
                // disposal can continue.
                try
                {
                    // End is written directly instead of going through the command path, so it
                    // neither waits for a reply frame nor checks the busy flag.
                    DataClass parameterData = new DataClass();
                    parameterData.AddData("End", "command");
                    ProcessStdinWriteParameterData(parameterData);
                    // Polls HasExited, passing the 3000 ms limit and the 5 ms step; a false result
                    // leads to Kill.
                    bool success = Library.Standard.Retry(
                        () =>
                        {
                            if (mExcelModuleProcess.HasExited) return true;
                            return false;
                        }
                        , WaitUntilEndMilliSecond
                        , WaitLittleMilliSecond);
                    // Kill is reached only when the wait reports failure, and any exception it
                    // throws falls into the catch.
                    if (!success)
                        mExcelModuleProcess.Kill();
                }
                catch
                {
                }
            }
            // Runs whether or not the process had already exited, so the Process handle is
            // released in every case.
            if (mExcelModuleProcess != null)
            {
                try
                {
                    mExcelModuleProcess.Dispose();
                }
                catch
                {
                }
                // Cleared so that later commands find no process and throw the not-running error.
                mExcelModuleProcess = null;
            }
        }

        /// <summary>
        /// Sends one command and blocks until a response frame is queued. Throws if the module is
        /// not running, if another command is already in flight, or if progress stops changing for
        /// 10 s. Responses carry no link to their request, so frames still owed to earlier timed-out
        /// commands are skipped and the next queued frame is taken as this command's result.
        /// </summary>
        private DataClass SendCommandToExcelModuleAndReceiveResult(DataClass parameterData)
        {
            // This check comes before the busy flag, so a module that has died is reported as not
            // running even while another command is waiting.
            if (mExcelModuleProcess == null || mExcelModuleProcess.HasExited)
            {
                throw new Exception("Excelモジュールは起動していません。");
            }
            // The check and the set share one lock. If two threads enter together, exactly one
            // proceeds and the other throws.
            lock (mLock)
            {
                if (mExcelModuleIsBusy)
                    throw new Exception("Excelモジュールは実行中です。");
                mExcelModuleIsBusy = true;
            }
            try
            {
                var sw = System.Diagnostics.Stopwatch.StartNew();
                string commandName = parameterData.Exists("command") ? parameterData.DataValue("command") : "?";
                // Counts queue polls that found nothing, for the timing log.
                int patientPollCount = 0;
                {
                    // パラメータを通知
                    ProcessStdinWriteParameterData(parameterData);

                    // 待ち受ける （標準じゃタイムアウトなしだから自分でやる）
                    var waitSw = System.Diagnostics.Stopwatch.StartNew();
                    DataClass excelModuleResult = null;
                    bool resultReceived = false;
                    // The baseline starts at (0, 0), matching the WriteProgress(0, 0) that each
                    // command method runs first. The stall timer therefore runs from the send
                    // until the module first changes the progress.
                    int lastObservedCount = 0;
                    int lastObservedMax = 0;
                    var stallSw = System.Diagnostics.Stopwatch.StartNew();
                    while (true)
                    {
                        // Frames owed to earlier timed-out commands are discarded first. For
                        // example, with one stale frame owed, the first frame dequeued is dropped
                        // and the next one is returned.
                        if (mExcelModuleResponses.TryDequeue(out excelModuleResult))
                        {
                            // Each stale frame consumed lowers the count by one, and the loop
                            // retries the queue at once without waiting.
                            if (0 < mStaleResponseCount)
                            {
                                mStaleResponseCount--;
                                continue;
                            }
                            resultReceived = true;
                            break;
                        }
                        patientPollCount++;
                        int observedCount = 0;
                        int observedMax = 0;
                        // Reads count and max under the named mutex, so a poll can also wait for
                        // that lock.
                        GetProgress(ref observedCount, ref observedMax);
                        // Any change to either value, up or down, restarts the stall timer. A
                        // command that keeps reporting progress can therefore run far past 10 s in
                        // total.
                        if (lastObservedCount != observedCount
                            || lastObservedMax != observedMax)
                        {
                            lastObservedCount = observedCount;
                            lastObservedMax = observedMax;
                            stallSw.Restart();
                        }
                        // The timeout fires only after 10000 ms with no progress change, which is
                        // about 300 empty polls at 33 ms each.
                        if (WaitUntilReceiveResultMilliSecond < stallSw.ElapsedMilliseconds)
                        {
                            break;
                        }
                        // Blocks this thread between polls while the reply handlers fill the queue
                        // from other threads.
                        Task.Delay(WaitRetryReceiveResultMilliSecond).Wait(); //少し待つ
                    }
                    // The reply to this request may still arrive later, so one more stale frame is
                    // recorded before throwing.
                    if (!resultReceived)
                    {
                        mStaleResponseCount++;
                        throw new Exception("Excelモジュールとの通信でタイムアウトが発生しました。");
                    }
                    PerfLog($"[CLI] command={commandName} wait={waitSw.ElapsedMilliseconds}ms polls={patientPollCount} total={sw.ElapsedMilliseconds}ms");
                    return excelModuleResult;
                }
            }
            finally
            {
                // Cleared after success, after a timeout and after any exception, so one failed
                // command does not block the next.
                mExcelModuleIsBusy = false;
            }
        }

        /// <summary>
        /// Waits a random 7 to 26 ms (the upper bound of Random.Next is exclusive), so contenders
        /// retrying at the same moment spread out.
        /// </summary>
        private void FluctuatingDelayForMutex()
        {
            Task.Delay(mRandom.Next(
                WaitRetryMutexMillisecond - WaitRetryMutexFluctuatingRangeMillisecond
                , WaitRetryMutexMillisecond + WaitRetryMutexFluctuatingRangeMillisecond))
                .Wait();
        }
        /// <summary>
        /// Clears the cancel flag, retrying until the named mutex is obtained without blocking.
        /// </summary>
        private void InitializeCancel()
        {
            while (true)
            {
                // A new Mutex is created and disposed on every attempt, and the jittered delay
                // between attempts runs outside the lock.
                using (Mutex mutex = new Mutex(MutexName))
                {
                    if (mutex.WaitOneNonBlocking())
                    {
                        // Writes false at byte 0 of the cancel map.
                        mAccessorCancel.Write(0, false);
                        break;
                    }
                }
                FluctuatingDelayForMutex();
            }
        }
        /// <summary>
        /// Sets the cancel flag in the per-instance map, where any process that maps the same name
        /// can read it. Command methods clear the flag before sending, so a Cancel made before a
        /// command does not carry over into it.
        /// </summary>
        public void Cancel()
        {
            while (true)
            {
                using (Mutex mutex = new Mutex(MutexName))
                {
                    if (mutex.WaitOneNonBlocking())
                    {
                        // Writes true at byte 0, the same byte that InitializeCancel clears and
                        // IsCanceled reads.
                        mAccessorCancel.Write(0, true);
                        break;
                    }
                }
                FluctuatingDelayForMutex();
            }
        }
        /// <summary>
        /// Reads byte 0 of the cancel map under the named mutex, spinning with the jittered delay
        /// until the lock is obtained.
        /// </summary>
        public bool IsCanceled
        {
            get
            {
                bool result;
                while (true)
                {
                    using (Mutex mutex = new Mutex(MutexName))
                    {
                        if (mutex.WaitOneNonBlocking())
                        {
                            result = mAccessorCancel.ReadBoolean(0);
                            break;
                        }
                    }
                    FluctuatingDelayForMutex();
                }
                return result;
            }
        }
        /// <summary>
        /// Writes count and max together under the mutex, so GetProgress, which takes the same
        /// mutex, never sees one value updated without the other.
        /// </summary>
        public void WriteProgress(int count, int max)
        {
            while (true)
            {
                using (Mutex mutex = new Mutex(MutexName))
                {
                    if (mutex.WaitOneNonBlocking())
                    {
                        // Count goes to offset 0 and max to offset 4, matching the reads in
                        // GetProgress.
                        mAccessorProgress.Write(0, count);
                        mAccessorProgress.Write(4, max);
                        break;
                    }
                }
                FluctuatingDelayForMutex();
            }
        }
        /// <summary>
        /// Returns its results through the ref parameters. Both are overwritten once the mutex is
        /// obtained, and the call does not return before that.
        /// </summary>
        public void GetProgress(ref int count, ref int max)
        {
            while (true)
            {
                using (Mutex mutex = new Mutex(MutexName))
                {
                    if (mutex.WaitOneNonBlocking())
                    {
                        count = mAccessorProgress.ReadInt32(0);
                        max = mAccessorProgress.ReadInt32(4);
                        break;
                    }
                }
                FluctuatingDelayForMutex();
            }
        }

        /// <summary>
        /// シートをCSVファイルに書き出す
        /// </summary>
        /// <param name="inputExcelFileName"></param>
        /// <param name="targetSheetName"></param>
        /// <param name="outputCsvFileName"></param>
        /// <param name="cellFormats"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="whenCsvFileExists"></param> ... Skip or Overwrite
        /// <param name="outputCsvFileEncoding"></param> ... Auto or Utf-8 or ShiftJIS 
        /// <returns></returns>
        public DataClass WriteCsvFile(
            string inputExcelFileName
            , string targetSheetName
            , string outputCsvFileName
            , DataClass cellFormats = null
            , string cellRangeInfos = null
            , string whenCsvFileExists = null
            , string outputCsvFileEncoding = null
            )
        {
            // Every command method first resets progress to (0, 0) and clears the cancel flag, so
            // the stall timer and the cancel state start fresh for each command.
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            // The command value is the method's own name via nameof, so renaming a method changes
            // the command sent to the module.
            parameterData.AddData(nameof(WriteCsvFile), "command");
            parameterData.AddData(inputExcelFileName, "inputExcelFileName");
            parameterData.AddData(targetSheetName, "targetSheetName");
            parameterData.AddData(outputCsvFileName, "outputCsvFileName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            parameterData.AddData(whenCsvFileExists, "whenCsvFileExists");
            parameterData.AddData(outputCsvFileEncoding, "outputCsvFileEncoding");
            // The nested format data is attached only when it is given; otherwise the key is
            // absent from the request.
            if (cellFormats != null)
            {
                parameterData.SetThread("cellFormats", cellFormats);
            }
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// ブック情報
        /// </summary>
        public DataClass GetBookInfos()
        {
            WriteProgress(0, 0);
            InitializeCancel();

            // This request carries nothing but the command name: no key, file or sheet is sent.
            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(GetBookInfos), "command");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// Excelオープン
        /// </summary>
        /// <param name="key"></param>
        /// <param name="excelFileName"></param>
        /// <param name="openMode">ReadOnly、ReadOnlyNotify</param>
        /// <returns></returns>
        public DataClass Open(string key, string excelFileName, string openMode)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(Open), "command");
            // The same key string links this call to the other workbook commands that take a key.
            parameterData.AddData(key, "key");
            parameterData.AddData(excelFileName, "excelFileName");
            parameterData.AddData(openMode, "openMode");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }

        /// <summary>
        /// Excelクローズ
        /// </summary>
        /// <param name="key"></param>
        /// <param name="autoSave"></param>
        /// <returns></returns>
        public DataClass Close(string key, bool autoSave = true)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(Close), "command");
            parameterData.AddData(key, "key");
            // bool.ToString sends "True" or "False" with a capital letter. leftJustified elsewhere
            // differs: it sends lower-case "true", and only when set.
            parameterData.AddData(autoSave.ToString(), "autoSave");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// Excel全てクローズ
        /// </summary>
        /// <param name="autoSave"></param>
        /// <returns></returns>
        public DataClass CloseAll(bool autoSave = true)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(CloseAll), "command");
            // autoSave is sent as "True" or "False", as in Close(key).
            parameterData.AddData(autoSave.ToString(), "autoSave");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }

        /// <summary>
        /// シート名一覧を取得
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public DataClass GetSheetNames(string key)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(GetSheetNames), "command");
            // Only the key is sent, so the module must find the workbook by the key that Open
            // registered.
            parameterData.AddData(key, "key");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }

        /// <summary>
        /// 指定範囲の配置を取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <returns></returns>
        public DataClass GetCellAlignments(
            string key
            , string sheetName
            , string cellRangeInfos
            , bool leftJustified = false
            )
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(GetCellAlignments), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            // leftJustified is sent only when true; when false the key is left out of the request
            // entirely.
            if (leftJustified)
            {
                parameterData.AddData("true", "leftJustified");
            }
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// 指定範囲の式を取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <returns></returns>
        public DataClass GetCellFormulas(
            string key
            , string sheetName
            , string cellRangeInfos
            , bool leftJustified = false
            )
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(GetCellFormulas), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            // Same optional-flag rule as GetCellAlignments: present as "true" or not sent at all.
            if (leftJustified)
            {
                parameterData.AddData("true", "leftJustified");
            }
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// 指定範囲の書式を取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <returns></returns>
        public DataClass GetCellFormats(string key, string sheetName, string cellRangeInfos)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(GetCellFormats), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }

        /// <summary>
        /// 指定範囲のデータ型を取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <returns></returns>
        public DataClass GetCellTypes(string key, string sheetName, string cellRangeInfos, bool japaneseNotation = true)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(GetCellTypes), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            // Sent on every call, as "True" by default.
            parameterData.AddData(japaneseNotation.ToString(), "japaneseNotation");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// 指定範囲のセル値を取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="cellFormats"></param>
        /// <returns></returns>
        public DataClass GetCellValues(
            string key
            , string sheetName
            , string cellRangeInfos
            , bool leftJustified = false
            , DataClass cellFormats = null)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(GetCellValues), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            if (leftJustified)
            {
                parameterData.AddData("true", "leftJustified");
            }
            // cellFormats goes into the request as nested data under its own key, after the scalar
            // fields.
            if (cellFormats != null)
            {
                parameterData.SetThread("cellFormats", cellFormats);
            }
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }

        /// <summary>
        /// アクティブシートを設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public DataClass SetActiveSheet(string key, string sheetName)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(SetActiveSheet), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }

        /// <summary>
        /// 書式名を設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="cellFormatName"></param>
        /// <returns></returns>
        public DataClass SetCellFormatName(string key, string sheetName, string cellRangeInfos, string cellFormatName)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(SetCellFormatName), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            // The single format name is sent as plain text, unlike SetCellFormats, which sends
            // nested data.
            parameterData.AddData(cellFormatName, "cellFormatName");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// 書式を設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="cellFormat"></param>
        /// <returns></returns>
        public DataClass SetCellFormat(string key, string sheetName, string cellRangeInfos, string cellFormat)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(SetCellFormat), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            parameterData.AddData(cellFormat, "cellFormat");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// 書式を設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="cellFormats"></param>
        /// <returns></returns>
        public DataClass SetCellFormats(string key, string sheetName, string cellRangeInfos, DataClass cellFormats)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(SetCellFormats), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            // A null cellFormats leaves the request without that key, and the call is still sent.
            if (cellFormats != null)
            {
                parameterData.SetThread("cellFormats", cellFormats);
            }
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }

        /// <summary>
        /// 配置を設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="cellAlignment"></param>
        /// <returns></returns>
        public DataClass SetCellAlignment(string key, string sheetName, string cellRangeInfos, string cellAlignment)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(SetCellAlignment), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            parameterData.AddData(cellAlignment, "cellAlignment");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// 配置を設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="cellAlignments"></param>
        /// <returns></returns>
        public DataClass SetCellAlignments(string key, string sheetName, string cellRangeInfos, DataClass cellAlignments)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(SetCellAlignments), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            // Nested alignment data goes under the key "cellAlignments", matching this method's
            // parameter name.
            if (cellAlignments != null)
            {
                parameterData.SetThread("cellAlignments", cellAlignments);
            }
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }

        /// <summary>
        /// 式を設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="cellFormula"></param>
        /// <returns></returns>
        public DataClass SetCellFormula(string key, string sheetName, string cellRangeInfos, string cellFormula)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(SetCellFormula), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            parameterData.AddData(cellFormula, "cellFormula");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// 式を設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="cellFormulas"></param>
        /// <returns></returns>
        public DataClass SetCellFormulas(string key, string sheetName, string cellRangeInfos, DataClass cellFormulas)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(SetCellFormulas), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            // Nested formula data is attached only when it is non-null.
            if (cellFormulas != null)
            {
                parameterData.SetThread("cellFormulas", cellFormulas);
            }
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }

        /// <summary>
        /// セル値を設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="cellValue"></param>
        /// <returns></returns>
        public DataClass SetCellValue(string key, string sheetName, string cellRangeInfos, string cellValue)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(SetCellValue), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            parameterData.AddData(cellValue, "cellValue");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// セル値を設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <param name="cellValues"></param>
        /// <returns></returns>
        public DataClass SetCellValues(string key, string sheetName, string cellRangeInfos, DataClass cellValues)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(SetCellValues), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            // Nested cell values are attached only when they are non-null; otherwise the request
            // has only the key, sheet and range.
            if (cellValues != null)
            {
                parameterData.SetThread("cellValues", cellValues);
            }
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }

        /// <summary>
        /// 指定セルの値がすべて空っぽの行を探す
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sheetName"></param>
        /// <param name="cellRangeInfos"></param>
        /// <returns></returns>
        public DataClass FindFirstEmptyRow(string key, string sheetName, string cellRangeInfos, int startLine = 1)
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(FindFirstEmptyRow), "command");
            parameterData.AddData(key, "key");
            parameterData.AddData(sheetName, "sheetName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            // startLine is sent as decimal text, for example 1 becomes "1", and it is not
            // range-checked here.
            parameterData.AddData(startLine.ToString(), "startLine");
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// CSVファイルを読み込んでExcelに設定する
        /// </summary>
        /// <param name="outputExcelFileName"></param>
        /// <param name="targetSheetName"></param>
        /// <param name="inputCsvFileName"></param>
        /// <param name="startLine"></param>
        /// <param name="inputCsvFileEncoding"></param>
        /// <returns></returns>
        public DataClass ReadCsvFile(
            string outputExcelFileName
            , string targetSheetName
            , string inputCsvFileName
            , string cellRangeInfos
            , DataClass cellFormats = null
            , int startLine = 1
            , string inputCsvFileEncoding = null
            )
        {
            WriteProgress(0, 0);
            InitializeCancel();

            DataClass parameterData = new DataClass();
            parameterData.AddData(nameof(ReadCsvFile), "command");
            parameterData.AddData(outputExcelFileName, "outputExcelFileName");
            // The sheet is sent under the key "sheetName", while WriteCsvFile sends
            // "targetSheetName". The key names differ per command and must match what the module
            // reads.
            parameterData.AddData(targetSheetName, "sheetName");
            parameterData.AddData(inputCsvFileName, "inputCsvFileName");
            parameterData.AddData(cellRangeInfos, "cellRangeInfos");
            parameterData.AddData(startLine.ToString(), "startLine");
            parameterData.AddData(inputCsvFileEncoding, "inputCsvFileEncoding");
            if (cellFormats != null)
            {
                parameterData.SetThread("cellFormats", cellFormats);
            }
            return SendCommandToExcelModuleAndReceiveResult(parameterData);
        }
        /// <summary>
        /// Decodes one reply frame back into a DataClass. A base64, UTF-8 or parse failure is
        /// swallowed, and the method returns whatever the DataClass holds at that point, so the
        /// waiting command still gets a result instead of an exception.
        /// </summary>
        private DataClass LoadExcelModuleResult(string resultBase64)
        {
            DataClass excelModuleResult = new DataClass();
            try
            {
                // Any text that is not valid base64, such as a plain error line from stderr,
                // throws here and ends in the catch.
                var jsonBytes = Convert.FromBase64String(resultBase64);
                var resultString = Encoding.UTF8.GetString(jsonBytes);
                mDataSaveLoad.LoadString(excelModuleResult, resultString);
            }
            catch
            {
            }
            return excelModuleResult;
        }
    }
}
