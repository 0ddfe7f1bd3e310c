namespace Telerik.Windows.Documents.UI
{
    public enum ImeLanguage
    {
        Other,
        Korean
    }
}
