using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wraps a grid-line annotation. Its lines and labels are collected fresh on each read.
    /// </summary>
    public class CartesianGridLineAnnotation : Control
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CartesianGridLineAnnotation()
        {
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets the annotation lines.
        /// </summary>
        public IList<ChartViewGridlines> Gridlines
        {
            get
            {

                // Every Line under the annotation becomes a grid line. A new list is built on each
                // access, and it is empty when the annotation has no lines.
                return this.Find.AllByType<Line>().Select(gridline => new ChartViewGridlines(gridline)).ToList();
            }
        }

        /// <summary>
        /// Gets the annotation labels
        /// </summary>
        public IList<ChartViewAxisLabel> Labels
        {
            get
            {

                // Every TextBlock under the annotation is treated as a label, in the order it
                // appears in the tree.
                return this.Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets the annotation canvas index.
        /// </summary>
        public double CanvasZIndex
        {
            // The z-order is read from the annotation element itself.
            get { return base.GetAttachedProperty<double>("System.Windows.Controls.Panel", "ZIndex"); }
        }

        /// <summary>
        /// The tag as it appears in the XAML element and as it would be 
        /// searched in the XPath. By default this will be automatically 
        /// evaluated to be the Type name for RadControls.
        /// </summary>
        public override string XamlTag
        {
            // This must match the element name used in XPath searches, or the annotation will not
            // be found.
            get { return "cartesiangridlineannotation"; }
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
            base.AssignReference(reference);
        }

        #endregion // Methods
    }
}
