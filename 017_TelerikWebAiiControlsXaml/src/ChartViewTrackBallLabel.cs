/*
 * Wraps a trackball label's TextBlock so tests can read its text, font size and foreground color;
 * each property reads the wrapped element when called and caches nothing.
 */
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using TextBlock = ArtOfTest.WebAii.Silverlight.UI.TextBlock;
using Color = ArtOfTest.WebAii.Silverlight.UI.Color;
using SolidColorBrush = ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml
{
    public class ChartViewTrackBallLabel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChartViewTrackBallLabel(TextBlock label)
        {
            this.Label = label;
        }

        /// <summary>
        /// Stores the label.
        /// </summary>
        public TextBlock Label { get; private set; }

        /// <summary>
        /// Label text
        /// </summary>
        public string LabelText { get { return Label.Text; } }

        /// <summary>
        /// Label font size. 
        /// </summary>
        public double LabelFontSize { get { return Label.FontSize; } }

        /// <summary>
        /// Label foreground color
        /// </summary>
        public Color LabelColor
        {
            get
            {
                // Only a solid brush carries a single color; any other brush, or no brush, makes
                // the cast yield null, so the property returns null instead of throwing.
                var colorBrush = Label.Foreground as SolidColorBrush;

                return colorBrush != null ? colorBrush.Color : null;
            }

        }
    }
}
