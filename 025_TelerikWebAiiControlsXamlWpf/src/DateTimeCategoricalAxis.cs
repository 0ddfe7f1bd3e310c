using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wraps a date-time categorical axis and has the same structure as CategoricalAxis. The axis
    /// line is captured once in AssignReference, while labels, ticks and the title are searched
    /// again on every read.
    /// </summary>
    public class DateTimeCategoricalAxis : Control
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
        public DateTimeCategoricalAxis()
        {
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets the axis trackball start X value.
        /// </summary>
        public double X1Value
        {
            // This is a snapshot from AssignReference, so it is not refreshed when the axis is
            // laid out again.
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
            // This formats the colour captured in AssignReference, so it shows the stroke as it
            // was when the reference was assigned.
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
                // Only labels whose Visibility text ends in "Visible" are kept, which excludes
                // Collapsed and Hidden.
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
                // Each count runs the search again and builds a new list before counting it.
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
                // Every Rectangle in the axis subtree is counted as a tick, including any
                // Rectangle the template adds that is not a tick.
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
                // Ticks are filtered by their own Visibility only, without regard to whether a
                // parent is collapsed.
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
                // The first ContentPresenter in the subtree is taken as the title and wrapped anew
                // on each read.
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
            // This must match the element name used in XPath searches, or the axis will not be
            // found.
            get { return "datetimecategoricalaxis"; }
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

            // The first Line found is treated as the axis line. If there is none, axisLine is null
            // and the reads below throw.
            Line axisLine = this.Find.ByType<Line>();

            // The geometry is copied once here, so the coordinate properties always return these
            // values until the reference is assigned again.
            this._X1Value = axisLine.X1;
            this._X2Value = axisLine.X2;
            this._Y1Value = axisLine.Y1;
            this._Y2Value = axisLine.Y2;

            this.axisLineStrokeThickness = axisLine.StrokeThickness;

            SolidColorBrush brush = axisLine.Stroke as SolidColorBrush;
            // A null colour is stored when the stroke is not a solid brush, including when there
            // is no stroke at all.
            this.axisLineColor = brush == null ? null : brush.Color;
        }

        #endregion // Methods
    }
}
