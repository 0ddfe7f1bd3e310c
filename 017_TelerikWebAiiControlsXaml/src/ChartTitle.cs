using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's title.
    /// </summary>
    public class ChartTitle : ContentControl
    {
        #region Fields

        Color titleColor = null;
        

        #endregion

        #region Public

        
 
        /// <summary>
        ///Gets the color of the title.
        /// </summary>
        public Color TitleColor
        {
            get { return this.titleColor; }
        }

           /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedTitleColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.TitleColor);
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            get { return "charttitle"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Colour comes from the control's own Foreground, not from an inner TextBlock as for
            // labels and legends.
            SolidColorBrush brush = this.Foreground as SolidColorBrush;
            // Null for a non-solid foreground; SelectedTitleColorValue then passes null on.
            this.titleColor = brush == null ? null : brush.Color;
        }
        #endregion
    }
}
