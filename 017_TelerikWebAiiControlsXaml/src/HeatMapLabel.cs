using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps a TextBlock that is passed in rather than being bound through a reference, so reads go
    /// through that TextBlock.
    /// </summary>
    public class HeatMapLabel : Control
    {
        /// <summary>
        /// Creates a new instance of the Label class.
        /// </summary>
        /// <param name="label"></param>
        public HeatMapLabel(TextBlock label)
        {
            this.Label = label;
        }

        /// <summary>
        /// Gets the TextBlock with conatining the label.
        /// </summary>
        public TextBlock Label
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the label text.
        /// </summary>
        public string LabelText
        {
            get { return this.Label.Text; }
        }

        /// <summary>
        /// Gets the pixel value of the font for the label.
        /// </summary>
        public double LabelFontSize
        {
            get { return this.Label.FontSize; }
        }

        /// <summary>
        /// Gets the color of the label.
        /// </summary>
        public Color LabelColor
        {
            get
            {
                // Only solid brushes carry one colour; gradient or other brushes give null.
                var foregroundBrush = this.Label.Foreground as SolidColorBrush;

                if (foregroundBrush != null)
                    return foregroundBrush.Color;

                return null;
            }
        }

        /// <summary>
        /// Gets the value for the 'left' attached property of the label.
        /// </summary>
        public double CanvasLeft
        {
            // Reads the Canvas.Left attached property by its owner type name, so the label must
            // sit on a Canvas for a meaningful value.
            get { return this.Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        /// <summary>
        /// Gets the value for the 'top' attached property of the label.
        /// </summary>
        public double CanvasTop
        {
            get { return this.Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }
    }
}
