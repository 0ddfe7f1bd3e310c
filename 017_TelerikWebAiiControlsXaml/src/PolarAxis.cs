/*
 * Wraps a polar axis element so tests can check its straight axis line, labels, ticks and title.
 * AssignReference takes the first Line under the element and copies its end points, stroke
 * thickness and solid stroke color into fields. The getters return those fields unchanged, so they
 * keep the values from the moment the reference was assigned. Labels, ticks and the title are
 * looked up again on each get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class PolarAxis : Control
    {
        /// <summary>
        /// Together with the next three fields, holds the X1, X2, Y1 and Y2 end points of the axis
        /// Line, which are set only in AssignReference.
        /// </summary>
        private Double _X1Value;
        private Double _X2Value;
        private Double _Y1Value;
        private Double _Y2Value;
        private double axisLineStrokeThickness;
        private Color axisLineColor;

        public PolarAxis() { }

        public Double X1Value
        {
            get { return _X1Value; }
        }

        public Double X2Value
        {
            get { return _X2Value; }
        }

        public Double Y1Value
        {
            get { return _Y1Value; }
        }

        public Double Y2Value
        {
            get { return _Y2Value; }
        }

        public Color AxisLineColor
        {
            get { return axisLineColor; }
        }

        public String AxisLineColorValue
        {
            get { return Helper.GetColorRGBPatternValue(this.AxisLineColor); }
        }

        public double AxisLineStrokeThickness
        {
            get { return axisLineStrokeThickness; }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get { return Find.AllByType<TextBlock>().Select<TextBlock, ChartViewAxisLabel>(label => new ChartViewAxisLabel(label)).ToList(); }
        }

        public Int32 LabelsCount
        {
            // Reports one less than the number of TextBlocks found. With six TextBlocks under the
            // axis it returns 5, while Labels still holds all six.
            get { return this.Labels.Count - 1; }
        }

        public IList<ChartViewAxisTick> Ticks
        {
            get { return Find.AllByType<Rectangle>().Select<Rectangle, ChartViewAxisTick>(tick => new ChartViewAxisTick(tick)).ToList(); }
        }

        public Int32 TicksCount
        {
            get { return this.Ticks.Count; }
        }

        public ChartViewContentPresenter TitlePresenter
        {
            get { return new ChartViewContentPresenter(this.Find.ByType<ContentPresenter>()); }
        }

        public override string XamlTag
        {
            get { return "polaraxis"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            var axis = Find.ByType<Line>();
            this._X1Value = axis.X1;
            this._X2Value = axis.X2;
            this._Y1Value = axis.Y1;
            this._Y2Value = axis.Y2;
            this.axisLineStrokeThickness = axis.StrokeThickness;
            var _brush = axis.Stroke as SolidColorBrush;
            // Null when the stroke is missing or is not a SolidColorBrush.
            this.axisLineColor = _brush == null ? null : _brush.Color;
        }
    }
}
