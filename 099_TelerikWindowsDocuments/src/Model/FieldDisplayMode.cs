namespace Telerik.Windows.Documents.Model
{
    public enum FieldDisplayMode
    {
        Result,
        Code,
        DisplayName
    }
}
