namespace Telerik.WebAii.Controls.Xaml
{
    using System.Collections.Generic;
    using System.Linq;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Marked-zone wrapper; zones are the rectangles below it, labels the text blocks.
    /// </summary>
    public class CartesianMarkedZoneAnnotation : Control
    {
        public CartesianMarkedZoneAnnotation()
        {
        }

        /// <summary>
        /// Gets all chart view markzone from the current CartesianMarkedZoneAnnotation.
        /// </summary>
        public IList<ChartViewMarkedZone> MarkedZones
        {
            get
            {
                // Every Rectangle becomes a zone, so any other rectangle in the template is
                // counted too; none gives an empty list.
                return Find.AllByType<Rectangle>().Select(markedzone => new ChartViewMarkedZone(markedzone)).ToList();
            }
        }

        /// <summary>
        /// Gets the z-index property of the CartesianMarkedZoneAnnotation. The value of this property is measured in absolute values.
        /// </summary>
        public double CanvasZIndex
        {
            get
            {
                // In order to retrieve the attached property of the element (Z-Index), we are using the 
                // full name (namespace + class).
                return GetAttachedProperty<double>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        /// <summary>
        /// Gets all chart view labels from the current CartesianMarkedZoneAnnotation.
        /// </summary>
        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                // Labels are rebuilt from a fresh search on each read.
                return Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets the XAML tag of the CartesianMarkedZoneAnnotation.
        /// </summary>
        public override string XamlTag
        {
            get { return "cartesianmarkedzoneannotation"; }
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
