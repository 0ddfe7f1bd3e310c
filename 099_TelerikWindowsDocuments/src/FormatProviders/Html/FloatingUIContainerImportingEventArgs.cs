using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// EventArgs for the HtmlFormatProvider.FloatingUIContainerImporting event.
    /// </summary>
    public class FloatingUIContainerImportingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the event was handled.
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// Gets the current imported HTML comment.
        /// </summary>
        public string CommentContent { get; private set; }

        /// <summary>
        /// Gets the current imported HTML content.
        /// </summary>
        public string HtmlContent { get; private set; }

        /// <summary>
        /// Gets the current <see cref="Paragraph"/> which will contain the strongly typed UIElement.
        /// </summary>
        public Paragraph TargetParagraph { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatingUIContainerImportingEventArgs"/> class.
        /// </summary>
        /// <param name="commentContent">Raw comment content, without the starting '/*' and ending '*/'.</param>
        /// <param name="htmlContent">Raw content.</param>
        /// <param name="targetParagraph">The current <see cref="Paragraph"/> which will contain the strongly typed UIElement.</param>
        public FloatingUIContainerImportingEventArgs(string commentContent, string htmlContent, Paragraph targetParagraph)
        {
            // Handled starts false; handlers may set it to true to mark the import as handled.
            this.Handled = false;
            this.CommentContent = commentContent;
            this.HtmlContent = htmlContent;
            this.TargetParagraph = targetParagraph;
        }
    }
}
