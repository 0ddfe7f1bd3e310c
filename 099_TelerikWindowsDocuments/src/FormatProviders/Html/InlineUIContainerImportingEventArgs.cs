using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// The constructor sets Handled to false; handlers can set it to true to take over creating
    /// the container.
    /// </summary>
    public class InlineUIContainerImportingEventArgs : EventArgs
    {
        public InlineUIContainerImportingEventArgs(string commentContent, string htmlContent, Paragraph targetParagraph)
        {
            this.Handled = false;
            this.CommentContent = commentContent;
            this.HtmlContent = htmlContent;
            this.TargetParagraph = targetParagraph;
        }

        public bool Handled { get; set; }

        public string CommentContent { get; private set; }

        public string HtmlContent { get; private set; }

        public Paragraph TargetParagraph { get; private set; }
    }
}
