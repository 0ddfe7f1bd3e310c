using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    ///<summary>
    /// Represents a Windows Presentation Foundation (WPF) DateTimeContinuousAxis control.
    ///</summary>
    public class DateTimeContinuousAxis : Control
    {
        private double _X1Value;
        private double _X2Value;
        private double _Y1Value;
        private double _Y2Value;
        private double axisLineStrokeThickness;
        private Color axisLineColor;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// Creates a new instance of the WebAii DateTimeContinuousAxis control object.
        public DateTimeContinuousAxis()
            : base()
        {

        }

        /// <summary>
        /// Gets the x1 coordinate of the axis start point.
        /// </summary>
        public double X1Value
        {
            get
            {
                return _X1Value;
            }
        }

        /// <summary>
        /// Gets the x2 coordinate of the axis end point.
        /// </summary>
        public double X2Value
        {
            get
            {
                return _X2Value;
            }
        }

        /// <summary>
        /// Gets the y1 coordinate of the axis start point.
        /// </summary>
        public double Y1Value
        {
            get
            {
                return _Y1Value;
            }
        }

        /// <summary>
        /// Gets the y2 coordinate of the axis end point.
        /// </summary>
        public double Y2Value
        {
            get
            {
                return _Y2Value;
            }
        }

        /// <summary>
        /// Gets the color of the axis line.
        /// </summary>
        public Color AxisLineColor
        {
            get
            {
                return axisLineColor;
            }
        }

        /// <summary>
        /// Gets the value of the color of the axis line.
        /// </summary>
        public string AxisLineColorValue
        {
            get
            {
                // Formats the color snapshot taken in AssignReference, not the live stroke.
                return Helper.GetColorRGBPatternValue(AxisLineColor);
            }
        }

        /// <summary>
        /// Gets the thickness of the axis line.
        /// </summary>
        public double AxisLineStrokeThickness
        {
            get
            {
                return axisLineStrokeThickness;
            }
        }

        /// <summary>
        /// Gets a list of all labels.
        /// </summary>
        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                // Every TextBlock under the axis is wrapped as a label, with no filtering by role.
                // The tree is searched again on each access.
                return this.Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Select
                    (
                        label => new ChartViewAxisLabel(label)
                    ).ToList();
            }
        }

        /// <summary>
        /// Gets a list of all visible labels.
        /// </summary>
        public IList<ChartViewAxisLabel> VisibleLabels
        {
            get
            {
                // The suffix match on the Visibility text keeps "Visible" and drops "Collapsed" or
                // "Hidden".
                return this.Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Where
                    (
                        label => label.Visibility.ToString().EndsWith("Visible")
                    ).Select
                    (
                        label => new ChartViewAxisLabel(label)
                    ).ToList();
            }
        }

        ///<summary>
        /// Gets the PanZoomBar of the axis.
        ///</summary>
        public PanZoomBar PanZoomBar
        {
            get
            {
                // Searched on each access and returns the first PanZoomBar found under the axis.
                return this.Find.ByType<PanZoomBar>();
            }
        }

        /// <summary>
        /// Gets the number of labels.
        /// </summary>
        public int LabelsCount
        {
            get
            {
                // Builds the full label list only to count it, so each read repeats the tree
                // search.
                return this.Labels.Count;
            }
        }

        /// <summary>
        /// Gets the number of visible labels.
        /// </summary>
        public int VisibleLabelsCount
        {
            get
            {
                return this.VisibleLabels.Count;
            }
        }

        /// <summary>
        /// Gets a list of all axis ticks.
        /// </summary>
        public IList<ChartViewAxisTick> Ticks
        {
            get
            {
                // Every Rectangle under the axis is treated as a tick, with no further filter.
                return this.Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.Rectangle>().Select
                    (
                        tick => new ChartViewAxisTick(tick)
                    ).ToList();
            }
        }

        /// <summary>
        /// Gets a list of all visible ticks.
        /// </summary>
        public IList<ChartViewAxisTick> VisibleTicks
        {
            get
            {
                return this.Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.Rectangle>().Where
                    (
                        tick => tick.Visibility.ToString().EndsWith("Visible")
                    ).Select
                    (
                        tick => new ChartViewAxisTick(tick)
                    ).ToList();
            }
        }

        /// <summary>
        /// Gets the number of ticks.
        /// </summary>
        public int TicksCount
        {
            get
            {
                return this.Ticks.Count;
            }
        }

        /// <summary>
        /// Gets the number of visible ticks.
        /// </summary>
        public int VisibleTicksCount
        {
            get
            {
                return this.VisibleTicks.Count;
            }
        }

        ///<summary>
        /// Gets a ChartViewContentPresenter representing the title presenter of the axis.
        ///</summary>
        public ChartViewContentPresenter TitlePresenter
        {
            get
            {
                // Wraps the first ContentPresenter found under the axis, searched again on every
                // read.
                return new ChartViewContentPresenter(this.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.ContentPresenter>());
            }
        }

        /// <summary>
        /// Gets the xaml tag that represents the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Tag name this wrapper is matched against.
                return "datetimecontinuousaxis";
            }
        }

        /// <summary>
        /// Assigns the specified automation reference to the ChartView DateTimeContinuousAxis control.
        /// </summary>
        /// <param name="reference">The new automation reference for the control.</param>        
        public override void AssignReference(AutomationReference reference)
        {
            // The base call must come first, because every Find search below relies on the
            // reference it assigns.
            base.AssignReference(reference);

            // Geometry, thickness and color are captured once here from the first Line under the
            // axis. The getters return these snapshots, so later layout changes only show after a
            // reference is assigned again.
            Line axisLine = this.Find.ByType<Line>();

            _X1Value = axisLine.X1;
            _X2Value = axisLine.X2;
            _Y1Value = axisLine.Y1;
            _Y2Value = axisLine.Y2;
            axisLineStrokeThickness = axisLine.StrokeThickness;

            // Only a SolidColorBrush stroke yields a color. Any other brush leaves AxisLineColor
            // null.
            SolidColorBrush strokeValue = axisLine.Stroke as SolidColorBrush;
            axisLineColor = strokeValue == null ? null : strokeValue.Color;           
        }
    }
}
