using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// Handled has a private setter and the constructor sets it to false, so handlers cannot change
    /// it.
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

        public bool Handled { get; private set; }

        public string CommentContent { get; private set; }

        public string HtmlContent { get; private set; }

        public Paragraph TargetParagraph { get; private set; }
    }
}
