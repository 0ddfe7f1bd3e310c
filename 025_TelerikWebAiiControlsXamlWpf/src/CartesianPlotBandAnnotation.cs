using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wraps a plot-band annotation. Its bands and labels are collected fresh on each read.
    /// </summary>
    public class CartesianPlotBandAnnotation : Control
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CartesianPlotBandAnnotation()
        {
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets the annotation PlotBand
        /// </summary>
        public IList<ChartViewPlotBand> PlotBand
        {
            get
            {

                // Every Rectangle under the annotation is wrapped as a plot band. The result is a
                // new list on each read, and it can be empty.
                return this.Find.AllByType<Rectangle>().Select(plotband => new ChartViewPlotBand(plotband)).ToList();
            }
        }

        /// <summary>
        /// Gets the annotation canvas index.
        /// </summary>
        public double CanvasZIndex
        {
            get { return base.GetAttachedProperty<double>("System.Windows.Controls.Panel", "ZIndex"); }
        }

        /// <summary>
        /// Gets the annotation labels
        /// </summary>
        public IList<ChartViewAxisLabel> Labels
        {
            get
            {

                // Every TextBlock is treated as a label. This is the same lookup the grid-line
                // annotation uses.
                return this.Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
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
            get { return "cartesianplotbandannotation"; }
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
