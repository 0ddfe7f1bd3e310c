using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Defines generic arguments for a <see cref="HeaderFooterBase"/> update event.
    /// </summary>
    public abstract class HeaderFooterUpdateNeededEventArgs<T> : EventArgs
        where T : HeaderFooterBase
    {
        /// <summary>
        /// Gets the <see cref="Model.Section"/> for which the <see cref="HeaderFooterBase"/> is to be updated.
        /// </summary>
        public Section Section { get; private set; }

        /// <summary>
        /// Gets the type of the <see cref="HeaderFooterBase"/>.
        /// </summary>
        public HeaderFooterType HeaderFooterType { get; private set; }

        /// <summary>
        /// Gets the <see cref="HeaderFooterBase"/> to be updated.
        /// </summary>
        public T HeaderFooter { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderFooterUpdateNeededEventArgs&lt;T&gt;"/> class.
        /// </summary>
        protected HeaderFooterUpdateNeededEventArgs(Section section, HeaderFooterType headerType, T headerFooter)
        {
            // The section and type tell the receiver which of the section's header or footer slots
            // the new content replaces.
            this.Section = section;
            this.HeaderFooterType = headerType;
            this.HeaderFooter = headerFooter;
        }
    }
}
