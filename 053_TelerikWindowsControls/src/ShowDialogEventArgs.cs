using System;
using System.Windows;

namespace Telerik.Windows.Controls {
    /// <summary>
    /// Provides data for events that are handling a show dialog requests.
    /// </summary>
    public class ShowDialogEventArgs : DialogEventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShowDialogEventArgs"/> class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="viewModel">The view model.</param>
        public ShowDialogEventArgs(RoutedEvent routedEvent, SchedulerDialogViewModel viewModel)
            : base(routedEvent, viewModel) {
            // The default result starts as false rather than null, so an unhandled dialog counts
            // as declined.
            DefaultDialogResult = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowDialogEventArgs"/> class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="source">The source.</param>
        /// <param name="viewModel">The view model.</param>
        public ShowDialogEventArgs(RoutedEvent routedEvent, object source, SchedulerDialogViewModel viewModel)
            : base(routedEvent, source, viewModel) {
            DefaultDialogResult = false;
        }

        /// <summary>
        /// Gets or sets a value indicating what is the default dialog result.
        /// </summary>
        /// <value>
        /// The default dialog result.
        /// </value>
        public Boolean? DefaultDialogResult { get; set; }
    }
}
