using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Library.IS
{
    public class SafePinnedObject : IDisposable
    {
        private bool disposed = false;
        private GCHandle mTargetHandle;
        private readonly object thisForLock = new object();

        public SafePinnedObject(object target)
        {
            // Pinning stops the garbage collector from moving target, so the address read next
            // stays valid until the handle is freed.
            mTargetHandle = GCHandle.Alloc(target, GCHandleType.Pinned);
            AddrOfPinnedObject = mTargetHandle.AddrOfPinnedObject();
        }

        public IntPtr AddrOfPinnedObject { get; private set; }

        public void Dispose()
        {
            lock (thisForLock)
            {
                // A repeated call returns here, so this path frees the handle at most once.
                if (disposed)
                    return;
                Dispose(true);
                // The handle is already freed, so the finalizer has nothing left to release.
                GC.SuppressFinalize(this);
                disposed = true;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // The address is reset to zero only if freeing succeeds; any exception is
                // swallowed.
                mTargetHandle.Free();
                AddrOfPinnedObject = IntPtr.Zero;
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Runs only if Dispose was never called, and frees the pin without taking the lock.
        /// </summary>
        ~SafePinnedObject()
        {
            Dispose(false);
        }
    }
}
