using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// EventArgs for the HtmlFormatProvider.FloatingUIContainerExporting event.
    /// </summary>
    public class FloatingUIContainerExportingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the current exported FloatingUIContainer.
        /// </summary>
        public FloatingUIContainer FloatingUIContainer { get; private set; }

        /// <summary>
        /// Gets or sets whether the custom UIElement element should be skipped when exporting.
        /// </summary>
        public bool SkipFromExport { get; set; }

        /// <summary>
        /// Gets or sets the HTML comment content which will be exported.
        /// </summary>
        public string CommentContent { get; set; }

        /// <summary>
        /// Gets or sets the HTML content which will be exported.
        /// </summary>
        public string HtmlContent { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatingUIContainerExportingEventArgs"/> class.
        /// </summary>
        /// <param name="floatingUIContainer">The exported FloatingUIContainer.</param>
        /// <param name="commentContent">Default HTML comment content.</param>
        /// <param name="htmlContent">Default HTML content.</param>
        public FloatingUIContainerExportingEventArgs(FloatingUIContainer floatingUIContainer, string commentContent, string htmlContent)
        {
            this.FloatingUIContainer = floatingUIContainer;
            // Export is not skipped unless a handler sets SkipFromExport to true.
            this.SkipFromExport = false;
            this.CommentContent = commentContent;
            this.HtmlContent = htmlContent;
        }
    }
}
