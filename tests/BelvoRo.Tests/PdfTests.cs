/*
 * Runs a PDF wrapper object end to end against real files. Each test builds small PDFs or bitmaps
 * in its own temporary folder, calls the wrapper, and checks the returned DataClass tree for its
 * resultCode, counts and extracted text. Open ties a document to a string key, and later calls use
 * that key until Close or CloseAll. Tests that reopen a file close its key first, and Close
 * without false writes the pending changes back to the file. Dispose releases the wrapper first
 * and then deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BelvoRo.Data;
using Xunit;

namespace BelvoRo.Tests
{
    /// <summary>
    /// BelvoRo.Pdf.Object against the real module (BelvoRo.Pdf/BelvoRo.Pdf.Module.exe) and libpdfium.
    /// </summary>
    public class PdfTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the "N" Guid gives every test its own
        /// empty folder, and files left by one test never reach another.
        /// </summary>
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "pdftests-" + Guid.NewGuid().ToString("N"));
        private readonly BelvoRo.Pdf.Object mPdf = new BelvoRo.Pdf.Object();
        private readonly string mPdfFile;

        public PdfTests()
        {
            Directory.CreateDirectory(mDir);
            // The input has three pages. Page 1 carries the invoice lines and pages 2 and 3 start
            // with the word "Page", which later tests use to tell the pages apart after removing,
            // splitting or bundling.
            mPdfFile = MakePdf("in.pdf", new[] { "Invoice No 12345", "Total 1000" }, new[] { "Page two" }, new[] { "Page three" });
        }

        public void Dispose()
        {
            mPdf.Dispose();
            // Delete errors are swallowed so that cleanup cannot turn a finished test into a
            // failure.
            try { Directory.Delete(mDir, true); } catch { }
        }

        private string F(string name) => Path.Combine(mDir, name);

        /// <summary>A PDF with one page per array, each line a Helvetica text line, and /Title (Sample).</summary>
        private string MakePdf(string name, params string[][] pages)
        {
            // Object numbers are list index + 1: 1 catalog, 2 page tree (filled in later, once the
            // kids are known), 3 the Helvetica font named F1, 4 the info dictionary with the
            // Title.
            var objs = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>", "<< /Title (Sample) >>" };
            var kids = new List<string>();
            foreach (var lines in pages)
            {
                // Each line is drawn in 14 pt text, starting at (72, 770) from the bottom-left
                // corner and moving down 24 pt after every line.
                var c = "BT /F1 14 Tf 72 770 Td " + string.Join(" ", lines.Select(l => $"({l}) Tj 0 -24 Td")) + " ET";
                // After the content stream is added, objs.Count equals its object number, and the
                // page on the next line refers to it by that number. For the first page, the
                // content is object 5 and the page is object 6.
                objs.Add($"<< /Length {c.Length} >>\nstream\n{c}\nendstream");
                objs.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objs.Count} 0 R >>");
                // objs.Count now equals the new page's object number, so it becomes that page's
                // Kids reference.
                kids.Add($"{objs.Count} 0 R");
            }
            objs[1] = $"<< /Type /Pages /Kids [{string.Join(" ", kids)}] /Count {kids.Count} >>";
            var sb = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objs.Count; i++)
            {
                // Each offset is recorded before its object is appended. A character count equals
                // a byte offset here only because all content is ASCII and is written with
                // Encoding.ASCII.
                offsets.Add(sb.Length);
                sb.Append($"{i + 1} 0 obj\n{objs[i]}\nendobj\n");
            }
            var xref = sb.Length;
            // The subsection starts at object 0, the free-list head, so it lists objs.Count + 1
            // entries. Every entry is exactly 20 bytes: a 10-digit offset, a 5-digit generation
            // and a two-character line end.
            sb.Append($"xref\n0 {objs.Count + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => sb.Append($"{o:D10} 00000 n \n"));
            sb.Append($"trailer\n<< /Size {objs.Count + 1} /Root 1 0 R /Info 4 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            File.WriteAllText(F(name), sb.ToString(), Encoding.ASCII);
            return F(name);
        }

        private string MakeImage(string name, ImageFormat format)
        {
            using (var bitmap = new Bitmap(40, 20))
            {
                // The 72 dpi value is stored in the file, and the embed test reads the resolution
                // back from the saved file to compute the expected size in millimetres.
                bitmap.SetResolution(72, 72);
                using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.Red);
                bitmap.Save(F(name), format);
            }
            return F(name);
        }

        private static DataClass List(params string[] values)
        {
            var list = new DataClass();
            // AddData takes the value first and the key second, so every value goes in with an
            // empty key and the list keeps insertion order.
            foreach (var v in values) list.AddData(v, "");
            return list;
        }

        private static DataClass Ok(DataClass result)
        {
            // On failure, the wrapper's message becomes the assertion text.
            Assert.True(result.DataValue("resultCode") == "0", result.DataValue("message"));
            return result;
        }

        private DataClass Opened(string key, string file)
        {
            Ok(mPdf.Open(key, file));
            return mPdf.GetDocumentInfo(key);
        }

        [Fact]
        public void ConvertToImageWritesOneTiffPerPage()
        {
            // The file path is passed directly, without Open. At 36 dpi an A4 width of 595 pt
            // scales by 36 / 72 to 297.5, and the image is 297 pixels wide.
            var files = Ok(mPdf.ConvertToImage(mPdfFile, F("img"), 36)).Thread("imageFileNames");
            Assert.Equal(3, files.DataCount);
            using (var image = Image.FromFile(files.DataValue("2")))
            {
                Assert.Equal(ImageFormat.Tiff.Guid, image.RawFormat.Guid);
                Assert.Equal(297, image.Width); // 595 pt at 36 dpi
            }
        }

        [Fact]
        public void ConvertPageToImageWritesOnlyTheGivenPage()
        {
            Ok(mPdf.Open("a", mPdfFile));
            var files = Ok(mPdf.ConvertPageToImage("a", "3", F("img"), 36)).Thread("imageFileNames");
            // The output name comes from the page number, "3.tiff", inside the given folder.
            Assert.Equal(new[] { F("img/3.tiff") }, files.Key.Select(files.DataValue));
            // Page 4 of a three-page document is out of range and gives resultCode 6.
            Assert.Equal("6", mPdf.ConvertPageToImage("a", "4", F("img"), 36).DataValue("resultCode"));
        }

        [Fact]
        public void ConvertFromImageMakesOnePagePerImage()
        {
            var images = List(MakeImage("a.png", ImageFormat.Png), MakeImage("b.jpg", ImageFormat.Jpeg));
            Ok(mPdf.ConvertFromImage(images, F("out.pdf")));
            var info = Opened("a", F("out.pdf"));
            Assert.Equal("2", info.DataValue("PageCount"));
            // The second page of the new PDF holds exactly one image object, the JPEG.
            Assert.Equal("1", Ok(mPdf.GetImageObjectInfos("a", "2")).Thread("Pages").Thread("2").DataCount.ToString());
            // A missing input image gives resultCode 3, and no PDF is produced.
            Assert.Equal("3", mPdf.ConvertFromImage(List(F("none.png")), F("out2.pdf")).DataValue("resultCode"));
        }

        [Fact]
        public void CreateRectOnTextShowsThePageAsPng()
        {
            var html = Ok(mPdf.CreateRectOnText(mPdfFile, "1", F("rect.html"), "", 36)).Thread("htmlFileNames").DataValue("1");
            var text = File.ReadAllText(html);
            Assert.Contains("data:image/png;base64,iVBORw0KGgo", text); // the PNG signature
            // The page text appears as element content in the HTML next to the page rendered as a
            // PNG.
            Assert.Contains(">12345<", text);
        }

        [Fact]
        public void OpenKeepsFilesByKeyAndGetPdfInfosListsThem()
        {
            Ok(mPdf.Open("a", mPdfFile));
            // Opening a file that is already open under key "a" fails with 3 for the new key "b".
            // A missing file gives 5.
            Assert.Equal("3", mPdf.Open("b", mPdfFile).DataValue("resultCode"));
            Assert.Equal("5", mPdf.Open("b", F("none.pdf")).DataValue("resultCode"));
            Assert.Equal(mPdfFile, Ok(mPdf.GetPdfInfos()).Thread("pdfInfos").DataValue("a"));
            // Both failed opens leave "b" unregistered, so asking for it gives 2.
            Assert.Equal("2", mPdf.GetDocumentInfo("b").DataValue("resultCode"));
        }

        [Fact]
        public void CloseSavesChangesOnlyWithAutoSave()
        {
            Ok(mPdf.Open("a", mPdfFile));
            Assert.Equal("2", Ok(mPdf.RemovePages("a", "1")).DataValue("PageCount"));
            // Closing with false drops the page removal, so the file still has three pages when it
            // is reopened.
            Ok(mPdf.Close("a", false));
            Assert.Equal("3", Opened("a", mPdfFile).DataValue("PageCount"));
            Ok(mPdf.RemovePages("a", "1"));
            // The default Close saves, and afterwards the former "Page two" is page 1.
            Ok(mPdf.Close("a"));
            Assert.Equal("2", Opened("a", mPdfFile).DataValue("PageCount"));
            Assert.Equal("Page", Ok(mPdf.ExtractText("a", "1")).Thread("Pages").Thread("1").Thread("1").DataValue("Text"));
        }

        [Fact]
        public void CloseAllClosesEveryKey()
        {
            Ok(mPdf.Open("a", mPdfFile));
            Ok(mPdf.Open("b", MakePdf("b.pdf", new[] { "b" })));
            Ok(mPdf.CloseAll());
            Assert.Equal(0, Ok(mPdf.GetPdfInfos()).Thread("pdfInfos").DataCount);
        }

        [Fact]
        public void ExtractTextGivesRunsAndTheTextsInsideEachRectangle()
        {
            Ok(mPdf.Open("a", mPdfFile));
            var rects = new DataClass();
            // The tree is Page → All → No, which defines a rectangle named "No" for every page.
            // Its coordinates use the same millimetre units as the run positions, where 72 pt from
            // the page edge is about 25.4 mm.
            var rect = rects.CreateThread("Page").CreateThread("All").CreateThread("No");
            rect.AddData("48", "X"); rect.AddData("20", "Y"); rect.AddData("70", "BottomRightX"); rect.AddData("27", "BottomRightY");
            var result = Ok(mPdf.ExtractText("a", "All", rects));
            Assert.Equal("3", result.DataValue("PageCount"));
            var page1 = result.Thread("Pages").Thread("1");
            Assert.Equal("Invoice", page1.Thread("1").DataValue("Text"));
            Assert.InRange(double.Parse(page1.Thread("1").DataValue("X")), 25, 26.5); // 72 pt = 25.4 mm
            // On page 1 the rectangle captures only the word "12345" from the first line.
            Assert.Equal(new[] { "12345" }, page1.Thread("Rect").Thread("No").Thread("Texts").Key.Select(page1.Thread("Rect").Thread("No").Thread("Texts").DataValue));
            // Page 2 still gets the "Rect/No" entry, but it holds no texts. Page "0" is invalid
            // and gives 4.
            Assert.Equal(0, result.Thread("Pages").Thread("2").Thread("Rect").Thread("No").Thread("Texts").DataCount);
            Assert.Equal("4", mPdf.ExtractText("a", "0").DataValue("resultCode"));
        }

        [Fact]
        public void SplitPagesWritesOneFilePerPage()
        {
            Ok(mPdf.Open("a", mPdfFile));
            // With the default naming, each page number is appended as a four-digit suffix, and
            // the results are keyed by page number.
            var files = Ok(mPdf.SplitPages("a", "All", F("split.pdf"))).Thread("splitedFileNames");
            Assert.Equal(F("split_0003.pdf"), files.DataValue("3"));
            Assert.Equal("1", Opened("s", F("split_0003.pdf")).DataValue("PageCount"));
            Assert.Equal("Page", Ok(mPdf.ExtractText("s", "1")).Thread("Pages").Thread("1").Thread("1").DataValue("Text"));
            // A custom format "-{0:00}" turns page 2 into "-02". The result key here is "1", the
            // position in the output rather than the page number.
            Assert.Equal(F("one-02.pdf"), Ok(mPdf.SplitPages("a", "2", F("one.pdf"), "-{0:00}")).Thread("splitedFileNames").DataValue("1"));
        }

        [Fact]
        public void BundlePagesPutsPagesAtTheHeadOrTail()
        {
            var target = MakePdf("target.pdf", new[] { "Target" });
            Ok(mPdf.Open("a", mPdfFile));
            // "head" inserts the open document's page 2 before the target's only page, and "tail"
            // appends page 3 after it. Any other position, such as "middle", gives 5.
            Ok(mPdf.BundlePages("a", "2", target, "head"));
            Ok(mPdf.BundlePages("a", "3", target, "tail"));
            Assert.Equal("5", mPdf.BundlePages("a", "1", target, "middle").DataValue("resultCode"));
            Assert.Equal("3", Opened("t", target).DataValue("PageCount"));
            var pages = Ok(mPdf.ExtractText("t", "All")).Thread("Pages");
            // Pages 1 and 3 begin with the run "Page", so their second run ("two", "three") is
            // read. The target's own page has only the run "Target".
            Assert.Equal(new[] { "two", "Target", "three" }, new[] { "1", "2", "3" }.Select(p => pages.Thread(p).Thread(p == "2" ? "1" : "2").DataValue("Text")));
        }

        [Fact]
        public void MergeFilesAppendsTheFilesInOrder()
        {
            var other = MakePdf("other.pdf", new[] { "Other" });
            // Pages follow list order: other.pdf's single page first, then the three pages of the
            // input, four in all.
            Ok(mPdf.MergeFiles(List(other, mPdfFile), F("merged.pdf")));
            Assert.Equal("4", Opened("m", F("merged.pdf")).DataValue("PageCount"));
            Assert.Equal("Other", Ok(mPdf.ExtractText("m", "1")).Thread("Pages").Thread("1").Thread("1").DataValue("Text"));
            // A missing input file gives resultCode 4.
            Assert.Equal("4", mPdf.MergeFiles(List(F("none.pdf")), F("merged.pdf")).DataValue("resultCode"));
        }

        [Fact]
        public void DocumentPropertiesAreSetAndRemovedOnClose()
        {
            Assert.Equal("Sample", Opened("a", mPdfFile).Thread("documentInfo").DataValue("Title"));
            var properties = new DataClass();
            properties.AddData("New", "Title");
            // Values are added before keys, and a custom key with non-ASCII characters is stored
            // next to the standard Title.
            properties.AddData("12345", "請求番号");
            Ok(mPdf.SetDocumentProperties("a", properties));
            Ok(mPdf.Close("a"));
            Assert.Equal("New", Opened("a", mPdfFile).Thread("documentInfo").DataValue("Title"));
            Assert.Equal("12345", Ok(mPdf.GetDocumentProperties("a")).Thread("documentProperties").DataValue("請求番号"));
            Ok(mPdf.RemoveDocumentProperties("a", List("請求番号")));
            Assert.False(Ok(mPdf.GetDocumentProperties("a")).Thread("documentProperties").Exists("請求番号"));
            Ok(mPdf.Close("a"));
            Ok(mPdf.Open("a", mPdfFile));
            var saved = Ok(mPdf.GetDocumentProperties("a")).Thread("documentProperties");
            Assert.Equal("New", saved.DataValue("Title"));
            Assert.False(saved.Exists("請求番号"));
            // An empty property set is rejected with resultCode 3.
            Assert.Equal("3", mPdf.SetDocumentProperties("a", new DataClass()).DataValue("resultCode"));
        }

        [Fact]
        public void ImageObjectsAreEmbeddedListedAndRemoved()
        {
            Ok(mPdf.Open("a", mPdfFile));
            // Both images go on page 2, with the PNG at (30, 40) and the JPEG at (100, 40). A
            // missing image file gives 7.
            Ok(mPdf.EmbedImage("a", "2", 30, 40, MakeImage("s.png", ImageFormat.Png)));
            Ok(mPdf.EmbedImage("a", "2", 100, 40, MakeImage("s.jpg", ImageFormat.Jpeg)));
            Assert.Equal("7", mPdf.EmbedImage("a", "2", 0, 0, F("none.png")).DataValue("resultCode"));
            Ok(mPdf.Close("a"));
            Ok(mPdf.Open("a", mPdfFile));
            var images = Ok(mPdf.GetImageObjectInfos("a", "2")).Thread("Pages").Thread("2");
            Assert.Equal(2, images.DataCount);
            double mm;
            // The expected width is 40 px × 25.4 / dpi, which is 14.11 mm at 72 dpi. The 20 px
            // height is half of that, rounded the same way.
            using (var image = new Bitmap(F("s.png"))) mm = Math.Round(40 * 25.4 / image.HorizontalResolution, 2);
            Assert.Equal(new[] { "30", "40", $"{mm}", $"{Math.Round(mm / 2, 2)}" }, new[] { "X", "Y", "Width", "Height" }.Select(images.Thread("1").DataValue)); // 40x20 px
            // Nothing lies at (60, 40), so the call gives 8. The point (100.5, 40) falls inside
            // the JPEG and removes just that one object.
            Assert.Equal("8", mPdf.RemoveImageObject("a", "2", 60, 40).DataValue("resultCode"));
            Assert.Equal("1", Ok(mPdf.RemoveImageObject("a", "2", 100.5, 40)).DataValue("RemovedCount"));
            Ok(mPdf.Close("a"));
            Ok(mPdf.Open("a", mPdfFile));
            // After saving and reopening, the PNG at X 30 is the only image left on page 2.
            Assert.Equal("30", Ok(mPdf.GetImageObjectInfos("a", "2")).Thread("Pages").Thread("2").Thread("1").DataValue("X"));
        }

        [Fact]
        public async Task ProgressAndCancelReachTheOtherProcess()
        {
            // Forty pages at 150 dpi keep the conversion busy long enough for progress to be seen
            // before Cancel.
            var big = MakePdf("big.pdf", Enumerable.Range(1, 40).Select(i => new[] { "Page " + i }).ToArray());
            var job = Task.Run(() => mPdf.ConvertToImage(big, F("img"), 150));
            int count = 0, max = 0;
            // The loop polls until some progress is reported or the job finishes. A cancelled
            // conversion then returns resultCode 7.
            while (count == 0 && !job.IsCompleted)
            {
                mPdf.GetProgress(ref count, ref max);
            }
            mPdf.Cancel();
            Assert.NotEqual(0, count);
            Assert.Equal("7", (await job).DataValue("resultCode"));
        }
    }
}
