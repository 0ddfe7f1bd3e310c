using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A silverlight WebAii wrapper that represents
    /// an Sparkline's control realized in XAML.
    /// The wrapper supports object model only. No UI support.
    /// </summary>
    public class RadLinearSparkline : Control
    {
        #region Fields
		/// <summary>
		/// These fields are filled once, in AssignReference, and hold the values from that moment.
		/// </summary>
		private Color lineStroke;
        private Color axisStroke;
        private double strokeThickness;
        private double axisStrokeThickness;
        private double axisWidth;
        private double axisHeight;
        private string type;
        private string axisLineVisibility;
        #endregion

        #region Cached Properties
        /// <summary>
        /// Both caches stay null until first read and remain null after a read that finds no
        /// ScatterPanel.
        /// </summary>
        private IList<RadSparklineIndicatorItem> cacheIndicatorItemList;
        private IList<RadSparklineDiamond> cacheDiamondIndicatorsList;
        #endregion

        #region Hierarchy Access
		/// <summary>
        /// Initializes a new instance of the <see cref="RadLinearSparkline"/> class.
        /// </summary>
        public RadLinearSparkline()
          : base() { }

        /// <summary>
        /// The list of Indicator Items in the RadSparkline Control
        /// </summary>
        public IList<RadSparklineIndicatorItem> IndicatorItemList
        {
            get
            {
                if (cacheIndicatorItemList == null)
                {
                    // Only the first ScatterPanel's children are listed, in their tree order.
                    var child = Find.AllByType("ScatterPanel");

                    if (child.Count == 0)
                    {
                        // IndicatorsNumber reports zero for this result.
                        return null;
                    }

                    var rightSide = child[0].Children;
                    var indicatorList = new List<RadSparklineIndicatorItem>();
                    foreach (FrameworkElement indicatorItem in rightSide)
                    {
                        indicatorList.Add(indicatorItem.CastAs<RadSparklineIndicatorItem>());
                    }

                    cacheIndicatorItemList = indicatorList;
                }
                return cacheIndicatorItemList;
            }
        }

        /// <summary>
        /// The list of Diamonds in the RadSparkline Control
        /// </summary>
        public IList<RadSparklineDiamond> DiamondIndicatorsList
        {
            get
            {
                if (cacheDiamondIndicatorsList == null)
                {
                    // This reads the same children as IndicatorItemList, wrapped as diamonds, so
                    // both lists have the same size and order.
                    var child = Find.AllByType("ScatterPanel");

                    if (child.Count == 0)
                    {
                        return null;
                    }
                    var rightSide = child[0].Children;
                    var indicatorList = new List<RadSparklineDiamond>();
                    foreach (FrameworkElement indicatorItem in rightSide)
                    {
                        indicatorList.Add(indicatorItem.CastAs<RadSparklineDiamond>());
                    }
                    cacheDiamondIndicatorsList = indicatorList;
                }
                return cacheDiamondIndicatorsList;
            }
        }
		#endregion

		#region Properties
        /// <summary>
        /// RGB of Line Stroke value as an attribute in the XML
        /// </summary>
        public Color LineStroke
        {
            get
            {
                return lineStroke;
            }
        }

        /// <summary>
        /// Line Stroke's RGB value
        /// </summary>
        public String LineStrokeColorValue
        {
            get { return Helper.GetColorRGBPatternValue(lineStroke); }
        }

        /// <summary>
        /// RGB value of Axis Stroke values as an attribute in the XML
        /// </summary>
        public Color AxisStroke
        {
            get
            {
                return axisStroke;
            }
        }

        /// <summary>
        /// Axis Stroke's RGB value
        /// </summary>
        public String AxisStrokeColorValue
        {
            get { return Helper.GetColorRGBPatternValue(axisStroke); }
        }

        /// <summary>
        /// The number of Indicators in the RadSparkline Control
        /// </summary>
        public double IndicatorsNumber
        {
            // Zero when no ScatterPanel exists, because the list is then null.
            get { var list = IndicatorItemList; return list == null ? 0 : list.Count; }
        }

        /// <summary>
        /// The number of Diamonds in the RadSparkline Control
        /// </summary>
        public double DiamondIndicatorsNumber
        {
            get { var list = DiamondIndicatorsList; return list == null ? 0 : list.Count; }
        }
        /// <summary>
        /// Determine the type of sparkline by it's name in XAML
        /// </summary>
        public SparklineTypes SparklineType
        {
            // Enum.Parse is case-sensitive here, so the tag "radlinearsparkline" must equal a
            // SparklineTypes member name exactly or this throws.
            get { return (SparklineTypes)Enum.Parse(typeof(SparklineTypes), XamlTag); }
        }

        /// <summary>
        /// Type of the RadSparkline (based on the Sparkline Type enum)
        /// </summary>
        public virtual string Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Visibility of the Axis Line
        /// </summary>
        public virtual string AxisLineVisibility
        {
            get
            {
                return axisLineVisibility;
            }
        }
        /// <summary>
        /// The Axis Width of the RadSparkline Control
        /// </summary>
        public double AxisWidth
        {
            get
            {
                return axisWidth;
            }
        }
        /// <summary>
        /// The Axis Height of the RadSparkline Control
        /// </summary>
        public double AxisHeight
        {
            get
            {
                return axisHeight;
            }
        }

        /// <summary>
        /// Stroke Thickness of the Line
        /// </summary>
        public double StrokeThickness
        {
            get
            {
                return strokeThickness;
            }
        }

        /// <summary>
        /// Stroke Thickness of the Axis Line
        /// </summary>
        public double AxisStrokeThickness
        {
            get
            {
                return axisStrokeThickness;
            }
        }
        #endregion

        #region Misc
        /// <summary>
        /// Getter for the tag
        /// </summary>
        public override string XamlTag
        {
            get { return "radlinearsparkline"; }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Assigns references for internal controls of RadSparkline.
        /// </summary>
		/// <param name="reference">Reference object that identifies the current RadSparkline control instance.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The first Polyline found is taken as the data line; its stroke and thickness supply
            // LineStroke and StrokeThickness.
            var polyline = Find.ByType<Polyline>();

            var brush = polyline.Stroke as SolidColorBrush;
            // A stroke that is not a solid colour brush leaves the line colour null.
            lineStroke = brush == null ? null : brush.Color;
            type = SparklineType.ToString();

         
            strokeThickness = polyline.StrokeThickness;

            // The first Line found is treated as the axis line, distinct from the polyline above.
            var line = Find.ByType<Line>();

            brush = line.Stroke as SolidColorBrush;
            axisStroke = brush == null ? null : brush.Color;

            axisStrokeThickness = line.StrokeThickness;
            axisHeight = line.ActualHeight;
            axisWidth = line.ActualWidth;
            axisLineVisibility = line.ComputedVisibility.ToString();
        }
        #endregion
    }
}
