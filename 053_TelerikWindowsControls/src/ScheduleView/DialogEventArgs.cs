using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Data of the routed events about a dialog of the schedule view.
    /// </summary>
    public class DialogEventArgs : CancelRoutedEventArgs
    {
        public DialogEventArgs(RoutedEvent routedEvent, SchedulerDialogViewModel viewModel)
            : base(routedEvent)
        {
            this.DialogViewModel = viewModel;
        }

        public DialogEventArgs(RoutedEvent routedEvent, object source, SchedulerDialogViewModel viewModel)
            : base(routedEvent, source)
        {
            this.DialogViewModel = viewModel;
        }

        public SchedulerDialogViewModel DialogViewModel { get; private set; }
    }
}
