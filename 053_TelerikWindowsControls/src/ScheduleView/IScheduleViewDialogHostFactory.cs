using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Makes the windows of the schedule view's dialogs.
    /// </summary>
    public interface IScheduleViewDialogHostFactory
    {
        IScheduleViewDialogHost CreateNew(ScheduleViewBase scheduleView, DialogType dialogType);
    }
}
