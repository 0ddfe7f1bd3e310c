namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.UI;

    /// <summary>
    /// The span formatting that typed text takes, as the presenters ask the box for it.
    /// </summary>
    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer
    {
        public Span GetCurrentSpanStyle()
        {
            return this.CurrentSpanStyle;
        }
    }
}
