using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The payload of a drag of appointments: which are dragged, by which one, from where in it and from which resources.
    /// </summary>
    public interface IDragDropPayload
    {
        IEnumerable<IOccurrence> DraggedAppointments { get; }

        IOccurrence DraggedAppointment { get; }

        /// <summary>
        /// How far after the dragged appointment's start it was taken.
        /// </summary>
        TimeSpan OffsetFromAppointment { get; set; }

        IEnumerable<object> SourceResources { get; set; }
    }
}
