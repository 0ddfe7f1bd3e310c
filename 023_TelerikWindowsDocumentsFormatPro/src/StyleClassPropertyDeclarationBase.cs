namespace Telerik.Windows.Documents.FormatProviders.Html
{
    using Telerik.Windows.Documents.FormatProviders.Html.CSS;
    using Telerik.Windows.Documents.FormatProviders.Html.Parsing;

    /// <summary>
    /// Base class for style class property defined in css.
    /// </summary>
    internal abstract class StyleClassPropertyDeclarationBase
    {
        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets a value indicating whenever the property is with the !important flag.
        /// </summary>
        public abstract bool Important { get; }

        /// <summary>
        /// Gets the not parsed value of the style property.
        /// </summary>
        public abstract object NotParsedValueString { get; }

        /// <summary>
        /// Gets the property expression value.
        /// </summary>
        public abstract EvaluatorPropertyValueBase PropertyValue { get; set; }
    }
}
