using System;

namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom
{
    public class DomNamedNodeMapImpl : DomNodeListImpl, INamedNodeMap
    {
        public INode GetNamedItem(string name)
        {
            for (int i = 0; i < this.Length; i++)
            {
                INode item = this.Item(i);
                if (string.Equals(item.NodeName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }

            return null;
        }
    }
}
