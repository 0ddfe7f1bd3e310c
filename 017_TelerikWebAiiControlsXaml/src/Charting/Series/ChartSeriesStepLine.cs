using System;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region ChartSeriesStepLine

    #region Class Definition
    /// <summary>
    /// Represents the StepLineChartSeries in a Chart. (NOT COMPLETE)
    /// </summary>
    public class ChartSeriesStepLine : ContentControl
    {
        #region Fields (1)

        private Color color = null;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Step Line Chart Series class.
        /// </summary>
        public ChartSeriesStepLine()
            : base()
        {
        }

        #endregion

        #region Properties (5)

        /// <summary>
        /// Gets the Label Text value of a chart series
        /// </summary>
        public virtual string LabelText
        {
            get
            {
                // SeriesIndex is read once so both Take calls below use the same series position.
                int seriesOrder = SeriesIndex;
                /* e.g. second stacked line series has a
                 * y-coordinate on chart, which place the 
                 * label in the left of the chart region.
                 * Therefore, we need to locate the proper index. 
                 * It can be only found when the index of a series is 
                 * available.*/
                var elementList = Parent("ChartPanel").Children.Take(seriesOrder);
                // Stays zero for the first series, so its label index is only its own sibling
                // position.
                int elementCount = 0;
                //for other series, index have to be added with the element count of the children of its previous series
                if (elementList.Count() > 0)
                {
                    // Sums the child count of each earlier series' first grandchild to skip their
                    // labels; for example 5 and 2 points before, sibling index 1, give label 8.
                    elementCount = (from c in Parent("ChartPanel").Children.Take(seriesOrder)
                                    select c.Children[0].Children[0])
                                   .Sum(c => c.Children.Count);
                }
                elementCount += AbsoluteSiblingTagIndex;
                // Throws if the computed index is past the end of the LabelsPanel children.
                return Parent("ClipPanel").Find.ByType("LabelsPanel").Children[elementCount].Find.ByType<TextBlock>().Text;
            }
        }

        public int SeriesIndex
        {
            get
            {
                return FindXIndex();
            }
        }

        /// <summary>
        /// Returns -1 when the "Series" ancestor is not a direct child of the ChartPanel.
        /// </summary>
        private int FindXIndex()
        {
            FrameworkElement chartPanelList = Parent("ChartPanel");
            /*To get current series index, we need to first find all the series then obtain the index of current series.*/
            /*We cannot simply use Parent(1) to find the series, since some series are clipped by other series panels. Therefore, 
             * we should locate the series by the recognition of cliped panels.*/
            FrameworkElement series = Parent("Series"); // refers to the series panels
            return chartPanelList.Children.IndexOf(series);
        }

        /// <summary>
        /// Finds the chart type.
        /// </summary>
        public ChartTypes ChartType
        {
            get
            {
                // Throws unless ChartTypes has a member spelled exactly like the XAML tag.
                return (ChartTypes)Enum.Parse(typeof(ChartTypes), this.XamlTag);
            }
        }

        /// <summary>
        /// Null until AssignReference has run or when neither the line stroke nor fill is a solid brush.
        /// </summary>
        public Color Color
        {
            get
            {
                return color;
            }
        }

        /// <summary>
        /// Gets the Colorvalue of a series in Rgb pattern
        /// </summary>
        public string StepLineSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        #endregion Properties

        #region Methods (2)

        #region Public Methods (1)

        //Add more register appoarch to avoid interference with series panel.
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // The colour comes from the line's stroke, else its Fill; if neither is solid the colour
            // is null.
            Line lineGeometry = Find.ByName<Line>("PART_LineGeometry");
            SolidColorBrush ColorBrush = (lineGeometry.Stroke as SolidColorBrush) ?? (lineGeometry.Fill as SolidColorBrush);
            this.color = (ColorBrush == null) ? null : ColorBrush.Color;
        }

        #endregion Public Methods

        #region Protected Methods (1)

        public override string XamlTag
        {
            // Also used by ChartType, so this tag must match a ChartTypes member name.
            get { return "stepline"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
