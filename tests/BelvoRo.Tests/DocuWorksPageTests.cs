/*
 * Runs DocuWorks page-level, binder, attachment, signature and file-level jobs against files in a
 * per-instance temporary folder. Documents are built by `DocumentFile` from blank bitmaps, so page
 * sizes follow from pixel counts at 96 dpi in hundredths of a millimetre. Most tests change a
 * document, pass it through `Reopen` to save and load it, and compare sizes, names or counts read
 * back. Page, annotation and attachment numbers are 1-based.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;

namespace BelvoRo.Tests
{
    /// <summary>DocuWorks wrapper jobs on pages, text, binders, attachments, signatures and files, on the stand-in stubs/xdwapi.</summary>
    [Collection("DocuWorks stand-in")] // the stand-in keeps one model for the process: no two DocuWorks test classes at once
    public class DocuWorksPageTests : IDisposable
    {
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "dwpage-" + Guid.NewGuid().ToString("N"));
        private readonly DocuWorks mDocuWorks = new DocuWorks();

        public DocuWorksPageTests() { Directory.CreateDirectory(mFolder); }

        public void Dispose()
        {
            mDocuWorks.Dispose();
            Directory.Delete(mFolder, true);
        }

        /// <summary>
        /// Every file of a test lives in `mFolder`, which `Dispose` deletes.
        /// </summary>
        private string PathOf(string name) { return Path.Combine(mFolder, name); }

        /// <summary>a width x height image (96 dpi: 1 px = 26.46 mm / 100)</summary>
        private string Image(string name, int width, int height)
        {
            // Each image name gets its own file. 96 px is one inch, so 96 px becomes 2540 and 960
            // px becomes 25400.
            using (var bitmap = new Bitmap(width, height)) { bitmap.Save(PathOf(name), ImageFormat.Bmp); }
            return PathOf(name);
        }

        /// <summary>a document of one page from a 960 x 480 image: 254 x 127 mm</summary>
        private string DocumentFile(string name = "doc.xdw")
        {
            // The source bitmap is named after the document, for example "other.xdw.bmp", so
            // several documents in one test do not share an image file.
            Assert.Equal(0, DocuWorksAPI.XDW_CreateXdwFromImageFileW(Image(name + ".bmp", 960, 480), PathOf(name), new DocuWorksAPI.XDW_CREATE_OPTION_EX2()));
            return PathOf(name);
        }

        private DocuWorksDocument Reopen(DocuWorksDocument document)
        {
            document.Save();
            document.Close();
            // The closed document's `FileName` is reused to open the saved file as a new object.
            return mDocuWorks.Documents.Open(document.FileName);
        }

        /// <summary>
        /// Page widths in page order, used to read which page ended up where.
        /// </summary>
        private static int[] Widths(DocuWorksDocument document) { return document.Pages.Select(p => p.Info.Width.Value).ToArray(); }

        [Fact]
        public void PagesInsertDocumentAndImageAndDelete()
        {
            var document = mDocuWorks.Documents.Open(DocumentFile());
            document.Pages.AddImageFile(Image("tall.bmp", 480, 960));
            // `Insert(1, ...)` puts the other document's page in front of the existing page.
            // `InsertImageFile(2, ...)` then puts the 96 x 96 image (2540 wide) at position 2,
            // giving other, small, doc, tall.
            document.Pages.Insert(1, DocumentFile("other.xdw"));
            document.Pages.InsertImageFile(2, Image("small.bmp", 96, 96));
            document = Reopen(document);
            // Expected order: other (25400), small (2540), doc (25400), then the 480 x 960 image
            // (12700 wide).
            Assert.Equal(new[] { 25400, 2540, 25400, 12700 }, Widths(document));
            // Removing page 2 drops only the small image, leaving the three widths in order.
            document.Pages.Remove(2);
            Assert.Equal(new[] { 25400, 25400, 12700 }, Widths(document));
            // With three pages, position 5 is out of range for Insert and page 4 out of range for
            // reading.
            Assert.Throws<DocuWorksException>(() => document.Pages.Insert(5, DocumentFile("third.xdw")));
            Assert.Throws<DocuWorksException>(() => document.Pages[4]);
        }

        [Fact]
        public void RotateSwapsTheSizeAndNoiseReductionAndAutoRotationKeepIt()
        {
            var document = mDocuWorks.Documents.Open(DocumentFile());
            var page = document.Pages[1];
            // A 270 degree turn swaps the page size to 12700 x 25400. The noise reduction and
            // automatic rotation after it leave the size and the degree as they are.
            page.Rotate(DocuWorksAPI.XDW_ROT._270);
            page.ReduceNoise(DocuWorksAPI.XDW_REDUCE_NOISE.STRONG);
            // The STA thread is set up before `RotateAuto`, which is the only call in this test
            // that needs it.
            DocuWorks.InitializeStaThread();
            page.RotateAuto();
            page = Reopen(document).Pages[1];
            Assert.Equal(12700, page.Info.Width.Value);
            Assert.Equal(25400, page.Info.Height.Value);
            Assert.Equal(DocuWorksAPI.XDW_ROT._270, page.Info.Degree.Value);
        }

        [Fact]
        public void PageToDocumentAndBlankImagesOfItsSize()
        {
            var page = mDocuWorks.Documents.Open(DocumentFile()).Pages[1];
            page.ToDocumentFile(PathOf("page.xdw"));
            Assert.Equal(1, mDocuWorks.Documents.Open(PathOf("page.xdw")).Pages.Count);
            // `ToImageFile` keeps the source's 960 px width. The two conversions ask for 48 dpi,
            // half of 96, so they come out 480 wide.
            page.ToImageFile(PathOf("page.bmp"));
            page.ConvertToImageFile(PathOf("page.tif"), new DocuWorksAPI.XDW_IMAGE_OPTION { Dpi = { Value = 48 }, Color = { Value = DocuWorksAPI.XDW_IMAGE_COLOR.COLOR } }, new DocuWorksAPI.XDW_IMAGE_OPTION_TIFF());
            page.ConvertToImageFile(PathOf("page.jpg"), new DocuWorksAPI.XDW_IMAGE_OPTION { Dpi = { Value = 48 } }, new DocuWorksAPI.XDW_IMAGE_OPTION_JPEG());
            // The compressed image written for this page is reported as TIFF.
            Assert.Equal(DocuWorksAPI.XDW_IMAGE_TYPE.TIFF, page.ToCompressedImageFile());
            foreach (var file in new[] { "page.bmp", "page.tif", "page.jpg" })
            {
                using (var image = new Bitmap(PathOf(file)))
                {
                    Assert.Equal(file == "page.bmp" ? 960 : 480, image.Width);
                    // The source image is blank, so the centre pixel of every output is white.
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(image.Width / 2, image.Height / 2).ToArgb());
                }
            }
            using (var bitmap = page.ConvertToBitmap(new DocuWorksAPI.XDW_IMAGE_OPTION { Dpi = { Value = 24 } }))
            using (var thumbnail = page.ToThumbnailBitmap())
            {
                // At 24 dpi, a quarter of 96, the 960 x 480 page becomes 240 x 120.
                Assert.Equal(new Size(240, 120), bitmap.Size);
                Assert.Equal(new Size(125, 63), thumbnail.Size);
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(10, 10).ToArgb());
            }
            // Writing a thumbnail image file to this path throws `DocuWorksException`.
            Assert.Throws<DocuWorksException>(() => page.ToThumbnailImageFile(PathOf("page.bmp")));
        }

        [Fact]
        public void TextSetFoundAndCleared()
        {
            var document = mDocuWorks.Documents.Open(DocumentFile());
            var text = new DocuWorksAPI.XDW_OCR_TEXTINFO();
            text.Text.Value = "ABCD\nxabx";
            // One line rectangle is given for the two text lines.
            text.LineRect = new[] { new DocuWorksAPI.XDW_RECT(1000, 5000, 2000, 1000) };
            Assert.Equal(0, DocuWorksAPI.XDW_SetOcrData(document.Handle, 1, text));
            var page = Reopen(document).Pages[1];
            Assert.Equal("ABCD\nxabx", page.Text);
            // Ignoring case, "ab" matches "AB" on the first line and "ab" on the second. Padding 0
            // keeps the found rectangles unenlarged.
            var found = page.FindText("ab", ignoreCase: DocuWorksAPI.XDW_TOGGLE.ON, padding: 0);
            Assert.Equal(2, found.Length);
            Assert.Equal(new[] { 1000, 1000, 2000, 1000 }, new[] { found[0][0].Left.Value, found[0][0].Top.Value, found[0][0].Width.Value, found[0][0].Height.Value });
            // The second match's top is half the page height: 12700 / 2 = 6350.
            Assert.Equal(12700 / 2, found[1][0].Top.Value);
            // Matching case, only the second line's "ab" is found.
            Assert.Empty(page.FindText("ab", padding: 0).Skip(1));
            page.ClearText();
            Assert.Equal("", page.Text);
        }

        [Fact]
        public void OcrEndsInTheLicenceError()
        {
            var page = mDocuWorks.Documents.Open(DocumentFile()).Pages[1];
            DocuWorks.InitializeResidentStaThread();
            // OCR is reported as not enabled, so each of the three OCR entry points fails with the
            // licence message.
            Assert.False(DocuWorks.IsEnabledForOcr);
            foreach (Func<string> ocr in new Func<string>[] { () => page.ApplyOcr(), () => page.ApplyOcrV7(), () => page.ApplyOcrV9() })
            {
                Assert.StartsWith("OCRライセンスが無効の為", Assert.Throws<DocuWorksException>(ocr).Message);
            }
        }

        [Fact]
        public void SignaturesAreReadAndUpdated()
        {
            var option = new DocuWorksAPI.XDW_SIGNATURE_OPTION_V5();
            option.Page.Value = 1;
            option.HorPos.Value = 3000;
            option.SignatureType.Value = DocuWorksAPI.XDW_SIGNATURE.STAMP;
            var status = new DocuWorksAPI.XDW_SIGNATURE_MODULE_STATUS();
            // Signs page 1 with a stamp signature at horizontal position 3000. The output goes to
            // a new file, and the signed copy is what the test opens.
            Assert.Equal(0, DocuWorksAPI.XDW_SignDocumentW(DocumentFile(), PathOf("signed.xdw"), option, new DocuWorksAPI.XDW_SIGNATURE_MODULE_OPTION_PKI(), ref status));
            var page = mDocuWorks.Documents.Open(PathOf("signed.xdw")).Pages[1];
            Assert.Equal(1, page.Signatures.Count);
            var signature = page.Signatures[1];
            Assert.Equal(3000, signature.Info.HorPos.Value);
            // Before `Update` the document verification reads NONE, and after it reads NOEDIT.
            Assert.Equal(DocuWorksAPI.XDW_SIGNATURE_STAMP_DOC.NONE, signature.StampInfo.DocVerificationStatus.Value);
            signature.Update();
            Assert.Equal(DocuWorksAPI.XDW_SIGNATURE_STAMP_DOC.NOEDIT, signature.StampInfo.DocVerificationStatus.Value);
        }

        [Fact]
        public void BinderDocumentsInsertedNamedExtractedAndRemoved()
        {
            var binder = mDocuWorks.Documents.CreateBinder(PathOf("binder.xbd"));
            binder.Documents.Add(DocumentFile("first.xdw"));
            binder.Documents.Add(DocumentFile("second.xdw"), "二番目");
            // The first binder document gets an extra page. After `Save`, `Update(1)` takes that
            // change into the binder, which the page numbers below depend on.
            binder.Documents[1].Pages.AddImageFile(Image("more.bmp", 96, 96));
            binder.Documents[1].Save();
            binder.Documents.Update(1);
            binder = Reopen(binder);
            // A document added without a name is named after its file without the extension. The
            // second keeps the name it was given.
            Assert.Equal(new[] { "first", "二番目" }, binder.DocumentInfosInBinder.Select(d => d.Name).ToArray());
            // The first document now has two pages, so the second document's only page is serial
            // page 3.
            Assert.Equal(new[] { 3 }, binder.DocumentInfosInBinder[2].SerialPageNos.ToArray());
            binder.Documents.ToDocumentFile(1, PathOf("out.xdw"));
            Assert.Equal(2, mDocuWorks.Documents.Open(PathOf("out.xdw")).Pages.Count);
            // The first document's extracted file is deleted before `PostProcess`. After the
            // reopen the binder holds only the second document.
            using (var files = new DocuWorksManageExtractDocumentFile(binder))
            {
                File.Delete(files.FileNames(1).ExtractFileName);
                files.PostProcess();
            }
            binder = Reopen(binder);
            Assert.Equal(new[] { "二番目" }, binder.DocumentInfosInBinder.Select(d => d.Name).ToArray());
        }

        [Fact]
        public void AttachmentInsertedExtractedAndRemoved()
        {
            var document = mDocuWorks.Documents.Open(DocumentFile());
            var data = PathOf("data.bin");
            // 1000 bytes with values 0..255 repeating, because the byte cast wraps.
            File.WriteAllBytes(data, Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray());
            document.OriginalData.Add(data);
            document = Reopen(document);
            var attachment = document.OriginalData[1];
            Assert.Equal("data.bin", attachment.Info.Name.Value);
            Assert.Equal(1000, attachment.Info.DataSize.Value);
            attachment.ToFile(PathOf("back.bin"));
            // The extracted attachment must match the source byte for byte.
            Assert.Equal(File.ReadAllBytes(data), File.ReadAllBytes(PathOf("back.bin")));
            document.OriginalData.Remove(1);
            // After removing the only attachment, the document reports 0 attachments once saved.
            Assert.Equal(0, Reopen(document).Info.OriginalData.Value);
        }

        [Fact]
        public void AttachmentNamedWithoutItsExtension()
        {
            var document = mDocuWorks.Documents.Open(DocumentFile());
            var data = PathOf("data.bin");
            File.WriteAllBytes(data, new byte[] { 1, 2, 3 });
            // An explicit name replaces the file name, so "data" has no extension.
            document.OriginalData.Add(data, "data");
            Assert.Equal("data", Reopen(document).OriginalData[1].Info.Name.Value);
        }

        [Fact]
        public void CreationFromAppFileReportsItsStepsAndMakesOnePage()
        {
            File.WriteAllText(PathOf("app.txt"), "text");
            var phases = new System.Collections.Generic.List<DocuWorksAPI.XDW_CRTP>();
            using (var creation = new DocuWorksCreationFromAppFile(PathOf("app.txt"), PathOf("app.xdw")))
            {
                // Polls `Status.Phase` until FINISHED and records every value it sees, repeats
                // included. The loop has no other way out.
                while (phases.LastOrDefault() != DocuWorksAPI.XDW_CRTP.FINISHED) { phases.Add(creation.Status.Phase.Value); }
            }
            // Each poll must show the next phase with no repeats, and 7 never appears.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 8 }, phases.Select(p => (int)p).ToArray());
            var document = mDocuWorks.Documents.Open(PathOf("app.xdw"));
            Assert.Equal(1, document.Pages.Count);
            Assert.Equal("app.txt", document.OriginalData[1].Info.Name.Value);
            // A .pdf target is refused at construction.
            Assert.Throws<DocuWorksException>(() => new DocuWorksCreationFromAppFile(PathOf("app.txt"), PathOf("app.pdf")));
            // a refused construction holds no instance: the next one starts, and a second beside it stays refused after a collection
            using (new DocuWorksCreationFromAppFile(PathOf("app.txt"), PathOf("app2.xdw")))
            {
                Assert.Throws<DocuWorksException>(() => new DocuWorksCreationFromAppFile(PathOf("app.txt"), PathOf("app3.xdw")));
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // Even after finalizers run, the second creation stays refused while the instance
                // in the using block is alive.
                Assert.Throws<DocuWorksException>(() => new DocuWorksCreationFromAppFile(PathOf("app.txt"), PathOf("app3.xdw")));
            }
        }

        [Fact]
        public void FileLevelCallsMergeProtectAndPack()
        {
            string first = DocumentFile("first.xdw"), second = DocumentFile("second.xdw");
            // The two one-page documents merge into two pages. That page count is asserted at the
            // end, after the protect, pack, unpack and optimize steps.
            Assert.Equal(0, DocuWorksAPI.XDW_MergeXdwFilesW(new[] { first, second }, PathOf("merged.xdw")));
            var security = new DocuWorksAPI.XDW_SECURITY_OPTION_PSWD();
            security.Permission.Value = DocuWorksAPI.XDW_PERM.PRINT;
            Assert.Equal(0, DocuWorksAPI.XDW_ProtectDocumentW(PathOf("merged.xdw"), PathOf("protected.xdw"), DocuWorksAPI.XDW_PROTECT.PSWD256, security, new DocuWorksAPI.XDW_PROTECT_OPTION()));
            var protection = new DocuWorksAPI.XDW_PROTECTION_INFO();
            // The protection type and permission are read back from the protected file to confirm
            // they were stored.
            Assert.Equal(0, DocuWorksAPI.XDW_GetProtectionInformationW(PathOf("protected.xdw"), ref protection));
            Assert.Equal(DocuWorksAPI.XDW_PROTECT.PSWD256, protection.ProtectType.Value);
            Assert.Equal(DocuWorksAPI.XDW_PERM.PRINT, protection.Permission.Value);
            var pki = new DocuWorksAPI.XDW_SECURITY_OPTION_PKI();
            pki.Certs = new[] { new DocuWorksAPI.XDW_DER_CERTIFICATE { Cert = new byte[] { 0x30, 0x03, 0x02, 0x01, 0x01 } }, new DocuWorksAPI.XDW_DER_CERTIFICATE { Cert = new byte[] { 0x30, 0x00 } } };
            Assert.Equal(0, DocuWorksAPI.XDW_ProtectDocumentW(first, PathOf("pki.xdw"), DocuWorksAPI.XDW_PROTECT.PKI256, pki, new DocuWorksAPI.XDW_PROTECT_OPTION()));
            // Packs the protected file into an executable, unpacks it and optimizes the result.
            // The page count checks that nothing was lost on the way.
            Assert.Equal(0, DocuWorksAPI.XDW_CreateSfxDocumentW(PathOf("protected.xdw"), PathOf("packed.exe")));
            Assert.Equal(0, DocuWorksAPI.XDW_ExtractFromSfxDocumentW(PathOf("packed.exe"), PathOf("unpacked.xdw")));
            Assert.Equal(0, DocuWorksAPI.XDW_OptimizeDocumentW(PathOf("unpacked.xdw"), PathOf("optimized.xdw")));
            Assert.Equal(2, mDocuWorks.Documents.Open(PathOf("optimized.xdw")).Pages.Count);
            Assert.Equal(0, DocuWorksAPI.XDW_GetLinkRootFolderNumberW());
            // A minimal PDF whose page MediaBox is 720 x 360 points. 720 pt is 10 inches, so the
            // page width becomes 25400.
            File.WriteAllText(PathOf("scan.pdf"), "%PDF-1.4\n3 0 obj << /Type /Page /MediaBox [0 0 720 360] >> endobj\n");
            Assert.Equal(0, DocuWorksAPI.XDW_CreateXdwFromImagePdfFile(PathOf("scan.pdf"), PathOf("scan.xdw")));
            var scan = mDocuWorks.Documents.Open(PathOf("scan.xdw"));
            Assert.Equal(25400, scan.Pages[1].Info.Width.Value);
            var titled = mDocuWorks.Documents.Open(first);
            titled.Attributes[DocuWorksAPI.XDW_PROP.TITLE] = "題";
            titled.Attributes["memo"] = new DocuWorksDocumentAttribute.Element("x");
            titled.Save();
            // Takes the summary information from `first`. Of the two attributes set on it, only
            // the title arrives, under the key "%Title". The custom "memo" is not carried over.
            Assert.Equal(0, DocuWorksAPI.XDW_SucceedAttributeW(scan.Handle, first, 1, DocuWorksAPI.XDW_SUCCESSION.SUMMARY_INFO));
            Assert.Equal(new[] { "%Title" }, scan.Attributes.Select(a => a.Key).ToArray());
        }
    }
}
