using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for VirtualizingTimeBarPanel
    /// </summary>
    public class VirtualizingTimeBarPanel: ContentControl
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public VirtualizingTimeBarPanel()
        {

        }

        /// <summary>
        /// Gets the text of the group bar
        /// </summary>
        [Obsolete("Use .Text instead.")]
        public string GroupText
        {
            // Kept only as an alias of Text.
            get { return Text ; }
        }

        /// <summary>
        /// Gets the TimelineStripLines
        /// </summary>
        public IList<TimelineStripLineControl> TimelineStripLineControlList
        {
            // Searches again on every read.
            get { return this.Find.AllByType<TimelineStripLineControl>(); }
        }

        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "virtualizingtimebarpanel"; }
        }
    }
}
