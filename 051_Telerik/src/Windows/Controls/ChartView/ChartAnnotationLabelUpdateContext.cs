/*
 * Carries the point and layout slot used when an annotation label is updated, together with the
 * label's definition.
 */
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class ChartAnnotationLabelUpdateContext
    {
        public RadPoint Location;
        public RadRect LayoutSlot;
        public ChartAnnotationLabelDefinition Definition;

        public ChartAnnotationLabelUpdateContext(RadPoint location)
        {
            // For a point, the slot is built with that same point as both of its corners.
            this.LayoutSlot = new RadRect(location, location);
            this.Location = location;
        }

        public ChartAnnotationLabelUpdateContext(RadRect layoutSlot)
        {
            this.LayoutSlot = layoutSlot;
            this.Location = layoutSlot.Location;
        }
    }
}
