/*
 * Wraps a chart's grid element for UI automation. It exposes the grid lines and strip rectangles
 * as lists, plus three grid settings that are read from and written to the live control through
 * automation properties. The list properties search the grid's descendants on every access and
 * wrap each element they find. So the count properties repeat that whole search and report the
 * tree as it is at the moment of reading.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Linq;
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Line = ArtOfTest.WebAii.Controls.Xaml.Wpf.Line;
    using Rectangle = ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle;
	
	public class CartesianChartGrid : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public CartesianChartGrid() : base() {}
		
		public IList<ChartViewGridlines> Gridlines
        {
		    get
            {
                // Every Line under the grid becomes one ChartViewGridlines wrapper. Nothing is
                // cached, so two reads can differ if the chart redrew between them.
                return this.Find.AllByType<Line>().Select(
                    gridline =>
                    {
                        return new ChartViewGridlines(gridline);
                    }).ToList();
            }
		}

        public int GridlinesCount
        {
            get
            {
                return this.Gridlines.Count;
            }
        }

        public IList<ChartViewStriplines> Striplines
        {
            get
            {
                // Each Rectangle under the grid is taken as a strip line, one wrapper per
                // rectangle.
                return this.Find.AllByType<Rectangle>().Select(
                    stripline =>
                    {
                        return new ChartViewStriplines(stripline);
                    }).ToList();
            }
        }

        public int StriplinesCount
        {
            get
            {
                return this.Striplines.Count;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "cartesianchartgrid";
            }
        }
		
		public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
		
		/// <summary>
		/// Each descriptor pairs the property name on the live control with the .NET type its value
		/// is read as.
		/// </summary>
		private static AutomationProperty MajorLinesVisibilityProperty = new AutomationProperty("MajorLinesVisibility", typeof(string));

        private static AutomationProperty MajorXLineIntervalProperty = new AutomationProperty("MajorXLineInterval", typeof(int));

        private static AutomationProperty MajorYLineIntervalProperty = new AutomationProperty("MajorYLineInterval", typeof(int));

        public string MajorLinesVisibility
        {
            get
            {
                // The value comes back as an object and is turned into text with ToString, so
                // callers get its string form rather than a typed visibility value.
                return GetProperty(CartesianChartGrid.MajorLinesVisibilityProperty).ToString();
            }

            set
            {
                this.SetProperty(CartesianChartGrid.MajorLinesVisibilityProperty, value);
            }
        }

		public int MajorXLineInterval
        {
            get
            {
                // This is an unboxing cast: the fetched object must be a boxed int, or the cast
                // throws InvalidCastException.
                return (int)GetProperty(CartesianChartGrid.MajorXLineIntervalProperty);
            }

            set
            {
                this.SetProperty(CartesianChartGrid.MajorXLineIntervalProperty, value);
            }
        }

		public int MajorYLineInterval
        {
            get
            {
                return (int)GetProperty(CartesianChartGrid.MajorYLineIntervalProperty);
            }

            set
            {
                this.SetProperty(CartesianChartGrid.MajorYLineIntervalProperty, value);
            }
        }
	}
}
