/*
 * Pairs the rich text box that an insert table dialog belongs to with the callback the dialog
 * calls to insert a table; the constructor sets both, and only code in the same assembly can
 * reassign them.
 */
using System;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a context passed to the insert table dialog.
    /// </summary>
    public class InsertTableDialogContext
    {
        public RadRichTextBox Owner { get; internal set; }

        public Action<int, int, bool> InsertTableCallback { get; internal set; }

        public InsertTableDialogContext(Action<int, int, bool> insertTableCallback, RadRichTextBox owner)
        {
            this.Owner = owner;
            this.InsertTableCallback = insertTableCallback;
        }
    }
}
