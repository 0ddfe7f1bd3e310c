using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps one column of a column or win-loss sparkline; colour and size are read from its first
    /// Rectangle when the reference is assigned.
    /// </summary>
    public class RadSparklineColumn : Control
    {
        #region Fields
        private Color color;
        private double columnWidth;
        private double columnHeight;
        #endregion

        #region Properties
        /// <summary>
        /// RGB value as an attribute in the XML
        /// </summary>
        public Color Color
        {
            get
            {
                return color;
            }
        }

        /// <summary>
        /// Sparkline Column's RGB value
        /// </summary>
        public String SparklineColumnColorValue
        {
   			get { return Helper.GetColorRGBPatternValue(Color); }
        }
        /// <summary>
        /// The Column Width of the RadSparkline Category Column
        /// </summary>
        public double ColumnWidth
        {
            get
            {
                return columnWidth;
            }
        }
        /// <summary>
        /// The Column Height of the RadSparkline Category Column
        /// </summary>
        public double ColumnHeight
        {
            get
            {
                return columnHeight;
            }
        }
        #endregion

        #region Misc
        /// <summary>
        /// Getter for the tag
        /// </summary>
        public override string XamlTag
        {
            get { return "column"; }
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
            // The first Rectangle inside the column supplies both the fill and the measured size.
            var rect = Find.ByType<Rectangle>();

            var brush = rect.Fill as SolidColorBrush;
            // A fill that is not a solid colour brush leaves the colour null.
            color = brush == null ? null : brush.Color;

            columnWidth = rect.ActualWidth;
            columnHeight = rect.ActualHeight;
        }
        #endregion
    }
}
