namespace Telerik.WebAii.Controls.Xaml
{
    using System.Collections.Generic;
    using System.Linq;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Each gridline and label getter builds new wrappers from a fresh search, so repeated reads
    /// can return different counts if the chart redraws.
    /// </summary>
    public class CartesianGridLineAnnotation : Control
    {
        public CartesianGridLineAnnotation()
        {
        }

        /// <summary>
        /// Gets all chart view gridlines from the current CartesianGridLineAnnotation.
        /// </summary>
        public IList<ChartViewGridlines> Gridlines
        {
            get
            {
                // Every Line below the annotation is treated as a gridline; an annotation with
                // none gives an empty list.
                return Find.AllByType<Line>().Select(gridline => new ChartViewGridlines(gridline)).ToList();
            }
        }

        /// <summary>
        /// Gets all chart view labels from the current CartesianGridLineAnnotation.
        /// </summary>
        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                // Every TextBlock below the annotation is treated as a label.
                return Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets the z-index property of all gridlines and labels from the current CartesianGridLineAnnotation. The value of this property is measured in absolute values.
        /// </summary>
        public double CanvasZIndex
        {
            get
            {
                // Z-index is read from the annotation element itself, so one value covers all its
                // gridlines and labels.
                return GetAttachedProperty<double>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        /// <summary>
        /// Gets the XAML tag of the CartesianGridLineAnnotation.
        /// </summary>
        public override string XamlTag
        {
            get { return "cartesiangridlineannotation"; }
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
