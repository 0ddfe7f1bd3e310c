/*
 * Wraps a categorical radial axis element so tests can read its circular axis line, labels, ticks
 * and title. AssignReference reads the line's size, stroke thickness and solid stroke color once,
 * from the first Ellipse under the element, and stores them in fields. The plain getters return
 * those fields, so they show the element as it was when the reference was assigned. Labels, ticks
 * and the title presenter are searched afresh on every get, and each count property builds a new
 * list just to count it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class CategoricalRadialAxis : Control
    {
        /// <summary>
        /// Set only by AssignReference, so it stays zero until a reference is assigned; the same
        /// holds for the other three fields.
        /// </summary>
        private double radialAxisLineHeight;
        private double radialAxisLineWidth;
        private double radialAxisLineStrokeThickness;
        private Color radialAxisLineColor;

        public CategoricalRadialAxis() { }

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
            // Every TextBlock under the axis is taken as a label, and each call returns a new
            // list.
            get { return Find.AllByType<TextBlock>().Select<TextBlock, ChartViewAxisLabel>(label => new ChartViewAxisLabel(label)).ToList(); }
        }

        public Int32 LabelsCount
        {
            get { return this.Labels.Count; }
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
            get { return "categoricalradialaxis"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            var axis = Find.ByType<Ellipse>();
            this.radialAxisLineHeight = axis.ActualHeight;
            this.radialAxisLineWidth = axis.ActualWidth;
            this.radialAxisLineStrokeThickness = axis.StrokeThickness;
            var _brush = axis.Stroke as SolidColorBrush;
            // If the stroke is missing or is not a SolidColorBrush, the color is left null, and
            // RadialAxisLineColorValue then passes null to Helper.
            this.radialAxisLineColor = _brush == null ? null : _brush.Color;
        }
    }
}
