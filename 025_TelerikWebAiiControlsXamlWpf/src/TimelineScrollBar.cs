using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for TimelineScrollBar
    /// </summary>
    public class TimelineScrollBar : ContentControl
    {
        /// <summary>
        /// Default Ctor
        /// </summary>
        public TimelineScrollBar()
        {

        }

        /// <summary>
        /// Get the RangeThumbsPanel
        /// </summary>
        public StackPanel RangeThumbsPanel
        {
            get
            {
                // Both thumb getters search from this panel, so a missing panel fails every thumb
                // lookup.
                return Find.ByName<StackPanel>("RangeThumbsPanel");
            }
        }

        /// <summary>
        /// Get the RangeStartThumb
        /// </summary>
        public Thumb RangeStartThumb
        {
            get
            {
                // Each thumb is looked up by name on every read; nothing is cached.
                return this.RangeThumbsPanel.Find.ByName<Thumb>("RangeStartThumb");
            }
        }

        /// <summary>
        /// Get the RangeMiddleThumb
        /// </summary>
        public Thumb RangeMiddleThumb
        {
            get
            {
                return this.RangeThumbsPanel.Find.ByName<Thumb>("RangeMiddleThumb");
            }
        }

        /// <summary>
        /// Get the RangeEndThumb
        /// </summary>
        public Thumb RangeEndThumb
        {
            get
            {
                return this.RangeThumbsPanel.Find.ByName<Thumb>("RangeEndThumb");
            }
        }

        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "timelinescrollbar"; }
        }

    }
}
