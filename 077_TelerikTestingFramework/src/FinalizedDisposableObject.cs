/*
 * Base class for objects that release resources through an explicit Dispose call or, if that never
 * happens, through the finalizer. Subclasses override Dispose(bool), which gets true only from the
 * finalizer, since the base version throws.
 */
namespace Telerik.TestingFramework
{
    using System;

    public abstract class FinalizedDisposableObject : IDisposable
    {
        volatile bool _bDisposed;

        ~FinalizedDisposableObject()
        {
            if (!_bDisposed)
            {
                Dispose(true);
            }
        }

        protected bool Disposed
        {
            get { return _bDisposed; }
        }

        protected void EnforceNotDisposed()
        {
            if (_bDisposed)
            {
                throw new ObjectDisposedException("FinalizedDisposableObject", "Object was already disposed when the action was attempted.");
            }
        }

        protected virtual void Dispose(bool bFinalizer)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            if (!_bDisposed)
            {
                Dispose(false);
                GC.SuppressFinalize(this);
                // The flag is set only after Dispose(false) returns, so if that call throws, the
                // object stays undisposed and its finalizer stays registered.
                _bDisposed = true;
            }
        }
    }
}
