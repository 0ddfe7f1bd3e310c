using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The window a schedule view dialog is shown in.
    /// </summary>
    public interface IScheduleViewDialogHost
    {
        event EventHandler<WindowClosedEventArgs> Closed;

        object DataContext { get; set; }

        Style Style { get; set; }

        object Content { get; set; }

        void Show(bool isModal);

        void Close();
    }
}
