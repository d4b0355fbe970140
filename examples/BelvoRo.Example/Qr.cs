/*
 * Runs the `qr` subcommand through `EDocQRUty`. `encode` writes TEXT into an image, with an
 * optional level defaulting to 1, and exits with the encoder's return code. `decode` reads the
 * symbols inside a percentage rectangle of the image and prints each one's data, version, level,
 * mask and corner coordinates. It exits with 0 only if at least one symbol was found.
 */
using System;
using BelvoRo.EDocQR;
using BelvoRo.EDocQR.Compat;

namespace BelvoRo.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// qr encode OUT.png TEXT [レベル 0-3] / qr decode IN.png [左 上 右 下 (%)]
        /// </summary>
        private static int Qr(string[] args)
        {
            var qr = new EDocQRUty();
            if (args.Length >= 3 && args[0] == "encode")
            {
                // The optional fourth argument is parsed with `int.Parse`, so a non-number throws
                // and is not caught.
                int rc = qr.EncodeBitmap(args[1], args[2], 0, 4, args.Length > 3 ? int.Parse(args[3]) : 1);
                Console.WriteLine("EncodeBitmap: {0}", rc);
                // The encoder's return code is the exit code unchanged.
                return rc;
            }
            if (args.Length < 2 || args[0] != "decode")
            {
                Console.Error.WriteLine("usage: qr encode OUT.png TEXT [level] | qr decode IN.png [left top right bottom]");
                return 2;
            }
            // The default region is the whole image: left 0, top 0, right 100, bottom 100 in
            // percent.
            int[] r = { 0, 0, 100, 100 };
            // Up to four numbers after the file replace left, top, right and bottom in that order.
            // Further arguments are ignored. For example, "decode a.png 50" scans 50..100
            // horizontally over the full height.
            for (int i = 2; i < args.Length && i < 6; i++) r[i - 2] = int.Parse(args[i]);
            int n = qr.DecodeFile(args[1], r[0], r[1], r[2], r[3]);
            Console.WriteLine("{0} symbol(s)", n);
            // One 8-int buffer is reused for every symbol and refilled by `GetSymbolePosition`
            // before each line is printed.
            var pos = new int[8];
            for (int i = 0; i < n; i++)
            {
                qr.GetSymbolePosition(i, pos);
                Console.WriteLine("[{0}] \"{1}\" version {2} level {3} mask {4} corners {5}", i, qr.GetDecodeDataString(i),
                    qr.GetDecodeVersion(i), (EcLevel)qr.GetDecodeLevel(i), qr.GetDecodeMaskingNo(i), string.Join(",", pos));
            }
            // Finding no symbol is a failure, exit code 1.
            return n > 0 ? 0 : 1;
        }
    }
}
