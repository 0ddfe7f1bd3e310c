using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// A group as laid out by the view: its index among its siblings, its date and time zone.
    /// </summary>
    internal interface IGroupItemInfo : IGroupInfo
    {
        IGroupItemInfo ParentGroupItemInfo { get; }

        int Index { get; }

        bool ShouldDisplayGroup { get; }

        DateTime? GetGroupbyDate();

        TimeZoneInfo GetTimeZone();
    }
}
