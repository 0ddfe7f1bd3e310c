using System;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Defines methods for <see cref="T:Telerik.Windows.Controls.RadScheduleView" />'s dialogs handling.
    /// </summary>
    public interface IDialogProvider
    {
        /// <summary>
        /// Shows the recurrence choice dialog.
        /// </summary>
        /// <param name="occurrence">The calling <see cref="T:Telerik.Windows.Controls.ScheduleView.Occurrence" />.</param>
        /// <param name="recurrenceChoiceDialogMode">Defining the dialog operation.</param>
        /// <param name="callback">The callback.</param>
        void ShowRecurrenceChoiceDialogWindow(Occurrence occurrence, RecurrenceChoiceDialogMode recurrenceChoiceDialogMode, Action<RecurrenceChoiceDialogViewModel> callback);
    }
}
