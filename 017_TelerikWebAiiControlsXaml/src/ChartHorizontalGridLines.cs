using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using XamlCast = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's horizontal gridlines.
    /// </summary>
    public class ChartHorizontalGridLines :  ContentControl
    {
        #region Fields
        
        /// <summary>
        /// Null when the line's stroke is not a solid brush, for example a gradient.
        /// </summary>
        Color horizontalGridlineColor = null;
        
        #endregion

        #region Public

        /// <summary>
        ///Gets the gridline color.
        /// </summary> 
        public Color HorizontalGridlineColor
        {
            get { return this.horizontalGridlineColor; }
        }

         /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedHorizontalGridlineColorValue
        {
            get
            {
                // Passes the cached colour, which may be null; the pattern string is whatever the
                // helper makes of null.
                return Helper.GetColorRGBPatternValue(this.HorizontalGridlineColor);
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // Matched against a single gridline element; the container of gridlines uses a
            // separate wrapper.
            get { return "horizontalgridline2d"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Only the first Line found is read, so the colour stands for the whole gridline
            // element.
            var line = Find.ByType<Line>();

            SolidColorBrush brush = line.Stroke as SolidColorBrush;
            this.horizontalGridlineColor = brush == null ? null : brush.Color;
        }
        #endregion
    }
}
