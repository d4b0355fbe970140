/*
 * Checks the QR encoder and decoder by round trips of text and bytes, and checks the numeric
 * answer codes of the EDocQRUty compatibility wrapper. Other tests place codes on a larger page
 * and check region search and symbol position. Two tests build version 1-L symbols bit by bit with
 * ZXing internals, covering structured append and mixed numeric and byte segments that the encoder
 * would not produce on its own.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using BelvoRo.EDocQR;
using BelvoRo.EDocQR.Compat;
using Xunit;
using ZXing.Common;
using ZXing.Common.ReedSolomon;
using ZXing.QrCode.Internal;

namespace BelvoRo.Tests
{
    public class QrTests
    {
        [Fact]
        public void TextRoundTripReportsVersionLevelAndMask()
        {
            // The decoder must report the same version, level and mask that the encoder chose.
            var er = new QrEncoder().Encode("日本語のQR", new EncodeOptions { Level = EcLevel.Q });
            var sym = new QrDecoder().Decode(er.Bitmap).Symbols.Single();
            Assert.Equal("日本語のQR", sym.Text);
            Assert.Equal(er.Version, sym.Version);
            Assert.Equal(EcLevel.Q, sym.Level);
            Assert.Equal(er.MaskPattern, sym.MaskPattern);
        }

        [Fact]
        public void BytesRoundTrip()
        {
            // The data includes zero and high bytes, and they must come back unchanged as bytes.
            byte[] data = { 0x00, 0x41, 0x80, 0x93, 0xFA, 0xFF };
            var sym = new QrDecoder().Decode(new QrEncoder().Encode(data).Bitmap).Symbols.Single();
            Assert.Equal(data, sym.Bytes);
        }

        [Fact]
        public void EDocQRUtyAnswerCodes()
        {
            var qr = new EDocQRUty();
            string file = Path.Combine(Path.GetTempPath(), "belvoro-qr-test.png");
            // Level 4 is out of range. 3000 characters do not fit at level 0, and an unwritable
            // path gives the file-write error.
            Assert.Equal(EDocQRUty.QRE_ERROR_PARAMETER, qr.EncodeBitmap(file, "x", level: 4));
            Assert.Equal(EDocQRUty.QRE_ERROR_CAPACITY, qr.EncodeBitmap(file, new string('x', 3000), level: 0));
            Assert.Equal(EDocQRUty.QRE_ERROR_FILEWRITE, qr.EncodeBitmap("/nonexistent/qr.png", "x"));
            Assert.Equal(EDocQRUty.QRE_NOERROR, qr.EncodeBitmap(file, "ABCDEFG", 5));
            // The decoded text is "ABCDE", so the argument 5 limits the encoded data to five
            // characters.
            Assert.Equal(1, qr.DecodeFile(file));
            Assert.Equal("ABCDE", qr.GetDecodeDataString(0));
            // A symbol that is not part of a concatenation reports 0. The out-of-range index 1
            // gives -1.
            Assert.Equal(0, qr.GetConcatenationInfo(0, out _, out _));
            Assert.Equal(-1, qr.GetDecodeVersion(1));
            File.Delete(file);
            using (var blank = new Bitmap(100, 100))
                Assert.Equal(EDocQRUty.QRD_ERROR_SYMBLE_NOT_FOUND, qr.DecodeBitmap(blank));
            Assert.Null(qr.GetDecodeDataString(0));
        }

        [Fact]
        public void RegionSearchFindsOneCodeAtPagePosition()
        {
            var enc = new QrEncoder();
            using (var a = enc.Encode("LEFT").Bitmap)
            using (var b = enc.Encode("RIGHT").Bitmap)
            using (var page = new Bitmap(400, 160))
            {
                using (var g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    g.DrawImage(a, 20, 20, a.Width, a.Height);
                    g.DrawImage(b, 260, 20, b.Width, b.Height);
                }
                var qr = new EDocQRUty();
                Assert.Equal(2, qr.DecodeBitmap(page));
                // The region arguments select a part of the page that holds only the right-hand
                // code.
                Assert.Equal(1, qr.DecodeBitmap(page, 50, 0, 100, 100));
                Assert.Equal("RIGHT", qr.GetDecodeDataString(0));
                // GetSymbolePosition fills eight ints. The first two are the x and y of the
                // top-left corner in page pixels.
                var pos = new int[8];
                qr.GetSymbolePosition(0, pos);
                // 4 モジュールの余白 × 4 px の内側が左上隅（頁の座標）
                Assert.Equal(new[] { 276, 36 }, pos.Take(2));
            }
        }

        [Fact]
        public void StructuredAppendInfo()
        {
            // 連接 3 個中の 2 番目（0x12）、パリティ 0x5A、"OK" の version 1-L シンボルを組み立てる
            var bits = new BitArray();
            // Mode 3 marks structured append, followed by the sequence byte and the parity byte.
            // Then comes byte mode 4, an 8-bit count of 2, the two characters and 8 zero bits: 56
            // bits in all, byte-aligned.
            bits.appendBits(3, 4);
            bits.appendBits(0x12, 8);
            bits.appendBits(0x5A, 8);
            bits.appendBits(4, 4);
            bits.appendBits(2, 8);
            bits.appendBits('O', 8);
            bits.appendBits('K', 8);
            bits.appendBits(0, 8);
            using (var bmp = Symbol(bits))
            {
                var qr = new EDocQRUty();
                Assert.Equal(1, qr.DecodeBitmap(bmp));
                Assert.Equal("OK", qr.GetDecodeDataString(0));
                // The return value is the total count, 3, and seq is zero-based, so the second
                // symbol reports 1.
                Assert.Equal(3, qr.GetConcatenationInfo(0, out int seq, out byte parity));
                Assert.Equal(1, seq);
                Assert.Equal(0x5A, parity);
            }
        }

        [Fact]
        public void MixedNumericAndByteSegmentsKeepAllBytes()
        {
            // 数字 "123" とバイト "AB" の 2 セグメントからなる version 1-L シンボル
            var bits = new BitArray();
            // Numeric mode 1 has a 10-bit count of 3, and "123" is packed as one 10-bit group.
            // Byte mode 4 then carries 2 characters, and a 4-bit terminator brings the total to 56
            // bits.
            bits.appendBits(1, 4);
            bits.appendBits(3, 10);
            bits.appendBits(123, 10);
            bits.appendBits(4, 4);
            bits.appendBits(2, 8);
            bits.appendBits('A', 8);
            bits.appendBits('B', 8);
            bits.appendBits(0, 4);
            using (var bmp = Symbol(bits))
            {
                var qr = new EDocQRUty();
                Assert.Equal(1, qr.DecodeBitmap(bmp));
                Assert.Equal("123AB", qr.GetDecodeDataString(0));
                Assert.Equal(Encoding.ASCII.GetBytes("123AB"), qr.GetDecodeDataByteArray(0));
            }
        }

        /// <summary>Pads the data bits of a version 1-L symbol, adds its error correction and draws it with 4 px modules (mask 5).</summary>
        private static Bitmap Symbol(BitArray bits)
        {
            // Alternating 0xEC and 0x11 pad bytes fill the data to the 19 codewords of version
            // 1-L. A 56-bit stream is 7 bytes, so 12 pad bytes are added. This depends on the
            // stream already being byte-aligned.
            for (int i = 0; bits.SizeInBytes < 19; i++) bits.appendBits(i % 2 == 0 ? 0xEC : 0x11, 8);
            var data = new byte[19];
            bits.toBytes(0, data, 0, 19);
            // Seven zero slots follow the data, and the Reed-Solomon encoder writes the 7
            // error-correction codewords into them in place.
            int[] cw = data.Select(d => (int)d).Concat(new int[7]).ToArray();
            new ReedSolomonEncoder(GenericGF.QR_CODE_FIELD_256).encode(cw, 7);
            // The error-correction codewords follow the data bits, giving 26 codewords or 208 bits
            // for the matrix.
            for (int i = 19; i < 26; i++) bits.appendBits(cw[i], 8);
            var m = new ByteMatrix(21, 21);
            MatrixUtil.buildMatrix(bits, ErrorCorrectionLevel.L, ZXing.QrCode.Internal.Version.getVersionForNumber(1), 5, m);
            // 116 = (21 + 8) × 4: the 21 modules plus a 4-module quiet zone on each side, at 4 px
            // per module.
            var bmp = new Bitmap(116, 116);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                for (int y = 0; y < 21; y++)
                    for (int x = 0; x < 21; x++)
                        if (m[x, y] == 1) g.FillRectangle(Brushes.Black, (x + 4) * 4, (y + 4) * 4, 4, 4);
            }
            return bmp;
        }
    }
}
