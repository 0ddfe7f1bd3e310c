using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// What tells one group apart: its date, resources and time zone.
    /// </summary>
    public interface IGroupIdentifier
    {
        DateTime? GroupDate { get; }

        IEnumerable<IResource> Resources { get; }

        TimeZoneInfo TimeZone { get; }
    }
}
