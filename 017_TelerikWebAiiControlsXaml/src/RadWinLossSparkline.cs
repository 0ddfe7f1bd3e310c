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
    public class RadWinLossSparkline : Control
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
        /// Stays null until first read, and stays null after a read that finds no ColumnsPanel.
        /// </summary>
        private IList<RadSparklineColumn> cacheColumnList;
		#endregion

        #region Hierarchy Access
		/// <summary>
        /// Initializes a new instance of the <see cref="RadWinLossSparkline"/> class.
        /// </summary>
        public RadWinLossSparkline()
          : base() { }

        /// <summary>
        /// The list of columns in the RadSparkline Control
        /// </summary>
        public IList<RadSparklineColumn> ColumnList
        {
            get
            {
                if (cacheColumnList == null)
                {
                    // Win and loss bars are the children of the first ColumnsPanel, wrapped as
                    // columns in tree order.
                    var child = Find.AllByType("ColumnsPanel");

                    if (child.Count == 0)
                    {
                        // ColumnsNumber reports zero columns for this result.
                        return null;
                    }

                    var rightSide = child[0].Children;
                    var columnList = new List<RadSparklineColumn>();
                    foreach (FrameworkElement column in rightSide)
                    {
                        columnList.Add(column.CastAs<RadSparklineColumn>());
                    }
                    cacheColumnList = columnList;
                }
                return cacheColumnList;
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
        /// The number of columns in the RadSparkline Control
        /// </summary>
        public double ColumnsNumber
        {
            get { var columns = ColumnList; return columns == null ? 0 : columns.Count; }
        }
        /// <summary>
        /// Determine the type of sparkline by it's name in XAML
        /// </summary>
        public SparklineTypes SparklineType
        {
            // Enum.Parse is case-sensitive here, so "radwinlosssparkline" must match a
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
            get { return "radwinlosssparkline"; }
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
