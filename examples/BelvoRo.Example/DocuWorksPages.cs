/*
 * Runs the "docuworks-pages" example command. It writes every file into OUTFOLDER through a helper
 * that returns a path after deleting any old file there. The command builds a three-page document
 * from three images, then deletes page 3 and rotates page 2. It exports page 2 as XDW, BMP, JPEG
 * and an in-memory bitmap, and sets and searches OCR text on page 1. It attaches the first image
 * and checks the attachment round-trips byte for byte. It then builds a binder and extracts from
 * it, merges two files and password-protects the merge. Finally it makes an out-of-range page
 * insert that the wrapper checks.
 */
using System;
using System.IO;
using System.Linq;

namespace BelvoRo.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// docuworks-pages OUTFOLDER IMAGE1 IMAGE2 IMAGE3: 画像3枚から3ページの文書を作り、ページの削除・回転・書き出し、
        /// テキストの設定と検索、バインダー、添付、結合、保護を行う
        /// </summary>
        private static int DocuWorksPages(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: BelvoRo.Example.exe docuworks-pages OUTFOLDER IMAGE1 IMAGE2 IMAGE3");
                return 2;
            }
            // The folder is made absolute so every path built from it stays valid whatever the
            // working directory.
            string folder = Path.GetFullPath(args[0]);
            // Each call deletes a stale file at the returned path, so every output is created
            // fresh.
            Func<string, string> output = name =>
            {
                string path = Path.Combine(folder, name);
                if (File.Exists(path)) { File.Delete(path); }
                return path;
            };
            // The folder is created before the first call to output builds a path in it.
            Directory.CreateDirectory(folder);
            try
            {
                using (var docuWorks = new BelvoRo.DocuWorks())
                {
                    // 画像3枚から3ページの文書
                    string fileName = output("pages.xdw");
                    int result = DocuWorksAPI.XDW_CreateXdwFromImageFileW(args[1], fileName, new DocuWorksAPI.XDW_CREATE_OPTION_EX2());
                    if (result != 0) { throw new DocuWorksException(result, "画像からドキュメントを作成できませんでした。 [" + args[1] + "]"); }
                    var document = docuWorks.Documents.Open(fileName);
                    // The appended image paths are made absolute; the first image is passed to the
                    // create API as given.
                    document.Pages.AddImageFile(Path.GetFullPath(args[2]));
                    document.Pages.AddImageFile(Path.GetFullPath(args[3]));
                    ShowPages("made from 3 images", document);

                    // 3ページ目を削除し、2ページ目を回転
                    document.Pages.Remove(3);
                    document.Pages[2].Rotate(DocuWorksAPI.XDW_ROT._90);
                    document.Pages[2].ClearInfo();
                    ShowPages("page 3 deleted, page 2 rotated", document);

                    // 2ページ目を文書と画像に
                    var page = document.Pages[2];
                    page.ToDocumentFile(output("page2.xdw"));
                    page.ToImageFile(output("page2.bmp"));
                    // The JPEG is rendered at 50 dpi; the bitmap below uses 100 dpi, and the using
                    // block disposes it after its size is printed.
                    page.ConvertToImageFile(output("page2.jpg"), new DocuWorksAPI.XDW_IMAGE_OPTION { Dpi = { Value = 50 } }, new DocuWorksAPI.XDW_IMAGE_OPTION_JPEG());
                    using (var bitmap = page.ConvertToBitmap(new DocuWorksAPI.XDW_IMAGE_OPTION { Dpi = { Value = 100 } }))
                    {
                        Console.WriteLine("page 2 -> page2.xdw, page2.bmp, page2.jpg; as a bitmap at 100 dpi: {0} x {1}", bitmap.Width, bitmap.Height);
                    }

                    // 1ページ目にテキストを設定して検索
                    var text = new DocuWorksAPI.XDW_OCR_TEXTINFO();
                    // The newline splits the text into two lines, and LineRect supplies one
                    // rectangle per line, in the same order.
                    text.Text.Value = "請求書 No.123\n合計 12,000円 請求";
                    text.LineRect = new[] { new DocuWorksAPI.XDW_RECT(1000, 19000, 2000, 2000), new DocuWorksAPI.XDW_RECT(3000, 19000, 4000, 2000) };
                    // Page 1 is passed by number to the raw API through document.Handle, bypassing
                    // the page wrapper.
                    result = DocuWorksAPI.XDW_SetOcrData(document.Handle, 1, text);
                    if (result != 0) { throw new DocuWorksException(result, "テキストを設定できませんでした。"); }
                    Console.WriteLine("page 1 text: {0}", document.Pages[1].Text.Replace("\n", " / "));
                    // "請求" occurs twice in the text, once in 請求書 and once at the end. For each
                    // hit, the rectangles it covers are printed; padding 0 leaves them unenlarged.
                    foreach (var found in document.Pages[1].FindText("請求", padding: 0))
                    {
                        Console.WriteLine("  found '請求' at {0}", string.Join(", ", found.Select(r => string.Format("({0}, {1}) {2} x {3}", r.Left.Value, r.Top.Value, r.Width.Value, r.Height.Value))));
                    }

                    // 添付ファイル
                    document.OriginalData.Add(Path.GetFullPath(args[1]));
                    document.Save();
                    document.Close();
                    document = docuWorks.Documents.Open(fileName);
                    var attachment = document.OriginalData[1];
                    string extracted = output("attachment" + Path.GetExtension(args[1]));
                    attachment.ToFile(extracted);
                    // Comparing the source image with the extracted copy checks that the
                    // attachment survived unchanged.
                    Console.WriteLine("attachment {0}: {1} bytes, extracted byte-equal: {2}", attachment.Info.Name.Value, attachment.Info.DataSize.Value, File.ReadAllBytes(args[1]).SequenceEqual(File.ReadAllBytes(extracted)));
                    document.Close();

                    // バインダーに2文書（1つは名前を変えて）、1つを取り出す
                    var binder = docuWorks.Documents.CreateBinder(output("binder.xbd"));
                    binder.Documents.Add(fileName);
                    // The second document is added under the given display name rather than its
                    // file name.
                    binder.Documents.Add(Path.Combine(folder, "page2.xdw"), "2ページ目");
                    binder.Save();
                    foreach (var info in binder.DocumentInfosInBinder)
                    {
                        Console.WriteLine("binder document {0}: {1}, {2} page(s)", info.No, info.Name, info.Pages.Value);
                    }
                    // Document 2 in the binder is page2.xdw, so the extracted file has one page.
                    binder.Documents.ToDocumentFile(2, output("extracted.xdw"));
                    var extractedDocument = docuWorks.Documents.Open(Path.Combine(folder, "extracted.xdw"));
                    Console.WriteLine("extracted document 2: {0} page(s)", extractedDocument.Pages.Count);
                    extractedDocument.Close();
                    binder.Close();

                    // 2文書を結合
                    string merged = output("merged.xdw");
                    // pages.xdw was saved with 2 pages and page2.xdw has 1, so the merged file
                    // should report 3.
                    result = DocuWorksAPI.XDW_MergeXdwFilesW(new[] { fileName, Path.Combine(folder, "page2.xdw") }, merged);
                    if (result != 0) { throw new DocuWorksException(result, "結合できませんでした。"); }
                    var mergedDocument = docuWorks.Documents.Open(merged);
                    Console.WriteLine("merged: {0} page(s)", mergedDocument.Pages.Count);
                    mergedDocument.Close();

                    // 保護して保護情報を読む
                    string protectedFile = output("protected.xdw");
                    var security = new DocuWorksAPI.XDW_SECURITY_OPTION_PSWD();
                    // The flags are combined with OR to grant both printing and copying.
                    security.Permission.Value = DocuWorksAPI.XDW_PERM.PRINT | DocuWorksAPI.XDW_PERM.COPY;
                    security.OpenPswd.Value = "open";
                    security.FullAccessPswd.Value = "full";
                    // The merged file is left unchanged; the protected copy is written to a new
                    // file.
                    result = DocuWorksAPI.XDW_ProtectDocumentW(merged, protectedFile, DocuWorksAPI.XDW_PROTECT.PSWD128, security, new DocuWorksAPI.XDW_PROTECT_OPTION());
                    if (result != 0) { throw new DocuWorksException(result, "保護できませんでした。"); }
                    var protection = new DocuWorksAPI.XDW_PROTECTION_INFO();
                    // The information structure is filled through ref and its result code is
                    // checked like the others.
                    result = DocuWorksAPI.XDW_GetProtectionInformationW(protectedFile, ref protection);
                    if (result != 0) { throw new DocuWorksException(result, "保護情報を取得できませんでした。"); }
                    Console.WriteLine("protected.xdw: {0}, permission {1}", protection.ProtectType.Value, protection.Permission.Value);

                    // ラッパーが調べる誤った入力: 総ページ数 + 1 を超える挿入位置
                    document = docuWorks.Documents.Open(fileName);
                    // The saved document has 2 pages, so the last valid position is 3 and 9 is out
                    // of range. If the wrapper reports this as a DocuWorksException, the catch
                    // below prints the message and the command returns 1.
                    document.Pages.Insert(9, Path.Combine(folder, "page2.xdw"));
                }
                return 0;
            }
            catch (DocuWorksException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Prints each page's size in millimetres (hundredths divided by 100), its horizontal
        /// resolution and its rotation.
        /// </summary>
        private static void ShowPages(string title, DocuWorksDocument document)
        {
            Console.WriteLine("{0}: {1} page(s)", title, document.Pages.Count);
            foreach (var page in document.Pages)
            {
                Console.WriteLine("  page {0}: {1:0.0} x {2:0.0} mm, {3} dpi, rotated {4}", page.No, page.Info.Width.Value / 100.0, page.Info.Height.Value / 100.0, page.Info.HorRes.Value, page.Info.Degree.Value);
            }
        }
    }
}
