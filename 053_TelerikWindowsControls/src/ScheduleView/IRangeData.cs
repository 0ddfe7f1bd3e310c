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
    /// The visible range of the view.
    /// </summary>
    internal interface IRangeData
    {
        DateTime VisibleRangeStart { get; }

        TimeSpan VisibleRangeDuration { get; }
    }
}
