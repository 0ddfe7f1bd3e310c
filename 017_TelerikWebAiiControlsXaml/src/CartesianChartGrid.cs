using System.Collections.Generic;
using System.Linq;
using Line = ArtOfTest.WebAii.Silverlight.UI.Line;
using Rectangle = ArtOfTest.WebAii.Silverlight.UI.Rectangle;
using AutomationProperty = ArtOfTest.WebAii.Silverlight.AutomationProperty;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Proxy for the chart grid. It reads gridlines and striplines from the grid's visual tree, and
    /// reads or writes the major line settings on the control.
    /// </summary>
    public class CartesianChartGrid : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        /// <summary>
        /// Each name must match the grid control's property of the same name, and must have the
        /// value type declared here.
        /// </summary>
        private static AutomationProperty MajorLinesVisibilityProperty = new AutomationProperty("MajorLinesVisibility", typeof(string));
        private static AutomationProperty MajorXLineIntervalProperty = new AutomationProperty("MajorXLineInterval", typeof(int));
        private static AutomationProperty MajorYLineIntervalProperty = new AutomationProperty("MajorYLineInterval", typeof(int));

        #region Properties

        /// <summary>
        /// Gets the CartesianChart major gridlines collection
        /// </summary>
        public IList<ChartViewGridlines> Gridlines
        {
            get
            {
                // Every Line below the grid counts as a gridline. The search runs again on each
                // read.
                return this.Find.AllByType<Line>()
                       .Select(gridline => new ChartViewGridlines(gridline))
                       .ToList();
            }
        }

        /// <summary>
        /// Gets the CartesianChart major gridlines count
        /// </summary>
        public int GridlinesCount
        {
            // Counting repeats the whole search.
            get { return this.Gridlines.Count; }
        }

        /// <summary>
        /// Gets the CartesianChart striplines collection
        /// </summary>
        public IList<ChartViewStriplines> Striplines
        {
            get
            {
                // Every Rectangle below the grid counts as a stripline, and each read builds a new
                // list of wrappers.
                return this.Find.AllByType<Rectangle>()
                       .Select(stripline => new ChartViewStriplines(stripline))
                       .ToList();
            }
        }

        /// <summary>
        /// Gets the CartesianChart striplines count
        /// </summary>
        public int StriplinesCount
        {
            get { return this.Striplines.Count; }

        }

        /// <summary>
        /// Returns the XAML tag for this control. You will need this when finding 
        /// an element using Find.ByXPath.
        /// </summary>
        public override string XamlTag
        {
            get { return "cartesianchartgrid"; }
        }
        #endregion

        /// <summary>
        /// Associates a new reference object with this control proxy object
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            // ALWAYS call base.
            base.AssignReference(reference);
        }

        /// <summary>
        /// Gets or sets the visibility of the major lines in the CartesianChart grid.
        /// </summary>
        /// <value>The major lines visibility.</value>
        public string MajorLinesVisibility
        {
            get
            {
                // The value is returned as text, and the setter passes the given string through
                // unchanged.
                return this.GetProperty(MajorLinesVisibilityProperty).ToString();
            }
            set
            {
                this.SetProperty(MajorLinesVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the interval between the X-axis major lines in the CartesianChart grid.
        /// </summary>
        /// <value>The major X-line interval.</value>
        public int MajorXLineInterval
        {
            get
            {
                // The unboxing cast works only when the returned object is a boxed int. Any other
                // type throws InvalidCastException.
                return (int)this.GetProperty(MajorXLineIntervalProperty);
            }
            set
            {
                // The value is written into the running chart, so the grid changes while the test
                // runs.
                this.SetProperty(MajorXLineIntervalProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the interval between the Y-axis major lines in the CartesianChart grid.
        /// </summary>
        /// <value>The major Y-line interval.</value>
        public int MajorYLineInterval
        {
            get
            {
                return (int)this.GetProperty(MajorYLineIntervalProperty);
            }
            set
            {
                this.SetProperty(MajorYLineIntervalProperty, value);
            }
        }
    }
}
