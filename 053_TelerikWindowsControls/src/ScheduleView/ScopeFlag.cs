using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Provides a flag to determine if an operation is in scope or not.
    /// </summary>
    public abstract class ScopeFlag : IScopeFlag
    {
		/// <summary>
		/// Subclasses define how opening and closing change the active state. End checks IsActive
		/// both before and after CloseScope.
		/// </summary>
		public abstract bool IsActive { get; }

		public abstract void OpenScope();
        public abstract void Cancel();

        protected abstract void CloseScope();

        public event EventHandler ScopeClosed;

        public bool ThrowOnError { get; set; }

        public Action CloseScopeCallback { get; set; }

        /// <summary>
        /// Opens the scope and returns a disposable object.
        /// The scope is closed automatically when the object is disposed.
        /// </summary>
        public IDisposable BeginScope()
        {
            // Opens the scope right away; disposing the result calls End once.
            return new Scope(this);
        }

        /// <summary>
        /// Closes the scope.
        /// </summary>
        public void End()
        {
            // Closing an inactive scope is a no-op unless ThrowOnError is set.
            if (!this.IsActive)
            {
                if (this.ThrowOnError)
                {
                    throw new InvalidOperationException("Scope already closed!");
                }

                return;
            }

            this.CloseScope();

            // With nested flags an inner close can leave the flag active; the event fires only
            // when the last scope closes.
            if (!this.IsActive)
            {
                this.OnScopeClosed(EventArgs.Empty);
            }
        }

        protected virtual void OnScopeClosed(EventArgs eventArgs)
        {
            if (this.ScopeClosed != null)
            {
                // Passes EventArgs.Empty rather than the eventArgs argument it was given.
                this.ScopeClosed(this, EventArgs.Empty);
            }

            if (this.CloseScopeCallback != null)
            {
                this.CloseScopeCallback();
            }
        }

        class Scope : IDisposable
        {
            private ScopeFlag flag;

            public Scope(ScopeFlag flag)
            {
                this.flag = flag;

                this.flag.OpenScope();
            }

            public void Dispose()
            {
                this.flag.End();
                // After disposal the reference is cleared, so a second Dispose throws
                // NullReferenceException.
                this.flag = null;
            }
        }
    }
}
