using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Color, Width and Height are never assigned in this class, so they keep their default values.
    /// </summary>
    public class RadSparklineDiamond : Control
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
        /// Sparkline Diamond RGB value
        /// </summary>
        public String SparklineDiamondColorValue
        {
   			// Formats the colour field, which nothing in this class ever sets.
   			get { return Helper.GetColorRGBPatternValue(Color); }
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
        #endregion

        #region Misc
        /// <summary>
        /// Getter for the tag
        /// </summary>
        public override string XamlTag
        {
            get { return "diamond"; }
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
        }
        #endregion
    }
}
