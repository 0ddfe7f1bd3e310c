// DialogInvokerBase is declared in no file of the first commit: written from its callers (the designer's dialog invoker
// DefaultDialogInvoker derives from it; the scheduling server connection registers it as the IDialogInvoker of its log
// commands).
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Telerik.TestingFramework.Wpf
{
    /// <summary>
    /// Shows the view models' prompts and common dialogs as plain message boxes and dialogs, and the wait cursor while
    /// they work.
    /// </summary>
    public class DialogInvokerBase : IDialogInvoker
    {
        public virtual MessageBoxResult Prompt(ViewModelBase source, object objContext, string strPrompt, string strCaption, MessageBoxButton buttons, MessageBoxResult defaultResult, MessageBoxImage icon, MessageBoxOptions options)
        {
            return MessageBox.Show(strPrompt, strCaption ?? string.Empty, buttons, icon, defaultResult, options);
        }

        public virtual System.Windows.Forms.DialogResult ShowCommonDialog(ViewModelBase source, object objContext, System.Windows.Forms.CommonDialog dialog)
        {
            return dialog.ShowDialog();
        }

        public virtual bool? ShowCommonDialog(ViewModelBase source, object objContext, Microsoft.Win32.CommonDialog dialog)
        {
            return dialog.ShowDialog();
        }

        /// <summary>
        /// The wait cursor until the returned object is disposed.
        /// </summary>
        public virtual IDisposable NotifyWait(ViewModelBase source, object objContext)
        {
            return new WaitCursor();
        }

        /// <summary>
        /// The wait cursor until the dispatcher has done its queued work.
        /// </summary>
        public virtual void NotifyWaitUntilIdle(ViewModelBase source, object objContext)
        {
            var wait = new WaitCursor();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(wait.Dispose));
        }

        public virtual IDisposable NotifyAsyncWait(ViewModelBase source, object objContext)
        {
            return new WaitCursor();
        }

        private sealed class WaitCursor : IDisposable
        {
            private readonly Cursor previous;

            public WaitCursor()
            {
                previous = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
            }

            public void Dispose()
            {
                Mouse.OverrideCursor = previous;
            }
        }
    }
}
