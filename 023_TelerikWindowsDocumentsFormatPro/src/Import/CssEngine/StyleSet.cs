using System.Collections.Generic;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.FormatProviders.Html.Import.CssEngine
{
    /// <summary>
    /// The style definitions that the rules of one class (or of the default selectors body, p, span, table) were turned
    /// into: the document's default style, or a paragraph style, a character style, or both.
    /// </summary>
    internal class StyleSet
    {
        public StyleDefinition DefaultStyle { get; set; }

        public StyleDefinition ParagraphStyle { get; set; }

        public StyleDefinition SpanStyle { get; set; }

        /// <summary>
        /// Gets the styles of the set that are there.
        /// </summary>
        public IEnumerable<StyleDefinition> Styles
        {
            get
            {
                foreach (StyleDefinition style in new[] { this.DefaultStyle, this.ParagraphStyle, this.SpanStyle })
                {
                    if (style != null)
                    {
                        yield return style;
                    }
                }
            }
        }
    }
}
