/*
 * Holds one style-name request: the incoming style name and the StyleDefinition that
 * ReplaceStyleNameHandler.Replace writes its resolved name and display name into.
 */
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.FormatProviders
{
    internal class ReplaceStyleNameContext
    {
        public string InputStyleName { get; set; }

        public StyleDefinition StyleDefinition { get; set; }
    }
}
