namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// A value given directly, not read from CSS text: a colour, a font weight, a keyword set by the importer
    /// for an element such as b or font.
    /// </summary>
    internal class EvaluatorPropertyValue : EvaluatorPropertyValueBase
    {
        private readonly object value;

        public EvaluatorPropertyValue(object value)
        {
            this.value = value;
        }

        public override object Value
        {
            get { return this.value; }
        }
    }
}
