namespace Telerik.Windows.Documents.Model
{
    public enum HyperlinkTargets
    {
        Blank,
        Self
    }
}
