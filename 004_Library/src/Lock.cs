using System;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Library
{
    public static partial class Standard
    {
        /// <summary>
        /// ファイルロック クラス
        /// </summary>
        public class Lock : IDisposable
        {
            /// <summary>
            /// コンストラクタに指定されたファイル名
            /// </summary>
            private string mFileName;
            /// <summary>
            /// コンストラクタで生成した対象のファイルロックに使用した <see cref="FileStream"/> オブジェクト
            /// </summary>
            private FileStream mStream;
            /// <summary>
            /// プロセス終了時に異常終了により対象が削除されない可能性の残る対象のファイル名を指定します。
            /// </summary>
            /// <remarks>
            /// 本クラスを継承して <see cref="Dispose(bool)" /> メソッドをオーバーライドする場合に
            /// <see cref="Dispose()" /> メソッドがスーパークラスでコールされることを考慮してください。
            /// </remarks>
            /// <param name="fileName">
            /// ファイル名
            /// </param>
            public Lock(string fileName = ".lock")
            {
                mFileName = fileName;
                var directoryName = Path.GetDirectoryName(mFileName);
                // GetDirectoryName returns an empty string for a bare name such as ".lock", so no
                // directory is created then. It returns null for a root path, and Length would
                // then throw.
                if ((0 < directoryName.Length) && !Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }
                // A timeout of -1 makes Retry try until it opens the file, so the constructor
                // blocks while another holder keeps the file open.
                Standard.Retry(
                    () =>
                    {
                        try
                        {
                            // FileShare.None makes the open fail while any other handle is open,
                            // and that failure is what gives the exclusion.
                            mStream = new FileStream(mFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                        }
                        catch (IOException e) when (!(e is DirectoryNotFoundException || e is PathTooLongException))
                        {
                            return false;
                        }
                        return true;
                    },
                    -1,
                    0
                );
            }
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
            /// ロックファイルを解放して削除します。
            /// </summary>
            public void Dispose()
            {
                lock (thisForLock)
                {
                    // Later calls return early, so the file is deleted only once.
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
                    // The stream is closed before deleting; deleting while this handle is still
                    // open would fail because of FileShare.None.
                    mStream?.Dispose();
                    // A delete that fails, for example because another process has the file open,
                    // is ignored.
                    File.Delete(mFileName);
                }
                catch
                {
                    // 共有ロック状態のプロセスが残っていた場合は削除に失敗する。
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
            ~Lock()
            {
                // The finalizer also closes and deletes the file, so an undisposed lock is freed
                // when it is collected.
                Dispose(false);
            }
            #pragma warning restore CS1591
            #endregion
        }
    }
}
