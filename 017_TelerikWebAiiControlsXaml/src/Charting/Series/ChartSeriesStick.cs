/*
 * Wraps a stick-series chart element for automation and exposes its three named ParametricLine
 * parts: the vertical, open and close lines. It also keeps a colour and start and end points that
 * are read from those parts. AssignReference must run before Color, StartPoint or EndPoint hold
 * anything. Until it runs, Color is null and the points keep their default values. The line-part
 * properties search the visual tree again on every read.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region ChartSeriesStick

    #region Class Definition
    /// <summary>
    /// Represents the StickChartSeries in a Chart. (NOT COMPLETE)
    /// </summary>
    public class ChartSeriesStick : ContentControl
    {
        #region Fields (1)

        /// <summary>
        /// Only AssignReference sets this field, and it stays null when the line part's Fill is not
        /// a SolidColorBrush.
        /// </summary>
        private Color color = null;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Stick Chart Series class.
        /// </summary>
        public ChartSeriesStick()
            : base()
        {
        }

        #endregion

        #region Properties (8)

        /// <summary>
        /// Finds the chart type.
        /// </summary>
        public ChartTypes ChartType
        {
            get
            {
                // Enum.Parse is case-sensitive here, so it throws ArgumentException unless
                // ChartTypes has a member spelled exactly as XamlTag returns it, "stick".
                return (ChartTypes)Enum.Parse(typeof(ChartTypes), this.XamlTag);
            }
        }


        public Color Color
        {
            get
            {
                return color;
            }
        }

        /// <summary>
        /// Gets the Color value of a series in Rgb pattern
        /// </summary>
        public string StickSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(Color);
            }
        }

        /// <summary>
        /// Each read runs a new Find by name, so the result shows the current tree and not the
        /// state that AssignReference captured.
        /// </summary>
        public ParametricLine VerticalLine
        {
            get { return Find.ByName<ParametricLine>("PART_VerticalLine"); }
        }

        public ParametricLine OpenLine
        {
            get { return Find.ByName<ParametricLine>("PART_OpenLine"); }
        }

        public ParametricLine CloseLine
        {
            get { return Find.ByName<ParametricLine>("PART_CloseLine"); }
        }

        Point startPoint;
        /// <summary>
        /// Setting this changes only the local field and writes nothing back to the chart element;
        /// the next AssignReference call overwrites it.
        /// </summary>
        public Point StartPoint
        {
            get
            {
                return startPoint;
            }
            set
            {
                startPoint = value;
            }
        }

        Point endPoint;
        public Point EndPoint
        {
            get
            {
                return endPoint;
            }
            set
            {
                endPoint = value;
            }
        }
        #endregion Properties

        #region Methods (2)

        #region Public Methods (1)

        //Add more register appoarch to avoid interference with series panel.
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            SolidColorBrush ColorBrush;
            // ParametricLine.Fill casts its inner Line's fill to SolidColorBrush, so a fill that
            // is not a solid brush gives null here.
            ColorBrush = Find.ByName<ParametricLine>("PART_VerticalLine").Fill;
            this.color = (ColorBrush == null) ? null : ColorBrush.Color;
            startPoint = new Point();
            startPoint.X = VerticalLine.X1;
            startPoint.Y = VerticalLine.Y1;
            endPoint = new Point();
            endPoint.X = VerticalLine.X2;
            endPoint.Y = VerticalLine.Y2;

            // These assignments replace the values taken from the vertical line, and the
            // close-line block below replaces them again. As a result, color, startPoint and
            // endPoint end up holding the close line's values.
            ColorBrush = this.Find.ByName<ParametricLine>("PART_OpenLine").Fill;
            this.color = (ColorBrush == null) ? null : ColorBrush.Color;
            startPoint = new Point();
            startPoint.X = OpenLine.X1;
            startPoint.Y = OpenLine.Y1;
            endPoint = new Point();
            endPoint.X = OpenLine.X2;
            endPoint.Y = OpenLine.Y2;

            ColorBrush = this.Find.ByName<ParametricLine>("PART_CloseLine").Fill;
            this.color = (ColorBrush == null) ? null : ColorBrush.Color;
            startPoint = new Point();
            startPoint.X = CloseLine.X1;
            startPoint.Y = CloseLine.Y1;
            endPoint = new Point();
            endPoint.X = CloseLine.X2;
            endPoint.Y = CloseLine.Y2;
        }

        #endregion Public Methods

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "stick"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
