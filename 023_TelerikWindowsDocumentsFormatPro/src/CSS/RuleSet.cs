using System.Collections.Generic;

namespace Telerik.Windows.Documents.FormatProviders.Html.CSS
{
    /// <summary>
    /// A CSS rule: the selectors before the braces and the declarations between them.
    /// </summary>
    public class RuleSet
    {
        private readonly List<Selector> selectors = new List<Selector>();
        private readonly List<Declaration> declarations = new List<Declaration>();

        public IList<Selector> Selectors
        {
            get { return this.selectors; }
        }

        public IList<Declaration> Declarations
        {
            get { return this.declarations; }
        }

        public override string ToString()
        {
            return string.Join(", ", this.selectors) + " { " + string.Join("; ", this.declarations) + " }";
        }
    }
}
