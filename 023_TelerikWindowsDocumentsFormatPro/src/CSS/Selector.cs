using System.Collections.Generic;

namespace Telerik.Windows.Documents.FormatProviders.Html.CSS
{
    /// <summary>
    /// A selector of a CSS rule: its parts in order, each part a descendant of the one before ("table td" has two parts).
    /// </summary>
    public class Selector
    {
        private readonly List<SelectorPart> selectorParts = new List<SelectorPart>();

        public IList<SelectorPart> SelectorParts
        {
            get { return this.selectorParts; }
        }

        public override string ToString()
        {
            return string.Join(" ", this.selectorParts);
        }
    }
}
