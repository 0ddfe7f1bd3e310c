using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents the base class of all RadScheduleView controls.
    /// </summary>
    public partial class ScheduleViewBase : Control, ISupportInitialize, IReadOnlySettings, IGroupingConfigurationSettings, IDataSourceProvider, IDragDropSettings,
        IWeakEventListener, IObjectEditor<IAppointment>, IObjectEditor<Occurrence>, 
        IObjectGenerator<IAppointment>, IDialogProvider, IOccurrenceIterationProvider, ISelectionAndCurrency, IScrollingSettings, IScrollingInfo, IServiceProviderHost, IScrollingServiceCore
    {
        /// <summary>
        /// Finds the top-level element that hosts the control. Content hosted outside a WPF Window
        /// has no Window ancestor, so the root visual of its presentation source is used instead.
        /// </summary>
        internal static FrameworkElement GetHost(FrameworkElement element)
        {
            FrameworkElement host;
            if (IsInElementHost(element))
            {
                PresentationSource source = PresentationSource.FromVisual(element);
                // The root visual is cast with as, so a root that is not a FrameworkElement yields
                // null.
                host = source.RootVisual as FrameworkElement;
            }
            else
            {
                // Window.GetWindow returns null when the element is not inside a Window, so
                // callers must handle a null host.
                host = Window.GetWindow(element);
            }

            return host;
        }

        /// <summary>
        /// Occurs when the visible date range has changed.
        /// </summary>
        public event EventHandler VisibleRangeChanged
        {
            // Lock-free add: combine onto a snapshot, then publish it only if no other thread
            // replaced the list in the meantime; otherwise retry with the value CompareExchange
            // returned. This keeps concurrent subscribers from losing each other's handlers.
            add
            {
                EventHandler current = this.visibleRangeChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)global::System.Delegate.Combine(previous, value);
                    // CompareExchange returns the value that was current before the swap. If it
                    // differs from the snapshot, another thread won the race, and the loop
                    // repeats.
                    current = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.visibleRangeChanged, combined, previous);
                }
                while ((object)current != (object)previous);
            }
            // Mirrors the add loop. Removing a handler that was never added leaves the list
            // unchanged, and the loop still ends after one pass.
            remove
            {
                EventHandler current = this.visibleRangeChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove returns null once the last handler is removed, so the stored
                    // list can go back to null.
                    EventHandler removed = (EventHandler)global::System.Delegate.Remove(previous, value);
                    current = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.visibleRangeChanged, removed, previous);
                }
                while ((object)current != (object)previous);
            }
        }

        /// <summary>
        /// Raised when <see cref="DialogClosing"/> event occurs.
        /// </summary>
        public event EventHandler<CancelRoutedEventArgs> DialogClosing
        {
            add
            {
                this.AddHandler(ScheduleViewBase.DialogClosingEvent, value);
            }
            remove
            {
                this.RemoveHandler(ScheduleViewBase.DialogClosingEvent, value);
            }
        }

        /// <summary>
        /// Occurs when an appointment has been saved to the data source.
        /// </summary>
        public event EventHandler<AppointmentCreatedEventArgs> AppointmentCreated
        {
            add
            {
                this.AddHandler(ScheduleViewBase.AppointmentCreatedEvent, value);
            }
            remove
            {
                this.RemoveHandler(ScheduleViewBase.AppointmentCreatedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when a new appointment is about to be added to the data source.
        /// </summary>
        public event EventHandler<AppointmentCreatingEventArgs> AppointmentCreating
        {
            add
            {
                this.AddHandler(ScheduleViewBase.AppointmentCreatingEvent, value);
            }
            remove
            {
                this.RemoveHandler(ScheduleViewBase.AppointmentCreatingEvent, value);
            }
        }

        /// <summary>
        /// Occurs when an appointment has been removed from the data source.
        /// </summary>
        public event EventHandler<AppointmentDeletedEventArgs> AppointmentDeleted
        {
            add
            {
                this.AddHandler(ScheduleViewBase.AppointmentDeletedEvent, value);
            }
            remove
            {
                this.RemoveHandler(ScheduleViewBase.AppointmentDeletedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when the data source is about to remove an appointment.
        /// </summary>
        public event EventHandler<AppointmentDeletingEventArgs> AppointmentDeleting
        {
            add
            {
                this.AddHandler(ScheduleViewBase.AppointmentDeletingEvent, value);
            }
            remove
            {
                this.RemoveHandler(ScheduleViewBase.AppointmentDeletingEvent, value);
            }
        }

        /// <summary>
        /// Occurs when an appointment has been modified.
        /// </summary>
        public event EventHandler<AppointmentEditedEventArgs> AppointmentEdited
        {
            add
            {
                this.AddHandler(ScheduleViewBase.AppointmentEditedEvent, value);
            }
            remove
            {
                this.RemoveHandler(ScheduleViewBase.AppointmentEditedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when an appointment is about to be edited.
        /// </summary>
        public event EventHandler<AppointmentEditingEventArgs> AppointmentEditing
        {
            add
            {
                this.AddHandler(ScheduleViewBase.AppointmentEditingEvent, value);
            }
            remove
            {
                this.RemoveHandler(ScheduleViewBase.AppointmentEditingEvent, value);
            }
        }

        /// <summary>
        /// Occurs when an appointment will be saved.
        /// </summary>
        public event EventHandler<AppointmentSavingEventArgs> AppointmentSaving
        {
            add
            {
                this.AddHandler(ScheduleViewBase.AppointmentSavingEvent, value);
            }
            remove
            {
                this.RemoveHandler(ScheduleViewBase.AppointmentSavingEvent, value);
            }
        }

        /// <summary>
        /// Occurs when a dialog is about to be shown.
        /// </summary>
        public event EventHandler<ShowDialogEventArgs> ShowDialog
        {
            add
            {
                this.AddHandler(ScheduleViewBase.ShowDialogEvent, value);
            }
            remove
            {
                this.RemoveHandler(ScheduleViewBase.ShowDialogEvent, value);
            }
        }

        /// <summary>
        /// Called when the OnAppointmentCreated event is raised.
        /// </summary>
        protected virtual void OnAppointmentCreated(AppointmentCreatedEventArgs args)
        {
            // Routed events bubble from this control, so handlers on ancestor elements see these
            // events as well.
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Called when the OnAppointmentCreating event is raised.
        /// </summary>
        protected virtual void OnAppointmentCreating(AppointmentCreatingEventArgs args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Called when the OnAppointmentDeleted event is raised.
        /// </summary>
        protected virtual void OnAppointmentDeleted(AppointmentDeletedEventArgs args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Called when the OnAppointmentDeleting event is raised.
        /// </summary>
        protected virtual void OnAppointmentDeleting(AppointmentDeletingEventArgs args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Called when the OnAppointmentEdited event is raised.
        /// </summary>
        protected virtual void OnAppointmentEdited(AppointmentEditedEventArgs args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Called when the OnAppointmentEditing event is raised.
        /// </summary>
        protected virtual void OnAppointmentEditing(AppointmentEditingEventArgs args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Called when the OnAppointmentSaving event is raised.
        /// </summary>
        protected virtual void OnAppointmentSaving(AppointmentSavingEventArgs args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Called when the <see cref="ScheduleViewBase.ShowDialog"/> event is raised.
        /// </summary>
        protected virtual void OnShowDialog(ShowDialogEventArgs args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Raises DialogClosing as a routed event; handlers may set Cancel on the args to keep the
        /// dialog open.
        /// </summary>
        protected virtual void OnDialogClosing(CloseDialogEventArgs args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Raised directly on the delegate list rather than as a routed event, so only handlers
        /// attached through VisibleRangeChanged are notified, and nothing bubbles.
        /// </summary>
        protected virtual void OnVisibleRangeChanged(EventArgs args)
        {
            if (this.visibleRangeChanged != null)
            {
                this.visibleRangeChanged(this, args);
            }
        }

        /// <summary>
        /// Returns true when the edit may go ahead, meaning no AppointmentEditing handler set
        /// Cancel. isDeleted is passed through so handlers can tell an edit caused by a deletion
        /// from a normal edit.
        /// </summary>
        private bool OnAppointmentEditing(IAppointment appointment, Occurrence occurrence, bool isDeleted)
        {
            AppointmentEditingEventArgs args = new AppointmentEditingEventArgs(ScheduleViewBase.AppointmentEditingEvent, appointment, occurrence, isDeleted);
            this.OnAppointmentEditing(args);

            return !args.Cancel;
        }

        /// <summary>
        /// Returns true when no AppointmentCreating handler cancelled the new appointment; callers
        /// should add it only on true.
        /// </summary>
        private bool OnAppointmentCreating(IAppointment appointment)
        {
            AppointmentCreatingEventArgs args = new AppointmentCreatingEventArgs(ScheduleViewBase.AppointmentCreatingEvent, appointment);
            this.OnAppointmentCreating(args);

            return !args.Cancel;
        }

        /// <summary>
        /// Unlike the creating, editing and deleting helpers, a cancelled save also calls Cancel
        /// before returning. Handlers of AppointmentSaving therefore abort the whole pending
        /// operation, not just the save step.
        /// </summary>
        private bool OnAppointmentSaving(IAppointment appointment)
        {
            AppointmentSavingEventArgs args = new AppointmentSavingEventArgs(ScheduleViewBase.AppointmentSavingEvent, appointment);
            this.OnAppointmentSaving(args);

            // Cancel runs only when a handler set Cancel; an unhandled event leaves the operation
            // running and returns true.
            if (args.Cancel)
            {
                this.Cancel();
            }

            return !args.Cancel;
        }

        /// <summary>
        /// Returns true when no AppointmentDeleting handler cancelled the removal.
        /// </summary>
        private bool OnAppointmentDeleting(IAppointment appointment)
        {
            AppointmentDeletingEventArgs args = new AppointmentDeletingEventArgs(AppointmentDeletingEvent, appointment);
            this.OnAppointmentDeleting(args);

            return !args.Cancel;
        }
    }
}
