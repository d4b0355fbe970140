using System;
using System.Collections.Generic;
using System.Text;

namespace BelvoRo.EDocQR
{
    /// <summary>Concatenation position (structured append).</summary>
    public sealed class QrConcatenation
    {
        /// <summary>
        /// Shared instance for symbols without structured append.
        /// </summary>
        public static readonly QrConcatenation None = new QrConcatenation(false, 0, 0, 0);

        public QrConcatenation(bool isStructuredAppend, int sequence, int count, byte parity)
        {
            this.IsStructuredAppend = isStructuredAppend;
            this.Sequence = sequence;
            this.Count = count;
            this.Parity = parity;
        }

        /// <summary>True when this is concatenation mode.</summary>
        public bool IsStructuredAppend { get; }
        /// <summary>Serial number = sequenceIndicator high 4 bits (0–15).</summary>
        public int Sequence { get; }
        /// <summary>Number of linked symbols = sequenceIndicator low 4 bits + 1 (1–16).</summary>
        public int Count { get; }
        /// <summary>Parity byte of the linked group.</summary>
        public byte Parity { get; }

        /// <summary>Convert ZXing structured append info (SequenceIndicator/Parity) to this representation.</summary>
        public static QrConcatenation FromZXing(int sequenceIndicator, int parity)
        {
            // A negative indicator means there is no structured append data.
            if (sequenceIndicator < 0)
            {
                return None;
            }
            // The high nibble is the position and the low nibble is the total minus one, so 0x23
            // gives sequence 2 of count 4.
            int sequence = (sequenceIndicator >> 4) & 0xF;
            int count = (sequenceIndicator & 0xF) + 1;
            // Only the low 8 bits of the parity are kept.
            return new QrConcatenation(true, sequence, count, unchecked((byte)(parity & 0xFF)));
        }
    }

    /// <summary>Four corner points of a detected QR.</summary>
    public sealed class QrPosition
    {
        public QrPosition(QrPoint topLeft, QrPoint topRight, QrPoint bottomRight, QrPoint bottomLeft)
        {
            this.TopLeft = topLeft;
            this.TopRight = topRight;
            this.BottomRight = bottomRight;
            this.BottomLeft = bottomLeft;
        }

        public QrPoint TopLeft { get; }
        public QrPoint TopRight { get; }
        public QrPoint BottomRight { get; }
        public QrPoint BottomLeft { get; }

        /// <summary>In order of TopLeft→TopRight→BottomRight→BottomLeft.</summary>
        public int[] ToArray()
        {
            return new int[] { TopLeft.X, TopLeft.Y, TopRight.X, TopRight.Y, BottomRight.X, BottomRight.Y, BottomLeft.X, BottomLeft.Y };
        }

        /// <summary>Shift the whole position by dx, dy (conversion from ROI coordinates back to source image coordinates).</summary>
        public QrPosition Offset(int dx, int dy)
        {
            // Returns a new instance. Positions are never changed in place.
            return new QrPosition(
                new QrPoint(TopLeft.X + dx, TopLeft.Y + dy),
                new QrPoint(TopRight.X + dx, TopRight.Y + dy),
                new QrPoint(BottomRight.X + dx, BottomRight.Y + dy),
                new QrPoint(BottomLeft.X + dx, BottomLeft.Y + dy));
        }

        /// <summary>Approximate center (average of the four corner positions).</summary>
        public QrPoint Center()
        {
            // Integer division truncates, so corner X values 10, 31, 31 and 10 give 82 / 4 = 20.
            int cx = (TopLeft.X + TopRight.X + BottomRight.X + BottomLeft.X) / 4;
            int cy = (TopLeft.Y + TopRight.Y + BottomRight.Y + BottomLeft.Y) / 4;
            return new QrPoint(cx, cy);
        }
    }

    /// <summary>Recognition result detail: text, raw bytes, position and symbol meta information.</summary>
    public sealed class QrSymbol
    {
        public QrSymbol()
        {
            // Version 0 and mask -1 mean "not known" until the locator fills them in.
            this.Concatenation = QrConcatenation.None;
            this.MaskPattern = -1;
            this.Version = 0;
        }

        /// <summary>Result character string.</summary>
        public string Text { get; internal set; }
        /// <summary>Byte sequence before decode.</summary>
        public byte[] Bytes { get; internal set; }
        /// <summary>Version 1-40.</summary>
        public int Version { get; internal set; }
        /// <summary>Error correction level (L/M/Q/H).</summary>
        public EcLevel Level { get; internal set; }
        /// <summary>Mask pattern 0-7 (-1 unknown).</summary>
        public int MaskPattern { get; internal set; }
        /// <summary>Concatenation (structured append) info. None for a lone symbol.</summary>
        public QrConcatenation Concatenation { get; internal set; }
        /// <summary>Four-point position.</summary>
        public QrPosition Position { get; internal set; }
        /// <summary>Character encoding name.</summary>
        public string CharacterSet { get; internal set; }
        /// <summary>Number of error-corrected bytes (0 = corrections-free).</summary>
        public int ErrorsCorrected { get; internal set; }
        /// <summary>Name of the detection path that matched.</summary>
        public string DetectorStrategy { get; internal set; }

        /// <summary>Get the result with the specified encoding applied to Bytes. Returns Text when Bytes is unavailable.</summary>
        public string GetText(Encoding encoding)
        {
            // Without raw bytes, Text is returned whatever encoding is passed.
            if (Bytes == null)
            {
                return Text;
            }
            // encoding must be non-null whenever Bytes is set.
            return encoding.GetString(Bytes);
        }

        /// <summary>Sort by position in reading order (top→bottom, left→right; symbols on an approximately same line are placed in left-to-right order)</summary>
        internal static int CompareForReadingOrder(QrSymbol a, QrSymbol b)
        {
            QrPoint ca = a.Position.Center();
            QrPoint cb = b.Position.Center();
            // Rows are judged by the taller symbol's height. Centers within max(20, height / 4) px
            // vertically count as one row and compare by X, which is 50 px for a 200 px tall
            // symbol.
            int rowHeight = Math.Max(20, Math.Max(EstimateHeight(a), EstimateHeight(b)) / 4);
            if (Math.Abs(ca.Y - cb.Y) > rowHeight)
            {
                return ca.Y.CompareTo(cb.Y);
            }
            return ca.X.CompareTo(cb.X);
        }

        private static int EstimateHeight(QrSymbol s)
        {
            QrPosition p = s.Position;
            int top = Math.Min(Math.Min(p.TopLeft.Y, p.TopRight.Y), Math.Min(p.BottomLeft.Y, p.BottomRight.Y));
            int bottom = Math.Max(Math.Max(p.TopLeft.Y, p.TopRight.Y), Math.Max(p.BottomLeft.Y, p.BottomRight.Y));
            // This is the vertical extent of the four corners, so a rotated symbol measures taller
            // than its side.
            return bottom - top;
        }
    }

    /// <summary>Result of one-shot decode of an entire image.</summary>
    public sealed class DecodeResult
    {
        public DecodeResult(IList<QrSymbol> symbols)
        {
            this.Symbols = symbols;
            // Starts empty, so callers get an empty list rather than null when suspect detection
            // is off.
            this.SuspectedRegions = new List<SuspectedRegion>();
        }

        public IList<QrSymbol> Symbols { get; }
        /// <summary>
        /// Counts the list held in Symbols.
        /// </summary>
        public int Count { get { return Symbols.Count; } }
        /// <summary>Source image size in pixels.</summary>
        public int ImageWidth { get; internal set; }
        public int ImageHeight { get; internal set; }
        /// <summary>Elapsed time since decode start in milliseconds.</summary>
        public long ElapsedMilliseconds { get; internal set; }
        /// <summary>True when stopped by the time budget (<see cref="DecodeOptions.TimeBudgetMs"/>). Symbols may be partial.</summary>
        public bool TimedOut { get; internal set; }
        /// <summary>Regions similar to QR but unable to decode (for user confirmation and retry).</summary>
        public IList<SuspectedRegion> SuspectedRegions { get; internal set; }
    }

    /// <summary>Region suspected to be QR but unable to decode.</summary>
    public sealed class SuspectedRegion
    {
        public int Left { get; internal set; }
        public int Top { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public QrPoint Center { get; internal set; }
        public float ModuleSize { get; internal set; }
        public int FinderCount { get; internal set; }
        public SuspectConfidence Confidence { get; internal set; }

        /// <summary>Copy shifted by dx, dy.</summary>
        internal SuspectedRegion Offset(int dx, int dy)
        {
            // Width, height and module size do not change with a shift.
            return new SuspectedRegion
            {
                Left = this.Left + dx,
                Top = this.Top + dy,
                Width = this.Width,
                Height = this.Height,
                Center = new QrPoint(this.Center.X + dx, this.Center.Y + dy),
                ModuleSize = this.ModuleSize,
                FinderCount = this.FinderCount,
                Confidence = this.Confidence
            };
        }

        public override string ToString()
        {
            return string.Format("[{0}] ({1},{2} {3}x{4}) finders={5} module~{6:0.0}px", Confidence, Left, Top, Width, Height, FinderCount, ModuleSize);
        }
    }
}
