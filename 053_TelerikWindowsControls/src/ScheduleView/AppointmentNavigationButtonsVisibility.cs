using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// When the buttons that go to the previous and next appointment show.
    /// </summary>
    public enum AppointmentNavigationButtonsVisibility
    {
        Auto,
        Always,
        Never
    }
}
