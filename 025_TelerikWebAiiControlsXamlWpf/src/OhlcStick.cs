/*
 * Wraps a Shape element drawn as one OHLC stick. Unlike the other wrappers here, it copies its
 * rendered size and stroke colour into fields inside AssignReference. So Color, OhlcStickWidth and
 * OhlcStickHeight report the values captured at binding time, and until that call they keep their
 * defaults: null, 0 and 0. Canvas offsets and ZIndex, by contrast, are read live from the element
 * on each get.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents an OhlcStick
    /// </summary>
    public class OhlcStick : ArtOfTest.WebAii.Controls.Xaml.Wpf.Shape
    {
        /// <summary>
        /// Stroke colour captured in AssignReference; null if that stroke was not a
        /// SolidColorBrush.
        /// </summary>
        private Color color;
        /// <summary>
        /// Rendered width taken from ActualWidth when the reference is assigned.
        /// </summary>
        private double ohlcStickWidth;
        /// <summary>
        /// Rendered height taken from ActualHeight when the reference is assigned.
        /// </summary>
        private double ohlcStickHeight;
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public OhlcStick() { }
        #endregion

        #region Properties
		
		public Color Color
        {
            get 
            {
                // Returns the captured snapshot, not the element's current stroke.
                return color;
            }
        }
		
		public string OhlcSeriesColorValue
        {
            get
            {
                // Formats the captured colour through Helper.GetColorRGBPatternValue each time it
                // is read.
                return Helper.GetColorRGBPatternValue(Color);
            }
        }
		
		public double OhlcStickWidth
        {
            get 
            {
                return ohlcStickWidth;
            }        
        }
		
		public double OhlcStickHeight
        {
            get 
            {
                return ohlcStickHeight;
            }        
        }
		
		 #region Attached Properties

        /// <summary>
        /// Canvas Left
        /// </summary>
        public double CanvasLeft
        {
            get
            {
                // Canvas.Left is read live from this element by owner type name and property name.
                return GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }

        /// <summary>
        /// Canvas Top
        /// </summary>
        public double CanvasTop
        {
            get
            {
                // Canvas.Top is read live in the same way.
                return GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }

        /// <summary>
        /// Z Index
        /// </summary>
        public int ZIndex
        {
            get
            {
                // Read as int, the type of the Panel.ZIndex attached property.
                return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
            }
        }
		
		#region XamlTag
        public override string XamlTag
        {
            get
            {
                // Lowercase tag string for this element type.
                return "ohlcstick";
            }
        }
        #endregion
        #endregion
        #endregion

        #region Methods
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
            // These reads come after the base call has taken the reference; the values are copied
            // only here and later reads do not refresh them.
            ohlcStickHeight = ActualHeight;
            ohlcStickWidth = ActualWidth;
            // Only a SolidColorBrush stroke gives a colour; any other brush leaves the field null.
            var brush = Stroke as SolidColorBrush;
            color = brush == null ? null : brush.Color;
        }

        #endregion
    }
}
