namespace Telerik.Windows.Documents.Model
{
    public enum BaselineAlignment
    {
        Baseline,
        Subscript,
        Superscript
    }
}
