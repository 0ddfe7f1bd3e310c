namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    public enum CanExecuteBehaviorInProtectedDocument
    {
        Always,
        Never,
        DocumentContentIsEditable,
        InPermissionRange
    }
}
