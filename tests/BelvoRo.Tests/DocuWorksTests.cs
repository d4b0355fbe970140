/*
 * Exercises the DocuWorks wrapper end to end: each test turns a generated bitmap into a one-page
 * document through the raw API, then opens, edits and saves it through the object layer.
 * SaveAndReopen is how a test proves a value persisted, because it writes the file and reads it
 * back into a fresh object. The DocuWorks instance and the temporary folder belong to one test
 * instance, and Dispose releases the instance before it deletes the folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace BelvoRo.Tests
{
    /// <summary>DocuWorks wrapper jobs through its object layer, on the stand-in stubs/xdwapi.</summary>
    [Collection("DocuWorks stand-in")] // the stand-in keeps one model for the process: no two DocuWorks test classes at once
    public class DocuWorksTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the Guid gives every test its own folder
        /// and no two tests share files.
        /// </summary>
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "dwtest-" + Guid.NewGuid().ToString("N"));
        private readonly DocuWorks mDocuWorks = new DocuWorks();

        public DocuWorksTests() { Directory.CreateDirectory(mFolder); }

        public void Dispose()
        {
            mDocuWorks.Dispose();
            Directory.Delete(mFolder, true);
        }

        /// <summary>a document of one page from a 960 x 480 image (96 dpi)</summary>
        private DocuWorksDocument CreateDocument()
        {
            var image = Path.Combine(mFolder, "image.bmp");
            // The using block disposes the bitmap once it is saved, before the API reads
            // image.bmp.
            using (var bitmap = new Bitmap(960, 480)) { bitmap.Save(image, ImageFormat.Bmp); }
            var file = Path.Combine(mFolder, "doc.xdw");
            // At 96 dpi, 960 x 480 pixels are 10 x 5 inches. At 2540 units per inch (hundredths of
            // a millimetre) that is 25400 x 12700, the size DocumentAndPageInformation expects. A
            // zero return means success.
            Assert.Equal(0, DocuWorksAPI.XDW_CreateXdwFromImageFileW(image, file, new DocuWorksAPI.XDW_CREATE_OPTION_EX2()));
            return mDocuWorks.Documents.Open(file);
        }

        /// <summary>
        /// Callers must use the returned object, because the one passed in has been closed.
        /// Assertions that follow then read what was written to disk, not what is cached in memory.
        /// </summary>
        private DocuWorksDocument SaveAndReopen(DocuWorksDocument document)
        {
            document.Save();
            document.Close();
            return mDocuWorks.Documents.Open(document.FileName);
        }

        [Fact]
        public void CheckVersionComparesWithTheInstalledVersion()
        {
            // CheckVersion is true when the installed 9.1.7 is at least the version given: it is
            // equal to 9.1.7 and newer than 8.5, but older than 9.2 and 10.
            Assert.Equal("9.1.7", DocuWorks.Version());
            Assert.True(DocuWorks.CheckVersion(9, 1, 7));
            Assert.True(DocuWorks.CheckVersion(8, 5));
            Assert.False(DocuWorks.CheckVersion(9, 2));
            Assert.False(DocuWorks.CheckVersion(10));
        }

        [Fact]
        public void OpenCloseAndReadOnly()
        {
            var document = CreateDocument();
            // Close sets the handle back to zero, and the test relies on that to tell whether a
            // document is still open.
            Assert.NotEqual(IntPtr.Zero, document.Handle.Value);
            document.Close();
            Assert.Equal(IntPtr.Zero, document.Handle.Value);
            // Reopening the same file read-only lets it open, but Save then throws.
            var readOnly = mDocuWorks.Documents.Open(document.FileName, new DocuWorksAPI.XDW_OPEN_MODE_EX(DocuWorksAPI.XDW_OPEN.READONLY));
            Assert.Throws<DocuWorksException>(() => readOnly.Save());
            // The file only has the .xdw extension, so Open must reject its content and report the
            // BAD_FORMAT error number.
            var notDocument = Path.Combine(mFolder, "text.xdw");
            File.WriteAllText(notDocument, "not a document");
            var e = Assert.Throws<DocuWorksException>(() => mDocuWorks.Documents.Open(notDocument));
            Assert.Equal((int)DocuWorksAPI.XDW_ERROR.BAD_FORMAT, e.ErrorNo);
        }

        [Fact]
        public void CreateBinderWhenTheFileIsMissing()
        {
            // The binder file does not exist yet, so the call creates it with a red cover. It is
            // reopened to show the colour and the empty document list were stored.
            var binder = mDocuWorks.Documents.CreateBinder(Path.Combine(mFolder, "binder.xbd"), null, new DocuWorksAPI.XDW_BINDER_INITIAL_DATA_V10(DocuWorksAPI.XDW_BINDER_COLOR.RED));
            binder = SaveAndReopen(binder);
            Assert.Equal(DocuWorksAPI.XDW_DT.BINDER, binder.Info.DocType.Value);
            Assert.Equal(DocuWorksAPI.XDW_BINDER_COLOR.RED, binder.Info.BinderColor.Value);
            Assert.Equal(0, binder.Documents.Count);
        }

        [Fact]
        public void DocumentAndPageInformation()
        {
            var document = CreateDocument();
            Assert.Equal(DocuWorksAPI.XDW_DT.DOCUMENT, document.Info.DocType.Value);
            Assert.Equal(1, document.Pages.Count);
            var page = document.Pages[1];
            Assert.Equal(25400, page.Info.Width.Value);
            Assert.Equal(12700, page.Info.Height.Value);
            Assert.Equal(96, page.Info.HorRes.Value);
            // The page of an image built from a 24-bit bitmap reports the colour page type.
            Assert.Equal(DocuWorksAPI.XDW_PC.COLOR, page.ColorInfo.Color.Value);
        }

        [Fact]
        public void DocumentAttributesStayAfterSave()
        {
            var document = CreateDocument();
            // The title is set through the property enum, while the other two are user-named
            // attributes, one holding an integer and one holding a date.
            document.Attributes[DocuWorksAPI.XDW_PROP.TITLE] = "請求書";
            document.Attributes["枚数"] = new DocuWorksDocumentAttribute.Element(3);
            document.Attributes["期日"] = new DocuWorksDocumentAttribute.Element(new DateTime(2024, 5, 1));
            document = SaveAndReopen(document);
            // After reopening, the title is the first attribute and is named "%Title". The integer
            // reads back as the text "3" with type INT, and the date reads back as yyyy/MM/dd.
            Assert.Equal(3, document.Attributes.Count);
            Assert.Equal("%Title", document.Attributes[1].Name);
            Assert.Equal("請求書", document.Attributes[DocuWorksAPI.XDW_PROP.TITLE]);
            Assert.Equal("3", document.Attributes["枚数"].Value);
            Assert.Equal(DocuWorksAPI.XDW_ATYPE.INT, document.Attributes["枚数"].Type.Value);
            Assert.Equal("2024/05/01", document.Attributes["期日"].Value);
            document.Attributes.Remove("枚数");
            Assert.False(document.Attributes.ContainsKey("枚数"));
        }

        [Fact]
        public void DocumentAndPageUserAttributesStayAfterSave()
        {
            var document = CreateDocument();
            // The document and page attributes each survive a save, and the removal is checked
            // only after a second save and reopen.
            document.UserAttributes["メモ"] = "日本語の長いメモを保存します";
            document.Pages[1].UserAttributes["checked"] = "yes";
            document = SaveAndReopen(document);
            Assert.Equal("日本語の長いメモを保存します", document.UserAttributes["メモ"]);
            Assert.Equal("yes", document.Pages[1].UserAttributes["checked"]);
            document.UserAttributes.Remove("メモ");
            document = SaveAndReopen(document);
            Assert.False(document.UserAttributes.ContainsKey("メモ"));
        }

        [Fact]
        public void PropertiesCheckJapaneseEnumsDatesAndDpi()
        {
            Assert.True(new DocuWorksAPI.PropertyPaperOrientation().IsDefined(DocuWorksAPI.XDW_PAPER_ORIENTATION_JA.横));
            // 7 is not one of the enum's members, so IsDefined rejects it.
            Assert.False(new DocuWorksAPI.PropertyPaperOrientation().IsDefined((DocuWorksAPI.XDW_PAPER_ORIENTATION_JA)7));
            var date = new DocuWorksAPI.PropertyDateTime(new DateTime(2020, 5, 6, 7, 8, 9));
            // A text that cannot be parsed as a date throws, and the earlier value stays in place.
            Assert.Throws<DocuWorksException>(() => date.Ja = "not a date");
            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), date.Value);
            // A decimal dpi is accepted only when it is a whole number, so 150.0 becomes 150 and
            // 150.5 throws.
            Assert.Equal(150, new DocuWorksAPI.PropertyDpi(150.0m).Value);
            Assert.Throws<DocuWorksException>(() => new DocuWorksAPI.PropertyDpi(150.5m));
        }
    }
}
