using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps a text block of the map (a layer's, a pin point's or the legend's label); every value is
    /// read live from the text block.
    /// </summary>
    public class RadMapTextBlock : Control
    {
        public RadMapTextBlock(TextBlock text)
        {
            Label = text;
        }

        public TextBlock Label { get; private set; }

        public string LabelText
        {
            get { return Label.Text; }
        }

        /// <summary>
        /// The angle of the label's RotateTransform; any other render transform, or none, throws.
        /// </summary>
        public double LabelAngle
        {
            get { return (Label.RenderTransform as RotateTransform).Angle; }
        }

        public double LabelFontSize
        {
            get { return Label.FontSize; }
        }

        /// <summary>
        /// Null unless the foreground is a solid color brush.
        /// </summary>
        public Color LabelColor
        {
            get
            {
                var colorBrush = Label.Foreground as SolidColorBrush;
                if (colorBrush != null)
                {
                    return colorBrush.Color;
                }
                return null;
            }
        }

        public double CanvasLeft
        {
            get { return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        public double CanvasTop
        {
            get { return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }

        public Visibility Visibility
        {
            get { return Label.Visibility; }
        }
    }
}
