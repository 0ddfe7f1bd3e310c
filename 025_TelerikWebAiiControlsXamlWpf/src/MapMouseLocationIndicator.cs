/*
 * Wraps a WPF control found by automation and reads the text of one of its TextBlock descendants
 * as the indicator's text, while the tag and reference overrides only return a fixed name and
 * defer to the base.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;

namespace Telerik.WebAii.Controls.Xaml.Wpf {
    /// <summary>
    /// Represents the point of MapMouseLocationIndicator
    /// </summary>
    public class MapMouseLocationIndicator : Control {
        #region Constructors

        public MapMouseLocationIndicator() {}

        #endregion
        #region Custom Properties

        /// <summary>
        /// Gets Indicator's text
        /// </summary>
        public string IndicatorText {
            // Reads only the TextBlock that Find.ByType returns under this control, so other
            // TextBlocks in the template are ignored.
            get { return Find.ByType<TextBlock>().Text; }
        }
        #endregion
        
        public override string XamlTag {
            get { return "mapmouselocationindicator"; }
        }

        public override void AssignReference(AutomationReference reference) {
            base.AssignReference(reference);
        }
    }
}
