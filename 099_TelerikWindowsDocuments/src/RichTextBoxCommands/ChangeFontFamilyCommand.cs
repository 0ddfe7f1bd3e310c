using System;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Model;


namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a command that changes the FontFamily of Selection in a <see cref="RadRichTextBox"/>.
    /// </summary>
    public class ChangeFontFamilyCommand : RichTextBoxCommandBase
    {
        /// <summary>
        /// The last value that was reported, used so FontFamilyChanged is raised only when the
        /// caret's font really changes.
        /// </summary>
        FontFamily lastValue;

        /// <summary>
        /// Occurs when the <see cref="Span.FontFamilyProperty"/> property of the selection changes.
        /// </summary>
        public event EventHandler<StylePropertyChangedEventArgs<FontFamily>> FontFamilyChanged;

        /// <summary>
        /// Initializes a new instance of the ChangeFontFamilyCommand class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public ChangeFontFamilyCommand(Controls.RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override void ExecuteOverride(object parameter)
        {
            FontFamily fontFamily = null;

            if (parameter is FontFamily)
            {
                //Keeping the reference to the passed value is dangerous. The passed in value may be a "Local Value" of a Xaml item from the UI.
                //This can cause the application to break. DO NOT keep the reference to such values!
                fontFamily = new FontFamily(((FontFamily)parameter).BaseUri, ((FontFamily)parameter).Source);
            }
            else if (parameter is string)
            {
                // A string is taken as a font family name.
                fontFamily = new FontFamily(parameter as string);
            }
            else if (parameter is FrameworkElement)
            {
                FrameworkElement button = (FrameworkElement)parameter;
                // Here the family name comes from the element's Tag. A Tag that is not a string
                // becomes null, and a null name makes the FontFamily constructor throw.
                fontFamily = new FontFamily(button.Tag as string);
            }

            // Any other parameter type leaves fontFamily null, and the command does nothing.
            if (fontFamily != null)
            {
                this.AssociatedRichTextBox.ChangeFontFamily(fontFamily);
            }
        }

        protected override void UpdateSpanStyle()
        {
            var spanStyle = this.GetCurrentSpanStyle();

            FontFamily newValue = spanStyle.FontFamily;
            // A font that comes only from the default value is reported as null, so listeners can
            // tell an inherited default from an explicit font.
            bool isFontFamilyAlteredByRadValueSource = spanStyle.GetPropertyValueSource(Span.FontFamilyProperty) == Model.Styles.RadValueSource.Default;
            if (isFontFamilyAlteredByRadValueSource)
            {
                newValue = null;
            }

            // FontFamily is compared by reference here, so a new instance of the same family still
            // raises the event.
            if (this.lastValue != newValue)
            {
                this.OnFontFamilyChanged(new StylePropertyChangedEventArgs<FontFamily>(this.lastValue, newValue));

                this.lastValue = newValue;
            }
        }

        /// <summary>
        /// Raises the <see cref="FontFamilyChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Telerik.Windows.Documents.RichTextBoxCommands.StylePropertyChangedEventArgs&lt;System.Windows.Media.FontFamily&gt;"/> instance containing the event data.</param>
        protected virtual void OnFontFamilyChanged(StylePropertyChangedEventArgs<FontFamily> e)
        {
            if (this.FontFamilyChanged != null)
            {
                this.FontFamilyChanged(this, e);
            }
        }
    }
}
