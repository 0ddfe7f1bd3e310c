using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight custom CustomTimeLineControl control.
    /// </summary>
    public class CustomTimeLineControl : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CustomTimeLineControl class.
        /// </summary>
        public CustomTimeLineControl()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the ItemWidth of the current CustomTimeLineControl, like a vacation.
        /// </summary>
        public double ItemWidth
        {
            get
            {
                // Width, height and color all read the first Rectangle, searched again on each
                // read.
                return this.Find.ByType<Rectangle>().ActualWidth;
            }
        }

        /// <summary>
        /// Gets the ItemHeight of the current CustomTimeLineControl, like a vacation.
        /// </summary>
        public double ItemHeight
        {
            get
            {
                return this.Find.ByType<Rectangle>().ActualHeight;
            }
        }

        /// <summary>
        /// Gets a <see cref="Color"/> instance that can be used to verify the fill color of the item of the current CustomTimeLineControl.
        /// </summary>
        public Color ItemColor
        {
            get
            {
                // Null when the fill is not a solid color brush.
                SolidColorBrush background = this.Find.ByType<Rectangle>().Fill as SolidColorBrush;
                if (background != null)
                {
                    return background.Color;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "customtimelinecontrol";
            }
        }
        #endregion
    }
}
