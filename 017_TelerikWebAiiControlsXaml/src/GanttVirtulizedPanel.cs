/*
 * Automation wrapper for a Gantt panel. RadGanttView returns it for its cell panels and timeline
 * panel. ViewportHeight and ViewportWidth read the live values from the application through static
 * automation properties.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class GanttVirtulizedPanel : ArtOfTest.WebAii.Silverlight.FrameworkElement
    {
        static AutomationProperty viewportHeightProperty = new AutomationProperty("ViewportHeight", typeof(double));
        static AutomationProperty viewportWidhtProperty = new AutomationProperty("ViewportWidth", typeof(double));

        public GanttVirtulizedPanel() : base()
        {
        }

        public double ViewportHeight
        {
            get
            {
                // This is an unboxing cast, so it throws InvalidCastException unless the property
                // comes back as a boxed double.
                return(double)GetProperty(viewportHeightProperty);
            }
        }

        public double ViewportWidth
        {
            get
            {
                return (double)GetProperty(viewportWidhtProperty);
            }
        }
    }
}
