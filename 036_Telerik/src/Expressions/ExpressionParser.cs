using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Telerik.Expressions
{
    /// <summary>
    /// A range of the parsed text: start offset and length.
    /// </summary>
    internal struct SourceSpan
    {
        public SourceSpan(int start, int length)
            : this()
        {
            this.Start = start;
            this.Length = length;
        }

        public int Start { get; private set; }

        public int Length { get; private set; }
    }

    internal enum ExpressionNodeKind
    {
        Constant,
        Identifier,
        Unary,
        Binary,
        Call,
        Member
    }

    /// <summary>
    /// A node of a parsed expression: a constant, an identifier, a unary or binary operation
    /// (Operator), a function call (Name and arguments) or a member access (Name on Children[0]).
    /// </summary>
    internal class ExpressionNode
    {
        public ExpressionNode(ExpressionNodeKind kind, SourceSpan span, string name, object value, params ExpressionNode[] children)
        {
            this.Kind = kind;
            this.Span = span;
            this.Name = name;
            this.Value = value;
            this.Children = children;
        }

        public ExpressionNodeKind Kind { get; private set; }
        public SourceSpan Span { get; private set; }
        public string Name { get; private set; }
        public object Value { get; private set; }
        public IList<ExpressionNode> Children { get; private set; }
    }

    /// <summary>
    /// Reads the text to parse from a string.
    /// </summary>
    internal class StringSourceReader : IDisposable
    {
        private readonly StringReader reader;

        public StringSourceReader(string text)
        {
            this.Text = text ?? string.Empty;
            this.reader = new StringReader(this.Text);
        }

        public string Text { get; private set; }

        public void Dispose()
        {
            this.reader.Dispose();
        }
    }

    internal class ParserContext
    {
        public ParserContext(StringSourceReader reader, ParserErrorListener errorListener)
        {
            this.Reader = reader;
            this.ErrorListener = errorListener;
        }

        public StringSourceReader Reader { get; private set; }

        public ParserErrorListener ErrorListener { get; private set; }
    }

    /// <summary>
    /// Recursive-descent parser of formulas: numbers, "strings", true/false/null, identifiers,
    /// member access (a.b), calls f(x, y), unary - and !, and the binary operators
    /// || &amp;&amp; = == != &lt; &lt;= &gt; &gt;= + - * / % by the usual precedence. Each error goes to the
    /// context's listener with its span; the result is null when nothing could be parsed.
    /// </summary>
    internal class ExpressionParser
    {
        private static readonly string[][] BinaryLevels =
        {
            new[] { "||" },
            new[] { "&&" },
            new[] { "==", "=", "!=" },
            new[] { "<=", ">=", "<", ">" },
            new[] { "+", "-" },
            new[] { "*", "/", "%" }
        };

        private readonly string text;
        private readonly ParserErrorListener listener;
        private int position;

        private ExpressionParser(ParserContext context)
        {
            this.text = context.Reader.Text;
            this.listener = context.ErrorListener;
        }

        public static ExpressionNode Parse(ParserContext context)
        {
            var parser = new ExpressionParser(context);
            parser.SkipSpaces();
            if (parser.position >= parser.text.Length)
            {
                parser.Error(0, "Expression expected.");
                return null;
            }

            ExpressionNode node = parser.ParseBinary(0);
            parser.SkipSpaces();
            if (parser.position < parser.text.Length)
            {
                parser.Error(parser.text.Length - parser.position, "Unexpected '" + parser.text.Substring(parser.position) + "'.");
            }
            return node;
        }

        private ExpressionNode ParseBinary(int level)
        {
            if (level == BinaryLevels.Length)
            {
                return this.ParseUnary();
            }

            int start = this.position;
            ExpressionNode left = this.ParseBinary(level + 1);
            string op;
            while (left != null && (op = this.TryOperator(BinaryLevels[level])) != null)
            {
                ExpressionNode right = this.ParseBinary(level + 1);
                if (right == null)
                {
                    return left;
                }
                left = new ExpressionNode(ExpressionNodeKind.Binary, new SourceSpan(start, this.position - start), op == "=" ? "==" : op, null, left, right);
            }
            return left;
        }

        private ExpressionNode ParseUnary()
        {
            this.SkipSpaces();
            int start = this.position;
            string op = this.TryOperator(new[] { "-", "!" });
            if (op != null)
            {
                ExpressionNode operand = this.ParseUnary();
                return operand == null ? null : new ExpressionNode(ExpressionNodeKind.Unary, new SourceSpan(start, this.position - start), op, null, operand);
            }
            return this.ParsePostfix(this.ParsePrimary());
        }

        private ExpressionNode ParsePostfix(ExpressionNode node)
        {
            while (node != null && this.TryOperator(new[] { "." }) != null)
            {
                int start = this.position;
                string name = this.ReadIdentifier();
                if (name == null)
                {
                    this.Error(0, "Member name expected.");
                    return node;
                }
                node = new ExpressionNode(ExpressionNodeKind.Member, new SourceSpan(node.Span.Start, this.position - node.Span.Start), name, null, node);
            }
            return node;
        }

        private ExpressionNode ParsePrimary()
        {
            this.SkipSpaces();
            int start = this.position;
            if (this.position >= this.text.Length)
            {
                this.Error(0, "Operand expected.");
                return null;
            }

            char c = this.text[this.position];
            if (char.IsDigit(c))
            {
                while (this.position < this.text.Length && (char.IsDigit(this.text[this.position]) || this.text[this.position] == '.'))
                {
                    this.position++;
                }
                string number = this.text.Substring(start, this.position - start);
                decimal value;
                if (!decimal.TryParse(number, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                {
                    this.Error(start, number.Length, "Invalid number '" + number + "'.");
                }
                return new ExpressionNode(ExpressionNodeKind.Constant, new SourceSpan(start, number.Length), null, value);
            }

            if (c == '"')
            {
                var builder = new StringBuilder();
                this.position++;
                while (this.position < this.text.Length && this.text[this.position] != '"')
                {
                    builder.Append(this.text[this.position++]);
                }
                if (this.position >= this.text.Length)
                {
                    this.Error(start, this.position - start, "Unterminated string.");
                }
                else
                {
                    this.position++;
                }
                return new ExpressionNode(ExpressionNodeKind.Constant, new SourceSpan(start, this.position - start), null, builder.ToString());
            }

            if (c == '(')
            {
                this.position++;
                ExpressionNode inner = this.ParseBinary(0);
                if (this.TryOperator(new[] { ")" }) == null)
                {
                    this.Error(0, "')' expected.");
                }
                return inner;
            }

            string name = this.ReadIdentifier();
            if (name == null)
            {
                this.Error(1, "Unexpected '" + c + "'.");
                this.position++;
                return null;
            }

            switch (name)
            {
                case "true": return new ExpressionNode(ExpressionNodeKind.Constant, new SourceSpan(start, 4), null, true);
                case "false": return new ExpressionNode(ExpressionNodeKind.Constant, new SourceSpan(start, 5), null, false);
                case "null": return new ExpressionNode(ExpressionNodeKind.Constant, new SourceSpan(start, 4), null, null);
            }

            if (this.TryOperator(new[] { "(" }) == null)
            {
                return new ExpressionNode(ExpressionNodeKind.Identifier, new SourceSpan(start, name.Length), name, null);
            }

            var arguments = new List<ExpressionNode>();
            if (this.TryOperator(new[] { ")" }) == null)
            {
                do
                {
                    ExpressionNode argument = this.ParseBinary(0);
                    if (argument != null)
                    {
                        arguments.Add(argument);
                    }
                }
                while (this.TryOperator(new[] { "," }) != null);

                if (this.TryOperator(new[] { ")" }) == null)
                {
                    this.Error(0, "')' expected.");
                }
            }
            return new ExpressionNode(ExpressionNodeKind.Call, new SourceSpan(start, this.position - start), name, null, arguments.ToArray());
        }

        private string ReadIdentifier()
        {
            this.SkipSpaces();
            int start = this.position;
            while (this.position < this.text.Length && (char.IsLetter(this.text[this.position]) || this.text[this.position] == '_' || (this.position > start && char.IsDigit(this.text[this.position]))))
            {
                this.position++;
            }
            return this.position > start ? this.text.Substring(start, this.position - start) : null;
        }

        private string TryOperator(string[] operators)
        {
            this.SkipSpaces();
            foreach (string op in operators)
            {
                if (string.CompareOrdinal(this.text, this.position, op, 0, op.Length) == 0)
                {
                    // "=" must not take the first half of "==", nor "<" of "<=".
                    if (op.Length == 1 && this.position + 1 < this.text.Length && this.text[this.position + 1] == '=' && "=<>!".IndexOf(op[0]) >= 0)
                    {
                        continue;
                    }
                    this.position += op.Length;
                    return op;
                }
            }
            return null;
        }

        private void SkipSpaces()
        {
            while (this.position < this.text.Length && char.IsWhiteSpace(this.text[this.position]))
            {
                this.position++;
            }
        }

        private void Error(int length, string message)
        {
            this.Error(this.position, length, message);
        }

        private void Error(int start, int length, string message)
        {
            if (this.listener != null)
            {
                this.listener.ReportError(new SourceSpan(start, length), message);
            }
        }
    }
}
