namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows.Input;

    using Telerik.Windows.Controls.ScheduleView;

    /// <summary>
    /// Represents a view-model for a dialog hosted in a RadWindow for the purpose of RadScheduleView.
    /// </summary>
    public abstract class SchedulerDialogViewModel : ViewModelBase
    {
        private object additonalData;
        private Func<SchedulerDialogViewModel, bool?, bool> confirmDialogClose;

        /// <summary>
        /// Command bindings are registered once per type against SchedulerDialog, so every dialog
        /// instance routes Confirm, Cancel and Close to whatever view-model sits in its
        /// DataContext.
        /// </summary>
        static SchedulerDialogViewModel()
        {
            RegisterCommand(WindowCommands.Confirm, OnConfirmCommand, OnQueryConfirmCommand);
            RegisterCommand(WindowCommands.Cancel, OnCancelCommand, OnQueryCancelCommand);
            RegisterCommand(WindowCommands.Close, OnCloseCommand, OnQueryCloseCommand);
        }

        /// <summary>
        /// Initializes a new instance of the SchedulerDialogViewModel class.
        /// </summary>
        /// <param name="dialogHost">Hosting window.</param>
        /// <param name="confirmDialogClose">The delegate to be called where dialog is closed.</param>
        public SchedulerDialogViewModel(IScheduleViewDialogHost dialogHost, Func<SchedulerDialogViewModel, bool?, bool> confirmDialogClose)
        {
            this.DialogHost = dialogHost;
            this.confirmDialogClose = confirmDialogClose;

            // Only extended hosts raise PreviewClosed; plain hosts give no chance to veto a close
            // and only report Closed afterwards.
            IScheduleViewDialogHostExtended dialogHostExtended = dialogHost as IScheduleViewDialogHostExtended;
            if (dialogHostExtended != null)
            {
                dialogHostExtended.PreviewClosed += this.OnDialogHostClosing;
            }

            // A close that does not pass through Confirm or Cancel, such as the window's own close
            // button, still reaches OnDialogHostClosed and is reported as a cancellation.
            this.DialogHost.Closed += this.OnDialogHostClosed;
        }

        /// <summary>
        /// Occurs when the dialog is confirmed.
        /// </summary>
        public event EventHandler Confirmed;

        /// <summary>
        /// Occurs when the dialog is cancelled.
        /// </summary>
        public event EventHandler Cancelled;

        /// <summary>
        /// Gets or sets the additional data.
        /// </summary>
        /// <value>
        /// The additional data.
        /// </value>
        public object AdditionalData
        {
            get
            {
                return this.additonalData;
            }

            set
            {
                this.additonalData = value;
                this.OnPropertyChanged("AdditionalData");
            }
        }

        internal Action<SchedulerDialogViewModel> ConfirmedCallback { get; set; }

        /// <summary>
        /// Gets the dialog host.
        /// </summary>
        protected internal IScheduleViewDialogHost DialogHost { get; private set; }

        /// <summary>
        /// Closes the dialog with positive result if validation passes.
        /// </summary>
        public void Confirm()
        {
            // Confirm only raises OnConfirmed when CanConfirm passes, whereas the Confirm command
            // calls OnConfirmed directly and relies on the CanExecute query to have blocked it.
            if (this.CanConfirm())
            {
                this.OnConfirmed(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Closes the dialog with negative result.
        /// </summary>
        public void Cancel()
        {
            this.OnCancelledInternal();
        }

        /// <summary>
        /// Executes an action with the view-model of the SchedulerDialog that is the sender.
        /// </summary>
        /// <typeparam name="T">The type of the view-model.</typeparam>
        /// <param name="sender">The sender of the command.</param>
        /// <param name="action">The action to execute with the view-model.</param>
        protected static void DoWithViewModel<T>(object sender, Action<T> action) where T : SchedulerDialogViewModel
        {
            SchedulerDialog dialog = sender as SchedulerDialog;
            if (dialog != null)
            {
                T vm = dialog.DataContext as T;
                if (vm != null)
                {
                    action.Invoke(vm);
                }
            }
        }

        /// <summary>
        /// Registers a command for the SchedulerDialog so that it can be handled within this view-model.
        /// </summary>
        /// <param name="command">The command to register.</param>
        /// <param name="executed">Delegate to be executed when the command is invoked.</param>
        /// <param name="canExecute">Delegate to be executed when interrogating command's <see cref="ICommand.CanExecute"/>.</param>
        protected static void RegisterCommand(ICommand command, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute)
        {
            CommandManager.RegisterClassCommandBinding(typeof(SchedulerDialog), new CommandBinding(command, executed, canExecute));
        }

        /// <summary>
        /// Raises the <see cref="Confirmed"/> event.
        /// </summary>
        /// <param name="eventArgs">Event data.</param>
        protected virtual void OnConfirmed(EventArgs eventArgs)
        {
            // The delegate receives true for confirm, false for cancel and null for a
            // window-initiated close; returning false keeps the dialog open and raises nothing.
            if (this.confirmDialogClose.Invoke(this, true))
            {
                // Handlers are removed before Close so the Closed event raised by closing the host
                // does not also report a cancellation after a confirm.
                this.UnhookEvents();
                this.DialogHost.Close();

                if (this.Confirmed != null)
                {
                    this.Confirmed(this, eventArgs);
                }

                if (this.ConfirmedCallback != null)
                {
                    this.ConfirmedCallback.Invoke(this);
                    // The callback is cleared after use so a second confirm on the same instance
                    // does not run it again.
                    this.ConfirmedCallback = null;
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="Cancelled"/> event.
        /// </summary>
        /// <param name="eventArgs">Event data.</param>
        protected virtual void OnCancelled(EventArgs eventArgs)
        {
            if (this.Cancelled != null)
            {
                this.Cancelled(this, eventArgs);
            }
        }

        /// <summary>
        /// When overridden by deriving classes it returns whether dialog is confirmable.
        /// </summary>
        /// <returns> <c>True</c> when the dialog can be confirmed; otherwise, <c>false</c>.</returns>
        protected virtual bool CanConfirm()
        {
            return true;
        }

        /// <summary>
        /// Unlike the public Confirm method, this path does not recheck CanConfirm itself and
        /// depends on OnQueryConfirmCommand having been evaluated.
        /// </summary>
        private static void OnConfirmCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DoWithViewModel<SchedulerDialogViewModel>(sender, vm => vm.OnConfirmed(EventArgs.Empty));
        }

        private static void OnQueryConfirmCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            SchedulerDialog dialog = sender as SchedulerDialog;
            if (dialog != null)
            {
                SchedulerDialogViewModel vm = dialog.DataContext as SchedulerDialogViewModel;
                // With no view-model of this type in the DataContext, confirm is disabled rather
                // than left at its default.
                e.CanExecute = vm != null && vm.CanConfirm();
            }
        }

        private static void OnCancelCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DoWithViewModel<SchedulerDialogViewModel>(sender, vm => vm.OnCancelledInternal());
        }

        private static void OnQueryCancelCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private static void OnCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The Close command is treated exactly like Cancel, including the veto through the
            // close delegate.
            DoWithViewModel<SchedulerDialogViewModel>(sender, vm => vm.OnCancelledInternal());
        }

        private static void OnQueryCloseCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void OnCancelledInternal()
        {
            if (this.confirmDialogClose.Invoke(this, false))
            {
                // Unhooking first matters here too: without it, Close would fire
                // OnDialogHostClosed and Cancelled would be raised twice.
                this.UnhookEvents();
                this.DialogHost.Close();
                this.OnCancelled(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reached only when the host closes without going through OnConfirmed or
        /// OnCancelledInternal, since those unhook this handler first.
        /// </summary>
        private void OnDialogHostClosed(object sender, WindowClosedEventArgs e)
        {
            this.UnhookEvents();
            this.OnCancelled(EventArgs.Empty);
        }

        private void OnDialogHostClosing(object sender, WindowPreviewClosedEventArgs e)
        {
            // This is the only place that checks the delegate for null; OnConfirmed and
            // OnCancelledInternal invoke it unconditionally.
            if (this.confirmDialogClose != null)
            {
                // Passing null tells the delegate the close came from the window rather than from
                // a confirm or cancel; a false result cancels the close.
                if (!this.confirmDialogClose.Invoke(this, null))
                {
                    e.Cancel = true;
                }
            }
        }

        private void UnhookEvents()
        {
            // Mirrors the constructor so each subscription made there is removed; calling it twice
            // is harmless because removing an absent handler does nothing.
            IScheduleViewDialogHostExtended dialogHostExtended = this.DialogHost as IScheduleViewDialogHostExtended;
            if (dialogHostExtended != null)
            {
                dialogHostExtended.PreviewClosed -= this.OnDialogHostClosing;
            }

            this.DialogHost.Closed -= this.OnDialogHostClosed;
        }
    }
}
