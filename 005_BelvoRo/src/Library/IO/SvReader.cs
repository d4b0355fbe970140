/*
 * Reads delimited text records on top of StreamReader. With Escape on, ReadLine runs a character
 * state machine that handles double-quoted fields, doubled quotes inside them and line breaks
 * inside quotes. It reads as many physical lines as one record needs and keeps them in
 * OriginalLines. With Escape off, it splits one line on the delimiter. ReadEvent calls ReadLine
 * until the stream ends and raises SvEventHandler for each record; ReadAll gathers the records by
 * attaching a temporary handler. The Delimiter setter caches the length and first character that
 * the parser checks on every character.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Library.IO
{
    /// <summary>
    /// db:クラス説明＝CSVファイル読み込み
    /// <para>CSVファイル読み込みを行います。</para>
    /// </summary>
    public class SvReader : StreamReader
    {
        /// <summary>項目解析状態</summary>
        enum StatusParse
        {
            /// <summary>通常処理</summary>
            NORMAL,
            /// <summary>文字列処理（"）</summary>
            STRING_DQ,
            /// <summary>文字列処理（""）</summary>
            STRING_DQ_DQ,
        }

        /// <summary>db:クラス説明＝イベント引数データ</summary>
        public class SvEventArgs : EventArgs
        {
            /// <summary>データのレコードを読み込んだ配列</summary>
            public string[] fields;
            /// <summary>データのレコードのカウント数</summary>
            public int recordCount;
        }

        /// <summary>db:アクションイベント＝データのレコードイベント</summary>
        /// <param name="e">イベント引数 <see cref="SvEventArgs"/></param>
        public event EventHandler<SvEventArgs> SvEventHandler;
        /// <summary>
        /// mm:イベントメソッド＝データのレコードイベント
        /// </summary>
        /// <param name="e">イベント引数 <see cref="SvEventArgs"/></param>
        protected virtual void EventRecord(SvEventArgs e)
        {
            // Raising the event through this virtual method lets subclasses intercept records;
            // with no subscribers the record is simply dropped.
            if (SvEventHandler != null)
            {
                SvEventHandler(this, e);
            }
        }

        /// <summary>
        /// 最後に取得した行を取得する
        /// </summary>
        public List<string> OriginalLines { get; private set; } = new List<string>();

        /// <summary>項目解析状態</summary>
        StatusParse mStatusParse;

        /// <summary>エスケープの使用／不使用</summary>
        bool mEscape = true;
        /// <summary>データを区切る文字</summary>
        string mDelimiter = ",";
        /// <summary>データを区切る文字列の長さ</summary>
        int mLengthDelimiter = 1;
        /// <summary>データを区切る１文字</summary>
        char mCharDelimiter = ',';
        /// <summary>項目のリスト</summary>
        List<string> mFields = new List<string>();
        /// <summary>項目のバッファ</summary>
        StringBuilder mValue = new StringBuilder();

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたストリームからSaVデータ(SVファイルデータ)を読み込むためのインスタンス化をします。</para>
        /// <para>UTF-8を使用します。</para>
        /// </summary>
        /// <param name="stream">読み込み元のストリーム <see cref="Stream"/></param>
        public SvReader(Stream stream)
            : base(stream)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたパスからSaVデータ(SVファイルデータ)を読み込むためのインスタンス化をします。</para>
        /// <para>UTF-8を使用します。</para>
        /// </summary>
        /// <param name="path">読み込み元のファイル名</param>
        public SvReader(string path)
            : base(path)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたストリームからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する</para>
        /// <para>指定されたデータのバイトオーダーマーク、UTF-8を使用された場合には true、それ以外の場合は false。</para>
        /// </summary>
        /// <param name="stream">読み込み元のストリーム <see cref="Stream"/></param>
        /// <param name="detectEncodingFromByteOrderMarks">ファイルの先頭にあるバイトオーダーマークを検出するかどうかを示す値。</param>
        public SvReader(Stream stream, bool detectEncodingFromByteOrderMarks)
            : base(stream, detectEncodingFromByteOrderMarks)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたストリームからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する。</para>
        /// <para>指定した文字エンコーディングを使用します。</para>
        /// <para>指定された文字列は、指定されたデータの文字エンコーディングと同じです。</para>
        /// <para>文字エンコーディングに<see cref="Encoding.UTF8"/> と等しくないには無視（false）されます。</para>
        /// </summary>
        /// <param name="stream">読み込み元のストリーム <see cref="Stream"/></param>
        /// <param name="encoding">文字エンコーディング<see cref="Encoding"/></param>
        public SvReader(Stream stream, Encoding encoding)
            : base(stream, encoding)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたパスからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する</para>
        /// <para>指定されたデータのバイトオーダーマーク、UTF-8を使用された場合には true、それ以外の場合は false。</para>
        /// </summary>
        /// <param name="path">読み込み元のファイル名</param>
        /// <param name="detectEncodingFromByteOrderMarks">ファイルの先頭にあるバイトオーダーマークを検出するかどうかを示す値。</param>
        public SvReader(string path, bool detectEncodingFromByteOrderMarks)
            : base(path, detectEncodingFromByteOrderMarks)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたパスからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する。</para>
        /// <para>指定した文字エンコーディングを使用します。</para>
        /// <para>指定された文字列は、指定されたデータの文字エンコーディングと同じです。</para>
        /// <para>文字エンコーディングに<see cref="Encoding.UTF8"/> と等しくないには無視（false）されます。</para>
        /// </summary>
        /// <param name="path">読み込み元のファイル名</param>
        /// <param name="encoding">文字エンコーディング<see cref="Encoding"/></param>
        public SvReader(string path, Encoding encoding)
            : base(path, encoding)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたストリームからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する。</para>
        /// <para>指定した文字エンコーディング、および指定したデータのバイト順序マークの有無を使用します。</para>
        /// <para>指定された文字列は、指定されたデータの文字エンコーディングと同じです。</para>
        /// <para>文字エンコーディングに<see cref="Encoding.UTF8"/> と等しくないには無視（false）されます。</para>
        /// <para>指定されたデータのバイトオーダーマーク、UTF-8を使用された場合には true、それ以外の場合は false。</para>
        /// </summary>
        /// <param name="stream">読み込み元のストリーム <see cref="Stream"/></param>
        /// <param name="encoding">文字エンコーディング<see cref="Encoding"/></param>
        /// <param name="detectEncodingFromByteOrderMarks">ファイルの先頭にあるバイトオーダーマークを検出するかどうかを示す値。</param>
        public SvReader(Stream stream, Encoding encoding, bool detectEncodingFromByteOrderMarks)
            : base(stream, encoding, detectEncodingFromByteOrderMarks)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたパスからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する。</para>
        /// <para>指定した文字エンコーディング、および指定したデータのバイト順序マークの有無を使用します。</para>
        /// <para>指定された文字列は、指定されたデータの文字エンコーディングと同じです。</para>
        /// <para>文字エンコーディングに<see cref="Encoding.UTF8"/> と等しくないには無視（false）されます。</para>
        /// <para>指定されたデータのバイトオーダーマーク、UTF-8を使用された場合には true、それ以外の場合は false。</para>
        /// </summary>
        /// <param name="path">読み込み元のファイル名</param>
        /// <param name="encoding">文字エンコーディング<see cref="Encoding"/></param>
        /// <param name="detectEncodingFromByteOrderMarks">ファイルの先頭にあるバイトオーダーマークを検出するかどうかを示す値。</param>
        public SvReader(string path, Encoding encoding, bool detectEncodingFromByteOrderMarks)
            : base(path, encoding, detectEncodingFromByteOrderMarks)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたストリームからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する。</para>
        /// <para>指定された文字エンコーディング、指定したデータのバイト順序マークの有無、および指定したバッファ サイズを使用します。</para>
        /// <para>指定された文字列は、指定されたデータの文字エンコーディングと同じです。</para>
        /// <para>指定された文字エンコーディングが無視されている場合、<see cref="Encoding.UTF8"/> と等しくない場合（false）。</para>
        /// <para>指定されたデータのバイトオーダーマーク、UTF-8を使用された場合には true、それ以外の場合は false。</para>
        /// <para>バッファ サイズに44、パラメーター bufferSize が 0 より小さいバイト数が含まれています。</para>
        /// </summary>
        /// <param name="stream">読み込み元のストリーム <see cref="Stream"/></param>
        /// <param name="encoding">文字エンコーディング<see cref="Encoding"/></param>
        /// <param name="detectEncodingFromByteOrderMarks">ファイルの先頭にあるバイトオーダーマークを検出するかどうかを示す値。</param>
        /// <param name="bufferSize">最小バッファ サイズ、バイト数。</param>
        public SvReader(Stream stream, Encoding encoding, bool detectEncodingFromByteOrderMarks, int bufferSize)
            : base(stream, encoding, detectEncodingFromByteOrderMarks, bufferSize)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたパスからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する。</para>
        /// <para>指定された文字エンコーディング、指定したデータのバイト順序マークの有無、および指定したバッファ サイズを使用します。</para>
        /// <para>指定された文字列は、指定されたデータの文字エンコーディングと同じです。</para>
        /// <para>指定された文字エンコーディングが無視されている場合、<see cref="Encoding.UTF8"/> と等しくない場合（false）。</para>
        /// <para>指定されたデータのバイトオーダーマーク、UTF-8を使用された場合には true、それ以外の場合は false。</para>
        /// <para>バッファ サイズに44、パラメーター bufferSize が 0 より小さいバイト数が含まれています。</para>
        /// </summary>
        /// <param name="path">読み込み元のファイル名</param>
        /// <param name="encoding">文字エンコーディング<see cref="Encoding"/></param>
        /// <param name="detectEncodingFromByteOrderMarks">ファイルの先頭にあるバイトオーダーマークを検出するかどうかを示す値。</param>
        /// <param name="bufferSize">最小バッファ サイズ、バイト数。</param>
        public SvReader(string path, Encoding encoding, bool detectEncodingFromByteOrderMarks, int bufferSize)
            : base(path, encoding, detectEncodingFromByteOrderMarks, bufferSize)
        {
        }

        /// <summary>
        /// db:プロパティ＝読み込みエスケープの有効／無効(任意項目) ※既定値：true
        /// <para>SaVファイルを読み込むときのエスケープの有効／無効を取得・設定する。</para>
        /// </summary>
        /// <value>
        ///   <c>true</c> 有効（既定値）、
        ///   <c>false</c> 無効
        /// </value>
        public bool Escape
        {
            get
            {
                return mEscape;
            }
            set
            {
                mEscape = value;
            }
        }

        /// <summary>
        /// db:プロパティ＝データの区切り文字(任意項目)
        /// <para>SaVファイルを読み込むときのデータの区切り文字を取得・設定する。</para>
        ///  ※既定値：,
        /// </summary>
        /// <value>
        /// データの区切り文字
        /// </value>
        public string Delimiter
        {
            get
            {
                return mDelimiter;
            }
            set
            {
                // The length and first character are cached for the parser. An empty delimiter
                // stores '\0' and matches neither delimiter branch, so the whole line stays a
                // single field.
                mDelimiter = value;
                mLengthDelimiter = mDelimiter.Length;
                mCharDelimiter = 0 < mLengthDelimiter ? mDelimiter[0] : '\0';
            }
        }

        /// <summary>
        /// SaVファイルを１行読み込む。
        /// </summary>
        /// <returns>１行読み込んだ文字列</returns>
        public string[] ReadLine()
        {
            // The parse state is reset on each call, so every record starts outside quotes, with
            // an empty buffer and a fresh OriginalLines.
            if (mEscape)
            {
                OriginalLines.Clear();
                mFields.Clear();
                mValue.Length = 0;
                mStatusParse = StatusParse.NORMAL;
                int ix = 0;
                // Physical lines are read until a record closes outside quotes. When the stream is
                // already at its end this loop never runs, and an empty array is returned, whereas
                // the unescaped path returns null.
                while (0 <= Peek())
                {
                    string mStr = base.ReadLine();
                    OriginalLines.Add(mStr);

                    // The inner loop processes mC1, the character before index i, with mC as a
                    // one-character lookahead. The appended '\0' gives the last real character a
                    // lookahead and is itself never processed, so an empty line yields one empty
                    // field.
                    mStr += "\0";
                    char mC1 = mStr[0];
                    // Continuation lines of a quoted field are rejoined with "\n", whatever line
                    // break the file used.
                    if (0 < ix)
                    {
                        mValue.Append("\n");
                    }
                    for (int i = 1; i < mStr.Length; i++)
                    {
                        char mC = mStr[i];
                        if (mStatusParse == StatusParse.NORMAL)
                        {
                            // A quote opens a quoted field only when it is the field's first
                            // character; elsewhere it is kept as text. The opening quote itself is
                            // not stored.
                            if (mC1 == '"' && mValue.Length == 0)
                            {
                                mStatusParse = StatusParse.STRING_DQ;
                            }
                            else if (mLengthDelimiter == 1 && mC1 == mCharDelimiter)
                            {
                                mFields.Add(mValue.ToString());
                                mValue.Length = 0;
                            }
                            else if (1 < mLengthDelimiter && mLengthDelimiter - 1 < i && mLengthDelimiter - 1 <= mValue.Length
                                && mStr.Substring(i - mLengthDelimiter, mLengthDelimiter) == mDelimiter)
                            {
                                // A multi-character delimiter is recognised on its last character:
                                // the substring ending at mC1 equals it, and its leading
                                // characters, already appended, are removed. With "::" and "a::b"
                                // the buffer holds "a:" when the second colon comes, one character
                                // is trimmed, "a" is emitted, and "b" is added at line end. The
                                // two length checks keep the Substring start and the Remove range
                                // from going negative.
                                mValue.Remove(mValue.Length - (mLengthDelimiter - 1), mLengthDelimiter - 1);
                                mFields.Add(mValue.ToString());
                                mValue.Length = 0;
                            }
                            else
                            {
                                mValue.Append(mC1);
                            }
                        }
                        else if (mC1 == '"')
                        {
                            // Inside quotes, a quote followed by another quote is an escaped
                            // quote: one quote is appended, and DQ_DQ makes the next pass skip the
                            // second one. Any other quote closes the field and returns to NORMAL.
                            // So "a""b",c gives a"b and c.
                            if (mC == '"' && mStatusParse == StatusParse.STRING_DQ)
                            {
                                mValue.Append(mC);
                                mStatusParse = StatusParse.STRING_DQ_DQ;
                            }
                            else if (mStatusParse == StatusParse.STRING_DQ_DQ)
                            {
                                mStatusParse = StatusParse.STRING_DQ;
                            }
                            else
                            {
                                mStatusParse = StatusParse.NORMAL;
                            }
                        }
                        else
                        {
                            mValue.Append(mC1);
                        }
                        mC1 = mC;
                    }
                    // A record ends only when a line finishes outside quotes. Otherwise ix counts
                    // the lines read so far, and the next line continues the same field.
                    if (mStatusParse == StatusParse.NORMAL)
                    {
                        mFields.Add(mValue.ToString());
                        mValue.Length = 0;
                        break;
                    }
                    ix++;
                }
                // Data is still buffered here only when the stream ended inside an open quote;
                // that partial field is kept as the last field.
                if (0 < mValue.Length)
                {
                    mFields.Add(mValue.ToString());
                }
                return mFields.ToArray();
            }
            // Unescaped mode reads exactly one physical line per call, and quotes are ordinary
            // characters.
            if (Peek() < 0)
            {
                return null;
            }
            if (mDelimiter.Length == 0)
            {
                return new string[] { base.ReadLine() };
            }
            // StringSplitOptions.None keeps empty fields: "a,,b" gives three fields, and the
            // middle one is empty.
            return base.ReadLine().Split(new string[] { mDelimiter }, StringSplitOptions.None);
        }

        /// <summary>
        /// SaVファイルを全て読み込む。
        /// </summary>
        /// <returns>読み込んだレコード数</returns>
        public int ReadEvent()
        {
            // One SvEventArgs instance is reused for every record, so handlers should copy fields
            // out rather than keep e. recordCount is zero-based in the event, and the return value
            // is the total number of records.
            var e = new SvEventArgs();
            int recordCount = 0;
            while (0 <= Peek())
            {
                e.fields = ReadLine();
                e.recordCount = recordCount;
                EventRecord(e);
                recordCount++;
            }
            return recordCount;
        }

        /// <summary>
        /// SaVファイルを全て読み込む。
        /// </summary>
        /// <returns>読み込んだレコードの項目を保持した配列</returns>
        public string[][] ReadAll()
        {
            List<string[]> records = new List<string[]>();
            // Each ReadLine call returns a new array, so the arrays stored here are not
            // overwritten by later records.
            EventHandler<SvEventArgs> callBack = (sender, e) =>
            {
                records.Add(e.fields);
            };
            SvEventHandler += callBack;
            try
            {
                ReadEvent();
            }
            finally
            {
                // The handler is removed in finally, so an exception during reading does not leave
                // it attached, and repeated ReadAll calls do not pile up handlers.
                SvEventHandler -= callBack;
            }
            return records.ToArray();
        }
    }
}
