using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// The drag payload of <see cref="RadScheduleView"/> for a host with partial trust: the same data as
    /// <see cref="ScheduleViewDragDropPayload"/>, carried inside a data object in its own format.
    /// </summary>
    public class ScheduleViewXbapDragDropPayload : PartialTrustPayload, IDragDropPayload
    {
        /// <summary>
        /// The payload format.
        /// </summary>
        public static readonly string PayloadFormat = typeof(ScheduleViewXbapDragDropPayload).FullName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleViewXbapDragDropPayload"/> class.
        /// </summary>
        public ScheduleViewXbapDragDropPayload(IEnumerable sourceAppointmentsSource, IEnumerable<IOccurrence> draggedAppointments)
            : this(sourceAppointmentsSource, draggedAppointments, draggedAppointments.FirstOrDefault())
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleViewXbapDragDropPayload"/> class.
        /// </summary>
        public ScheduleViewXbapDragDropPayload(IEnumerable sourceAppointmentsSource, IEnumerable<IOccurrence> draggedAppointments, IOccurrence draggedAppointment)
        {
            // The source collection is kept so a drop target can tell where the appointments came
            // from.
            this.SourceAppointmentsSource = sourceAppointmentsSource;
            this.DraggedAppointments = draggedAppointments;
            // The two-argument constructor passes the first dragged appointment here, or null when
            // the sequence is empty.
            this.DraggedAppointment = draggedAppointment;

            // Converts the dragged appointments to the other data formats on request.
            this.DataObjectProvider = new DataObjectProvider();
        }

        /// <summary>
        /// Gets the IEnumerable source from where the Occurrence's are picked up.
        /// </summary>
        public IEnumerable SourceAppointmentsSource
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the <see cref="IOccurrence"/>'s that are going to be dropped.
        /// </summary>
        public IEnumerable<IOccurrence> DraggedAppointments
        {
            get; 
            // Internal setter lets the control replace the dragged set after construction.
            internal set;
        }

        /// <summary>
        /// Gets the main dragged <see cref="IOccurrence"/>.
        /// </summary>
        public IOccurrence DraggedAppointment
        {
            get;
            private set;
        }

        #region IDragDropPayload

        /// <summary>
        /// Explicit members keep the drag offset and source resources off the public surface and
        /// reachable only through the interface.
        /// </summary>
        TimeSpan IDragDropPayload.OffsetFromAppointment 
        { 
            get; 
            set; 
        }

        IEnumerable<object> IDragDropPayload.SourceResources 
        { 
            get; 
            set; 
        }

        #endregion

        /// <summary>
        /// Returns the payload itself for its own format, otherwise the data converted from the dragged appointments.
        /// </summary>
        public override object GetData(string format, bool autoConvert)
        {
            if (format == PayloadFormat)
            {
                return this;
            }

            return this.DataObjectProvider.GetData(format, autoConvert, this.DraggedAppointments);
        }

        /// <summary>
        /// Returns true if data in the given format is available.
        /// </summary>
        public override bool GetDataPresent(string format, bool autoConvert)
        {
            if (format == PayloadFormat)
            {
                return true;
            }

            // Presence of other formats is judged by converting the data, so each check runs the
            // full conversion.
            if (this.GetData(format, true) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets all available formats.
        /// </summary>
        public override string[] GetFormats()
        {
            // Union drops a duplicate if the provider also lists this payload format.
            return new[] { PayloadFormat }.Union(this.DataObjectProvider.GetFormats()).ToArray();
        }
    }
}
