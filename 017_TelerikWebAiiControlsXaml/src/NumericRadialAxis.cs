/*
 * Wraps a numeric radial axis element for tests, exposing its circular axis line, labels, ticks
 * and title. The ellipse's actual height, actual width, stroke thickness and solid stroke color
 * are copied into fields once, inside AssignReference. Later changes to the drawn axis do not
 * reach the getters. Labels and ticks are every TextBlock and Rectangle under the element, found
 * again on each access, and the counts are the sizes of those freshly built lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class NumericRadialAxis : Control
    {
        private double radialAxisLineHeight;
        private double radialAxisLineWidth;
        private double radialAxisLineStrokeThickness;
        private Color radialAxisLineColor;

        public NumericRadialAxis() { }

        public double RadialAxisLineHeight
        {
            get { return radialAxisLineHeight; }
        }

        public double RadialAxisLineWidth
        {
            get { return radialAxisLineWidth; }
        }

        public Color RadialAxisLineColor
        {
            get { return radialAxisLineColor; }
        }

        public String RadialAxisLineColorValue
        {
            get { return Helper.GetColorRGBPatternValue(this.RadialAxisLineColor); }
        }

        public double RadialAxisLineStrokeThickness
        {
            get { return radialAxisLineStrokeThickness; }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get { return Find.AllByType<TextBlock>().Select<TextBlock, ChartViewAxisLabel>(label => new ChartViewAxisLabel(label)).ToList(); }
        }

        public Int32 LabelsCount
        {
            get { return this.Labels.Count; }
        }

        public IList<ChartViewAxisTick> Ticks
        {
            // Every Rectangle under the axis is taken as a tick, with nothing cached between
            // calls.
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
            get { return "numericradialaxis"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Only the first Ellipse found is treated as the axis line; any later ellipses are
            // ignored.
            var axis = Find.ByType<Ellipse>();
            this.radialAxisLineHeight = axis.ActualHeight;
            this.radialAxisLineWidth = axis.ActualWidth;
            this.radialAxisLineStrokeThickness = axis.StrokeThickness;
            var _brush = axis.Stroke as SolidColorBrush;
            // A gradient or absent stroke yields a null color instead of a value.
            this.radialAxisLineColor = _brush == null ? null : _brush.Color;
        }
    }
}
