/*
 * Runs the "docuworks" example command. It creates an XDW document from an image, or with --open
 * skips creation and only opens an existing file. On a new document it sets a title, a page count
 * attribute and user attributes, then saves and closes it. It then reopens the file and prints its
 * pages and attributes. The exit code is 0 on success, 1 on a DocuWorksException and 2 on too few
 * arguments.
 */
using System;
using System.IO;

namespace BelvoRo.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// docuworks IMAGE OUT.xdw: 画像からドキュメントを作成し、アトリビュートとユーザーアトリビュートを設定・保存して開き直す
        /// </summary>
        private static int DocuWorks(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: BelvoRo.Example.exe docuworks IMAGE OUT.xdw   (or: docuworks --open FILE)");
                return 2;
            }
            try
            {
                // The using block disposes the DocuWorks object even when an exception leaves the
                // block.
                using (var docuWorks = new BelvoRo.DocuWorks())
                {
                    Console.WriteLine("DocuWorks version {0}", BelvoRo.DocuWorks.Version());
                    string fileName = args[1];
                    // With --open, args[1] is the file to read and creation is skipped; otherwise
                    // args[0] is the image and args[1] is the output.
                    if (args[0] != "--open")
                    {
                        // Removes any existing output before the document is created from the
                        // image.
                        if (File.Exists(fileName)) { File.Delete(fileName); }
                        int result = DocuWorksAPI.XDW_CreateXdwFromImageFileW(args[0], fileName, new DocuWorksAPI.XDW_CREATE_OPTION_EX2());
                        // A nonzero API result is turned into a DocuWorksException, which the
                        // catch below prints before returning 1.
                        if (result != 0) { throw new DocuWorksException(result, "画像からドキュメントを作成できませんでした。 [" + args[0] + "]"); }
                        var document = docuWorks.Documents.Open(fileName);
                        document.Attributes[DocuWorksAPI.XDW_PROP.TITLE] = Path.GetFileNameWithoutExtension(args[0]);
                        document.Attributes["Pages"] = new DocuWorksDocumentAttribute.Element(document.Pages.Count);
                        document.UserAttributes["メモ"] = "画像から作成した文書です";
                        // Pages are numbered from 1, so this marks the first page.
                        document.Pages[1].UserAttributes["checked"] = "yes";
                        document.Save();
                        document.Close();
                    }
                    // Reopening reads the saved file back, so the listing below shows what Save
                    // actually stored.
                    var reopened = docuWorks.Documents.Open(fileName);
                    Console.WriteLine("{0}: {1} page(s)", fileName, reopened.Pages.Count);
                    foreach (var page in reopened.Pages)
                    {
                        // Sizes are divided by 100 to print millimetres; for example, a width of
                        // 21000 prints as 210.0 mm.
                        Console.WriteLine("  page {0}: {1:0.0} x {2:0.0} mm, {3} dpi, {4}", page.No, page.Info.Width.Value / 100.0, page.Info.Height.Value / 100.0, page.Info.HorRes.Value, page.ColorInfo.Color.Value);
                    }
                    foreach (var attribute in reopened.Attributes)
                    {
                        Console.WriteLine("  attribute {0} = {1} ({2})", attribute.Key, attribute.Value.Value, attribute.Value.Type.Value);
                    }
                    foreach (var attribute in reopened.UserAttributes)
                    {
                        Console.WriteLine("  user attribute {0} = {1}", attribute.Key, attribute.Value);
                    }
                    foreach (var attribute in reopened.Pages[1].UserAttributes)
                    {
                        Console.WriteLine("  page 1 user attribute {0} = {1}", attribute.Key, attribute.Value);
                    }
                }
                return 0;
            }
            catch (DocuWorksException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
