using System;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

namespace Library
{
    public static partial class Standard
    {
        /// <summary>
        /// 標準入出力のエンコーディングを変更し、破棄時に元に戻すクラス
        /// </summary>
        /// <remarks>
        /// TextReader/TextWirter C# クラスライブラリ入出力文字列の基本エンコーディングを固定するクラス
        /// </remarks>
        public class ManageStandardInputOutputEncoding : IDisposable
        {
            /// <summary>
            /// <see cref="BinaryReader.ReadBytes(int)"/>で一度に読み取るサイズ
            /// </summary>
            private const int READ_SIZE = 65536;
            /// <summary>
            /// <see cref="Console.InputEncoding" /> <i>before</i> change
            /// </summary>
            private Encoding? mInputEncoding;
            /// <summary>
            /// <see cref="Console.OutputEncoding" /> <i>before</i> change
            /// </summary>
            private Encoding mOutputEncoding;
            /// <summary>
            /// <see cref="Console.Error" /> encoding <i>before</i> change
            /// </summary>
            private Encoding mErrorEncoding;
            /// <summary>
            /// <see cref="Console.In" /> <i>before</i> change
            /// </summary>
            private TextReader? mStdinOriginalTextReader;
            /// <summary>
            /// <see cref="Console.Out" /> <i>before</i> change
            /// </summary>
            private TextWriter? mStdoutOriginalTextWriter;
            /// <summary>
            /// <see cref="Console.Error" /> <i>before</i> change
            /// </summary>
            private TextWriter? mStderrOriginalTextWriter;
            /// <summary>
            /// Create an encoding conversin <see cref="MemoryStream" /> object
            /// </summary>
            private MemoryStream? mStdinMemoryStream;
            /// <summary>
            /// Create an encoding conversin <see cref="StreamReader" /> object
            /// </summary>
            private StreamReader? mStdinStreamReader;
            /// <summary>
            /// Create an encoding conversin <see cref="StreamWriter" /> object
            /// </summary>
            private StreamWriter? mStdoutStreamWriter;
            /// <summary>
            /// Create an encoding conversin <see cref="StreamWriter" /> object
            /// </summary>
            private StreamWriter? mStderrStreamWriter;
            /// <summary>
            /// <see cref="Console.Out"/> newline before change
            /// </summary>
            private string? mStdoutOriginalNewLine;
            /// <summary>
            /// <see cref="Console.Error"/> newline before change
            /// </summary>
            private string? mStderrOriginalNewLine;
            /// <summary>
            /// Initially change encoding settings for standard input and output.
            /// </summary>
            /// <param name="stdinEncoding">
            /// <see cref="Console"/> から入力された文字列を受け取る <see cref="Encoding"/> オブジェクト。
            /// <para>
            /// エンコードラッパー <c>encodingDetector</c> を使わず、入力直ファイルを受け取るときは
            /// <see cref="Encoding.GetEncoding(string)"/> メソッドに Encoding オブジェクト名を <see cref="string"/>
            /// で指定してオブジェクトを生成してください。
            /// </para>
            /// </param>
            /// <param name="stdoutEncoding">
            /// <see cref="Console.Out" /> に出力された文字列を受け取るを標準 Text Encoding 名を指定します。
            /// </param>
            /// <param name="stderrEncoding">
            /// <see cref="Console.Error" /> に出力された文字列を受け取るを標準 Text Encoding 名を指定します。
            /// </param>
            /// <param name="encodingDetector">
            /// StreamReader の Encoding 値を untrustworthy にする場合は、
            /// 標準入力値の Stream を Parameter にセットする関数を指定します。
            /// </param>
            /// <param name="outputLineFeed">
            /// <see cref="Console.Out" /> および <see cref="Console.Error" /> の NewLine を LF "\n" を
            /// 固定して出力する場合は <c>true</c> または設定したくない場合、とそうでない単に変更したくない場合
            /// は <c>false</c> を指定します。
            /// </param>
            public ManageStandardInputOutputEncoding(Encoding stdinEncoding = null, Encoding stdoutEncoding = null, Encoding stderrEncoding = null, Func<Stream, Encoding> encodingDetector = null, bool outputLineFeed = false)
            {
                // The current settings are saved first, so the properties report them when no
                // change is made.
                mInputEncoding = Console.InputEncoding; // Nullable
                mOutputEncoding = Console.OutputEncoding;
                mErrorEncoding = Console.Error.Encoding;
                mStdinOriginalTextReader = null;
                mStdoutOriginalTextWriter = null;
                mStderrOriginalTextWriter = null;
                mStdinMemoryStream = null;
                mStdinStreamReader = null;
                mStdoutStreamWriter = null;
                mStderrStreamWriter = null;
                mStdoutOriginalNewLine = null;
                mStderrOriginalNewLine = null;
                if (Console.IsInputRedirected == true)
                {
                    // Detection runs only when no fixed encoding is given. If both are given, the
                    // fixed encoding is used.
                    if ((stdinEncoding == null) && (encodingDetector != null))
                    {
                        // 関数にエンコード判定させる場合
                        mStdinOriginalTextReader = Console.In;
                        mStdinMemoryStream = new MemoryStream();
                        // All of stdin is read into memory before detection, so this does not
                        // return until the input ends.
                        using (var reader = new BinaryReader(Console.OpenStandardInput()))
                        {
                            while (true)
                            {
                                byte[] buffer = reader.ReadBytes(READ_SIZE);
                                // ReadBytes returns an empty array only at end of stream, and
                                // shorter reads do not stop the loop.
                                if (buffer.Length == 0)
                                {
                                    break;
                                }
                                mStdinMemoryStream.Write(buffer, 0, buffer.Length);
                            }
                        }
                        // Position is reset before detection and again after it, so the reader
                        // starts at byte 0 whatever the detector read.
                        mStdinMemoryStream.Position = 0;
                        mInputEncoding = encodingDetector(mStdinMemoryStream);
                        mStdinMemoryStream.Position = 0;
                        // A null result from the detector falls back to Encoding.Default.
                        mStdinStreamReader = new StreamReader(mStdinMemoryStream, mInputEncoding ?? Encoding.Default);
                        Console.SetIn(mStdinStreamReader);
                    }
                    else if ((stdinEncoding != null) && (Console.InputEncoding != stdinEncoding))
                    {
                        // 関数にエンコード判定をさせなくて良い場合
                        mStdinOriginalTextReader = Console.In;
                        mStdinStreamReader = new StreamReader(Console.OpenStandardInput(), stdinEncoding);
                        Console.SetIn(mStdinStreamReader);
                        mInputEncoding = stdinEncoding;
                    }
                    else
                    {
                        // Skip
                    }
                }
                if (Console.IsOutputRedirected == true)
                {
                    // stdout is wrapped only when it is redirected and a different encoding is
                    // asked for. A console window keeps its own encoding.
                    if ((stdoutEncoding != null) && (Console.OutputEncoding.CodePage != stdoutEncoding.CodePage))
                    {
                        mStdoutOriginalTextWriter = Console.Out;
                        mStdoutStreamWriter = new StreamWriter(Console.OpenStandardOutput(), stdoutEncoding) { AutoFlush = true };
                        Console.SetOut(mStdoutStreamWriter);
                        mOutputEncoding = stdoutEncoding;
                    }
                    else
                    {
                        // Skip
                    }
                    // The line ending is changed on whichever writer is current, either the new
                    // one or the original.
                    if (outputLineFeed)
                    {
                        // The old NewLine is saved only here, so Dispose restores it only if it
                        // was changed.
                        mStdoutOriginalNewLine = Console.Out.NewLine;
                        Console.Out.NewLine = "\n";
                    }
                }
                if (Console.IsErrorRedirected == true)
                {
                    if ((stderrEncoding != null) && (Console.Error.Encoding.CodePage != stderrEncoding.CodePage))
                    {
                        mStderrOriginalTextWriter = Console.Error;
                        mStderrStreamWriter = new StreamWriter(Console.OpenStandardError(), stderrEncoding) { AutoFlush = true };
                        Console.SetError(mStderrStreamWriter);
                        mErrorEncoding = stderrEncoding;
                    }
                    else
                    {
                        // Skip
                    }
                    if (outputLineFeed)
                    {
                        mStderrOriginalNewLine = Console.Error.NewLine;
                        Console.Error.NewLine = "\n";
                    }
                }
            }
            /// <summary>
            /// <see cref="InputEncoding"/> 標準入力ストリーム
            /// </summary>
            public System.IO.Stream InputStream => mStdinMemoryStream ?? Console.OpenStandardInput();
            /// <summary>
            /// <see cref="InputStream"/> ストリームに設定された <see cref="Encoding"/> オブジェクト。
            /// 標準値の <see cref="Console.InputEncoding"/> にも採用されている可能性があります。
            /// </summary>
            public System.Text.Encoding? InputEncoding => mInputEncoding;
            /// <summary>
            /// <see cref="Console.Out"/> の初期化と同じ機能を提供する標準出力ストリーム
            /// </summary>
            public System.IO.Stream OutputStream => Console.OpenStandardOutput();
            /// <summary>
            /// <see cref="OutputStream"/> にすでにセットされている <see cref="Encoding"/> オブジェクト。
            /// 標準値の <see cref="Console.OutputEncoding"/> にも採用されている可能性があります。
            /// </summary>
            public System.Text.Encoding? OutputEncoding => mOutputEncoding;
            /// <summary>
            /// <see cref="Console.Error"/> の初期化と同じ機能を提供する標準エラーストリーム
            /// </summary>
            public System.IO.Stream ErrorStream => Console.OpenStandardError();
            /// <summary>
            /// <see cref="ErrorStream"/> にすでにセットされている <see cref="Encoding"/> オブジェクト。
            /// 標準値の <see cref="Console.Error.Encoding"/> にも採用されている可能性があります。
            /// </summary>
            public System.Text.Encoding? ErrorEncoding => mErrorEncoding;
            #region IDisposable Support
            /// <summary>
            /// 冗長な呼出し回避フラグ
            /// </summary>
            private bool disposed = false;
            /// <summary>
            /// CPU排他制御 意図を共有するスレッドセーフ用オブジェクト
            /// </summary>
            private readonly object thisForLock = new Object();
            /// <summary>
            /// <see cref="Stream.Dispose()"/> 方法に合わせて安全側の <c>Flush</c> も行います。
            /// </summary>
            public void Dispose()
            {
                lock (thisForLock)
                {
                    if (disposed)
                        return;
                    Dispose(true);
                    GC.SuppressFinalize(this);
                    disposed = true;
                }
            }
            /// <summary>
            /// クラスに <see cref="IDisposable" /> 型の有効な <c>readonly</c> fileds (all lower case and unnderscore
            /// separated) またはメソッドの使用を終了します。
            /// </summary>
            /// <param name="disposing">
            /// クラスがレガシー <c>Dispose</c> の場合は <c>true</c> で呼び出されます。
            /// </param>
            protected virtual void Dispose(bool disposing)
            {
                try
                {
                    // Each step has its own try, so one failure does not stop the rest from being
                    // restored.
                    if (mStderrOriginalNewLine != null)
                    {
                        // NewLine is restored before the writer is swapped back, so it is set on
                        // the writer that was changed.
                        Console.Error.NewLine = mStderrOriginalNewLine;
                    }
                }
                catch
                {
                    // Skip
                }
                try
                {
                    if (mStderrOriginalTextWriter != null)
                    {
                        // The original writer is restored before the replacement is disposed, so
                        // no write goes to a closed writer.
                        Console.SetError(mStderrOriginalTextWriter);
                    }
                }
                catch
                {
                    // Skip
                }
                try
                {
                    // Disposing the StreamWriter flushes it and closes the standard error stream
                    // that it wraps.
                    mStderrStreamWriter?.Dispose();
                }
                catch
                {
                    // Skip
                }
                try
                {
                    if (mStdoutOriginalNewLine != null)
                    {
                        Console.Out.NewLine = mStdoutOriginalNewLine;
                    }
                }
                catch
                {
                    // Skip
                }
                try
                {
                    if (mStdoutOriginalTextWriter != null)
                    {
                        Console.SetOut(mStdoutOriginalTextWriter);
                    }
                }
                catch
                {
                    // Skip
                }
                try
                {
                    mStdoutStreamWriter?.Dispose();
                }
                catch
                {
                    // Skip
                }
                try
                {
                    if (mStdinOriginalTextReader != null)
                    {
                        // The original reader is restored first, then the reader and the memory
                        // buffer are disposed.
                        Console.SetIn(mStdinOriginalTextReader);
                    }
                }
                catch
                {
                    // Skip
                }
                try
                {
                    mStdinStreamReader?.Dispose();
                }
                catch
                {
                    // Skip
                }
                try
                {
                    mStdinMemoryStream?.Dispose();
                }
                catch
                {
                    // Skip
                }
                if (disposing)
                {
                    // any readonly field own dispose()
                }
            }
            /// <summary>
            /// <c>~UserClassName</c>
            /// を定義する必要はありません。万が一実装される場合は疑似型コメントで確認してください。
            /// </summary>
            #pragma warning disable CS1591
            ~ManageStandardInputOutputEncoding()
            {
                Dispose(false);
            }
            #pragma warning restore CS1591
            #endregion
        }
    }
}
