namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// How the old SetNumberingValue call goes on with a list: numbering restarts, or continues the list before.
    /// </summary>
    public enum SetNumberingValueOption
    {
        Restart,
        Continue
    }
}
