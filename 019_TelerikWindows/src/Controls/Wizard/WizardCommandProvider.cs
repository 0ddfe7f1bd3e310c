using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading.Tasks;

namespace Telerik.Windows.Controls.Wizard
{
    /// <summary>
    /// Holds the CommandBindings for the <see cref="RadWizard"/> instance
    /// </summary>
    public class WizardCommandProvider : DependencyObject, IKeyboardCommandExecutor
    {
        /// <summary>
        /// Identifies the Wizard dependency property.
        /// </summary>
        public static readonly DependencyProperty WizardProperty =
            DependencyProperty.Register("Wizard", typeof(RadWizard), typeof(WizardCommandProvider), new PropertyMetadata());

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardCommandProvider"/> class.
        /// </summary>
        public WizardCommandProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardCommandProvider"/> class for the specified <paramref name="wizard"/>.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        public WizardCommandProvider(RadWizard wizard)
        {
            this.Wizard = wizard;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the wizard.
        /// </summary>
        /// <value>The wizard.</value>
        public RadWizard Wizard
        {
            get { return (RadWizard)this.GetValue(WizardProperty); }
            set { this.SetValue(WizardProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the command bindings for the particular <see cref="RadWizard"/> instance.
        /// </summary>
        public void RegisterCommandBindings()
        {
            RadWizard.RegisterCommands();
        }

        #region Overridable Protected / Internal Methods

        /// <summary>
        /// Moves the current to previous.
        /// </summary>
        protected internal virtual void MoveCurrentToPrevious()
        {
            // Without a wizard this does nothing, which matches CanMoveCurrentToPreviousExecute
            // returning false.
            if (this.Wizard != null)
            {
                var eArgs = new NavigationButtonsEventArgs(this.Wizard.SelectedPageIndex);
                this.Wizard.OnPrevious(eArgs);
            }
        }

        /// <summary>
        /// Res the can execute.
        /// </summary>
        /// <returns></returns>
        protected internal virtual bool CanMoveCurrentToPreviousExecute()
        {
            return this.Wizard != null && this.Wizard.CanMoveCurrentToPrevious;
        }

        /// <summary>
        /// Moves the current to next.
        /// </summary>
        protected internal virtual void MoveCurrentToNext()
        {
            if (this.Wizard != null)
            {
                var eArgs = new NavigationButtonsEventArgs(this.Wizard.SelectedPageIndex);
                this.Wizard.OnNext(eArgs);
            }
        }

        /// <summary>
        /// Res the can execute.
        /// </summary>
        /// <returns></returns>
        protected internal virtual bool CanMoveCurrentToNextExecute()
        {
            return this.Wizard != null && this.Wizard.CanMoveCurrentToNext;
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        protected internal virtual void Cancel()
        {
            if (this.Wizard != null)
            {
                var eArgs = new NavigationButtonsEventArgs(this.Wizard.SelectedPageIndex);

                this.Wizard.OnCancel(eArgs);

                // The Cancel event is raised first, then Completing with Abort. A handler that
                // sets Cancel stops Completed from being raised, but the Cancel event has already
                // fired.
                var cEArgs = new WizardCompletingEventArgs(this.Wizard.SelectedPage, WizardCompletionAction.Abort);
                this.Wizard.OnCompleting(cEArgs);

                if (cEArgs.Cancel)
                {
                    return;
                }

                var cedEArgs = new WizardCompletedEventArgs(this.Wizard.SelectedPage, WizardCompletionAction.Abort);
                this.Wizard.OnCompleted(cedEArgs);
            }
        }

        /// <summary>
        /// Res the can execute.
        /// </summary>
        /// <returns></returns>
        protected internal virtual bool CanCancelExecute()
        {
            return this.Wizard != null && this.Wizard.CanCancel;
        }

        /// <summary>
        /// Finishes this instance.
        /// </summary>
        protected internal virtual void Finish()
        {
            if (this.Wizard != null)
            {
                var eArgs = new NavigationButtonsEventArgs(this.Wizard.SelectedPageIndex);
                this.Wizard.OnFinish(eArgs);

                // This follows the same order as Cancel, with the Finish action. The Finish event
                // is raised even when completion is later vetoed.
                var cEArgs = new WizardCompletingEventArgs(this.Wizard.SelectedPage, WizardCompletionAction.Finish);
                this.Wizard.OnCompleting(cEArgs);

                if (cEArgs.Cancel)
                {
                    return;
                }

                var cedEArgs = new WizardCompletedEventArgs(this.Wizard.SelectedPage, WizardCompletionAction.Finish);
                this.Wizard.OnCompleted(cedEArgs);
            }
        }

        /// <summary>
        /// Res the can execute.
        /// </summary>
        /// <returns></returns>
        protected internal virtual bool CanFinishExecute()
        {
            return this.Wizard != null && this.Wizard.CanFinish;
        }

        /// <summary>
        /// Helps this instance.
        /// </summary>
        protected internal virtual void Help()
        {
            if (this.Wizard != null)
            {
                var eArgs = new NavigationButtonsEventArgs(this.Wizard.SelectedPageIndex);
                Wizard.OnHelp(eArgs);
            }
        }

        /// <summary>
        /// Res the can execute.
        /// </summary>
        /// <returns></returns>
        protected internal virtual bool CanHelpExecute()
        {
            return this.Wizard != null && this.Wizard.CanHelp;
        }

        #endregion

        #endregion
		/// <summary>
		/// The scheduler is taken from the calling thread's synchronization context on every read,
		/// so it must be read on the UI thread. FromCurrentSynchronizationContext throws when the
		/// thread has no context.
		/// </summary>
		private static TaskScheduler CurrentSynchronizationContextSceduler
        {
            get
            {
                return TaskScheduler.FromCurrentSynchronizationContext();
            }
        }

        #region Keyboard implementation

        /// <summary>
        /// Handles the KeyDown event.
        /// </summary>
        /// <param name="args">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        public virtual void HandleKeyDown(KeyEventArgs args)
        {
            // Builds the command list, then runs it asynchronously, so the method returns before
            // any command executes.
            var commandActions = this.ProvideCommandsForKey(args);

            ExceuteCommandActions(commandActions);
        }

        /// <summary>
        /// Provides the commands fo the specific key.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <returns></returns>
        public virtual List<DelegateCommandWrapper> ProvideCommandsForKey(KeyEventArgs args)
        {
            // Returns an empty list for an unmapped key, or when the wizard disallows the action.
            // In that case args.Handled is left unchanged. Wizard is read here without a null
            // check.
            var commandActions = new List<DelegateCommandWrapper>();

            switch (args.Key)
            {
                case Key.Left:
                    if (this.Wizard.CanMoveCurrentToPrevious)
                    {
                        commandActions.Add(new WizardDelegateCommandWrapper(RadWizardCommands.MoveCurrentToPrevious, this.Wizard) { InvocationKey = Key.Left });
                    }
                    break;
                case Key.Right:
                    if (this.Wizard.CanMoveCurrentToNext)
                    {
                        commandActions.Add(new WizardDelegateCommandWrapper(RadWizardCommands.MoveCurrentToNext, this.Wizard) { InvocationKey = Key.Right });
                    }
                    break;
                case Key.Escape:
                    if (this.Wizard.CanCancel)
                    {
                        commandActions.Add(new WizardDelegateCommandWrapper(RadWizardCommands.Cancel, this.Wizard) { InvocationKey = Key.Escape });
                    }
                    break;
                case Key.F1:
                    if (this.Wizard.CanHelp)
                    {
                        commandActions.Add(new WizardDelegateCommandWrapper(RadWizardCommands.Help, this.Wizard) { InvocationKey = Key.F1 });
                    }
                    break;
                default:
                    break;
            }

			// A focus action with a 100 ms delay is appended after the command, so focus returns
			// to the wizard only after the command has been scheduled. It must stay last in the
			// list.
			if (commandActions.Count > 0)
			{
                // The order is important
                commandActions.Add(
					new WizardDelegateCommandWrapper(() => { this.Wizard.Focus(); }, 100, this.Wizard));
			    // The key is marked handled as soon as the list is built, before any command has
			    // run.
			    args.Handled = true;
			}

            return commandActions;
        }

        /// <summary>
        /// Chains the actions so that each one is scheduled only after the previous task completes.
        /// The first action starts at once on the UI scheduler.
        /// </summary>
        private static void ExceuteCommandActions(List<DelegateCommandWrapper> commandActions)
        {
            Task previousTask = null;

            commandActions.ForEach(a =>
            {
                var prerequisiteTasks = new Queue<Task>();

                if (previousTask != null)
                {
                    prerequisiteTasks.Enqueue(previousTask);

                    SynchronizeWithUIThread(prerequisiteTasks);

                    // The delay sleeps on a thread pool thread, so the wait does not block the UI
                    // thread. The delay value is in milliseconds.
                    EnqueueDelay(prerequisiteTasks, a.Delay);

                    // The continuation waits for the previous task and the delay, then runs on the
                    // UI scheduler.
                    previousTask = Task.Factory.ContinueWhenAll(
                        prerequisiteTasks.ToArray(),
                        tasks =>
                        {
                            // Inside the continuation, Start uses the current scheduler, which
                            // here is the UI scheduler. The chain's task completes once the action
                            // is started, not when it finishes.
                            new Task(a.GetExecuteAction()).Start();
                        },
                        CancellationToken.None,
                        TaskContinuationOptions.None,
                        CurrentSynchronizationContextSceduler // The UI thread will be responsible for this TPL_task management
                        );
                }
                else
                {
                    // Do not wait for a UI thread if there is no command queue in progress.
                    previousTask = Task.Factory.StartNew(
                        a.GetExecuteAction(),
                        CancellationToken.None,
                        TaskCreationOptions.None,
                        CurrentSynchronizationContextSceduler  // The UI thread will be responsible for this TPL_task management
                        );
                }
            }
            );
        }

        static void EnqueueDelay(Queue<Task> prerequisiteTasks, int delay)
        {
            prerequisiteTasks.Enqueue(Task.Factory.StartNew(() => { System.Threading.Thread.Sleep(delay); }));
        }

        private static void SynchronizeWithUIThread(Queue<Task> prerequisiteTasks)
        {
            prerequisiteTasks.Enqueue(Task.Factory.StartNew(() =>
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(
                    DispatcherPriority.Loaded, new Action(() => { }));
            }));
        }


        #endregion
    }
}
