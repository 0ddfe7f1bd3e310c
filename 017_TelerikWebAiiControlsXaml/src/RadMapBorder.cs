/*
 * Wraps a found Border so map tests can read its rendered size, visibility, Canvas placement and
 * brush colours. The layout getters read attached Canvas properties by owner type name and
 * property name. The colour getters return null, rather than throwing, whenever the brush is not
 * of the expected kind.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadMapBorder
    {
        public RadMapBorder(Border border)
        {
            this.Border = border;
        }

        /// <summary>
        /// Set once by the constructor; every getter reads through it, so a null border makes each
        /// getter throw.
        /// </summary>
        public Border Border { get; private set; }

        public double Width
        {
            // ActualWidth and ActualHeight are the laid-out sizes, not the declared Width and
            // Height.
            get { return this.Border.ActualWidth; }
        }

        public Visibility Visibility
        {
            get { return this.Border.Visibility;}
        }

        public double Height
        {
            get { return this.Border.ActualHeight; }
        }

        public double CanvasLeft
        {
            get
            {
                // Canvas attached values are read by owner type name and property name; the other
                // three sides and ZIndex follow the same call, with ZIndex typed as int.
                return this.Border.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }

        public double CanvasTop
        {
            get
            {
                return this.Border.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }

        public double CanvasRight
        {
            get
            {
                return this.Border.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Right");
            }
        }

        public double CanvasBottom
        {
            get
            {
                return this.Border.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Bottom");
            }
        }

        public int ZIndex
        {
            get
            {
                return this.Border.GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        public Color Color 
        {
            get 
            {

                // Only a SolidColorBrush background has a single colour; a gradient or absent
                // background gives null.
                if (this.Border.Background is SolidColorBrush)
                {
                    var solidColorBrush = this.Border.Background as SolidColorBrush;
                    return solidColorBrush.Color;
                }
                return null;
            }
        }

        public Color BorderBrushColor
        {
            get
            {
                // Same rule as Color, applied to the outline brush.
                if (this.Border.BorderBrush is SolidColorBrush)
                {
                    var solidColorBrush = this.Border.BorderBrush as SolidColorBrush;
                    return solidColorBrush.Color;
                }
                return null;
            }
        }

        public List<GradientStop> GradientStops
        {
            get
            {
                // A non-null Background decides alone: a solid background yields null even if
                // BorderBrush is a gradient. BorderBrush is checked only when Background is null;
                // with no background and a two-stop linear border brush, for example, those two
                // stops are returned.
                if (this.Border.Background != null)
                {
                    if (this.Border.Background is LinearGradientBrush)
                    {
                        var linearGradientBrush = this.Border.Background as LinearGradientBrush;
                        return linearGradientBrush.GradientStops;
                    }
                    return null;
                }
                else
                {
                    if (this.Border.BorderBrush is LinearGradientBrush)
                    {
                        var linearGradientBrush = this.Border.BorderBrush as LinearGradientBrush;
                        return linearGradientBrush.GradientStops;
                    }
                    return null;
                }
            }
        }

        public string BorderColorValue
        {
            get
            {
                // Formats the background Color, not BorderBrushColor, through Helper.
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }
    }
}
