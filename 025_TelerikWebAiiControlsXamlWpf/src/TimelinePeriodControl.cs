using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for TimelinePeriodControl
    /// </summary>
    public class TimelinePeriodControl: ContentControl
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public TimelinePeriodControl()
        {
        }

        /// <summary>
        /// Gets the text of the period control
        /// </summary>
        [Obsolete("Use .Text instead.")]
        public string ItemText
        {
            // Kept only as an alias of Text.
            get { return this.Text; }
        }

        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "timelineperiodcontrol"; }
        }

    }
}
