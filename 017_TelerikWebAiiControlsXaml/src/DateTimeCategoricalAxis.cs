namespace Telerik.WebAii.Controls.Xaml
{
    using System.Collections.Generic;
    using System.Linq;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Same layout as the categorical axis: line values captured at assignment, labels, ticks and
    /// counts searched live on every read.
    /// </summary>
    public class DateTimeCategoricalAxis : Control
    {
        private double _X1Value;
        private double _X2Value;
        private double _Y1Value;
        private double _Y2Value;
        private double axisLineStrokeThickness;
        private Color axisLineColor;

        public DateTimeCategoricalAxis()
        {
        }

        /// <summary>
        /// Gets the X1 double value of the DateTimeCategoricalAxis Line.
        /// </summary>
        public double X1Value
        {
            get
            {
                return _X1Value;
            }
        }

        /// <summary>
        /// Gets the X2 double value of the DateTimeCategoricalAxis Line.
        /// </summary>
        public double X2Value
        {
            get
            {
                return _X2Value;
            }
        }

        /// <summary>
        /// Gets the Y1 double value of the DateTimeCategoricalAxis Line.
        /// </summary>
        public double Y1Value
        {
            get
            {
                return _Y1Value;
            }
        }

        /// <summary>
        /// Gets the Y2 double value of the DateTimeCategoricalAxis Line.
        /// </summary>
        public double Y2Value
        {
            get
            {
                return _Y2Value;
            }
        }

        /// <summary>
        /// Gets the stroke color of the DateTimeCategoricalAxis Line.
        /// </summary>
        public Color AxisLineColor
        {
            get
            {
                return axisLineColor;
            }
        }

        /// <summary>
        /// Gets the RGB stroke color value of the DateTimeCategoricalAxis Line.
        /// </summary>
        public string AxisLineColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(AxisLineColor);
            }
        }

        /// <summary>
        /// Gets the stroke thickness of the DateTimeCategoricalAxis Line.
        /// </summary>
        public double AxisLineStrokeThickness
        {
            get
            {
                return axisLineStrokeThickness;
            }
        }

        /// <summary>
        /// Gets all chart view labels from the current DateTimeCategoricalAxis.
        /// </summary>
        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                return Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets all visible chart view labels from the current DateTimeCategoricalAxis.
        /// </summary>
        public IList<ChartViewAxisLabel> VisibleLabels
        {
            get
            {
                // Keeps labels whose visibility text ends in "Visible", excluding Collapsed ones;
                // the list is rebuilt on each read.
                return Find.AllByType<TextBlock>().Where((label => label.Visibility.ToString().EndsWith("Visible"))).Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets the PanZoomBar of the current Date Time Axis.
        /// </summary>
        public PanZoomBar PanZoomBar
        {
            get
            {
                return Find.ByType<PanZoomBar>();
            }
        }

        /// <summary>
        /// Gets the number of all labels from the current DateTimeCategoricalAxis.
        /// </summary>
        public int LabelsCount
        {
            get
            {
                // Counting repeats the search, so two reads may differ if the axis redraws in
                // between.
                return Labels.Count;
            }
        }

        /// <summary>
        /// Gets the number of all visible labels from the current DateTimeCategoricalAxis.
        /// </summary>
        public int VisibleLabelsCount
        {
            get
            {
                return VisibleLabels.Count;
            }
        }

        /// <summary>
        /// Gets all chart view ticks from the current DateTimeCategoricalAxis.
        /// </summary>
        public IList<ChartViewAxisTick> Ticks
        {
            get
            {
                // Every Rectangle under this axis counts as a tick, including any not used as one.
                return Find.AllByType<Rectangle>().Select(tick => new ChartViewAxisTick(tick)).ToList();
            }
        }

        /// <summary>
        /// Gets all visible chart view ticks from the current DateTimeCategoricalAxis.
        /// </summary>
        public IList<ChartViewAxisTick> VisibleTicks
        {
            get
            {
                // Visible ticks use the same "Visible" suffix test as the labels.
                return Find.AllByType<Rectangle>().Where((tick => tick.Visibility.ToString().EndsWith("Visible"))).Select(tick => new ChartViewAxisTick(tick)).ToList();
            }
        }

        /// <summary>
        /// Gets the number of all ticks from the current DateTimeCategoricalAxis.
        /// </summary>
        public int TicksCount
        {
            get
            {
                return Ticks.Count;
            }
        }

        /// <summary>
        /// Gets the number of all visible ticks from the current DateTimeCategoricalAxis.
        /// </summary>
        public int VisibleTicksCount
        {
            get
            {
                return VisibleTicks.Count;
            }
        }

        /// <summary>
        /// Gets the content presenter of the DateTimeCategoricalAxis.
        /// </summary>
        public ChartViewContentPresenter TitlePresenter
        {
            get
            {
                // The first content presenter found is taken as the title and wrapped anew on each
                // read.
                return new ChartViewContentPresenter(Find.ByType<ContentPresenter>());
            }
        }

        public override string XamlTag
        {
            get { return "datetimecategoricalaxis"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // The first Line found is used as the axis line; its coordinates, thickness and colour
            // are fixed at this point until the reference is reassigned.
            var axisLine = Find.ByType<Line>();

            _X1Value = axisLine.X1;
            _X2Value = axisLine.X2;
            _Y1Value = axisLine.Y1;
            _Y2Value = axisLine.Y2;

            axisLineStrokeThickness = axisLine.StrokeThickness;

            var axisLineStroke = axisLine.Stroke as SolidColorBrush;
            // A non-solid stroke gives a null colour instead of an exception.
            axisLineColor = axisLineStroke == null ? null : axisLineStroke.Color;
        }
    }
}
