namespace Telerik.Windows.Documents.FormatProviders.Html.CSS
{
    /// <summary>
    /// The kind of one term of a CSS property value.
    /// </summary>
    public enum PropertyValueType
    {
        /// <summary>A keyword such as bold or red.</summary>
        Ident,
        /// <summary>A number, with a unit or a percent sign when it has one.</summary>
        Number,
        /// <summary>A colour written as #rgb or #rrggbb.</summary>
        Hex,
        /// <summary>A quoted string.</summary>
        String,
        /// <summary>A function such as rgb(0, 0, 255) or url(a.png): Value holds the name, Arguments the text between the brackets.</summary>
        Function
    }
}
