using System;
using System.Windows.Interop;

namespace Telerik.TestingFramework
{
    /// <summary>
    /// Adapter that hides whether a window is a WPF Window or a WinForms Form, so cursor and
    /// dispatch logic can run against either one.
    /// </summary>
    internal abstract class AbstractFrameworkWindow : IDisposable, IWin32Window
    {
        //
        // Source:
        //      If the framework window is a valid UI window or Form, returns the WPF Window or WinForms Form object
        //      otherwise returns null.
        //
        //      For WPF windows, this can be used (indirectly and via various Extension methods) to produce a visual
        //      tree dump from the window's Visual descendants.
        //
        public abstract object Source { get; }

        //
        // IWin32Window interface
        public abstract IntPtr Handle { get; }

        //
        // Cursor handling support
        //
        public abstract object Cursor { get; set; }

        public abstract object WaitCursor { get; }

        public abstract object AppStartingCursor { get; }

        public abstract object ArrowCursor { get; }

        public abstract bool InvokeRequired { get; }

        public abstract object BeginInvoke(Action action);
        /// <summary>
        /// Returns true with objResult set when the call finished, false when it did not finish
        /// (aborted or timed out), and null where the toolkit reports neither.
        /// </summary>
        public abstract bool? EndInvoke(object objHandle, TimeSpan waitSpan, ref object objResult);

        public event EventHandler<AbstractFrameworkWindow, EventArgs> CursorChanged;
        protected void OnCursorChanged(AbstractFrameworkWindow window, System.EventArgs e)
        {
            // The delegate is copied to a local first, so that a handler removed on another thread
            // between the check and the call cannot cause a null invocation.
            var handler = CursorChanged;
            if (handler != null)
            {
                handler(window, e);
            }
        }

        public event EventHandler<AbstractFrameworkWindow, EventArgs> Closed;
        protected void OnClosed(AbstractFrameworkWindow window, System.EventArgs e)
        {
            var handler = Closed;
            if (handler != null)
            {
                handler(window, e);
            }
        }

        #region IDisposable Members
        public virtual void Dispose()
        {
		}
        #endregion
    }
}
