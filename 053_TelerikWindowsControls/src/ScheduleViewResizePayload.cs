/*
 * Carries the state of an appointment resize: the occurrence, which edge is moving, and the last
 * slot accepted as a target. GetData returns the payload itself for its own format and otherwise
 * asks the DataObjectProvider with an empty occurrence list. GetDataPresent reports only its own
 * format.
 */
using System.Linq;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    internal class ScheduleViewResizePayload : PartialTrustPayload
    {
        public static readonly string PayloadFormat = typeof(ScheduleViewResizePayload).FullName;

        public ScheduleViewResizePayload()
        {
            this.DataObjectProvider = new DataObjectProvider();
        }

        public IOccurrence ResizedAppointment { get; set; }

        public bool IsResizingFromEnd { get; set; }

        public Slot LastApprovedTarget { get; set; }

        public override object GetData(string format, bool autoConvert)
        {
            if (format == PayloadFormat)
            {
                return this;
            }
            return this.DataObjectProvider.GetData(format, autoConvert, Enumerable.Empty<IOccurrence>());
        }

        public override bool GetDataPresent(string format, bool autoConvert)
        {
            // Formats that GetFormats lists from the DataObjectProvider still report false here.
            return format == PayloadFormat;
        }

        public override string[] GetFormats()
        {
            return new[] { PayloadFormat }.Union(this.DataObjectProvider.GetFormats()).ToArray();
        }
    }
}
