namespace Telerik.WebAii.Controls.Xaml
{
    using System.Collections.Generic;
    using System.Linq;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Plot-band wrapper; bands are the rectangles below it, labels the text blocks.
    /// </summary>
    public class CartesianPlotBandAnnotation : Control
    {
        public CartesianPlotBandAnnotation()
        {
        }

        /// <summary>
        /// Gets all chart view plotbands from the current CartesianPlotBandAnnotation.
        /// </summary>
        public IList<ChartViewPlotBand> PlotBand
        {
            get
            {
                // Every Rectangle becomes a band; with none the list is empty, not null.
                return Find.AllByType<Rectangle>().Select(rectangle => new ChartViewPlotBand(rectangle)).ToList();
            }
        }

        /// <summary>
        /// Gets the z-index property of the CartesianPlotBandAnnotation. The value of this property is measured in absolute values.
        /// </summary>
        public double CanvasZIndex
        {
            get
            {
                // Z-index comes from the annotation element, not from individual bands.
                return GetAttachedProperty<double>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        /// <summary>
        /// Gets all chart view labels from the current CartesianPlotBandAnnotation.
        /// </summary>
        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                return Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets the XAML tag of the CartesianPlotBandAnnotation.
        /// </summary>
        public override string XamlTag
        {
            get { return "cartesianplotbandannotation"; }
        }

        /// <summary>
        /// Builds and assigns the object using an automation reference
        /// </summary>
        /// <param name="reference">Reference to the element to build object from.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
