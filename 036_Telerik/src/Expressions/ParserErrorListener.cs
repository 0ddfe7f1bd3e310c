/*
 * Abstract sink through which a parser reports each error with its source span.
 */
namespace Telerik.Expressions
{
    internal abstract class ParserErrorListener
    {
        public abstract void ReportError(SourceSpan span, string message);
    }
}
