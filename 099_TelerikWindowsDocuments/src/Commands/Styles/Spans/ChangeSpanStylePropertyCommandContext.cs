using System;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// The value a span style command gives the selected spans, and the value the span at the caret had of its own
    /// before the first execution (null when it had none), which undo puts back when the selection is empty.
    /// </summary>
    internal class ChangeSpanStylePropertyCommandContext<T> : ChangeSpanStyleCommandBaseContext
    {
        public ChangeSpanStylePropertyCommandContext(RadDocument document, T value)
            : base(document)
        {
            this.Value = value;
        }

        public T Value { get; private set; }

        public ValueBox<T> OldCaretSpanValue { get; set; }

        internal void PreserveCaretSpanValue(IStylePropertyDefinition property, Func<Span, T> getValue)
        {
            SpanLayoutBox spanBox = this.Document.CaretPosition.GetCurrentSpanBox();
            Span span = spanBox == null ? null : spanBox.AssociatedSpan;
            this.OldCaretSpanValue = span != null && span.GetPropertyValueSource(property) == RadValueSource.Local ? new ValueBox<T>(getValue(span)) : null;
        }

        internal UpdateDocumentElementDelegate<Span> GetRestoreCaretSpanValueDelegate(IStylePropertyDefinition property, Action<Span, T> setValue)
        {
            ValueBox<T> oldValue = this.OldCaretSpanValue;
            return span =>
            {
                if (oldValue == null)
                {
                    span.ClearValue(property);
                }
                else
                {
                    setValue(span, oldValue.Value);
                }
            };
        }
    }
}
