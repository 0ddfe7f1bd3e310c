namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ContentPresenter = ArtOfTest.WebAii.Silverlight.UI.ContentPresenter;

    /// <summary>
    /// Annotation wrapper; position values come from the hosted content, layering from the
    /// annotation itself.
    /// </summary>
    public class CartesianCustomAnnotation : Control
    {
        public CartesianCustomAnnotation()
        {
        }

        /// <summary>
        /// Gets the content presenter of the CartesianCustomAnnotation. Use this propery to recieve the value of the content property.
        /// </summary>
        public ChartViewContentPresenter ContentPresenter
        {
            get
            {
                // Wraps a new presenter on every read, so each access repeats the search.
                return new ChartViewContentPresenter(Find.ByType<ContentPresenter>());
            }
        }

        /// <summary>
        /// Gets the z-index property of the CartesianCustomAnnotation. The value of this property is measured in absolute values.
        /// </summary>
        public double CanvasZIndex
        {
            get
            {
                // The attached property is named by its full type name, namespace plus class, so
                // it can be looked up on the element.
                return GetAttachedProperty<double>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        /// <summary>
        /// Gets the left value of the CartesianCustomAnnotation. The value of this property is measured in absolute values. Use this property to recieve the value of the content Canvas.Left property
        /// </summary>
        public double CanvasLeft
        {
            get
            {
                // Left and Top are read from the content presenter, not from the annotation,
                // because that is where the canvas position is set; each read searches for the
                // presenter anew.
                return ContentPresenter.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }

        /// <summary>
        /// Gets the top value of the CartesianCustomAnnotation. The value of this property is measured in absolute values. Use this property to recieve the value of the content Canvas.Top property
        /// </summary>
        public double CanvasTop
        {
            get
            {
                return ContentPresenter.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }

        /// <summary>
        /// Gets the XAML tag of the CartesianCustomAnnotation.
        /// </summary>
        public override string XamlTag
        {
            get { return "cartesiancustomannotation"; }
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
