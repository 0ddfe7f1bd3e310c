/*
 * Exposes a marked-zone annotation to UI automation. It appends the clipping flag, the stroke
 * settings, the fill and the zone's horizontal and vertical bounds to the base annotation peer's
 * property list. The base peer serializes that list into the item status only in advanced
 * automation mode.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation peer for <see cref="CartesianMarkedZoneAnnotation"/>.
    /// </summary>
    public class CartesianMarkedZoneAnnotationAutomationPeer : ChartAnnotationAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CartesianMarkedZoneAnnotationAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public CartesianMarkedZoneAnnotationAutomationPeer(CartesianMarkedZoneAnnotation owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Base pairs come first, then these nine pairs in this order, so a consumer that parses
        /// the serialized status sees a stable layout.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();

            CartesianMarkedZoneAnnotation annotation = this.Owner as CartesianMarkedZoneAnnotation;
            // A failed cast leaves the base list untouched instead of adding partial values.
            if (annotation != null)
            {
                pairs.Add(new PropertyValuePair("ClipToPlotArea", annotation.ClipToPlotArea));
                pairs.Add(new PropertyValuePair("Stroke", annotation.Stroke));
                pairs.Add(new PropertyValuePair("StrokeThickness", annotation.StrokeThickness));
                pairs.Add(new PropertyValuePair("DashArray", annotation.DashArray));
                // Fill is the one value reported here that the custom line annotation peer does
                // not report. It sits between the stroke settings and the bounds.
                pairs.Add(new PropertyValuePair("Fill", annotation.Fill));
                // The two from/to pairs give the zone's extent along each direction, as currently
                // set on the owner.
                pairs.Add(new PropertyValuePair("HorizontalFrom", annotation.HorizontalFrom));
                pairs.Add(new PropertyValuePair("HorizontalTo", annotation.HorizontalTo));
                pairs.Add(new PropertyValuePair("VerticalFrom", annotation.VerticalFrom));
                pairs.Add(new PropertyValuePair("VerticalTo", annotation.VerticalTo));
            }

            return pairs;
        }

        /// <exclude/>
        protected override string GetHelpTextCore()
        {
            // The help text is a constant and does not track the runtime type of the owner.
            return "CartesianMarkedZoneAnnotation";
        }
    }
}
