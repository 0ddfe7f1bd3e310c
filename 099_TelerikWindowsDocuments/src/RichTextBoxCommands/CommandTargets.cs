using System;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    [Flags]
    public enum CommandTargets
    {
        DocumentBody = 1,
        HeaderFooter = 2,
        Comment = 4,
        Note = 8
    }
}
