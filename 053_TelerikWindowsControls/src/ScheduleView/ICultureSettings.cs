using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// The culture and first day of the week the view uses.
    /// </summary>
    public interface ICultureSettings
    {
        CultureInfo Culture { get; }

        DayOfWeek FirstDayOfWeek { get; }
    }
}
