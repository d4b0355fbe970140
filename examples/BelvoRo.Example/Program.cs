/*
 * Dispatches the example program: the first argument names a library example, and the remaining
 * arguments go to that example's method, whose return value becomes the process exit code.
 */
using System;
using System.Linq;

namespace BelvoRo.Example
{
    /// <summary>
    /// ライブラリごとの短い使用例: BelvoRo.Example.exe サブコマンド 引数…
    /// </summary>
    internal static partial class Program
    {
        private static int Main(string[] args)
        {
            // Everything after the subcommand. For a single argument this is an empty array, and
            // each example handles that by printing its own usage.
            var rest = args.Skip(1).ToArray();
            // With no arguments, `FirstOrDefault` yields null, which reaches the default branch
            // and exits with 2.
            switch (args.FirstOrDefault())
            {
                case "drawing": return Drawing(rest);
                case "folder": return Folder(rest);
                case "excel": return Excel(rest);
                case "pdf": return Pdf(rest);
                case "docuworks": return DocuWorks(rest);
                case "docuworks-annot": return DocuWorksAnnot(rest);
                case "docuworks-pages": return DocuWorksPages(rest);
                case "qr": return Qr(rest);
                case "print": return Print(rest);
                default:
                    Console.Error.WriteLine("usage: BelvoRo.Example.exe drawing|qr|print|folder|excel|pdf|docuworks|docuworks-annot|docuworks-pages ...");
                    return 2;
            }
        }
    }
}
