namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// One term of a style property value as the style evaluator reads it.
    /// </summary>
    internal abstract class EvaluatorPropertyValueBase
    {
        public abstract object Value { get; }
    }
}
