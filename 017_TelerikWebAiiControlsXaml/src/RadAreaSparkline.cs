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
    public class RadAreaSparkline   : Control
    { 
        #region Fields
		/// <summary>
		/// These fields are filled once, in AssignReference, and are not refreshed afterwards; a
		/// later change in the chart shows only after the reference is assigned again.
		/// </summary>
		private Color   positiveAreaFill;
        private Color	positiveAreaStroke;
        private Color	negativeAreaFill;
        private Color	negativeAreaStroke;
        private Color	axisStroke;
        private double	axisStrokeThickness;
        private double	width;
        private double  height;
        private double  axisWidth;
        private double  axisHeight;
        private double  strokeThickness;
        private string  type;
        private string  axisLineVisibility;
        #endregion

        #region Cached Properties
        /// <summary>
        /// Both caches stay null until first read, and a read that finds no ScatterPanel leaves
        /// them null, so the search runs again on the next read.
        /// </summary>
        private IList<RadSparklineIndicatorItem> cacheIndicatorItemList;
        private IList<RadSparklineDiamond> cacheDiamondIndicatorsList;
        #endregion

        #region Hierarchy Access
		 /// <summary>
        /// Initializes a new instance of the <see cref="RadAreaSparkline"/> class.
        /// </summary>
        public RadAreaSparkline()
          : base() {}

        /// <summary>
        /// The list of Indicator Items in the RadSparkline Control
        /// </summary>
        public IList<RadSparklineIndicatorItem> IndicatorItemList
        {
            get
            {
                if (cacheIndicatorItemList == null)
                {
                    // Only the first ScatterPanel found is read; any further ScatterPanel under
                    // this control is ignored.
                    var child = Find.AllByType("ScatterPanel");

                    if (child.Count == 0)
                    {
                        // Callers must check this result for null; IndicatorsNumber reports zero
                        // for a chart without a ScatterPanel.
                        return null;
                    }

                    var rightSide = child[0].Children;
                    var indicatorList = new List<RadSparklineIndicatorItem>();
                    // Each child is wrapped in the order the panel holds it, so list index matches
                    // child order in the visual tree.
                    foreach (FrameworkElement indicatorItem in rightSide)
                    {
                        indicatorList.Add(indicatorItem.CastAs<RadSparklineIndicatorItem>());
                    }

                    // Once set, the cached list is returned on every later read, even if the
                    // panel's children change.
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
                    // This reads the same ScatterPanel children as IndicatorItemList, only wrapped
                    // as diamonds, so both lists have the same count and order.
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
        /// RGB value of Axis Stroke values as attributes in the XML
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
        /// RGB of Positive Area Fill value as an attribute in the XML
        /// </summary>
        public Color PositiveAreaFill
        {
            get
            {
                return positiveAreaFill;
            }
        }

        /// <summary>
        /// Positive Area Fill's RGB value
        /// </summary>
        public String PositiveAreaFillColorValue
        {
            get { return Helper.GetColorRGBPatternValue(positiveAreaFill); }
        }

        /// <summary>
        /// RGB of Positive Area Stroke value as an attribute in the XML
        /// </summary>
        public Color PositiveAreaStroke
        {
            get
            {
                return positiveAreaStroke;
            }
        }

        /// <summary>
        /// Positive Area Stroke's RGB value
        /// </summary>
        public String PositiveAreaStrokeColorValue
        {
            get { return Helper.GetColorRGBPatternValue(positiveAreaStroke); }
        }

        /// <summary>
        /// RGB of Negative Area Fill value as an attribute in the XML
        /// </summary>
        public Color NegativeAreaFill
        {
            get
            {
                return negativeAreaFill;
            }
        }

        /// <summary>
        /// Negative Area Fill's RGB value
        /// </summary>
        public String NegativeAreaFillColorValue
        {
            get { return Helper.GetColorRGBPatternValue(negativeAreaFill); }
        }

        /// <summary>
        /// RGB of Negative Area Stroke value as an attribute in the XML
        /// </summary>
        public Color NegativeAreaStroke
        {
            get
            {
                return negativeAreaStroke;
            }
        }

        /// <summary>
        /// Negative Area Stroke's RGB value
        /// </summary>
        public String NegativeAreaStrokeColorValue
        {
            get { return Helper.GetColorRGBPatternValue(negativeAreaStroke); }
        }

        /// <summary>
        /// The number of Indicators in the RadSparkline Control
        /// </summary>
        public double IndicatorsNumber
        {
            // The count is returned as a double; this returns zero when IndicatorItemList is null
            // because no ScatterPanel was found.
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
            // Parses the lower-case tag, for example "radareasparkline"; Enum.Parse is
            // case-sensitive here, so the tag must match a SparklineTypes member name exactly or
            // this throws.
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
        /// Control's width
         /// </summary>
        public double Width
        {
            get
            {
                return width;
            }
        }

        /// <summary>
        /// Control's height
        /// </summary>
        public double Height
        {
            get
            {
                return height;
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
        /// Stroke Thickness of the Positive and Negative Areas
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
            get { return "radareasparkline"; }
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

            // The polylines are read by position: index 0 gives the positive fill, 1 the positive
            // stroke, 2 the negative fill and 3 the negative stroke, so at least four polylines
            // must exist or indexing throws.
            var paths = Find.AllByType<Polyline>();
            SolidColorBrush brush;

            // A fill or stroke that is not a solid colour brush, or is unset, leaves the stored
            // colour null.
            brush = paths[0].Fill as SolidColorBrush;
            positiveAreaFill = brush == null ? null : brush.Color;
            brush = paths[1].Stroke as SolidColorBrush;
            positiveAreaStroke = brush == null ? null : brush.Color;
            brush = paths[2].Fill as SolidColorBrush;
            negativeAreaFill = brush == null ? null : brush.Color;
            brush = paths[3].Stroke as SolidColorBrush;
            negativeAreaStroke = brush == null ? null : brush.Color;

            width = ActualWidth;
            height = ActualHeight;

            // Each pass overwrites the value, so only the thickness of polyline 2 is kept.
            for (int i = 0; i < 3; i++)
            {
                strokeThickness = paths[i].StrokeThickness;
            }

            // Type is captured once here from the tag and is not read again.
            type = SparklineType.ToString();

            // The first Line found is taken to be the axis; all axis values below come from it.
            var line = Find.ByType<Line>();
       
            brush = line.Stroke as SolidColorBrush;
            axisStroke = brush == null ? null : brush.Color;
 
            axisStrokeThickness = line.StrokeThickness;
            axisHeight = line.ActualHeight;
            axisWidth = line.ActualWidth;
            // ComputedVisibility is stored as text, so tests compare it as a string.
            axisLineVisibility = line.ComputedVisibility.ToString();
        }
        #endregion
    }
}
