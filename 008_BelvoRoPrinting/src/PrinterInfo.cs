/*
 * Queries installed printers and a printer's hard margins through System.Drawing.Printing.
 * GetMinimumMargins first checks the printer name against GetAvailablePrinters and then finds the
 * paper size by exact name. It returns a margin set with IsValid false when either lookup misses.
 * PrinterMargins holds the result in hundredths of an inch and converts each side to millimetres.
 * Win32Api declares the winspool functions for opening a printer, controlling a job and closing
 * the printer.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.InteropServices;

namespace BelvoRo.Printing
{
    /// <summary>
    /// プリンター情報の取得
    /// </summary>
    public static class PrinterInfo
    {
        /// <summary>
        /// インストールされているプリンター名の一覧を取得します
        /// </summary>
        public static List<string> GetAvailablePrinters()
        {
            // InstalledPrinters is a non-generic collection of strings, so Cast turns it into a
            // list that Contains can search.
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        /// <summary>
        /// 指定用紙でのプリンターの最小余白（ハードマージン）を取得します
        /// </summary>
        public static PrinterMargins GetMinimumMargins(string printerName, string paperName)
        {
            // An unknown printer name gets a default PrinterMargins, with IsValid false and all
            // four sides 0.
            if (!GetAvailablePrinters().Contains(printerName))
            {
                return new PrinterMargins();
            }
            var settings = new PrinterSettings { PrinterName = printerName };
            // Matches the paper name exactly and takes the first hit; a missing name also returns
            // the invalid, all-zero margins.
            var paper = settings.PaperSizes.Cast<PaperSize>().FirstOrDefault(p => p.PaperName == paperName);
            if (paper == null)
            {
                return new PrinterMargins();
            }
            // Landscape is forced off, so the margins are measured on the portrait sheet.
            var page = new System.Drawing.Printing.PageSettings(settings) { PaperSize = paper, Landscape = false };
            // The right and bottom margins are the paper size minus the far edge of the printable
            // area. For example, a paper width of 827 with area.Right 812 gives 15, and Math.Max
            // stops a negative result.
            var area = page.PrintableArea;
            // 印刷可能領域が得られない場合（Mono/CUPS）は右・下を左・上と同じとみなす
            return new PrinterMargins
            {
                IsValid = true,
                Left = page.HardMarginX,
                Top = page.HardMarginY,
                Right = area.Width > 0 ? Math.Max(0, paper.Width - area.Right) : page.HardMarginX,
                Bottom = area.Height > 0 ? Math.Max(0, paper.Height - area.Bottom) : page.HardMarginY
            };
        }
    }

    /// <summary>
    /// プリンターの余白（1/100インチ）
    /// </summary>
    public class PrinterMargins
    {
        public bool IsValid { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
        /// <summary>
        /// Hundredths of an inch to millimetres; for example, 25 becomes 25 × 25.4 / 100 = 6.35 mm.
        /// </summary>
        public float LeftMm => Left * 25.4f / 100;
        public float TopMm => Top * 25.4f / 100;
        public float RightMm => Right * 25.4f / 100;
        public float BottomMm => Bottom * 25.4f / 100;
    }

    /// <summary>
    /// 印刷ジョブ操作用の winspool 宣言（Windows 以外では呼び出しが失敗し、呼び出し側で無視されます）
    /// </summary>
    internal static class Win32Api
    {
        /// <summary>
        /// SetLastError lets the caller read the Win32 error code after a failed call; ClosePrinter
        /// takes no string, so it has no CharSet.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetJob(IntPtr hPrinter, int JobId, int Level, IntPtr pJob, int Command);

        [DllImport("winspool.drv", SetLastError = true)]
        public static extern bool ClosePrinter(IntPtr hPrinter);
    }
}
