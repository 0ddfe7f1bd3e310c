using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using XamlCast = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's vertical stripLines.
    /// </summary>
    public class ChartVerticalStripLines : ContentControl
    {
        #region Fields
        
        /// <summary>
        /// Null when the rectangle's fill is not a solid brush.
        /// </summary>
        Color verticalStripLineColor = null;
        
        #endregion

        #region Public

        /// <summary>
        ///Gets the stripline color.
        /// </summary>  
        public Color VerticalStripLineColor
        {
            get { return this.verticalStripLineColor; }
        }


          /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedVerticalStripLineColorValue
        {
            get
            {
                // May pass null when the fill was not solid.
                return Helper.GetColorRGBPatternValue(this.VerticalStripLineColor);
            }
        }

 

        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // Matched against a single vertical stripline element.
            get { return "verticalstripline2d"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

             // Colour comes from the fill of the first Rectangle found.
             var rectangle = Find.ByType<Rectangle>();

           SolidColorBrush brush = rectangle.Fill as SolidColorBrush;
           this.verticalStripLineColor = brush == null ? null : brush.Color;
        }
        #endregion
    }
}
