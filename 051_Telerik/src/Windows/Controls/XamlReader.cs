namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Reads objects out of XAML text, as the palettes of the chart are kept.
    /// </summary>
    internal static class XamlReader
    {
        internal static object Load(string xaml)
        {
            return System.Windows.Markup.XamlReader.Parse(xaml);
        }
    }
}
