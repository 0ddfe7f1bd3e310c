using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using XamlCast = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's vertical gridLines.
    /// </summary>
    public class ChartVerticalGridLines : ContentControl
    {
        #region Fields
        
        /// <summary>
        /// Null when the line's stroke is not a solid brush.
        /// </summary>
        Color verticalGridlineColor = null;
        
        #endregion

        #region Public

        /// <summary>
        ///Gets the gridline color.
        /// </summary>  
        public Color VerticalGridlineColor
        {
            get { return this.verticalGridlineColor; }
        }

        /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedVerticalGridlineColorValue
        {
            get
            {
                // May pass null when the stroke was not solid.
                return Helper.GetColorRGBPatternValue(this.VerticalGridlineColor);
            }
        }
 
        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // Matched against a single vertical gridline element.
            get { return "verticalgridline2d"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Only the first Line found is read for the colour.
            var line = Find.ByType<Line>();

              SolidColorBrush brush = line.Stroke as SolidColorBrush;
            this.verticalGridlineColor = brush == null ? null : brush.Color;
        }
        #endregion
    }
}
