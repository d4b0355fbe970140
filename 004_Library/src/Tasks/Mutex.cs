using System;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Library.Tasks
{
    /// <summary>
    /// Mutex (Mutual Exclusion / 相互排他) ラッパー クラス
    /// </summary>
    public class Mutex : IDisposable {
        /// <summary>
        /// Mutex
        /// </summary>
        private System.Threading.Mutex mMutex;
        /// <summary>
        /// ミューテックスオブジェクトの を新規作成または既存の名前付きミューテックス
        /// </summary>
        public Mutex()
        {
            mMutex = new System.Threading.Mutex();
        }
        /// <inheritdoc cref="Mutex()" />
        /// <param name="name">
        /// 人間にも判り易い名前文字列 (Null、Empty 文字列不許可）
        /// </param>
        public Mutex(string name)
        {
            mMutex = new System.Threading.Mutex(false, name);
        }
        /// <summary>
        /// 現在のスレッドがミューテックスに属していない場合、
        /// ミューテックスにシグナルが設定されるまでブロックして排他シグナルを待ちます。
        /// </summary>
        /// <returns>
        /// ミューテックスを取得した場合、または放棄されたミューテックス
        /// (<c>AbandonedMutexException</c>) を取得した場合は <c>true</c> 。
        /// </returns>
        public bool WaitOne()
        {
            var result = false;
            try {
                // Without a timeout, WaitOne blocks until the mutex is acquired, so false is not
                // returned here.
                result = mMutex.WaitOne();
            }
            catch (System.Threading.AbandonedMutexException) {
                // An abandoned mutex is still acquired by this thread, so it is reported as
                // success.
                result = true;
            }
            return result;
        }
        /// <inheritdoc cref="WaitOne()" />
        /// <param name="waitMilliSeconds">
        /// ミューテックスに対し、シグナルが設定されるまで待機する時間 (ミリ秒) ゼロ指定の場合は待機しない
        /// </param>
        /// <returns>
        /// <paramref name="waitMilliSeconds"/> 時間内にミューテックスにシグナルの設定がなかった場合は
        /// <c>false</c> 、ミューテックスを取得した場合、または放棄されたミューテックス
        /// (<c>AbandonedMutexException</c>) を取得した場合は <c>true</c> 。
        /// </returns>
        public bool WaitOne(int waitMilliSeconds)
        {
            var result = false;
            try {
                // A value of 0 tests and returns at once. -1 (Timeout.Infinite) waits without
                // limit.
                result = mMutex.WaitOne(waitMilliSeconds);
            }
            catch (System.Threading.AbandonedMutexException) {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// ミューテックスに属するまで待ち続けます。
        /// </summary>
        /// <returns>
        /// <see cref="WaitOne()" />
        /// </returns>
        public bool WaitOneBlocking() => WaitOne();
        /// <summary>
        /// ミューテックスに属するシグナルがない場合は失敗判定扱いです。
        /// </summary>
        /// <returns>
        /// <see cref="WaitOne(int)" />
        /// </returns>
        public bool WaitOneNonBlocking() => WaitOne(0);
        /// <summary>
        /// 呼び出しスレッドによって 1 回以上所有されている、ネームドミューテックスたは
        /// グローバルミューテックスを解放します。
        /// </summary>
        public void ReleaseMutex()
        {
            // ReleaseMutex throws ApplicationException if the calling thread does not own the
            // mutex.
            mMutex?.ReleaseMutex();
        }
        /// <summary>
        /// ネームドミューテックスオブジェクトを開放します。
        /// </summary>
        public void Close()
        {
            mMutex?.Close();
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
        /// ミューテックス/メモリ・オブジェクト解放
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
        /// メンバー変数のミューテックスと、消滅したスレッドを明示的に解放する場合は <c>true</c> 、さもなくば <c>false</c>
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // A release from a thread that does not own the mutex is ignored, so disposing
                    // without holding it still goes on to Dispose.
                    mMutex?.ReleaseMutex();
                }
                catch
                {
                    // Skip
                }
                try
                {
                    mMutex?.Dispose();
                }
                catch
                {
                    // Skip
                }
            }
        }
        /// <summary>
        /// カスタム <c>~UserClassName</c> を定義する必要はありません。万が一実装される場合は疑似型コメントで確認してください。
        /// </summary>
        #pragma warning disable CS1591
        ~Mutex()
        {
            // The finalizer does nothing, because the release must run on the owning thread.
            Dispose(false);
        }
        #pragma warning restore CS1591
        #endregion
    }
}
