using System.Collections.Generic;
using Telerik.Windows.Documents.FormatProviders.Html.CSS;

namespace Telerik.Windows.Documents.FormatProviders.Html.Import.CssEngine
{
    /// <summary>
    /// A selector of a rule with the declarations of that rule.
    /// </summary>
    internal class SlectorDecalrations
    {
        public SlectorDecalrations(Selector selector, IEnumerable<Declaration> decalrations)
        {
            this.Selector = selector;
            this.Decalrations = decalrations;
        }

        public Selector Selector { get; private set; }

        public IEnumerable<Declaration> Decalrations { get; private set; }
    }
}
