using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps one marker of a sparkline; the colour comes from its first Ellipse and the size from
    /// the item itself.
    /// </summary>
    public class RadSparklineIndicatorItem : Control
    {
        #region Fields
        private Color color;
        private double width;
        private double height;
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
        /// Indicators width
        /// </summary>
        public double Width
        {
            get
            {
                return width;
            }
        }
        /// <summary>
        /// Indicators height
        /// </summary>
        public double Height
        {
            get
            {
                return height;
            }
        }

        /// <summary>
        /// The color value of the indicator
        /// </summary>
		public String SparklineIndicatorColorValue
        {
			get { return Helper.GetColorRGBPatternValue(Color); }
        }
        #endregion

        #region Misc
        /// <summary>
        /// Getter for the tag
        /// </summary>
        public override string XamlTag
        {
            get { return "indicatoritem"; }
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
            // The first Ellipse inside the item supplies the colour.
            var ellipse = Find.ByType<Ellipse>();

            var brush = ellipse.Fill as SolidColorBrush;
            // A fill that is not a solid colour brush leaves the colour null.
            color = brush == null ? null : brush.Color;
            // Width and height are measured on the item itself, not on the ellipse.
            width = ActualWidth;
            height = ActualHeight;
        }
        #endregion
    }
}
