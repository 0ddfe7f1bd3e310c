using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wraps a categorical axis. The axis line's geometry, thickness and colour are captured once
    /// when the reference is assigned, while labels, ticks and the title are searched again on
    /// every read.
    /// </summary>
    public class CategoricalAxis : Control
    {
        #region Fields

        private double _X1Value;
        private double _X2Value;
        private double _Y1Value;
        private double _Y2Value;
        private double axisLineStrokeThickness;
        private Color axisLineColor;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CategoricalAxis()
        {
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets the axis trackball start X value.
        /// </summary>
        public double X1Value
        {
            // This is a value captured in AssignReference, so it goes stale if the axis is laid
            // out again without the reference being reassigned.
            get { return _X1Value; }
        }

        /// <summary>
        /// Gets the axis trackball end X value.
        /// </summary>
        public double X2Value
        {
            get { return _X2Value; }
        }

        /// <summary>
        /// Gets the axis trackball start Y value.
        /// </summary>
        public double Y1Value
        {
            get { return _Y1Value; }
        }

        /// <summary>
        /// Gets the axis trackball end Y value.
        /// </summary>
        public double Y2Value
        {
            get { return _Y2Value; }
        }

        /// <summary>
        /// Gets the axis Line color Color value.
        /// </summary>
        public Color AxisLineColor
        {
            get { return this.axisLineColor; }
        }

        /// <summary>
        /// Gets the axis Line color RBKColor value in RGBPpattern format.        
        /// </summary>
        public string AxisLineColorValue
        {
            // The colour is taken from the snapshot captured in AssignReference and passed to a
            // helper to produce a formatted text value.
            get { return Helper.GetColorRGBPatternValue(this.AxisLineColor); }
        }

        /// <summary>
        /// Gets the axis line thickness value.     
        /// </summary>
        public double AxisLineStrokeThickness
        {
            get { return this.axisLineStrokeThickness; }
        }

        /// <summary>
        /// Gets the Labels.
        /// </summary>
        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                return this.Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets the visible Labels.
        /// </summary>
        public IList<ChartViewAxisLabel> VisibleLabels
        {
            get
            {
                // The EndsWith("Visible") check on the enum text is what counts as visible.
                // Collapsed and Hidden do not match, so only Visible passes.
                return this.Find.AllByType<TextBlock>().Where(label => label.Visibility.ToString().EndsWith("Visible")).Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets the PanZoomBar.
        /// </summary>
        public PanZoomBar PanZoomBar
        {
            get
            {
                return this.Find.ByType<PanZoomBar>();
            }
        }

        /// <summary>
        /// Gets the Labels count.
        /// </summary>
        public int LabelsCount
        {
            get
            {
                // Each count runs a full tree search and builds a new list before counting it.
                return this.Labels.Count;
            }
        }

        /// <summary>
        /// Gets the visible Labels count.
        /// </summary>
        public int VisibleLabelsCount
        {
            get
            {
                return this.VisibleLabels.Count;
            }
        }

        /// <summary>
        /// Gets the Ticks.
        /// </summary>
        public IList<ChartViewAxisTick> Ticks
        {
            get
            {
                // Every Rectangle under the axis is counted as a tick. Any other Rectangle in the
                // template would be counted as well.
                return this.Find.AllByType<Rectangle>().Select(tick => new ChartViewAxisTick(tick)).ToList();
            }
        }

        /// <summary>
        /// Gets the visible Ticks.
        /// </summary>
        public IList<ChartViewAxisTick> VisibleTicks
        {
            get
            {
                // Ticks are filtered by visibility in the same way as labels, so a tick marked
                // Visible passes even if a parent is collapsed.
                return this.Find.AllByType<Rectangle>().Where(tick => tick.Visibility.ToString().EndsWith("Visible")).Select(tick => new ChartViewAxisTick(tick)).ToList();
            }
        }

        /// <summary>
        /// Gets the Ticks count.
        /// </summary>
        public int TicksCount
        {
            get
            {
                return this.Ticks.Count;
            }
        }

        /// <summary>
        /// Gets the visible Ticks count.
        /// </summary>
        public int VisibleTicksCount
        {
            get
            {
                return this.VisibleTicks.Count;
            }
        }

        /// <summary>
        /// Gets the Title Presenter.
        /// </summary>
        public ChartViewContentPresenter TitlePresenter
        {
            get
            {
                // The title is the first ContentPresenter found in the axis subtree, wrapped in a
                // new object on each read.
                return new ChartViewContentPresenter(this.Find.ByType<ContentPresenter>());
            }
        }

        /// <summary>
        /// The tag as it appears in the XAML element and as it would be 
        /// searched in the XPath. By default this will be automatically 
        /// evaluated to be the Type name for RadControls.
        /// </summary>
        public override string XamlTag
        {
            get { return "categoricalaxis"; }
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

            // The first Line in the subtree is taken as the axis line. If the axis has no line,
            // axisLine is null and the reads below throw.
            Line axisLine = this.Find.ByType<Line>();

            // The coordinates are copied now, so later reads of the X and Y values do not touch
            // the live element.
            this._X1Value = axisLine.X1;
            this._X2Value = axisLine.X2;
            this._Y1Value = axisLine.Y1;
            this._Y2Value = axisLine.Y2;

            this.axisLineStrokeThickness = axisLine.StrokeThickness;

            SolidColorBrush brush = axisLine.Stroke as SolidColorBrush;
            // Only a solid brush yields a colour. Gradient or other brushes are treated the same
            // as having no brush.
            this.axisLineColor = brush == null ? null : brush.Color;
        }

        #endregion // Methods
    }
}
