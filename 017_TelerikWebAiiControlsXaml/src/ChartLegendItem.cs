using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's legend item.
    /// </summary>
    public class ChartLegendItem : ContentControl
    {
        #region Fields

        /// <summary>
        /// Set at assignment; Color reads its fill on each call rather than caching it.
        /// </summary>
        Path path;
         Color itemTextColor = null;

        #endregion

        #region Public

        /// <summary>
        ///Gets the color of the legend text.
        /// </summary> 
        public Color ItemTextColor
        {
            get { return this.itemTextColor; }
        }

        /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedItemTextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.ItemTextColor);
            }
        }

        /// <summary>
        /// Gets the color of the LegendItemMarker(series).
        /// </summary>
        public Color Color
        {
            get 
            {
                // The marker's fill is read live; a non-solid fill gives null.
                SolidColorBrush brush = path.Fill as SolidColorBrush;
                if (brush != null)
                {
                    return brush.Color;
                }

                return null;
            }
        }

         /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedColorValue
        {
            get
            {
                // May pass null when the marker fill is not solid.
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            get { return "chartlegenditem"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
         
            base.AssignReference(reference);

            // Indexing [0] throws when no PART_LegendItemMarker exists, so the item's template
            // must contain that part.
            this.path = Find.AllByName<Path>("PART_LegendItemMarker")[0];

            // Item text colour comes from the first TextBlock; its absence throws here.
            SolidColorBrush brush = Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Foreground as SolidColorBrush;
            this.itemTextColor = brush == null ? null : brush.Color;
        }
        #endregion
    }
}
