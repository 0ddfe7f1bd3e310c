using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using TextBlock = ArtOfTest.WebAii.Silverlight.UI.TextBlock;
using Color = ArtOfTest.WebAii.Silverlight.UI.Color;
using SolidColorBrush = ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps one label TextBlock of a chart series item. Text, font size, colour, canvas offset,
    /// stacking order and visibility are each read from it when asked.
    /// </summary>
    public class ChartViewSeriesItemLabel
    {
		/// <summary>
		/// Constructor.
		/// </summary>
		public ChartViewSeriesItemLabel(TextBlock label)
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
                var colorBrush = Label.Foreground as SolidColorBrush;

                // Null when the foreground is not a solid colour brush, for example a gradient or
                // no brush at all.
                return colorBrush != null ? colorBrush.Color : null;
            }

        }

        /// <summary>
        /// Returns the offset between the element's area and the left side of its parent Canvas.
        /// </summary>
        public double CanvasLeft
        {
            // Canvas attached properties are found by the owner type's full name and the property
            // name, so both strings must match exactly.
            get { return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        /// <summary>
        /// Returns the offset between the element's area and the top of its parent Canvas.
        /// </summary>
        public double CanvasTop
        {
            get { return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }

        /// <summary>
        /// Gets the Silverlight ZIndex property of the label
        /// </summary>
        public int ZIndex
        {
            get
            {
                return Label.GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        /// <summary>
        /// Gets the visibility state of the label.
        /// </summary>
        public Visibility Visibility
        {
            get { return Label.Visibility; }
        }
    }
}
