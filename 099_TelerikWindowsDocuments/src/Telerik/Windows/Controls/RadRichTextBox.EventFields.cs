namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows.Controls;
    using Telerik.Windows.Documents.UI;

    /// <summary>
    /// The delegates behind the SelectionChanged, DocumentChanging and UserInfoChanged events, under the field names
    /// their accessors use.
    /// </summary>
    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer
    {
        private EventHandler bgi;
        private EventHandler bgj;
        private EventHandler bgk;
    }
}
