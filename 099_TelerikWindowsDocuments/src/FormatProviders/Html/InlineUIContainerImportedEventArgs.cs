/*
 * Reports an inline UI container that import has already produced, together with the comment and
 * HTML text it came from. Every property has a private setter, so handlers can observe the result
 * but not replace these values.
 */
using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class InlineUIContainerImportedEventArgs : EventArgs
    {
        public InlineUIContainerImportedEventArgs(string commentContent, string htmlContent, InlineUIContainer inlineUIContainer)
        {
            this.CommentContent = commentContent;
            this.HtmlContent = htmlContent;
            this.InlineUIContainer = inlineUIContainer;
        }

        public string CommentContent { get; private set; }

        public string HtmlContent { get; private set; }

        public InlineUIContainer InlineUIContainer { get; private set; }
    }
}
