using System;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// What the Tab and Shift+Tab commands may do, tried in this order: in a table move to the next (previous)
    /// cell, at the start of a list paragraph change its level, at the start of an indented paragraph change its
    /// indent; otherwise Tab inserts a tab. <see cref="Default"/> allows all.
    /// </summary>
    [Flags]
    public enum TabCommandBehaviors
    {
        InsertTab = 0,
        NavigateInTable = 1,
        ChangeListLevel = 2,
        ChangeParagraphIndent = 4,
        Default = NavigateInTable | ChangeListLevel | ChangeParagraphIndent
    }
}
