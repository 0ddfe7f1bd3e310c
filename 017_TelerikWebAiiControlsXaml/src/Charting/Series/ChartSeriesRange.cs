using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using SynoNiaThickness = ArtOfTest.WebAii.Silverlight.UI.Thickness;
using SynoNiaPoint = ArtOfTest.WebAii.Silverlight.UI.Point;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// ChartSeriesRange automation peer
    /// </summary>
    public class ChartSeriesRange : ContentControl
    {
        #region Fields
        /// <summary>
        /// These point fields are only changed through their setters. AssignReference leaves them
        /// unset.
        /// </summary>
        private Point startPoint;
        private Point endPoint;
        private Point sideStartPoint;
        private Point sideEndPoint;
        private double rangeWidth;
        private double x;
        private double y1;
        private double y2;
        #endregion

        #region Constructor
        public ChartSeriesRange() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the type of the series
        /// </summary>
        public ChartTypes ChartType
        {
            get
            {
                // Enum.Parse is case-sensitive, so "range" must match a ChartTypes member name
                // exactly, or it throws.
                return (ChartTypes)Enum.Parse(typeof(ChartTypes), this.XamlTag);
            }
        }

        #region RangeSeries XAML Properties
        /// <summary>
        /// Gets the StartPointX of the <see cref="RangeSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>RangeSeries</strong> - <em>StartPointX</em> property of the <see cref="RangeSeries"/>.
        /// </remarks>
        public double StartPointX
        {
            get
            {
                // Every getter here queries the live element. The cast to double assumes the
                // property comes back as a boxed double.
                return (double)GetProperty(startPointXProperty);
            }
            set
            {
                this.SetProperty(startPointXProperty, value);
            }
        }
        /// <summary>
        /// Static initialisers run before any instance exists, so declaring the descriptor after
        /// the property that uses it is harmless.
        /// </summary>
        private static AutomationProperty startPointXProperty = new AutomationProperty("StartPointX", typeof(double));

        /// <summary>
        /// Gets the EndPointX of the <see cref="RangeSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>RangeSeries</strong> - <em>EndPointX</em> property of the <see cref="RangeSeries"/>.
        /// </remarks>
        public double EndPointX
        {
            get
            {
                return (double)GetProperty(endPointXProperty);
            }
            set
            {
                this.SetProperty(endPointXProperty, value);
            }
        }
        private static AutomationProperty endPointXProperty = new AutomationProperty("EndPointX", typeof(double));

        /// <summary>
        /// Gets the StartPointY of the <see cref="RangeSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>RangeSeries</strong> - <em>StartPointY</em> property of the <see cref="RangeSeries"/>.
        /// </remarks>
        public double StartPointY
        {
            get
            {
                return (double)GetProperty(startPointYProperty);
            }
            set
            {
                this.SetProperty(startPointYProperty, value);
            }
        }
        private static AutomationProperty startPointYProperty = new AutomationProperty("StartPointY", typeof(double));

        /// <summary>
        /// Gets the EndPointY of the <see cref="RangeSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>RangeSeries</strong> - <em>EndPointY</em> property of the <see cref="RangeSeries"/>.
        /// </remarks>
        public double EndPointY
        {
            get
            {
                return (double)GetProperty(endPointYProperty);
            }
            set
            {
                this.SetProperty(endPointYProperty, value);
            }
        }
        private static AutomationProperty endPointYProperty = new AutomationProperty("EndPointY", typeof(double));
        #endregion

        #region SplineRangeSeries XAML Properties
        /// <summary>
        /// Gets the SideStartPointX of the <see cref="SplineRangeSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>SplineRangeSeries</strong> - <em>SideStartPointX</em> property of the <see cref="SplineRangeSeries"/>.
        /// </remarks>
        public double SideStartPointX
        {
            get
            {
                return (double)GetProperty(sideStartPointXProperty);
            }
            set
            {
                this.SetProperty(sideStartPointXProperty, value);
            }
        }
        /// <summary>
        /// Spline-range descriptors are declared on the base class, so ChartSeriesSplineRange reads
        /// them without declaring its own.
        /// </summary>
        private static AutomationProperty sideStartPointXProperty = new AutomationProperty("SideStartPointX", typeof(double));

        /// <summary>
        /// Gets the SideEndPointX of the <see cref="SplineRangeSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>SplineRangeSeries</strong> - <em>SideEndPointX</em> property of the <see cref="SplineRangeSeries"/>.
        /// </remarks>
        public double SideEndPointX
        {
            get
            {
                return (double)GetProperty(sideEndPointXProperty);
            }
            set
            {
                this.SetProperty(sideEndPointXProperty, value);
            }
        }
        private static AutomationProperty sideEndPointXProperty = new AutomationProperty("SideEndPointX", typeof(double));

        /// <summary>
        /// Gets the SideStartPointY of the <see cref="SplineRangeSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>SplineRangeSeries</strong> - <em>SideStartPointY</em> property of the <see cref="SplineRangeSeries"/>.
        /// </remarks>
        public double SideStartPointY
        {
            get
            {
                return (double)GetProperty(sideStartPointYProperty);
            }
            set
            {
                this.SetProperty(sideStartPointYProperty, value);
            }
        }
        private static AutomationProperty sideStartPointYProperty = new AutomationProperty("SideStartPointY", typeof(double));

        /// <summary>
        /// Gets the SideEndPointY of the <see cref="SplineRangeSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>SplineRangeSeries</strong> - <em>SideEndPointY</em> property of the <see cref="SplineRangeSeries"/>.
        /// </remarks>
        public double SideEndPointY
        {
            get
            {
                return (double)GetProperty(sideEndPointYProperty);
            }
            set
            {
                this.SetProperty(sideEndPointYProperty, value);
            }
        }
        private static AutomationProperty sideEndPointYProperty = new AutomationProperty("SideEndPointY", typeof(double));
        #endregion

        /// <summary>
        /// Gets the position of the StartPoint element of a <see cref="RangeSeries"/> on the <see cref="DisplayWindow"/>
        /// </summary>
        public Point StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        /// <summary>
        /// Gets the position of the EndPoint element of a <see cref="RangeSeries"/> on the <see cref="DisplayWindow"/>.
        /// </summary>
        public Point EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        /// <summary>
        /// Gets the position of the SideStartPoint element of a <see cref="SplineRangeSeries"/> on the <see cref="DisplayWindow"/>
        /// </summary>
        public Point SideStartPoint
        {
            get { return sideStartPoint; }
            set { sideStartPoint = value; }
        }

        /// <summary>
        /// Gets the position of the SideEndPoint element of a <see cref="SplineRangeSeries"/> on the <see cref="DisplayWindow"/>.
        /// </summary>
        public Point SideEndPoint
        {
            get { return sideEndPoint; }
            set { sideEndPoint = value; }
        }

        /// <summary>
        /// Gets and sets the width between the StartPoint and EndPoint
        /// </summary>
        public double RangeWidth
        {
            get
            {
                // Plain stored value. It is filled in by AssignReference or by the caller.
                return this.rangeWidth;
            }
            set
            {
                this.rangeWidth = value;
            }
        }

        /// <summary>
        /// Gets and sets the rangeserie x coordinate
        /// </summary>
        public double XValue
        {
            get { return x; }
            set { x = value; }
        }

        /// <summary>
        /// Gets and sets the y1 value of the range
        /// </summary>
        public double Y1Value
        {
            get { return y1; }
            set { y1 = value; }
        }

        /// <summary>
        /// Gets and sets the y2 value of the range
        /// </summary>
        public double Y2Value
        {
            get { return y2; }
            set { y2 = value; }
        }

        /// <summary>
        /// Gets the Xaml tag name of chart range series instance
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Subclasses override this tag, which changes what ChartType parses.
                return "range";
            }
        }
        #endregion

        /// <summary>
        /// Overriden AssignReference method that captures information about this control.
        /// </summary>
        /// <param name="reference">The new reference to be assigned to this peer.</param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base call must come first so the XAML property reads below use the new
            // reference.
            base.AssignReference(reference);

            // For example, StartPointX 10 and EndPointX 35 give RangeWidth 25 and XValue 10. A
            // negative result means the end lies left of the start.
            RangeWidth = this.EndPointX - this.StartPointX;
            // Y1 comes from the end point and Y2 from the start point. Tests that compare Y1Value
            // and Y2Value rely on this pairing.
            Y1Value =  this.EndPointY;
            Y2Value = this.StartPointY;
            XValue = this.StartPointX;
        }
    }
}
