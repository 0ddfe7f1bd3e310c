/*
 * Exposes a custom line annotation to UI automation. It adds the plot-area clipping flag, the
 * stroke settings and the line's two ends to the property list that the base annotation peer
 * builds. The base peer serializes that list into the item status only in advanced automation
 * mode.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation peer for <see cref="CartesianCustomLineAnnotation"/>.
    /// </summary>
    public class CartesianCustomLineAnnotationAutomationPeer : ChartAnnotationAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CartesianCustomLineAnnotationAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public CartesianCustomLineAnnotationAutomationPeer(CartesianCustomLineAnnotation owner)
            : base(owner)
        {
        }

        /// <summary>
        /// The base list is extended, not replaced, so the annotation's general control properties
        /// come first and the pairs below follow in this fixed order.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();

            CartesianCustomLineAnnotation annotation = this.Owner as CartesianCustomLineAnnotation;
            // If the owner is not this annotation type, the cast gives null and the base pairs
            // come back unchanged.
            if (annotation != null)
            {
                pairs.Add(new PropertyValuePair("ClipToPlotArea", annotation.ClipToPlotArea));
                pairs.Add(new PropertyValuePair("Stroke", annotation.Stroke));
                pairs.Add(new PropertyValuePair("StrokeThickness", annotation.StrokeThickness));
                pairs.Add(new PropertyValuePair("DashArray", annotation.DashArray));
                // HorizontalFrom/HorizontalTo and VerticalFrom/VerticalTo are read as the owner
                // holds them when the call is made, so each status request shows the current end
                // points.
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
            // A fixed type name is returned rather than the runtime type, so a subclass reports
            // this same string unless it overrides the method.
            return "CartesianCustomLineAnnotation";
        }
    }
}
