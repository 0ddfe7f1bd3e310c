using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Defines arguments for a header update event.
    /// </summary>
    public class HeaderUpdateNeededEventArgs : HeaderFooterUpdateNeededEventArgs<Header>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderUpdateNeededEventArgs"/> class.
        /// </summary>
        public HeaderUpdateNeededEventArgs(Section section, HeaderFooterType headerType, Header header)
            :base(section, headerType, header)
        {
        }
    }
}
