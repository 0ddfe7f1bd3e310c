namespace Telerik.Windows.Documents.UI.TextBlocks
{
    public enum TextBlockRenderingMode
    {
        TextBlockWithPropertyCaching,
        Direct2D
    }
}
