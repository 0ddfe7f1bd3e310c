namespace Telerik.Windows.Documents.Model
{
    public enum PaperTypes
    {
        A4
    }
}
