using System.Collections.Generic;

namespace Telerik.Windows.Documents.FormatProviders.Html.Export
{
    /// <summary>
    /// The values that the importer gives a tag's properties when the HTML does not set them, so the exporter can leave
    /// them out: a table cell without padding gets none.
    /// </summary>
    internal static class HtmlDefaultValues
    {
        private static readonly Dictionary<string, Dictionary<string, object>> Defaults = new Dictionary<string, Dictionary<string, object>>
        {
            { "td", new Dictionary<string, object> { { "padding", 0 } } }
        };

        /// <summary>
        /// Whether the value is the one the tag's property has when not set; false for properties without a known default.
        /// </summary>
        public static bool IsDefaultValue(string tagName, string propertyName, object value)
        {
            Dictionary<string, object> properties;
            object defaultValue;
            return Defaults.TryGetValue(tagName, out properties) && properties.TryGetValue(propertyName, out defaultValue) && object.Equals(defaultValue, value);
        }
    }
}
