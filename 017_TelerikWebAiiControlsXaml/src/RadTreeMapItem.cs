using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wrapper for RadTreeMapItem (the Silverlight side; the WPF wrapper is part 025's): its background colour.
    /// </summary>
    public class RadTreeMapItem : Control
    {
        private Color color;

        /// <summary>
        /// The background colour in the RGB pattern of the charts' colour values (taken when the reference is
        /// assigned; a background that is not a solid brush gives none).
        /// </summary>
        public string BackgroundColorValue
        {
            get { return Helper.GetColorRGBPatternValue(color); }
        }

        public override string XamlTag
        {
            get { return "radtreemapitem"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.color = (base.Background as SolidColorBrush) == null ? null : (base.Background as SolidColorBrush).Color;
        }
    }
}
