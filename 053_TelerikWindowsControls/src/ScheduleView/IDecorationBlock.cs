using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// A highlighted part of a group: a slot (special, read-only, dragged or resized) within one group.
    /// </summary>
    internal interface IDecorationBlock : IDateSpan
    {
        IGroupItemInfo GroupItemInfo { get; }

        Slot Slot { get; }

        IOccurrence Occurrence { get; }
    }
}
