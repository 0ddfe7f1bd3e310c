using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Data of the event before a dialog closes with a result.
    /// </summary>
    public class CloseDialogEventArgs : DialogEventArgs
    {
        public CloseDialogEventArgs(RoutedEvent routedEvent, SchedulerDialogViewModel viewModel, bool? dialogResult)
            : base(routedEvent, viewModel)
        {
            this.DialogResult = dialogResult;
        }

        public bool? DialogResult { get; private set; }
    }
}
