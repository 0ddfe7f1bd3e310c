using System;
using Telerik.Windows.Documents.Fixed.Model;

namespace SynoNia.Xaml.Controls.PdfViewer
{
    /// <summary>
    /// Provides data for the CurrentPageChanged event.
    /// </summary>
    public class CurrentPageChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The page may be null when no page is current.
        /// </summary>
        public CurrentPageChangedEventArgs(RadFixedPage page)
        {
            this.CurrentPage = page;
        }

        /// <summary>
        /// Gets or sets the current page.
        /// </summary>
        public RadFixedPage CurrentPage { get; set; }
    }
}
