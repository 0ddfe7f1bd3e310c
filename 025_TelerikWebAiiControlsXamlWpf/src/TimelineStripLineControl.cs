using ArtOfTest.WebAii.Controls.Xaml.Wpf; 

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for TimelineStripLine
    /// </summary>
    public class TimelineStripLineControl: ContentControl
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public TimelineStripLineControl()
        {
        }

        /// <summary>
        /// Gets the item color
        /// </summary>
        public Color ItemColor
        {
            get
            {
                // Reads the first Border's background, returning null unless it is a
                // SolidColorBrush; a control with no Border throws on the index.
                return (this.Find.AllByType<Border>()[0].Background as SolidColorBrush) != null ? (this.Find.AllByType<Border>()[0].Background as SolidColorBrush).Color : null;
            }
        }

        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "timelinestriplinecontrol"; }
        }

    }
}
