using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Why the recurrence choice dialog is asked: the user opens, deletes, drags or resizes an occurrence.
    /// </summary>
    public enum RecurrenceChoiceDialogMode
    {
        Opening,
        Deleting,
        Dragging,
        Resizing
    }
}
