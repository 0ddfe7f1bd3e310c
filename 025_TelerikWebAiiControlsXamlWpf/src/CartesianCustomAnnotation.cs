using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wraps a custom annotation. Its position is read from attached properties on its
    /// ContentPresenter, while its z-order is read from the annotation itself.
    /// </summary>
    public class CartesianCustomAnnotation : Control
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CartesianCustomAnnotation()
        {
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets the annotation content presenter
        /// </summary>
        public ChartViewContentPresenter ContentPresenter
        {
            get
            {
                // Each read builds a new wrapper around the first ContentPresenter found, so
                // callers should not expect the same instance back.
                return new ChartViewContentPresenter(this.Find.ByType<ContentPresenter>());
            }
        }

        /// <summary>
        /// Gets the annotation canvas index.
        /// </summary>
        public double CanvasZIndex
        {
            // The z-index comes from the annotation element, while Left and Top below come from
            // its content presenter.
            get { return base.GetAttachedProperty<double>("System.Windows.Controls.Panel", "ZIndex"); }
        }

        /// <summary>
        /// Gets the annotation Canvas Left property
        /// </summary>
        public double CanvasLeft
        {
            // This reads the attached Left value using the owner name
            // "System.Windows.Controls.Canvas". Each read builds a fresh ContentPresenter wrapper
            // and searches the tree again.
            get { return this.ContentPresenter.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        /// <summary>
        /// Gets the annotation Canvas Top property
        /// </summary>
        public double CanvasTop
        {
            get { return this.ContentPresenter.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }

        /// <summary>
        /// The tag as it appears in the XAML element and as it would be 
        /// searched in the XPath. By default this will be automatically 
        /// evaluated to be the Type name for RadControls.
        /// </summary>
        public override string XamlTag
        {
            // This tag must match the lower-cased element name used in XPath searches. If it is
            // changed, lookups for this control will fail.
            get { return "cartesiancustomannotation"; }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Assigns a reference to this element.  When an element
        /// is assigned a reference, it is able access properties
        /// to the live object and make modifications. This is a 
        /// mechanism internally used to implement automation 
        /// operations on elements.
        /// </summary>
        /// <param name="reference">The reference to the live automation object.</param>
        public override void AssignReference(AutomationReference reference)
        {
            // Nothing is cached here, so every property on this class reads live values.
            base.AssignReference(reference);
        }

        #endregion // Methods
    }
}
