/*
 * Turns a command parameter into a text alignment, mirrors Left and Right when the current
 * paragraph flows right to left, and applies the result to the editor. UpdateSpanStyle reads the
 * current paragraph's alignment back, applies the same mirroring and raises TextAlignmentChanged
 * against the cached lastValue. Because the swap is its own inverse, passing Left in a
 * right-to-left paragraph stores Right, and the change is reported as Left again.
 */
using System;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a command that changes the TextAlignment of Selection in a <see cref="RadRichTextBox"/>.
    /// </summary>
    public class ChangeTextAlignmentCommand : RichTextBoxCommandBase
    {
        /// <summary>
        /// Null before the first report and whenever the alignment comes from the default value
        /// source. While it is null, every UpdateSpanStyle call raises the event.
        /// </summary>
        RadTextAlignment? lastValue;

        /// <summary>
        /// Occurs when the <see cref="Paragraph.TextAlignmentProperty"/> property of the selection changes.
        /// </summary>
        public event EventHandler<StylePropertyChangedEventArgs<RadTextAlignment?>> TextAlignmentChanged;

        /// <summary>
        /// Initializes a new instance of the ChangeTextAlignmentCommand class.
        /// </summary>
        /// <param name="radRichTextBox">The editor.</param>
        public ChangeTextAlignmentCommand(Controls.RadRichTextBox radRichTextBox)
            : base(radRichTextBox)
        {
        }

        protected override void ExecuteOverride(object parameter)
        {
            RadTextAlignment textAlignment;
            // Only a defined RadTextAlignment value or a parsable string gets through. Any other
            // parameter, null included, makes this call do nothing.
            bool parseSuccessful = TryConvertCommandParameter(parameter, out textAlignment);

            if (parseSuccessful)
            {
                // Mirroring happens before the value is applied, so Left in a right-to-left
                // paragraph is stored as Right.
                textAlignment = this.EnsureProperAlignmentForFlowDirection(textAlignment);
                this.AssociatedRichTextBox.ChangeTextAlignment(textAlignment);
            }
        }

        /// <summary>
        /// Tries to convert the object parameter to a <see cref="RadTextAlignment" />.
        /// </summary>
        public static bool TryConvertCommandParameter(object commandParameter, out RadTextAlignment textAlignment)
        {
            // The out value must be assigned on every path. Left is what callers see when the
            // conversion fails.
            textAlignment = RadTextAlignment.Left;

            // Enum.IsDefined rejects boxed casts of undefined numbers, such as
            // (RadTextAlignment)99.
            if (commandParameter is RadTextAlignment && Enum.IsDefined(typeof(RadTextAlignment), commandParameter))
            {
                textAlignment = (RadTextAlignment)commandParameter;
                return true;
            }

            return commandParameter is string &&
                TelerikUtils.EnumTryParse((string)commandParameter, out textAlignment);
        }

        /// <summary>
        /// Swaps only Left and Right, and only for RightToLeft paragraphs. Every other alignment
        /// and flow direction is returned unchanged.
        /// </summary>
        RadTextAlignment EnsureProperAlignmentForFlowDirection(RadTextAlignment alignment)
        {
            var paragraphStyle = this.GetCurrentParagraphStyle();
            System.Windows.FlowDirection flowDirection = paragraphStyle.FlowDirection;

            if (flowDirection == System.Windows.FlowDirection.RightToLeft)
            {
                if (alignment == RadTextAlignment.Left)
                {
                    return RadTextAlignment.Right;
                }
                else if (alignment == RadTextAlignment.Right)
                {
                    return RadTextAlignment.Left;
                }
            }

            return alignment;
        }

        protected override void UpdateSpanStyle()
        {
            var paragraphStyle = this.GetCurrentParagraphStyle();
            RadTextAlignment? newValue = paragraphStyle.TextAlignment;

            // A value that comes from the default source is reported as null rather than as a
            // concrete alignment.
            bool isTextAlignmentAlteredByRadValueSource = paragraphStyle.GetPropertyValueSource(Paragraph.TextAlignmentProperty) == Model.Styles.RadValueSource.Default;
            if (isTextAlignmentAlteredByRadValueSource)
            {
                newValue = null;
            }

            if (newValue != null)
            {
                // Maps the stored value back into the caller's terms: a stored Right in a
                // right-to-left paragraph is reported as Left.
                newValue = this.EnsureProperAlignmentForFlowDirection(newValue.Value);
            }
            // When nothing has changed, the event is not raised. The lastValue check covers the
            // first call, when there is no earlier value to compare with.
            if (!this.lastValue.HasValue || this.lastValue != newValue)
            {
                StylePropertyChangedEventArgs<RadTextAlignment?> eventArgs = new StylePropertyChangedEventArgs<RadTextAlignment?>(this.lastValue, newValue);
                this.OnTextAlignmentChanged(eventArgs);

                // Caching the new value after raising the event lets handlers still see the
                // previous value as OldValue.
                this.lastValue = newValue;
            }
        }

        /// <summary>
        /// Gets the <see cref="StylePropertyChangedEventArgs&lt;TextAlignment&gt;"/> that represents the current State of the ChangeTextAlignmentCommand.
        /// </summary>
        /// <returns>The <see cref="StylePropertyChangedEventArgs&lt;TextAlignment&gt;"/> containing the event data.</returns>
        public StylePropertyChangedEventArgs<RadTextAlignment?> GetEventArgs()
        {
            var currentParagraph = this.GetCurrentParagraphStyle();

            // Unlike UpdateSpanStyle, this does not check the value source, so a default alignment
            // is reported as a concrete value. It also leaves lastValue unchanged.
            RadTextAlignment textAlignment = this.EnsureProperAlignmentForFlowDirection(currentParagraph.TextAlignment);

            var e = new StylePropertyChangedEventArgs<RadTextAlignment?>(this.lastValue, textAlignment);
            return e;
        }

        /// <summary>
        /// Raises the <see cref="TextAlignmentChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Telerik.Windows.Documents.RichTextBoxCommands.StylePropertyChangedEventArgs&lt;System.Nullable&lt;Telerik.Windows.Documents.Layout.RadTextAlignment&gt;&gt;"/> instance containing the event data.</param>
        protected virtual void OnTextAlignmentChanged(StylePropertyChangedEventArgs<RadTextAlignment?> e)
        {
            // No handler is called when nothing is subscribed.
            if (this.TextAlignmentChanged != null)
            {
                this.TextAlignmentChanged(this, e);
            }
        }
    }
}
