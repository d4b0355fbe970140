/*
 * Plain settings and result types for the printing library. PrintOptions carries job-wide choices
 * and per-page overrides in PageSettingsList, and reports progress through an IProgress of
 * PrintProgress. PrintResult collects the outcome, including the error messages. The types only
 * hold data and do no checking of their own, so any range rules must be enforced by the code that
 * reads them.
 */
using System;
using System.Collections.Generic;

namespace BelvoRo.Printing
{
    /// <summary>
    /// 画像の拡縮方法
    /// </summary>
    public enum ScaleMode
    {
        Fit,
        Fill,
        Actual,
        Crop,
        TrimAndFit
    }

    /// <summary>
    /// 印刷オプション
    /// </summary>
    public class PrintOptions
    {
        public string DocumentName { get; set; }
        public string DefaultPaperSize { get; set; }
        public bool? DefaultLandscape { get; set; }
        public int PageTimeoutSeconds { get; set; }
        /// <summary>
        /// No initializer, so the list is null unless the caller assigns one.
        /// </summary>
        public List<PageSettings> PageSettingsList { get; set; }
        public bool DebugMode { get; set; }
        public bool AutoDetectPaperSettings { get; set; }
        public float FixedDPI { get; set; }
        public float MinimumDPI { get; set; }
        public bool UsePrintableArea { get; set; }
        public bool EnsureMinimumMargins { get; set; }
        public ScaleMode ScaleMode { get; set; }
        public bool UseFixedTrim { get; set; }
        public float FixedTrimMm { get; set; }
        /// <summary>
        /// Starts at 1.0 rather than the float default of 0, so an options object that never sets
        /// it does not carry a zero factor.
        /// </summary>
        public float ScaleAdjust { get; set; } = 1.0f;
        public float ManualOffsetXMm { get; set; }
        public float ManualOffsetYMm { get; set; }
        public float LeftMarginMm { get; set; }
        public float TopMarginMm { get; set; }
        public float RightMarginMm { get; set; }
        public float BottomMarginMm { get; set; }
        public bool ContinueOnError { get; set; }
        public IProgress<PrintProgress> Progress { get; set; }
    }

    /// <summary>
    /// ページ個別の設定（PageIndex は 0 始まり）
    /// </summary>
    public class PageSettings
    {
        public int PageIndex { get; set; }
        public string PaperSizeName { get; set; }
        public bool? Landscape { get; set; }
        /// <summary>
        /// The margins are nullable, so an unset value can be told apart from an explicit 0 mm.
        /// </summary>
        public float? LeftMarginMm { get; set; }
        public float? TopMarginMm { get; set; }
        public float? RightMarginMm { get; set; }
        public float? BottomMarginMm { get; set; }
    }

    /// <summary>
    /// 印刷の進捗
    /// </summary>
    public class PrintProgress
    {
        public int CurrentPage { get; set; }
        public int TotalPages { get; set; }
        public string CurrentFile { get; set; }
    }

    /// <summary>
    /// 印刷結果
    /// </summary>
    public class PrintResult
    {
        public bool Success { get; set; }
        /// <summary>
        /// Created empty with the object, so errors can be appended without a null check.
        /// </summary>
        public List<string> Errors { get; set; } = new List<string>();
        public int JobId { get; set; }
        public int TotalPages { get; set; }
        public int PrintedPages { get; set; }
    }
}
