using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// EventArgs for the HtmlFormatProvider.FloatingUIContainerImported event.
    /// </summary>
    public class FloatingUIContainerImportedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the current imported HTML comment.
        /// </summary>
        public string CommentContent { get; private set; }

        /// <summary>
        /// Gets the current imported HTML content.
        /// </summary>
        public string HtmlContent { get; private set; }

        /// <summary>
        /// Gets the current imported <see cref="FloatingUIContainer"/>.
        /// </summary>
        public FloatingUIContainer FloatingUIContainer { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatingUIContainerImportedEventArgs"/> class.
        /// </summary>
        /// <param name="commentContent">Raw comment content, without the starting '/*' and ending '*/'.</param>
        /// <param name="htmlContent">Raw content.</param>
        /// <param name="floatingUIContainer">The current imported <see cref="FloatingUIContainer"/>.</param>
        public FloatingUIContainerImportedEventArgs(
            string commentContent, 
            string htmlContent,
            FloatingUIContainer floatingUIContainer)
        {
            this.CommentContent = commentContent;
            this.HtmlContent = htmlContent;
            this.FloatingUIContainer = floatingUIContainer;
        }
    }
}
