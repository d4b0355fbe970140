/*
 * Prints a list of image files as a single print document, one image per page, using
 * System.Drawing.Printing. The public static methods check the list, supply default options and
 * hand the work to a fresh ImagePrintJob. That job registers a cancellation source under a new
 * numeric id in a static table, so CancelPrint can signal it from another thread. PrintDocument
 * then raises BeginPrint, QueryPageSettings and PrintPage for each page, and finally EndPrint;
 * these handlers share _currentIndex to know which image is current and append messages to
 * _errors, which becomes the result's error list. An optional background monitor watches
 * _currentIndex and cancels the job when one page stalls for too long.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Drawing.Printing;

namespace BelvoRo.Printing
{
    /// <summary>
    /// 画像印刷機能を提供するクラス
    /// </summary>
    public static class ImagePrinter
    {
        /// <summary>
        /// 画像ファイルを印刷します（同期版）
        /// </summary>
        /// <param name="imagePaths">印刷する画像ファイルパスのリスト</param>
        /// <param name="printerName">プリンター名（nullの場合はデフォルトプリンターを使用）</param>
        /// <param name="options">印刷オプション</param>
        /// <returns>印刷結果</returns>
        public static PrintResult Print(List<string> imagePaths, string printerName = null, PrintOptions options = null)
        {
            // A null or empty list fails at once without creating a job, so no id is allocated or
            // registered and JobId is left unset on the result.
            if (imagePaths == null || imagePaths.Count == 0)
            {
                return new PrintResult { Success = false, Errors = new List<string> { "印刷する画像が指定されていません。" } };
            }

            // Passing no options means every setting takes the PrintOptions defaults. Replacing
            // the parameter here lets PrintInternal assume a non-null options object.
            options = options ?? new PrintOptions();
            // Each call gets its own job object, so the per-page fields are never shared between
            // concurrent prints. Only the static id counter and the active-job table are shared.
            var job = new ImagePrintJob();
            return job.PrintInternal(imagePaths, printerName, options);
        }

        /// <summary>
        /// 画像ファイルを印刷します（非同期版）
        /// </summary>
        /// <param name="imagePaths">印刷する画像ファイルパスのリスト</param>
        /// <param name="printerName">プリンター名（nullの場合はデフォルトプリンターを使用）</param>
        /// <param name="options">印刷オプション</param>
        /// <returns>印刷結果</returns>
        public static Task<PrintResult> PrintAsync(List<string> imagePaths, string printerName = null, PrintOptions options = null)
        {
            // This is the same guard as the synchronous version. The caller still receives a Task,
            // but it has already completed with the failure result.
            if (imagePaths == null || imagePaths.Count == 0)
            {
                // TaskCompletionSource builds a finished task directly, so the empty case never
                // queues work to the thread pool.
                var tcs = new TaskCompletionSource<PrintResult>();
                tcs.SetResult(new PrintResult { Success = false, Errors = new List<string> { "印刷する画像が指定されていません。" } });
                return tcs.Task;
            }

            options = options ?? new PrintOptions();
            // The whole synchronous job runs on a thread-pool thread, and the task's result is the
            // same PrintResult that Print would return. The job id is known to the caller only
            // through that result.
            return Task.Run(() =>
            {
                var job = new ImagePrintJob();
                return job.PrintInternal(imagePaths, printerName, options);
            });
        }

        /// <summary>
        /// 印刷ジョブをキャンセルします
        /// </summary>
        public static void CancelPrint(int jobId)
        {
            // This only sets the job's cancellation token through the static table. An id that is
            // unknown or already finished is ignored.
            ImagePrintJob.CancelJob(jobId);
        }

        /// <summary>
        /// 印刷ジョブの状態管理クラス
        /// </summary>
        private class ImagePrintJob
        {
            /// <summary>
            /// These are command codes for Win32Api.SetJob in CancelPrintJob, which sends the
            /// cancel command first and then the delete command for the same job.
            /// </summary>
            private const int JOB_CONTROL_CANCEL = 3;
            private const int JOB_CONTROL_DELETE = 5;

            /// <summary>
            /// This is the list passed by the caller, held by reference. PrintPage and
            /// QueryPageSettings index into it with _currentIndex.
            /// </summary>
            private List<string> _imagePaths;
            /// <summary>
            /// Zero-based index of the image that the next QueryPageSettings/PrintPage pair
            /// handles. The print thread writes it and the timeout monitor reads it from another
            /// thread. After Print returns it becomes PrintedPages.
            /// </summary>
            private int _currentIndex;
            private PrintOptions _options;
            /// <summary>
            /// One source does two jobs: it is the user or timeout cancellation signal checked by
            /// PrintPage and EndPrint, and it is also the stop signal for the monitor loop.
            /// </summary>
            private CancellationTokenSource _cancellationTokenSource;
            /// <summary>
            /// Collects real errors and, in DebugMode, the [DEBUG] trace lines. The same list
            /// object is handed out as result.Errors.
            /// </summary>
            private List<string> _errors;
            private int _jobId;
            /// <summary>
            /// Read and incremented only under _jobLock. Ids start at 1 and grow by one for each
            /// job in the process.
            /// </summary>
            private static int _nextJobId = 1;
            /// <summary>
            /// Maps job ids to the cancellation sources of running jobs. An entry is added when
            /// PrintInternal starts and removed in its finally block, so only jobs still in
            /// progress can be cancelled by id.
            /// </summary>
            private static Dictionary<int, CancellationTokenSource> _activeJobs = new Dictionary<int, CancellationTokenSource>();
            /// <summary>
            /// Guards both _nextJobId and _activeJobs, which are shared by all jobs.
            /// </summary>
            private static readonly object _jobLock = new object();
            private DateTime _printStartTime;
            private DateTime _pageStartTime;
            /// <summary>
            /// Written by the monitor thread when a page stalls. It is read on the calling thread
            /// only after Print has returned and the monitor has been stopped.
            /// </summary>
            private string _timeoutError;
            /// <summary>
            /// Recomputed for each page in the non-printable-area branch of PrintPage and used only
            /// within that same call.
            /// </summary>
            private bool isOversizedPageBounds;

            /// <summary>
            /// 内部印刷処理
            /// </summary>
            public PrintResult PrintInternal(List<string> imagePaths, string printerName, PrintOptions options)
            {
                // Every field is reset at the start, so the state for this run does not depend on
                // anything left over on the object.
                _imagePaths = imagePaths;
                _currentIndex = 0;
                _options = options;
                _errors = new List<string>();
                _cancellationTokenSource = new CancellationTokenSource();

                // ジョブIDを割り当てて登録
                lock (_jobLock)
                {
                    // Allocation and registration happen under one lock, so concurrent jobs never
                    // receive the same id and CancelJob never sees a half-registered entry.
                    _jobId = _nextJobId++;
                    _activeJobs[_jobId] = _cancellationTokenSource;
                }

                // TotalPages is the number of images requested, whatever number actually gets
                // printed.
                PrintResult result = new PrintResult { JobId = _jobId, TotalPages = imagePaths.Count };

                try
                {
                    // The using block disposes the PrintDocument after Print returns or throws.
                    // The catch block below then runs after disposal.
                    using (var printDocument = new PrintDocument())
                    {
                        // プリンター設定
                        if (!string.IsNullOrEmpty(printerName))
                        {
                            // A named printer must appear in PrinterInfo.GetAvailablePrinters. If
                            // it does not, the ArgumentException lands in the catch below and
                            // becomes a failed result with the "印刷エラー" prefix.
                            var availablePrinters = PrinterInfo.GetAvailablePrinters();
                            if (!availablePrinters.Contains(printerName))
                            {
                                throw new ArgumentException($"指定されたプリンター '{printerName}' が見つかりません。");
                            }
                            // When no name is given, the PrinterSettings keep the system default
                            // printer.
                            printDocument.PrinterSettings.PrinterName = printerName;
                        }

                        // 印刷ドキュメント設定
                        printDocument.DocumentName = $"{_options.DocumentName} - {imagePaths.Count} ページ";
                        // PrintDocument raises BeginPrint once, then QueryPageSettings followed by
                        // PrintPage for each page, then EndPrint. The handlers rely on that order
                        // to keep _currentIndex in step.
                        printDocument.PrintPage += PrintPage;
                        printDocument.BeginPrint += BeginPrint;
                        printDocument.EndPrint += EndPrint;
                        printDocument.QueryPageSettings += QueryPageSettings;

                        // 用紙サイズ設定
                        if (!string.IsNullOrEmpty(_options.DefaultPaperSize))
                        {
                            // GetPaperSize tries an exact name first and then a looser match. If
                            // it returns null, the printer's default paper stays.
                            var paperSize = GetPaperSize(printDocument.PrinterSettings, _options.DefaultPaperSize);
                            if (paperSize != null)
                            {
                                printDocument.DefaultPageSettings.PaperSize = paperSize;
                            }
                        }

                        // 向き設定
                        if (_options.DefaultLandscape.HasValue)
                        {
                            // This sets only the document default. A matching PageSettingsList
                            // entry or auto-detection in QueryPageSettings can still change
                            // orientation for individual pages.
                            printDocument.DefaultPageSettings.Landscape = _options.DefaultLandscape.Value;
                        }

                        // ページタイムアウト監視開始
                        Task timeoutMonitor = null;
                        // A PageTimeoutSeconds of zero or less disables the monitor entirely.
                        if (_options.PageTimeoutSeconds > 0)
                        {
                            // The monitor starts before Print, so a stall on the very first page
                            // is also caught.
                            timeoutMonitor = MonitorPageTimeout();
                        }

                        _printStartTime = DateTime.Now;

                        // Print blocks until every page and EndPrint have been raised on this
                        // thread.
                        printDocument.Print();
                        // The cancellation state is captured before the token is cancelled below
                        // to stop the monitor. Without this capture, every job with a timeout
                        // would look cancelled.
                        bool cancelledDuringPrint = _cancellationTokenSource.Token.IsCancellationRequested;

                        // タイムアウト監視終了
                        if (timeoutMonitor != null)
                        {
                            // Cancelling ends the monitor's polling loop. The job is already
                            // finished at this point, so this cancel stops nothing else.
                            _cancellationTokenSource.Cancel();
                            // Waits at most one second. The monitor sleeps 100 ms between checks,
                            // so it normally ends well within that time.
                            timeoutMonitor.Wait(1000);
                        }
                        // The monitor only stores the timeout text. Adding it to _errors here, on
                        // this thread, keeps all list writes on one thread and makes the result
                        // fail.
                        if (_timeoutError != null)
                        {
                            _errors.Add(_timeoutError);
                        }

                        // Success needs a token that was uncancelled when Print() returned and an
                        // empty _errors list.
                        // DebugMode writes its [DEBUG] lines into _errors, so any debug output
                        // also makes Success false.
                        result.Success = !cancelledDuringPrint && _errors.Count == 0;
                        // This counts pages the index moved past. With ContinueOnError, a page
                        // whose PrintPage threw is counted as well.
                        result.PrintedPages = _currentIndex;
                        result.Errors = _errors;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from setup or Print ends up here, including the
                    // unknown-printer case. The partial counts are left as they were.
                    result.Success = false;
                    result.Errors.Add($"印刷エラー: {ex.Message}");

                    try
                    {
                        // Cancelling stops a running monitor and tells any later PrintPage call to
                        // end the document.
                        _cancellationTokenSource?.Cancel();
                        
                        // Since ids start at 1, this is true whenever registration has run, and
                        // CancelPrintJob is passed that same _jobId.
                        if (_jobId > 0)
                        {
                            CancelPrintJob(_jobId);
                        }
                        
                        // This is a fixed half-second pause before returning, taken only on this
                        // failure path.
                        Thread.Sleep(500); // 印刷キューの処理完了を待つ
                    }
                    catch
                    {
                        // クリーンアップ中のエラーは無視
                    }
                }
                finally
                {
                    // Removal happens under the lock before Dispose. A concurrent CancelJob
                    // therefore either cancels first or no longer finds the entry.
                    lock (_jobLock)
                    {
                        _activeJobs.Remove(_jobId);
                    }
                    _cancellationTokenSource?.Dispose();
                }

                return result;
            }

            /// <summary>
            /// ページタイムアウトを監視
            /// </summary>
            private Task MonitorPageTimeout()
            {
                // Polls every 100 ms. The clock restarts whenever _currentIndex changes, so the
                // limit applies to each page separately. For example, with 30 seconds, if the
                // index stays at 2 for more than 30 seconds, the message names page 3.
                return Task.Run(() =>
                {
                    // Starting at -1 guarantees the first pass records index 0 and starts its
                    // clock.
                    int lastCheckedIndex = -1;
                    DateTime lastCheckedTime = DateTime.Now;

                    while (!_cancellationTokenSource.Token.IsCancellationRequested)
                    {
                        if (_currentIndex != lastCheckedIndex)
                        {
                            lastCheckedIndex = _currentIndex;
                            lastCheckedTime = DateTime.Now;
                        }
                        else
                        {
                            // Once the last page moves the index to the list count, no timeout can
                            // fire while EndPrint runs.
                            if (_currentIndex < _imagePaths.Count &&
                                (DateTime.Now - lastCheckedTime) > TimeSpan.FromSeconds(_options.PageTimeoutSeconds))
                            {
                                _timeoutError = $"ページ {_currentIndex + 1} の印刷がタイムアウトしました（{_options.PageTimeoutSeconds}秒）";
                                // This cannot interrupt the page in progress. The next PrintPage
                                // call sees the token and ends the document, and PrintInternal
                                // reads the cancelled token after Print returns.
                                _cancellationTokenSource.Cancel();

                                try
                                {
                                    // Asks the spooler to drop the job. Any failure is ignored so
                                    // the monitor still ends.
                                    CancelPrintJob(_jobId);
                                }
                                catch { }
                                // Only one timeout is reported per job, after which the monitor
                                // stops.
                                break;
                            }
                        }

                        Thread.Sleep(100);
                    }
                });
            }

            /// <summary>
            /// 印刷ジョブをキャンセル
            /// </summary>
            private void CancelPrintJob(int jobId)
            {
                // Zero marks "not opened", so the finally block closes only a handle that
                // OpenPrinter actually returned.
                IntPtr hPrinter = IntPtr.Zero;
                try
                {
                    string printerName = null;
                    // A new PrinterSettings reports the system default printer, and that is the
                    // printer whose handle is opened here.
                    var testSettings = new PrinterSettings();
                    printerName = testSettings.PrinterName;

                    if (!string.IsNullOrEmpty(printerName) &&
                        Win32Api.OpenPrinter(printerName, out hPrinter, IntPtr.Zero))
                    {
                        // The return values of both SetJob calls are not checked. Exceptions
                        // anywhere in this method are swallowed.
                        Win32Api.SetJob(hPrinter, jobId, 0, IntPtr.Zero, JOB_CONTROL_CANCEL);
                        Win32Api.SetJob(hPrinter, jobId, 0, IntPtr.Zero, JOB_CONTROL_DELETE);
                    }
                }
                catch { }
                finally
                {
                    if (hPrinter != IntPtr.Zero)
                    {
                        Win32Api.ClosePrinter(hPrinter);
                    }
                }
            }

            private void BeginPrint(object sender, PrintEventArgs e)
            {
                // The index is reset again at BeginPrint, so page numbering always starts from the
                // first image for this document.
                _currentIndex = 0;
            }

            private void QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
            {
                // Runs before each page while _currentIndex still points at the page about to
                // print. A matching PageSettingsList entry wins and returns early, which skips the
                // default margins, the debug output and paper auto-detection.
                try
                {
                    var printDocument = (PrintDocument)sender;
                    
                    // PageSettingsListがある場合は優先的に使用
                    if (_options.PageSettingsList != null)
                    {
                        // 現在のページインデックスに対応する設定を探す
                        var pageSetting = _options.PageSettingsList.FirstOrDefault(ps => ps.PageIndex == _currentIndex);
                        if (pageSetting != null)
                        {
                            // 用紙サイズ設定
                            if (!string.IsNullOrEmpty(pageSetting.PaperSizeName))
                            {
                                // The paper is set before the margins, so the margin calculation
                                // below sees the new paper size for its printer-minimum lookup.
                                var paperSize = GetPaperSize(printDocument.PrinterSettings, pageSetting.PaperSizeName);
                                if (paperSize != null)
                                {
                                    e.PageSettings.PaperSize = paperSize;
                                }
                            }
                            
                            // 向き設定
                            if (pageSetting.Landscape.HasValue)
                            {
                                e.PageSettings.Landscape = pageSetting.Landscape.Value;
                            }
                            
                            // 余白設定
                            if (pageSetting.LeftMarginMm.HasValue || pageSetting.TopMarginMm.HasValue || 
                                pageSetting.RightMarginMm.HasValue || pageSetting.BottomMarginMm.HasValue)
                            {
                                // PageSettingsの余白値を使用（PrintOptionsのデフォルト値をフォールバック）
                                var margins = GetEffectiveMarginsForPage(printDocument.PrinterSettings, e.PageSettings.PaperSize, pageSetting);
                                e.PageSettings.Margins = margins;
                            }
                            else
                            {
                                // PageSettingsに余白が指定されていない場合は、PrintOptionsのデフォルト値を使用
                                var margins = GetEffectiveMargins(printDocument.PrinterSettings, e.PageSettings.PaperSize);
                                e.PageSettings.Margins = margins;
                            }
                            
                            return;
                        }
                    }
                    
                    // デフォルトの余白設定
                    Margins effectiveMargins = GetEffectiveMargins(printDocument.PrinterSettings, e.PageSettings.PaperSize);
                    e.PageSettings.Margins = effectiveMargins;

                    if (_options.DebugMode)
                    {
                        _errors.Add($"[DEBUG] 適用された余白（1/100インチ）: 左{effectiveMargins.Left}, 上{effectiveMargins.Top}, 右{effectiveMargins.Right}, 下{effectiveMargins.Bottom}");
                        _errors.Add($"[DEBUG] 適用された余白（mm）: 左{effectiveMargins.Left * 25.4 / 100:F1}, 上{effectiveMargins.Top * 25.4 / 100:F1}, 右{effectiveMargins.Right * 25.4 / 100:F1}, 下{effectiveMargins.Bottom * 25.4 / 100:F1}");
                    }

                    // 画像サイズベースの用紙サイズ自動選択
                    if (_options.AutoDetectPaperSettings)
                    {
                        // The image is opened here only to measure it, and it is opened again in
                        // PrintPage to draw.
                        string imagePath = _imagePaths[_currentIndex];
                        
                        using (var image = Image.FromFile(imagePath))
                        {
                            // 画像のDPIを取得（不明な場合は96DPI）
                            float horizontalDPI = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96;
                            float verticalDPI = image.VerticalResolution > 0 ? image.VerticalResolution : 96;
                            
                            // 固定DPIが指定されていればそれを使用し、なければ最小DPIを適用
                            if (_options.FixedDPI > 0)
                            {
                                horizontalDPI = _options.FixedDPI;
                                verticalDPI = _options.FixedDPI;
                            }
                            else if (_options.MinimumDPI > 0)
                            {
                                if (horizontalDPI < _options.MinimumDPI)
                                {
                                    horizontalDPI = _options.MinimumDPI;
                                }
                                if (verticalDPI < _options.MinimumDPI)
                                {
                                    verticalDPI = _options.MinimumDPI;
                                }
                            }
                            
                            // 画像の物理サイズを計算
                            float widthMm = (image.Width / horizontalDPI) * 25.4f;
                            float heightMm = (image.Height / verticalDPI) * 25.4f;
                            
                            if (_options.DebugMode)
                            {
                                _errors.Add($"[DEBUG] ページ{_currentIndex + 1}: {Path.GetFileName(imagePath)}");
                                _errors.Add($"[DEBUG] ピクセル: {image.Width}x{image.Height}, DPI: {horizontalDPI}x{verticalDPI}");
                                _errors.Add($"[DEBUG] 計算サイズ: {widthMm:F1}x{heightMm:F1}mm");
                            }
                            
                            // 最適な用紙サイズを選択
                            PaperSize optimalPaperSize = DetermineBestPaperSize(
                                printDocument.PrinterSettings, widthMm, heightMm);
                            
                            if (optimalPaperSize != null)
                            {
                                e.PageSettings.PaperSize = optimalPaperSize;
                                
                                if (_options.DebugMode)
                                {
                                    float optWidthMm = optimalPaperSize.Width * 25.4f / 100.0f;
                                    float optHeightMm = optimalPaperSize.Height * 25.4f / 100.0f;
                                    _errors.Add($"[DEBUG] 選択用紙: {optimalPaperSize.PaperName} ({optWidthMm:F1}x{optHeightMm:F1}mm)");
                                }
                            }
                            
                            // 向き自動判定
                            bool isLandscape = widthMm > heightMm;
                            e.PageSettings.Landscape = isLandscape;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // For example, a file that cannot be loaded lands here. The page keeps
                    // whatever settings were already applied, and PrintPage will likely fail on
                    // the same file.
                    _errors.Add($"ページ設定エラー (ページ {_currentIndex + 1}): {ex.Message}");
                }
            }

            /// <summary>
            /// 画像のサイズから最適な用紙サイズを判定
            /// </summary>
            private PaperSize DetermineBestPaperSize(PrinterSettings printerSettings, float widthMm, float heightMm)
            {
                // 向きを考慮して画像サイズを正規化（常に長辺×短辺の順で比較）
                float imageLong = Math.Max(widthMm, heightMm);
                float imageShort = Math.Min(widthMm, heightMm);
                
                if (_options.DebugMode)
                {
                    _errors.Add($"[DEBUG] 画像サイズ（長辺x短辺）: {imageLong:F1}x{imageShort:F1}mm");
                }

                PaperSize bestMatch = null;
                float minScore = float.MaxValue;

                foreach (PaperSize paperSize in printerSettings.PaperSizes)
                {
                    // 用紙サイズをmm単位で取得（1/100インチから変換）
                    float paperWidthMm = paperSize.Width * 25.4f / 100.0f;
                    float paperHeightMm = paperSize.Height * 25.4f / 100.0f;
                    
                    // 用紙の向きを考慮して正規化
                    float paperLong = Math.Max(paperWidthMm, paperHeightMm);
                    float paperShort = Math.Min(paperWidthMm, paperHeightMm);

                    // 画像が用紙に収まるかチェック
                    // 誤差±5mmを許容して収まるとする
                    if (imageLong <= paperLong + 5.0f && imageShort <= paperShort + 5.0f)
                    {
                        // スコア計算 - 余白を最小化する用紙を選択
                        float longEdgeDiff = paperLong - imageLong;
                        float shortEdgeDiff = paperShort - imageShort;
                        
                        // 余白の総和をスコアとする
                        float score = longEdgeDiff + shortEdgeDiff;
                        
                        // A判の用紙を優先
                        string paperNameUpper = paperSize.PaperName.ToUpper();
                        // A name counts as A-series when its uppercased form starts with A
                        // followed by a digit, as in "A4" or "A3 Extra". The 5000 bonus makes any
                        // fitting A sheet beat every fitting non-A sheet, and A4 then wins the
                        // example above at about -5000.
                        if (paperNameUpper.StartsWith("A") && paperNameUpper.Length > 1 && char.IsDigit(paperNameUpper[1]))
                        {
                            score -= 5000.0f; // A判の用紙を優先
                        }
                        
                        if (_options.DebugMode && score < minScore)
                        {
                            _errors.Add($"[DEBUG] 候補: {paperSize.PaperName} ({paperWidthMm:F1}x{paperHeightMm:F1}mm) スコア: {score:F1}");
                        }
                        
                        // Only a strictly lower score replaces the best match, so on a tie the
                        // earlier paper in the printer's list is kept.
                        if (score < minScore)
                        {
                            minScore = score;
                            bestMatch = paperSize;
                        }
                    }
                }

                // 適切な用紙が見つからない場合、A4またはデフォルトを使用
                if (bestMatch == null)
                {
                    // A4を優先的に探す
                    foreach (PaperSize paperSize in printerSettings.PaperSizes)
                    {
                        // The first name starting with "A4" in printer order is taken, which may
                        // be a variant such as "A4 Small".
                        if (paperSize.PaperName.ToUpper().StartsWith("A4"))
                        {
                            bestMatch = paperSize;
                            break;
                        }
                    }
                    
                    // A4も見つからない場合は最初の用紙を使用
                    if (bestMatch == null && printerSettings.PaperSizes.Count > 0)
                    {
                        // If the list is empty, bestMatch stays null and the caller keeps its
                        // current paper.
                        bestMatch = printerSettings.PaperSizes[0];
                    }
                }
                
                if (_options.DebugMode && bestMatch != null)
                {
                    float matchWidthMm = bestMatch.Width * 25.4f / 100.0f;
                    float matchHeightMm = bestMatch.Height * 25.4f / 100.0f;
                    _errors.Add($"[DEBUG] 最終選択: {bestMatch.PaperName} ({matchWidthMm:F1}x{matchHeightMm:F1}mm)");
                }

                return bestMatch;
            }

            /// <summary>
            /// 用紙サイズを名前から取得
            /// </summary>
            private PaperSize GetPaperSize(PrinterSettings printerSettings, string paperSizeName)
            {
                // Callers pass only non-empty names. An exact case-insensitive match always wins
                // over the looser pass that follows.
                foreach (PaperSize paperSize in printerSettings.PaperSizes)
                {
                    if (paperSize.PaperName.Equals(paperSizeName, StringComparison.OrdinalIgnoreCase))
                    {
                        return paperSize;
                    }
                }
                
                // 部分一致で検索（例：「A4」で「A4 Plus」などを検索）
                string searchName = paperSizeName.ToUpper().Replace(" ", "").Replace("-", "");
                foreach (PaperSize paperSize in printerSettings.PaperSizes)
                {
                    string name = paperSize.PaperName.ToUpper().Replace(" ", "").Replace("-", "");
                    if (name.Contains(searchName) || searchName.Contains(name))
                    {
                        return paperSize;
                    }
                }
                
                return null;
            }

            /// <summary>
            /// 各ページの印刷処理
            /// </summary>
            private void PrintPage(object sender, PrintPageEventArgs e)
            {
                try
                {
                    // Checked before any drawing, so a cancel from CancelJob or the timeout stops
                    // the document at the next page boundary. Setting HasMorePages to false ends
                    // the page loop.
                    if (_cancellationTokenSource.Token.IsCancellationRequested)
                    {
                        e.Cancel = true;
                        e.HasMorePages = false;
                        return;
                    }

                    _pageStartTime = DateTime.Now;

                    // HasMorePages is false once the index reaches the count, so the index is in
                    // range on every call that reaches this point.
                    string imagePath = _imagePaths[_currentIndex];
                    
                    using (var image = Image.FromFile(imagePath))
                    {
                        // 印刷領域を取得
                        Rectangle printBounds;
                        
                        // Both rectangles are in hundredths of an inch, the default page unit for
                        // printer graphics. UsePrintableArea builds the target box from the
                        // printer's printable area instead of from the margin bounds.
                        if (_options.UsePrintableArea)
                        {
                            // PrintableAreaとプリンターのハードマージン（印刷不可領域）を取得
                            var pa = e.PageSettings.PrintableArea;
                            float hardMarginX = e.PageSettings.HardMarginX;
                            float hardMarginY = e.PageSettings.HardMarginY;
                            
                            float printableWidth = pa.Width;
                            float printableHeight = pa.Height;
                            
                            // 横向きで幅と高さが逆になっている場合は入れ替える
                            if (e.PageSettings.Landscape && printableHeight > printableWidth)
                            {
                                float temp = printableWidth;
                                printableWidth = printableHeight;
                                printableHeight = temp;
                            }
                            
                            if (!_options.EnsureMinimumMargins)
                            {
                                // ハードマージンを含めた領域を用紙の左上から使用
                                int areaWidth = (int)printableWidth + (int)hardMarginX;
                                int areaHeight = (int)printableHeight + (int)hardMarginY;
                                
                                if (e.PageSettings.PaperSize != null)
                                {
                                    // 向きを考慮した用紙サイズ（インチ）
                                    float paperWidthInch = e.PageSettings.PaperSize.Width / 100.0f;
                                    float paperHeightInch = e.PageSettings.PaperSize.Height / 100.0f;
                                    if (e.PageSettings.Landscape)
                                    {
                                        float temp = paperWidthInch;
                                        paperWidthInch = paperHeightInch;
                                        paperHeightInch = temp;
                                    }
                                    
                                    // 用紙サイズを超えないように制限
                                    int paperWidthPixels = (int)(paperWidthInch * 100f);
                                    int paperHeightPixels = (int)(paperHeightInch * 100f);
                                    areaWidth = Math.Min(areaWidth, paperWidthPixels);
                                    areaHeight = Math.Min(areaHeight, paperHeightPixels);
                                    
                                    if (_options.DebugMode)
                                    {
                                        _errors.Add($"[DEBUG] 実際の用紙サイズ: {paperWidthPixels}x{paperHeightPixels}px ({paperWidthInch * 25.4:F1}x{paperHeightInch * 25.4:F1}mm)");
                                        _errors.Add($"[DEBUG] 制限後の印刷領域: {areaWidth}x{areaHeight}px");
                                    }
                                }
                                
                                printBounds = new Rectangle(0, 0, areaWidth, areaHeight);
                                
                                if (_options.DebugMode)
                                {
                                    _errors.Add("[DEBUG] HardMarginを無視（0,0から開始）");
                                }
                            }
                            else
                            {
                                // With EnsureMinimumMargins, the box starts at the hard-margin
                                // offset and is exactly the printable size.
                                printBounds = new Rectangle(
                                    (int)hardMarginX,
                                    (int)hardMarginY,
                                    (int)printableWidth,
                                    (int)printableHeight
                                );
                            }
                            
                            if (_options.DebugMode)
                            {
                                // 印刷領域をmm単位で表示（1/100インチ単位から換算）
                                const int SOFTWARE_DPI = 100;
                                float printableMmWidth = printableWidth * 25.4f / SOFTWARE_DPI;
                                float printableMmHeight = printableHeight * 25.4f / SOFTWARE_DPI;
                                float hardMarginXmm = hardMarginX * 25.4f / SOFTWARE_DPI;
                                float hardMarginYmm = hardMarginY * 25.4f / SOFTWARE_DPI;
                                
                                _errors.Add($"[DEBUG] PrintableAreaモード使用");
                                _errors.Add($"[DEBUG] 向き: {(e.PageSettings.Landscape ? "横" : "縦")}");
                                _errors.Add($"[DEBUG] PrintableArea（元）: 幅{pa.Width:F0}x高さ{pa.Height:F0}");
                                _errors.Add($"[DEBUG] PrintableArea（調整後）: 幅{printableWidth:F0}x高さ{printableHeight:F0} ({printableMmWidth:F1}x{printableMmHeight:F1}mm)");
                                _errors.Add($"[DEBUG] HardMargin: X={hardMarginX:F0} ({hardMarginXmm:F1}mm), Y={hardMarginY:F0} ({hardMarginYmm:F1}mm)");
                            }
                        }
                        else
                        {
                            // まず、PageBoundsが用紙サイズを超えていないかチェック
                            isOversizedPageBounds = false;
                            
                            // 向きを考慮して用紙サイズを計算
                            if (e.PageSettings.PaperSize != null)
                            {
                                float expectedWidthInch = e.PageSettings.PaperSize.Width / 100.0f;
                                float expectedHeightInch = e.PageSettings.PaperSize.Height / 100.0f;
                                
                                if (e.PageSettings.Landscape)
                                {
                                    float temp = expectedWidthInch;
                                    expectedWidthInch = expectedHeightInch;
                                    expectedHeightInch = temp;
                                }
                                
                                // PageBoundsと同じ1/100インチ単位で比較
                                const int SOFTWARE_DPI = 100;
                                // For example, a 210 mm (827) wide sheet gives 827 units. The page
                                // counts as oversized only when PageBounds exceeds that by more
                                // than 10 units, that is, at 838 or more.
                                int expectedWidthPixels = (int)(expectedWidthInch * SOFTWARE_DPI);
                                int expectedHeightPixels = (int)(expectedHeightInch * SOFTWARE_DPI);
                                
                                // PageBoundsが期待値を10ピクセル超える = オーバーサイズ
                                if (e.PageBounds.Width > expectedWidthPixels + 10 || 
                                    e.PageBounds.Height > expectedHeightPixels + 10)
                                {
                                    isOversizedPageBounds = true;
                                    if (_options.DebugMode)
                                    {
                                        _errors.Add($"[DEBUG] PageBoundsオーバーサイズ検出: 実際={e.PageBounds.Width}x{e.PageBounds.Height}, 期待={expectedWidthPixels}x{expectedHeightPixels}");
                                    }
                                }
                            }
                            
                            if (isOversizedPageBounds)
                            {
                                // PageBoundsがオーバーサイズの場合、MarginBoundsを中心に配置
                                if (e.MarginBounds != e.PageBounds)
                                {
                                    // MarginBoundsを中心に配置
                                    int printableCenterX = e.PageBounds.Width / 2;
                                    int printableCenterY = e.PageBounds.Height / 2;
                                    int marginCenterX = e.MarginBounds.X + e.MarginBounds.Width / 2;
                                    int marginCenterY = e.MarginBounds.Y + e.MarginBounds.Height / 2;
                                    
                                    // 中央配置のオフセット
                                    int offsetX = printableCenterX - marginCenterX;
                                    int offsetY = printableCenterY - marginCenterY;
                                    
                                    printBounds = new Rectangle(
                                        e.MarginBounds.X + offsetX,
                                        e.MarginBounds.Y + offsetY,
                                        e.MarginBounds.Width,
                                        e.MarginBounds.Height
                                    );
                                    
                                    if (_options.DebugMode)
                                    {
                                        _errors.Add($"[DEBUG] 中央配置オフセット: X={offsetX}, Y={offsetY}");
                                    }
                                }
                                else
                                {
                                    // MarginBoundsがPageBoundsと同じ場合はそのまま使用
                                    printBounds = e.PageBounds;
                                }
                            }
                            else if (e.MarginBounds != e.PageBounds)
                            {
                                // 正常な場合: PageBoundsとMarginBoundsが異なる場合はMarginBoundsを使用
                                printBounds = e.MarginBounds;
                            }
                            else
                            {
                                // PageBoundsとMarginBoundsが同じ場合はPageBoundsを使用
                                printBounds = e.PageBounds;
                            }
                        }
                        
                        // デバッグ情報
                        if (_options.DebugMode)
                        {
                            // 1/100インチ単位からmm変換
                            const int SOFTWARE_DPI = 100;
                            float pageWidthMm = e.PageBounds.Width * 25.4f / SOFTWARE_DPI;
                            float pageHeightMm = e.PageBounds.Height * 25.4f / SOFTWARE_DPI;
                            float marginWidthMm = e.MarginBounds.Width * 25.4f / SOFTWARE_DPI;
                            float marginHeightMm = e.MarginBounds.Height * 25.4f / SOFTWARE_DPI;
                            float marginXMm = e.MarginBounds.X * 25.4f / SOFTWARE_DPI;
                            float marginYMm = e.MarginBounds.Y * 25.4f / SOFTWARE_DPI;
                            
                            float selectedWidthMm = printBounds.Width * 25.4f / SOFTWARE_DPI;
                            float selectedHeightMm = printBounds.Height * 25.4f / SOFTWARE_DPI;
                            float selectedXMm = printBounds.X * 25.4f / SOFTWARE_DPI;
                            float selectedYMm = printBounds.Y * 25.4f / SOFTWARE_DPI;
                            
                            _errors.Add($"[DEBUG] PageBounds: {e.PageBounds} ({pageWidthMm:F1}x{pageHeightMm:F1}mm)");
                            _errors.Add($"[DEBUG] MarginBounds: {e.MarginBounds} (位置:{marginXMm:F1},{marginYMm:F1}mm サイズ:{marginWidthMm:F1}x{marginHeightMm:F1}mm)");
                            _errors.Add($"[DEBUG] 使用する印刷領域: {printBounds} (位置:{selectedXMm:F1},{selectedYMm:F1}mm サイズ:{selectedWidthMm:F1}x{selectedHeightMm:F1}mm)");
                            _errors.Add($"[DEBUG] 画像サイズ: {image.Width}x{image.Height}ピクセル");
                            
                            // 実際の余白を計算
                            float actualLeftMargin = marginXMm;
                            // These are derived from MarginBounds within PageBounds rather than
                            // from the chosen print box, so they show the requested margins, not
                            // where the image lands.
                            float actualTopMargin = marginYMm;
                            float actualRightMargin = pageWidthMm - marginWidthMm - marginXMm;
                            float actualBottomMargin = pageHeightMm - marginHeightMm - marginYMm;
                            
                            _errors.Add($"[DEBUG] 実際の余白（mm）: 左{actualLeftMargin:F1}, 上{actualTopMargin:F1}, 右{actualRightMargin:F1}, 下{actualBottomMargin:F1}");
                        }
                        
                        // 画像を描画（スケール設定に応じて）
                        if (_options.ScaleMode == ScaleMode.TrimAndFit)
                        {
                            // プリンターの最小余白量を使用してトリミング
                            bool drawn = false;
                            try
                            {
                                string printerName = ((PrintDocument)sender).PrinterSettings.PrinterName;
                                PaperSize paperSize = e.PageSettings.PaperSize;
                                
                                // A null PaperSize throws here and is caught, which leads to the
                                // Fit fallback.
                                PrinterMargins margins = PrinterInfo.GetMinimumMargins(printerName, paperSize.PaperName);
                                
                                if (margins.IsValid)
                                {
                                    // トリミング量をピクセルに変換（画像の解像度から計算）
                                    float horizontalResolution = image.HorizontalResolution > 0 ? image.HorizontalResolution : 300f;
                                    float verticalResolution = image.VerticalResolution > 0 ? image.VerticalResolution : 300f;
                                    
                                    // 固定トリミングが有効な場合はそれを使用
                                    int trimLeft, trimTop, trimRight, trimBottom;
                                    
                                    if (_options.UseFixedTrim)
                                    {
                                        // 固定トリミング量を使用（全辺均等）
                                        trimLeft = (int)Math.Ceiling((_options.FixedTrimMm * horizontalResolution / 25.4f));
                                        trimTop = (int)Math.Ceiling((_options.FixedTrimMm * verticalResolution / 25.4f));
                                        trimRight = trimLeft;
                                        trimBottom = trimTop;
                                        
                                        if (_options.DebugMode)
                                        {
                                            _errors.Add($"[DEBUG] 固定トリミング使用: {_options.FixedTrimMm}mm");
                                        }
                                    }
                                    else
                                    {
                                        // PrinterMarginsから動的に取得
                                        trimLeft = (int)Math.Ceiling((margins.LeftMm * horizontalResolution / 25.4f));
                                        trimTop = (int)Math.Ceiling((margins.TopMm * verticalResolution / 25.4f));
                                        trimRight = (int)Math.Ceiling((margins.RightMm * horizontalResolution / 25.4f));
                                        trimBottom = (int)Math.Ceiling((margins.BottomMm * verticalResolution / 25.4f));
                                    }
                                    
                                    // Each dimension loses both of its trims, and the source
                                    // rectangle is in image pixels.
                                    Rectangle sourceRect = new Rectangle(trimLeft, trimTop, image.Width - trimLeft - trimRight, image.Height - trimTop - trimBottom);
                                    
                                    // アスペクト比を維持して印刷領域に収まる倍率を計算
                                    float scaleRatio = Math.Min(printBounds.Width / (float)sourceRect.Width, 
                                                                 printBounds.Height / (float)sourceRect.Height);
                                    
                                    // スケール調整を適用（ScaleAdjustが1.0以外で、最小余白を確保する場合）
                                    if (_options.ScaleAdjust != 1.0f && _options.EnsureMinimumMargins)
                                    {
                                        scaleRatio *= _options.ScaleAdjust;
                                        if (_options.DebugMode)
                                        {
                                            _errors.Add($"[DEBUG] スケール調整: {_options.ScaleAdjust:P0} 適用");
                                        }
                                    }
                                    
                                    // スケール後の描画サイズを計算
                                    int scaledDrawWidth = (int)(sourceRect.Width * scaleRatio);
                                    int scaledDrawHeight = (int)(sourceRect.Height * scaleRatio);
                                    
                                    // 中央配置（スケール調整を反映）
                                    int drawX = printBounds.X + (printBounds.Width - scaledDrawWidth) / 2;
                                    int drawY = printBounds.Y + (printBounds.Height - scaledDrawHeight) / 2;
                                    
                                    // ハードマージンが基準値より小さい場合は右にシフトして補正
                                    if (!_options.EnsureMinimumMargins && _options.UsePrintableArea)
                                    {
                                        // The hard margin is converted from hundredths of an inch,
                                        // the unit of the drawing coordinates.
                                        float hardMarginMm = e.PageSettings.HardMarginX * 25.4f / 100f;
                                        float referenceMarginMm = 5.3f;
                                        float marginDiffMm = referenceMarginMm - hardMarginMm;
                                        
                                        // A shift is made only when the hard margin is more than 1
                                        // mm below 5.3 mm. For example, a hard margin of 0 shifts
                                        // by 5.3 * 100 / 25.4 ≈ 20 units.
                                        if (marginDiffMm > 1.0f)
                                        {
                                            int shiftX = (int)(marginDiffMm * 100f / 25.4);
                                            drawX += shiftX;
                                            
                                            if (_options.DebugMode)
                                            {
                                                _errors.Add($"[DEBUG] HardMargin補正: 基準{referenceMarginMm}mm - 実際{hardMarginMm:F1}mm = 差{marginDiffMm:F1}mm");
                                                _errors.Add($"[DEBUG] 右に{shiftX}px ({marginDiffMm:F1}mm) シフト");
                                            }
                                        }
                                    }
                                    
                                    // デバッグ情報：配置結果
                                    if (_options.DebugMode)
                                    {
                                        _errors.Add($"[DEBUG] 中央配置: 印刷領域幅={printBounds.Width}, 画像幅={scaledDrawWidth}, オフセットX={(printBounds.Width - scaledDrawWidth) / 2}");
                                        _errors.Add($"[DEBUG] 最終配置位置: X={drawX}, Y={drawY}");
                                    }
                                    
                                    // 手動微調整オフセットを適用
                                    if (_options.ManualOffsetXMm != 0 || _options.ManualOffsetYMm != 0)
                                    {
                                        // Manual offsets are applied last, after centring and the
                                        // hard-margin shift, and are truncated toward zero. For
                                        // example, 2 mm gives 2 * 100 / 25.4 ≈ 7.87, so 7 units.
                                        int manualOffsetX = (int)(_options.ManualOffsetXMm * 100 / 25.4);
                                        int manualOffsetY = (int)(_options.ManualOffsetYMm * 100 / 25.4);
                                        drawX += manualOffsetX;
                                        drawY += manualOffsetY;
                                        
                                        if (_options.DebugMode)
                                        {
                                            _errors.Add($"[DEBUG] 手動オフセット適用: X={_options.ManualOffsetXMm}mm, Y={_options.ManualOffsetYMm}mm");
                                        }
                                    }
                                    
                                    // After the hard-margin shift and the manual offsets, this
                                    // rectangle may extend past printBounds. No clip is set here.
                                    Rectangle fitBounds = new Rectangle(drawX, drawY, scaledDrawWidth, scaledDrawHeight);
                                    
                                    if (_options.DebugMode)
                                    {
                                        if (_options.UseFixedTrim)
                                        {
                                            _errors.Add($"[DEBUG] TrimAndFit: 固定トリミング量: {_options.FixedTrimMm}mm");
                                        }
                                        else
                                        {
                                            _errors.Add($"[DEBUG] TrimAndFit: トリミング量（mm）: 左{margins.LeftMm:F1}, 上{margins.TopMm:F1}, 右{margins.RightMm:F1}, 下{margins.BottomMm:F1}");
                                        }
                                        _errors.Add($"[DEBUG] TrimAndFit: トリミング量（ピクセル）: 左{trimLeft}, 上{trimTop}, 右{trimRight}, 下{trimBottom}");
                                        _errors.Add($"[DEBUG] TrimAndFit: ソース領域: {sourceRect}");
                                        _errors.Add($"[DEBUG] TrimAndFit: 描画領域: {fitBounds}");
                                    }
                                    
                                    // 画像を描画
                                    e.Graphics.DrawImage(image, fitBounds, sourceRect, GraphicsUnit.Pixel);
                                    drawn = true;
                                }
                            }
                            catch
                            {
                                // エラーが発生した場合は通常のFitモードで描画
                            }
                            
                            // Also reached when the printer margins report not valid, which draws
                            // the untrimmed image.
                            if (!drawn)
                            {
                                // フォールバック: 通常のFitモード
                                var fallbackImageBounds = CalculateImageBounds(image, printBounds, ScaleMode.Fit);
                                e.Graphics.DrawImage(image, fallbackImageBounds);
                            }
                        }
                        else
                        {
                            // 通常のスケール設定で描画
                            var imageBounds = CalculateImageBounds(image, printBounds, _options.ScaleMode);
                            e.Graphics.DrawImage(image, imageBounds);
                        }
                    }

                    // 進捗報告
                    _options.Progress?.Report(new PrintProgress
                    {
                        CurrentPage = _currentIndex + 1,
                        TotalPages = _imagePaths.Count,
                        CurrentFile = imagePath
                    });

                    // 次のページへ
                    _currentIndex++;
                    e.HasMorePages = _currentIndex < _imagePaths.Count;
                }
                catch (Exception ex)
                {
                    // The failed page is still counted as advanced when continuing. The message in
                    // _errors makes the result fail even though the token was never cancelled.
                    _errors.Add($"ページ {_currentIndex + 1} の印刷エラー: {ex.Message}");

                    if (_options.ContinueOnError)
                    {
                        _currentIndex++;
                        e.HasMorePages = _currentIndex < _imagePaths.Count;
                    }
                    else
                    {
                        // Without ContinueOnError, the first page failure ends the whole document.
                        e.Cancel = true;
                        e.HasMorePages = false;
                    }
                }
            }

            /// <summary>
            /// 印刷終了時の処理
            /// </summary>
            private void EndPrint(object sender, PrintEventArgs e)
            {
                try
                {
                    // This runs whether printing ended normally or not. A cancelled run also gets
                    // a spooler cancel attempt, and any error from that attempt is ignored.
                    if (e.Cancel || _cancellationTokenSource.Token.IsCancellationRequested)
                    {
                        CancelPrintJob(_jobId);
                        
                        if (_options.DebugMode)
                        {
                            _errors.Add($"[DEBUG] 印刷ジョブをキャンセルしました");
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// 画像のサイズと位置を計算
            /// </summary>
            private Rectangle CalculateImageBounds(Image image, Rectangle printBounds, ScaleMode scaleMode)
            {
                // Every mode returns a rectangle in page units for DrawImage(image, Rectangle).
                // Unknown modes, including TrimAndFit if passed here, return printBounds
                // unchanged, which stretches the image like Fill.
                switch (scaleMode)
                {
                    case ScaleMode.Fit:
                        // 画像全体が印刷領域内に収まるように拡縮
                        float scaleX = (float)printBounds.Width / image.Width;
                        float scaleY = (float)printBounds.Height / image.Height;
                        // The smaller ratio keeps the whole image visible. For example, a 1000 by
                        // 500 image in an 800 by 1100 box scales by 0.8 to 800 by 400, placed at
                        // the box's top-left corner rather than centred.
                        float scale = Math.Min(scaleX, scaleY);
                        
                        int formWidth = (int)(image.Width * scale);
                        int formHeight = (int)(image.Height * scale);
                        // 左上を揃える（printBoundsの左上に配置）
                        int fit_x = printBounds.X;
                        int fit_y = printBounds.Y;
                        
                        if (_options.DebugMode)
                        {
                            _errors.Add($"[DEBUG] 画像スケール: {scale:F3}, 配置後サイズ: {formWidth}x{formHeight}");
                        }
                        
                        return new Rectangle(fit_x, fit_y, formWidth, formHeight);

                    case ScaleMode.Fill:
                        // 印刷領域全体を画像で埋める（アスペクト比無視）
                        return printBounds;

                    case ScaleMode.Actual:
                        // 実際のサイズで配置（中央配置）
                        int actualWidth = image.Width;
                        int actualHeight = image.Height;
                        // 中央配置：画像サイズの半分だけ印刷領域の中央から左/上にずらす
                        int actualX = printBounds.X + (printBounds.Width - actualWidth) / 2;
                        int actualY = printBounds.Y + (printBounds.Height - actualHeight) / 2;
                        return new Rectangle(actualX, actualY, actualWidth, actualHeight);

                    case ScaleMode.Crop:
                        // 中央クロップ（アスペクト比維持、必要に応じて拡大）
                        float cropScaleX = (float)printBounds.Width / image.Width;
                        float cropScaleY = (float)printBounds.Height / image.Height;
                        // The larger ratio covers the whole box. For example, the same 1000 by 500
                        // image in 800 by 1100 scales by 2.2 to 2200 by 1100 and starts 700 units
                        // left of the box. The overflow is drawn beyond printBounds, since nothing
                        // here clips it.
                        float cropScale = Math.Max(cropScaleX, cropScaleY);
                        
                        int cropWidth = (int)(image.Width * cropScale);
                        int cropHeight = (int)(image.Height * cropScale);
                        int cropX = printBounds.X + (printBounds.Width - cropWidth) / 2;
                        int cropY = printBounds.Y + (printBounds.Height - cropHeight) / 2;
                        
                        if (_options.DebugMode)
                        {
                            _errors.Add($"[DEBUG] Cropスケール: {cropScale:F3}, 画像サイズ: {cropWidth}x{cropHeight}");
                            _errors.Add($"[DEBUG] はみ出し: 左右{Math.Max(0, (cropWidth - printBounds.Width) / 2)}px, 上下{Math.Max(0, (cropHeight - printBounds.Height) / 2)}px");
                            _errors.Add($"[DEBUG] 配置オフセット: X={(printBounds.Width - cropWidth) / 2}, Y={(printBounds.Height - cropHeight) / 2}");
                        }
                        
                        return new Rectangle(cropX, cropY, cropWidth, cropHeight);

                    default:
                        return printBounds;
                }
            }

            /// <summary>
            /// 実際に使用する余白を取得
            /// </summary>
            private Margins GetEffectiveMargins(PrinterSettings printerSettings, PaperSize paperSize)
            {
                // Millimetres become hundredths of an inch, with truncation. For example, 10 mm
                // gives 39.37, so 39.
                int left = (int)((_options.LeftMarginMm * 100) / 25.4); // mm -> 1/100 inch
                int top = (int)((_options.TopMarginMm * 100) / 25.4);
                int right = (int)((_options.RightMarginMm * 100) / 25.4);
                int bottom = (int)((_options.BottomMarginMm * 100) / 25.4);

                if (_options.DebugMode)
                {
                    _errors.Add($"[DEBUG] 指定余白（mm）: 左{_options.LeftMarginMm}, 上{_options.TopMarginMm}, 右{_options.RightMarginMm}, 下{_options.BottomMarginMm}");
                    _errors.Add($"[DEBUG] 指定余白（1/100インチ）: 左{left}, 上{top}, 右{right}, 下{bottom}");
                }

                // With EnsureMinimumMargins, each side is raised to the printer's minimum for this
                // paper and never lowered. A failed lookup, such as one with a null paper, keeps
                // the requested values.
                if (_options.EnsureMinimumMargins)
                {
                    // プリンターの最小余白を確保
                    try
                    {
                        var minMargins = PrinterInfo.GetMinimumMargins(
                            printerSettings.PrinterName, 
                            paperSize.PaperName);
                        
                        if (minMargins.IsValid)
                        {
                            left = Math.Max(left, (int)minMargins.Left);
                            top = Math.Max(top, (int)minMargins.Top);
                            right = Math.Max(right, (int)minMargins.Right);
                            bottom = Math.Max(bottom, (int)minMargins.Bottom);
                            
                            if (_options.DebugMode)
                            {
                                _errors.Add($"[DEBUG] 最小余白（mm）: 左{minMargins.LeftMm:F1}, 上{minMargins.TopMm:F1}, 右{minMargins.RightMm:F1}, 下{minMargins.BottomMm:F1}");
                                _errors.Add($"[DEBUG] 最終余白（1/100インチ）: 左{left}, 上{top}, 右{right}, 下{bottom}");
                                _errors.Add($"[DEBUG] 最終余白（mm）: 左{left * 25.4 / 100.0:F1}, 上{top * 25.4 / 100.0:F1}, 右{right * 25.4 / 100.0:F1}, 下{bottom * 25.4 / 100.0:F1}");
                            }
                        }
                    }
                    catch
                    {
                        // プリンター情報取得失敗時は指定余白をそのまま使用
                    }
                }

                // Margins takes its arguments as left, right, top, bottom, which is not the order
                // the variables are computed in.
                return new Margins(left, right, top, bottom);
            }

            /// <summary>
            /// ページ個別設定を含めた実際に使用する余白を取得
            /// </summary>
            private Margins GetEffectiveMarginsForPage(PrinterSettings printerSettings, PaperSize paperSize, PageSettings pageSettings)
            {
                // ページ個別設定があればそれを使用、なければ印刷オプションのデフォルト設定を使用
                int left = (int)((pageSettings.LeftMarginMm ?? _options.LeftMarginMm) * 100 / 25.4);
                int top = (int)((pageSettings.TopMarginMm ?? _options.TopMarginMm) * 100 / 25.4);
                int right = (int)((pageSettings.RightMarginMm ?? _options.RightMarginMm) * 100 / 25.4);
                int bottom = (int)((pageSettings.BottomMarginMm ?? _options.BottomMarginMm) * 100 / 25.4);

                // This applies the same minimum-margin rule as GetEffectiveMargins, but writes no
                // debug output.
                if (_options.EnsureMinimumMargins)
                {
                    // プリンターの最小余白を確保
                    try
                    {
                        PrinterMargins minMargins = PrinterInfo.GetMinimumMargins(
                            printerSettings.PrinterName, 
                            paperSize.PaperName);
                        
                        if (minMargins.IsValid)
                        {
                            left = Math.Max(left, (int)minMargins.Left);
                            top = Math.Max(top, (int)minMargins.Top);
                            right = Math.Max(right, (int)minMargins.Right);
                            bottom = Math.Max(bottom, (int)minMargins.Bottom);
                        }
                    }
                    catch
                    {
                        // プリンター情報取得失敗時はそのまま使用
                    }
                }

                // The argument order again follows the Margins constructor: left, right, top,
                // bottom.
                return new Margins(left, right, top, bottom);
            }

            /// <summary>
            /// 印刷ジョブをキャンセル
            /// </summary>
            public static void CancelJob(int jobId)
            {
                // This only signals the token. The running job stops at its next PrintPage call,
                // and its monitor also exits. Holding the lock ensures the source has not been
                // removed and disposed in between.
                lock (_jobLock)
                {
                    if (_activeJobs.ContainsKey(jobId))
                    {
                        _activeJobs[jobId].Cancel();
                    }
                }
            }
        }
    }
}
