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
    /// What the read-only rules look at: the read-only slots, the grouping and the visible range.
    /// </summary>
    public interface IReadOnlySettings
    {
        IEnumerable<Slot> ReadOnlySlots { get; }

        IEnumerable<IResourceType> GroupByResourceTypes { get; }

        IDateSpan VisibleRange { get; }
    }
}
