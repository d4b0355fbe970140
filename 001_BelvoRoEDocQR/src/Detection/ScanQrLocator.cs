/*
 * Finds and decodes QR symbols in a grayscale image by pairing image regions with
 * preprocessing-and-binarization strategies and feeding each binarized matrix to ZXing's detector
 * and decoder, which exposes version, mask, corner points and structured-append data. Locate
 * builds this work list, runs it in parallel or in sequence under an optional time budget, merges
 * hits with equal content and nearby centers, and sorts them into reading order. All work items
 * add to one shared ConcurrentBag, with corners already mapped back through each strategy's Scale
 * and tile offset. If nothing is found, TryHarder is set and the image is small enough, an
 * upscaling round follows.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using BelvoRo.EDocQR.Imaging;
using ZXing;
using ZXing.Common;
using ZXing.Multi.QrCode.Internal;
using ZXing.QrCode.Internal;

namespace BelvoRo.EDocQR.Detection
{
    /// <summary>
    /// ScanQRのコアエンジン。タイリング・多段二値化戦略・
    /// ストラクチャードアペンド情報の取得・コンテンツ重複除外をもって QR符号を列挙する。
    /// 
    /// ZXingの公開APIは復号結果しか返さないため、
    /// 検出器と復号器を直接組み合わせて位置・バージョン・マスク等を取得する。
    /// </summary>
    internal sealed class ScanQrLocator
    {
        /// <summary>
        /// タイリング対象とする画素数の閾値（約 250万画素）。
        /// この値を超える平面に対して分割探索を行う。
        /// </summary>
        private const int TilingPixelThreshold = 2560000;

        /// <summary>
        /// タイル走査の更新周期（画素）。
        /// 更新は重複のみを生じ取りこぼしを生じないよう重なりで補完する。
        /// </summary>
        private const int TileStep = 1000;

        /// <summary>
        /// タイル同士の重なり（画素）。
        /// 様体が分割境界上に跨がっていても必ずいずれかのタイルに収まるよう充分な値を取る。
        /// </summary>
        private const int TileOverlap = 500;

        /// <summary>
        /// 追加段（高密度・強拡大）を発動する全画像画素数の上限。
        /// 超える場合は遅延を抑えるため追加段を積まない。
        /// </summary>
        private const long EscalationMaxPixels = 5000000L;

        /// <summary>
        /// グレースケール画像から QR符号を探索する。
        /// </summary>
        /// <param name="image">解析対象の 8ビットグレースケール画像</param>
        /// <param name="opt">動的のオプション</param>
        /// <param name="timedOut">制限時間に到達し打ち切った場合に <c>true</c></param>
        /// <returns>検出された QR符号の一覧（読み取り順に並ぶ）</returns>
        public List<QrSymbol> Locate(GrayImage image, DecodeOptions opt, out bool timedOut)
        {
            // The stopwatch spans both rounds, so the second round gets only what the first one
            // left of TimeBudgetMs.
            Stopwatch sw = Stopwatch.StartNew();
            bool hasBudget = opt.TimeBudgetMs > 0;

            ConcurrentBag<QrSymbol> bag = new ConcurrentBag<QrSymbol>();
            // Clamped to at least 1 ms so that, with a budget set, RunWork always takes its timed
            // branch even if setup already used the whole budget; 0 means no limit.
            int firstBudget = hasBudget ? (int)Math.Max(1L, opt.TimeBudgetMs - sw.ElapsedMilliseconds) : 0;
            bool timedOutFirst = RunWork(BuildWork(image, opt), image, opt, firstBudget, bag);

            // ToArray snapshots the bag, which gives no ordering guarantee, so Deduplicate sees
            // hits in no fixed order.
            List<QrSymbol> symbols = Deduplicate(bag.ToArray());
            // The escalation round runs only when the first round produced nothing, TryHarder is
            // on and width × height is at most 5,000,000; a 2480×3508 page (8,699,840 pixels)
            // never escalates. The long cast keeps the product from overflowing int.
            if (symbols.Count == 0 && opt.TryHarder && (long)image.Width * image.Height <= EscalationMaxPixels)
            {
                // 第一段で検出できなかった場合、時間が少し残っていれば高密度・強拡大の追加段を積む
                int secondBudget = hasBudget ? (int)(opt.TimeBudgetMs - sw.ElapsedMilliseconds) : 0;
                // Without a budget the escalation always runs, synchronously; with one it needs
                // more than 200 ms remaining, and that remainder becomes its own limit.
                if (!hasBudget || secondBudget > 200)
                {
                    ConcurrentBag<QrSymbol> bag2 = new ConcurrentBag<QrSymbol>();
                    bool timedOut2 = RunWork(BuildEscalationWork(image), image, opt, secondBudget, bag2);
                    timedOutFirst = timedOutFirst || timedOut2;
                    // The escalation hits replace the empty first-round list rather than being
                    // merged into it.
                    symbols = Deduplicate(bag2.ToArray());
                }
            }

            // Reports true if either round hit its limit, even when the second round found
            // symbols.
            timedOut = timedOutFirst;
            // Sorted after deduplication so the returned order comes from
            // QrSymbol.CompareForReadingOrder, not from the order in which threads finished.
            symbols.Sort(QrSymbol.CompareForReadingOrder);
            return symbols;
        }

        /// <summary>
        /// ワーク列を実行し、制限時間を超えたら中止して <c>true</c> を返す。
        /// </summary>
        private bool RunWork(List<WorkItem> work, GrayImage image, DecodeOptions opt, int budgetMs, ConcurrentBag<QrSymbol> bag)
        {
            // Shared stop flag kept in a one-element array and accessed through Volatile from both
            // the delegate and the timeout path; once set, no new work item starts, but items
            // already inside Process run to completion.
            bool[] stop = new bool[1];
            Action execute = delegate
            {
                // A single work item is run inline even when Parallel is set.
                if (opt.Parallel && work.Count > 1)
                {
                    // Leaves one core free; on a single-core machine the degree is still 1.
                    ParallelOptions po = new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, Environment.ProcessorCount - 1) };
                    Parallel.ForEach(work, po, delegate(WorkItem wi, ParallelLoopState state)
                    {
                        // Checked before each item; ParallelLoopState.Stop keeps further items
                        // from being scheduled.
                        if (Volatile.Read(ref stop[0])) { state.Stop(); return; }
                        Process(wi, image, opt, bag);
                    });
                }
                else
                {
                    foreach (WorkItem wi in work)
                    {
                        if (Volatile.Read(ref stop[0])) { break; }
                        Process(wi, image, opt, bag);
                    }
                }
            };

            // With a positive budget the work runs on a pool task and the caller waits at most
            // budgetMs; on timeout the method returns true at once while the task keeps running
            // until each in-flight item returns.
            if (budgetMs > 0)
            {
                Task task = Task.Run(execute);
                if (!task.Wait(budgetMs))
                {
                    Volatile.Write(ref stop[0], true);
                    return true;
                }
                return false;
            }

            // Without a budget the work runs on the calling thread and can never report a timeout.
            execute();
            return false;
        }

        /// <summary>
        /// 多段戦略の全ワーク列（タイル×二値化方式）を組み立てる。
        /// 順序は検出性能に直結するため入れ替えない（＝ハイブリッド二値化が先）。
        /// </summary>
        /// <param name="image">解析対象画像（タイル被覆の要否に用いる）</param>
        /// <param name="opt">動的のオプション</param>
        /// <returns>タイル×戦略を掛け合わせたワーク列</returns>
        private static List<WorkItem> BuildWork(GrayImage image, DecodeOptions opt)
        {
            // tiles[0] is always the whole image; further tiles appear only when BuildTiles
            // enables tiling.
            List<Rectangle> tiles = BuildTiles(image, opt);
            List<Strategy> primary = BuildStrategies(opt, false);
            List<Strategy> forTiles = BuildStrategies(opt, true);

            List<WorkItem> work = new List<WorkItem>();
            foreach (Rectangle tile in tiles)
            {
                // The whole-image rectangle gets the full strategy set; cropped tiles get the
                // reduced set without the adaptive and mean-filter strategies. Work is ordered
                // tile-major, so every strategy for the whole image is queued before any tile.
                bool isFullTile = tile.Width == image.Width && tile.Height == image.Height;
                List<Strategy> strategies = isFullTile ? primary : forTiles;
                foreach (Strategy s in strategies)
                {
                    work.Add(new WorkItem { Tile = tile, Strategy = s });
                }
            }
            return work;
        }

        /// <summary>
        /// 追加段のワーク列（高密度・強拡大）を組み立てる。
        /// 第一段で検出できなかった場合のみ評価し、見送られた QRを少しでも拾う。
        /// </summary>
        private static List<WorkItem> BuildEscalationWork(GrayImage image)
        {
            // Escalation always works on the whole image, never on tiles, so its offsets are zero.
            Rectangle full = new Rectangle(0, 0, image.Width, image.Height);
            List<WorkItem> work = new List<WorkItem>();
            foreach (Strategy s in BuildEscalationStrategies())
            {
                work.Add(new WorkItem { Tile = full, Strategy = s });
            }
            return work;
        }

        /// <summary>
        /// 追加段の戦略を組み立てる。高密度符号を狙う 1.5倍バイリニア拡大と、
        /// 中央値フィルタでノイズを均してから2倍拡大する HybridBinarizer。
        /// </summary>
        private static List<Strategy> BuildEscalationStrategies()
        {
            // The two strategies run in this order; each Scale is the reciprocal of its upscale
            // factor, so a corner found at x=300 in the 1.5× image maps back to
            // round(300/1.5)=200, and at x=300 in the 2× image to 150.
            return new List<Strategy>
            {
                new Strategy
                {
                    Name = "up1.5",
                    // 1.5倍のバイリニア拡大で高密度符号の1モジュールあたりの画素数を増やす
                    Preprocess = delegate(GrayImage im) { return ImageOps.UpscaleBilinear(im, 1.5f); },
                    Build = delegate(ZXing.LuminanceSource s) { return new ZXing.Common.HybridBinarizer(s); },
                    Scale = 1f / 1.5f
                },
                new Strategy
                {
                    Name = "med+up2",
                    // 中央値フィルタでノイズを均してから2倍拡大する
                    Preprocess = delegate(GrayImage im) { return ImageOps.Upscale2x(ImageOps.Median3(im)); },
                    Build = delegate(ZXing.LuminanceSource s) { return new ZXing.Common.HybridBinarizer(s); },
                    Scale = 0.5f
                }
            };
        }

        /// <summary>
        /// 1つのワーク（タイル×二値化方式）を処理し、見つかった QRを列挙する。
        /// </summary>
        private void Process(WorkItem wi, GrayImage image, DecodeOptions opt, ConcurrentBag<QrSymbol> bag)
        {
            Rectangle tile = wi.Tile;
            // The whole-image tile is passed through uncropped; any other tile is cropped and its
            // top-left corner passed as the offset that LocateOne adds to every corner.
            GrayImage sub = (tile.Width == image.Width && tile.Height == image.Height)
                ? image
                : image.Crop(tile.X, tile.Y, tile.Width, tile.Height);
            LocateOne(sub, tile.X, tile.Y, wi.Strategy, opt, bag);
        }

        /// <summary>
        /// 画像の二値化戦略（取得順）を所定の順序で組み立てる。
        /// 順序は検出性能に直結するため入れ替え不可＝ハイブリッド二値化が最も強い。
        /// </summary>
        /// <param name="opt">動的のオプション</param>
        /// <param name="forTiles">分割領域向けの簡略セット（適応閾値・平均化フィルタ方式なし）にする場合に <c>true</c></param>
        private static List<Strategy> BuildStrategies(DecodeOptions opt, bool forTiles)
        {
            List<Strategy> list = new List<Strategy>();
            // The fixed-threshold strategy is queued first and only when BrightnessBorder is
            // positive; its value goes to ScanBinarizer as the last argument, which the adaptive
            // strategy below passes as 0.
            if (opt.BrightnessBorder > 0)
            {
                int t = opt.BrightnessBorder;
                list.Add(new Strategy { Name = "fixed", Build = delegate(ZXing.LuminanceSource s) { return new ScanBinarizer(s, 31, 12, t); }, Scale = 1f });
            }

            list.Add(new Strategy { Name = "hybrid", Build = delegate(ZXing.LuminanceSource s) { return new ZXing.Common.HybridBinarizer(s); }, Scale = 1f });

            // Averages down by 2; Scale 2 doubles coordinates found in the half-size image back to
            // source pixels, e.g. 150 becomes 300.
            list.Add(new Strategy { Name = "half", Preprocess = delegate(GrayImage im) { return ImageOps.DownscaleAvg(im, 2); }, Build = delegate(ZXing.LuminanceSource s) { return new ZXing.Common.HybridBinarizer(s); }, Scale = 2f });

            if (opt.TryHarder)
            {
                list.Add(new Strategy { Name = "global", Build = delegate(ZXing.LuminanceSource s) { return new GlobalHistogramBinarizer(s); }, Scale = 1f });
                // Only the whole image gets the adaptive ScanBinarizer and the mean-filter
                // strategy; tiles stop at the global histogram binarizer.
                if (!forTiles)
                {
                    list.Add(new Strategy { Name = "adaptive", Build = delegate(ZXing.LuminanceSource s) { return new ScanBinarizer(s, 31, 12, 0); }, Scale = 1f });
                    list.Add(new Strategy { Name = "mean3", Preprocess = delegate(GrayImage im) { return ImageOps.MeanFilter(im, 1); }, Build = delegate(ZXing.LuminanceSource s) { return new ZXing.Common.HybridBinarizer(s); }, Scale = 1f });
                }
            }
            return list;
        }

        /// <summary>
        /// タイル矩形の列挙。
        /// 分割が有効・複数検出かつ超高解像度のときのみ、全体に加えて重なり合うタイルを返し、そうでなければ全体のみを返す。
        /// 重複する様体は呼び出し元で解消するため、境界上の結果が少し重複しても正当性に影響しない。
        /// </summary>
        /// <returns>タイル矩形の列（先頭に全体像を含む）</returns>
        private static List<Rectangle> BuildTiles(GrayImage image, DecodeOptions opt)
        {
            List<Rectangle> rects = new List<Rectangle>();
            int width = image.Width;
            int height = image.Height;

            // 全体
            rects.Add(new Rectangle(0, 0, width, height));

            // Tiling needs UseTiling and DetectMultiple both set and more than 2,560,000 pixels;
            // the product is taken as long so huge images cannot overflow int.
            bool tiling = opt.UseTiling && opt.DetectMultiple && ((long)width * height) > TilingPixelThreshold;
            if (tiling)
            {
                // 端の細すぎる切れ端（60画素未満）はタイルにしない
                int tileHeight = 1500;
                int tileWidth = 1500;
                // Tiles are 1500×1500 placed every 1000 pixels, so neighbours overlap by 500. For
                // 3000×2000: rows at y=0 (h 1500) and y=1000 (h 1000), columns at x=0 and 1000 (w
                // 1500) and x=2000 (w 1000), giving six tiles plus the whole image.
                for (int y = 0; y < height; y += TileStep)
                {
                    int h = Math.Min(tileHeight, height - y);
                    // A row or column starting within 60 pixels of the edge is dropped; height
                    // 2050 gives y=2000 with h=50, and that strip is still covered by the row at
                    // y=1000, whose h=1050 reaches the edge.
                    if (h < 60)
                    {
                        continue;
                    }
                    for (int x = 0; x < width; x += TileStep)
                    {
                        int w = Math.Min(tileWidth, width - x);
                        if (w < 60)
                        {
                            continue;
                        }
                        rects.Add(new Rectangle(x, y, w, h));
                    }
                }
            }
            return rects;
        }

        /// <summary>
        /// 単段の様体探索を行い、復号できた QR符号を追加する。
        /// </summary>
        private void LocateOne(
            GrayImage sub,
            int offsetX,
            int offsetY,
            Strategy strategy,
            DecodeOptions opt,
            ConcurrentBag<QrSymbol> bag)
        {
            // 前処理（縮小・拡大・フィルタ）
            GrayImage img = strategy.Preprocess != null ? strategy.Preprocess(sub) : sub;
            BitMatrix matrix;
            // Any exception from building the luminance source or binarizing ends only this work
            // item; other items carry on.
            try
            {
                GrayLuminanceSource lum = new GrayLuminanceSource(img);
                matrix = strategy.Build(lum).BlackMatrix;
            }
            catch
            {
                return;
            }
            if (matrix == null)
            {
                return;
            }

            // TRY_HARDER is always set for the detector and decoder, independent of opt.TryHarder,
            // which only controls which strategies are queued; ForcedCharacterSet is passed only
            // when non-empty.
            Dictionary<DecodeHintType, object> hints = new Dictionary<DecodeHintType, object>();
            hints[DecodeHintType.TRY_HARDER] = true;
            if (!string.IsNullOrEmpty(opt.ForcedCharacterSet))
            {
                hints[DecodeHintType.CHARACTER_SET] = opt.ForcedCharacterSet;
            }

            DetectorResult[] results;
            try
            {
                // MultiDetector may return several results; the single detector returns at most
                // one, wrapped in a one-element array so the loop below handles both cases alike.
                if (opt.DetectMultiple)
                {
                    ZXing.Multi.QrCode.Internal.MultiDetector md = new ZXing.Multi.QrCode.Internal.MultiDetector(matrix);
                    results = md.detectMulti(hints);
                }
                else
                {
                    ZXing.QrCode.Internal.Detector single = new ZXing.QrCode.Internal.Detector(matrix);
                    DetectorResult r = single.detect(hints);
                    results = (r != null) ? new DetectorResult[] { r } : null;
                }
            }
            catch
            {
                return;
            }

            if (results == null)
            {
                return;
            }

            // The decoder is local to this call, so parallel work items never share one.
            Decoder decoder = new Decoder();
            foreach (DetectorResult dr in results)
            {
                if (dr == null || dr.Bits == null)
                {
                    continue;
                }

                // The bit matrix side must equal 4·version+17 for version 1 to 40; width 25 gives
                // version 2, while width 27 also gives 2 by integer division but fails the
                // 2·4+17=25 check and is skipped.
                int version = (dr.Bits.Width - 17) / 4;
                if (version < 1 || version > 40 || (version * 4 + 17) != dr.Bits.Width)
                {
                    continue;
                }

                // decode() unmasks dr.Bits in place, so the mask is read before it.
                int mask = QrFormatInfo.ExtractMask(dr.Bits);
                DecoderResult res;
                try
                {
                    // A decode failure, by exception or null, skips just this candidate so other
                    // symbols in the same result set are still tried.
                    res = decoder.decode(dr.Bits, hints);
                }
                catch
                {
                    res = null;
                }

                if (res == null)
                {
                    continue;
                }

                // BuildSymbol returns null when corners cannot be computed; such hits are dropped
                // instead of entering the bag without a position.
                QrSymbol symbol = BuildSymbol(dr, res, version, mask, offsetX, offsetY, strategy, opt);
                if (symbol != null)
                {
                    bag.Add(symbol);
                }
            }
        }

        /// <summary>
        /// ZXing の検出結果・復号結果を <see cref="QrSymbol"/> へ写す。
        /// </summary>
        private static QrSymbol BuildSymbol(
            DetectorResult dr,
            DecoderResult dec,
            int version,
            int mask,
            int offsetX,
            int offsetY,
            Strategy strategy,
            DecodeOptions opt)
        {
            QrSymbol s = new QrSymbol();
            s.Version = version;
            s.Text = dec.Text;
            s.MaskPattern = mask;
            // ZXing reports the EC level as a string; ParseEcLevel maps its first letter.
            s.Level = ParseEcLevel(dec.ECLevel);
            s.ErrorsCorrected = dec.ErrorsCorrected;
            s.DetectorStrategy = strategy.Name;

            string charset;
            // Bytes and CharacterSet are set together, the charset naming the encoding that
            // ExtractContentBytes paired with those bytes.
            s.Bytes = ExtractContentBytes(dec, opt, out charset);
            s.CharacterSet = charset;
            // Symbols without structured append get QrConcatenation.None rather than null.
            s.Concatenation = dec.StructuredAppend
                ? QrConcatenation.FromZXing(dec.StructuredAppendSequenceNumber, dec.StructuredAppendParity)
                : QrConcatenation.None;
            // The symbol side 4·version+17, the strategy Scale and the tile offset place the
            // corners in original-image pixels.
            s.Position = ComputeCorners(dr.Points, version * 4 + 17, strategy.Scale, offsetX, offsetY);
            if (s.Position == null)
            {
                return null;
            }
            return s;
        }

        /// <summary>
        /// 誤り訂正レベル文字列（L/M/Q/H）を <see cref="EcLevel"/> へ。
        /// </summary>
        private static EcLevel ParseEcLevel(string ec)
        {
            // Null, empty or an unrecognized first letter falls back to M; only the first
            // character is examined.
            if (string.IsNullOrEmpty(ec))
            {
                return EcLevel.M;
            }
            switch (ec[0])
            {
                case 'L': return EcLevel.L;
                case 'M': return EcLevel.M;
                case 'Q': return EcLevel.Q;
                case 'H': return EcLevel.H;
                default: return EcLevel.M;
            }
        }

        /// <summary>
        /// 復号結果から生のバイト列と文字集合名を取り出す。
        /// ByteSegments があれば連結する。ない場合は文字列をエンコードして復元する。
        /// </summary>
        private static byte[] ExtractContentBytes(DecoderResult dec, DecodeOptions opt, out string charset)
        {
            charset = null;
            // The first pass sums segment lengths, skipping null segments, so the buffer is
            // allocated once at exact size; the second copies them in order.
            if (dec.ByteSegments != null && dec.ByteSegments.Count > 0)
            {
                int total = 0;
                foreach (byte[] seg in dec.ByteSegments)
                {
                    if (seg != null)
                    {
                        total += seg.Length;
                    }
                }
                byte[] buf = new byte[total];
                int pos = 0;
                foreach (byte[] seg in dec.ByteSegments)
                {
                    if (seg == null)
                    {
                        continue;
                    }
                    Buffer.BlockCopy(seg, 0, buf, pos, seg.Length);
                    pos += seg.Length;
                }
                // The guessed charset is tried first, then ISO-8859-1, then the forced encoding if
                // any; when any of them reproduces Text exactly the raw bytes are kept, and
                // charset stays at the guessed name whichever one matched.
                charset = GuessCharset(buf);
                // The raw bytes are used only when they hold the whole text, i.e. no numeric,
                // alphanumeric or kanji segments were mixed in.
                System.Text.Encoding forcedEnc = opt.ResolveForcedEncoding();
                if (DecodesTo(buf, dec.Text, charset)
                    || DecodesTo(buf, dec.Text, "ISO-8859-1")
                    || (forcedEnc != null && DecodesTo(buf, dec.Text, forcedEnc.WebName)))
                {
                    return buf;
                }
                // Cleared so the charset reported below always names the encoding used to
                // re-encode Text.
                charset = null;
            }

            // Re-encodes Text with the forced encoding, else Shift_JIS, else UTF-8 when Shift_JIS
            // cannot be obtained from the runtime; the reported charset is that encoding's
            // WebName.
            System.Text.Encoding enc = opt.ResolveForcedEncoding();
            if (enc == null)
            {
                try { enc = System.Text.Encoding.GetEncoding("SHIFT_JIS"); }
                catch { enc = System.Text.Encoding.UTF8; }
            }
            charset = enc.WebName;
            // Null text encodes as an empty array.
            return enc.GetBytes(dec.Text ?? string.Empty);
        }

        /// <summary>
        /// バイト列を指定の文字集合で復号した結果が文字列と一致するかを判定する。
        /// </summary>
        private static bool DecodesTo(byte[] bytes, string text, string charset)
        {
            // An unknown charset name throws in GetEncoding and counts as no match; null text
            // compares as empty, so an empty buffer matches it.
            try
            {
                string decoded = System.Text.Encoding.GetEncoding(charset).GetString(bytes);
                return string.Equals(decoded, text ?? string.Empty, StringComparison.Ordinal);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// バイト列の簡易判定：UTF-8 として妥当か、それ以外なら Shift_JIS を返す。
        /// </summary>
        private static string GuessCharset(byte[] bytes)
        {
            // Valid UTF-8 containing a multibyte sequence wins; otherwise any byte of 0x80 or
            // above means SHIFT_JIS, and pure 7-bit content, including an empty buffer, is
            // US-ASCII.
            if (LooksLikeUtf8(bytes))
            {
                return "UTF-8";
            }
            foreach (byte b in bytes)
            {
                if (b >= 0x80)
                {
                    return "SHIFT_JIS";
                }
            }
            return "US-ASCII";
        }

        /// <summary>
        /// UTF-8 の2バイト以上の非ASCIIシーケンスが存在し、かつ全体として妥当かを判定する。
        /// </summary>
        private static bool LooksLikeUtf8(byte[] bytes)
        {
            // Lead bytes 110xxxxx, 1110xxxx and 11110xxx announce 1, 2 or 3 continuation bytes,
            // each of which must be 10xxxxxx. For E3 81 82: E3 & F0 = E0 gives extra 2, both
            // following bytes start with 10, so i jumps to 3 and the result is true.
            int i = 0;
            bool sawMultiByte = false;
            while (i < bytes.Length)
            {
                int b = bytes[i];
                if (b < 0x80)
                {
                    i++;
                    continue;
                }
                int extra;
                if ((b & 0xE0) == 0xC0)
                {
                    extra = 1;
                }
                else if ((b & 0xF0) == 0xE0)
                {
                    extra = 2;
                }
                else if ((b & 0xF8) == 0xF0)
                {
                    extra = 3;
                }
                else
                {
                    // A stray continuation byte (10xxxxxx) or any byte from 0xF8 up fails at once.
                    return false;
                }
                // A sequence cut off by the end of the buffer fails.
                if (i + extra >= bytes.Length)
                {
                    return false;
                }
                for (int k = 1; k <= extra; k++)
                {
                    if ((bytes[i + k] & 0xC0) != 0x80)
                    {
                        return false;
                    }
                }
                sawMultiByte = true;
                i += extra + 1;
            }
            // All-ASCII input returns false so GuessCharset labels it US-ASCII rather than UTF-8.
            return sawMultiByte;
        }

        /// <summary>
        /// ZXing の出力点（ファインダーパターン中心の3点）から画像座標の4隅を求める。
        /// ZXing の出力順は bottomLeft（Points[0]）、topLeft（Points[1]）、topRight（Points[2]）であり、dim(version)=4v+17。
        /// bottomRight は3隅から平行四辺形として補完する。
        /// </summary>
        private static QrPosition ComputeCorners(
            ZXing.ResultPoint[] points,
            int dim,
            float scale,
            int offsetX,
            int offsetY)
        {
            if (points == null || points.Length < 3)
            {
                return null; // ファインダーパターンが3点揃っていない
            }

            // points[0] = bottomLeft, points[1] = topLeft, points[2] = topRight
            PointF bl = new PointF(points[0].X, points[0].Y);
            PointF tl = new PointF(points[1].X, points[1].Y);
            PointF tr = new PointF(points[2].X, points[2].Y);

            // Finder centers lie 3.5 modules in from each edge, so the top-left and top-right
            // centers are dim−7 modules apart; version 1 (dim 21) gives 14.
            float denom = dim - 7f;
            if (denom <= 0f)
            {
                return null;
            }

            // xda and yda are one-module steps along the top and left edges. With tl=(45,45),
            // tr=(185,45), bl=(45,185) and dim 21, xda=(10,0) and yda=(0,10); stepping 3.5 modules
            // outward gives corners (10,10), (220,10), (10,220) and bottom-right (220,220).
            PointF xda = new PointF((tr.X - tl.X) / denom, (tr.Y - tl.Y) / denom); // x方向ベクトル
            PointF yda = new PointF((bl.X - tl.X) / denom, (bl.Y - tl.Y) / denom); // y方向ベクトル

            PointF rtop = Sub(Sub(tl, Scale(xda, 3.5f)), Scale(yda, 3.5f)); // 左上隅
            PointF ctx = Sub(Add(tr, Scale(xda, 3.5f)), Scale(yda, 3.5f));  // 右上隅
            PointF cty = Add(Sub(bl, Scale(xda, 3.5f)), Scale(yda, 3.5f));  // 左下隅
            // Completes the parallelogram: the top-right corner plus the vector from top-left to
            // bottom-left.
            PointF cbr = Add(ctx, Sub(cty, rtop));                          // 右下隅

            // Corners are passed in the order top-left, top-right, bottom-right, bottom-left.
            return new QrPosition(
                ToPoint(rtop, scale, offsetX, offsetY),
                ToPoint(ctx, scale, offsetX, offsetY),
                ToPoint(cbr, scale, offsetX, offsetY),
                ToPoint(cty, scale, offsetX, offsetY));
        }

        private static PointF Add(PointF a, PointF b)
        {
            return new PointF(a.X + b.X, a.Y + b.Y);
        }

        private static PointF Sub(PointF a, PointF b)
        {
            return new PointF(a.X - b.X, a.Y - b.Y);
        }

        private static PointF Scale(PointF a, float s)
        {
            return new PointF(a.X * s, a.Y * s);
        }

        private static QrPoint ToPoint(PointF p, float scale, int offsetX, int offsetY)
        {
            // Scales first, rounds, then adds the integer tile offset; (220,10) with Scale 0.5 in
            // a tile at (1000,0) becomes (1110,5).
            return new QrPoint((int)Math.Round(p.X * scale) + offsetX, (int)Math.Round(p.Y * scale) + offsetY);
        }

        private struct PointF
        {
            public float X;
            public float Y;

            public PointF(float x, float y)
            {
                X = x;
                Y = y;
            }
        }

        /// <summary>
        /// コンテンツ重複を解消する除外方式。
        /// 文言＋バイト列が完全一致し、かつ中心座標が近い場合に重複とみなし、
        /// 訂正量がより低い結果の位置情報を優先して残す。</summary>
        /// <param name="symbols">除外対象の候補（先に検出した順）</param>
        /// <returns>重複を除いた結果</returns>
        private static List<QrSymbol> Deduplicate(IEnumerable<QrSymbol> symbols)
        {
            List<QrSymbol> kept = new List<QrSymbol>();
            foreach (QrSymbol s in symbols)
            {
                bool dup = false;
                // Center and diagonal of each candidate are computed once, then compared only
                // against kept symbols with identical Text and Bytes.
                QrPoint center = s.Position.Center();
                int ds = DiagonalSize(s.Position);
                foreach (QrSymbol k in kept)
                {
                    if (!ContentEquals(s, k))
                    {
                        continue;
                    }
                    QrPoint kc = k.Position.Center();
                    int dx = center.X - kc.X;
                    int dy = center.Y - kc.Y;
                    int dist2 = dx * dx + dy * dy;
                    // The threshold is half the smaller diagonal, at least 20 pixels. Diagonals
                    // 100 and 120 give 50, so centers 30 pixels apart (900 ≤ 2500) merge, while 60
                    // apart (3600) stay separate.
                    int thresh = Math.Max(20, Math.Min(ds, DiagonalSize(k.Position)) / 2);
                    if (dist2 <= thresh * thresh)
                    {
                        dup = true;
                        // The kept entry retains its Text, Bytes, charset and concatenation; only
                        // its location and decode details are replaced by a hit that needed fewer
                        // error corrections, and ties keep the earlier one.
                        if (s.ErrorsCorrected < k.ErrorsCorrected)
                        {
                            k.Position = s.Position;
                            k.MaskPattern = s.MaskPattern;
                            k.ErrorsCorrected = s.ErrorsCorrected;
                            k.DetectorStrategy = s.DetectorStrategy;
                        }
                        break;
                    }
                }
                if (!dup)
                {
                    kept.Add(s);
                }
            }
            return kept;
        }

        /// <summary>
        /// Equal only when Text matches ordinally and Bytes match byte for byte; two null arrays
        /// count as equal, one null as different.
        /// </summary>
        private static bool ContentEquals(QrSymbol a, QrSymbol b)
        {
            if (!string.Equals(a.Text, b.Text, StringComparison.Ordinal))
            {
                return false;
            }
            byte[] ba = a.Bytes;
            byte[] bb = b.Bytes;
            if (ba == null || bb == null)
            {
                return ba == bb;
            }
            if (ba.Length != bb.Length)
            {
                return false;
            }
            for (int i = 0; i < ba.Length; i++)
            {
                if (ba[i] != bb[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Length of the top-left to bottom-right diagonal, truncated to int, used for the merge
        /// threshold.
        /// </summary>
        private static int DiagonalSize(QrPosition p)
        {
            int dx = p.TopLeft.X - p.BottomRight.X;
            int dy = p.TopLeft.Y - p.BottomRight.Y;
            return (int)Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// 整数の2乗を返す。
        /// </summary>
        private static int Sq(int v)
        {
            return v * v;
        }

        /// <summary>
        /// 多段戦略の1項目を表す。前処理＋二値化方式＋再スケール係数の組。
        /// </summary>
        private sealed class Strategy
        {
            /// <summary>
            /// 診断用の戦略名。
            /// </summary>
            public string Name;

            /// <summary>
            /// 二値化の前に適用する前処理（なければ <c>null</c>）。
            /// </summary>
            public Func<GrayImage, GrayImage> Preprocess;

            /// <summary>
            /// 輝度ソースから二値化器を作る工程。
            /// </summary>
            public Func<ZXing.LuminanceSource, ZXing.Binarizer> Build;

            /// <summary>
            /// 前処理画像上の座標を処理前の画像上へ戻すためのスケール（例：半分縮小の 2）。
            /// </summary>
            public float Scale;
        }

        /// <summary>
        /// 並列化の単位：1つの領域（タイル）と1つの戦略の組合せを表す。
        /// </summary>
        private sealed class WorkItem
        {
            /// <summary>
            /// 領域の切り取り位置（処理前の画像上の座標）。
            /// </summary>
            public Rectangle Tile;

            /// <summary>
            /// この領域に適用する戦略。
            /// </summary>
            public Strategy Strategy;
        }
    }
}
