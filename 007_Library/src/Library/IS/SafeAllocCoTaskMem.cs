/*
 * Owns a block of COM task memory allocated when constructed and frees it through Dispose or,
 * failing that, the finalizer. Dispose takes a lock, returns early once disposed, frees the block
 * and suppresses finalization. Freeing sets Addr to zero, so a later call skips the free.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace Library.IS
{
    public class SafeAllocCoTaskMem : IDisposable
    {
        private readonly object thisForLock = new object();

        public SafeAllocCoTaskMem(int size)
        {
            Addr = Marshal.AllocCoTaskMem(size);
        }

        public IntPtr Addr { get; private set; }

        private bool disposed;
        public void Dispose()
        {
            lock (thisForLock)
            {
                if (disposed) return;

                Dispose(true);
                GC.SuppressFinalize(this);
                disposed = true;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (Addr != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(Addr);
                    Addr = IntPtr.Zero;
                }
            }
            catch { }
        }

        ~SafeAllocCoTaskMem()
        {
            // Runs only if Dispose never completed, because Dispose suppresses finalization. This
            // path does not take the lock.
            Dispose(false);
        }
    }
}
