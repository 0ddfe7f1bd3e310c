/*
 * Wraps a WPF Border from a map layer and exposes its size, visibility, canvas placement, z-order
 * and brush colors as plain values for test checks. Each property reads the wrapped element again
 * on every call, since nothing is stored except the Border itself. The brush-based properties
 * return null when the brush is missing or of another kind.
 */
using ArtOfTest.WebAii.Silverlight.UI;
using WpfBorder = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using System.Collections.Generic;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using GradientStop = ArtOfTest.WebAii.Controls.Xaml.Wpf.GradientStop;
using GradientBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.GradientBrush;
using LinearGradientBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.LinearGradientBrush;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf {
    public class RadMapBorder {
        #region Constructors

        public RadMapBorder(WpfBorder border) {
            Border = border;
        }

        #endregion
        #region Custom Properties

        /// <summary>
        /// Gets the Border itself
        /// </summary>
        public WpfBorder Border { get; private set; }

        /// <summary>
        /// Uses the rendered ActualWidth rather than the declared Width, so the value reflects the
        /// layout result.
        /// </summary>
        public double Width {
            get { return Border.ActualWidth; }
        }

        public Visibility Visibility {
            get { return Border.Visibility; }
        }

        public double Height {
            get { return Border.ActualHeight; }
        }

        /// <summary>
        /// Canvas attached properties are read by owner type name and property name; the same
        /// pattern serves Top, Right and Bottom.
        /// </summary>
        public double CanvasLeft {
            get { return Border.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        public double CanvasTop {
            get { return Border.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }

        public double CanvasRight {
            get { return Border.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Right"); }
        }

        public double CanvasBottom {
            get { return Border.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Bottom"); }
        }

        /// <summary>
        /// ZIndex is attached to Panel, not Canvas, so it uses a different owner type name.
        /// </summary>
        public int ZIndex {
            get { return Border.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
        }      

        /// <summary>
        /// Only a solid background yields a color, so a gradient or missing background gives null.
        /// </summary>
        public Color Color {
            get {
                if (Border.Background is SolidColorBrush) {
                    return ((SolidColorBrush) Border.Background).Color;
                }
                return null;
            }
        }

        public Color BorderBrushColor {
            get {
                if (Border.BorderBrush is SolidColorBrush) {
                    return ((SolidColorBrush) Border.BorderBrush).Color;
                }
                return null;
            }
        }

        /// <summary>
        /// The BorderBrush is consulted only when Background is null. For example, a solid
        /// background with a linear gradient border brush returns null, not the border's stops.
        /// </summary>
        public List<GradientStop> GradientStops {
            get {
                if (Border.Background != null) {
                    var background = Border.Background;
                    
                    if (background is LinearGradientBrush) {
                        return ((GradientBrush) background).GradientStops;
                    }

                    return null;
                }
                else {
                    var borderBrush = Border.BorderBrush;

                    if (borderBrush is LinearGradientBrush) {
                        return ((GradientBrush) borderBrush).GradientStops;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Formats the background Color, not BorderBrushColor, so it follows the fill.
        /// </summary>
        public string BorderColorValue {
            get { return Helper.GetColorRGBPatternValue(Color); }
        }

        #endregion
    }
}
