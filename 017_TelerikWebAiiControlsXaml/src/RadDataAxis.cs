/*
 * Wraps a horizontal data axis control for UI automation. When a reference is assigned, the axis
 * rectangle's fill colour and size are read once and kept in fields, and the AxisColor, AxisWidth
 * and AxisHeight getters return those stored values. Labels and ticks are instead searched again
 * on every read.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadDataAxis : Control
    {
        private double axisWidth;

        private double axisHeight;

        private Color axisColor;

        public RadDataAxis()
        {
        }

        public Color AxisColor
        {
            get { return this.axisColor; }
        }

        public double AxisWidth
        {
            get { return this.axisWidth; }
        }

        public double AxisHeight
        {
            get { return this.axisHeight; }
        }

        public IList<DataAxisLabel> Labels
        {
            get 
            {
                // Every TextBlock found under the axis becomes one DataAxisLabel, in the order
                // Find returns them.
                return this.Find.AllByType<TextBlock>()
                                .Select(label => new DataAxisLabel(label))
                                .ToList();
            }
        }

        public IList<HorizontalDataAxisTick> HorizontalTicks
        {
            get
            {
                return this.Find.AllByType<HorizontalDataAxisTick>();
            }
        }

        public override string XamlTag
        {
            get
            {
                return "radhorizontaldataaxis";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            
            var axis = this.Find.ByType<Rectangle>();

            // A fill that is not a SolidColorBrush, such as a gradient, leaves AxisColor null.
            this.axisColor = (axis.Fill as SolidColorBrush) != null ? (axis.Fill as SolidColorBrush).Color : null;
            this.axisWidth = axis.ActualWidth;
            this.axisHeight = axis.ActualHeight;
        }
    }
}
