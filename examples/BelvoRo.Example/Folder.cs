/*
 * Runs the `folder` subcommand: the first argument picks one `Library.IO.Folder` call and the next
 * two are its target and pattern. The pattern defaults to "*", and for `remove` it doubles as the
 * "-noundo" switch. A successful command exits with 0 and the usage message exits with 2. Any
 * exception is caught and printed and exits with 1.
 */
using System;
using Library.IO;

namespace BelvoRo.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// folder create|serial|infos|glob|remove|delete 引数 (Library.IO.Folder)
        /// </summary>
        private static int Folder(string[] args)
        {
            // The target folder or glob path. It is null when only the subcommand was given, but
            // that case never reaches a call because the switch below sees null and prints usage.
            string arg = args.Length > 1 ? args[1] : null;
            // A missing pattern means "*". For `infos` it may hold several patterns joined by ';',
            // as the usage text shows, which the multi-pattern flag below allows.
            string pattern = args.Length > 2 ? args[2] : "*";
            // Lists files only, descends into every subfolder, and splits the pattern on ';'.
            var files = SearchOption.TargetFile | SearchOption.AllFolders | SearchOption.EnableMultiPattern;
            try
            {
                // The subcommand is taken only when a target follows it, so a bare "create" falls
                // through to usage instead of passing null on.
                switch (args.Length > 1 ? args[0] : null)
                {
                    case "create": Library.IO.Folder.CreateFolderExclusive(arg); Console.WriteLine("created " + arg); return 0;
                    case "serial": Console.WriteLine("created " + Library.IO.Folder.CreateFolderExclusiveAddSerialNumber(arg)); return 0;
                    // The undo flag is true unless the third argument is exactly "-noundo". With
                    // no third argument the pattern is "*", so the flag is true.
                    case "remove": Library.IO.Folder.Remove(arg, pattern != "-noundo"); Console.WriteLine("removed " + arg); return 0;
                    case "delete": Library.IO.Folder.Delete(arg); Console.WriteLine("deleted " + arg); return 0;
                    // Prints one line per file: size right-aligned in 8 columns, last write time,
                    // attributes, then the folder-relative name.
                    case "infos":
                        foreach (var fi in Library.IO.Folder.GetFileInfos(arg, pattern, files))
                            Console.WriteLine("{0,8} {1:yyyy-MM-dd HH:mm:ss} {2} {3}", fi.Size, fi.LastWriteTime, fi.Attributes, fi.FolderFileName);
                        return 0;
                    case "glob":
                        foreach (var name in Library.IO.Folder.GetGlobFiles(arg, pattern)) Console.WriteLine(name);
                        return 0;
                    default:
                        // Exit code 2 marks bad usage, as opposed to 1 for a thrown exception.
                        Console.Error.WriteLine("usage: folder create|serial|delete DIR | folder remove DIR [-noundo] | folder infos DIR \"*.txt;*.csv\" | folder glob .\\DIR\\** [*.txt]");
                        return 2;
                }
            }
            catch (Exception ex)
            {
                // Only the exception type and message are printed, not the stack trace.
                Console.Error.WriteLine(ex.GetType().Name + ": " + ex.Message);
                return 1;
            }
        }
    }
}
