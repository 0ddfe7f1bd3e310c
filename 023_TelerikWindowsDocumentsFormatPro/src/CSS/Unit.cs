namespace Telerik.Windows.Documents.FormatProviders.Html.CSS
{
    /// <summary>
    /// The unit of a CSS length or percentage.
    /// </summary>
    public enum Unit
    {
        PX,
        EM,
        EX,
        Percent,
        PT,
        PC,
        IN,
        CM,
        MM
    }
}
