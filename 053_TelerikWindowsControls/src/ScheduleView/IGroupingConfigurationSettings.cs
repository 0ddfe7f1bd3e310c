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
    /// How the view is grouped.
    /// </summary>
    public interface IGroupingConfigurationSettings
    {
        IEnumerable<IResourceType> GroupByResourceTypes { get; }

        TimeSpan? DateGroupLength { get; }
    }
}
