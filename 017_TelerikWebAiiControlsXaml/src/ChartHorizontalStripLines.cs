using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using XamlCast = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's horizontal stripLines.
    /// </summary>
    public class ChartHorizontalStripLines : ContentControl
    {
        #region Fields
        
        /// <summary>
        /// Null when the rectangle's fill is not a solid brush.
        /// </summary>
        Color horizontalStripLineColor = null;
        
        #endregion

        #region Public

        /// <summary>
        ///Gets the stripline color.
        /// </summary>
        public Color HorizontalStripLineColor
        {
            get { return this.horizontalStripLineColor; }
        }

         /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedHorizontalStripLineColorValue
        {
            get
            {
                // Passes the cached colour, which may be null when the fill was not solid.
                return Helper.GetColorRGBPatternValue(this.HorizontalStripLineColor);
            }
        }

         #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // Matched against a single stripline element; the container uses a separate wrapper.
            get { return "horizontalstripline2d"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Strip colour comes from the fill of the first Rectangle, not from a stroke as for
            // gridlines.
            var rectangle = Find.ByType<Rectangle>();

           SolidColorBrush brush = rectangle.Fill as SolidColorBrush;
           this.horizontalStripLineColor = brush == null ? null : brush.Color;
        }
        #endregion
    }
}
