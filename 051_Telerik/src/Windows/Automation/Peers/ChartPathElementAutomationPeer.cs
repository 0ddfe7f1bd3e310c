/*
 * Extends the property list built by the base chart element peer with a Path's geometry and stroke
 * settings, and reports a fixed help text. The area, line, spline and spline area peers in this
 * document derive from it. They override only the control type and class name, so they inherit
 * both behaviours.
 */
using System.Collections.Generic;
using System.Windows.Shapes;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="Path"/> types to UI Automation. 
    /// </summary>
    public class ChartPathElementAutomationPeer : ChartElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChartPathElementAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public ChartPathElementAutomationPeer(Path owner)
            : base(owner)
        {
        }

        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // The base entries come first and the Path entries are appended after them, so the
            // list is ordered from general to specific.
            var customProperties = base.GetCustomPropertyValuesCore();

            // If the owner is not a Path, the cast yields null. Only the base list is then
            // returned.
            var ownerPath = this.Owner as Path;
            if (ownerPath != null)
            {
                // Each value is read from the Path at the moment this method runs.
                customProperties.Add(new PropertyValuePair("Data", ownerPath.Data));
                customProperties.Add(new PropertyValuePair("Fill", ownerPath.Fill));
                customProperties.Add(new PropertyValuePair("GeometryTransform", ownerPath.GeometryTransform));
                customProperties.Add(new PropertyValuePair("RenderedGeometry", ownerPath.RenderedGeometry));
                customProperties.Add(new PropertyValuePair("Stretch", ownerPath.Stretch));
                customProperties.Add(new PropertyValuePair("Stroke", ownerPath.Stroke));
                customProperties.Add(new PropertyValuePair("StrokeDashArray", ownerPath.StrokeDashArray));
                customProperties.Add(new PropertyValuePair("StrokeDashCap", ownerPath.StrokeDashCap));
                customProperties.Add(new PropertyValuePair("StrokeDashOffset", ownerPath.StrokeDashOffset));
                customProperties.Add(new PropertyValuePair("StrokeEndLineCap", ownerPath.StrokeEndLineCap));
                customProperties.Add(new PropertyValuePair("StrokeLineJoin", ownerPath.StrokeLineJoin));
                customProperties.Add(new PropertyValuePair("StrokeMiterLimit", ownerPath.StrokeMiterLimit));
                customProperties.Add(new PropertyValuePair("StrokeStartLineCap", ownerPath.StrokeStartLineCap));
                customProperties.Add(new PropertyValuePair("StrokeThickness", ownerPath.StrokeThickness));
            }

            // This is the same list instance the base produced, now extended.
            return customProperties;
        }

        /// <summary>
        /// Gets the help text for this automation peer.
        /// </summary>
        /// <returns>A string containing the help text.</returns>
        protected override string GetHelpTextCore()
        {
            // The area, line, spline and spline area peers do not override this, so they all
            // report this same text.
            return "ChartPathElement";
        }
    }
}
