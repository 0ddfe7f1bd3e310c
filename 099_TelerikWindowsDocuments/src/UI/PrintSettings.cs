using System.ComponentModel;
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Provides data for the PrintDialog.
    /// </summary>
    public class PrintSettings
    {
        /// <summary>
        /// Gets or sets the name of the document for the PrintDialog.
        /// </summary>
        public string DocumentName { get; set; }

        /// <summary>
        /// Gets or sets the mode for printing. HTML or snapshot.
        /// </summary>
        public PrintMode PrintMode { get; set; }

        /// <summary>
        /// Gets or sets the scaling policy.
        /// </summary>
        public PrintScaling PrintScaling { get; set; }

        /// <summary>
        /// Gets or sets the settings for the HTML, if the PrintMode is set to HTML.
        /// </summary>
        /// <remarks>
        /// This property is not used in this platform.
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Obsolete("HtmlPrintExportSettings are not used in this platform.")]
        public HtmlExportSettings HtmlPrintExportSettings { get; set; }

        /// <summary>
        /// Internal only, so it is not settable by consumers of the public settings.
        /// </summary>
        internal RadDocument Document { get; set; }

        /// <summary>
        /// Gets or sets the PageRange.
        /// </summary>
        public PageRange PageRange
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the default printer.
        /// </summary>
        public bool UseDefaultPrinter
        {
            get;
            set;
        }
    }
}
