namespace Telerik.Windows.Documents.Model
{
    public enum TableLayoutMode
    {
        AutoFit,
        Fixed
    }
}
