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
    public class RadScatterSparkline : Control
    { 
        #region Fields
		/// <summary>
		/// These fields are filled once, in AssignReference, from the first Line, taken as the
		/// axis.
		/// </summary>
		private string type;
        private string axisLineVisibility;
        private Color axisStroke;
        private double axisStrokeThickness;
        private double axisWidth;
        private double axisHeight;
        #endregion

        #region Cached Properties
        /// <summary>
        /// Both caches start null, and stay null after a read that finds no ScatterPanel.
        /// </summary>
        private IList<RadSparklineIndicatorItem> cacheScatterItemList;
        private IList<RadSparklineDiamond> cacheDiamondIndicatorsList;
		#endregion

        #region Hierarchy Access
		/// <summary>
        /// Initializes a new instance of the <see cref="RadScatterSparkline"/> class.
        /// </summary>
        public RadScatterSparkline()
          : base() { }

        /// <summary>
        /// The list of Scatters in the RadSparkline Control
        /// </summary>
        public IList<RadSparklineIndicatorItem> ScatterItemList
        {
            get
            {
                if (cacheScatterItemList == null)
                {
                    // Scatter points are the children of the first ScatterPanel, wrapped as
                    // indicator items in tree order.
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

                    cacheScatterItemList = indicatorList;
                }
                return cacheScatterItemList;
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
                    // This reads the same children as ScatterItemList, so the diamond and scatter
                    // lists always match in size.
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
        /// RGB value values as an attribute in the XML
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
        /// Stroke Thickness of the Axis Line
        /// </summary>
        public double AxisStrokeThickness
        {
            get
            {
                return axisStrokeThickness;
            }
        }

        /// <summary>
        /// The number of Indicators in the RadSparkline Control
        /// </summary>
        public double IndicatorsNumber
        {
            // This counts ScatterItemList, since this class has no IndicatorItemList.
            get { var list = ScatterItemList; return list == null ? 0 : list.Count; }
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
            // Enum.Parse is case-sensitive here, so "radscattersparkline" must match a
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
        #endregion

        #region Misc
        /// <summary>
        /// Getter for the tag
        /// </summary>
        public override string XamlTag
        {
            get { return "radscattersparkline"; }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Assigns references to internal controls of RadSparkline.
        /// </summary>
		/// <param name="reference">Reference object that identifies the current RadSparkline control instance.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            type = SparklineType.ToString();

            var line = Find.ByType<Line>();

            var brush = line.Stroke as SolidColorBrush;
            // A stroke that is not a solid colour brush leaves the axis colour null.
            axisStroke = brush == null ? null : brush.Color;

            axisStrokeThickness = line.StrokeThickness;
            axisHeight = line.ActualHeight;
            axisWidth = line.ActualWidth;
            axisLineVisibility = line.ComputedVisibility.ToString();
        }
        #endregion
    }
}
