/*
 * Prints generated PNG images through ImagePrinter to a print queue that writes PDFs, then
 * inspects the new PDF with the pdfinfo tool. The new file is found by comparing listings of the
 * output folders taken before and after printing. A second test checks that an unknown printer
 * name fails, that the name appears in the errors and that no pages are counted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using BelvoRo.Printing;
using Xunit;

namespace BelvoRo.Tests
{
    // 印刷先は .ci/run が用意する cups-pdf のキュー "PDF"（ジョブごとに ~/PDF へ PDF を書く）
    public class PrintingTests
    {
        /// <summary>
        /// The queue may write either to the user's PDF folder or to the spool folder, so both are
        /// searched. "/root" is used when HOME is unset.
        /// </summary>
        private static readonly string[] PdfFolders =
        {
            Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF"),
            "/var/spool/cups-pdf/ANONYMOUS"
        };

        private static string[] Pdfs() =>
            PdfFolders.Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.pdf")).ToArray();

        private static string Image(int width, int height)
        {
            var path = Path.Combine(Path.GetTempPath(), $"belvoro-print-{width}x{height}.png");
            using (var bitmap = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.SteelBlue);
                bitmap.Save(path);
            }
            return path;
        }

        [Fact]
        public void PrintsEachImageOnAPageOfTheChosenPaperAndOrientation()
        {
            // This snapshot lets the test ignore PDFs left over from earlier jobs.
            var before = Pdfs();
            var options = new PrintOptions { DocumentName = "PrintingTests", DefaultPaperSize = "A5", DefaultLandscape = true, PageTimeoutSeconds = 30 };
            // Each image goes on its own A5 landscape page: one wide image (300×200) and one tall
            // image (200×400).
            var result = ImagePrinter.Print(new List<string> { Image(300, 200), Image(200, 400) }, "PDF", options);
            Assert.True(result.Success, string.Join("\n", result.Errors));
            Assert.Equal(2, result.PrintedPages);

            string pdf = null;
            // The queue writes asynchronously, so the loop polls for up to 120 × 500 ms, which is
            // one minute.
            for (int i = 0; i < 120 && pdf == null; i++)
            {
                Thread.Sleep(500);
                pdf = Pdfs().Except(before).FirstOrDefault();
            }
            Assert.NotNull(pdf);
            Thread.Sleep(500);
            // "-l 2" makes pdfinfo print the size of each page up to page 2, which the regex then
            // checks.
            var info = Process.Start(new ProcessStartInfo("pdfinfo", $"-l 2 \"{pdf}\"") { RedirectStandardOutput = true, UseShellExecute = false })
                .StandardOutput.ReadToEnd();
            File.Delete(pdf);
            Assert.Contains("Pages:           2", info);
            // A5 横: 595 x 420 pt
            Assert.Matches(@"Page    2 size:\s+59[45](\.\d+)? x 42[01]", info);
        }

        [Fact]
        public void UnknownPrinterFailsWithItsError()
        {
            // No options are passed, so the printer name is the only input that can fail.
            var result = ImagePrinter.Print(new List<string> { Image(10, 10) }, "NoSuchPrinter");
            Assert.False(result.Success);
            Assert.Contains(result.Errors, e => e.Contains("'NoSuchPrinter'"));
            Assert.Equal(0, result.PrintedPages);
        }
    }
}
