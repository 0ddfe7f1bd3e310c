using System;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region ChartSeriesStepArea

    #region Class Definition
    /// <summary>
    /// Represents the StepAreaChartSeries in a Chart. (NOT COMPLETE)
    /// </summary>
    public class ChartSeriesStepArea : ContentControl
    {
        #region Fields (5)

        private static AutomationProperty endPointXProperty = new AutomationProperty(
            "EndPointX",
            typeof(double));

        private static AutomationProperty endPointYProperty = new AutomationProperty(
            "EndPointY",
            typeof(double));

        private static AutomationProperty startPointXProperty = new AutomationProperty(
            "StartPointX",
            typeof(double));

        private static AutomationProperty startPointYProperty = new AutomationProperty(
            "StartPointY",
            typeof(double));

        private Color color = null;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Step Area Chart Series class.
        /// </summary>
        public ChartSeriesStepArea()
            : base()
        {
        }

        #endregion

        #region Properties (10)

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
                // Stays zero for the first series (index 0), so its label index is only its own
                // sibling position.
                int elementCount = 0;
                //for other series, index have to be added with the element count of the children of its previous series
                if (elementList.Count() > 0)
                {
                    // Each earlier series contributes the child count of its first grandchild, so
                    // labels of all earlier series are skipped. Example: two earlier series with 4
                    // and 3 points and a sibling index of 2 give label index 9.
                    elementCount = (from c in Parent("ChartPanel").Children.Take(seriesOrder)
                                    select c.Children[0].Children[0])
                                   .Sum(c => c.Children.Count);
                }
                // The sibling position picks this point's label inside the run of labels owned by
                // this series.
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
        /// Returns -1 when the nearest "Series" ancestor is not a direct child of the ChartPanel,
        /// which makes Take yield nothing in LabelText.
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
                // Enum.Parse is case-sensitive, so this throws unless ChartTypes has a member
                // spelled exactly like the XAML tag.
                return (ChartTypes)Enum.Parse(typeof(ChartTypes), this.XamlTag);
            }
        }


        public double StartPointX
        {
            get
            {
                // The unboxing cast throws if the automation property comes back null or not as a
                // double.
                return (double)GetProperty(startPointXProperty);
            }
            set
            {
                SetProperty(startPointXProperty, value);
            }
        }

        public double StartPointY
        {
            get
            {
                return (double)GetProperty(startPointYProperty);
            }
            set
            {
                SetProperty(startPointYProperty, value);
            }
        }

        public double EndPointX
        {
            get
            {
                return (double)GetProperty(endPointXProperty);
            }
            set
            {
                SetProperty(endPointXProperty, value);
            }
        }

        public double EndPointY
        {
            get
            {
                return (double)GetProperty(endPointYProperty);
            }
            set
            {
                SetProperty(endPointYProperty, value);
            }
        }


        /// <summary>
        /// Stays null until AssignReference has run, and also when the rectangle fill is not a
        /// solid brush.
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
        public string StepAreaSeriesColorValue
        {
            get
            {
                // Reads the cached colour, so the value reflects the fill at the time the
                // reference was assigned.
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
            // The "as" cast yields null for gradient or other non-solid fills, which is kept as a
            // null colour instead of throwing.
            SolidColorBrush ColorBrush = Find.ByName<Rectangle>("PART_AreaRectangle").Fill as SolidColorBrush;
            this.color = (ColorBrush == null) ? null : ColorBrush.Color;
        }

        #endregion Public Methods

        #region Protected Methods (1)

        /// <summary>
        /// Also used by ChartType, so this tag must match a ChartTypes member name.
        /// </summary>
        public override string XamlTag
        {
            get { return "steparea"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
