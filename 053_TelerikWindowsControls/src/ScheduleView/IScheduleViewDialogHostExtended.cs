using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A dialog window that tells before it closes.
    /// </summary>
    public interface IScheduleViewDialogHostExtended : IScheduleViewDialogHost
    {
        event EventHandler<WindowPreviewClosedEventArgs> PreviewClosed;
    }
}
