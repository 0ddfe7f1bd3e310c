using System;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.TextSearch;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// The context menu of the rich-text box, shown at a point for the word there (spelling suggestions) and hidden
    /// again; it tells when it closed.
    /// </summary>
    public interface IContextMenu
    {
        event EventHandler Closed;

        void Show(Point location, RadRichTextBox owner, WordInfo wordInfo);

        void Hide();
    }
}
