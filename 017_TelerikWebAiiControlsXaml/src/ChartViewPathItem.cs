using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region ChartViewPathItem
    /// <summary>
    /// This class contains the properties of the ChartView PathItem
    /// </summary>
    public class ChartViewPathItem : ContentControl
    {
        #region Properties(5)
        /// <summary>
        /// Gets the ChartView PathItem
        /// </summary>
        public Path Path { get; private set; }
        /// <summary>
        /// Gets the ChartView PathItem CanvasLeft
        /// </summary>
        public double CanvasLeft
        {
            // Canvas offsets and ZIndex come from the wrapped path and are read again on every
            // call.
            get { return this.Path.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }
        /// <summary>
        /// Gets the ChartView PathItem CanvasTop
        /// </summary>
        public double CanvasTop
        {
            get { return this.Path.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }
        /// <summary>
        /// Gets the ChartView PathItem ZIndex
        /// </summary>
        public int ZIndex
        {
            get { return this.Path.GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex"); }
        }
        /// <summary>
        /// Gets the ChartView PathItem color
        /// </summary>
        public Color Color
        {
            get
            {
                // Null when the fill is not a solid colour brush.
                return (Path.Fill as SolidColorBrush) == null ? null : (Path.Fill as SolidColorBrush).Color;
            }
        }
        #endregion Properties

        #region Constructors(1)

        /// <summary>
        /// Initializes a new instance of ChartViewPathItem
        /// </summary>
        /// <param name="path"></param>
        public ChartViewPathItem(Path path) : base()
        {
            // The base ContentControl is built empty. All members here read from the wrapped path,
            // never from this instance.
            this.Path = path;
        }

        #endregion Constructors
    }
    #endregion ChartViewPathItem
}
