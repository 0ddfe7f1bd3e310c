using System;
using System.Globalization;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a command that changes the FontSize of Selection in a <see cref="RadRichTextBox"/>.
    /// </summary>
    public class ChangeFontSizeCommand : RichTextBoxCommandBase
    {
        double lastValue;

        /// <summary>
        /// Occurs when the <see cref="Span.FontSizeProperty"/> property of the selection changes.
        /// </summary>
        public event EventHandler<StylePropertyChangedEventArgs<double>> FontSizeChanged;

        /// <summary>
        /// Initializes a new instance of the ChangeFontSizeCommand class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public ChangeFontSizeCommand(Controls.RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override void ExecuteOverride(object parameter)
        {
            double fontSize;
            bool parseSuccessful = false;

            if (parameter is double)
            {
                fontSize = (double)parameter;
                parseSuccessful = true;
            }
            else
            {
                // Invariant culture is tried first, so "10.5" always parses. The current culture
                // is tried after that, so a value like "10,5" works in cultures that use a comma.
                parseSuccessful = double.TryParse(
                    (string)parameter,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out fontSize)
                    || double.TryParse((string)parameter, out fontSize);
            }

            // Zero, negative and unparsable sizes are ignored. A parameter that is neither a
            // double nor a string throws at the cast above.
            if (parseSuccessful && fontSize > 0)
            {
                this.AssociatedRichTextBox.ChangeFontSize(fontSize);
            }
        }

        protected override void UpdateSpanStyle()
        {
            var spanStyle = this.GetCurrentSpanStyle();

            double newValue = spanStyle.FontSize;
            bool isFontSizeAlteredByRadValueSource = spanStyle.GetPropertyValueSource(Span.FontSizeProperty) == Model.Styles.RadValueSource.Default;
            if (isFontSizeAlteredByRadValueSource)
            {
                // A default-sourced size is reported as double.MaxValue, which stands for "no
                // explicit size" because double has no null.
                newValue = double.MaxValue;
            }

            // lastValue starts at 0, so the first update always raises the event, because a real
            // size is never 0.
            if (this.lastValue != newValue)
            {
                this.OnFontSizeChanged(new StylePropertyChangedEventArgs<double>(this.lastValue, newValue));

                this.lastValue = newValue;
            }
        }

        /// <summary>
        /// Raises the <see cref="FontSizeChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Telerik.Windows.Documents.RichTextBoxCommands.StylePropertyChangedEventArgs&lt;System.Double&gt;"/> instance containing the event data.</param>
        protected virtual void OnFontSizeChanged(StylePropertyChangedEventArgs<double> e)
        {
            if (this.FontSizeChanged != null)
            {
                this.FontSizeChanged(this, e);
            }
        }
    }
}
