/*
 * Carries an inline UI container being exported to HTML with its comment and HTML strings, all
 * seeded by the exporter. Handlers may rewrite either string or set SkipFromExport to drop the
 * container from the output.
 */
using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class InlineUIContainerExportingEventArgs : EventArgs
    {
        public InlineUIContainerExportingEventArgs(InlineUIContainer inlineUIContainer, string commentContent, string htmlContent)
        {
            this.InlineUIContainer = inlineUIContainer;
            // Export is opt-out: the container is written unless a handler sets this to true.
            this.SkipFromExport = false;
            this.CommentContent = commentContent;
            this.HtmlContent = htmlContent;
        }

        public InlineUIContainer InlineUIContainer { get; private set; }

        public bool SkipFromExport { get; set; }

        public string CommentContent { get; set; }

        public string HtmlContent { get; set; }
    }
}
