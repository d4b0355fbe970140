/*
 * Runs submitted delegates one at a time, each on a fresh background thread set to a chosen
 * apartment state such as STA. Invoke and InvokeAsync put a MethodEntry on a shared blocking queue
 * and then block on that entry's own result queue. A long-lived resident thread takes the entries
 * in order, applies each entry's Behavior to the method still running, starts the new method and
 * records it in mTask. An exception thrown by a method travels back in a MethodResult and is
 * rethrown to the caller. Disposing cancels the resident loop, which then runs the optional
 * finalizer.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Library.Tasks
{
    /// <summary>
    /// 独自のアパートメント状態（STAなど）で処理を実行できる常駐スレッド
    /// 処理は同期処理が基本
    /// なお、常駐スレッドではあるものの、中断や待機のような命令をメソッドで実行した場合は、
    /// 中断、待機した状態のまま他のメソッドを受け付けることはないし、
    /// 待機している間に詳細なキャンセルを入れて待機を抜けるようなことはできない
    /// </summary>
    public class RunTaskOneByOneResidentThread : IDisposable
    {
        /// <summary>
        /// Chooses what the resident thread does with the method still running before it starts the
        /// new one; WaitRunningTask has no case of its own and relies on the wait that every
        /// started entry goes through.
        /// </summary>
        public enum Behavior
        {
            CancelRunningTask,  // 実行中のメソッドのキャンセルを試みる
            WaitRunningTask,  // 実行中のメソッドの終了を待つ
            DoNothingWhileTaskIsRunning,  // 実行中のメソッドに何もしない
        }
        /// <summary>
        /// One queued request; its ResultQueues carries at most one MethodResult back to the
        /// waiting Invoke call, and disposing the entry disposes that queue.
        /// </summary>
        private class MethodEntry : IDisposable
        {
            public Action<Cancel> Method { get; set; } = null; // 実行対象のメソッド
            public Behavior Behavior { get; set; } = Behavior.CancelRunningTask;
            public BlockingCollection<MethodResult> ResultQueues { get; } = null;  // 実行結果を入れるキュー
            private bool disposed = false;
            private readonly object thisForLock = new object();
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
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    ResultQueues?.Dispose();
                }
            }
            ~MethodEntry()
            {
                Dispose(false);
            }
            public MethodEntry(Action<Cancel> method = null, Behavior behavior = Behavior.CancelRunningTask)
            {
                Method = method;
                Behavior = behavior;
                ResultQueues = new BlockingCollection<MethodResult>();
            }
        }
        private class MethodResult
        {
            /// <summary>
            /// Null when the method finished without throwing or was skipped under
            /// DoNothingWhileTaskIsRunning.
            /// </summary>
            public Exception Ex { get; set; }
        }
        /// <summary>
        /// Cancelled only by Dispose; it stops the resident loop and also ends the blocking waits
        /// in Invoke and InvokeAsync.
        /// </summary>
        private CancellationTokenSource mResidentThreadCancelTokenSource = null;
        private CancellationToken mResidentThreadCancelToken = default(CancellationToken);
        private ApartmentState mApartmentState = ApartmentState.STA;
        private Thread mResidentThread = null;
        private Action mFinalizer = null;
        /// <summary>
        /// Requests handed from callers to the resident thread, taken in the order they were added;
        /// the resident thread disposes it when its loop ends.
        /// </summary>
        private BlockingCollection<MethodEntry> mMethodEntryQueues = new BlockingCollection<MethodEntry>();
        /// <summary>
        /// Starts as an already completed task, so the first wait returns at once and TaskIsRunning
        /// reads false before any method has run.
        /// </summary>
        private Task mTask = Task.Delay(0);

        private bool disposed = false;
        private readonly object thisForLock = new object();

        /// <summary>
        /// The lock and the flag make repeated or concurrent Dispose calls run the cleanup only
        /// once.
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
        protected virtual void Dispose(bool disposing)
        {
            // Cancel wakes the resident thread if it is blocked taking a request, and Join then
            // waits for its loop and the finalizer to finish; if the resident thread is waiting on
            // a running method, Join also waits for that method to end.
            if (mResidentThread != null)
            {
                mResidentThreadCancelTokenSource.Cancel();
                mResidentThread.Join();
                mResidentThread = null;
                mFinalizer = null;
            }

            // オブジェクトを解体する際にDispose(false)が実行されるので、この時点では、マネージリソースの解放はできない
            // （マネージリソースの解放を失敗しても良い場合は、解放を行えばよい）
            if (disposing)
            {
                // 呼び出しが明示的であれば、マネージリソースの解放を行う
            }
        }
        ~RunTaskOneByOneResidentThread()
        {
            Dispose(false);
        }



        public RunTaskOneByOneResidentThread(ApartmentState apartmentState = ApartmentState.STA, Action finalizer = null)
        {
            mResidentThreadCancelTokenSource = new CancellationTokenSource();
            mResidentThreadCancelToken = mResidentThreadCancelTokenSource.Token;
            mApartmentState = apartmentState;
            mFinalizer = finalizer;
            mResidentThread = new Thread(new ThreadStart(() =>
            {
                try
                {
                    // The request queue is disposed when the loop exits, whether through
                    // cancellation or an unexpected exception.
                    using (mMethodEntryQueues)
                    {
                        // A CancelRunningTask request sets Request on this object, which the
                        // running method received; a fresh one is made for each new method so an
                        // old request does not carry over.
                        Cancel cancel = new Cancel();
                        while (!mResidentThreadCancelToken.IsCancellationRequested)
                        {
                            try
                            {
                                // Blocks with no timeout until a request arrives; cancelling the
                                // resident token throws OperationCanceledException, which the
                                // catch below swallows so that the loop condition ends the thread.
                                if (mMethodEntryQueues.TryTake(out MethodEntry methodEntry, -1, mResidentThreadCancelToken))
                                {
                                    switch (methodEntry.Behavior)
                                    {
                                        case Behavior.DoNothingWhileTaskIsRunning:
                                            // Status is Running only while the method is actually
                                            // executing, so a method whose thread has not started
                                            // yet does not count; when it does count, the caller
                                            // gets an empty result and the new method is dropped.
                                            if (mTask.Status == TaskStatus.Running)
                                            {
                                                MethodResult methodResult = new MethodResult();
                                                methodEntry.ResultQueues.Add(methodResult);
                                                continue;
                                            }
                                            break;
                                        case Behavior.CancelRunningTask:
                                            cancel.Request = true;
                                            break;
                                    }
                                    // Every request that is not skipped waits here for the
                                    // previous method, so methods never overlap; methodTask
                                    // catches the method's exceptions itself, so a failing method
                                    // does not break this wait.
                                    mTask.Wait();
                                    cancel = new Cancel();
                                    // The method runs on its own thread in the configured apartment
                                    // state, so the resident thread stays free to take requests.
                                    Task methodTask = new Task(() =>
                                    {
                                        MethodResult methodResult = new MethodResult();
                                        try
                                        {
                                            // Exceptions are stored in the result rather than left
                                            // on the task, so they reach the caller through the
                                            // rethrow in Invoke.
                                            methodEntry.Method(cancel);
                                        }
                                        catch (Exception ex)
                                        {
                                            methodResult.Ex = ex;
                                        }
                                        try
                                        {
                                            // The caller disposes the entry, and with it this
                                            // queue, once its wait is cancelled, so a late Add may
                                            // throw and is ignored.
                                            methodEntry.ResultQueues.Add(methodResult);
                                        }
                                        catch
                                        {

                                        }
                                    });
                                    // RunSynchronously runs the task body on methodThread itself,
                                    // which is what gives the method the configured apartment
                                    // state instead of a thread-pool thread.
                                    Thread methodThread = new Thread(() => methodTask.RunSynchronously());
                                    methodThread.SetApartmentState(mApartmentState);
                                    methodThread.IsBackground = true;
                                    methodThread.Start();
                                    mTask = methodTask;
                                }
                            }
                            catch (Exception ex)
                                when (!(ex is ThreadAbortException)
                                   && !(ex is PlatformNotSupportedException))
                            {
                                // Invoke は デリゲートにを実行し、例外をスローするメソッドであるので、
                                // 常時バックグラウンドで動作させているこのスレッドが、
                                // 意図しないタイミングで例外を発生させて落ちないように
                                // ここで例外を捕捉しておく
                            }
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    try
                    {
                        // Runs on the resident thread after the loop ends; any exception it throws
                        // is discarded.
                        mFinalizer?.Invoke();
                    }
                    catch
                    {
                    }
                }
            }));
            // The apartment state has to be set before Start; the resident thread only dispatches,
            // while each method's own thread gets the same state.
            mResidentThread.SetApartmentState(apartmentState);
            mResidentThread.IsBackground = true;
            mResidentThread.Start();
        }
        public ApartmentState ApartmentState
        {
            get { return mApartmentState; }
        }
        public Action Finalizer
        {
            set { mFinalizer = value; }
        }
        public bool TaskIsRunning
        {
            // True only while a method body is executing; false between requests and during the
            // short gap before a new method's thread begins.
            get { return mTask.Status == TaskStatus.Running; }
        }

        /// <summary>
        /// Blocks the caller until the method has finished or been skipped, or the resident thread
        /// is cancelled, in which case it returns normally without a result; an exception from the
        /// method is rethrown here.
        /// </summary>
        public void Invoke(Action<Cancel> method, Behavior behavior = Behavior.CancelRunningTask)
        {
            if (mResidentThread == null)
            {
                throw new Exception("メソッドを実行する常駐スレッドが存在しません。");
            }
            if (method == null)
            {
                throw new Exception("実行するメソッドを指定してください。");
            }
            using (MethodEntry methodEntry = new MethodEntry(method, behavior))
            {
                mMethodEntryQueues.Add(methodEntry);
                try
                {
                    if (methodEntry.ResultQueues.TryTake(out MethodResult methodResult, -1, mResidentThreadCancelToken))
                    {
                        if (methodResult.Ex != null)
                            throw methodResult.Ex;
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
        /// <summary>
        /// Same protocol as Invoke, but the wait runs on a thread-pool task, so the method's
        /// exception faults the returned Task instead of being thrown at the call.
        /// </summary>
        public Task InvokeAsync(Action<Cancel> method, Behavior behavior = Behavior.CancelRunningTask)
        {
            if (mResidentThread == null)
            {
                throw new Exception("メソッドを実行する常駐スレッドが存在しません。");
            }
            if (method == null)
            {
                throw new Exception("実行するメソッドを指定してください。");
            }
            return Task.Run(() =>
            {
                using (MethodEntry methodEntry = new MethodEntry(method, behavior))
                {
                    mMethodEntryQueues.Add(methodEntry);
                    try
                    {
                        if (methodEntry.ResultQueues.TryTake(out MethodResult methodResult, -1, mResidentThreadCancelToken))
                        {
                            if (methodResult.Ex != null)
                                throw methodResult.Ex;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
            });
        }

        /// <summary>
        /// 現在実行しているメソッドのキャンセルを行う
        /// </summary>
        public void Cancel()
        {
            // Queues a no-op with CancelRunningTask: the running method sees Request set, this
            // call waits until that method ends, and then the no-op runs and completes.
            Invoke(cancel => { }, Behavior.CancelRunningTask);
        }
        /// <summary>
        /// 現在実行しているメソッドのキャンセルを行う（非同期メソッド）
        /// </summary>
        public Task CancelAsync()
        {
            return InvokeAsync(cancel => { }, Behavior.CancelRunningTask);
        }
    }
}
