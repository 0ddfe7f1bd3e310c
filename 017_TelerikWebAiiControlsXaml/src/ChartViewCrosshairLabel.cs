using System;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region ChartViewCrosshairLabel
    /// <summary>
    /// This class contains the properties of the ChartView CrosshairLabel
    /// </summary>
    public class ChartViewCrosshairLabel : Control
    {
        #region Properties(7)
        /// <summary>
        /// Gets the ChartView CrosshairLabel
        /// </summary>
        public Label Label { get; private set; }
        /// <summary>
        /// Gets the ChartView CrosshairLabel actual height
        /// </summary>
        public double CrosshairLabelHeight
        {
            // Uses the rendered ActualHeight and ActualWidth, unlike the set Width and Height that
            // the other chart wrappers read.
            get { return this.Label.ActualHeight; }
        }
        /// <summary>
        /// Gets the ChartView CrosshairLabel actual width
        /// </summary>
        public double CrosshairLabelWidth
        {
            get { return this.Label.ActualWidth; }
        }
        /// <summary>
        /// Gets the ChartView CrosshairLabel content
        /// </summary>
        public String CrosshairLabelContent
        {
            // Throws NullReferenceException when the label has no content.
            get { return this.Label.Content.ToString(); }
        }
        /// <summary>
        /// Gets the ChartView CrosshairLabel visibility
        /// </summary>
        public Visibility Visibility
        {
            get { return this.Label.Visibility; }
        }
        /// <summary>
        /// Gets the ChartView CrosshairLabel background color
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                // Null when the brush is not a solid colour brush. The foreground colour below
                // follows the same rule.
                return (Label.Background as SolidColorBrush) == null ? null : (Label.Background as SolidColorBrush).Color;
            }
        }
        /// <summary>
        /// Gets the ChartView CrosshairLabel foreground color
        /// </summary>
        public Color ForegroundColor
        {
            get
            {
                return (Label.Foreground as SolidColorBrush) == null ? null : (Label.Foreground as SolidColorBrush).Color;
            }
        }
        #endregion Properties

        #region Constructors(1)

        /// <summary>
        /// Initializes a new instance of ChartViewCrosshairLabel
        /// </summary>
        /// <param name="label"></param>
        public ChartViewCrosshairLabel(Label label)
            : base()
        {
            // The base Control is built empty. Every property here reads from the wrapped label,
            // and a null label makes each of them throw.
            this.Label = label;
        }

        #endregion Constructors
    }
    #endregion ChartViewCrosshairLabel
}
