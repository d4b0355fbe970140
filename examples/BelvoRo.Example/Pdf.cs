/*
 * Drives every PDF command of `BelvoRo.Pdf.Object` once, writing all output into OUTDIR. Edits go
 * to a copy named work.pdf, and the calls share the handle name "w" from `Open` onward. Each reply
 * is printed in its saved-string form through `Show`, which also counts replies whose resultCode
 * is not "0". The exit code is 0 only if none failed. The order matters: the image list from
 * `ConvertToImage` feeds `ConvertFromImage`, and the edits run between `Open` and `Close` before a
 * second `Open` reads the properties back.
 */
using System;
using System.IO;
using BelvoRo.Data;

namespace BelvoRo.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// pdf IN.pdf OTHER.pdf IMAGE OUTDIR: every command of the PDF module, through BelvoRo.Pdf.Object,
        /// on copies in OUTDIR (IN is left as it is). Prints each reply.
        /// </summary>
        private static int Pdf(string[] args)
        {
            // All four paths are required. No partial run is attempted.
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: BelvoRo.Example.exe pdf IN.pdf OTHER.pdf IMAGE OUTDIR");
                return 2;
            }
            // OUTDIR is made absolute so every `Out` path handed to the PDF module is independent
            // of the current directory.
            string input = args[0], other = args[1], image = args[2], outDir = Path.GetFullPath(args[3]);
            string Out(string name) => Path.Combine(outDir, name);
            Directory.CreateDirectory(outDir);
            // Overwrites any earlier work.pdf, so each run edits a fresh copy of IN.
            File.Copy(input, Out("work.pdf"), true);

            var saveLoad = new DataSaveLoadClass();
            var failed = 0;
            // Returns the reply unchanged so a call can chain on it, as with
            // `.Thread("imageFileNames")`. Any resultCode other than "0", including a missing one,
            // adds one to `failed`.
            DataClass Show(string what, DataClass result)
            {
                Console.WriteLine($"{what}: {saveLoad.GetSaveString(result)}");
                failed += result.DataValue("resultCode") == "0" ? 0 : 1;
                return result;
            }
            // Builds a list argument: each value is added with an empty name, in the order given.
            DataClass List(params string[] values)
            {
                var list = new DataClass();
                foreach (var v in values) list.AddData(v, "");
                return list;
            }

            using (var pdf = new BelvoRo.Pdf.Object())
            {
                // Renders IN at 72 into images/ and keeps the reply's "imageFileNames" thread,
                // which is the input of the next call.
                var images = Show("ConvertToImage", pdf.ConvertToImage(input, Out("images"), 72)).Thread("imageFileNames");
                Show("ConvertFromImage", pdf.ConvertFromImage(images, Out("from-images.pdf")));
                Show("CreateRectOnText", pdf.CreateRectOnText(input, "1", Out("rect.html")));
                // Registers work.pdf under the name "w". Every later call that takes "w" refers to
                // this open document until `Close`.
                Show("Open", pdf.Open("w", Out("work.pdf")));
                Show("GetPdfInfos", pdf.GetPdfInfos());
                Show("ConvertPageToImage", pdf.ConvertPageToImage("w", "1", Out("page"), 72));
                var rects = new DataClass();
                // The rectangle argument nests Page, then All, then Top. The innermost node holds
                // X, Y, BottomRightX and BottomRightY, here 0, 0, 210 and 40, passed to
                // `ExtractText` for "All".
                var all = rects.CreateThread("Page").CreateThread("All").CreateThread("Top");
                all.AddData("0", "X"); all.AddData("0", "Y"); all.AddData("210", "BottomRightX"); all.AddData("40", "BottomRightY");
                Show("ExtractText", pdf.ExtractText("w", "All", rects));
                Show("SplitPages", pdf.SplitPages("w", "All", Out("split.pdf")));
                Show("BundlePages", pdf.BundlePages("w", "1", Out("bundle.pdf"), "head"));
                Show("MergeFiles", pdf.MergeFiles(List(input, other), Out("merged.pdf")));
                Show("GetDocumentInfo", pdf.GetDocumentInfo("w"));
                var properties = new DataClass();
                properties.AddData("Example title", "Title");
                // A property whose name is not ASCII. It is removed again by name at the end
                // through `RemoveDocumentProperties`.
                properties.AddData("12345", "請求番号");
                Show("SetDocumentProperties", pdf.SetDocumentProperties("w", properties));
                Show("EmbedImage", pdf.EmbedImage("w", "1", 100, 150, image));
                Show("GetImageObjectInfos", pdf.GetImageObjectInfos("w", "1"));
                // Removes the image by the same page and position (100, 150) it was embedded at,
                // then embeds it again at (20, 200) with the extra flag set.
                Show("RemoveImageObject", pdf.RemoveImageObject("w", "1", 100, 150));
                Show("EmbedImage", pdf.EmbedImage("w", "1", 20, 200, image, true));
                Show("RemovePages", pdf.RemovePages("w", "2"));
                Show("Close", pdf.Close("w"));
                // After `Close`, the name "w" is opened again on the same file, so the property
                // calls below act on work.pdf as the earlier steps left it.
                Show("Open", pdf.Open("w", Out("work.pdf")));
                Show("GetDocumentProperties", pdf.GetDocumentProperties("w"));
                Show("RemoveDocumentProperties", pdf.RemoveDocumentProperties("w", List("請求番号")));
                Show("CloseAll", pdf.CloseAll());
            }
            // The exit code comes from the replies only. An exception from the PDF module is not
            // caught here, although the using block still disposes `pdf`.
            return failed == 0 ? 0 : 1;
        }
    }
}
