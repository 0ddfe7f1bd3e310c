namespace Telerik.Windows.Documents.Model
{
    public enum CaptionSeparatorType
    {
        Period,
        Colon
    }
}
