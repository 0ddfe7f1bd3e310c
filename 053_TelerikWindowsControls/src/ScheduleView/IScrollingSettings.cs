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
    /// The scroll position and extent of the view.
    /// </summary>
    public interface IScrollingSettings
    {
        double HorizontalOffset { get; }

        double VerticalOffset { get; }

        double VerticalLargeChange { get; }

        double ExtentHeight { get; }
    }
}
