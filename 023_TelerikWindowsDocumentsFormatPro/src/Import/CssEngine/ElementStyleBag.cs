using Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom;

namespace Telerik.Windows.Documents.FormatProviders.Html.Import.CssEngine
{
    /// <summary>
    /// Style properties that the importer gives an element itself, as browsers do for b, i, u, font, a and the like.
    /// </summary>
    internal class ElementStyleBag
    {
        public ElementStyleBag(INode node)
        {
            this.Node = node;
            this.Declarations = new CssDeclarationCollection();
        }

        public INode Node { get; private set; }

        public CssDeclarationCollection Declarations { get; private set; }

        public void AddPropertyDeclaration(StyleClassPropertyDeclarationBase declaration)
        {
            this.Declarations.Add(declaration);
        }
    }
}
