/*
 * Reads the 15-bit QR format information (error-correction level and mask) straight from a sampled
 * module matrix. Both copies are read in the matrix's own coordinates; each is unmasked and
 * matched to the nearest of the 32 precomputed BCH codewords, and the second copy is tried only
 * when the first one is not close enough to any codeword.
 */
using ZXing.Common;

namespace BelvoRo.EDocQR.Detection
{
    /// <summary>
    /// QR 形式情報（EC レベル＋マスク）を、ZXing に頼らず自力で抽出する極小デコーダ。
    ///
    /// 形式情報は 15 ビットで、左上のファインダ周辺と、右上・左下のファインダ周辺の 2 箇所に冗長に
    /// 置かれている。各箇所で、ハミング距離最小の符号語を採る。
    /// </summary>
    internal static class QrFormatInfo
    {
        private const int FormatMask = 0x5412; // 形式情報の固定かぶせ（ISO 18004）
        private const int Generator = 0x537;   // 生成多項式 x^10+x^8+x^5+x^4+x^2+x+1

        /// <summary>EC×マスクの 32 語。BCH(15,5) 符号で全対が距離 >= 7。</summary>
        private static readonly int[] Codewords = BuildCodewords();

        /// <summary>
        /// Each word is the 5 data bits followed by the 10-bit remainder of dividing data·x^10 by
        /// the generator over GF(2). Example: data = 1 gives d = 0x400; bit 10 is set, so d ^=
        /// 0x537, and the word is 0x400 | 0x137 = 0x537.
        /// </summary>
        private static int[] BuildCodewords()
        {
            int[] words = new int[32];
            for (int data = 0; data < 32; data++)
            {
                int d = data << 10;
                for (int i = 14; i >= 10; i--)
                {
                    if ((d & (1 << i)) != 0)
                    {
                        d ^= Generator << (i - 10);
                    }
                }
                words[data] = (data << 10) | (d & 0x3FF);
            }
            return words;
        }

        /// <summary>マスク番号（0..7）。読めなければ -1。</summary>
        public static int ExtractMask(BitMatrix m)
        {
            int data = DecodeData(m);
            // Of the 5 data bits, the mask is the low 3 bits and the EC level is the upper 2.
            return data >= 0 ? (data & 0x7) : -1;
        }

        /// <summary>EC ビット（0..3、L=1,M=0,Q=3,H=2）。読めなければ -1。</summary>
        public static int ExtractEcBits(BitMatrix m)
        {
            int data = DecodeData(m);
            return data >= 0 ? ((data >> 3) & 0x3) : -1;
        }

        private static int DecodeData(BitMatrix m)
        {
            int dim = m.Width;

            // 読み込む箇所は 2 つ。冗長なので片方が読めれば足りる。
            int topLeft = 0;
            // Bits are shifted in from the left, so the first module read ends up as bit 14. Six
            // plus three plus six reads give 15 bits, and index 6 is never visited in either
            // direction.
            for (int j = 0; j < 6; j++)
                topLeft = CopyBit(m, j, 8, topLeft);
            topLeft = CopyBit(m, 7, 8, topLeft);
            topLeft = CopyBit(m, 8, 8, topLeft);
            topLeft = CopyBit(m, 8, 7, topLeft);
            for (int j = 5; j >= 0; j--)
                topLeft = CopyBit(m, 8, j, topLeft);

            int data = MatchData(topLeft);
            if (data >= 0) return data;

            // The second copy is 7 modules up column 8 from the bottom edge, then 8 along row 8 to
            // the right edge; dim comes from Width alone, so the matrix is taken as square.
            int secondary = 0;
            for (int j = dim - 1; j >= dim - 7; j--)
                secondary = CopyBit(m, 8, j, secondary);
            for (int j = dim - 8; j < dim; j++)
                secondary = CopyBit(m, j, 8, secondary);

            return MatchData(secondary);
        }

        /// <summary>範囲外は白（0）として埋める。</summary>
        private static int CopyBit(BitMatrix m, int x, int y, int bits)
        {
            bool inRange = x >= 0 && y >= 0 && x < m.Width && y < m.Height;
            // Shifting before adding the new bit keeps the reading order: each earlier module
            // moves one place higher.
            return (bits << 1) | ((inRange && m[x, y]) ? 1 : 0);
        }

        /// <summary>読んだ 15 ビットから、ハミング距離最小の語を返す。3 ビット（訂正半径）を超えたら諦める。</summary>
        private static int MatchData(int readBits)
        {
            // The fixed mask is XORed away before matching, because the stored codewords are
            // unmasked.
            int unmasked = readBits ^ FormatMask;
            int bestData = -1;
            int bestDist = int.MaxValue;
            for (int i = 0; i < 32; i++)
            {
                int dist = PopCount(unmasked ^ Codewords[i]);
                if (dist < bestDist)
                {
                    bestDist = dist;
                    bestData = i;
                }
            }
            // On equal distances the lower index wins, because only a strictly smaller distance
            // replaces the best; anything farther than 3 bits from every word yields -1.
            return bestDist <= 3 ? bestData : -1;
        }

        private static int PopCount(int v)
        {
            int c = 0;
            // Each pass clears the lowest set bit, so the loop runs once per set bit; for example
            // 0b1011 takes 3 passes.
            while (v != 0) { v &= (v - 1); c++; }
            return c;
        }
    }
}
