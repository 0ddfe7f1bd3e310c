/*
 * Carries the orientation and service provider for one navigation step and locates neighbouring
 * occurrences. GetNextOccurrence steps from the first selected appointment when one exists.
 * Otherwise it starts from the selected slot, and if there is none, from the whole visible range.
 * The other two helpers return the ends of the ordered occurrence sequence.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    public class NavigationData
    {
        internal NavigationData(Orientation orientation, IServiceProviderHost host)
        {
            this.Orientation = orientation;
            // The provider is captured once here, and every later lookup goes through it.
            this.ServiceProvider = host.GetServiceProvider();
        }

        public Orientation Orientation { get; private set; }

        public IServiceProvider ServiceProvider { get; private set; }

        internal Occurrence GetNextOccurrence(bool moveForward)
        {
            AppointmentSelectionService appointmentSelectionService = this.ServiceProvider.GetService<AppointmentSelectionService>();
            SlotSelectionService slotSelectionService = this.ServiceProvider.GetService<SlotSelectionService>();
            IOccurrenceIterationProvider occurrenceIterationService = this.ServiceProvider.GetService<IOccurrenceIterationProvider>();

            IOccurrence currentOccurrence = appointmentSelectionService.GetSelection().FirstOrDefault();

            if (currentOccurrence != null)
            {
                // Skip(1) drops the first element of the sequence from or to the current
                // occurrence, and FirstOrDefault returns null when nothing follows.
                return (moveForward ? occurrenceIterationService.GetOccurrencesFrom(currentOccurrence) : occurrenceIterationService.GetOccurrencesTo(currentOccurrence).Reverse()).Skip(1).FirstOrDefault();
            }

            IDateSpan slot = slotSelectionService.GetSelection();

            if (slot == null)
            {
                var range = this.ServiceProvider.GetService<IRangeData>();
                // With no slot selected, the visible range becomes the anchor, running from
                // VisibleRangeStart for VisibleRangeDuration.
                slot = new DateSpan(range.VisibleRangeStart, range.VisibleRangeStart.Add(range.VisibleRangeDuration));
            }

            var orderedOccurrences = occurrenceIterationService.GetOccurrences();

            // Forward returns the first occurrence starting at or after the anchor start. Backward
            // walks from the end and returns the first occurrence ending at or before the anchor
            // end. For example, with anchor 09:00–10:00 and occurrences 08:00–09:00 and
            // 09:30–10:30, forward gives 09:30 and backward gives 08:00.
            return (moveForward ? orderedOccurrences.SkipWhile(o => o.Start < slot.Start) : orderedOccurrences.Reverse().SkipWhile(o => o.End > slot.End)).FirstOrDefault();
        }

        internal Occurrence GetFirtOccurrence()
        {
            var occurrenceIterationService = this.ServiceProvider.GetService<IOccurrenceIterationProvider>();
            return occurrenceIterationService.GetOccurrences().FirstOrDefault();
        }
        internal Occurrence GetLastOccurrence()
        {
            var occurrenceIterationService = this.ServiceProvider.GetService<IOccurrenceIterationProvider>();
            return occurrenceIterationService.GetOccurrences().LastOrDefault();
        }
    }
}
