/*
 * Parses the `print` options into a `PrintOptions` and a printer name. Every argument that is not
 * a known switch is taken as an image path. All images go to `ImagePrinter.Print` in one call,
 * which prints success, job id and page counts, then each error on its own line.
 */
using System;
using System.Collections.Generic;
using BelvoRo.Printing;

namespace BelvoRo.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// print [-p プリンター] [-s Fit|Fill|Actual|Crop|TrimAndFit] [-paper A4] [-landscape] [-auto] 画像…
        /// </summary>
        private static int Print(string[] args)
        {
            string printer = null;
            var options = new PrintOptions { DocumentName = "BelvoRo.Example" };
            var images = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // Switches that take a value consume the next argument with `++i`. A switch
                    // given last with no value throws `IndexOutOfRangeException`, which is not
                    // caught.
                    case "-p": printer = args[++i]; break;
                    // The scale name is matched ignoring case, so "fit" selects Fit. An unknown
                    // name throws from `Enum.Parse`.
                    case "-s": options.ScaleMode = (ScaleMode)Enum.Parse(typeof(ScaleMode), args[++i], true); break;
                    case "-paper": options.DefaultPaperSize = args[++i]; break;
                    case "-landscape": options.DefaultLandscape = true; break;
                    case "-auto": options.AutoDetectPaperSettings = true; break;
                    default: images.Add(args[i]); break;
                }
            }
            // A null printer is passed on as is when -p is absent.
            var result = ImagePrinter.Print(images, printer, options);
            Console.WriteLine($"Success={result.Success} JobId={result.JobId} PrintedPages={result.PrintedPages}/{result.TotalPages}");
            result.Errors.ForEach(Console.WriteLine);
            // The exit code follows `result.Success` only. The page counts and errors are printed
            // either way.
            return result.Success ? 0 : 1;
        }
    }
}
