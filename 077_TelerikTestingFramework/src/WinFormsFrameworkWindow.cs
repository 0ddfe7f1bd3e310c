using System;
using System.Windows.Forms;

namespace Telerik.TestingFramework
{
    /// <summary>
    /// Wraps a WinForms Form using its native CursorChanged and FormClosed events.
    /// </summary>
    internal class WinFormsFrameworkWindow : AbstractFrameworkWindow
    {
        private Form _form;

        public WinFormsFrameworkWindow(Form form)
            : base()
        {
            _form = form;

            _form.CursorChanged += _form_CursorChanged;
            _form.FormClosed += _form_FormClosed;
        }

        protected void _form_CursorChanged(object sender, EventArgs e)
        {
            OnCursorChanged(this, System.EventArgs.Empty);
        }

        protected void _form_FormClosed(object sender, FormClosedEventArgs e)
        {
            OnClosed(this, System.EventArgs.Empty);
        }

        #region IDisposable Members

        public override void Dispose()
        {
            _form.CursorChanged -= _form_CursorChanged;
            _form.FormClosed -= _form_FormClosed;
            _form = null;
        }

        #endregion

        #region IWin32Window Members

        //
        // Source:
        //      If the framework window is a valid UI window or Form, returns the WPF Window or WinForms Form object
        //      otherwise returns null.
        //
        //      For WPF windows, this can be used (inidrectly and via various Extension methods) to produce a visual
        //      tree dump from the window's Visual descendants.
        //
        public override object Source
        {
            get { return _form; }
        }

        //
        // IWin32Window interface
        //
        public override IntPtr Handle
        {
            get { return _form.Handle; }
        }
        #endregion

        #region Cursor Handling

        public override object Cursor
        {
            get
            {
                var cursor = _form.Cursor;
                // WinForms has two cursor objects for the arrow. Arrow is folded into Default so
                // that comparisons with ArrowCursor (which is Default) match.
                if (cursor == Cursors.Arrow)
                {
                    // Normalize the Cursors.Default and Cursors.Arrow at the source (where they're used).
                    return Cursors.Default;
                }
                return cursor;
            }
            set
            {
                // The form's Cursor setter puts Cursors.Default back for null.
                _form.Cursor = (Cursor)value;
            }
        }

        public override object WaitCursor { get { return Cursors.WaitCursor; } }

        public override object AppStartingCursor { get { return Cursors.AppStarting; } }

        public override object ArrowCursor { get { return Cursors.Default; } }

        public override bool InvokeRequired { get { return _form.InvokeRequired; } }

        public override object BeginInvoke(Action action)
        {
            return _form.BeginInvoke(action);
        }

        public override bool? EndInvoke(object objHandle, TimeSpan waitSpan, ref object objResult)
        {
            IAsyncResult iasyncResult = objHandle as IAsyncResult;

            // WaitOne is skipped when the call completed synchronously. Otherwise a false result
            // means the wait timed out, and EndInvoke is not called, so it cannot block.
            if (iasyncResult.CompletedSynchronously || iasyncResult.AsyncWaitHandle.WaitOne(waitSpan))
            {
                objResult = _form.EndInvoke(iasyncResult);
                return true;
            }
            else
            {
                objResult = null;
                return false;
            }
        }

        #endregion
    }
}
