using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Defines arguments for a footer update event.
    /// </summary>
    public class FooterUpdateNeededEventArgs : HeaderFooterUpdateNeededEventArgs<Footer>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FooterUpdateNeededEventArgs"/> class.
        /// </summary>
        public FooterUpdateNeededEventArgs(Section section, HeaderFooterType footerType, Footer footer)
            :base(section, footerType, footer)
        {
        }
    }
}
