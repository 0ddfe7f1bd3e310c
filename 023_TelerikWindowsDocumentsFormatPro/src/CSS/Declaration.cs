namespace Telerik.Windows.Documents.FormatProviders.Html.CSS
{
    /// <summary>
    /// One "name: value [!important]" of a CSS rule or style attribute.
    /// </summary>
    public class Declaration
    {
        public Declaration(string name, Expression expression, bool important)
        {
            this.Name = name;
            this.Expression = expression;
            this.Important = important;
        }

        /// <summary>
        /// The lower-case property name.
        /// </summary>
        public string Name { get; private set; }

        public Expression Expression { get; private set; }

        public bool Important { get; private set; }

        public override string ToString()
        {
            return this.Name + ": " + this.Expression + (this.Important ? " !important" : string.Empty);
        }
    }
}
