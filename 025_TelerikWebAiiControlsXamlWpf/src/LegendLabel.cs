using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LegendLabel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public LegendLabel(TextBlock label)
        {
            // Wraps an already located TextBlock. Every property below reads from it live.
            this.Label = label;
        }

        /// <summary>
        /// Gets the label of this LegendLabel instance. (the actual textblock).
        /// </summary>
        public TextBlock Label
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the actual text of the current label.
        /// </summary>
        public string LabelText
        {
            get
            {
                return this.Label.Text;
            }
        }

        /// <summary>
        /// Gets the font size of the label.
        /// </summary>
        public double LabelFontSize
        {
            get
            {
                return this.Label.FontSize;
            }
        }

        /// <summary>
        /// Gets the IColor object of the foreground color of this label.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color LabelColor
        {
            get
            {
                // Null when the foreground is missing or is not a solid colour brush.
                var labelColor = this.Label.Foreground as SolidColorBrush;

                if (labelColor != null)
                {
                    return labelColor.Color;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the left offset of the label.
        /// </summary>
        public double CanvasLeft
        {
            get
            {
                // Reads the Canvas.Left attached property, so the value only has meaning when the
                // label is placed on a Canvas.
                return this.Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }

        /// <summary>
        /// Gets the top offset of the label.
        /// </summary>
        public double CanvasTop
        {
            get
            {
                // Reads the Canvas.Top attached property of the label.
                return this.Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }

    }
}
