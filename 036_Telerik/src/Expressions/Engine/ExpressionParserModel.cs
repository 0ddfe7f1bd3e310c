/*
 * Parses expression text into an expression tree whenever the text changes, and reports the
 * outcome. Setting ExpressionText raises its change notification and then runs ParseExpression.
 * That method clears HasErrors, parses through a listener that forwards each parser error to the
 * model, stores the resulting tree in Expression, and finally raises ExpressionParsed with the
 * tree and the error flag. Errors travel from the listener into the overridden OnErrorReported,
 * which raises ErrorReported and sets HasErrors.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Expressions.Engine
{
    /// <summary>
    /// Carries the parsed tree and whether any error was reported while producing it.
    /// </summary>
    internal class ExpressionParsedEventArgs : EventArgs
    {
        internal ExpressionNode Expression { get; private set; }

        internal bool HasErrors { get; private set; }

        internal ExpressionParsedEventArgs(ExpressionNode expression, bool hasErrors)
        {
            this.Expression = expression;
            this.HasErrors = hasErrors;
        }
    }
    
    internal class ExpressionParserModel : ExpressionModelBase
    {
        private bool hasErrors;
        public bool HasErrors
        {
            get { return this.hasErrors; }
            private set
            {
                // Notification is raised only on an actual change, so several errors in one parse
                // raise PropertyChanged for HasErrors once.
                if (this.hasErrors != value)
                {
                    this.hasErrors = value;
                    this.OnPropertyChanged(() => this.HasErrors);
                }
            }
        }

        private string expressionText;
        public string ExpressionText
        {
            get
            {
                return this.expressionText;
            }
            set
            {
                // Assigning the same text again neither notifies nor reparses.
                if (this.expressionText != value)
                {
                    this.expressionText = value;
                    this.OnPropertyChanged(() => this.ExpressionText);
                    ParseExpression();
                }
            }
        }

        private void ParseExpression()
        {

            // Cleared before parsing so that the flag reflects only errors reported by this parse.
            this.HasErrors = false;
            using (StringSourceReader reader = new StringSourceReader(this.ExpressionText))
            {
                ParserErrorListener listener = new ParserModelParserErrorListener(this);
                this.Expression = ExpressionParser.Parse(new ParserContext(reader, listener));
            }
            // Raised after Expression is stored, so handlers can read either the event arguments
            // or the model's properties.
            this.OnExpressionParsed(this.Expression, this.HasErrors);
        }

        private ExpressionNode expression;
        public ExpressionNode Expression
        {
            get { return this.expression; }
            set
            {
                if (this.expression != value)
                {
                    this.expression = value;
                    this.OnPropertyChanged(() => this.Expression);
                }
            }
        }

        private void OnExpressionParsed(ExpressionNode expressionNode, bool errors)
        {
            EventHandler<ExpressionParsedEventArgs> handler = this.ExpressionParsed;
            if (handler != null)
            {
                handler(this, new ExpressionParsedEventArgs(expressionNode, errors));
            }
        }

        internal event EventHandler<ExpressionParsedEventArgs> ExpressionParsed;

        protected override void OnErrorReported(SourceSpan span, string message)
        {
            base.OnErrorReported(span, message);
            // The base call raises ErrorReported first and the flag is set afterwards, so
            // ErrorReported handlers still see HasErrors as it was before this error.
            this.HasErrors = true;
        }
        
        private class ParserModelParserErrorListener : ParserErrorListener
        {
            private readonly ExpressionParserModel expressionParserModel;
            public ParserModelParserErrorListener(ExpressionParserModel expressionParserModel)
            {
                this.expressionParserModel = expressionParserModel;
            }

            public override void ReportError(SourceSpan span, string message)
            {
                this.expressionParserModel.OnErrorReported(span, message);
            }
        }
    }
}
