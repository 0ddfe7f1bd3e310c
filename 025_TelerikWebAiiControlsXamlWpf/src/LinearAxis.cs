/*
 * Gives test code read access to a chart linear axis: the endpoint coordinates, stroke thickness
 * and solid color of its axis line, its labels and ticks, its title presenter and its pan-zoom
 * bar. Line values are captured once in AssignReference from the Line found inside the axis, so
 * the matching getters return a snapshot and yield zeros and null before that call. The collection
 * properties search the axis subtree afresh on every read, and every count property re-runs that
 * search through its list.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using Keyboard = System.Windows.Input.Keyboard;
using Key = System.Windows.Input.Key;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LinearAxis : Control
    {
        #region Variables

        /// <summary>
        /// Captured from the axis line in AssignReference and not updated afterwards.
        /// </summary>
        private double _X1Value;
        private double _X2Value;
        private double _Y1Value;
        private double _Y2Value;
        private double axisLineStrokeThickness;
        /// <summary>
        /// Stays null when the stroke is not a SolidColorBrush.
        /// </summary>
        private Color axisLineColor;


        #endregion


        #region Constructors

        public LinearAxis()
        {
        }

        #endregion

        #region Functionality

        public double X1Value
        {
            get
            {
                return _X1Value;
            }
        }

        public double X2Value
        {
            get
            {
                return _X2Value;
            }
        }

        public double Y1Value
        {
            get
            {
                return _Y1Value;
            }
        }

        public double Y2Value
        {
            get
            {
                return _Y2Value;
            }
        }

        public Color AxisLineColor
        {
            get
            {
                return axisLineColor;
            }
        }

        public string AxisLineColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(AxisLineColor);
            }
        }

        public double AxisLineStrokeThickness
        {
            get
            {
                return axisLineStrokeThickness;
            }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                // Includes hidden and collapsed TextBlocks as well; compare VisibleLabels.
                return (from label in Find.AllByType<TextBlock>()
                        select new ChartViewAxisLabel(label)).ToList();
            }
        }

        public IList<ChartViewAxisLabel> VisibleLabels
        {
            get
            {
                // A label passes when its Visibility string ends with "Visible"; "Collapsed" and
                // "Hidden" do not match.
                return (from label in (from label in Find.AllByType<TextBlock>()
                                       where label.Visibility.ToString().EndsWith("Visible")
                                       select label)
                        select new ChartViewAxisLabel(label)).ToList();
            }
        }
        public PanZoomBar PanZoomBar
        {
            get
            {
                // Looked up again on every read rather than kept in a field.
                return Find.ByType<PanZoomBar>();
            }
        }


        public int LabelsCount
        {
            get
            {
                return Labels.Count;
            }
        }


        public int VisibleLabelsCount
        {
            get
            {
                return VisibleLabels.Count;
            }
        }

        public IList<ChartViewAxisTick> Ticks
        {
            get
            {
                // All Rectangle descendants are treated as ticks, so VisibleTicks is the filtered
                // subset of this list.
                return (from tick in Find.AllByType<Rectangle>()
                        select new ChartViewAxisTick(tick)).ToList();
            }
        }

        public IList<ChartViewAxisTick> VisibleTicks
        {
            get
            {
                return (from tick in (from tick in Find.AllByType<Rectangle>()
                                      where tick.Visibility.ToString().EndsWith("Visible")
                                      select tick)
                        select new ChartViewAxisTick(tick)).ToList();
            }
        }

        public int TicksCount
        {
            get
            {
                // Builds the whole Ticks list just to count it; for example 12 rectangles under
                // the axis give 12.
                return Ticks.Count;
            }
        }

        public int VisibleTicksCount
        {
            get
            {
                return VisibleTicks.Count;
            }
        }

        public ChartViewContentPresenter TitlePresenter
        {
            get
            {
                // Wraps whichever ContentPresenter Find.ByType returns from the axis subtree.
                return new ChartViewContentPresenter(Find.ByType<ContentPresenter>());
            }
        }

        #endregion


        public override string XamlTag
        {
            get
            {
                return "linearaxis";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            // Kept before the Find call below, which searches within this axis element.
            base.AssignReference(reference);

            var axisLine = Find.ByType<Line>();

            _X1Value = axisLine.X1;
            _X2Value = axisLine.X2;
            _Y1Value = axisLine.Y1;
            _Y2Value = axisLine.Y2;

            axisLineStrokeThickness = axisLine.StrokeThickness;

            // A non-solid stroke, such as a gradient brush, leaves the color null, which
            // AxisLineColorValue then passes on to the helper.
            var linearLineColor = axisLine.Stroke as SolidColorBrush;
            axisLineColor = linearLineColor == null ? null : linearLineColor.Color;
        }

    }
}
