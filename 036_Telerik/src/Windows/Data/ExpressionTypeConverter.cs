using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Telerik.Expressions;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Reads an expression written as text, such as a rule's Condition in XAML
    /// ("UnitPrice &gt; 50 &amp;&amp; Name != \"Tea\""), into an expression whose names FuncCache
    /// binds to each item type. Text that does not parse is refused with the parser's messages.
    /// </summary>
    public class ExpressionTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            var listener = new CollectingErrorListener();
            ExpressionNode node;
            using (var reader = new StringSourceReader(text))
            {
                node = ExpressionParser.Parse(new ParserContext(reader, listener));
            }

            if (node == null || listener.Errors.Count > 0)
            {
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a valid expression: {1}", text, string.Join(" ", listener.Errors)));
            }

            return new UnboundExpression(text, node);
        }

        private class CollectingErrorListener : ParserErrorListener
        {
            public CollectingErrorListener()
            {
                this.Errors = new List<string>();
            }

            public List<string> Errors { get; private set; }

            public override void ReportError(SourceSpan span, string message)
            {
                this.Errors.Add(message);
            }
        }
    }
}
