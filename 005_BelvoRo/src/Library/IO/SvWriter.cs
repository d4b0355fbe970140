using System;
using System.IO;
using System.Text;

namespace Library.IO
{
    /// <summary>
    /// db:クラス説明＝CSVファイル書き込み
    /// <para>CSVファイル書き込みを行います。</para>
    /// </summary>
    public class SvWriter : StreamWriter
    {
        /// <summary>エスケープの使用／不使用</summary>
        bool mEscape = true;
        /// <summary>データを区切る文字</summary>
        string mDelimiter = ",";
        /// <summary>レコードのバッファ</summary>
        StringBuilder mRecord = new StringBuilder();

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたストリームからSaVデータ(SVファイルデータ)を書き込むためのインスタンス化をします。</para>
        /// <para>UTF-8を使用します。</para>
        /// </summary>
        /// <param name="stream">書き込み元のストリーム <see cref="Stream"/></param>
        public SvWriter(Stream stream)
            : base(stream)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたパスからSaVデータ(SVファイルデータ)を書き込むためのインスタンス化をします。</para>
        /// <para>UTF-8を使用します。</para>
        /// </summary>
        /// <param name="path">書き込み元のファイル名</param>
        public SvWriter(string path)
            : base(path)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたストリームからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する</para>
        /// <para>指定した文字エンコーディングを使用します。</para>
        /// <para>指定された文字列は、指定されたデータの文字エンコーディングと同じです。</para>
        /// <para>文字エンコーディングに<see cref="Encoding.UTF8"/> と等しくないには無視（false）されます。</para>
        /// </summary>
        /// <param name="stream">書き込み元のストリーム <see cref="Stream"/></param>
        /// <param name="encoding">文字エンコーディング<see cref="Encoding"/></param>
        public SvWriter(Stream stream, Encoding encoding)
            : base(stream, encoding)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたパスからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する</para>
        /// <para>指定された値がtrueの場合、データへの書き込みは既存のファイルに追加されます。</para>
        /// <para>指定された値がfalseの場合、既存のファイルが存在する場合は、</para>
        /// <para>それを上書きされます。文字列は、UTF-8エンコード法を使用して、</para>
        /// <para>指定されたデータのバイトオーダーマーク書き込まれます。</para>
        /// </summary>
        /// <param name="path">書き込み元のファイル名</param>
        /// <param name="append">ファイルに追加する場合 true。ファイルを上書きする場合 false</param>
        public SvWriter(string path, bool append)
            : base(path, append)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたストリームからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する</para>
        /// <para>指定した文字エンコーディングおよび指定したバッファ サイズを使用します。</para>
        /// <para>指定された文字列は、指定されたデータの文字エンコーディングと同じです。</para>
        /// <para>文字エンコーディングに<see cref="Encoding.UTF8"/> と等しくないには無視（false）されます。</para>
        /// <para>バッファ サイズに44、指定されたbufferSize つバイトが含まれていません。</para>
        /// </summary>
        /// <param name="stream">書き込み元のストリーム <see cref="Stream"/></param>
        /// <param name="encoding">文字エンコーディング<see cref="Encoding"/></param>
        /// <param name="bufferSize">to 44 バイトを含んでいなかった場合、バッファ サイズをバイト単位で指定する int 値。</param>
        public SvWriter(Stream stream, Encoding encoding, int bufferSize)
            : base(stream, encoding, bufferSize)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたパスからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する</para>
        /// <para>指定した文字エンコーディングを使用します。</para>
        /// <para>指定された値がtrueの場合、文字列の書き込みエンコーディングは既存のファイルに追加されます。</para>
        /// <para>指定された値がfalseの場合、既存のファイルが存在する場合は、</para>
        /// <para>それを上書きされます。指定されたエンコーディングが使用されます。</para>
        /// </summary>
        /// <param name="path">書き込み元のファイル名</param>
        /// <param name="append">ファイルに追加する場合 true。ファイルを上書きする場合 false</param>
        /// <param name="encoding">使用する文字エンコーディング<see cref="Encoding"/></param>
        public SvWriter(string path, bool append, Encoding encoding)
            : base(path, append, encoding)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// <para>指定されたパスからSaVデータ(SVファイルデータ)を新しないンスタンスを作成する</para>
        /// <para>指定した文字エンコーディングおよび指定したバッファ サイズを使用します。</para>
        /// <para>指定された値がtrueの場合、文字列の書き込みエンコーディングは既存のファイルに追加されます。</para>
        /// <para>指定された値がfalseの場合、既存のファイルが存在する場合は、</para>
        /// <para>それを上書きされます。指定されたエンコーディングが使用されます。</para>
        /// <para>バッファ サイズに44、指定されたbufferSize つバイトが含まれていません。</para>
        /// </summary>
        /// <param name="path">書き込み元のファイル名</param>
        /// <param name="append">ファイルに追加する場合 true。ファイルを上書きする場合 false</param>
        /// <param name="encoding">使用する文字エンコーディング<see cref="Encoding"/></param>
        /// <param name="bufferSize">to 44 バイトを含んでいなかった場合、バッファ サイズをバイト単位で指定する int 値。</param>
        public SvWriter(string path, bool append, Encoding encoding, int bufferSize)
            : base(path, append, encoding, bufferSize)
        {
        }

        /// <summary>
        /// db:プロパティ＝書き込みエスケープの有効／無効(任意項目) ※既定値：true
        /// <para>SaVファイルを書き込みときのエスケープの有効／無効を取得・設定する。</para>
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
        /// db:プロパティ＝データの区切り文字(任意項目) ※既定値：,
        /// <para>SaVファイルを書き込みときのデータの区切り文字を取得・設定する。</para>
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
                mDelimiter = value;
            }
        }

        /// <summary>
        /// src:インスタンスメソッド＝レコードの書き込み
        /// <para>SaVファイルを１レコード分書き込む。</para>
        /// </summary>
        /// <param name="fields">レコードの項目を保持した配列</param>
        public void WriteLine(string[] fields)
        {
            mRecord.Length = 0;
            int ix = 0;
            foreach (string mStr in fields)
            {
                string s = mStr ?? "";
                if (mEscape)
                {
                    // A field is quoted when it contains a quote, a comma or a newline; quotes
                    // inside it are doubled, so a"b becomes "a""b".
                    var needsQuotes = false;
                    if (s.IndexOf('"') > -1)
                    {
                        s = s.Replace("\"", "\"\"");
                        needsQuotes = true;
                    }
                    // The check looks for a comma and also for the current Delimiter, so a
                    // field containing a custom delimiter is quoted as well.
                    if (s.IndexOf(',') > -1 || (mDelimiter.Length > 0 && s.IndexOf(mDelimiter, StringComparison.Ordinal) > -1))
                    {
                        needsQuotes = true;
                    }
                    if (s.IndexOf("\n") > -1)
                    {
                        needsQuotes = true;
                    }
                    if (needsQuotes)
                    {
                        mRecord.Append("\"");
                        mRecord.Append(s);
                        mRecord.Append("\"");
                    }
                    else
                    {
                        mRecord.Append(s);
                    }
                }
                else
                {
                    mRecord.Append(s);
                }
                mRecord.Append(mDelimiter);
                ix++;
            }
            // The delimiter follows every field, so one trailing copy is cut; with no fields an
            // empty line is written.
            if (0 < ix)
            {
                // 終端の区切り文字を削除
                mRecord.Remove(mRecord.Length - mDelimiter.Length, mDelimiter.Length);
            }
            base.WriteLine(mRecord.ToString());
        }
    }
}
