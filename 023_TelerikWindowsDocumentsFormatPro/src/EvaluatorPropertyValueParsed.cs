using Telerik.Windows.Documents.FormatProviders.Html.CSS;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// A term read from CSS text; Value is its text without the unit, ParsedValue the whole term.
    /// </summary>
    internal class EvaluatorPropertyValueParsed : EvaluatorPropertyValueBase
    {
        public EvaluatorPropertyValueParsed(PropertyValue parsedValue)
        {
            this.ParsedValue = parsedValue;
        }

        public PropertyValue ParsedValue { get; private set; }

        public override object Value
        {
            get { return this.ParsedValue.Value; }
        }
    }
}
