using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// A command that turns a style of the selection on or off (bold, italic, underline) and tells when that style
    /// at the caret changes, so a toggle button can show it. Declared nowhere: written from its callers (a step's
    /// rich text view hooks ToggleStateChanged of the bold, italic and underline commands).
    /// </summary>
    public abstract class ToggleCommandBase : RichTextBoxCommandBase
    {
        bool lastValue;

        /// <summary>
        /// Occurs when the style at the caret turns on or off.
        /// </summary>
        public event EventHandler<StylePropertyChangedEventArgs<bool>> ToggleStateChanged;

        protected ToggleCommandBase(Controls.RadRichTextBox editor)
            : base(editor)
        {
        }

        /// <summary>
        /// Whether the style is on in the given span style.
        /// </summary>
        protected abstract bool GetToggleState(Span spanStyle);

        protected override void UpdateSpanStyle()
        {
            bool newValue = this.GetToggleState(this.GetCurrentSpanStyle());
            if (this.lastValue != newValue)
            {
                this.OnToggleStateChanged(new StylePropertyChangedEventArgs<bool>(this.lastValue, newValue));

                this.lastValue = newValue;
            }
        }

        /// <summary>
        /// Raises the <see cref="ToggleStateChanged"/> event.
        /// </summary>
        protected virtual void OnToggleStateChanged(StylePropertyChangedEventArgs<bool> e)
        {
            if (this.ToggleStateChanged != null)
            {
                this.ToggleStateChanged(this, e);
            }
        }
    }
}
